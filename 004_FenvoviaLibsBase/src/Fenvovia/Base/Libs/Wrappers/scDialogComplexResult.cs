/*
 * Carries the result of a script dialog: the button outcome plus any value it produced.
 * scDialogs.InputText sets Data only on Ok, so after Cancel Data stays null.
 */
using System;
using System.ComponentModel;
using Fenvovia.Libs.Base.Helpers;

namespace Fenvovia.Libs.Base.Script.Wrappers
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class scDialogComplexResult
    {

        private poDialogRes m_DialogResult;
        private Object m_Data;

        public Fenvovia.Libs.Base.Helpers.poDialogRes DialogResult
        {
            get
            {
                return this.m_DialogResult;
            }

            set
            {
                this.m_DialogResult = value;
            }
        }

        public Object Data
        {
            get
            {
                return this.m_Data;
            }

            set
            {
                this.m_Data = value;
            }
        }
    }
}
