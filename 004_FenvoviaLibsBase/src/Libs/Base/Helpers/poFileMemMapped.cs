/*
 * Hands out empty scratch files in the memory-cache directory, each reserved by a system-wide
 * named mutex tied to its number. GetMappedFile reuses a pooled record when one exists, otherwise
 * probes numbered files until it creates a new mutex. FreeMappedFile empties the record and puts
 * it back in a static pool for reuse, keeping its mutex and stream open.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace Fenvovia.Libs.Base.Helpers
{
    public class poFileMemMapped
    {
        public class Rec
        {
            public Stream Stream;
            public int Handle;
            public Mutex FileMutex;

            /// <summary>
            /// Rewinds to the start and does a single Read of Length bytes into a new array.
            /// </summary>
            public byte[] ToArray()
            {
                byte[] ret = new byte[this.Stream.Length];
                this.Stream.Position = 0L;
                this.Stream.Read(ret, 0, ret.Length);
                return ret;
            }
        }

        private static List<Rec> _healthFiles = new List<Rec>();
        private static object _healthFilesLock = new object();

        private poFileMemMapped()
        {
        }

        private static Stream createStream(string filePath)
        {
            return new FileStream(filePath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None, 65536, FileOptions.RandomAccess);
        }

        public static Rec GetMappedFile()
        {
            int handle = 0;
            int failures = 0;
            Rec ret = null;
            lock (_healthFilesLock)
            {
                // The lock covers only the pool; the probing loop below runs outside it.
                if (_healthFiles.Count > 0)
                {
                    ret = _healthFiles[0];
                    _healthFiles.Remove(ret);
                }
            }
            while (ret == null)
            {
                try
                {
                    // Probing restarts at 1 on every call; if mutexes 1 and 2 already exist,
                    // handle 3 and file f0000000003.mem are used.
                    handle++;
                    string file = Path.Combine(poSys.GetDirectoryAndCreate(poSysDirectoryType.MemoryCache), "f" + handle.ToString().PadLeft(10, '0') + ".mem");
                    string mutex = "MPFMUN#" + handle.ToString().PadLeft(10, '0') + ".mem";
                    Mutex m = new Mutex(false, mutex, out bool createdNew);
                    // An existing mutex means that number is held elsewhere, so it is skipped
                    // without counting as a failure.
                    if (!createdNew)
                    {
                        m.Dispose();
                        continue; // Mutex already exists!
                    }
                    Stream s;
                    try
                    {
                        s = createStream(file);
                    }
                    catch
                    {
                        // Releases the name when the file cannot be opened.
                        m.Dispose();
                        throw;
                    }
                    ret = new Rec() { FileMutex = m, Handle = handle, Stream = s };
                }
                catch
                {
                    // Each exception advances to the next handle; the 100th is rethrown.
                    if (++failures >= 100)
                    {
                        throw; // the folder or its files cannot be used at all
                    }
                }
            }
            // Both pooled and new records are returned empty.
            ret.Stream.SetLength(0);
            return ret;
        }

        public static void FreeMappedFile(Rec rec)
        {
            rec.Stream.SetLength(0);
            lock (_healthFilesLock)
            {
                _healthFiles.Add(rec);
            }
        }
    }
}
