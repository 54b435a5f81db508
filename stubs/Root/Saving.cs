// Stand-in for the studio's Root framework: Root.Settings.Saving, keyed values in Easy Save files.
namespace Root.Settings
{
    public class Saving
    {
        /// <summary>The file used when none is named, relative to Application.persistentDataPath.</summary>
        private const string DefaultFile = "root.save";

        public void SaveParam<T>(string key, T value, string file = DefaultFile)
        {
            ES2.Save(value, Identifier(key, file));
        }

        /// <summary>The saved value, or defaultValue when the file or the key is missing.</summary>
        public T LoadParam<T>(string key, T defaultValue = default, string file = DefaultFile)
        {
            string identifier = Identifier(key, file);
            return ES2.Exists(identifier) ? ES2.Load<T>(identifier) : defaultValue;
        }

        public void DeleteEntry(string key, string file = DefaultFile)
        {
            ES2.Delete(Identifier(key, file));
        }

        public void DeleteFile(string file)
        {
            ES2.Delete(file);
        }

        private static string Identifier(string key, string file)
        {
            return file + "?tag=" + key;
        }
    }
}
