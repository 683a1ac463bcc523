/*
 * Script-facing subclass of poFormArgs that adds no members.
 */
using System.ComponentModel;
using Fenvovia.Libs.Base.Interfaces;

namespace Fenvovia.Libs.Base.Script.Wrappers
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class scFormArgs : Fenvovia.Libs.Base.Interfaces.poFormArgs
    {
    }
}
