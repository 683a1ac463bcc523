using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Calnenia.API.Digital;
using Calnenia.API.Digital.Exceptions;
using EvriVex.Obj.CryptoKeys;
using Fenvovia.Libs.Base;
using Fenvovia.Libs.Base.AppExports;
using Fenvovia.Libs.Base.DataObjects;
using Fenvovia.Libs.Base.Helpers.Readers;
using Fenvovia.Libs.Base.Schema;
using Fenvovia.Libs.Base.Script;
using Fenvovia.Libs.Base.Script.AppScript;
using Fenvovia.Libs.Base.SqlOM;
using Newtonsoft.Json;
using Reeb.SqlOM;
using Reeb.SqlOM.Render;
using ZaldeMex.Libs.Base.DataObjects;
using ZaldeMex.Libs.Base.Helpers;

namespace Enterprise.Examples
{
    /// <summary>
    /// Runs one job of the library parts (001, 003, 004, 008) on what is given on the command line and prints the result
    /// </summary>
    public static class Program
    {
        private const string Usage = "usage: mono LibraryExample.exe COMMAND\n"
            + "  digital <file>                                  media kind, pages, thumbnail beside the file, recognition\n"
            + "  sql <table> <column>...                         a SELECT in the MsSQL, Oracle, Firebird, MySQL and PostgreSQL dialects\n"
            + "  export <in.csv> <out.xlsx|out.csv|out.txt>      the rows of a CSV (with a header line) exported\n"
            + "  script \"<formula>\"                              the script engine's value of a JScript formula\n"
            + "  distribute <amount> <decimals> <factor>...      the amount spread pro rata to the factors\n"
            + "  terms \"<kind;number;dayofweek;weekno;dayno>\"    payment terms read\n"
            + "  encrypt <512|1024|2048|4096> <text>             the text encrypted with the public key of that size";

        public static int Main(string[] args)
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            string command = args.Length > 0 ? args[0] : null;
            try
            {
                if (command == "digital" && args.Length == 2)
                    return Digital(args[1]);
                if (command == "sql" && args.Length >= 3)
                    return Sql(args[1], args.Skip(2).ToArray());
                if (command == "export" && args.Length == 3)
                    return Export(args[1], args[2]);
                if (command == "script" && args.Length == 2)
                    return Script(args[1]);
                if (command == "distribute" && args.Length >= 4)
                    return Distribute(Number(args[1]), (short)Number(args[2]), args.Skip(3).Select(Number).ToArray());
                if (command == "terms" && args.Length == 2)
                    return Terms(args[1]);
                if (command == "encrypt" && args.Length == 3)
                    return Encrypt(args[1], args[2]);
            }
            catch (DigitalMediaNotFoundException ex)
            {
                Console.Error.WriteLine("error: file not found: " + ex.Message);
                return 1;
            }
            catch (DigitalMediaKindNotFoundException ex)
            {
                Console.Error.WriteLine("error: not a PDF, JPG, PNG, TIFF or BMP file: " + ex.Message);
                return 1;
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("error: " + ex.Message.Trim());
                return 1;
            }
            Console.Error.WriteLine(Usage);
            return 2;
        }

        private static decimal Number(string text)
        {
            decimal number;
            if (!decimal.TryParse(text, NumberStyles.Number, CultureInfo.InvariantCulture, out number))
                throw new FormatException("not a number: " + text);
            return number;
        }

