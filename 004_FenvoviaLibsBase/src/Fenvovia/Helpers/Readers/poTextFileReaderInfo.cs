/*
 * Loads a text file into memory and splits each line into fields, either by a delimiter pattern or
 * by fixed column positions. The settings properties decide how ReadFileLine parses a line, and
 * the indexers and Headers call it on demand, so a line is split again on every access. ReadFile
 * loads the lines once, behind a flag. Headers calls ReadFile itself, but the indexers do not, so
 * ReadFile or Headers must run before indexing. Rows and columns are addressed from 1, and headers
 * are cached after their first read.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Text.RegularExpressions;
using System;

namespace Fenvovia.Libs.Base.Helpers.Readers
{
    /// <summary>
    /// Describes one fixed-length column: Index sets its place in the output order, Start is the
    /// 1-based character position and Length is the number of characters.
    /// </summary>
    [Serializable]
    public class poTextFileReaderColummnInfo
    {
        public string Name { get; set; }
        public short Index { get; set; }
        public short Start { get; set; }
        public short Length { get; set; }
        public poTextFileReaderColummnInfo()
        {
        }
    }
    public class poTextFileReaderInfo
    {
        public enum poTextFileDelimiterTypeEnum
        {
            Comma,
            Semicolon,
            Tab,
            VerticalBar,
            UserDefined
        };

        public enum poTextFileEncodingEnum
        {
            ANSI,
            Unicode,
            UTF8,
            Windows1253,
            DOS737,
            ISO88597,
            OEM437
        };

        public enum poTextFileStructureEnum
        {
            Normal,
            Composite
        }

        public enum poTextFileTextQualifierEnum
        {
            None,
            SingleQuote,
            DoubleQuote
        }

        public enum poTextFileTypeEnum
        {
            Delimited,
            FixedLength
        }
        FileInfo mFileInfo;
        /// <summary>
        /// Starts as semicolon-delimited with trimming off and an empty column list; the other
        /// settings keep their first enum values (Delimited, Normal, ANSI, no qualifier) and
        /// HasHeader is false.
        /// </summary>
        public poTextFileReaderInfo(FileInfo info)
        {
            mFileInfo = info;
            Columns = new List<poTextFileReaderColummnInfo>();
            DelimiterType = poTextFileDelimiterTypeEnum.Semicolon;
            TrimValues = false;
        }
        /// <summary>
        /// Only the Delimiter setter writes this, and only while DelimiterType is UserDefined, so
        /// set the type before the delimiter.
        /// </summary>
        string mUserDefinedDelimiter;

        List<string> mLines;
        bool mFileLoaded = false;
        /// <summary>
        /// The flag is set even when the file does not exist, so mLines stays null and later calls
        /// do not retry.
        /// </summary>
        public void ReadFile()
        {
            if (mFileLoaded == true)
                return;
            if (mFileInfo.Exists)
            {
                // The encoding is read here, at load time, so changing FileEncodingType after
                // loading has no effect on the lines already read.
                mLines = System.IO.File.ReadAllLines(mFileInfo.FullName, FileEncoding).ToList();
            }
            mFileLoaded = true;
        }
        public bool HasHeader { get; set; }
        public bool TrimValues { get; set; }
        public poTextFileTypeEnum FileType { get; set; }
        public poTextFileStructureEnum FileStructure { get; set; }
        public  poTextFileEncodingEnum FileEncodingType { get; set; }
        public poTextFileDelimiterTypeEnum DelimiterType { get; set; }
        public  poTextFileTextQualifierEnum TextQualifierType { get; set; }

        /// <summary>
        /// Maps DelimiterType to its separator string; assignments are ignored unless DelimiterType
        /// is already UserDefined.
        /// </summary>
        public string Delimiter
        {
            get
            {
                switch (DelimiterType)
                {
                    case poTextFileDelimiterTypeEnum.Comma:
                        return ",";
                    case poTextFileDelimiterTypeEnum.Semicolon:
                        return ";";
                    case poTextFileDelimiterTypeEnum.Tab:
                        return "\t";
                    case poTextFileDelimiterTypeEnum.VerticalBar:
                        return "|";
                    case poTextFileDelimiterTypeEnum.UserDefined:
                        return mUserDefinedDelimiter;
                    default:
                        return ";";
                }
            }
            set
            {
                if (DelimiterType == poTextFileDelimiterTypeEnum.UserDefined)
                    mUserDefinedDelimiter = value;
            }
        }
        /// <summary>
        /// Null when TextQualifierType is None; otherwise a single quote character, which
        /// RemoveQualifiers strips one character at a time.
        /// </summary>
        public string TextQualifier
        {
            get
            {
                string qualifer = null;
                switch (TextQualifierType)
                {
                    case poTextFileTextQualifierEnum.SingleQuote:
                        qualifer = "'";
                        break;
                    case poTextFileTextQualifierEnum.DoubleQuote:
                        qualifer = "\"";
                        break;
                }
                return qualifer;
            }
        }

        /// <summary>
        /// ANSI falls back to Encoding.Default; the other named code pages are fetched by number
        /// through Encoding.GetEncoding.
        /// </summary>
        public Encoding FileEncoding
        {
            get
            {
                switch (this.FileEncodingType)
                {
                    case poTextFileEncodingEnum.ANSI:
                        return Encoding.Default;
                    case poTextFileEncodingEnum.Unicode:
                        return Encoding.Unicode;
                    case poTextFileEncodingEnum.UTF8:
                        return Encoding.UTF8;
                    case poTextFileEncodingEnum.Windows1253:
                        return Encoding.GetEncoding(1253);
                    case poTextFileEncodingEnum.DOS737:
                        return Encoding.GetEncoding(737);
                    case poTextFileEncodingEnum.ISO88597:
                        return Encoding.GetEncoding(28597);
                    case poTextFileEncodingEnum.OEM437:
                        return Encoding.GetEncoding(437);
                    default:
                        return Encoding.Default;
                }
            }
        }
        /// <summary>
        /// Row and col must be at least 1; a value past the last line or the last field gives null
        /// instead of throwing.
        /// </summary>
        public string this[int row, int col]
        {
            get
            {
                string result = null;
                if (row <= mLines.Count)
                {
                    string line = mLines[row - 1];
                    // The whole line is parsed again for each cell read, so reading many cells of
                    // one row is better done through the single-index indexer.
                    var colValues = ReadFileLine(line);
                    if (col <= colValues.Count)
                    {
                        result = colValues[col - 1];
                    }
                }
                return result;
            }
        }
        /// <summary>
        /// Returns every parsed field of a 1-based row, or null when the row is past the last line.
        /// </summary>
        public List<string> this[int row]
        {
            get
            {
                if (row <= mLines.Count)
                {
                    string line = mLines[row - 1];
                    return ReadFileLine(line);
                }
                return null;
            }
        }
        /// <summary>
        /// Only the reference is protected; callers add their fixed-length column definitions to
        /// this list before reading.
        /// </summary>
        public List<poTextFileReaderColummnInfo> Columns { get; protected set; }
        /// <summary>
        /// Converts a 1-based number to spreadsheet-style letters using bijective base 26, where
        /// decrementing before each modulo makes 26 map to Z with no carry. Example 28: 27 % 26 = 1
        /// gives B, then 27 / 26 = 1; next 0 % 26 = 0 gives A, then 0 / 26 = 0 ends the loop,
        /// giving AB.
        /// </summary>
        string ExcelColumnIndex(int col)
        {
            // one based number to Excel column name
            int n_BaseLen = 26; //number of chars in base string
            int n_MaxLen = 7; //max length of output string
            string s_BaseStr = "ABCDEFGHIJKLMNOPQRSTUVWXYZ"; //string representation of base list
            if (col <= n_BaseLen) return s_BaseStr[col - 1].ToString();
            // Letters fill this buffer from the right end, and the filled tail is returned.
            StringBuilder os = new StringBuilder().Append(' ', n_MaxLen);
            int m_row = col, m_index = n_MaxLen;
            while (m_row > 0)
            {
                os[--m_index] = s_BaseStr[(--m_row) % n_BaseLen];
                m_row /= n_BaseLen;
            }
            return os.ToString(m_index, n_MaxLen - m_index);
        }
        /// <summary>
        /// Built once from the first line. With HasHeader set it holds that line's parsed fields;
        /// otherwise it holds one generated name (A, B, C…) per field. The cached list does not
        /// follow later changes to HasHeader or the parsing settings. A missing or empty file
        /// caches an empty list.
        /// </summary>
        public List<string> Headers
        {
            get
            {
                if (mFileLoaded == false)
                    ReadFile();
                if (mHeaders == null)
                {
                    mHeaders = new List<string>();
                    if (mLines != null && mLines.Count > 0)
                    {
                        string headerLine = mLines[0];
                        var headers = ReadFileLine(headerLine);
                        if (HasHeader == true)
                        {
                            mHeaders = headers;
                        }
                        else
                        {
                            for (int i = 0; i < headers.Count; i++)
                                mHeaders.Add(ExcelColumnIndex(i + 1));
                        }
                    }
                }
                return mHeaders;
            }
        }
        /// <summary>
        /// Raw lines, including any header line; null until loaded or when the file was missing.
        /// </summary>
        public List<string> Lines
        {
            get
            {
                return mLines;
            }
        }
        List<string> mHeaders;

        /// <summary>
        /// Strips at most one qualifier character from each end, so 'abc' becomes abc. Qualifiers
        /// inside the value are kept.
        /// </summary>
        string RemoveQualifiers(string field)
        {
            string result = field;
            if (TextQualifierType != poTextFileTextQualifierEnum.None)
            {
                if (result.StartsWith(TextQualifier))
                    result = result.Remove(0, 1);
                if (result.EndsWith(TextQualifier))
                    result = result.Remove(result.Length - 1, 1);
            }
            return result;
        }
        /// <summary>
        /// Without a qualifier, the escaped delimiter splits the line on every occurrence.
        /// </summary>
        List<string> GetDelimitedFields(string line)
        {
            List<string> colValues = new List<string>();
            string pattern = String.Format(@"{0}", Regex.Escape(Delimiter));
            if (TextQualifierType != poTextFileTextQualifierEnum.None)
            {
                // The lookahead accepts a delimiter only when an even number of qualifiers follows
                // up to the line end, meaning it sits outside quotes. With a comma and a double
                // quote, a,"b,c",d splits into a, b,c and d.
                pattern = String.Format(@"{0}(?=(?:[^{1}]*{1}[^{1}]*{1})*(?![^{1}]*{1}))",
                             pattern, Regex.Escape(TextQualifier));
            }
            RegexOptions options = RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled;
            // A new Regex is built for every line, so changes to Delimiter or the qualifier apply
            // to the next read.
            Regex delimitRegex = new Regex(pattern, options);
            foreach (string col in delimitRegex.Split(line))
            {
                string valStrcol = TextQualifierType == poTextFileTextQualifierEnum.None ? col : RemoveQualifiers(col);
                if (TrimValues == true)
                    valStrcol = valStrcol.Trim();
                colValues.Add(valStrcol);
            }
            return colValues;
        }
        /// <summary>
        /// Emits one value per column in Index order. A column that would run past the line end
        /// yields an empty string instead of a partial value: Start 5 and Length 4 need a line of
        /// at least 8 characters.
        /// </summary>
        List<string> GetFixedLengthFields(string line)
        {
            List<string> colValues = new List<string>();
            foreach (var col in Columns.OrderBy(p => p.Index).ToList())
            {
                if ((col.Start + col.Length - 1) <= line.Length)
                {
                    // The clamp writes back into the shared column definition, so it persists for
                    // later lines.
                    if (col.Start < 1) col.Start = 1;
                    string colValStr = line.Substring(col.Start - 1, col.Length);
                    string retvalStr = TextQualifierType == poTextFileTextQualifierEnum.None ? colValStr : RemoveQualifiers(colValStr);
                    if (TrimValues == true)
                        retvalStr = retvalStr.Trim();
                    colValues.Add(retvalStr);
                }
                else
                {
                    colValues.Add(string.Empty);
                }
            }
            return colValues;
        }
        /// <summary>
        /// Chooses the splitter by FileType; with FixedLength and no Columns defined, every line
        /// parses to an empty list.
        /// </summary>
        List<string> ReadFileLine(string line)
        {
            List<string> colValues = new List<string>();
            if (this.FileType == poTextFileTypeEnum.Delimited)
            {
                colValues = GetDelimitedFields(line).ToList();
            }
            else
            {
                colValues = GetFixedLengthFields(line).ToList();
            }
            return colValues;
        }
    }
}
