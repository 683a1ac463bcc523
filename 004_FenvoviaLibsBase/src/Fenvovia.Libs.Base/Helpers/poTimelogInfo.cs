/*
 * Plain data holder pairing an app context with optional start and end times, elapsed milliseconds
 * and a reference ID.
 */
using Fenvovia.Libs.Base.Helpers;
using System;

namespace Fenvovia.Libs.Base.Timelog
{
    class TimelogInfo
    {
        public poAppContextInfo AppContextInfo { get; set; }
        public DateTime? StartTime { get; set; }
        public DateTime? EndTime { get; set; }
        /// <summary>
        /// Non-nullable, so it reads 0 until set.
        /// </summary>
        public long TotalProcessMs { get; set; }
        public string ReferenceID { get; set; }
    }
}
