/*
 * Holds a mobile call result: cookie text, retrieved data, a culture DataTable and a duration.
 * RetrievedData decides how to store its value when it is assigned. Unless SkipCompression is set,
 * the MobileAppCompressDataFinal flag from poSystemConfig decides whether the value is stored as
 * is or JSON-serialized and compressed as UTF-8. Because that check runs in the setter,
 * SkipCompression must be set before RetrievedData.
 */
namespace Fenvovia.Libs.Base.Mobile {
    using System.Data;
    using System.Text;

    using Fenvovia.Libs.Base;
    using Fenvovia.Libs.Config;

    public class poPdaCallResult {
        private bool mSkipCompression;
        private string mCookieInformation;
        private object mRetrievedData;
        private DataTable mCultureData;
        private int mDuration;

        public bool SkipCompression {
            get {
                return this.mSkipCompression;
            }
            set {
                this.mSkipCompression = value;
            }
        }

        /// <summary>
        /// Read-only and computed on each access: SkipCompression overrides the system config,
        /// which is only read when SkipCompression is false.
        /// </summary>
        public bool CompressData {
            get {
                if (this.SkipCompression)
                    return false;

                return poSystemConfig.Instance.MobileAppCompressDataFinal;
            }
        }

        public string CookieInformation {
            get {
                return this.mCookieInformation;
            }
            set {
                this.mCookieInformation = value;
            }
        }

        public object RetrievedData {
            get {
                return this.mRetrievedData;
            }
            set {
                // Compression happens once, on assignment. Changing SkipCompression or the config
                // later does not re-encode the stored value, and the getter returns whatever was
                // stored.
                if (this.CompressData)
                    this.mRetrievedData = poSys.CompressString(poSys.JsonSerializeObject(value), Encoding.UTF8);
                else
                    this.mRetrievedData = value;
            }
        }

        public DataTable CultureData {
            get {
                return this.mCultureData;
            }
            set {
                this.mCultureData = value;
            }
        }

        public int Duration {
            get {
                return this.mDuration;
            }
            set {
                this.mDuration = value;
            }
        }
    }
}
