/*
 * Declares the dialog service that other code calls for user interaction: yes/no questions, text
 * input, save-or-discard and delete confirmations, error, warning and information boxes, action
 * logger views, file pickers and a progress window with several bars. The interface is hidden from
 * editor browsing and carries a poServiceObjectClient attribute that gives a dialogs class as
 * assembly and type name strings.
 */
using System;
using Fenvovia.Libs.Base.Attributes;
using Fenvovia.Libs.Base.Helpers;
using System.ComponentModel;

namespace Fenvovia.Libs.Base.Interfaces
{
    /// <summary>
    /// IpoDialogsBase
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [poServiceObjectClient("Fenvovia", "Fenvovia.Win.Framework", "Fenvovia.Win.Framework.Dialogs.poDialogs")]
    public interface IpoDialogsBase
    {
        bool Question(string caption, string text);
        /// <summary>
        /// value is passed by ref, so the caller's variable supplies the starting text and can
        /// receive the text the user entered.
        /// </summary>
        bool InputText(string caption, string label, ref string value, bool allowEmty);
        bool ToIgnoreAnyDataChanges(string caption);
        bool DeleteObject(string caption);
        bool DeleteObject(string caption, string text);
        void ShowAsyncStorageItem(string asyncHandleID);
        void ShowException(Exception ex);
        void ShowError(string caption, string text);
        void ShowWarning(string caption, string text);
        void ShowInformation(string caption, string text);
        void ShowActionLogger(poActionLogger logger, Exception ex);
        void ShowActionLogger(poActionLogger logger);
        bool ShowActionLoggerWithQuestion(poActionLogger logger);
        poDialogRes AskSaveDataChanges(string caption);
        poDialogRes AskSaveDataChanges(string caption, string extraDescr);
        /// <summary>
        /// The string that ComplexProgressStart returns is the progressKey the later progress calls
        /// take; bars added with ComplexProgressNewBar are updated with pos out of max, closed by
        /// their bar key, and the whole window ends with ComplexProgressStop.
        /// </summary>
        string ComplexProgressStart(string caption);
        string ComplexProgressNewBar(string key, string label);
        void ComplexProgressBarUpdate(string progressKey, string barkey, int pos, int max, string stepLabel);
        void ComplexProgressBarClose(string progressKey, string barkey);
        void ComplexProgressStop(string progressKey);
        string ShowOpenFileDialog(string title, string initialDir, string dialogFilter);
        string ShowSaveFileDialog(string title, string initialDir, string dialogFilter);
    }
}
