/*
 * Fills text templates from a DataRow and stores the templates as XML. BuildReport walks
 * Data.Lines, and BuildString finds each {...} token by regex. parseMatchValue reads the token's
 * field name and options into a poRawEditorField, findColumn resolves the column, and formatString
 * masks, cuts or pads the value. Data is the only shared state, and Deserialize replaces it as a
 * whole.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Data;

using System.Xml;
using System.Xml.Serialization;
using System.IO;

namespace Fenvovia.Libs.Base.Reports
{
    /// <summary>
    /// Formatting options parsed from one template token; parseMatchValue builds a new instance for
    /// each token and discards it after formatting.
    /// </summary>
    public class poRawEditorField
    {
        public string FieldName { get; set; }
        public string DBFieldName { get; set; }
        public Type DataType { get; set; }
        /// <summary>
        /// Target width from LEN; when null, the value is only masked and trimmed, never cut or
        /// padded.
        /// </summary>
        public short? Length { get; set; }
        public string Alignment { get; set; }
        /// <summary>
        /// Cut rule used when the value is longer than Length: LEFTSTR, RIGHTSTR or SUBSTR; any
        /// other value keeps the left part.
        /// </summary>
        public string TextFunction { get; set; }
        /// <summary>
        /// SUBSTR start index, zero when null; EndPosition is capped at the value's length and
        /// means the full length when null.
        /// </summary>
        public short? StartPosition { get; set; }
        public short? EndPosition { get; set; }
        /// <summary>
        /// When set, it must be exactly one character, because Convert.ToChar throws otherwise;
        /// null or empty means a space.
        /// </summary>
        public string PadChar { get; set; }

        /// <summary>
        /// Format string passed to IFormattable.ToString with a null provider, so the current
        /// culture applies.
        /// </summary>
        public string Mask { get; set; }
    }

    public class poRawReport
    {
        public poRawReportData Data { get; internal set; }
        public poRawReport()
        {
            this.Data = new poRawReportData();
        }

        public string Serialize()
        {
            XmlSerializer serializer = new XmlSerializer(typeof(poRawReportData));
            XmlWriterSettings settings = new XmlWriterSettings();
            // UTF-16 without a byte order mark, with no indentation and with the XML declaration
            // kept, matching the UTF-16 string the StringWriter builds.
            settings.Encoding = new UnicodeEncoding(false, false);
            settings.Indent = false;
            settings.OmitXmlDeclaration = false;

            using (StringWriter textWriter = new StringWriter())
            {
                // The XmlWriter is disposed before ToString runs, so all of its buffered output is
                // in textWriter when the string is read.
                using (XmlWriter xml = XmlWriter.Create(textWriter, settings))
                {
                    serializer.Serialize(xml, this.Data);
                }
                return textWriter.ToString();
            }

        }

        public void Deserialize(string designData)
        {
            // Null or empty input leaves the current Data untouched.
            if (string.IsNullOrEmpty(designData))
                return;
            // Input containing "<Report " is not parsed, and Data stays as it was.
            if (designData.Contains("<Report "))
                return;

            XmlSerializer serializer = new XmlSerializer(typeof(poRawReportData));
            XmlReaderSettings settings = new XmlReaderSettings();

            using (StringReader textReader = new StringReader(designData))
            {
                using (XmlReader xml = XmlReader.Create(textReader, settings))
                {
                    // Replaces Data with a new object; the previous lines and table mappings are
                    // dropped.
                    this.Data = (poRawReportData)serializer.Deserialize(xml);
                }
            }
        }

        /// <summary>
        /// Resolves a template name to a column in two steps. First it looks for an exact,
        /// case-sensitive caption match in the table. Then it looks for a case-insensitive caption
        /// in the Data.Tables entry with the same TableName and uses that entry's FieldName as the
        /// column name. Returns null when neither step finds a column.
        /// </summary>
        private DataColumn findColumn(DataTable tbl, string caption)
        {
            foreach (DataColumn col in tbl.Columns)
            {
                if (col.Caption.Equals(caption))
                {
                    return col;
                }
            }

            var param = this.Data.Tables.FirstOrDefault(p => p.TableName == tbl.TableName);
            if (param != null)
            {
                var col = param.Fields.FirstOrDefault(p => p.Caption.ToUpper().Equals(caption.ToUpper()));
                if (col != null)
                {
                    // The DataColumnCollection name indexer gives null for a name the table lacks,
                    // so a stale mapping also ends in null.
                    return tbl.Columns[col.FieldName];
                }
            }

            return null;
        }


        /// <summary>
        /// Turns a cell value into text: masks it when it is formattable, trims it, then cuts it
        /// when it is longer than Length or pads it when shorter. A null value or an empty result
        /// is returned as an empty string, without padding.
        /// </summary>
        private string formatString(object o, poRawEditorField param)
        {
            string returnFormat = string.Empty;
            // Used only inside the Length.HasValue branch, so the zero that a null Length gives
            // here never applies.
            short len = Convert.ToInt16(param.Length);

            if (o != null)
            {
                returnFormat = o.ToString();
                if ((!string.IsNullOrEmpty(param.Mask)) && (o is IFormattable))
                {
                    returnFormat = ((IFormattable)o).ToString(param.Mask, null);
                }
            }

            if (!string.IsNullOrEmpty(returnFormat))
            {
                // Trimming comes after masking, so spaces at either end of the value or the mask
                // output do not count toward Length.
                returnFormat = returnFormat.Trim();

                if (param.Length.HasValue && (param.Length != returnFormat.Length))
                {
                    if (returnFormat.Length > (int)param.Length)
                    {
                        switch (param.TextFunction)
                        {
                            case "LEFTSTR": // izhod na dano dolzhinu sleva
                                returnFormat = returnFormat.Substring(0, len);
                                break;
                            case "RIGHTSTR": // izhod na dano dolzhinu sprava
                                // Keeps the last len characters, for example "12345" with LEN:3
                                // gives "345".
                                returnFormat = returnFormat.Substring(returnFormat.Length - len);
                                break;
                            case "SUBSTR": // izhod na dano dolzhinu s dannogo indeksa
                                // Example: "0123456789ABCDEF" with LEN:4, SPOS:2 and EPOS:6 gives
                                // epos 6, then Substring(2, min(4, 4)) = "2345"; a result shorter
                                // than Length is not padded.
                                int spos = (param.StartPosition == null) ? 0 : Convert.ToInt16(param.StartPosition);
                                int epos = (param.EndPosition == null) ? returnFormat.Length : Math.Min(Convert.ToInt16(param.EndPosition), returnFormat.Length);

                                returnFormat = returnFormat.Substring(spos, Math.Min(epos - spos, len));
                                break;
                            default:
                                returnFormat = returnFormat.Substring(0, len);
                                break;
                        }
                    }
                    else
                    {
                        char padchar = string.IsNullOrEmpty(param.PadChar) ? ' ' : Convert.ToChar(param.PadChar);
                        // An Alignment other than these three names leaves the shorter value
                        // unpadded.
                        switch (param.Alignment)
                        {
                            case "ALIGNLEFT": // viravnivanie sleva
                                returnFormat = returnFormat.PadRight(len, padchar);
                                break;
                            case "ALIGNRIGHT": // viravnivanie sprava
                                returnFormat = returnFormat.PadLeft(len, padchar);
                                break;
                            case "ALIGNCENTER": // viravnivanie posredine
                                // Example: "ABC" with LEN 10 and '@' gives spaces 6, then
                                // "@@@ABC", then "@@@ABC@@@@"; the odd extra character goes on the
                                // right.
                                int spaces = (len - returnFormat.Length) / 2 + returnFormat.Length;

                                returnFormat = returnFormat.PadLeft(spaces, padchar).PadRight(len, padchar);
                                break;
                        }
                    }
                }
            }

            return returnFormat;
        }

        // @NAME|LEN:30|ALIGN:ALIGNLEFT|FUNC:RIGHTSTR|CHAR:@
        // @NAME|ALIGN:ALIGNCENTER|FUNC:RIGHTSTR|CHAR:@|LEN:30
        // @NAME|LEN:30|ALIGN:ALIGNRIGHT|FUNC:SUBSTR|SPOS:2|EPOS:6|CHAR:@ - 0123456789ABCDEF 
        // {@D|ALIGN:ALIGNCENTER|LEN:30|CHAR:@}
        private string parseMatchValue(Match m, DataRow row)
        {
            // Strips the braces and splits on '|': item 0 is the token name, and the rest are
            // KEY:VALUE options, e.g. {@NAME|LEN:30|ALIGN:ALIGNRIGHT} means field NAME, width 30,
            // right-aligned.
            string[] items = m.Value.Trim(new char[] { '{', '}' }).Split(new char[] { '|' });

            // An empty name, as in {} or {|LEN:5}, and a name without a leading '@' fall through,
            // and the token text is kept as it is.
            if (items[0].Length >= 1)
            {
                string firstOne = items[0];
                if (firstOne[0] == '@') // это наименование поля, которое надо будет отформатировать
                {
                    poRawEditorField r = new poRawEditorField();
                    r.FieldName = firstOne.TrimStart(new char[] { '@' });

                    // When no column is found, the method returns null instead of text.
                    var dc = findColumn(row.Table, r.FieldName);

                    if (dc != null)
                    {
                        var o = row[dc];

                        // определяем параметры форматирования
                        for (int index = 1; index < items.Length; index++)
                        {
                            string[] option = items[index].Split(new char[] { ':' });

                            // Options without exactly one colon are skipped, and so are unknown
                            // keys; LEN, SPOS and EPOS throw on text that is not a number, through
                            // Convert.ToInt16.
                            if (option.Length == 2)
                            {
                                switch (option[0])
                                {
                                    case "LEN": // размер выводимого поля
                                        r.Length = Convert.ToInt16(option[1]); break;
                                    case "ALIGN": // выравнивание
                                        r.Alignment = option[1]; break;
                                    case "FUNC": // функция работы со строкой
                                        r.TextFunction = option[1]; break;
                                    case "SPOS": // SPOS
                                        r.StartPosition = Convert.ToInt16(option[1]); break;
                                    case "EPOS": // EPOS
                                        r.EndPosition = Convert.ToInt16(option[1]); break;
                                    case "CHAR": // символ дополнения
                                        r.PadChar = option[1]; break;
                                    case "MASK": // формат вывода
                                        r.Mask = option[1]; break;
                                }
                            }
                        }

                        // форматирование строки на входе
                        return formatString(o, r);
                    }
                    else
                        return null;
                }
            }

            // заменяем на то же самое
            return m.Value;
        }

        private string BuildString(string formatString, DataRow row)
        {
            // The pattern runs from an opening brace to the first closing brace after it, so
            // tokens cannot nest; each match goes to parseMatchValue with the same row.
            return (Regex.Replace(formatString, @"\{[^\}]*}", ((Match match) => parseMatchValue(match, row))));
        }

        /// <summary>
        /// Returns one string for each template line, in order, all filled from the single row.
        /// </summary>
        public List<string> BuildReport(DataRow row)
        {
            List<string> list = new List<string>();

            foreach (string line in this.Data.Lines)
            {
                list.Add(BuildString(line, row));
            }

            return list;
        }


    }
}
