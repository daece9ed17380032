// Replacement for Sterling's isolated storage driver (Wintellect.Sterling.IsolatedStorage): each record is a
// file in the app's isolated storage, under the database's name and its table's type, so it outlives the
// engine and the process as the phone's storage does.
using System;
using System.IO;
using System.IO.IsolatedStorage;

namespace Wintellect.Sterling.IsolatedStorage
{
    public class IsolatedStorageDriver
    {
        internal void Save(string database, Type table, string key, string record)
        {
            using (var store = IsolatedStorageFile.GetUserStoreForApplication())
            {
                store.CreateDirectory(database + "/" + table.FullName);
                using (var writer = new StreamWriter(store.CreateFile(PathOf(database, table, key))))
                {
                    writer.Write(record);
                }
            }
        }

        internal string Load(string database, Type table, string key)
        {
            using (var store = IsolatedStorageFile.GetUserStoreForApplication())
            {
                var path = PathOf(database, table, key);
                if (!store.FileExists(path))
                    return null;
                using (var reader = new StreamReader(store.OpenFile(path, FileMode.Open)))
                {
                    return reader.ReadToEnd();
                }
            }
        }

        private static string PathOf(string database, Type table, string key)
        {
            return database + "/" + table.FullName + "/" + key;
        }
    }
}
