/*
 * Downloads the attachments of Gmail messages into local folders and moves those messages between
 * labels, with each step tied to a per-device label. The configured digital label has month
 * sub-labels. MoveDigitalMessagesToSession moves each message from its month label to that month's
 * "<month>/<deviceId>" child label. DownloadDigitalFiles reads only messages on that device label,
 * saves their attachments under a folder named after the month, and moves each fully saved message
 * to "<month>/transferred". RollbackFiles returns whatever is still on a device label to its month
 * label. The single shared instance holds the credential set by RefreshCredential and the status
 * fields that the error-event helpers write.
 */
using DevExpress.XtraEditors;
using EvriVex.ModelObjects;
using ZaldeMex.DesktopApp.Helpers;
using ZaldeMex.DesktopApp.Models;
using ZaldeMex.Libs.Base;
using Google.Apis.Auth.OAuth2;
using Google.Apis.Drive.v3;
using Google.Apis.Gmail.v1;
using Google.Apis.Gmail.v1.Data;
using Fenvovia.Libs.Base;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Threading;
using Google.Apis.Requests;
using System.Threading.Tasks;
using System.Windows.Forms;
using ZaldeMex.DesktopApp.Forms;
using Label = Google.Apis.Gmail.v1.Data.Label;
using Message = Google.Apis.Gmail.v1.Data.Message;

namespace ZaldeMex.DesktopApp.Classes
{
    /// <summary>
    /// A single process-wide instance: the constructor is private, so callers reach it through Get,
    /// and the credential and status fields are shared by every caller.
    /// </summary>
    public sealed class GMailHelper
    {
        /// <summary>
        /// Page size for message listing in the move and download loops; in DownloadDigitalFiles
        /// each page starts at most this many parallel tasks, and the loop waits for them before it
        /// fetches the next page.
        /// </summary>
        public static readonly int GMAIL_PAGESIZE = 4;

        public static readonly string GMAIL_LOCAL_TEMP_DA_FOLDER = "gmail_da_temp";

        public static readonly string DIGITAL_LOCAL_FOLDER = "Digital";

        /// <summary>
        /// Last segment of the label that receives fully downloaded messages; its full name is
        /// "&lt;month label&gt;/transferred", and DownloadDigitalFiles creates it when it is
        /// missing.
        /// </summary>
        public static readonly string GMAIL_DOWNLOADED_FOLDER = "transferred";

        /// <summary>
        /// Set by InvalidResultErrorEvent to the exception it was given and cleared by the two
        /// credential error events; Init does not reset it.
        /// </summary>
        private Exception _exception;

        /// <summary>
        /// Decides how much the error events pass on: with Manual the error text goes to the auth
        /// helper's events, and otherwise the auth and result events get an empty text.
        /// </summary>
        private DigitalAccountingTaskStartKindEnum _startKind;

        private string _error;

        /// <summary>
        /// Starts false and only Init sets it to true, while every error event sets it back to
        /// false, so Init must run before a run for Succeed to mean anything.
        /// </summary>
        private bool _succeed;

        private static GMailHelper _instance;

        /// <summary>
        /// Written only by RefreshCredential and cleared by InvalidScopeErrorEvent; RollbackFiles
        /// does not refresh it, so it only works after an earlier refresh has left it non-null.
        /// </summary>
        private UserCredential credential;

        private string[] Scopes;

        private string ApplicationName;

        /// <summary>
        /// Static and fetched once by the first constructor call; it is the last segment of each
        /// per-device label "&lt;month label&gt;/&lt;deviceId&gt;".
        /// </summary>
        private static string deviceId;

        public bool Succeed { get { return _succeed; } }

        public string Error { get { return _error; } }

        public DigitalAccountingTaskStartKindEnum StartKind { get { return _startKind; } set { _startKind = value; } }

        public Exception Exception { get { return _exception; } }

        /// <summary>
        /// Creates the instance the first time it is called and returns that same object on every
        /// later call.
        /// </summary>
        public static GMailHelper Get()
        {
            if (_instance == null)
            {
                _instance = new GMailHelper();
            }

            return _instance;
        }

        /// <summary>
        /// Resets the success flag and error text before a run; the stored exception keeps its old
        /// value.
        /// </summary>
        public void Init()
        {
            _succeed = true;
            _error = string.Empty;
        }

