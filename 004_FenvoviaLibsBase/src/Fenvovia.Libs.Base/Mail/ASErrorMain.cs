/*
 * Writes an exception's message and then its TargetSite to the console.
 */
namespace Fenvovia.Libs.Base.Mail {
    using System;

    public class ASError {
        public static void ReportException(Exception ex) {
            Console.WriteLine(ex.Message);
            Console.WriteLine(ex.TargetSite.ToString());
        }
    }
}
