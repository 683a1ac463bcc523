using DigitalInterop;
using Calnenia.API.Digital.Exceptions;
using Calnenia.API.Digital.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace Calnenia.API.Digital
{
	/// <summary>
	/// The main entry for processing a document.  Construct objects of type DigitalDocument to use.
	/// </summary>
	public sealed class DigitalDocument : IDisposable
	{
		/// <summary>
		/// Version of the native processing engine.
		/// </summary>
		public static string DigitalVersion
		{
			get => NativeDigitalEngine.GetNativeVersion();
		}
		private string jobId;

		private readonly ManualResetEvent jobDone;

		/// <summary>
		/// Text array input, joined into a string separated by new line when processing.
		/// </summary>
		public string[] InputText { get => InputKind == eDigitalDocumentKind.Text ? input : null; }
		private readonly Dictionary<eProcessCountryCode, DocumentResult> results;
		private readonly Dictionary<eDigitalThumbnailQuality, byte[]> thumbnails;
		private string[] input;

		/// <summary>
		/// Scanned file path
		/// </summary>
		public string FilePath { get => InputKind == eDigitalDocumentKind.File ? input[0] : null; }

		/// <summary>
		/// Temporary copy of the scanned file
		/// </summary>
		public string TempFile { get; private set; }

		/// <summary>
		/// Input format supplied
		/// </summary>
		public eDigitalDocumentKind InputKind { get; private set; }

		/// <summary>
		/// Detected FileType of FilePath or TempFile
		/// </summary>
		public eMediaType FileType { get; private set; }

		/// <summary>
		/// Detected PageCount of FilePath or TempFile
		/// </summary>
		public int PageCount { get; private set; }
        public string Serial { get; private set; }

        /// <summary>
        /// Constructor that accepts a Media byte[].
        /// </summary>
        /// <param name="serial">Customized UniqueID for db storing.</param>
        /// <param name="filestream"> Media byte array</param>
        public DigitalDocument(string serial, byte[] filestream)
		{
            jobDone = new ManualResetEvent(false);
            results = new Dictionary<eProcessCountryCode, DocumentResult>();
			thumbnails = new Dictionary<eDigitalThumbnailQuality, byte[]>();
			InputKind = eDigitalDocumentKind.File;
			Serial = serial;
			// The engine works on a private temp copy, which Dispose deletes. If a later step
			// throws, the finalizer still deletes it because InputKind and TempFile are already
			// set.
			TempFile = Path.GetTempFileName();
			File.WriteAllBytes(TempFile, filestream);
			// FilePath therefore returns the temp file path for byte input.
			input = new string[] { TempFile };

            FileType = NativeDigitalEngine.ReadMediaType(TempFile);
			if (FileType == eMediaType.UNKNOWN)
			{
				throw new DigitalMediaKindNotFoundException(FilePath);
			}

            PageCount = NativeDigitalEngine.ReadPageCount(TempFile);

			// Seed every quality with null so GetThumbnail sees a cache miss and builds it on
			// first request.
			thumbnails[eDigitalThumbnailQuality.Small] = null;
			thumbnails[eDigitalThumbnailQuality.Medium] = null;
			thumbnails[eDigitalThumbnailQuality.High] = null;
        }

        /// <summary>
        /// Constructor that accepts a Image file path.
        /// </summary>
        /// <param name="serial">Customized UniqueID for db storing.</param>
        /// <param name="filepath">Image file path.</param>
        public DigitalDocument(string serial, string filepath)
        {
            jobDone = new ManualResetEvent(false);
            results = new Dictionary<eProcessCountryCode, DocumentResult>();
			thumbnails = new Dictionary<eDigitalThumbnailQuality, byte[]>();

			if (!File.Exists(filepath))
			{
				throw new DigitalMediaNotFoundException(filepath);
			}

			input = new string[] { filepath };
			Serial = serial;
			InputKind = eDigitalDocumentKind.File;
			TempFile = Path.GetTempFileName();

			File.Copy(FilePath, TempFile, true);

            FileType = NativeDigitalEngine.ReadMediaType(TempFile);
			if (FileType == eMediaType.UNKNOWN)
			{
				throw new DigitalMediaKindNotFoundException(FilePath);
			}

            PageCount = NativeDigitalEngine.ReadPageCount(TempFile);

			thumbnails[eDigitalThumbnailQuality.Small] = null;
			thumbnails[eDigitalThumbnailQuality.Medium] = null;
			thumbnails[eDigitalThumbnailQuality.High] = null;
        }

		/// <summary>
		/// Constructor that allows supplying text line by line, one item per line.
		/// </summary>
        /// <param name="serial"> Customized UniqueID for db storing.</param>
        /// <param name="text"> String array of text.</param>
        public DigitalDocument(string serial, string[] text)
		{
            jobDone = new ManualResetEvent(false);
            results = new Dictionary<eProcessCountryCode, DocumentResult>();
			thumbnails = new Dictionary<eDigitalThumbnailQuality, byte[]>();
			InputKind = eDigitalDocumentKind.Text;
			input = text;
			Serial = serial;
			FileType = eMediaType.UNKNOWN;

            // Only the text constructor initialises the engine, and it does so before any
            // processing.
            if (!NativeDigitalEngine.InitializeEngine())
            {
				throw new DigitalException(NativeDigitalEngine.GetLastErrorMessage());
            }
        }
        /// <summary>
        /// Destructor.
        /// </summary>
        ~DigitalDocument()
		{
			Dispose(false);
		}

		/// <summary>
		/// Deletes this object. Clears internal data and deletes the temp file.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
		}

		private void Dispose(bool disposing)
		{
            // Wait for a running native job before deleting the temp file it reads from.
            if (!string.IsNullOrEmpty(GetJobId()))
            {
				jobDone.WaitOne();
			}

			// Only an explicit Dispose suppresses the finalizer; the temp file is deleted either
			// way.
			if (disposing)
			{
				GC.SuppressFinalize(this);
			}

			if ((InputKind == eDigitalDocumentKind.File) && (TempFile != null))
			{
				try
				{
					File.Delete(TempFile);
				}
				catch
				{ }
			}
		}

		/// <summary>
		/// Clears the internal processing result based on country type.
		/// Next call to Process() will process again, instead of returning from an internal cache.
		/// </summary>
        /// <param name="cc">Country code.</param>
		public void Clear(eProcessCountryCode cc)
		{
            // Removing an in-progress placeholder makes waiting Process calls start their own run.
            lock (this)
            {
				results.Remove(cc);
			}
		}

		/// <summary>
		/// Clears the internal processing results based on all country codes.
		/// Next call to Process() will process again, instead of returning from an internal cache.
		/// </summary>
		public void Clear()
		{
            lock (this)
			{
				results.Clear();
			}
		}
		/// <summary>
		/// Stores the result for a country code.
		/// </summary>
		/// <param name="cc">Country code.</param>
		/// <param name="result">Document result.</param>
		private void SetResult(eProcessCountryCode cc, DocumentResult result)
		{
            lock (this)
            {
				if (results.ContainsKey(cc))
				{
					results[cc] = result;
				}
				else
				{
					results.Add(cc, result);
				}
			}
		}
		/// <summary>
		/// Retrieves result known by country code.
		/// </summary>
		/// <param name="cc">Country code.</param>
		/// <returns></returns>
		private DocumentResult GetResult(eProcessCountryCode cc)
		{
            lock (this)
			{
				return results[cc];
			}
		}

		/// <summary>
		/// Retrieves boolean value if result exists known by country code.
		/// </summary>
		/// <param name="cc">Country code.</param>
		/// <returns></returns>
		private bool HasResult(eProcessCountryCode cc)
		{
            lock (this)
			{
				return results.ContainsKey(cc);
			}
		}
		private string GetJobId()
		{
            lock (this)
			{
				return jobId;
			}
		}
		/// <summary>
		/// jobDone stays reset while a job id is set and is signalled once it is cleared, so
		/// Dispose, GetDocument and waiting Process calls block until the native job ends.
		/// </summary>
		private void SetJobId(string value)
		{
            lock (this)
			{
				jobId = value;

				if (string.IsNullOrEmpty(value))
				{
					jobDone.Set();
				}
				else
				{
					jobDone.Reset();
				}
			}
		}


		/// <summary>
		/// Initiates a processing of document for a specific CountryCode.
		/// </summary>
		/// <param name="cc">Country code; indicates which country code's rules to use.</param>
        /// <param name="configurationParams"></param>
        /// <param name="token"></param>
        /// <returns>DocumentResult object.</returns>
        public Task<DocumentResult> Process(eProcessCountryCode cc = eProcessCountryCode.GR, ConfigurationModel configurationParams = null, CancellationToken? token = null)
		{
            TaskCompletionSource<DocumentResult> completionSource = new TaskCompletionSource<DocumentResult>();
			
            if (!HasResult(cc))
			{
                string configuration = configurationParams != null ? JsonConvert.SerializeObject(configurationParams) : null;

                // A null entry marks this country code as in progress, so concurrent Process calls
                // take the waiting branch instead of starting a second recognition.
                SetResult(cc, null);

				if (InputKind == eDigitalDocumentKind.File)
				{
					try
					{
						SetJobId(NativeDigitalEngine.StartRecognizeImageAsync(Serial, TempFile, cc, configuration));
					}
					catch
					{
						// Remove the placeholder so waiting and later calls can retry instead of
						// waiting on a job that never started.
						Clear(cc);
						throw;
					}

                    Thread.Sleep(100);

                    if (token != null)
					{
						var tokenValue = token.Value;
						// On cancellation, ask the engine to stop the job; the polling task below
						// then sees the cancelled token and completes the task as cancelled.
						tokenValue.Register((() =>
						{
							string runningJob = GetJobId();
							if (!string.IsNullOrEmpty(runningJob))
							{
								try
								{
									NativeDigitalEngine.CancelAsyncRecognition(runningJob);
								}
								catch (Exception exception)
								{
									NativeDigitalEngine.ClearAsyncRecognition(runningJob);
									completionSource.SetException(exception);
								}
							}
						}));
					}

                    Task.Factory.StartNew(() =>
					{
						string runningJob = GetJobId();
						try
						{
							while (NativeDigitalEngine.IsAsyncRecognitionRunning(runningJob))
							{
                                Thread.Sleep(200);
							}

							// The token is checked only after the engine stops running, so
							// cancellation takes effect once the native job has ended.
							if (token != null)
							{
								if (token.Value.IsCancellationRequested)
								{
									Clear(cc);
									completionSource.SetCanceled();
									return;
								}
							}

                            string json = NativeDigitalEngine.GetAsyncRecognitionResult(runningJob);
							// An empty result is reported as a timeout; the entry is removed so
							// the next Process call starts over.
							if (string.IsNullOrEmpty(json))
							{
								Clear(cc);
								NativeDigitalEngine.ClearAsyncRecognition(runningJob);
								completionSource.SetException(new DigitalException($"MediaXImage module timedout in processing FilePath = {FilePath}"));
								return;
							}

							DocumentResult result = JsonConvert.DeserializeObject<DocumentResult>(json);
							SetResult(cc, result);
							completionSource.SetResult(result);
						}
						catch (Exception exception)
						{
							Clear(cc);
							NativeDigitalEngine.ClearAsyncRecognition(runningJob);
                            completionSource.SetException(exception);
						}
						finally
						{
							// Clearing the job id in every outcome is what releases anything
							// blocked on jobDone.
							SetJobId(null);
						}
					});
				}
				else
				{
                    // Text input is recognised synchronously, so the returned task is already
                    // completed or faulted.
                    string json;
					try
					{
						json = NativeDigitalEngine.RecognizeImageBatch(Serial, InputText, cc, configuration);
					}
					catch
					{
						Clear(cc);
						throw;
					}

					if (string.IsNullOrEmpty(json) && (InputKind == eDigitalDocumentKind.Text))
					{
						Clear(cc);
						completionSource.SetException(new DigitalException(string.Format(LookupTable.ACggYHpWQ4(1010), string.Join(LookupTable.ACggYHpWQ4(1108), InputText))));
					}
					else
					{
						DocumentResult result = JsonConvert.DeserializeObject<DocumentResult>(json);
						SetResult(cc, result);
						completionSource.SetResult(result);
					}
                }
			}
			else
			{
				DocumentResult cached;
				while (true)
				{
					if (!string.IsNullOrEmpty(GetJobId()))
					{
						jobDone.WaitOne();
					}
					lock (this)
					{
						// Leave the wait when the entry is gone (the other run failed or was
						// cleared) or holds a real result; a null entry means another call is
						// still processing this country code.
						if (!results.TryGetValue(cc, out cached) || cached != null)
						{
							break;
						}
					}
					Thread.Yield();
				}
				if (cached == null)
				{
					// The placeholder was removed without a result, so this call starts the
					// recognition itself.
					return Process(cc, configurationParams, token);
				}
				completionSource.SetResult(cached);
			}

			return completionSource.Task;
		}

        public DocumentResult GetDocument(eProcessCountryCode cc = eProcessCountryCode.GR)
		{
			// Block until any running job ends so the stored entry is final, then throw if this
			// country code was never processed.
			if (!string.IsNullOrEmpty(GetJobId()))
			{
                jobDone.WaitOne();
			}

			if (HasResult(cc))
			{
				return GetResult(cc);
			}

			throw new DigitalDocumentNotProcessed(FilePath, cc);
		}

		public byte[] GetThumbnail(eDigitalThumbnailQuality quality)
		{
			thumbnails.TryGetValue(quality, out byte[] thumbnail);

			if (thumbnail != null)
			{
				return thumbnail;
			}

			switch (quality)
			{
				case eDigitalThumbnailQuality.MinimumStorage:
				// MinimumStorage shares Small's settings (compression 30, size 794), and
				// MaximumQuality shares High's (90, 1240), but each result is cached under the key
				// that was requested.
				case eDigitalThumbnailQuality.Small: thumbnail = GetThumbnail(30, 794); break;
				case eDigitalThumbnailQuality.Medium: thumbnail = GetThumbnail(60, 1240); break;
				case eDigitalThumbnailQuality.MaximumQuality:
				case eDigitalThumbnailQuality.High: thumbnail = GetThumbnail(90, 1240); break;
				case eDigitalThumbnailQuality.NoResize: thumbnail = GetImage(); break;
				// Unknown qualities are neither built nor cached.
				default: return null;
			}

			// A null thumbnail is stored as well, so text input retries on every call.
			thumbnails[quality] = thumbnail;
			return thumbnail;
		}
		/// <summary>
		/// Retrieves a modified and shrunk version of the scanned image, as byte[].
		/// </summary>
		/// <returns></returns>
		public byte[] GetThumbnail() => GetThumbnail(eDigitalThumbnailQuality.Small);


		/// <summary>
		/// Retrieves a modified and shrunk version of the scanned image, as byte[].
		/// </summary>
		/// <param name="compression">amount of compression to use. Range = 0 to 100.</param>
		/// <param name="size">Size to width and height shrink</param>
		/// <returns></returns>
		public byte[] GetThumbnail(int compression, int size) => InputKind == eDigitalDocumentKind.Text ? null : NativeDigitalEngine.CreateThumbnailBytes(TempFile, compression, size);

		/// <summary>
		/// Retrieves the image, as byte[].
		/// </summary>
		/// <returns></returns>
		public byte[] GetImage()
		{
            return (InputKind == eDigitalDocumentKind.Text) || !File.Exists(TempFile) ? null : File.ReadAllBytes(TempFile);
		}

		/// <summary>
		/// Shrinks the stored image in place and refreshes the page count.
		/// </summary>
		public void ShrinkImage()
		{
			if ((InputKind == eDigitalDocumentKind.Text) || !File.Exists(TempFile))
				return;

            byte[] shrunk = NativeDigitalEngine.ShrinkImageBytes(TempFile);
			File.WriteAllBytes(TempFile, shrunk);
			// Shrinking can change the file, so the page count is read again.
			PageCount = NativeDigitalEngine.ReadPageCount(TempFile);
		}

	}
}
