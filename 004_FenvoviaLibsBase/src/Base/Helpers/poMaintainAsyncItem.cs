/*
 * Cache entry with its node ID, source timestamp and last-access time.
 */
using System;

namespace Fenvovia.Libs.Base.Helpers
{
    internal class poMaintainAsyncItem
    {
        public string AppNodeID;
        public DateTime ItemTimeStamp;
        public DateTime TimeStamp;
    }
}
