/*
 * Persists an MSAL token cache to an encrypted file in the machine-wide common application data
 * folder. EnableSerialization registers two callbacks. Before each cache access, the file is read,
 * decrypted with poCrypto and loaded into the cache. After an access that changed the cache, it is
 * serialized, encrypted, written back, and a token-stored notification is triggered. One lock
 * object keeps reads and writes in this process from overlapping, and any exception is logged and
 * swallowed.
 */
using Microsoft.Identity.Client;
using Fenvovia.Libs.Base.Helpers;
using System;
using System.IO;
using System.Text;

namespace ZaldeMex.DesktopApp.Classes
{
    public static class DigitalAccountingMsTokenCacheHelper
    {
        /// <summary>
        /// Placed in a subfolder named by Consts.Title; nothing here creates that folder.
        /// </summary>
        public static readonly string _tokenFileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), ZaldeMex.DesktopApp.Helpers.Consts.Title, "ms_token.json");
        private static readonly object FileLock = new object();

        internal static void EnableSerialization(ITokenCache tokenCache)
        {
            tokenCache.SetBeforeAccess(BeforeAccessNotification);
            tokenCache.SetAfterAccess(AfterAccessNotification);
        }

        public static void BeforeAccessNotification(TokenCacheNotificationArgs args)
        {
            try
            {
                lock (FileLock)
                {
                    if (File.Exists(_tokenFileName))
                    {
                        using (StreamReader sr = new StreamReader(_tokenFileName))
                        {
                            var txt = sr.ReadToEnd();
                            sr.Close();
                            var decTxt = poCrypto.DecryptStringAES(txt);
                            // Passing true clears the in-memory cache first, so the file content
                            // replaces it instead of merging.
                            args.TokenCache.DeserializeMsalV3(Encoding.UTF8.GetBytes(decTxt), true);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logging.Log(ex);
            }
        }

        public static void AfterAccessNotification(TokenCacheNotificationArgs args)
        {
            try
            {
                // The file is rewritten only when MSAL reports a change, not after every read.
                if (args.HasStateChanged)
                {
                    lock (FileLock)
                    {
                        var cachedData = args.TokenCache.SerializeMsalV3();
                        var encData = Encoding.UTF8.GetString(cachedData);
                        var encTxt = poCrypto.EncryptStringAES(encData);
                        File.WriteAllText(_tokenFileName, encTxt);
                        // Fires only after the file write succeeds, while the lock is still held.
                        ZaldeMex.DesktopApp.Helpers.AppHelper.Application.MicrosoftAuthHelper.TriggerTokenStored();
                    }
                }
            }
            catch (Exception ex)
            {
                Logging.Log(ex);
            }
        }
    }
}