        /// <summary>
        /// Sends progress through inProgress as (done, total, false, result). It returns early
        /// without reporting anything when the credential or the digital label is missing, and in
        /// that case the failure is recorded through the error events.
        /// </summary>
        public void DownloadDigitalFiles(string outputFolder, Func<bool> isCanceled, Action<int, int, bool, GMailResult> inProgress, Action<int> beginProgress)
        {
            // A cancel before any work still runs RollbackFiles, which uses whatever credential an
            // earlier call left behind.
            if (isCanceled != null && isCanceled())
            {
                RollbackFiles();
                return;
            }

            // RefreshCredential clears the credential or raises an error event on failure, and the
            // null check below then ends the run.
            RefreshCredential();
            if (credential == null) return;
            GmailService gMailService = GetGmailService();

            if (gMailService != null)
            {
                if (isCanceled != null && isCanceled())
                {
                    RollbackFiles();
                    return;
                }

                // Returns the label id, or an empty string after an error event has already been
                // raised. That return sits before the try, so the finally rollback does not run
                // for it.
                string label = GetDigitalLabel(gMailService);
                if (string.IsNullOrEmpty(label)) return;

                try
                {
                    // The try has no catch, so an exception from this fetch or from the loops
                    // propagates to the caller after the finally block has run RollbackFiles.
                    var main = gMailService.Users.Labels.Get("me", label).Execute();
                    if (main != null)
                    {
                        // The total is counted once up front across all device labels; cnt goes up
                        // once for each message that is fully downloaded and relabelled.
                        int cnt = 0, total = CountDigitalFiles(gMailService);

                        if (inProgress != null)
                            inProgress(cnt, total, false, null);

                        foreach (var subLabel in GetMonthlySubLabels(gMailService))
                        {
                            if (isCanceled != null && isCanceled())
                            {
                                RollbackFiles();
                                return;
                            }

                            // The local subfolder is the last segment of the month label, so with
                            // outputFolder "C:\out" and label "Scans/March" the files go to
                            // "C:\out\March".
                            string localFolderPath = outputFolder.EndsWith(@"\") ? outputFolder + subLabel.Name.Split('/').Last() : outputFolder + @"\" + subLabel.Name.Split('/').Last();
                            if (!Directory.Exists(localFolderPath))
                            {
                                Directory.CreateDirectory(localFolderPath);
                            }

                            // Only month labels that already have a device child are processed;
                            // that child is created by MoveDigitalMessagesToSession.
                            var deviceIdLabel = GetDigitalLabel(gMailService, subLabel.Name + "/" + deviceId);
                            if (deviceIdLabel != null)
                            {
                                var devTraget = deviceIdLabel == null ? subLabel.Name + "/" + deviceId : deviceIdLabel.Name;

                                var request = gMailService.Users.Messages.List("me");
                                request.Fields = "*";
                                request.MaxResults = GMAIL_PAGESIZE;
                                // Lists only the messages on this device's label, up to
                                // GMAIL_PAGESIZE per page.
                                request.LabelIds = deviceIdLabel.Id;

                                List<Message> messages = new List<Message>();

                                // Looks up or creates "<month>/transferred". If creation returns
                                // null, ModalizeMessages does nothing and the message stays on the
                                // device label until the finally rollback puts it back.
                                var transferredLableFullName = subLabel.Name + @"/" + GMAIL_DOWNLOADED_FOLDER;
                                var transferredLabel = GetDigitalLabel(gMailService, transferredLableFullName);
                                var traName = transferredLabel == null ? subLabel.Name + "/" + GMAIL_DOWNLOADED_FOLDER : transferredLabel.Name;
                                if (transferredLabel == null)
                                {
                                    transferredLabel = CreateLabel(gMailService, "me", traName);
                                }

                                var nextPageToken = string.Empty;

                                do
                                {
                                    try
                                    {
                                        nextPageToken = string.Empty;
                                        // The request carries the PageToken from the previous
                                        // page, so each Execute returns the next page.
                                        var res = request.Execute();
                                        if (res.Messages != null && res.Messages.Count > 0)
                                        {
                                            // The list holds only the current page, because the
                                            // tasks below read only the messages of this page.
                                            messages.Clear();
                                            messages.AddRange(res.Messages);
                                            request.PageToken = res.NextPageToken;
                                            nextPageToken = res.NextPageToken;

                                            if (deviceIdLabel == null)
                                            {
                                                deviceIdLabel = CreateLabel(gMailService, "me", devTraget);
                                            }

                                            if (deviceIdLabel == null) return;

                                            List<Task> tasks = new List<Task>();
                                            foreach (var message in messages)
                                            {
                                                if (isCanceled != null && isCanceled())
                                                {
                                                    RollbackFiles();
                                                    return;
                                                }

                                                // One task per message; each task fetches the
                                                // message, saves its attachments and then either
                                                // relabels the message or deletes the files it
                                                // wrote.
                                                tasks.Add(Task.Factory.StartNew(() =>
                                                {
                                                    if (isCanceled != null && isCanceled()) return;
                                                    // List results identify messages by id, so the full
                                                    // message with its payload parts is fetched before
                                                    // its attachments can be read.
                                                    var Message = gMailService.Users.Messages.Get("me", message.Id).Execute();
                                                    // Counts parts that have both a filename and an
                                                    // attachment id, the same condition under which
                                                    // DownloadAttachment writes a file, so a complete
                                                    // download yields exactly this many paths.
                                                    int attachments = AttachmentsCount(Message);
                                                    List<string> tempList = new List<string>();
                                                    // tempList holds the paths written for this message
                                                    // so they can be deleted if the message is not
                                                    // completed; docs holds the display entries for the
                                                    // progress result.
                                                    List<string> docs = new List<string>();
                                                    foreach (var part in Message.Payload.Parts)
                                                    {
                                                        if (isCanceled != null && isCanceled()) break;
                                                        if (!string.IsNullOrEmpty(part.Filename))
                                                        {
                                                            // Returns null when the part has no attachment id or
                                                            // its download failed, and in that case nothing is
                                                            // added to docs.
                                                            var query = DownloadAttachment(gMailService, message, part, localFolderPath, tempList);
                                                            if (query != null)
                                                            {
                                                                // Converts bytes to megabytes rounded to two places;
                                                                // for example 2,500,000 bytes gives 2.384… and then
                                                                // 2.38. The decimal is formatted with the current
                                                                // culture, so the separator may be a comma.
                                                                decimal filesize = Convert.ToDecimal(query.Size.GetValueOrDefault() / 1024f / 1024f);
                                                                filesize = Math.Round(filesize, 2);
                                                                docs.Add(part.Filename + " (" + filesize + " Mb)");
                                                            }
                                                        }
                                                    }

                                                    // A cancel during the parts loop deletes this
                                                    // message's files and leaves the message on the
                                                    // device label, and the finally rollback then
                                                    // returns it to the month label.
                                                    if (isCanceled != null && isCanceled())
                                                    {
                                                        RemoveFiles(tempList);
                                                        return;
                                                    }

                                                    // Only a message whose attachments were all written
                                                    // is moved to the transferred label and reported;
                                                    // otherwise its files are deleted.
                                                    if (tempList.Count >= attachments)
                                                    {
                                                        ModalizeMessages(gMailService, message.Id, subLabel.Name, deviceIdLabel, transferredLabel);
                                                        if (inProgress != null)
                                                        {
                                                            // The result carries the joined file entries, their
                                                            // count, the Subject header and the month folder
                                                            // name.
                                                            inProgress(++cnt, total, false, new GMailResult()
                                                            {
                                                                Filenames = string.Join(", ", docs),
                                                                Totalfiles = docs.Count().ToString(),
                                                                Message = Message.Payload.Headers.Where(x => x.Name == "Subject").First().Value,
                                                                Folder = subLabel.Name.Split('/').Last()
                                                            });
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // A partial download leaves no files behind, and the
                                                        // message stays on the device label so the finally
                                                        // rollback can put it back on its month label.
                                                        RemoveFiles(tempList);
                                                    }
                                                }));
                                            }

                                            // Waits up to 7,200,000 ms (two hours) for this page's
                                            // tasks, the same limit as the HTTP client timeout set
                                            // in GetGmailService.
                                            Task.WaitAll(tasks.ToArray(), 7200000);
                                        }
                                        else
                                        {
                                            nextPageToken = string.Empty;
                                        }

                                    }
                                    catch (Exception gException)
                                    {
                                        // Page failures are only logged here; no error event is
                                        // raised, so Succeed is not changed by them.
                                        Logging.Log(gException);
                                    }
                                } while (!string.IsNullOrEmpty(nextPageToken));
                            }
                        }
                    }
                }
                finally
                {
                    // Runs after a normal finish and after each return inside the try. Messages
                    // left on a device label, whether incomplete, cancelled or never reached, go
                    // back to their month labels.
                    RollbackFiles();
                }
            }
        }

        /// <summary>
        /// Claims messages for this device by moving every message on each month label to that
        /// month's device label. Returns true only when every month is processed without an
        /// exception.
        /// </summary>
        public bool MoveDigitalMessagesToSession(Func<bool> isCanceled, Action<int, int, bool, GMailResult> inProgress, Action<int> beginProgress)
        {
            // A cancel before any work returns false without a rollback, because nothing has been
            // moved yet.
            if (isCanceled != null && isCanceled()) return false;

            RefreshCredential();
            if (credential == null) return false;

            GmailService gMailService = GetGmailService();
            if (gMailService == null) return false;

            string label = GetDigitalLabel(gMailService);
            if (string.IsNullOrEmpty(label)) return false;
            List<Task> tasks = new List<Task>();
            try
            {
                var main = gMailService.Users.Labels.Get("me", label).Execute();
                if (main != null)
                {
                    foreach (var subLabel in GetMonthlySubLabels(gMailService))
                    {
                        // On cancel it first waits for the relabel tasks already started, so
                        // RollbackFiles sees every moved message, then undoes them.
                        if (isCanceled != null && isCanceled()) { Task.WaitAll(tasks.ToArray()); RollbackFiles(); return false; }

                        var deviceIdLabel = GetDigitalLabel(gMailService, subLabel.Name + "/" + deviceId);
                        // The full device label name is kept so the label can be created lazily,
                        // only for a month that has at least one message.
                        var devTraget = deviceIdLabel == null ? subLabel.Name + "/" + deviceId : deviceIdLabel.Name;

                        var request = gMailService.Users.Messages.List("me");
                        request.MaxResults = GMAIL_PAGESIZE;
                        // Lists messages by month label, unlike the download and rollback loops,
                        // which list by device label.
                        request.LabelIds = subLabel.Id;

                        List<Message> messages = new List<Message>();
                        do
                        {
                            var res = request.Execute();
                            if (res.Messages != null && res.Messages.Count > 0)
                            {
                                messages.Clear();
                                messages.AddRange(res.Messages);
                                request.PageToken = res.NextPageToken;

                                if (deviceIdLabel == null)
                                {
                                    deviceIdLabel = CreateLabel(gMailService, "me", devTraget);
                                }

                                if (deviceIdLabel == null) return false;

                                foreach (var message in messages)
                                {
                                    if (isCanceled != null && isCanceled()) { Task.WaitAll(tasks.ToArray()); RollbackFiles(); return false; }
                                    // Each task adds the device label and removes the month label
                                    // in one modify call; an exception inside a task surfaces from
                                    // Task.WaitAll and is handled by the catch blocks below.
                                    tasks.Add(Task.Factory.StartNew(() =>
                                    {
                                        ModifyMessageRequest mods = new ModifyMessageRequest();
                                        mods.AddLabelIds = new List<string>();
                                        mods.AddLabelIds.Add(deviceIdLabel.Id);
                                        mods.RemoveLabelIds = new List<string>();
                                        mods.RemoveLabelIds.Add(subLabel.Id);
                                        var r = gMailService.Users.Messages.Modify(mods, "me", message.Id).Execute();
                                    }));
                                }
                            }
                            else
                            {
                                // An empty page clears the token, which ends paging for this month
                                // label.
                                request.PageToken = null;
                            }

                            // Waits for every task started so far, including those from earlier
                            // pages, before the next list call.
                            Task.WaitAll(tasks.ToArray());
                        } while (!string.IsNullOrEmpty(request.PageToken));
                    }
                }
            }
            catch (Google.GoogleApiException gException)
            {
                ErrorApiInvoker(gException);
                return false;
            }
            catch (Google.Apis.Auth.OAuth2.Responses.TokenResponseException gTokenResException)
            {
                InvalidATErrorEvent("", false);
                Logging.Log(gTokenResException);
                return false;
            }
            catch (Exception lException)
            {
                InvalidResultErrorEvent(lException);
                Logging.Log(lException);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns every message on a device label to its month label. It uses the current
        /// credential without refreshing it, and it handles failures itself instead of throwing
        /// them to the caller.
        /// </summary>
        public void RollbackFiles()
        {
            // With no credential from an earlier RefreshCredential there is nothing to roll back
            // with, so it returns silently.
            if (credential == null) return;

            GmailService gMailService = GetGmailService();
            if (gMailService == null) return;

            string label = GetDigitalLabel(gMailService);
            if (string.IsNullOrEmpty(label)) return;

            try
            {
                var main = gMailService.Users.Labels.Get("me", label).Execute();
                if (main != null)
                {
                    foreach (var subLabel in GetMonthlySubLabels(gMailService))
                    {
                        var deviceIdLabel = GetDigitalLabel(gMailService, subLabel.Name + "/" + deviceId);
                        if (deviceIdLabel != null)
                        {
                            var devTraget = deviceIdLabel == null ? subLabel.Name + "/" + deviceId : deviceIdLabel.Name;

                            var request = gMailService.Users.Messages.List("me");
                            // No MaxResults is set, so pages use the API's default size.
                            request.LabelIds = deviceIdLabel.Id;

                            List<Message> messages = new List<Message>();

                            do
                            {
                                try
                                {
                                    var res = request.Execute();
                                    if (res.Messages != null && res.Messages.Count > 0)
                                    {
                                        messages.Clear();
                                        messages.AddRange(res.Messages);
                                        request.PageToken = res.NextPageToken;

                                        if (deviceIdLabel == null)
                                        {
                                            deviceIdLabel = CreateLabel(gMailService, "me", devTraget);
                                        }

                                        if (deviceIdLabel == null) return;

                                        // Relabels one message at a time, the reverse of the
                                        // change made by MoveDigitalMessagesToSession.
                                        foreach (var message in messages)
                                        {
                                            ModifyMessageRequest mods = new ModifyMessageRequest();
                                            mods.AddLabelIds = new List<string>();
                                            mods.AddLabelIds.Add(subLabel.Id);
                                            mods.RemoveLabelIds = new List<string>();
                                            mods.RemoveLabelIds.Add(deviceIdLabel.Id);
                                            var r = gMailService.Users.Messages.Modify(mods, "me", message.Id).Execute();
                                        }
                                    }
                                    else
                                    {
                                        request.PageToken = null;
                                    }
                                }
                                catch (Google.GoogleApiException gException)
                                {
                                    // A failure stops paging for this month label only, and the
                                    // outer loop goes on with the next month.
                                    ErrorApiInvoker(gException);
                                    request.PageToken = null;
                                }
                                catch (Google.Apis.Auth.OAuth2.Responses.TokenResponseException gTokenResException)
                                {
                                    InvalidATErrorEvent("", false);
                                    Logging.Log(gTokenResException);
                                    request.PageToken = null;
                                }
                                catch (Exception lException)
                                {
                                    InvalidResultErrorEvent(lException);
                                    Logging.Log(lException);
                                    request.PageToken = null;
                                }
                            } while (!string.IsNullOrEmpty(request.PageToken));
                        }
                    }
                }
            }
            catch (Google.GoogleApiException gException)
            {
                ErrorApiInvoker(gException);
            }
            catch (Google.Apis.Auth.OAuth2.Responses.TokenResponseException gTokenResException)
            {
                InvalidATErrorEvent("", false);
                Logging.Log(gTokenResException);
            }
            catch (Exception lException)
            {
                InvalidResultErrorEvent(lException);
                Logging.Log(lException);
            }
        }

        /// <summary>
        /// Requests full Drive and full mail scopes and sets the application name sent with API
        /// calls; deviceId is fetched only when it is still empty.
        /// </summary>
        private GMailHelper()
        {
            Scopes = new string[] { DriveService.Scope.Drive, GmailService.Scope.MailGoogleCom };
            ApplicationName = "Digital Accounting - Connector";
            if (string.IsNullOrEmpty(deviceId))
            {
                deviceId = ZaldeMex.DesktopApp.Helpers.AppHelper.GetDeviceId();
            }
        }

        /// <summary>
        /// Sets the credential from the auth helper when it reports a connection, then checks the
        /// granted scopes. Every failure path records an error event, and the scope and
        /// not-connected paths also leave the credential null.
        /// </summary>
        private void RefreshCredential()
        {
            if (AppHelper.Application.GoogleAuthHelper.IsConnected())
            {
                credential = AppHelper.Application.GoogleAuthHelper.GetAuthToken(false, 10000);
                if (credential == null)
                {
                    InvalidATErrorEvent("", false); return;
                }
                
                // Token.Scope is a single string, so these checks are substring checks for the
                // labels and modify scopes.
                if (!credential.Token.Scope.Contains(GmailService.Scope.GmailLabels)
                    || !credential.Token.Scope.Contains(GmailService.Scope.GmailModify))
                {
                    InvalidScopeErrorEvent(); return;
                }
            }
            else
            {
                // When the helper is not connected, the error is raised with the silent flag set
                // to true, which takes effect only for Manual starts.
                credential = null;
                InvalidATErrorEvent(string.Empty, true);
            }
        }

        /// <summary>
        /// Builds a new service on every call, using the current credential for HTTP authorization;
        /// callers check the credential first.
        /// </summary>
        private GmailService GetGmailService()
        {
            GmailService gMailService = new GmailService(new Google.Apis.Services.BaseClientService.Initializer()
            {
                HttpClientInitializer = credential,
                ApplicationName = ApplicationName,
            });
            // A two-hour client timeout, matching the WaitAll limit in DownloadDigitalFiles.
            gMailService.HttpClient.Timeout = TimeSpan.FromMilliseconds(7200000);
            return gMailService;
        }

        /// <summary>
        /// Returns the id of the label whose name equals the configured digital folder name.
        /// </summary>
        private string GetDigitalLabel(GmailService gMailService)
        {
            try
            {
                var r = gMailService.Users.Labels.List("me").Execute();
                foreach (Label item in r.Labels)
                {
                    if (item.Name == AppHelper.Application.GMailDigitalFolder)
                    {
                        return item.Id;
                    }
                }
            }
            catch (Google.GoogleApiException gException)
            {
                ErrorApiInvoker(gException);
            }
            catch (Google.Apis.Auth.OAuth2.Responses.TokenResponseException gTokenResException)
            {
                InvalidATErrorEvent("", false);
                Logging.Log(gTokenResException);
            }
            catch (Exception lException)
            {
                InvalidResultErrorEvent(lException);
                Logging.Log(lException);
            }

            // Reached both when no label matches and after any caught exception; in both cases
            // this fixed message replaces the text the exception handler set.
            InvalidResultErrorEvent(null, "Η ετικέτα συγχρονισμού που επιλέξατε δεν βρέθηκε.");
            return string.Empty;
        }

        /// <summary>
        /// Returns only direct children of the digital label. With folder "Scans", "Scans/March" is
        /// kept, while "Scans/March/transferred", "Scans" and "ScansX/March" are not.
        /// </summary>
        private IList<Label> GetMonthlySubLabels(GmailService gMailService)
        {
            IList<Label> monthly = new List<Label>();
            try
            {
                var r = gMailService.Users.Labels.List("me").Execute();
                foreach (Label item in r.Labels)
                {
                    var prefix = AppHelper.Application.GMailDigitalFolder + "/";
                    // The trailing slash in the prefix keeps labels that only share the start of
                    // the name out of the list, and the Contains check excludes deeper levels.
                    if (item.Name.StartsWith(prefix) && !item.Name.Substring(prefix.Length).Contains("/"))
                    {
                        monthly.Add(item);
                    }
                }
            }
            catch (Google.GoogleApiException gException)
            {
                ErrorApiInvoker(gException);
            }
            catch (Google.Apis.Auth.OAuth2.Responses.TokenResponseException gTokenResException)
            {
                InvalidATErrorEvent("", false);
                Logging.Log(gTokenResException);
            }
            catch (Exception lException)
            {
                InvalidResultErrorEvent(lException);
                Logging.Log(lException);
            }

            // On a failure the list returned holds only the labels added before the error,
            // possibly none, so callers simply skip the missing months.
            return monthly;
        }

        /// <summary>
        /// Matches the full label name exactly and lists all labels again on each call. Returns
        /// null when the label is not found or the call fails.
        /// </summary>
        private Label GetDigitalLabel(GmailService gMailService, string labelName)
        {
            Label label = null;

            try
            {
                var r = gMailService.Users.Labels.List("me").Execute();
                foreach (Label item in r.Labels)
                {
                    if (item.Name == labelName)
                    {
                        return item;
                    }
                }

            }
            catch (Google.GoogleApiException gException)
            {
                ErrorApiInvoker(gException);
            }
            catch (Google.Apis.Auth.OAuth2.Responses.TokenResponseException gTokenResException)
            {
                InvalidATErrorEvent("", false);
                Logging.Log(gTokenResException);
            }
            catch (Exception lException)
            {
                InvalidResultErrorEvent(lException);
                Logging.Log(lException);
            }

            return label;
        }

        /// <summary>
        /// Returns the created label, or null after raising an error event.
        /// </summary>
        private Label CreateLabel(GmailService gMailService, string user, string newLabelName)
        {
            if (gMailService == null) return null;

            Label newLabel = new Label();
            newLabel.Name = newLabelName;
            try
            {
                return gMailService.Users.Labels.Create(newLabel, user).Execute();
            }
            catch (Google.GoogleApiException gException)
            {
                ErrorApiInvoker(gException);
            }
            catch (Google.Apis.Auth.OAuth2.Responses.TokenResponseException gTokenResException)
            {
                InvalidATErrorEvent("", false);
                Logging.Log(gTokenResException);
            }
            catch (Exception lException)
            {
                InvalidResultErrorEvent(lException);
                Logging.Log(lException);
            }
            return null;
        }

        /// <summary>
        /// Returns the API's response text on success, or an empty string after raising an error
        /// event.
        /// </summary>
        private string DeleteLabel(GmailService gMailService, string user, string labelId)
        {
            if (gMailService == null) return string.Empty;
            try
            {
                var r = gMailService.Users.Labels.Delete(user, labelId).Execute();
                return r;
            }
            catch (Google.GoogleApiException gException)
            {
                ErrorApiInvoker(gException);
            }
            catch (Google.Apis.Auth.OAuth2.Responses.TokenResponseException gTokenResException)
            {
                InvalidATErrorEvent("", false);
                Logging.Log(gTokenResException);
            }
            catch (Exception lException)
            {
                InvalidResultErrorEvent(lException);
                Logging.Log(lException);
            }
            return string.Empty;
        }

        private string GetSafeFilename(string name)
        {
            // Replaces each character that is not valid in a file name with an underscore; for
            // example "a:b?.pdf" becomes "a_b_.pdf" on Windows.
            return Path.GetInvalidFileNameChars().Aggregate(name, (current, c) => current.Replace(c, '_'));
        }

        /// <summary>
        /// Moves one message from the from label to the to label and does nothing when either label
        /// is null.
        /// </summary>
        private void ModalizeMessages(GmailService gMailService, string id, string labelFullname, Label from, Label to)
        {
            if (from == null) return;
            try
            {
                // Any failure in the modify call is caught here and only logged, so no error event
                // is raised and Succeed stays unchanged.
                try
                {
                    if (to == null) return;
                    ModifyMessageRequest mods = new ModifyMessageRequest();
                    mods.AddLabelIds = new List<string>();
                    mods.AddLabelIds.Add(to.Id);
                    mods.RemoveLabelIds = new List<string>();
                    mods.RemoveLabelIds.Add(from.Id);
                    var r = gMailService.Users.Messages.Modify(mods, "me", id).Execute();
                }
                catch (Exception lException) { Logging.Log(lException); }
            }
            catch (Google.GoogleApiException gException)
            {
                ErrorApiInvoker(gException);
            }
            catch (Google.Apis.Auth.OAuth2.Responses.TokenResponseException gTokenResException)
            {
                InvalidATErrorEvent("", false);
                Logging.Log(gTokenResException);
            }
            catch (Exception lException)
            {
                InvalidResultErrorEvent(lException);
                Logging.Log(lException);
            }
        }

        /// <summary>
        /// Sums the messages on every device label across all pages; for example, 3 on one month
        /// and 5 on another gives 8.
        /// </summary>
        private int CountDigitalFiles(GmailService gMailService)
        {
            if (gMailService == null) return 0;
            int c = 0;
            try
            {
                foreach (Label subLabel in GetMonthlySubLabels(gMailService))
                {
                    var deviceIdLabel = GetDigitalLabel(gMailService, subLabel.Name + "/" + deviceId);
                    if (deviceIdLabel != null)
                    {
                        var request = gMailService.Users.Messages.List("me");
                        request.Fields = "*";
                        request.LabelIds = deviceIdLabel.Id;

                        List<Message> messages = new List<Message>();
                        do
                        {
                            // A page failure is logged and ends the count for this label only, so
                            // the total can be lower than the real number of messages.
                            try
                            {
                                var res = request.Execute();
                                if (res.Messages != null && res.Messages.Count > 0)
                                {
                                    messages.Clear();
                                    messages.AddRange(res.Messages);
                                    request.PageToken = res.NextPageToken;
                                    c = c + messages.Count();
                                }
                                else
                                {
                                    request.PageToken = null;
                                }
                            }
                            catch (Exception lException)
                            {
                                Logging.Log(lException);
                                request.PageToken = null;
                            }
                        } while (!string.IsNullOrEmpty(request.PageToken));
                    }
                }
            }
            catch (Google.GoogleApiException gException)
            {
                ErrorApiInvoker(gException);
            }
            catch (Google.Apis.Auth.OAuth2.Responses.TokenResponseException gTokenResException)
            {
                InvalidATErrorEvent("", false);
                Logging.Log(gTokenResException);
            }
            catch (Exception lException)
            {
                InvalidResultErrorEvent(lException);
                Logging.Log(lException);
            }

            return c;
        }

        /// <summary>
        /// Saves one attachment into the month folder and records its path in tempImages. Returns
        /// the downloaded body, or null when the part has no attachment id or a step fails.
        /// </summary>
        private MessagePartBody DownloadAttachment(GmailService gMailService, Message message, MessagePart part, string localFolderPath, List<string> tempImages)
        {
            if (gMailService == null) return null;
            try
            {
                if (part.Body.AttachmentId != null)
                {
                    string fileName = GetSafeFilename(part.Filename);
                    string outputFilePath = localFolderPath.EndsWith(@"\") ? localFolderPath + fileName : localFolderPath + @"\" + fileName;
                    var attachPart = gMailService.Users.Messages.Attachments.Get("me", message.Id, part.Body.AttachmentId).Execute();

                    // Gmail returns base64url text, so '-' and '_' are mapped back to '+' and '/'
                    // before standard base64 decoding.
                    byte[] data = Convert.FromBase64String(attachPart.Data.Replace('-', '+').Replace('_', '/'));
                    File.WriteAllBytes(AppHelper.GetSafeFileName(outputFilePath), data);
                    tempImages.Add(outputFilePath);

                    return attachPart;
                }
            }
            catch (Google.GoogleApiException gException)
            {
                ErrorApiInvoker(gException);
            }
            catch (Google.Apis.Auth.OAuth2.Responses.TokenResponseException gTokenResException)
            {
                InvalidATErrorEvent("", false);
                Logging.Log(gTokenResException);
            }
            catch (Exception lException)
            {
                InvalidResultErrorEvent(lException);
                Logging.Log(lException);
            }
            return null;
        }

        /// <summary>
        /// Deletes each listed file that exists and skips missing paths.
        /// </summary>
        private void RemoveFiles(List<string> tempFiles)
        {
            foreach (var filepath in tempFiles)
            {
                if (File.Exists(filepath))
                {
                    File.Delete(filepath);
                }
            }
        }

        /// <summary>
        /// Counts only parts that have a filename and an attachment id; a message without parts
        /// throws inside the try, raises a result error and returns 0.
        /// </summary>
        private int AttachmentsCount(Message message)
        {
            int c = 0;
            try
            {
                if (message != null)
                {
                    foreach (MessagePart part in message.Payload.Parts)
                    {
                        if (!string.IsNullOrEmpty(part.Filename) && part.Body.AttachmentId != null)
                        {
                            c++;
                        }
                    }
                }
            }
            catch (Google.GoogleApiException gException)
            {
                ErrorApiInvoker(gException);
            }
            catch (Google.Apis.Auth.OAuth2.Responses.TokenResponseException gTokenResException)
            {
                InvalidATErrorEvent("", false);
                Logging.Log(gTokenResException);
            }
            catch (Exception lException)
            {
                InvalidResultErrorEvent(lException);
                Logging.Log(lException);
            }
            return c;
        }

        /// <summary>
        /// Marks the run failed and uses a fixed message when no text is given. Manual starts pass
        /// that text and the silent flag to the auth helper, and other starts trigger the event
        /// with empty text.
        /// </summary>
        private void InvalidATErrorEvent(string error = "", bool silent = false)
        {
            _succeed = false;
            _error = error.Equals(string.Empty) ? "Οι υπηρεσίες Google δεν είναι συνδεδεμένες με την εφαρμογή μας, παρακαλώ προσπαθήστε ξανά να κάνετε σύνδεση με Google." : error;
            _exception = null;

            Logging.Log(_error);

            if (_startKind == DigitalAccountingTaskStartKindEnum.Manual)
            {
                AppHelper.Application.GoogleAuthHelper.TriggerGoogleAuthErrorEvent(_error, silent);
                return;
            }

            AppHelper.Application.GoogleAuthHelper.TriggerGoogleAuthErrorEvent(string.Empty, false);
        }

        /// <summary>
        /// Clears the credential so later calls in this run stop at their credential checks. The
        /// message is always passed, and only the second argument depends on the start kind.
        /// </summary>
        private void InvalidScopeErrorEvent()
        {
            credential = null;

            _succeed = false;
            _error = "Οι υπηρεσίες Google είναι συνδεδεμένες με την εφαρμογή μας, αλλά δεν έχουν αρκετά δικαιώματα για Google Mail. Παρακαλώ προσπαθήστε ξανά να κάνετε σύνδεση με Google.";
            _exception = null;

            Logging.Log(_error);

            if (_startKind == DigitalAccountingTaskStartKindEnum.Manual)
            {
                AppHelper.Application.GoogleAuthHelper.TriggerGoogleScopeErrorEvent(_error, true);
                return;
            }

            AppHelper.Application.GoogleAuthHelper.TriggerGoogleScopeErrorEvent(_error, false);
        }

        /// <summary>
        /// Takes the error text from the formatted exception, else from the given text; when both
        /// are empty the previous _error is kept and logged again.
        /// </summary>
        private void InvalidResultErrorEvent(Exception exception, string error = "")
        {
            _succeed = false;
            if (exception != null)
            {
                _error = AppHelper.FormatException(exception);
            }
            else if (!error.Equals(string.Empty))
            {
                _error = error;
            }

            _exception = exception;

            Logging.Log(_error);

            if (_startKind == DigitalAccountingTaskStartKindEnum.Manual)
            {
                AppHelper.Application.GoogleAuthHelper.TriggerGoogleErrorEvent(_error, false);
                return;
            }

            AppHelper.Application.GoogleAuthHelper.TriggerGoogleErrorEvent(string.Empty, false);
        }

        /// <summary>
        /// Maps HTTP 401 to the credential error, and 403 and every other status to the result
        /// error; the exception is logged after the event in every case.
        /// </summary>
        private void ErrorApiInvoker(Google.GoogleApiException gApiException)
        {
            if (gApiException.HttpStatusCode == HttpStatusCode.Forbidden)
            {
                InvalidResultErrorEvent(gApiException);
            }
            else if (gApiException.HttpStatusCode == HttpStatusCode.Unauthorized)
            {
                InvalidATErrorEvent();
            }
            else
            {
                InvalidResultErrorEvent(gApiException);
            }

            Logging.Log(gApiException);
        }

    }
}
