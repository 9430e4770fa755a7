// Stands in for Plugin.SecureStorage: values kept in a file in the app's data folder, so they last across runs.
using System.Text.Json;

namespace Plugin.SecureStorage
{
    public interface ISecureStorage
    {
        string GetValue(string key, string defaultValue = null);
        bool SetValue(string key, string value);
    }

    public static class CrossSecureStorage
    {
        public static ISecureStorage Current { get; } = new FileSecureStorage();

        private class FileSecureStorage : ISecureStorage
        {
            private static string FilePath => Path.Combine(Android.App.ActivityThread.DataDirectory, "securestorage.json");

            public string GetValue(string key, string defaultValue = null)
            {
                lock (this)
                    return Load().TryGetValue(key, out var value) ? value : defaultValue;
            }

            public bool SetValue(string key, string value)
            {
                lock (this)
                {
                    var values = Load();
                    values[key] = value;
                    Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
                    // Values go into the JSON file as given, while the plugin on Android stores
                    // them encrypted through the Android KeyStore.
                    File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
                    return true;
                }
            }

            private static Dictionary<string, string> Load() =>
                File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
        }
    }
}
