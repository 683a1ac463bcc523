/*
 * Imports lines of a text file, read through poTextFileReaderInfo, into a poImportParser in one of
 * three ways: one full pass, fixed-size packets, or a limited preview. Each entry point first
 * reads the file. It then maps every parser field to a column by looking up the field's name in
 * the header list, and passes the line loop to one of two ImportImpl overloads. For each line, the
 * loop either finds an existing parser row by its search keys or takes the next new row, and then
 * writes the importable fields into it. Reader exists only after Init has run.
 */
using Newtonsoft.Json;
using Fenvovia.Libs.Base.Helpers.Readers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Fenvovia.Libs.Base.Helpers
{
    public class poImportExportText : poImportExport
    {
        private string _fileName = null;
        private poTextFileReaderInfo _reader = null;

        /// <summary>
        /// Reader stays null until Init assigns it, and every import path dereferences it.
        /// </summary>
        public poTextFileReaderInfo Reader { get { return _reader; } private set { _reader = value; } }


        protected poImportExportText()
        {
        }

        protected override void Init()
        {
            base.Init();
            // Args must hold at least one element, and the string form of the first element is
            // used as the file path.
            _fileName = Args[0].ToString();
            Reader = new poTextFileReaderInfo(new System.IO.FileInfo(_fileName));
        }

        /// <summary>
        /// Replaces values that poSys.IsNull reports as null with string.Empty, so blank or unused
        /// search-key slots compare as empty strings.
        /// </summary>
        private object EmptyString(object a)
        {
            if (poSys.IsNull(a))
            {
                return string.Empty;
            }
            return a;
        }

        public string[] GetHeaders(poModelImportExport model)
        {
            // HasHeader is set before Headers is read, so the reader knows whether the first line
            // holds column names.
            Reader.HasHeader = model.HasHeaders;
            return Reader.Headers.ToArray();
        }

        public delegate bool HandleDataHandler(ref poImportParser parser);
        public delegate void IncrementalImportHandler(ref poImportParser parser, ref poModelImportExport model);

        /// <summary>
        /// Incremental import from a text file
        /// </summary>
        /// <param name="packetSize">Number of records read together</param>
        /// <param name="incrementalImport">Must be used to return new parser and model</param>
        /// <param name="handleData">Method to handle the data already read from the file</param>
        /// <param name="readRowsCount">Delegate to handle the count of rows read</param>
        public void IncrementalImport(int packetSize, IncrementalImportHandler incrementalImport, HandleDataHandler handleData, Action<int> readRowsCount)
        {
            // Without the setup delegate there is no parser or model, so the method returns
            // without importing anything.
            if (incrementalImport == null)
            {
                return;
            }
            //Setup the parser
            poImportParser parser = null;
            poModelImportExport model = null;
            // Both parser and model start as null and are dereferenced straight after this call,
            // so the delegate must assign both.
            incrementalImport(ref parser, ref model);
            List<poImportExportField> Fields = parser.Fields();
            // Search keys are ordered by Name, which fixes their slot order in the five-part key
            // tuple whatever order Fields has.
            List<poImportExportField> SearchKeys = Fields.FindAll(p => p.IsSearchKey == 1).OrderBy(p => p.Name).ToList();
            parser.IsPreview = false;

            Reader.HasHeader = model.HasHeaders;
            Reader.ReadFile();

            var headers = GetHeaders(model).ToList();
            // Each entry is the column position for the field at the same position in Fields;
            // IndexOf gives -1 when a name is not among the headers.
            List<int> ptHeadIndices = Fields.Select(p=>headers.IndexOf(p.Name)).ToList();

            // A start of 0 tells ImportImpl to begin at the first data line.
            int startLineNo = 0;
            bool continues = true;
            bool moreToRead;
            do
            {
                moreToRead = ImportImpl(parser, model, startLineNo, packetSize, readRowsCount, Fields, SearchKeys, ptHeadIndices, out int linesRead);
                if (handleData != null)
                {
                    // The handler runs only when the packet advanced, and because of &= a single
                    // false result ends the loop after this packet.
                    if(linesRead > 0)
                    {
                        continues &= handleData.Invoke(ref parser);
                    }                    
                }
                startLineNo += linesRead;
            } while (moreToRead && continues);
        }

        public override void Import(poImportParser parser, poModelImportExport model, Action<int> readRowsCount)
        {
            base.Import(parser, model, readRowsCount);
            List<poImportExportField> Fields = parser.Fields();
            List<poImportExportField> SearchKeys = Fields.FindAll(p => p.IsSearchKey == 1).OrderBy(p => p.Name).ToList();
            // With IsPreview false, the row limit in ImportImpl is ignored and reading goes on to
            // the first empty line.
            parser.IsPreview = false;

            Reader.HasHeader = model.HasHeaders;
            Reader.ReadFile();

            var headers = GetHeaders(model).ToList();
            List<int> ptHeadIndices = Fields.Select(p => headers.IndexOf(p.Name)).ToList();
            ImportImpl(parser, model, readRowsCount, Fields, SearchKeys, ptHeadIndices);
        }

        /// <summary>
        /// Serves as the single-pass loop for Import and Preview: it reads from the first data line
        /// until a line is missing or all its values are null, and in preview mode it also stops
        /// once stopAt rows are counted.
        /// </summary>
        private void ImportImpl(poImportParser parser,
                                poModelImportExport model,
                                Action<int> readRowsCount,
                                List<poImportExportField> Fields,
                                List<poImportExportField> SearchKeys,
                                List<int> pHtFieldsIndices,
                                int? stopAt = null)
        {
            int importedRows = 0;
            var pointerLineNo = model.HasHeaders ? 2 : 1; //Start in 1 if not has headers (that is, read from the first line)

            while (true)
            {
                //When previewing, stop once stopAt rows are imported
                if ((parser.IsPreview)
                    &&
                    (stopAt != null && importedRows == stopAt))
                {
                    break;
                }

                var lineValues = Reader[pointerLineNo]; //Read next line
                // listValues holds one value per field, in Fields order, taken from the line at
                // the header indices.
                var listValues = lineValues != null ? pHtFieldsIndices.Select(p => lineValues[p]).ToList<object>() : null;

                //An empty line defines the end of file
                if (listValues == null || !listValues.Any(p => !poSys.IsNull(p)))
                {
                    break;
                }
                poParserRow row = null;
                if (model.UpdateExisting)
                {
                    // Five slots match poTupleKeys5, so more than five search keys throw
                    // IndexOutOfRangeException. Slots left unused stay null and become empty
                    // strings.
                    object[] valueKeys = new object[5];
                    int i = 0;
                    foreach (var field in SearchKeys)
                    {
                        // Because listValues follows Fields order, each field's Index is used as a
                        // 1-based position in Fields.
                        valueKeys[i++] = listValues[field.Index - 1];
                    }
                    var keys = new poTupleKeys5<object, object, object, object, object>(EmptyString(valueKeys[0]), EmptyString(valueKeys[1]), EmptyString(valueKeys[2]), EmptyString(valueKeys[3]), EmptyString(valueKeys[4]));

                    row = parser.FindRow(keys);
                }

                // A new row is requested when no existing row matched or when UpdateExisting is
                // false.
                if (row == null)
                {
                    row = parser.NextRow();
                }

                // The count rises and is reported even if no row was obtained, so it counts lines
                // processed.
                importedRows++;
                if (readRowsCount != null)
                {
                    readRowsCount(importedRows);
                }

                if (row != null)
                {
                    // Null values are stored as DBNull.Value, and each value is passed with its
                    // file line number.
                    Fields.FindAll(p => p.CanImport == 1).ForEach(x => row.SetValue(x, listValues[x.Index - 1] ?? DBNull.Value, pointerLineNo));
                }
                pointerLineNo++;
            }
        }

        /// <summary>
        /// Serves as the packet loop for IncrementalImport, doing the same per-line work but
        /// stopping after recNum rows. It returns whether a further non-empty line exists, and
        /// reports through linesRead how far it advanced.
        /// </summary>
        private bool ImportImpl(poImportParser parser,
                                poModelImportExport model,
                                int startAt,
                                int recNum,
                                Action<int> readRowsCount,
                                List<poImportExportField> Fields,
                                List<poImportExportField> SearchKeys,
                                List<int> fieldsHeaderIndices,
                                out int linesRead)
        {
            bool moreToRead = false;
            int importedRows = 0;
            linesRead = 0;
            var pointerLineNo = startAt == 0 ? model.HasHeaders ? 2 : 1 : startAt; //Start in 1 if not has headers (that is, read from the first line)
            while (true)
            {
                var lineValues = Reader[pointerLineNo]; //Read next line
                var listValues = lineValues != null ? fieldsHeaderIndices.Select(p => lineValues[p]).ToList<object>() : null;

                //An empty line defines the end of file.
                moreToRead = listValues != null && listValues.Any(p => !poSys.IsNull(p));
                // The line is checked for data before the packet limit, so a packet that ends with
                // moreToRead true means the next line has data.
                if (!moreToRead || importedRows == recNum)
                {
                    break;
                }
                poParserRow row = null;
                if (model.UpdateExisting)
                {
                    object[] valueKeys = new object[5];
                    int i = 0;
                    foreach (var field in SearchKeys)
                    {
                        valueKeys[i++] = listValues[field.Index - 1];
                    }
                    var keys = new poTupleKeys5<object, object, object, object, object>(EmptyString(valueKeys[0]), EmptyString(valueKeys[1]), EmptyString(valueKeys[2]), EmptyString(valueKeys[3]), EmptyString(valueKeys[4]));

                    row = parser.FindRow(keys);
                }

                if (row == null)
                {
                    row = parser.NextRow();
                }

                importedRows++;
                if (readRowsCount != null)
                {
                    readRowsCount(importedRows);
                }

                if (row != null)
                {
                    Fields.FindAll(p => p.CanImport == 1).ForEach(x => row.SetValue(x, listValues[x.Index - 1] ?? DBNull.Value, pointerLineNo));
                }
                pointerLineNo++;
            }
            // On the first packet this counts from 0 rather than from the first data line, so
            // startLineNo plus linesRead always points at the next line to import.
            linesRead = pointerLineNo - startAt;
            return moreToRead;
        }

        /// <summary>
        /// Preview a text file
        /// </summary>
        /// <param name="readRowsCount">Delegate to handle row count</param>
        /// <param name="numOfRecs">Number of records to read</param>
        public void Preview(poImportParser parser, poModelImportExport model, Action<int> readRowsCount, int numOfRecs)
        {
            List<poImportExportField> Fields = parser.Fields();
            List<poImportExportField> SearchKeys = Fields.FindAll(p => p.IsSearchKey == 1).OrderBy(p => p.Name).ToList();
            // Setting IsPreview to true turns on the stopAt check, which limits the counted rows
            // to numOfRecs.
            parser.IsPreview = true;

            Reader.HasHeader = model.HasHeaders;
            Reader.ReadFile();

            var headers = GetHeaders(model).ToList();
            List<int> ptHeadIndices = Fields.Select(p => headers.IndexOf(p.Name)).ToList();
            ImportImpl(parser, model, readRowsCount, Fields, SearchKeys, ptHeadIndices, numOfRecs);

        }
    }
}
