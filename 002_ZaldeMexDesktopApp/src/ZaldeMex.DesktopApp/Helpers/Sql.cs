using System;
using System.Text.RegularExpressions;

namespace ZaldeMex.DesktopApp.Helpers
{
    public static class Sql
    {
        /// <summary>
        /// Η σελίδα batchIndex (από 0) με batchSize γραμμές ενός SELECT που τελειώνει σε ORDER BY (SQL Server),
        /// με τις στήλες PaginateQuery_TotalRows και PaginateQuery_seq.
        /// </summary>
        public static string PaginateQuery(string query, int batchIndex, int batchSize)
        {
            query = query.Trim();
            Match m = new Regex(@"order by (.*?)$", RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.RightToLeft).Match(query);
            if (query.Substring(0, 6).ToLower() != "select" || !m.Success)
            {
                throw new Exception("Paginate Queries must start with SELECT and contain order by");
            }

            return ";WITH PaginateQuery_cols AS\n" +
                   "(\n" +
                   "SELECT ROW_NUMBER() OVER(ORDER BY " + m.Groups[1].ToString().Replace(';', ' ') + ") AS PaginateQuery_seq,\n" +
                   query.Substring(6, m.Index - 6) +
                   "   \n)\nSELECT (SELECT MAX(PaginateQuery_seq) FROM PaginateQuery_cols) AS 'PaginateQuery_TotalRows', *\n" +
                   "FROM PaginateQuery_cols\n" +
                   "WHERE PaginateQuery_seq BETWEEN " + (1 + batchSize * batchIndex) + " AND " + (batchSize + batchSize * batchIndex) + "\n" +
                   "ORDER BY PaginateQuery_seq";
        }
    }
}
