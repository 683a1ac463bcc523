using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Text;
using Fenvovia.Libs.Base;
using Fenvovia.Libs.Base.Helpers;
using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.Base.Schema;
using Fenvovia.Libs.Base.Script;
using Fenvovia.Libs.Base.Script.AppScript;
using Fenvovia.Libs.Base.Script.FileProviders;
using Fenvovia.Libs.Base.Script.Wrappers;
using ICSharpCode.SharpZipLib.Zip;
using Mono.Data.Sqlite;
using Xunit;

namespace Enterprise.Tests.Part004
{
    /// <summary>
    /// Application scripts as the program runs them: poScript.GetContext(appContext).Evaluate(args), through poScriptEngine
    /// (the JScript .NET evaluator class, compiled by the Microsoft.JScript stand-in and run on Jint)
    /// </summary>
    public class poScriptEngineTests
    {
        [Fact]
        public void FormulaUsesARegisteredVariable()
        {
            var formula = new poScriptAppScriptScript { ScriptType = poScriptType.Formula, Code = "sc$Context.DecimalRound(2.345, 2) * 2" };

            Assert.Equal(4.7m, formula.GetContext(new TestAppContext(false) { SchemaApplication = new poSchemaApplication() }).Evaluate<decimal>(new Dictionary<string, object>()));
        }

        [Fact]
        public void ScriptRunsItsEntryPointWithCallArgsAndImportedTypes()
        {
            var script = new poScriptAppScriptScript
            {
                ScriptType = poScriptType.Script,
                Code = "function main() {\n  var list : scList = new scList();\n  list.Add(sc$Context.CallArgs[\"name\"]);\n  list.Add(scFileMode.Append);\n  return list.Count + ' ' + list[0];\n}"
            };
            var callArgs = new scDictionary { { "name", "Ann" } };

            Assert.Equal("2 Ann", script.GetContext(new TestAppContext(false) { SchemaApplication = new poSchemaApplication() }).Evaluate<string>(new Dictionary<string, object> { { "@@CallArgs", callArgs } }));
        }

        [Fact]
        public void ExpressionFunctionsBecomeTheirScriptFunctions()
        {
            var formula = new poScriptAppScriptScript { ScriptType = poScriptType.Formula, Expression = "IsNullOrEmpty([NAME]) Or IsNull([CODE])" };
            var due = new poScriptAppScriptScript { ScriptType = poScriptType.Formula, Expression = "AddDays(UtcNow(), 1)" };

            Assert.Equal("sc$Logical.IsNullOrEmpty(NAME) || sc$Logical.IsNull(CODE)", formula.Code);
            Assert.Equal("sc$DateTime.AddDays(sc$DateTime.UtcNow(), 1)", due.Code);
        }

        [Fact]
        public void ScriptErrorsGiveTheirLine()
        {
            var ctx = new TestAppContext(false) { SchemaApplication = new poSchemaApplication() };
            var syntax = new poScriptAppScriptScript { ScriptType = poScriptType.Script, Code = "function main() {\n  var a = 1;\n  var b = ;\n  return a;\n}" };
            var runtime = new poScriptAppScriptScript { ScriptType = poScriptType.Script, Code = "function main() {\n  return missing.Value;\n}" };

            var ex = Assert.Throws<poScriptEngineException>(() => syntax.GetContext(ctx).Evaluate(new Dictionary<string, object>()));
            Assert.Contains("Error at Line 3, Column 11:", ex.Message);
            Assert.EndsWith("var b = ;", ex.Message);

            ex = Assert.Throws<poScriptEngineException>(() => runtime.GetContext(ctx).Evaluate(new Dictionary<string, object>()));
            Assert.Contains("missing is not defined", ex.Message);
            Assert.Contains("Error at Line 2,", ex.Message);

            // a formula is not wrapped in a function: its lines are counted from its first
            var formula = new poScriptAppScriptScript { ScriptType = poScriptType.Formula, Code = "1 +" };
            ex = Assert.Throws<poScriptEngineException>(() => formula.GetContext(ctx).Evaluate(new Dictionary<string, object>()));
            Assert.Contains("Error at Line 1, Column 4:", ex.Message);
        }

        [Fact]
        public void ReaderCountLeavesTheRowsToRead()
        {
            using (var cn = new SqliteConnection("Data Source=:memory:"))
            {
                cn.Open();
                var cmd = cn.CreateCommand();
                cmd.CommandText = "create table C (ID integer primary key); create table O (CID int, X text);"
                    + " insert into C values (1); insert into C values (2);"
                    + " insert into O values (1, 'x'); insert into O values (1, 'y'); insert into O values (1, 'w'); insert into O values (2, 'z');";
                cmd.ExecuteNonQuery();
                cmd.CommandText = "select C.ID, O.X from O join C on C.ID = O.CID order by O.rowid";
                using (var dr = new scDbWrapper.scDbDataReader(new DbReader(cmd.ExecuteReader())))
                {
                    Assert.True(dr.Read());
                    Assert.Equal(4, dr.Count());
                    var rest = new List<object>();
                    while (dr.Read())
                        rest.Add(dr["X"]);
                    Assert.Equal(new object[] { "y", "w", "z" }, rest);
                }
            }
        }

        [Fact]
        public void UnzipCreatesTheFoldersOfTheArchive()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                string zip = Path.Combine(dir, "a.zip");
                using (var zs = new ZipOutputStream(File.Create(zip)))
                {
                    zs.PutNextEntry(new ZipEntry("sub/"));
                    zs.PutNextEntry(new ZipEntry("sub/a.txt"));
                    byte[] text = Encoding.ASCII.GetBytes("abc");
                    zs.Write(text, 0, text.Length);
                }

                new scFileTextProvider().UnzipFile(zip, Path.Combine(dir, "out"));

                Assert.Equal("abc", File.ReadAllText(Path.Combine(dir, "out", "sub", "a.txt")));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void XmlNodeWithARepeatedItemIsReadAsAList()
        {
            string file = Path.GetTempFileName();
            try
            {
                File.WriteAllText(file, "<Order><No>7</No><Item>A</Item><Item>B</Item></Order>");
                var xml = new scFileXmlProvider();
                xml.OpenFile(file, scFileMode.Read, false, null);
                scDictionary order = xml.ReadNode("Order");
                xml.CloseFile();

                Assert.Equal("7", order["No"]);
                Assert.Equal(new object[] { "A", "B" }, ((List<scDictionary>)order["@ChildNodes"]).Select(item => item["Item"]));
            }
            finally
            {
                File.Delete(file);
            }
        }

        private sealed class DbReader : IpoDbDataReader
        {
            public DbReader(DbDataReader reader) { DataReader = reader; }
            public DbDataReader DataReader { get; private set; }
            public void Dispose() { DataReader.Dispose(); }
        }
    }
}
