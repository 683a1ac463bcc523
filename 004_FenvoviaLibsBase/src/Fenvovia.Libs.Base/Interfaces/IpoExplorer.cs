/*
 * Contract for the main shell: other code reaches it through named method invocation and through
 * calls that show, update and close wait forms, status-bar waits, info and alert messages with an
 * image, and a help pane. Each wait form and status-bar wait comes with its own close call.
 */
using System;
using System.Drawing;

namespace Fenvovia.Libs.Base.Interfaces
{
    public interface IpoExplorer
    {
        object InvokeMethod(string name, params object[] args);

        T InvokeMethod<T>(string name, params object[] args);

        void ShowWaitForm();
        void CloseWaitForm();
        void UpdateWaitForm(string message);

        /// <summary>
        /// The result is a nullable bool, so callers must handle null as well as true and false.
        /// </summary>
        bool? ShowProcessWaitForm(double? timerInterval, string description, string cancelCaption);

        void CloseProcessWaitForm();

        void UpdateProcessWaitMessage(string message);

        void UpdateProcessWaitCancelCaption(string cancelCaption);

        void ShowInfo(string message, Image image);
        void ShowPhoneCallInfo(string message, Image image, Action act);
        void ShowChatCallInfo(string message, Image image, Action act);

        void ShowAlert(string message, Image image);
        void ShowAlertError(string message, Image image, Exception ex);

        void ShowHyperInfo(string message, Image image, Action act);

        void JobWithWait(Action job);
        void JobWithWait(string message, Action job);

        void ShowStatusBarWait();
        void CloseStatusBarWait();
        void CloseStatusBarWait(bool force);
        bool IsTouched { get; }

        string Description { get;}


        void ShowHelp(string url, string urlParams);
        void CloseHelp();
    }
}
