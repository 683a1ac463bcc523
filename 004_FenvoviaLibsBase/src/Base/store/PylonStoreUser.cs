/*
 * Builds the store user's details from a serialized record. It first reads the record from the
 * posys row keyed "Pylon Store User" and falls back to an XML resource embedded in this assembly.
 * The record is then copied into a poPylonStoreUserInfo whose IsValid is 1 only when an expiry
 * date lies in the future. SavePublisherUser gets a semicolon-separated record through a proxy
 * call, serializes it into that same posys row, and asks SystemParams to clear its stored user on
 * success.
 */
using Newtonsoft.Json;
using Fenvovia.Libs.Base.Interfaces;
using System;
using System.Linq;

namespace Fenvovia.Libs.Base.Store {
    [Serializable]
    public class poPylonStoreUserInfo {
        public string ApiKey { get; set; }
        public string Name { get; set; }
        public Int16 IsPublisher { get; set; }
        /// <summary>
        /// Code outside this assembly can read IsValid but not set it, so its value here comes from
        /// the expiry check in GetPylonStoreUser.
        /// </summary>
        public Int16 IsValid { get; internal set; }

        public poPylonStoreUserInfo() {
            IsPublisher = 0;
            IsValid = 0;
        }
    }

    public class poPylonStoreUserVerificator {
        public static poPylonStoreUserInfo GetPylonStoreUser(IpoAppContext appContext) {
            poPylonStoreUserInfo result = new poPylonStoreUserInfo();

            PylonStoreUser user = null;
            user = GetPylonStoreUserFromDb(appContext);
            // The database lookup swallows any exception and returns null, so a failed read also
            // falls back to the embedded resource.
            if (user == null) user = GetPylonStoreUserFromResources();
            if (user != null) {
                result.ApiKey = user.ApiKey;
                result.Name = user.Name;
                result.IsPublisher = user.IsPublisher;

                // A missing expiry date leaves IsValid at 0, so an expiry already in the past
                // gives 0 and one later than now gives 1.
                if (user.ExpireDate.HasValue && user.ExpireDate.Value.ToUniversalTime() > DateTime.UtcNow) result.IsValid = 1;
            }

            return result;
        }

        #region private methods

        [Serializable]
        public class PylonStoreUser {
            public string ApiKey { get; set; }
            public string Name { get; set; }
            public short IsPublisher { get; set; }
            public DateTime? ExpireDate { get; set; }

            public PylonStoreUser() {
                IsPublisher = 0;
            }
        }

        private static PylonStoreUser GetPylonStoreUserFromResources() {
            System.Reflection.Assembly thisAssembly =
                System.Reflection.Assembly.GetExecutingAssembly();
            string path = "Fenvovia.Libs.Base.Store.ViewerKey.xml";
            PylonStoreUser filter;
            using (System.IO.Stream stream = thisAssembly.GetManifestResourceStream(path)) {
                System.Xml.Serialization.XmlSerializer xmlSerializer = new
                    System.Xml.Serialization.XmlSerializer(typeof(PylonStoreUser));
                filter = xmlSerializer.Deserialize(stream) as PylonStoreUser;
            }

            return filter;
        }

        private static PylonStoreUser GetPylonStoreUserFromDb(IpoAppContext appContext) {
            PylonStoreUser filter = null;
            try {
                object obj = appContext.Db.ExecuteScalar("select povalblob from posys where pokey=@key",
                    new poDbCommandArgs("@key", "Pylon Store User"));
                // Only a byte array is deserialized, so a null or non-binary value leaves the
                // result null.
                if (obj != null && obj is Byte[]) {
                    filter = (obj as byte[]).Deserialize<PylonStoreUser>(true);
                }
            }
            catch (Exception ex) {
                ex.SilentException();
            }
            return filter;
        }

        /// <summary>
        /// <para>Saves the publisher user information to avoid the rest of the cycle.</para>
        /// </summary>
        /// <param name="appContext">Application Context</param>
        /// <param name="key">Publisher Api Key</param>
        /// <returns>true if everytin went well</returns>
        public static bool SavePublisherUser(IpoAppContext appContext, string key) {
            bool result = false;

            string response = appContext.CallObjectProxyMethod<string>
                ("Fenvovia", "AdditionalCommands", "Method24", key);
            // A null or empty proxy response returns false before anything is written.
            if (string.IsNullOrEmpty(response)) return result;

            // The fields are read by position as key, name, expiry date and publisher flag. An
            // unparsable date leaves ExpireDate null, so GetPylonStoreUser will report the user as
            // not valid. A flag of "true" sets IsPublisher to 1.
            string[] splitted = response.Split(';');
            PylonStoreUser user = new PylonStoreUser();
            user.ApiKey = splitted[0];
            user.Name = splitted[1];
            DateTime expireDate;
            if (DateTime.TryParse(splitted[2], out expireDate)) {
                user.ExpireDate = expireDate;
            }
            bool isPublisher = false;
            if (bool.TryParse(splitted[3], out isPublisher)) {
                user.IsPublisher = isPublisher ? (short)1 : (short)0;
            }

            byte[] buffer = user.Serialize(true);

            try {
                poDbCommandArgs cargs = new poDbCommandArgs();
                cargs.Add("@key", "Pylon Store User");
                cargs.Add("@keyvalue", buffer);
                // The code tries an update first and inserts a new row with a fresh sequential id
                // only when no row matched. The result is true only when exactly one row was
                // affected.
                int count = appContext.Db.ExecuteNonQuery("update posys set povalblob = @keyvalue where pokey=@key", cargs);
                if (count == 0) {
                    cargs.Add("@id", Base.poSys.SequentialGuid());
                    count = appContext.Db.ExecuteNonQuery("insert into posys(poid,pokey,povalblob) values(@id,@key,@keyvalue)", cargs);
                }
                result = (count == 1);
            }
            catch (Exception ex) {
                ex.SilentException();
            }

            if (result) {
                // Only a successful write clears the user held by SystemParams.
                appContext.SystemParams.ClearPylonStoreUser();
            }

            return result;
        }

        #endregion
    }
}
