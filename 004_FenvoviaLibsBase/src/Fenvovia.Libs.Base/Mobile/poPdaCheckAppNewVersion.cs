/*
 * Plain data holder that pairs a new app version string with an app file string.
 */
namespace Fenvovia.Libs.Base.Mobile {
    public class poPdaCheckAppNewVersion {
        public string NewAppVersion { get; set; }
        public string NewAppFile { get; set; }
    }
}
