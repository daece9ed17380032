// Replacement for the Sterling object database (Wintellect.Sterling), which no registry serves: the engine,
// its logger and the database instance that loads and saves records by key.
using System;
using Wintellect.Sterling.Database;
using Wintellect.Sterling.IsolatedStorage;

namespace Wintellect.Sterling
{
    public enum SterlingLogLevel
    {
        Information
    }

    public interface ISterlingDatabaseInstance
    {
        T Load<T>(object key) where T : class, new();

        void Save<T>(T instance) where T : class, new();

        void Flush();
    }

    public class SterlingEngine : IDisposable
    {
        /// <summary>
        /// Set by Activate and cleared by Dispose: only an active engine registers databases.
        /// </summary>
        public SterlingDatabase SterlingDatabase { get; private set; }

        public void Activate()
        {
            SterlingDatabase = new SterlingDatabase();
        }

        public void Dispose()
        {
            SterlingDatabase = null;
        }
    }

    public class SterlingDatabase
    {
        public T RegisterDatabase<T>(IsolatedStorageDriver driver) where T : BaseDatabaseInstance, new()
        {
            var database = new T();
            database.Register(driver);
            return database;
        }
    }

    public class SterlingDefaultLogger
    {
        public SterlingDefaultLogger(SterlingLogLevel minimumLevel)
        {
        }

        public void Detach()
        {
            // This replacement writes no log, so there is nothing to detach from.
        }
    }
}
