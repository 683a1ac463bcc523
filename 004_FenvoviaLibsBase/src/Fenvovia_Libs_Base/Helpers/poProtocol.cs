/*
 * Routes saving, reading, listing and streaming of protocol objects to a storage backend chosen by
 * the setup object's StgTypeEnum: an FTP helper, a directory helper for shared storage, or a
 * database helper. Each call builds a fresh helper, so no backend state carries over between
 * calls. Only the app context and setup object given to the constructor are shared. During saves
 * and retrieves, the class subscribes its private relay to the FTP and directory helpers' progress
 * events. Listeners on ProtocolProgressEvent therefore get one stream of progress values whichever
 * of those backends runs. Storage types not matched by a case throw NotSupportedException.
 */
using System;
using Fenvovia.Libs.Base.Helpers;
using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.Base.Mail;
using System.Collections.Generic;
using FluentFTP;
using S22.Imap;

namespace Fenvovia.Libs.Base.Helpers
{
    public class poProtocol
    {
        /// <summary>
        /// Passed only to the database helper; the FTP and directory backends never receive it.
        /// </summary>
        IpoAppContext _appContext;

        /// <summary>
        /// Supplies the storage type that picks the backend in every method, the Path used when
        /// saving, and the FTP settings the FTP helper copies in its constructor.
        /// </summary>
        poProtocolSetupObj _protocolSetupObj;
        /// <summary>
        /// Buffer size in bytes handed to the backends by SaveProtocolObj and RetrieveProtocolObjs:
        /// 0x1000 * 8 = 4096 * 8 = 32768. As a public field it can be changed between calls, and
        /// the next helper created uses the new value.
        /// </summary>
        public int ChunkSize = (0x1000 * 8);

        public delegate void ProtocolProgress(int progress);
        /// <summary>
        /// Raised by the relay method below each time an FTP or directory helper reports progress
        /// during a save or retrieve; database operations never raise it.
        /// </summary>
        public event ProtocolProgress ProtocolProgressEvent;

        /// <summary>
        /// constructor - setup
        /// </summary>
        /// <param name="appContext"></param>
        /// <param name="protocolSetupObj"></param>
        public poProtocol(IpoAppContext appContext, poProtocolSetupObj protocolSetupObj)
        {
            _appContext = appContext;
            _protocolSetupObj = protocolSetupObj;
        }

        #region public methods

        /// <summary>
        /// save mail messages to db table mainly buy there GUID
        /// </summary>
        /// <param name="protocolObj"></param>
        public void SaveProtocolObj(List<poProtocolObj> protocolObj, bool createPath)
        {
            //add event to handle progress bar
            if (!createPath && _protocolSetupObj.StgTypeEnum == poProtocolsStgTypeEnum.Shared)
            {
                // Shared storage without path creation goes straight to the directory helper and
                // writes under the configured Path as given. The switch below handles every other
                // combination, including Shared with createPath true, which reaches the same
                // helper with createPath set.
                var directory = new poProtocolDirectory();
                directory.DirectoryProtocolProgressEvent += poProtocolDirectoryProtocolProgressEvent;
                directory.SaveProtocolObj(protocolObj, _protocolSetupObj.Path, createPath, ChunkSize);
            }
            else
            {
                // With createPath true, the FTP helper builds a dated folder tree under Path
                // before writing; every backend receives the same Path, createPath and ChunkSize
                // arguments.
                switch (_protocolSetupObj.StgTypeEnum)
                {
                    case poProtocolsStgTypeEnum.FTP:
                        {
                            var ftp = new poProtocolFtp(_protocolSetupObj);
                            ftp.FtpProtocolProgressEvent += poProtocolDirectoryProtocolProgressEvent;
                            ftp.SaveProtocolObj(protocolObj, _protocolSetupObj.Path, createPath, ChunkSize);
                        }
                        break;

                    case poProtocolsStgTypeEnum.Shared:
                        {
                            var directory = new poProtocolDirectory();
                            directory.DirectoryProtocolProgressEvent += poProtocolDirectoryProtocolProgressEvent; ;
                            directory.SaveProtocolObj(protocolObj, _protocolSetupObj.Path, createPath, ChunkSize);
                        }

                        break;
                    case poProtocolsStgTypeEnum.Database:
                        // No progress handler is attached here, so database saves report nothing
                        // through ProtocolProgressEvent.
                        var db = new poProtocolDB(_appContext);
                        db.SaveProtocolObj(protocolObj, _protocolSetupObj.Path, createPath, ChunkSize);
                        break;
                    default:
                        throw new NotSupportedException();
                }
            }

        }
        /// <summary>
        /// return msgTable by GUID
        /// </summary>
        /// <param name="protocolId"></param>
        /// <returns></returns>
        public poProtocolEmailObj RetrieveProtocolObjs(string path, string protocolId, poProtocolObjType type)
        {
            // Replaced by whatever the chosen helper returns.
            var retObj = new poProtocolEmailObj();
            switch (_protocolSetupObj.StgTypeEnum)
            {
                case poProtocolsStgTypeEnum.FTP:
                    {
                        var ftp = new poProtocolFtp(_protocolSetupObj);
                        ftp.FtpProtocolProgressEvent += poProtocolDirectoryProtocolProgressEvent;
                        // FTP and directory reads use path and ignore protocolId;
                        // poFiles.GetMediaTypes is passed through as the mappings argument used
                        // when each attachment is built.
                        retObj = ftp.RetrieveProtocolObjs(path, type, ChunkSize, poFiles.GetMediaTypes);
                    }
                    break;

                case poProtocolsStgTypeEnum.Shared:
                    {
                        var directory = new poProtocolDirectory();
                        directory.DirectoryProtocolProgressEvent += poProtocolDirectoryProtocolProgressEvent;
                        retObj = directory.RetrieveProtocolObjs(path, type, ChunkSize, poFiles.GetMediaTypes);
                    }

                    break;
                case poProtocolsStgTypeEnum.Database:
                    var dbProtocol = new poProtocolDB(_appContext);
                    // The database read is the only one that takes protocolId, alongside path and
                    // type.
                    retObj = dbProtocol.RetrieveProtocolObjs(protocolId, path, type, poFiles.GetMediaTypes);
                    break;
                default:
                    throw new NotSupportedException();
            }
            return retObj;
        }


