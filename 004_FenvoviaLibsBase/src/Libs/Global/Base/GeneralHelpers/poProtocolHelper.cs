/*
 * Static helpers for protocol files. They map a file name's extension to a MIME type through a
 * caller-supplied dictionary, copy a byte array into a stream chunk by chunk, and read a stream
 * into an attachment object. Both copy methods report progress through ProtocolProgressHandler.
 * GetProtocolObjStream calls GetMimeType, which calls GetValueFromMapping, and poProtocolDB also
 * calls GetMimeType when it rebuilds attachments.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.Base.Mail;
using Fenvovia.Libs.Base.SqlOM;
using Reeb.SqlOM;

namespace Fenvovia.Libs.Base.Helpers
{
    public class poProtocolHelper
    {
        public delegate void ProtocolProgressHandler(int progress);
        public static void OpenProtocolObj(string path)
        {
            System.Diagnostics.Process.Start(path);
        }

        public static string GetMimeType(string path, IDictionary<String, String> mappings)
        {
            string[] tmp = path.Split('.');
            if (tmp == null)
            {
                throw new ArgumentNullException("extension");
            }
            // The last dot-separated piece gets a leading dot and becomes the lookup key. For
            // example, "report.pdf" gives ".pdf", and "README", which has no dot, gives ".README".
            // Mapping keys therefore include the dot.
            tmp[tmp.Length - 1] = "." + tmp[tmp.Length - 1];
            return GetValueFromMapping(tmp[tmp.Length - 1], mappings);
        }

        public static String GetValueFromMapping(String name, IDictionary<String, String> mappings)
        {
            String fileName;
            // A missing key falls back to the generic binary type instead of throwing.
            if (!mappings.TryGetValue(name, out fileName))
            {
                return "application/octet-stream";
            }

            return fileName;
        }

        public static void SaveFile(Stream stream, byte[] data, int chunkSize, ProtocolProgressHandler ProtocolProgressEvent)
        {
            using (MemoryStream inputStream = new MemoryStream(data))
            {
                byte[] chunk = new byte[chunkSize];
                int bytesRead;
                // Percent added per chunk. For example, 300000 bytes with chunkSize 65536 make
                // about 4.58 chunks, so each chunk adds about 21.85.
                decimal chunkesCount = (decimal)inputStream.Length / chunkSize;

                decimal total = chunkesCount > 0 ? (100) / chunkesCount : 0;
                decimal tmpProgress = 0;

                while ((bytesRead = inputStream.Read(chunk, 0, chunk.Length)) > 0)
                {
                    stream.Write(chunk, 0, bytesRead);
                    tmpProgress = tmpProgress + total;
                    if (ProtocolProgressEvent != null)
                    {
                        int progress = 0;
                        // A step between 1 and 100 reports floor(step) after each chunk, which is
                        // 21 in the example above. A step over 100 reports 101. Smaller steps
                        // accumulate in tmpProgress and are reported once the sum passes 1, then
                        // reset; until then the event is skipped. For 10000000 bytes the step is
                        // about 0.655, so every second chunk reports 1.
                        if (total > 1 && total < 100)
                        {
                            progress = (int)Math.Floor(total);
                        }
                        else if (total > 100)
                        {
                            progress = 101;
                        }
                        else
                        {
                            if (tmpProgress > 1)
                            {
                                progress = (int)Math.Floor(tmpProgress);
                                tmpProgress = 0;
                            }
                            else
                            {
                                continue;
                            }
                        }
                        ProtocolProgressEvent(progress);
                    }
                }
                // The stream passed in by the caller is disposed here once the copy ends.
                stream.Dispose();
                stream = null;
            }
        }

        public static poAttachmentTableObj GetProtocolObjStream(string path, int chunkSize, string[] splitedItem, Stream stream, ProtocolProgressHandler ProtocolProgressEvent, IDictionary<String, String> mappings)
        {
            poAttachmentTableObj prAttachment = new poAttachmentTableObj();
            byte[] Buffer;
            // The whole stream is buffered in memory, with its length cast to int.
            int count = (int)stream.Length;
            decimal itnerations = (decimal)count / chunkSize;
            decimal total = itnerations > 0 ? (100) / itnerations : 0;
            decimal tmpProgress = 0;

            try
            {
                Buffer = new byte[count];

                int bytesRead;

                int j = 0;
                // Full chunks are read while another whole chunk still fits, and j advances by the
                // bytes actually read. Progress follows the same scheme as SaveFile.
                while (j + chunkSize <= count)
                {
                    bytesRead = stream.Read(Buffer, j, chunkSize);
                    j = j + bytesRead;
                    tmpProgress = tmpProgress + total;
                    if (ProtocolProgressEvent != null)
                    {
                        int progress = 0;
                        if (total > 1 && total < 100)
                        {
                            progress = (int)Math.Floor(total);
                        }
                        else if (total > 100)
                        {
                            progress = 101;
                        }
                        else
                        {
                            if (tmpProgress > 1)
                            {
                                progress = (int)Math.Floor(tmpProgress);
                                tmpProgress = 0;
                            }
                            else
                            {
                                continue;
                            }

                        }
                        ProtocolProgressEvent(progress);
                    }
                }

                // The tail shorter than chunkSize is read in a single call and reported as -100.
                // For 150000 bytes, two full reads reach 131072 and the tail is 18928 bytes.
                if (j < count)
                {
                    int rest = count - j;
                    bytesRead = stream.Read(Buffer, j, rest);
                    if (ProtocolProgressEvent != null)
                    {
                        ProtocolProgressEvent(-100);
                    }
                }
            }
            finally
            {
                // The stream is closed and disposed even if reading throws.
                stream.Close();
                stream.Dispose();
            }
            // The last element of splitedItem is used as the file name, the content id and the
            // source of the extension.
            string fileName = splitedItem[splitedItem.Length - 1];
            prAttachment.MediaType = GetMimeType(fileName, mappings);
            prAttachment.Name = fileName;
            prAttachment.ContentId = fileName;
            prAttachment.Path = path;
            prAttachment.TransferEncoding = System.Net.Mime.TransferEncoding.Base64;
            prAttachment.ByteArr = Buffer;
            return prAttachment;
        }
    }
}
