/*
 * Reads, writes, zips and unzips files for script code, and formats decimals, dates and padded
 * strings. The abstract base holds the shared zip, delete and formatting helpers, and the text
 * subclass keeps one StreamReader or StreamWriter open at a time. Callers open a file with
 * OpenFile, call the Read or Write methods, then finish with CloseFile or Dispose. Write methods
 * format values through FormatDecimal, FormatDateTime and PadStringWithChar before writing. Read
 * methods take a fixed number of characters, or read up to an end marker, and parse numbers from
 * that text. Many operations call CloseAndCleanUp on failure before rethrowing, so the caller must
 * reopen the file afterwards.
 */
using ICSharpCode.SharpZipLib.Checksum;
using ICSharpCode.SharpZipLib.Zip;
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Fenvovia.Libs.GlobalResources;

namespace Fenvovia.Libs.Base.Script.FileProviders
{
    #region Public Objects
    /// <summary>
    /// Subclasses own the open file and decide how it is opened and released; the helpers here use
    /// only CloseAndCleanUp from them.
    /// </summary>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public abstract class scFileProvider : IDisposable
    {
        #region Constructors
        public scFileProvider()
        {
            poSys.DoNothing();
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Null arguments stand for defaults that each subclass chooses for itself.
        /// </summary>
        public abstract void OpenFile(string filePath, scFileMode? fileMode, bool? createDirectory, string encodingName);
        public abstract void CloseFile();
        /// <summary>
        /// Base helpers call this on failure, so it must work whether or not a file is currently
        /// open.
        /// </summary>
        protected internal abstract void CloseAndCleanUp();
        public abstract void Dispose();

        /// <summary>
        /// File.Delete does not throw for a missing file, so deleting a path that does not exist
        /// succeeds; other failures release the open file first.
        /// </summary>
        public virtual void DeleteFile(string filePath)
        {
            try
            {
                File.Delete(filePath);
            }
            catch (Exception ex)
            {
                CloseAndCleanUp();
                throw ex;
            }
        }

        /// <summary>
        /// Each item in fileNames is turned into a path with Convert.ToString, and every file is
        /// written as a top-level entry. File.Create replaces any existing targetFile.
        /// </summary>
        public virtual void ZipFiles(scList fileNames, string targetFile)
        {
            ICSharpCode.SharpZipLib.Checksum.Crc32 crc = new ICSharpCode.SharpZipLib.Checksum.Crc32();

            using (ZipOutputStream zipStream = new ZipOutputStream(File.Create(targetFile)))
            {
                // Compression level on SharpZipLib's 0 to 9 scale.
                zipStream.SetLevel(6);

                string fileName = null;

                foreach (object fileNameAsObj in fileNames)
                {
                    fileName = Convert.ToString(fileNameAsObj);

                    using (FileStream fileStream = File.OpenRead(fileName))
                    {
                        // The buffer is sized to the whole file, so each file is held in memory in
                        // one piece while it is added.
                        byte[] buffer = new byte[fileStream.Length];
                        fileStream.Read(buffer, 0, buffer.Length);
                        // Path.GetFileName drops folders, so "C:\a\b.txt" becomes entry "b.txt".
                        // Two inputs with the same file name give two entries with the same name.
                        ZipEntry entry = new ZipEntry(Path.GetFileName(fileName));
                        // The entry is stamped with the current time, not the source file's
                        // modified time.
                        entry.DateTime = DateTime.Now;

                        entry.Size = fileStream.Length;
                        fileStream.Close();
                        crc.Reset();
                        crc.Update(buffer);
                        zipStream.PutNextEntry(entry);
                        zipStream.Write(buffer, 0, buffer.Length);
                    }
                }

                // Finish is important to ensure trailing information for a Zip file
                // is appended.  Without this the created file would be invalid.
                zipStream.Finish();

                // Close is important to wrap things up and unlock the file.
                zipStream.Close();
            }
        }

        /// <summary>
        /// A missing archive returns without error. An empty or whitespace targetDirectory extracts
        /// into the process's current directory.
        /// </summary>
        public virtual void UnzipFile(string filename, string targetDirectory)
        {
            if (!File.Exists(filename))
            {
                return;
            }

            using (ZipInputStream s = new ZipInputStream(File.OpenRead(filename)))
            {
                try
                {
                    if (!string.IsNullOrWhiteSpace(targetDirectory))
                    {
                        if (!Directory.Exists(targetDirectory))
                        {
                            Directory.CreateDirectory(targetDirectory);
                        }
                    }

                    string targetFile = null;
                    string baseDirectory = string.IsNullOrWhiteSpace(targetDirectory) ? Directory.GetCurrentDirectory() : targetDirectory;
                    ZipEntry theEntry;

                    while ((theEntry = s.GetNextEntry()) != null)
                    {
                        // Path.Combine returns the entry name unchanged when that name is rooted,
                        // so the containment check below covers both rooted names and ".." names.
                        targetFile = Path.Combine(baseDirectory, theEntry.Name);
                        if (!string.IsNullOrEmpty(targetFile))
                        {
                            // An entry such as "../x.txt" stops the whole extraction with an
                            // exception. Entries extracted before it stay on disk.
                            if (!IsPathInsideDirectory(targetFile, baseDirectory))
                            {
                                throw new ApplicationException(string.Format("Archive entry '{0}' points outside the target directory.", theEntry.Name));
                            }

                            if (theEntry.IsDirectory)
                            {
                                Directory.CreateDirectory(targetFile);
                                continue;
                            }

                            // Parent folders are created here because an archive need not contain
                            // separate directory entries for them.
                            Directory.CreateDirectory(Path.GetDirectoryName(targetFile));

                            using (FileStream streamWriter = File.Create(targetFile))
                            {
                                // Copies the current entry in 2048-byte chunks.
                                // ZipInputStream.Read returns 0 at the end of the current entry,
                                // not at the end of the archive, which ends this loop.
                                int size = 2048;
                                byte[] data = new byte[size];

                                while (true)
                                {
                                    size = s.Read(data, 0, data.Length);
                                    if (size > 0)
                                    {
                                        streamWriter.Write(data, 0, size);
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }

                                streamWriter.Flush();
                                streamWriter.Close();
                            }
                        }
                    }
                }
                finally
                {
                    s.Close();
                }
            }
        }

        /// <summary>
        /// Returns null for null data. Without decimalPlaces or decimalSeparator it returns
        /// Convert.ToString of the value using the UI culture's separator. With either one, it
        /// parses the text back to a decimal, rounds it if decimalPlaces is set, splits it at the
        /// invariant '.', and joins the parts with the chosen separator. For example, 3.14159 with
        /// 2 places and "," gives "3,14159", then 3.14, then "3" and "14", then "3,14".
        /// </summary>
        public string FormatDecimal(object data, int? decimalPlaces, string decimalSeparator)
        {
            string systemDecimalSeparator = Thread.CurrentThread.CurrentUICulture.NumberFormat.NumberDecimalSeparator;
            string result = null;

            if (data != null)
            {
                if (decimalSeparator != null)
                {
                    systemDecimalSeparator = decimalSeparator;
                }
                // The custom separator only affects numeric data. String data passes through
                // unchanged, so its separator must already match for the parse below to succeed.
                result = Convert.ToString(data, new NumberFormatInfo { NumberDecimalSeparator = systemDecimalSeparator });
            }

            if (result != null)
            {
                if (decimalPlaces != null || decimalSeparator != null)
                {
                    string numAsStringIntegralPart = null;
                    string numAsStringDecimalPart = null;
                    string formattedDecimalPart = null;
                    decimal fieldValueDecimal = decimal.Parse(result, new NumberFormatInfo { NumberDecimalSeparator = systemDecimalSeparator });

                    // Math.Round uses banker's rounding, so 2.345 at 2 places gives 2.34 and 7.5
                    // at 0 places gives 8.
                    SeparateDecimalParts(decimalPlaces == null ? fieldValueDecimal : Math.Round(fieldValueDecimal, decimalPlaces.Value), ref numAsStringIntegralPart, ref numAsStringDecimalPart);

                    if (decimalPlaces != null)
                    {
                        if (decimalPlaces > 0)
                        {
                            if (numAsStringDecimalPart != null)
                            {
                                // Pads the fraction with zeros to exactly decimalPlaces digits.
                                // For example, 2.5 at 3 places with "." gives "2" + ".500".
                                formattedDecimalPart = systemDecimalSeparator + numAsStringDecimalPart.Substring(0, Math.Min(decimalPlaces.Value, numAsStringDecimalPart.Length)).PadRight(decimalPlaces.Value, '0');
                            }
                            else
                            {
                                // A whole value gets decimalPlaces zeros, so 5 at 2 places becomes
                                // "5" + separator + "00". Zero places leaves formattedDecimalPart
                                // null, so only the integral part is returned.
                                formattedDecimalPart = systemDecimalSeparator + "0".PadRight(decimalPlaces.Value, '0');
                            }
                        }
                    }
                    else if (numAsStringDecimalPart != null)
                    {
                        // When only a separator is given, every fraction digit is kept and only
                        // the separator is swapped.
                        formattedDecimalPart = systemDecimalSeparator + numAsStringDecimalPart;
                    }

                    result = numAsStringIntegralPart + formattedDecimalPart;
                }
            }

            return result;
        }

        /// <summary>
        /// Returns null for null data. Convert.ToDateTime reads strings using the current culture.
        /// Without a format string, the UI culture's short date pattern is used, while ToString
        /// still takes names and separators from the current culture.
        /// </summary>
        public string FormatDateTime(object data, string dateFormatString)
        {
            string result = null;

            if (data != null)
            {
                DateTime dateValue = Convert.ToDateTime(data);

                if (dateFormatString != null)
                {
                    result = dateValue.ToString(dateFormatString);
                }
                else
                {
                    result = dateValue.ToString(Thread.CurrentThread.CurrentUICulture.DateTimeFormat.ShortDatePattern);
                }
            }

            return result;
        }

        /// <summary>
        /// Pads only when padLeft, paddingChar and totalLength are all given, and uses only the
        /// first character of paddingChar. For example, "42", left, "0", 5 gives "00042". A
        /// totalLength shorter than the string leaves it unchanged, and an empty paddingChar throws
        /// IndexOutOfRangeException.
        /// </summary>
        public string PadStringWithChar(string str, bool? padLeft, string paddingChar, int? totalLength)
        {
            string result = str;

            if (result != null)
            {
                if (padLeft != null && paddingChar != null && totalLength != null)
                {
                    if (padLeft.Value)
                    {
                        result = str.PadLeft(totalLength.Value, paddingChar[0]);
                    }
                    else
                    {
                        result = str.PadRight(totalLength.Value, paddingChar[0]);
                    }
                }
            }

            return result;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// GetFullPath resolves ".." segments before the comparison. The trailing separator keeps
        /// "C:\out" from matching "C:\output\x". The comparison ignores case.
        /// </summary>
        private static bool IsPathInsideDirectory(string path, string baseDirectory)
        {
            string fullPath = Path.GetFullPath(path);
            string basePath = Path.GetFullPath(baseDirectory);
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()) && !basePath.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
            {
                basePath += Path.DirectorySeparatorChar;
            }
            return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Formats with the invariant culture so the split character is always '.'. A minus sign
        /// stays in the integral part, and trailing zeros kept by the decimal's scale survive, so
        /// -1.50m gives "-1" and "50". When there is no fraction, decimalPart is left untouched, so
        /// callers pass null to detect that case.
        /// </summary>
        private void SeparateDecimalParts(decimal value, ref string integralPart, ref string decimalPart)
        {
            string[] str = value.ToString(CultureInfo.InvariantCulture).Split('.');
            if (str != null && str.Length != 0)
            {
                integralPart = str[0];
                if (str.Length > 1)
                {
                    decimalPart = str[1];
                }
            }
        }
        #endregion
    }
    #endregion

    #region Text
    /// <summary>
    /// Text provider that holds a reader in Read mode and a writer in every other mode. Read and
    /// write calls fail with a not-open error once both are released.
    /// </summary>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public class scFileTextProvider : scFileProvider
    {
        #region Constructors
        public scFileTextProvider()
        {
            poSys.DoNothing();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Set only by a non-Read OpenFile and set back to null by CloseAndCleanUp;
        /// WriteTextPrivate checks it to tell whether a file is open.
        /// </summary>
        private StreamWriter _fileWriter;
        private StreamReader _fileReader;

        /// <summary>
        /// Lets only the first Dispose call, from user code or the finalizer, do the cleanup.
        /// </summary>
        private bool _isDisposed = false;
        #endregion

        #region Public Methods
        /// <summary>
        /// A null fileMode means Overwrite, a null encodingName means Encoding.Default, and a null
        /// createDirectory means missing folders are created.
        /// </summary>
        public override void OpenFile(string filePath, scFileMode? fileMode, bool? createDirectory, string encodingName)
        {
            // Flow:
            //  Based on the file mode (read/overwrite/append):
            //  - Open an existing file.
            //  - Create a new file.

            // Determine file mode enum.
            // Overwrite is the default.
            scFileMode mode;
            switch (fileMode ?? scFileMode.Overwrite)
            {
                case scFileMode.Create:
                    // Create differs from Overwrite only by this existence check; after it, both
                    // open the writer with append set to false.
                    if (File.Exists(filePath))
                    {
                        throw new ApplicationException("File already exists.");
                    }
                    else
                    {
                        mode = scFileMode.Create;
                        break;
                    }
                case scFileMode.Overwrite:
                    mode = scFileMode.Overwrite;
                    break;
                case scFileMode.Append:
                    mode = scFileMode.Append;
                    break;
                case scFileMode.Read:
                    mode = scFileMode.Read;
                    break;
                // Catches values outside the named modes, which fall back to Overwrite.
                default:
                    mode = scFileMode.Overwrite;
                    break;
            }

            // Determine file encoding.
            // ANSI is the default.
            System.Text.Encoding fileEncoding = null;

            if (encodingName != null)
            {
                // Encoding.GetEncoding throws ArgumentException for a name it does not know.
                fileEncoding = Encoding.GetEncoding(encodingName);
            }
            else
            {
                fileEncoding = Encoding.Default;
            }

            // Based on the file mode, create a stream reader or writer instance.
            if (mode == scFileMode.Read) // Read
            {
                if (fileEncoding != null)
                {
                    _fileReader = new StreamReader(filePath, fileEncoding);
                }
                else
                {
                    _fileReader = new StreamReader(filePath);
                }
            }
            else // Create, Overwrite, Append
            {
                // When createDirectory is false and the folder is missing, the StreamWriter
                // constructor throws DirectoryNotFoundException.
                bool doCreateDirectory = createDirectory ?? true;
                string directoryPath = Path.GetDirectoryName(filePath);
                if (!string.IsNullOrEmpty(directoryPath) && !Directory.Exists(directoryPath) && doCreateDirectory)
                {
                    Directory.CreateDirectory(directoryPath);
                }

                if (fileEncoding != null)
                {
                    // Only Append keeps existing content; Create and Overwrite truncate the file.
                    _fileWriter = new StreamWriter(filePath, mode == scFileMode.Append, fileEncoding);
                }
                else
                {
                    _fileWriter = new StreamWriter(filePath, mode == scFileMode.Append);
                }
            }
        }

        public override void CloseFile()
        {
            CloseAndCleanUp();
        }

        /// <summary>
        /// Closing the writer flushes text still held in its buffer. Setting both fields to null
        /// makes repeat calls do nothing and makes later reads or writes report that no file is
        /// open.
        /// </summary>
        protected internal override void CloseAndCleanUp()
        {
            if (_fileWriter != null)
            {
                _fileWriter.Close();
                _fileWriter.Dispose();
                _fileWriter = null;
            }
            if (_fileReader != null)
            {
                _fileReader.DiscardBufferedData();
                _fileReader.Close();
                _fileReader.Dispose();
                _fileReader = null;
            }
        }

        /// <summary>
        /// Runs only when Dispose was never called, because Dispose suppresses finalization. Any
        /// exception is swallowed so the finalizer thread is not brought down.
        /// </summary>
        ~scFileTextProvider()
        {
            try
            {
                // Clean up.
                Dispose();
            }
            catch
            { }
        }

        /// <summary>
        /// Cleanup exceptions go to poSys.SilentException instead of being thrown. The finally
        /// block marks the object disposed even if cleanup failed.
        /// </summary>
        public override void Dispose()
        {
            if (_isDisposed)
            {
                return;
            }

            try
            {
                CloseAndCleanUp();

                // Prevent finalizer from calling ~scFileTextProvider, because it would be pointless.
                GC.SuppressFinalize(this);
            }
            catch (Exception ex)
            {
                poSys.SilentException(ex);
            }
            finally
            {
                _isDisposed = true;
            }
        }

        /// <summary>
        /// Returns null when the file is already at its end.
        /// </summary>
        public string ReadText(int numOfChars)
        {
            return ReadTextPrivate(numOfChars, null);
        }

        public string ReadText(char endMarker)
        {
            return ReadTextPrivate(null, endMarker);
        }

        /// <summary>
        /// Parses with double.TryParse, so the result is a double.
        /// </summary>
        public double ReadDecimal(int numOfChars)
        {
            return ReadDecimalPrivate(numOfChars, null);
        }

        public double ReadDecimal(char endMarker)
        {
            return ReadDecimalPrivate(null, endMarker);
        }

        public int ReadInteger(int numOfChars)
        {
            return ReadIntegerPrivate(numOfChars, null);
        }

        public int ReadInteger(char endMarker)
        {
            return ReadIntegerPrivate(null, endMarker);
        }

        public void WriteText(object data)
        {
            WriteText(data, null, null, null);
        }

        /// <summary>
        /// A null string from the conversion writes nothing. Padding happens before the write, so
        /// fixed-width fields get their full width.
        /// </summary>
        public void WriteText(object data, bool? padLeft, string paddingChar, int? totalLength)
        {
            try
            {
                string result = poSys.ConvertToStringOrNull(data);
                result = PadStringWithChar(result, padLeft, paddingChar, totalLength);
                WriteTextPrivate(result);
            }
            catch (Exception ex)
            {
                CloseAndCleanUp();
                throw ex;
            }
        }

        public void WriteDecimal(object data)
        {
            WriteDecimal(data, null, null, null, null, null);
        }

        public void WriteDecimal(object data, int decimalPlaces)
        {
            WriteDecimal(data, decimalPlaces, null, null, null, null);
        }

        /// <summary>
        /// Null data, or data that formats to null, writes nothing. Any failure releases the file
        /// and rethrows.
        /// </summary>
        public void WriteDecimal(object data, int? decimalPlaces, string decimalSeparator, bool? padLeft, string paddingChar, int? totalLength)
        {
            try
            {
                string result = FormatDecimal(data, decimalPlaces, decimalSeparator);
                if (result != null)
                {
                    result = PadStringWithChar(result, padLeft, paddingChar, totalLength);
                    WriteTextPrivate(result);
                }
            }
            catch (Exception ex)
            {
                CloseAndCleanUp();
                throw ex;
            }
        }

        /// <summary>
        /// Goes through decimal formatting with 0 places, so fractions are rounded away: 2.5 writes
        /// "2" and 3.5 writes "4".
        /// </summary>
        public void WriteInteger(object data)
        {
            WriteDecimal(data, 0);
        }

        public void WriteInteger(object data, bool? padLeft, string paddingChar, int? totalLength)
        {
            WriteDecimal(data, 0, null, padLeft, paddingChar, totalLength);
        }

        public void WriteDateTime(object data, string dateFormatString)
        {
            WriteDateTime(data, dateFormatString, null, null, null);

        }

        public void WriteDateTime(object data, string dateFormatString, bool? padLeft, string paddingChar, int? totalLength)
        {
            try
            {
                string result = FormatDateTime(data, dateFormatString);
                if (result != null)
                {
                    result = PadStringWithChar(result, padLeft, paddingChar, totalLength);
                    WriteTextPrivate(result);
                }
            }
            catch (Exception ex)
            {
                CloseAndCleanUp();
                throw ex;
            }
        }

        /// <summary>
        /// This call is outside any try block, so writing when no file is open throws without
        /// running cleanup.
        /// </summary>
        public void WriteNewLine()
        {
            WriteTextPrivate(Environment.NewLine);
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Null text is ignored without checking whether a file is open; non-null text requires an
        /// open writer.
        /// </summary>
        private void WriteTextPrivate(string str)
        {
            if (str != null)
            {
                if (_fileWriter != null)
                {
                    _fileWriter.Write(str);
                }
                else
                {
                    throw new ApplicationException(poRes.GetResource(RsrcPaths.Error_FileNotOpen));
                }
            }
        }

        /// <summary>
        /// When you use 'endMarker', this function will try to stop a '\0' char from going to the 
        /// final string in order to save some memory.
        /// However, there is a chance for '\0' char to be read if the source dataset (a file) does not have
        /// any other character to point 'position' to the following sequence chars of the desired data.
        /// In those cases, the '\0' char will left but a 'string.Trim' will solve the problem.
        /// </summary>
        /// <param name="numOfChars"></param>
        /// <param name="endMarker"></param>
        /// <returns></returns>
        private string ReadTextPrivate(int? numOfChars, char? endMarker)
        {
            string result = null;

            try
            {
                if (_fileReader != null)
                {
                    // At the end of the stream the result stays null, which then makes number
                    // parsing fail with an invalid-value error.
                    if (!_fileReader.EndOfStream)
                    {
                        if (numOfChars != null)
                        {
                            // ReadBlock can return fewer characters near the end of the file. The
                            // unused slots stay '\0' and are kept, so asking for 5 characters with
                            // "abc" left gives "abc\0\0".
                            char[] charArray = new char[numOfChars.Value];

                            // Read in blocks.
                            _fileReader.ReadBlock(charArray, 0, numOfChars.Value);

                            result = new StringBuilder(numOfChars.Value).Append(charArray).ToString();
                        }
                        else
                        {
                            if (endMarker != null)
                            {
                                char nextChar = '\0';
                                StringBuilder sbChars = new StringBuilder();

                                // Reads one character at a time until the marker has been consumed
                                // or input runs out, and keeps the marker in the result. For
                                // example, "12;34" with ';' gives "12;". Without a marker, the
                                // rest of the file is returned.
                                do
                                {
                                    // We must do a check for the EOS each char read, in order to ensure absence of '\0' as a field value.
                                    if (_fileReader.Peek() > -1)
                                    {
                                        nextChar = (char)_fileReader.Read();
                                        sbChars.Append(nextChar);
                                    }
                                }
                                while (_fileReader.Peek() > -1 && nextChar != endMarker.Value);

                                result = sbChars.ToString();
                            }
                        }
                    }
                }
                else
                {
                    throw new ApplicationException(poRes.GetResource(RsrcPaths.Error_FileNotOpen));
                }
            }
            catch (Exception ex)
            {
                CloseAndCleanUp();
                throw ex;
            }

            return result;
        }

        /// <summary>
        /// The text of a number, without the end marker that ReadTextPrivate keeps
        /// </summary>
        private string ReadNumberTextPrivate(int? numOfChars, char? endMarker)
        {
            string textResult = ReadTextPrivate(numOfChars, endMarker);
            // TrimEnd removes every trailing copy of the marker, so "12;;" becomes "12".
            return endMarker != null && textResult != null ? textResult.TrimEnd(endMarker.Value) : textResult;
        }

        private double ReadDecimalPrivate(int? numOfChars, char? endMarker)
        {
            double result;

            try
            {
                string textResult = ReadNumberTextPrivate(numOfChars, endMarker);

                // double.TryParse uses the current culture, so the file's decimal separator must
                // match it. Null text or '\0' padding fails the parse and throws.
                if (!double.TryParse(textResult, out result))
                {
                    throw new ApplicationException(string.Format("Invalid decimal (value = '{0}')", textResult));
                }
            }
            catch (Exception ex)
            {
                CloseAndCleanUp();
                throw ex;
            }

            return result;
        }

        private int ReadIntegerPrivate(int? numOfChars, char? endMarker)
        {
            int result;

            try
            {
                string textResult = ReadNumberTextPrivate(numOfChars, endMarker);

                // Integer parsing allows leading and trailing spaces, so space-padded fixed-width
                // fields parse, but "3.0" and '\0' padding are rejected.
                if (!int.TryParse(textResult, out result))
                {
                    throw new ApplicationException(string.Format("Invalid integer (value = '{0}')", textResult));
                }
            }
            catch (Exception ex)
            {
                CloseAndCleanUp();
                throw ex;
            }

            return result;
        }
        #endregion
    }
    #endregion
}