        /// <summary>
        /// return ProtocolObjNames & file name list 
        /// </summary>
        /// <param name="path"></param>
        /// <param name="protocolId"></param>
        /// <returns></returns>
        public List<string> GetProtocolObjNames(string path, string protocolId,FtpClient ftpClient)
        {
            // Overwritten by the chosen helper's result.
            var retList = new List<string>();

            switch (_protocolSetupObj.StgTypeEnum)
            {
                case poProtocolsStgTypeEnum.FTP:
                    {
                        var ftp = new poProtocolFtp(_protocolSetupObj);
                        // The caller's ftpClient is reused when not null; otherwise the FTP helper
                        // opens and closes its own connection just for the listing.
                        retList = ftp.GetProtocolObjNames(path,ftpClient);
                    }
                    break;

                case poProtocolsStgTypeEnum.Shared:
                    {
                        var directory = new poProtocolDirectory();
                        retList = directory.GetProtocolObjNames(path);
                    }

                    break;
                case poProtocolsStgTypeEnum.Database:
                    var dbProtocol = new poProtocolDB(_appContext);
                    // Database listing is keyed by protocolId alone; path is ignored here.
                    retList = dbProtocol.GetProtocolObjNames(protocolId);
                    break;
                default:
                    throw new NotSupportedException();
            }
            return retList;
        }

        /// <summary>
        /// return ProtocolObjStream by attachment path {path,name,stream}
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public Fenvovia.Libs.Base.Mail.poAttachmentTableObj GetProtocolObjStream(string path, FtpClient ftpClient, int chunkSize)
        {
            // Unlike the other methods, the chunk size comes from the argument, not the ChunkSize
            // field, and no progress handler is attached. The FTP helper reads through ftpClient
            // directly, so that case needs an open client from the caller.
            var retMessage = new poAttachmentTableObj();
            switch (_protocolSetupObj.StgTypeEnum)
            {
                case poProtocolsStgTypeEnum.FTP:
                    {
                        var ftp = new poProtocolFtp(_protocolSetupObj);
                        retMessage = ftp.GetProtocolObjStream(path, ftpClient, chunkSize, poFiles.GetMediaTypes);
                    }
                    break;

                case poProtocolsStgTypeEnum.Shared:
                    {
                        var directory = new poProtocolDirectory();
                        retMessage = directory.GetProtocolObjStream(path, chunkSize, poFiles.GetMediaTypes);
                    }

                    break;
                case poProtocolsStgTypeEnum.Database:

                    break;
                default:
                    throw new NotSupportedException();
            }
            return retMessage;
        }

        #endregion

        #region private\internal methods
        /// <summary>
        /// Relay subscribed to the helpers' progress events. The null check avoids a
        /// NullReferenceException when nothing has subscribed to ProtocolProgressEvent.
        /// </summary>
        void poProtocolDirectoryProtocolProgressEvent(int progress)
        {
            // Raise the event by using the () operator.
            if (ProtocolProgressEvent != null)
            {
                ProtocolProgressEvent(progress);
            }
        }
        #endregion
    }
}
