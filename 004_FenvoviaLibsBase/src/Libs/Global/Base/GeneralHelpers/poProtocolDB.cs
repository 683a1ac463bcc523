/*
 * Stores protocol entries in three tables and reads them back: a header row in poDBProtocol, one
 * poDBProtocolData row per item or email attachment, and each item's bytes split into ordered
 * poDBProtocolChunks rows. SaveProtocolObj writes the header from the first list entry. Email
 * headers go to SaveAttchment; other entries are handled in its own loop, and both paths end in
 * SaveFile, which writes chunks keyed by the data row id. RetrieveProtocolObjs joins header and
 * data rows by entity id, then queries each data row's chunks by chunk number and joins them into
 * one attachment. GetProtocolObjNames runs the same join to list names.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net.Mime;
using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.Base.Mail;
using Fenvovia.Libs.Base.SqlOM;
using Reeb.SqlOM;

namespace Fenvovia.Libs.Base.Helpers
{
    public class poProtocolDB
    {
        /// <summary>
        /// Supplies the Db object through which every insert and select in this class runs.
        /// </summary>
        private readonly IpoAppContext appContext;
        /// <summary>
        /// Chunk length in bytes used by SaveFile; it is set to 65536 in the constructor and never
        /// reassigned here.
        /// </summary>
        private int chunkSize;

        /// <summary>
        /// Ctor
        /// </summary>
        public poProtocolDB(IpoAppContext appContext)
        {
            this.chunkSize = 65536;
            this.appContext = appContext;
        }

        /// <summary>
        /// Save the entries of a poProtocolObj TO Database and save their data in chunks
        /// </summary>
        public void SaveProtocolObj(
            List<poProtocolObj> protocolObj,
            string path,
            bool createPath,
            int chunkSize
            )
        {
            // An empty list writes nothing. The header's entity id, protocol number, date and type
            // are taken only from the first entry, so values that differ in later entries are not
            // stored.
            if (protocolObj.Count > 0)
            {
                // The header id is generated before the insert so that data rows can reference it
                // through poProtocolID.
                string newTableProtocolId = poSys.SequentialGuid();
                poInsertQuery newTableProtocol = new poInsertQuery("poDBProtocol");
                newTableProtocol.Terms.Add(new UpdateTerm("poID", newTableProtocol.ParameterValue(newTableProtocolId)));
                newTableProtocol.Terms.Add(new UpdateTerm("poEntityID", newTableProtocol.ParameterValue(protocolObj[0].Id)));
                newTableProtocol.Terms.Add(new UpdateTerm("poProtocolNum", newTableProtocol.ParameterValue(protocolObj[0].Protocol)));
                newTableProtocol.Terms.Add(new UpdateTerm("poDate", newTableProtocol.ParameterValue(protocolObj[0].Date)));
                newTableProtocol.Terms.Add(new UpdateTerm("poType", newTableProtocol.ParameterValue((short)protocolObj[0].ObjType)));
                // For an email, the whole message object is serialized into the header's own
                // poEmail column.
                if (protocolObj[0].ObjType == poProtocolObjType.Email)
                {
                    newTableProtocol.Terms.Add(new UpdateTerm("poEmail", newTableProtocol.ParameterValue(poSys.Serialize(protocolObj[0].Email.Mail, true))));
                }
                appContext.Db.SqlOmExecuteNonQuery(newTableProtocol);

                // For an email header the method returns once the first entry's attachments are
                // saved, so later entries in the list are not visited.
                if (protocolObj[0].ObjType == poProtocolObjType.Email)
                {
                    SaveAttchment(protocolObj[0].Email.Attachments, newTableProtocolId, path);
                    return;
                }
                // Each non-email entry gets its own data row, named after the item, followed by
                // its bytes stored as chunks.
                foreach (poProtocolObj item in protocolObj)
                {
                    string newTableProtocolDataId = poSys.SequentialGuid();
                    poInsertQuery newTableProtocolData = new poInsertQuery("poDBProtocolData");
                    newTableProtocolData.Terms.Add(new UpdateTerm("poID", newTableProtocolData.ParameterValue(newTableProtocolDataId)));
                    newTableProtocolData.Terms.Add(new UpdateTerm("poProtocolID", newTableProtocolData.ParameterValue(newTableProtocolId)));
                    newTableProtocolData.Terms.Add(new UpdateTerm("poName", newTableProtocolData.ParameterValue(item.Name)));                    
                    appContext.Db.SqlOmExecuteNonQuery(newTableProtocolData);

                    // The chunks carry newTableProtocolDataId as poPrDtID, and
                    // RetrieveProtocolObjs uses that link to find them again.
                    SaveFile(newTableProtocolDataId, item.Data, path, item.Name);
                }
            }
        }

        /// <summary>
        /// Writes one data row plus its chunks per attachment under the given header id; the
        /// attachment's metadata is serialized into poMetaData, while its raw bytes go to chunks.
        /// </summary>
        private void SaveAttchment(List<poAttachmentTableObj> attachments, string protocolId, string path)
        {
            foreach (poAttachmentTableObj item in attachments)
            {
                // The bytes and content stream are cleared before serializing, so poMetaData holds
                // only metadata, and the bytes are kept in tmpByteArr for SaveFile. The caller's
                // attachment objects are left with ByteArr and XmlContentStream null afterwards.
                byte[] tmpByteArr = item.ByteArr;
                item.ByteArr = null;
                item.XmlContentStream = null;
                string newTableProtocolDataId = poSys.SequentialGuid();

                poInsertQuery newTableProtocolData = new poInsertQuery("poDBProtocolData");
                newTableProtocolData.Terms.Add(new UpdateTerm("poID", newTableProtocolData.ParameterValue(newTableProtocolDataId)));
                newTableProtocolData.Terms.Add(new UpdateTerm("poProtocolID", newTableProtocolData.ParameterValue(protocolId)));
                // For attachments, poName holds the media type, while the file name travels inside
                // the serialized metadata.
                newTableProtocolData.Terms.Add(new UpdateTerm("poName", newTableProtocolData.ParameterValue(item.MediaType)));
                newTableProtocolData.Terms.Add(new UpdateTerm("poMetaData", newTableProtocolData.ParameterValue(poSys.Serialize(item, true))));
                appContext.Db.SqlOmExecuteNonQuery(newTableProtocolData);

                SaveFile(newTableProtocolDataId, tmpByteArr, path, item.Name);
            }
        }

        /// <summary>
        /// Splits data into consecutive pieces of at most chunkSize bytes, numbered from 1. For
        /// example, 150000 bytes give chunks 1 and 2 of 65536 bytes and chunk 3 of 18928 bytes. An
        /// empty array writes no chunk rows.
        /// </summary>
        private void SaveFile(string dataId, byte[] data, string path, string fileName)
        {
            int index = 0, remainingLength;
            short sequenceNumber = 0;
            // remainingLength is recomputed on every pass, and the loop stops once index reaches
            // data.Length.
            while ((remainingLength = data.Length - index) > 0)
            {
                byte[] tmpBychunk = new byte[Math.Min(remainingLength, chunkSize)];
                Array.Copy(data, index, tmpBychunk, 0, tmpBychunk.Length);
                index += tmpBychunk.Length;
                // The number is incremented before the insert, so the first chunk is 1. It is
                // stored as poChunkNo, which is the sort key on retrieval.
                sequenceNumber++;

                string newTableProtocolDataChunksId = poSys.SequentialGuid();

                poInsertQuery newTableProtocolDataChunks = new poInsertQuery("poDBProtocolChunks");
                newTableProtocolDataChunks.Terms.Add(new UpdateTerm("poID", newTableProtocolDataChunks.ParameterValue(newTableProtocolDataChunksId)));
                newTableProtocolDataChunks.Terms.Add(new UpdateTerm("poPrDtID", newTableProtocolDataChunks.ParameterValue(dataId)));
                newTableProtocolDataChunks.Terms.Add(new UpdateTerm("poChunkNo", newTableProtocolDataChunks.ParameterValue(sequenceNumber)));
                newTableProtocolDataChunks.Terms.Add(new UpdateTerm("poData", newTableProtocolDataChunks.ParameterValue(tmpBychunk)));
                appContext.Db.SqlOmExecuteNonQuery(newTableProtocolDataChunks);
            }            
        }

        /// <summary>
        /// Retrieve list of poProtocolObj From Database
        /// </summary>
        public poProtocolEmailObj RetrieveProtocolObjs(string protocolId, string name, poProtocolObjType type, IDictionary<String, String> mappings)
        {
            // Builds one result object. For an email protocol it restores the message plus each
            // attachment's metadata and bytes. For other types, the name filter keeps only the
            // matching data row, and that row's bytes become a new Base64 attachment whose type
            // comes from the file extension via mappings.
            poProtocolEmailObj prEmail = new poProtocolEmailObj();
            prEmail.Attachments = new List<poAttachmentTableObj>();
            List<string> result = new List<string>();

            FromTerm poDBProtocolData = FromTerm.Table("poDBProtocolData");

            poSelectQuery poProtocol = new poSelectQuery("poDBProtocol");
            poProtocol.AddColumns(new[] { "poEmail" });
            poProtocol.AddColumns(poDBProtocolData, new[] { "poMetaData" });
            poProtocol.AddColumns(poDBProtocolData, new[] { "poID" });
            // The left join still returns a header that has no data rows, with the data columns
            // empty.
            poProtocol.FromClause.Join(JoinType.Left, poProtocol.BaseTable, poDBProtocolData, new JoinCondition("poId", "poProtocolID"));
            poProtocol.WherePhrase.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field("poEntityID"), poProtocol.ParameterValue(protocolId), CompareOperator.Equal));
            // Only non-email lookups filter by data row name; email lookups load every attachment
            // row of the header.
            if (type != poProtocolObjType.Email)
            {
                poProtocol.WherePhrase.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field("poName", poDBProtocolData), poProtocol.ParameterValue(name), CompareOperator.Equal));
            }
            using (DataSet resultSet = appContext.Db.SqlOmExecuteResultSet(poProtocol))
            {
                if (resultSet != null && resultSet.Tables.Count > 0 && resultSet.Tables[0].Rows.Count > 0)
                {
                    // The message is read from the first row only, since every joined row repeats
                    // the same header columns.
                    if (!poSys.IsNull(resultSet.Tables[0].Rows[0]["poEmail"]))
                    {
                        poMsgTableObj tmp = new poMsgTableObj();
                        prEmail.Mail = poSys.Deserialize(resultSet.Tables[0].Rows[0]["poEmail"] as byte[], true) as poMsgTableObj;
                        if (!poSys.IsNull(prEmail.Mail))
                        {
                            prEmail.From = prEmail.Mail.From;
                            prEmail.Subject = prEmail.Mail.Subject;
                            // Only the first recipient is copied into To.
                            if (prEmail.Mail.To.Count > 0)
                            {
                                prEmail.To = prEmail.Mail.To[0];
                            }
                        }
                    }
                    // Each joined data row triggers its own chunk query.
                    foreach (DataRow iter in resultSet.Tables[0].Rows)
                    {
                        if (!poSys.IsNull(resultSet.Tables[0].Rows[0]["poMetaData"]) && type == poProtocolObjType.Email)
                        {
                            // The metadata object is appended here, and its bytes are filled in
                            // below through the last list element, so the append and the chunk
                            // read for a row must stay paired.
                            prEmail.Attachments.Add(poSys.Deserialize(iter["poMetaData"] as byte[], true) as poAttachmentTableObj);
                        }
                        poSelectQuery poProtocolChunks = new poSelectQuery("poDBProtocolChunks");
                        poProtocolChunks.AddColumns(new[] { "poData" });
                        poProtocolChunks.AddColumns(poDBProtocolData, new[] { "poName" });
                        // Ascending poChunkNo restores the byte order that SaveFile wrote.
                        poProtocolChunks.OrderByTerms.Add(new OrderByTerm("poChunkNo", OrderByDirection.Ascending));
                        poProtocolChunks.FromClause.Join(JoinType.Left, poProtocolChunks.BaseTable, poDBProtocolData, new JoinCondition("poPrDtID", "poId"));
                        poProtocolChunks.WherePhrase.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field("poPrDtID"), poProtocolChunks.ParameterValue(poSys.ConvertToStringOrNull(iter["poID"])), CompareOperator.Equal));

                        using (DataSet attachmentResultSet = appContext.Db.SqlOmExecuteResultSet(poProtocolChunks))
                        {
                            if (attachmentResultSet != null && attachmentResultSet.Tables.Count > 0 && attachmentResultSet.Tables[0].Rows.Count > 0)
                            {
                                byte[] attachmentData = null;
                                // All chunks are concatenated into this stream; attachmentData
                                // only keeps the last chunk read, and serves as the sign that at
                                // least one chunk was written.
                                MemoryStream outStream = new MemoryStream();
                                string attachmentName = null;
                                foreach (DataRow attachmentItem in attachmentResultSet.Tables[0].Rows)
                                {
                                    attachmentName = poSys.ConvertToStringOrNull(attachmentItem["poName"]);
                                    if (!poSys.IsNull(attachmentResultSet.Tables[0].Rows[0]["poData"]))
                                    {
                                        attachmentData = attachmentItem["poData"] as byte[];
                                        outStream.Write(attachmentData, 0, attachmentData.Length);
                                    }
                                }
                                if (!poSys.IsNull(attachmentData))
                                {
                                    if (type == poProtocolObjType.Email)
                                    {
                                        // Fills in the bytes of the attachment that was appended
                                        // for this same row above.
                                        prEmail.Attachments[prEmail.Attachments.Count - 1].ByteArr = outStream.ToArray();
                                    }
                                    else
                                    {
                                        poAttachmentTableObj prAttachment = new poAttachmentTableObj();
                                        // Here poName comes from the joined data row, so its
                                        // extension selects the MIME type through mappings.
                                        prAttachment.MediaType = poProtocolHelper.GetMimeType(attachmentName, mappings);
                                        prAttachment.Name = attachmentName;
                                        prAttachment.ContentId = attachmentName;
                                        prAttachment.TransferEncoding = TransferEncoding.Base64;
                                        prAttachment.ByteArr = outStream.ToArray();
                                        prEmail.Attachments.Add(prAttachment);
                                    }
                                }
                                outStream.Dispose();
                            }
                        }
                    }
                }
            }
            return prEmail;
        }

        /// <summary>
        /// Retrieve list of poProtocolObj From Database  according to protocolId
        /// </summary>
        public List<string> GetProtocolObjNames(string protocolId)
        {
            // Adds one string per joined row: "Email" when the header carries a serialized
            // message, otherwise the data row's name. An email header with three attachment rows
            // therefore adds "Email" three times.
            List<string> result = new List<string>();

            FromTerm poDBProtocolData = FromTerm.Table("poDBProtocolData");

            poSelectQuery poProtocol = new poSelectQuery("poDBProtocol");
            poProtocol.AddColumns(poDBProtocolData, new[] { "poName" });
            poProtocol.AddColumns(new[] { "poEmail" });
            poProtocol.FromClause.Join(JoinType.Left, poProtocol.BaseTable, poDBProtocolData, new JoinCondition("poId", "poProtocolID"));
            poProtocol.WherePhrase.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field("poEntityID"), poProtocol.ParameterValue(protocolId), CompareOperator.Equal));

            using (DataSet resultSet = appContext.Db.SqlOmExecuteResultSet(poProtocol))
            {
                if (resultSet != null && resultSet.Tables.Count > 0)
                {
                    foreach (DataRow iter in resultSet.Tables[0].Rows)
                    {
                        if (!poSys.IsNull(iter["poEmail"]))
                        {
                            result.Add("Email");
                        }
                        else
                        {
                            result.Add(poSys.ConvertToStringOrNull(iter["poName"]));
                        }
                    }
                }
            }
            return result;
        }

        private void createDirectory(string path)
        {
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
        }
    }
}
