// Part of the application-server stand-in (see Server.cs): its data, one JSON file a table in the data folder
// (<table>.json, an array of rows), read at each call and written when it changes, so it survives a restart.
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using EvriVex.Helpers.Classic;

namespace AppServer
{
    public class Store
    {
        public readonly string Folder;

        /// <summary>The data folder; when it is missing it is created with the files of seed (the shipped data)</summary>
        public Store(string folder, string seed)
        {
            Folder = folder;
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
                Directory.CreateDirectory(Path.Combine(folder, "updates"));
                foreach (string file in Directory.Exists(seed) ? Directory.GetFiles(seed) : new string[0])
                {
                    File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
                }
            }
        }

        /// <summary>The rows of a table, read as T (a missing table has none)</summary>
        public List<T> Rows<T>(string table)
        {
            return Read<List<T>>(table) ?? new List<T>();
        }

        public T Read<T>(string table)
        {
            string file = FileOf(table);
            return File.Exists(file) ? JSON.FromJSON<T>(File.ReadAllText(file)) : default(T);
        }

        public void Write(string table, object value)
        {
            File.WriteAllText(FileOf(table), JSON.ToJSON(value));
        }

        private string FileOf(string table)
        {
            if (!Regex.IsMatch(table ?? "", "^[A-Za-z0-9_]+$"))
            {
                throw new AppServerException("904 Unknown table " + table);
            }
            return Path.Combine(Folder, table + ".json");
        }
    }
}
