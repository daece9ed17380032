// Replacement for Sterling's Wintellect.Sterling.Database: a database instance with its tables, each keyed by
// a selector, whose records are kept as JSON by the driver.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json;
using Wintellect.Sterling.IsolatedStorage;

namespace Wintellect.Sterling.Database
{
    public interface ITableDefinition
    {
        Type TableType { get; }

        string FetchKey(object instance);
    }

    public abstract class BaseDatabaseInstance : ISterlingDatabaseInstance
    {
        private IsolatedStorageDriver _driver;
        private List<ITableDefinition> _tables;

        public abstract string Name { get; }

        protected abstract List<ITableDefinition> RegisterTables();

        internal void Register(IsolatedStorageDriver driver)
        {
            _driver = driver;
            _tables = RegisterTables();
        }

        protected ITableDefinition CreateTableDefinition<T, TKey>(Func<T, TKey> keyFunction) where T : class, new()
        {
            return new TableDefinition<T, TKey>(keyFunction);
        }

        /// <summary>
        /// The record saved under the key, or null for a key never saved.
        /// </summary>
        public T Load<T>(object key) where T : class, new()
        {
            var record = _driver.Load(Name, typeof(T), Convert.ToString(key, CultureInfo.InvariantCulture));
            return record == null ? null : JsonSerializer.Deserialize<T>(record);
        }

        /// <summary>
        /// Stores the record under the key that its table's selector gives, replacing one with the same key.
        /// </summary>
        public void Save<T>(T instance) where T : class, new()
        {
            var table = _tables.Single(t => t.TableType == typeof(T));
            _driver.Save(Name, typeof(T), table.FetchKey(instance), JsonSerializer.Serialize(instance));
        }

        public void Flush()
        {
            // Save writes each record through to the storage, so nothing is left to flush.
        }

        private class TableDefinition<T, TKey> : ITableDefinition
        {
            private readonly Func<T, TKey> _keyFunction;

            public TableDefinition(Func<T, TKey> keyFunction)
            {
                _keyFunction = keyFunction;
            }

            public Type TableType
            {
                get { return typeof(T); }
            }

            public string FetchKey(object instance)
            {
                return Convert.ToString(_keyFunction((T)instance), CultureInfo.InvariantCulture);
            }
        }
    }
}
