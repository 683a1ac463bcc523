using System;
using ZaldeMex.DesktopApp.Forms;

namespace ZaldeMex.DesktopApp.Helpers
{
    public static class Util
    {
        /// <summary>
        /// Εκτέλεση στο thread του UI (του κύριου παραθύρου).
        /// </summary>
        public static void ExecuteOnMainThread(Action<DXfMain> action)
        {
            AppHelper.Application.MainForm.SafeInvoke(action);
        }
    }
}
