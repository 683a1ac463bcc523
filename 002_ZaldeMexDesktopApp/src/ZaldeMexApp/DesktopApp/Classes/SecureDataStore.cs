/*
 * Persists a Google OAuth token response as one encrypted JSON file behind the Google client
 * library's data store interface. Every key maps to the same file, so the key only matters for the
 * empty check in StoreAsync. Writes serialize to JSON, encrypt with poCrypto and then notify the
 * auth helper; reads decrypt and then deserialize.
 */
using ZaldeMex.DesktopApp.Helpers;
using Google.Apis.Util.Store;
using Newtonsoft.Json;
using Fenvovia.Libs.Base.Helpers;
using System;
using System.IO;
using System.Threading.Tasks;

namespace ZaldeMex.DesktopApp.Classes
{
    public sealed class SecureDataStore : IDataStore
    {
        string FolderPath = "";
        string FileName = "google_token.json";

        public SecureDataStore(string tokenFilePath) {
            FolderPath = tokenFilePath;
            // FileName becomes the full path, so folder C:\t gives C:\t\google_token.json, and
            // every method uses that path.
            FileName = Path.Combine(tokenFilePath, FileName);
        }

        public async Task ClearAsync() {
            await Task.Factory.StartNew(() => {
                if (File.Exists(FileName)) {
                    File.Delete(FileName);
                }
            });
        }

        public async Task DeleteAsync<T>(string key) {
            await Task.Factory.StartNew(() => {
                TypeCheck<T>();
            });
        }

        public async Task<T> GetAsync<T>(string key) {
            // Runs before any file access, so a type other than TokenResponse throws even when no
            // file exists.
            TypeCheck<T>();
            if (File.Exists(FileName)) {
                var deserializedToken = default(T);
                using (var reader = new StreamReader(FileName)) {
                    var json = reader.ReadToEnd();
                    reader.Close();
                    json = poCrypto.DecryptStringAES(json);
                    deserializedToken = JsonConvert.DeserializeObject<T>(json);
                }

                return await Task.Factory.StartNew(() => deserializedToken);
            }

            // With no file, the result is default(T), which is null for TokenResponse.
            return default(T);
        }

        public Task StoreAsync<T>(string key, T value) {
            if (string.IsNullOrEmpty(key)) {
                // Thrown synchronously, before any task is started.
                throw new ArgumentException("Key MUST have a value");
            }

            return Task.Factory.StartNew(() => {
                try {
                    var json = JsonConvert.SerializeObject(value);
                    json = poCrypto.EncryptStringAES(json);
                    File.WriteAllText(FileName, json);

                    // Raised only after the write returns without throwing.
                    AppHelper.Application.GoogleAuthHelper.TriggerTokenStored();
                }
                catch { }
            });
        }

        void TypeCheck<T>() {
            if (typeof(T) != typeof(Google.Apis.Auth.OAuth2.Responses.TokenResponse)) {
                throw new NotImplementedException(typeof(T).ToString());
            }
        }
    }
}
