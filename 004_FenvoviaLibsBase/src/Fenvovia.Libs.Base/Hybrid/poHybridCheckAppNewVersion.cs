/*
 * Holds a version string and a file string with no logic beyond storing and returning them.
 */
using System.Runtime.CompilerServices;

namespace Fenvovia.Libs.Base.Hybrid
{

    public class poHbrCheckAppNewVersion
    {


        /// <summary>
        /// Reads return null until the setter has run; the same holds for _NewAppFile.
        /// </summary>
        string _NewAppVersion;
        public string NewAppVersion
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _NewAppVersion; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _NewAppVersion = value; }
        }


        string _NewAppFile;
        public string NewAppFile
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _NewAppFile; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _NewAppFile = value; }
        }
    }
}
