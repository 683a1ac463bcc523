namespace Fenvovia.Libs.Base.Reports
{
    /// <summary>
    /// Класс описывает параметры печати для фискальных принтеров.
    /// </summary>
    public class poReportFiscalParams
    {
        /// <summary>
        /// Получение или задание ИНН клиента (ИП)
        /// </summary>
        public string TIN { get; set; }

        /// <summary>
        /// Тип чека к формируемому отчету. Например, "сollection_receipt.inp"
        /// </summary>
        public string InvoiceType { get; set; }

        /// <summary>
        /// Получение или задание PoTerminalID - уникального идентификатора сессии принтера, 
        /// </summary>
        public string PrintManagerID { get; set; }

        /// <summary>
        /// Получение или задание серийного номера фискального устройства, которое используется для печати (только при печати фискальных документов)
        /// </summary>
        public string FiscalDeviceSerial { get; set; }
    }
}
