/*
 * Serializable holder for the name of a tabular SSAS object; the setter accepts any string,
 * including null, without checks.
 */
using Fenvovia.Libs.Base.DataCollector;
using System;

namespace Fenvovia.Libs.Base.Scheduler
{
    [Serializable]
    public class poSchedulerSSASParams
    {
        private string _cubeName;

        /// <summary>
        /// Object SSAS (tabular).
        /// </summary>
        public string CubeName
        {
            get { return _cubeName; }
            set { _cubeName = value; }
        }
    }
}
