/*
 * Turns filename templates containing angle-bracket tags such as <Date> or <UserName> into
 * concrete paths, and describes the supported tags for a designer. GetFileParts builds a table
 * with one row per poExportFilePart value; GetFilePartsForDesign adds columns marking which tags a
 * given template uses and in what order; ResolveFilenameMacro uses the same table to find tags and
 * swaps each for a value from one of the private resolver methods. No state is shared between
 * calls: each call builds a fresh table and reads the clock, environment or poSys anew.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Data;
using System.Runtime.CompilerServices;

namespace Fenvovia.Libs.Base.AppExports
{
    public class poExportFilenameHelper
    {

        /// <summary>
        /// Builds a fresh table on each call: an int PartType, the tag text PartString (for example
        /// "&lt;Date&gt;") and a display Caption, with one row per poExportFilePart member in enum
        /// order, accepted so the rows are Unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DataTable GetFileParts()
        {
            DataTable mainTable = new DataTable();
            DataColumn col;

            col = new DataColumn("PartType", typeof(int)) { AllowDBNull = false };
            mainTable.Columns.Add(col);

            col = new DataColumn("PartString", typeof(string)) { AllowDBNull = false };
            mainTable.Columns.Add(col);

            col = new DataColumn("Caption", typeof(string)) { AllowDBNull = false };
            mainTable.Columns.Add(col);

            // Each enum member needs a case in the switch below, because Caption does not allow
            // DBNull and Rows.Add rejects a row whose caption was never set.
            foreach (poExportFilePart partType in Enum.GetValues(typeof(poExportFilePart)))
            {
                DataRow row = mainTable.NewRow();
                row["PartType"] = partType;
                // The tag text is the enum member name in angle brackets, so renaming a member
                // changes the tag that templates must use.
                row["PartString"] = "<" + Enum.GetName(typeof (poExportFilePart), partType) +">";
                switch (partType)
                {
                    case poExportFilePart.Date:
                        row["Caption"] = "Current system date: ";
                        break;
                    case poExportFilePart.Time:
                        row["Caption"] = "Current system time: ";
                        break;
                    case poExportFilePart.UserName:
                        row["Caption"] = "Current user name: ";
                        break;
                    case poExportFilePart.ComputerName:
                        row["Caption"] = "Current machine name: ";
                        break;
                    case poExportFilePart.Guid:
                        row["Caption"] = "Random GUID";
                        break;
                    case poExportFilePart.DirAppExport:
                        row["Caption"] = "Fenvovia application export directory: ";
                        break;
                    case poExportFilePart.DirUsersDesktop:
                        row["Caption"] = "Current user desktop: ";
                        break;
                    case poExportFilePart.Year4:
                        row["Caption"] = "Current system year (4 digit): ";
                        break;
                    case poExportFilePart.Year2:
                        row["Caption"] = "Current system year (2 digit): ";
                        break;
                    case poExportFilePart.Month:
                        row["Caption"] = "Current system month (2 digit): ";
                        break;
                    case poExportFilePart.Day:
                        row["Caption"] = "Current system day (2 digit): ";
                        break;
                }
                mainTable.Rows.Add(row);
            }

            mainTable.AcceptChanges();
            return mainTable;
        }


        /// <summary>
        /// Returns the GetFileParts table with Order (the 1-based position of a tag within
        /// filename, or -1 if the tag is unused) and Selected (1 if used, else 0). A null or empty
        /// filename leaves every row at the defaults.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DataTable GetFilePartsForDesign(string filename)
        {
            DataTable mainTable = GetFileParts();
            DataColumn col;

            // Adding a column with a DefaultValue fills the rows that already exist, so every tag
            // starts at Order -1 and Selected 0.
            col = new DataColumn("Order", typeof(int)) { DefaultValue=-1, AllowDBNull = false };
            mainTable.Columns.Add(col);

            col = new DataColumn("Selected", typeof(int)) { DefaultValue = 0, AllowDBNull = false };
            mainTable.Columns.Add(col);

            // Selecter
            if (!string.IsNullOrEmpty(filename))
            {
                int order = 1;
                // Splitting on '<' leaves each tag name at the start of a piece, ending at its
                // '>'. For "<Date>_<Time>.csv" the pieces are "", "Date>_" and "Time>.csv", so
                // Date gets Order 1 and Time gets Order 2.
                List<string> parts = filename.Split('<').ToList<string>();
                foreach (string part in parts)
                {
                    int index = part.IndexOf('>');
                    if (index >= 0)
                    {
                        var partStr = string.Format("<{0}>", part.Substring(0, index));
                        // Matching here is case-sensitive, unlike in ResolveFilenameMacro, so
                        // "<date>" marks nothing. A tag used twice keeps the later position while
                        // the counter still advances: "<Date>_<Date>" leaves Date at Order 2.
                        var row = mainTable.AsEnumerable().FirstOrDefault(p => Convert.ToString(p["PartString"]).CompareTo(partStr) == 0);
                        if (row != null)
                        {
                            row["Selected"] = 1;
                            row["Order"] = order;
                            row.EndEdit();
                            order++;
                        }
                    }
                }
            }

            // Accepting the changes leaves every row Unchanged, so the Selected and Order values
            // are not reported as edits.
            mainTable.AcceptChanges();
            return mainTable;
        }

        /// <summary>
        /// Resolver for generation default filename for desired filenameMacro pattern. <br/> 
        /// If you want specify your pattern (tags are case-insensitive):  <br/> 
        /// E.g.:  <br/> 
        /// Exports <br/> 
        /// &lt;Year4&gt; - 4 digits (2015, 2016...) <br/> 
        /// &lt;Year2&gt; - 2 digits (11, 12, 13...) <br/> 
        /// &lt;Month&gt; - <br/> 
        /// &lt;Day&gt; - <br/> 
        /// &lt;Date&gt; - C# format yyyy-MM-dd
        /// &lt;Time&gt; - C# format HH.mm.ss
        /// &lt;Guid&gt; - new sequential guid
        /// &lt;DirAppExport&gt; - directory for export and import files
        /// &lt;DirUsersDesktop&gt; - directory of User's desktop
        /// &lt;UserName&gt; - User name
        /// &lt;ComputerName&gt; - Name of computer
        /// </summary>
        /// <param name="filenameMacro">Example: &lt;DirUsersDesktop&gt;\Exports\&lt;Date&gt;\Export_&lt;Date&gt;_&lt;Time&gt;_&lt;UserName&gt;_&lt;ComputerName&gt;.csv</param>
        /// <returns>Example: C:\Users\user\Desktop\Exports\2016-02-20\Export_2016-02-20_17.57.52_user_PC01.csv</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ResolveFilenameMacro(string filenameMacro)
        {
            // A null or empty macro returns null. Otherwise it returns the expanded path with its
            // file-name part passed through poSys.FilenameRemoveInvalidChars.
            string result = null;

            if (!string.IsNullOrEmpty(filenameMacro))
            {
                // Replacements go into a copy of the macro while the original string is scanned
                // for tags, so text inserted by one tag is never searched for further tags.
                var resultSB = new StringBuilder(filenameMacro);

                var parts = filenameMacro.Split('<').ToList();

                DataTable macroTable = GetFileParts();

                foreach(var part in parts)
                {
                    int index = part.IndexOf('>');
                    if (index >= 0)
                    {
                        var partStr = string.Format("<{0}>", part.Substring(0, index));
                        // The lookup ignores case, but partStr keeps the spelling used in the
                        // macro, and the Replace calls below match that spelling exactly.
                        var row = macroTable.AsEnumerable().FirstOrDefault(p => Convert.ToString(p["PartString"]).ToUpper().CompareTo(partStr.ToUpper()) == 0);
                        if (row != null)
                        {
                            // StringBuilder.Replace swaps every occurrence of the spelling at
                            // once, so repeats of a tag get the same value. A later piece with the
                            // same tag finds nothing left and calls its resolver for no effect.
                            switch ((poExportFilePart)Convert.ToInt16(row["PartType"]))
                            {
                                case poExportFilePart.ComputerName:
                                    resultSB = resultSB.Replace(partStr, _ComputerName());
                                    break;
                                case poExportFilePart.Date:
                                    resultSB = resultSB.Replace(partStr, _Date());
                                    break;
                                case poExportFilePart.DirAppExport:
                                    resultSB = resultSB.Replace(partStr, _DirAppExport());
                                    break;
                                case poExportFilePart.DirUsersDesktop:
                                    resultSB = resultSB.Replace(partStr, _DirUsersDesktop());
                                    break;
                                case poExportFilePart.Guid:
                                    // Because all occurrences are replaced together,
                                    // "<Guid>_<Guid>" holds the same value twice.
                                    resultSB = resultSB.Replace(partStr, _Guid());
                                    break;
                                case poExportFilePart.Time:
                                    resultSB = resultSB.Replace(partStr, _Time());
                                    break;
                                case poExportFilePart.UserName:
                                    resultSB = resultSB.Replace(partStr, _UserName());
                                    break;

                                case poExportFilePart.Year4:
                                    resultSB = resultSB.Replace(partStr, _Year4());
                                    break;
                                case poExportFilePart.Year2:
                                    resultSB = resultSB.Replace(partStr, _Year2());
                                    break;
                                case poExportFilePart.Month:
                                    resultSB = resultSB.Replace(partStr, _Month());
                                    break;
                                case poExportFilePart.Day:
                                    resultSB = resultSB.Replace(partStr, _Day());
                                    break;

                            }
                        }
                    }
                }
                // Tags that match no row, such as "<Foo>", are left in the text as written.
                result = resultSB.ToString();

                // Only the part after the last separator is cleaned. The directory, including one
                // produced by <DirAppExport> or <DirUsersDesktop>, is kept as it stands. A result
                // with no directory gives an empty directory name, so Combine returns just the
                // cleaned file name.
                string fileName = Path.GetFileName(result);
                result = Path.Combine(Path.GetDirectoryName(result), poSys.FilenameRemoveInvalidChars(fileName));
            }
            return result;
        }

        #region File macro resolver

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string _ComputerName()
        {
            return Environment.MachineName;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string _Date()
        {
            // The format uses hyphens and no separators that are invalid in file names, so for
            // example 20 February 2016 gives "2016-02-20".
            return DateTime.Now.ToString("yyyy-MM-dd");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string _Year4()
        {
            // This reads the clock on each call, like the other date and time resolvers, so each
            // tag takes the time at which its own replacement runs.
            return DateTime.Now.ToString("yyyy");
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string _Year2()
        {
            // The "yy" format gives the last two digits with a leading zero, so 2009 gives "09".
            return DateTime.Now.ToString("yy");
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string _Month()
        {
            return DateTime.Now.ToString("MM");
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string _Day()
        {
            return DateTime.Now.ToString("dd");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string _DirAppExport()
        {
            // The directory comes from poSys, so its value depends on how poSys maps
            // ExportsImports.
            return poSys.GetDirectory(poSysDirectoryType.ExportsImports);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string _DirUsersDesktop()
        {
            // This is the desktop folder of the account running the process, matching <UserName>.
            return Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string _Guid()
        {
            return poSys.SequentialGuid();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string _Time()
        {
            // Dots stand in for colons, which are not allowed in Windows file names. For example
            // 17:57:52 gives "17.57.52".
            return DateTime.Now.ToString("HH.mm.ss");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string _UserName()
        {
            return Environment.UserName;
        }


        #endregion

    }
}
