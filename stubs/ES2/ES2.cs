// Stand-in for Easy Save 2's ES2 class: tagged values kept as one JSON object per file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;

public static class ES2
{
    private static readonly object sync = new object();

    /// <summary>
    /// Values are written as System.Text.Json output, with public fields included and NaN or
    /// Infinity written as names, rather than in Easy Save 2's own binary format.
    /// </summary>
    private static readonly JsonSerializerOptions options = new JsonSerializerOptions
    {
        IncludeFields = true,
        NumberHandling = System.Text.Json.Serialization.JsonNumberHandling.AllowNamedFloatingPointLiterals,
    };

    public static void Save<T>(T value, string identifier)
    {
        Identifier id = Identifier.Parse(identifier);
        lock (sync)
        {
            JsonObject file = ReadFile(id.Path) ?? new JsonObject();
            file[id.Tag] = JsonSerializer.SerializeToNode(value, options);
            string directory = Path.GetDirectoryName(id.Path);
            if (!string.IsNullOrEmpty(directory))
            {
                Directory.CreateDirectory(directory);
            }
            File.WriteAllText(id.Path, file.ToJsonString());
        }
    }

    public static T Load<T>(string identifier)
    {
        return Read(identifier).Deserialize<T>(options);
    }

    public static T[] LoadArray<T>(string identifier)
    {
        return Read(identifier).Deserialize<T[]>(options);
    }

    public static Dictionary<TKey, TValue> LoadDictionary<TKey, TValue>(string identifier)
    {
        return Read(identifier).Deserialize<Dictionary<TKey, TValue>>(options);
    }

    /// <summary>True when the file exists, and when a tag is given, when the file holds it.</summary>
    public static bool Exists(string identifier)
    {
        Identifier id = Identifier.Parse(identifier);
        lock (sync)
        {
            if (!id.HasTag)
            {
                return File.Exists(id.Path);
            }
            JsonObject file = ReadFile(id.Path);
            return file != null && file.ContainsKey(id.Tag);
        }
    }

    public static string[] GetTags(string identifier)
    {
        Identifier id = Identifier.Parse(identifier);
        lock (sync)
        {
            JsonObject file = ReadFile(id.Path) ?? throw new FileNotFoundException("No save file", id.Path);
            return file.Select(entry => entry.Key).ToArray();
        }
    }

    /// <summary>Deletes one tag, or the whole file when no tag is given.</summary>
    public static void Delete(string identifier)
    {
        Identifier id = Identifier.Parse(identifier);
        lock (sync)
        {
            if (!id.HasTag)
            {
                File.Delete(id.Path);
                return;
            }
            JsonObject file = ReadFile(id.Path);
            if (file != null && file.Remove(id.Tag))
            {
                File.WriteAllText(id.Path, file.ToJsonString());
            }
        }
    }

    private static JsonNode Read(string identifier)
    {
        Identifier id = Identifier.Parse(identifier);
        lock (sync)
        {
            JsonObject file = ReadFile(id.Path) ?? throw new FileNotFoundException("No save file", id.Path);
            if (!file.TryGetPropertyValue(id.Tag, out JsonNode node))
            {
                throw new KeyNotFoundException("No tag '" + id.Tag + "' in " + id.Path);
            }
            return node;
        }
    }

    private static JsonObject ReadFile(string path)
    {
        return File.Exists(path) ? JsonNode.Parse(File.ReadAllText(path)).AsObject() : null;
    }

    /// <summary>"file?tag=T&amp;encrypt=…&amp;password=…"; encryption options are accepted and ignored.</summary>
    private struct Identifier
    {
        public string Path;
        public string Tag;
        public bool HasTag;

        public static Identifier Parse(string identifier)
        {
            int question = identifier.IndexOf('?');
            string file = question < 0 ? identifier : identifier.Substring(0, question);
            Identifier id = new Identifier
            {
                Path = System.IO.Path.Combine(UnityEngine.Application.persistentDataPath, file),
                Tag = string.Empty,
            };
            if (question >= 0)
            {
                foreach (string pair in identifier.Substring(question + 1).Split('&'))
                {
                    if (pair.StartsWith("tag=", StringComparison.Ordinal))
                    {
                        id.Tag = pair.Substring(4);
                        id.HasTag = true;
                    }
                }
            }
            return id;
        }
    }
}
