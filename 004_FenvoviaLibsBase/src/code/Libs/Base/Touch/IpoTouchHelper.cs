/*
 * Declares the operations a touch front end calls on its helper: invoking named actions, notifying
 * controls, handling delivery orders, phones and customer data, reading scaled items, clocking
 * users in or out, and reading restaurant table status. Much of the data crosses as DataTable or
 * Dictionary<string, object>, so column and key names form an agreement the compiler never checks.
 */
using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.Base.Schema;
using System.Collections.Generic;
using System.Data;

namespace Fenvovia.Libs.Base.Touch
{
    /// <summary>
    /// Implementers must also meet every member of IpoAppContextInit.
    /// </summary>
    public interface IpoTouchHelper : IpoAppContextInit
    {
        void TouchActionInvoke(string actionName, poTouchActionSetup setup);
        void NotifyControls();
        void NotifyCurrentDocument();
        void NotifyRestoreDocument();
        void RefreshDeliveryControl();
        void ShowDialog(string name, poFormArgs args);
        void GetDeliveryInfos();
        bool SetDeliveryTable(string table);
        /// <summary>
        /// Takes the target DataTable as an argument and returns void, so results can reach the
        /// caller only through that table.
        /// </summary>
        void GetDeliveryLines(DataTable table, bool ordered);
        /// <summary>
        /// Selects by an int order number, while deleting and relocating take a string order ID.
        /// </summary>
        void SelectDeliveryLine(int orderno);
        void DeleteDeliveryLine(string orderID);
        DataTable InitDeliveryTable();
        void RelocateDeliveryOrder(string orderID);
        void MultiSelectionChanged(List<string> selections);
        Dictionary<string, object> GetTouchParametersDrawing();
        Dictionary<string, object> DeliveryGetCustInfos(string phone, bool shortInfo);
        void DeliveryStoreCallInfo(Dictionary<string, object> data);
        void DeliveryHandleCustInfos(Dictionary<string, object> args);
        DataTable GetDeliveryPhones();
        void SetDeliveryPhones(DataTable data);
        void NotifyCurrentOrder();
        DataTable GetScaledItems(bool weight, bool unitBased, long lastRefNumber);        
        /// <summary>
        /// The clockIn flag chooses between the two cases in one method, and the outcome comes back
        /// as a string.
        /// </summary>
        string ClockManager(string bu,string user, string password, bool clockIn,string buName,string card);
        DataTable GetSectionTablesStatus(Dictionary<string, object> prms);
        DataTable GetAreasTablesStatus(string area);
        DataTable GetSectionTables(string sectionID);
        DataTable GetAreaTables(string areaID);
        bool IsFullScreen();
    }
}
