/*
 * EventArgs subclass carrying a document total and a nullable UpdateTotalOnly flag, whose unset
 * null state stays distinct from false.
 */
using System;
using ZaldeMex.DesktopApp.Classes;

namespace ZaldeMex.DesktopApp.Events
{
    public class ProcessFolderEventArgs : EventArgs
    {
        public int TotalDocumentsCount { get; set; }
        public bool? UpdateTotalOnly { get; set; }
    }
}
