namespace Fenvovia.Libs.Base.Reports
{
    /// <summary>
    /// Класс enum перечня драйверов на формирование отчетов
    /// </summary>
    public class poReportEngines
    {
        /// <summary>
        /// Типы драйверов формирования отчетов
        /// </summary>
        public enum ReportEnginesEnum : int
        {
            /// <summary>
            /// FastReports
            /// </summary>
            FastReports = 0
        }

        /// <summary>
        /// Определяет как формировать отчет
        /// </summary>
        public enum ReportRenderTypeEnum
        {
            /// <summary>
            /// использует свой запрос при формировании отчета
            /// </summary>
            Dynamic,
            /// <summary>
            /// использует запрос созданный в редакторе
            /// </summary>
            FromStorage,
            /// <summary>
            /// использует внешний файл с запросом
            /// </summary>
            FromFile
        }
    }
}
