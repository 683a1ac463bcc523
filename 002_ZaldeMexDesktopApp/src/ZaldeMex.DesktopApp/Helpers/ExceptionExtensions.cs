using System;

namespace ZaldeMex.DesktopApp.Helpers
{
    public static class ExceptionExtensions
    {
        /// <summary>
        /// Καταγραφή της εξαίρεσης στο logging.htm.
        /// </summary>
        public static void Log(this Exception ex)
        {
            Logging.Log(ex);
        }
    }
}
