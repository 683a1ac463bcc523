/*
 * Gives script code the client dialog service (IpoDialogsBase), looked up from the app context on
 * each call instead of being stored. Every public method first runs CheckClient, which throws a
 * poException when the context is a server or asynchronous, so no call reaches the service there.
 * Progress calls chain by key: ComplexProgressStart returns a progress key, ComplexProgressNewBar
 * returns a bar key, ComplexProgressBarUpdate and ComplexProgressBarClose take both, and
 * ComplexProgressStop takes the progress key.
 */
using System;
using System.ComponentModel;
using Fenvovia.Libs.Base.Helpers;
using Fenvovia.Libs.Base.Interfaces;

namespace Fenvovia.Libs.Base.Script.Wrappers
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class scDialogs
    {
        /// <summary>
        /// Not null-checked; a null context fails on the first method call, inside CheckClient.
        /// </summary>
        private Fenvovia.Libs.Base.Interfaces.IpoAppContext m_AppContext;

        public scDialogs(Fenvovia.Libs.Base.Interfaces.IpoAppContext appContext)
        {
            m_AppContext = appContext;
        }

        private void CheckClient ()
        {
            // Either flag is enough to refuse; the message comes from the global resources.
            if (m_AppContext.IsServer || m_AppContext.IsAsync)
            {
                throw new poException(poExceptionType.System, GlobalResources.poGR.GetResource_1021_00_003());
            }
        }

        public Boolean Question(String caption, String text)
        {
            this.CheckClient();

            return m_AppContext.GetService<IpoDialogsBase>().Question (caption, text);
        }

        public scDialogComplexResult InputText(String caption, String label, String value, Boolean allowEmtpy)
        {
            this.CheckClient();

            // The service gets the text by ref; the local copy receives the edited text, which
            // becomes Data on success.
            String sVal = value;
            Boolean bRes = m_AppContext.GetService<IpoDialogsBase>().InputText(caption, label, ref sVal, allowEmtpy);

            scDialogComplexResult res = new scDialogComplexResult ();
            // Any false from the service is reported as Cancel with Data left null.
            if (bRes == true)
            {
                res.DialogResult = poDialogRes.Ok;
                res.Data = sVal;
            }
            else
            {
                res.DialogResult = poDialogRes.Cancel;
            }

            return res;
        }

        public Boolean ToIgnoreAnyDataChanges (String caption)
        {
            this.CheckClient();

            return m_AppContext.GetService<IpoDialogsBase>().ToIgnoreAnyDataChanges (caption);
        }
          
        /// <summary>
        /// Unlike Question, this returns the service's poDialogRes unchanged instead of a Boolean.
        /// </summary>
        public poDialogRes AskSaveDataChanges(String caption)
        {
            this.CheckClient();

            return m_AppContext.GetService<IpoDialogsBase>().AskSaveDataChanges (caption);
        }

        public Boolean DeleteObject(String caption)
        {
            this.CheckClient();

            return m_AppContext.GetService<IpoDialogsBase>().DeleteObject (caption);
        }

        public void ShowAsyncStorageItem (String asyncHandleID)
        {
            this.CheckClient();

            m_AppContext.GetService<IpoDialogsBase>().ShowAsyncStorageItem (asyncHandleID);
        }

        public void ShowException(Exception ex)
        {
            this.CheckClient();

            m_AppContext.GetService<IpoDialogsBase>().ShowException (ex);
        }

        public void ShowError(String caption, String text)
        {
            this.CheckClient();

            m_AppContext.GetService<IpoDialogsBase>().ShowError (caption, text);
        }

        public void ShowInformation(String caption, String text)
        {
            this.CheckClient();

            m_AppContext.GetService<IpoDialogsBase>().ShowInformation (caption, text);
        }

        /// <summary>
        /// Overload that forwards an exception with the logger; the one below forwards the logger
        /// alone.
        /// </summary>
        public void ShowActionLogger(Fenvovia.Libs.Base.poActionLogger logger, Exception ex)
        {
            this.CheckClient();

            m_AppContext.GetService<IpoDialogsBase>().ShowActionLogger (logger, ex);
        }

        public void ShowActionLogger(Fenvovia.Libs.Base.poActionLogger logger)
        {
            this.CheckClient();

            m_AppContext.GetService<IpoDialogsBase>().ShowActionLogger (logger);
        }

        /// <summary>
        /// The returned string is the key that the other ComplexProgress methods take.
        /// </summary>
        public String ComplexProgressStart(String caption)
        {
            this.CheckClient();

            return m_AppContext.GetService<IpoDialogsBase>().ComplexProgressStart (caption);
        }

        public String ComplexProgressNewBar(String key, String label)
        {
            this.CheckClient();

            return m_AppContext.GetService<IpoDialogsBase>().ComplexProgressNewBar (key, label);
        }

        /// <summary>
        /// pos and max are passed on without any range check here.
        /// </summary>
        public void ComplexProgressBarUpdate(String progressKey, String barkey, Int32 pos, Int32 max, String stepLabel)
        {
            this.CheckClient();

            m_AppContext.GetService<IpoDialogsBase>().ComplexProgressBarUpdate (progressKey, barkey, pos, max, stepLabel);
        }

        public void ComplexProgressBarClose(String progressKey, String barkey)
        {
            this.CheckClient();

            m_AppContext.GetService<IpoDialogsBase>().ComplexProgressBarClose (progressKey, barkey);
        }

        public void ComplexProgressStop(String progressKey)
        {
            this.CheckClient();

            m_AppContext.GetService<IpoDialogsBase>().ComplexProgressStop (progressKey);
        }

        /// <summary>
        /// The service's return value is handed back as is, with nothing added here.
        /// </summary>
        public String ShowOpenFileDialog(String title, String initialDir, String dialogFilter)
        {
            this.CheckClient();

            return m_AppContext.GetService<IpoDialogsBase>().ShowOpenFileDialog(title, initialDir, dialogFilter);
        }

        public String ShowSaveFileDialog(String title, String initialDir, String dialogFilter)
        {
            this.CheckClient();

            return m_AppContext.GetService<IpoDialogsBase>().ShowSaveFileDialog(title, initialDir, dialogFilter);
        }
    }                          
}
