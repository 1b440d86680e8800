// Stand-in for MonkeyCache and MonkeyCache.LiteDB (not served here): only the members Fonty calls.
// Entries are kept for real in a LiteDB database file in the base path's ApplicationId folder,
// each with its key, its data as JSON and its expiry time.
using System;
using System.IO;
using LiteDB;
using Newtonsoft.Json;

namespace MonkeyCache
{
    public static class BarrelUtils
    {
        internal static string BaseCachePath { get; private set; }

        public static void SetBaseCachePath(string path)
        {
            BaseCachePath = path;
        }
    }
}

namespace MonkeyCache.LiteDB
{
    public class Barrel
    {
        public static string ApplicationId { get; set; }

        public static Barrel Current { get; } = new Barrel();

        public T Get<T>(string key)
        {
            using (var db = Open())
            {
                var entry = db.GetCollection<Entry>().FindById(key);
                if (entry == null || entry.ExpirationDate.ToUniversalTime() < DateTime.UtcNow)
                    return default(T);
                return JsonConvert.DeserializeObject<T>(entry.Contents);
            }
        }

        public void Add<T>(string key, T data, TimeSpan expireIn)
        {
            using (var db = Open())
            {
                db.GetCollection<Entry>().Upsert(new Entry
                {
                    Id = key,
                    Contents = JsonConvert.SerializeObject(data),
                    ExpirationDate = DateTime.UtcNow.Add(expireIn)
                });
            }
        }

        // Opened for each call, so every read sees what the file holds now.
        static LiteDatabase Open()
        {
            var folder = Path.Combine(BarrelUtils.BaseCachePath, ApplicationId);
            Directory.CreateDirectory(folder);
            return new LiteDatabase(Path.Combine(folder, "Barrel.db"));
        }

        class Entry
        {
            public string Id { get; set; }
            public string Contents { get; set; }
            public DateTime ExpirationDate { get; set; }
        }
    }
}
