/*
 * Plain serializable data classes for an SMS service: per-number error and success results,
 * delivery report requests and responses, and account balance. poSmsReportsObj pairs a list of
 * response summaries with a list of per-message report rows. Every field is a string or a nullable
 * short, so times, counts and credit are held as unparsed text.
 */
using System;
using System.Collections.Generic;

using Fenvovia.Libs.Config;

using System.Runtime.Serialization.Formatters;
using System.Xml.Serialization;


namespace Fenvovia.Libs.Base.Mail
{
    [Serializable]
    public class poSmsError
    {
        public string Code { get; set; }
        public string Description { get; set; }
        public string Number { get; set; }
        /// <summary>
        /// Nullable, so null means no value was given rather than zero.
        /// </summary>
        public short? RctpType { get; set; }
    }

    [Serializable]
    public class poSmsSuccess
    {
        public string Id { get; set; }
        public string Number { get; set; }
        public short? RctpType { get; set; }
        public string Channel { get; set; }
        public string Status { get; set; }
    }


    [Serializable]
    public class poSmsReports
    {
        public string MessageId { get; set; }
        public string Externalid { get; set; }
    }

    [Serializable]
    public class poSmsReportsObj
    {
        /// <summary>
        /// Neither list is created in this class, so both stay null until assigned.
        /// </summary>
        public List<poSmsReportsResponce> ResponseLs { get; set; }
        public List<poSmsReportsSuccess> SuccessLs { get; set; }
    }

    [Serializable]
    public class poSmsReportsResponce
    {
        public string Code { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Counts are held as strings, so callers must parse them before doing arithmetic.
        /// </summary>
        public string ReportsCount { get; set; }
        public string PendingResponceCount { get; set; }

    }

    [Serializable]
    public class poSmsReportsSuccess
    {
        public string MessageId { get; set; }
        public string Externalid { get; set; }
        public string SenderId { get; set; }
        public string MobileNo { get; set; }

        public string Message { get; set; }
        /// <summary>
        /// Times are raw strings with no format fixed here, so comparing or sorting them needs
        /// parsing first.
        /// </summary>
        public string SubmitTime { get; set; }
        public string SentTime { get; set; }
        public string DeliveryTime { get; set; }
        public string Status { get; set; }
        public string UndeliveredReason { get; set; }
        public string Details { get; set; }
    }

    [Serializable]
    public class poSmsBalanceObj
    {
        /// <summary>
        /// Expiry dates and Credit are text too, and no parsing or validation happens in this
        /// class.
        /// </summary>
        public string AccountExpDate { get; set; }
        public string BalanceExpDate { get; set; }

        public string Credit { get; set; }
        public string Error { get; set; }
    }
}
