using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using SQLite;

namespace LifeStyle.Services
{
    /// <summary>
    /// The app's local database: one SQLite file in the app's local data folder, whose path the
    /// setting LIFESTYLE_DB_PATH may change. Each table holds one model type.
    /// </summary>
    public static class SqliteService
    {
        public static string DatabasePath =>
            Environment.GetEnvironmentVariable("LIFESTYLE_DB_PATH") ??
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "LifeStyle.db3");

        static SQLiteConnection Open()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(DatabasePath)));
            return new SQLiteConnection(DatabasePath);
        }

        /// <summary>
        /// The first stored row, or null when there is none or the table is missing.
        /// </summary>
        public static T GetOneObject<T>() where T : class, new()
        {
            using (var db = Open())
            {
                try
                {
                    return db.Table<T>().FirstOrDefault();
                }
                catch (SQLiteException)
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Every stored row, or null when the table is missing (the water pages then build today's
        /// reminders afresh).
        /// </summary>
        public static List<T> GetList<T>() where T : class, new()
        {
            using (var db = Open())
            {
                try
                {
                    return db.Table<T>().ToList();
                }
                catch (SQLiteException)
                {
                    return null;
                }
            }
        }

        public static void DropTable<T>() where T : class, new()
        {
            using (var db = Open())
            {
                db.DropTable<T>();
            }
        }

        public static void Insert<T>(ref T item) where T : class, new()
        {
            using (var db = Open())
            {
                db.CreateTable<T>();
                db.Insert(item);
            }
        }

        public static void InsertList<T>(ref List<T> items) where T : class, new()
        {
            using (var db = Open())
            {
                db.CreateTable<T>();
                db.InsertAll(items);
            }
        }

        public static void InsertObservable<T>(ref ObservableCollection<T> items) where T : class, new()
        {
            using (var db = Open())
            {
                db.CreateTable<T>();
                db.InsertAll(items);
            }
        }
    }
}