        private static int Digital(string file)
        {
            using (var document = new DigitalDocument(Path.GetFileName(file), file))
            {
                Console.WriteLine("media: {0}, pages: {1}", document.FileType, document.PageCount);
                string thumbnail = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(file)), Path.GetFileNameWithoutExtension(file) + "-thumb" + Path.GetExtension(file));
                File.WriteAllBytes(thumbnail, document.GetThumbnail());
                Console.WriteLine("thumbnail: " + thumbnail);
                try
                {
                    Console.WriteLine("recognition: " + JsonConvert.SerializeObject(document.Process().Result));
                    return 0;
                }
                catch (AggregateException ex)
                {
                    Console.WriteLine("recognition refused: " + ex.InnerException.Message);
                    return 1;
                }
            }
        }

        private static int Sql(string table, string[] columns)
        {
            var renderers = new Dictionary<string, ISqlOmRenderer>
            {
                { "MsSQL", new poMssqlSqlCommandBuilder() },
                { "Oracle", new poOracleSqlOmRenderer() },
                { "Firebird", new poFirebirdSqlOmRenderer() },
                { "MySQL", new poMySQLSqlOmRenderer() },
                { "PostgreSQL", new poPostgreSQLOmRenderer() },
            };
            // where the first column equals a parameter named after it, ordered by the last column, at most 10 rows
            string first = columns[0].Split(';')[0], last = columns[columns.Length - 1].Split(';')[0];
            foreach (var renderer in renderers)
            {
                var query = new poSelectQuery(table, "t");
                query.AddColumns(columns);
                query.WherePhrase.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field(first, query.BaseTable), SqlExpression.Parameter("@" + first), CompareOperator.Equal));
                query.OrderByTerms.Add(new OrderByTerm(last, query.BaseTable, OrderByDirection.Ascending));
                query.Top = 10;
                Console.WriteLine("{0,-12}{1}", renderer.Key + ":", renderer.Value.RenderSelect(query));
            }
            return 0;
        }

        private static int Export(string input, string output)
        {
            if (!File.Exists(input))
                throw new FileNotFoundException("file not found: " + input);
            var reader = new poTextFileReaderInfo(new FileInfo(input))
            {
                HasHeader = true,
                DelimiterType = poTextFileReaderInfo.poTextFileDelimiterTypeEnum.Comma,
                TextQualifierType = poTextFileReaderInfo.poTextFileTextQualifierEnum.DoubleQuote,
                FileEncodingType = poTextFileReaderInfo.poTextFileEncodingEnum.UTF8,
            };
            reader.ReadFile();
            var rows = Enumerable.Range(2, Math.Max(reader.Lines.Count - 1, 0)).Select(p => reader[p]).Where(p => p.Any(v => v.Length > 0)).ToList();
            var table = new DataTable(Path.GetFileNameWithoutExtension(input));
            for (int c = 0; c < reader.Headers.Count; c++)
            {
                // a column whose every value is a number is exported as decimal
                bool number = rows.All(p => c < p.Count && decimal.TryParse(p[c], NumberStyles.Number, CultureInfo.InvariantCulture, out _));
                table.Columns.Add(reader.Headers[c], number && rows.Count > 0 ? typeof(decimal) : typeof(string));
            }
            foreach (var row in rows)
                table.Rows.Add(row.Take(table.Columns.Count).Select((p, c) => table.Columns[c].DataType == typeof(decimal) ? (object)decimal.Parse(p, CultureInfo.InvariantCulture) : p).ToArray());
            var ds = new DataSet();
            ds.Tables.Add(table);

            poAppExport export;
            var options = new poAppExportOptions { ExportColCaptions = true, MasterDetailLayout = poMasterDetailLayout.NewSheetOrFile, TextEncoding = "utf-8" };
            switch (Path.GetExtension(output).ToLowerInvariant())
            {
                case ".xlsx": export = poSys.Create<poAppExportExcel>(null); options.ExportType = poExportType.Xlsx; break;
                case ".csv": export = poSys.Create<poAppExportCsv>(null); options.ExportType = poExportType.Csv; options.Delimiter = ","; break;
                case ".txt": export = poSys.Create<poAppExportTxt>(null); options.ExportType = poExportType.Txt; options.Delimiter = "\t"; break;
                default: throw new ArgumentException("the output must end in .xlsx, .csv or .txt: " + output);
            }
            string fileName = export.ExportData(ds, options, output);
            Console.WriteLine("{0} rows, {1} columns ({2}) exported to {3}", table.Rows.Count, table.Columns.Count,
                string.Join(", ", table.Columns.Cast<DataColumn>().Select(p => p.ColumnName + " " + p.DataType.Name.ToLowerInvariant())), fileName);
            return 0;
        }

        private static int Script(string formula)
        {
            var script = new poScriptAppScriptScript { ScriptType = poScriptType.Formula, Code = formula };
            object value = script.GetContext(new ScriptAppContext()).Evaluate(new Dictionary<string, object>());
            Console.WriteLine(Convert.ToString(value, CultureInfo.InvariantCulture));
            return 0;
        }

        [poSchemaDbTable("Example", "Shares", "sh")]
        public class Share : ecDataObject
        {
            [poSchemaDbTableField(poSchemaDbFieldType.Decimal, poSchemaDbFieldKind.Physical, "Factor", false)]
            public decimal? Factor { get { return GetValue<decimal?>("Factor"); } set { SetValue("Factor", value); } }

            [poSchemaDbTableField(poSchemaDbFieldType.Decimal, poSchemaDbFieldKind.Physical, "Amount", false)]
            public decimal? Amount { get { return GetValue<decimal?>("Amount"); } set { SetValue("Amount", value); } }
        }

        public class Shares : ecDataObjectsCollection<Share>
        {
        }

        private static int Distribute(decimal amount, short decimals, decimal[] factors)
        {
            var shares = poDataObjectsFactory.Create<Shares>(null);
            foreach (decimal factor in factors)
                shares.Add(shares.New(p => p.Factor = factor));
            var list = shares.ToList();

            ecDistributor.Execute(list.Cast<poDataObject>().ToList(), new List<ecDistributeParam>
            {
                new ecDistributeParam { FieldToUpd = "Amount", FieldFactor = "Factor", ValueToDistribute = amount, Decs = decimals }
            }, false, null);

            foreach (var share in list)
                Console.WriteLine("{0} -> {1}", share.Factor, share.Amount ?? 0);
            Console.WriteLine("sum {0}", list.Sum(p => p.Amount ?? 0));
            return 0;
        }

        private static int Terms(string terms)
        {
            ecPaymentOccurrence occurrence = ecPaymentOccurrence.CreateFromString(terms);
            if (occurrence == null)
            {
                Console.Error.WriteLine("not payment terms: give kind;number;dayofweek;weekno;dayno, e.g. \"1;2;0;0;15\"");
                return 1;
            }
            Console.WriteLine("{0} {1}, day of week {2}, week {3}, day {4} ({5})", occurrence.Number, occurrence.Kind, occurrence.DayOfWeek, occurrence.WeekNo, occurrence.DayNo, occurrence);
            return 0;
        }

        private static int Encrypt(string bits, string text)
        {
            var keys = new PublicKeys();
            switch (bits)
            {
                case "512": Console.WriteLine(keys.Encrypt512(text)); return 0;
                case "1024": Console.WriteLine(keys.Encrypt1024(text)); return 0;
                case "2048": Console.WriteLine(keys.Encrypt2048(text)); return 0;
                case "4096": Console.WriteLine(keys.Encrypt4096(text)); return 0;
            }
            Console.Error.WriteLine("no public key of " + bits + " bits: 512, 1024, 2048 or 4096");
            return 2;
        }
    }
}
