namespace bIbpASLQkqe6LKAvIb
{
    /// <summary>
    /// SQL Server script that creates the trace database, run statement by statement by poTrace
    /// (the names are the ones its caller uses)
    /// </summary>
    internal static class jn6PYTvRTfoqsNYrD1
    {
        /// <summary>Table of the trace settings (the "version" key)</summary>
        internal static string desuNT4t7()
        {
            return "create table trsys (trid varchar(40) not null primary key, trkey varchar(50) not null, trvalint int null)";
        }

        /// <summary>Table of the trace records; trid grows with each record</summary>
        internal static string CWa4T90GZ()
        {
            return "create table trtrace (trid bigint identity(1,1) not null primary key, trdate datetime not null default getdate(), " +
                   "trtext varchar(960) null, trprocessname varchar(255) null, trlevel int not null, trkind int not null, " +
                   "trlevelname varchar(50) null, trkindname varchar(50) null, trduration bigint null, " +
                   "trcomputername varchar(255) null, trusername varchar(255) null, trctxmachinename varchar(255) null, trctxusername varchar(255) null)";
        }

        internal static string uPolKV5B2()
        {
            return "create unique index trsys_trkey on trsys (trkey)";
        }

        internal static string VOLOy8wgK()
        {
            return "create index trtrace_trdate on trtrace (trdate)";
        }
    }
}
