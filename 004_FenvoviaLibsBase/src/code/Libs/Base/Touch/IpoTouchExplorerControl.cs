/*
 * Declares two enums naming touch-screen customization kinds and control message kinds, plus a
 * one-method interface through which a control accepts a poTouchCtrlMessage. Neither enum assigns
 * explicit values, so each member takes its position from zero, and reordering or inserting
 * members changes the numbers behind every later name.
 */
using Fenvovia.Libs.Base.Interfaces;

namespace Fenvovia.Libs.Base.Touch
{
    /// <summary>
    /// Values run from zero in declaration order: DashboardSetup is 0 and DashboardLayout is 1, so
    /// a new member must go at the end to keep existing numbers.
    /// </summary>
    public enum poTouchCustKind
    {
        DashboardSetup,
        DashboardLayout,
        DashboardButtonGroup,
        DashboardInfoViewer,
        DashboardInfoViewerNew,
        DashboardRestInfoViewerNew,
        DashboardImageViewer,
        DashboardReceiptViewer,
        DashboardRestReceiptViewer,
        DashboardReceiptViewerNew,
        DashboardRestReceiptViewerNew,
        AddInSetup,
        DashboardRestTables,
        RestAutoTables,
        DashboardRestInfoViewer,
        DashboardDeliveryInfoViewer,
        DashboardDeliveryInfoViewerNew,
        DashboardDeliveryOrders,
        DashboardSummaryViewer, 
        DashboardRestPhoneCallViewer,
        /// <summary>
        /// As the last of twenty-one members, DashboardSummaryViewerNew is 20.
        /// </summary>
        DashboardSummaryViewerNew
    }

    /// <summary>
    /// Most names pair a target with an action, such as RestTables_LoadArea; some have no prefix.
    /// </summary>
    public enum poTouchCtrlMessageKind
    {
        ReceiptViewer_Clean,
        ReceiptViewer_AddLine,
        LCDDisplay_WriteLine,
        LCDDisplay_Clean,
        Dashboard_Infos,
        Dashboard_RefreshPage, 
        SummaryViewer_ShowTotal,
        LineBuffer_Clear,
        LineBuffer_Add, 
        SelectedCustomer_Add, 
        SummaryViewer_Add,
        SummaryViewer_Clean, 
        InfoViewer_Clean,
        InfoViewer_Add, 
        AddIn_Message,
        RestTables_Message,
        Device_Message,
        Dashboard_InitDevices,
        DocsInHold_Add,
        DocsInHold_Remove, 
        RestTables_LoadArea, 
        RestTables_ChangeStatus,
        RestReceiptViewer_AddLine,
        RestReceiptViewer_Clear,
        RestInfoViewer_Add,
        RestInfoViewer_Clear,
        RestSummaryViewer_ShowTotal, 
        RestTables_LoadTables,
        Dashboard_StartRestaurantTimer,
        RestTables_RefreshStatus,
        Dashboard_Close,
        TelephoneCall_Add,
        TelephoneCall_Delete,
        Grid_MultiSelect,
        DeliveryInfoViewer_Add,
        DeliveryInfoViewer_Clear,
        DeliveryOrder_Add,
        DeliveryOrder_Delete,
        SetDeliveryTable,
        DeliveryOrder_PostEditor,
        DeliveryOrder_Notify,
        ClockManager_SetBU, 
        Dashboard_ChangeLinkCategory,
        CurrentLine_Changed, 
        QuantityPlus, 
        /// <summary>
        /// As the last of forty-six members, QuantityMinus is 45.
        /// </summary>
        QuantityMinus
    }

    public interface IpoTouchExplorerControl
    {
        /// <summary>
        /// Returns void, so the sender gets no result back through this call.
        /// </summary>
        void ReceiveMessage(poTouchCtrlMessage message);
    }
}
