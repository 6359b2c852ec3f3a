using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;
using UnityEngine;

/// <summary>
/// The player's saved values, kept as JSON in a file under Application.persistentDataPath and
/// written at each change.
/// </summary>
public class Profile {
    private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

    private readonly string path;
    private readonly Dictionary<string, JsonNode> values;

    public Profile(string path) {
        this.path = path;
        this.values = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, JsonNode>>(File.ReadAllText(path)) : new Dictionary<string, JsonNode>();
    }

    public bool HasKey(string key) {
        return this.values.ContainsKey(key);
    }

    /// <summary>
    /// default(T) when the key is absent.
    /// </summary>
    public T GetValue<T>(string key) {
        return this.values.TryGetValue(key, out JsonNode node) ? node.Deserialize<T>(options) : default(T);
    }

    public void SetValue<T>(string key, T value) {
        this.values[key] = JsonSerializer.SerializeToNode(value, options);
        Directory.CreateDirectory(Path.GetDirectoryName(this.path));
        File.WriteAllText(this.path, JsonSerializer.Serialize(this.values));
    }
}

public static class Preference {
    private static event GenericEventHandler onProfileLoaded;

    public static Profile ActiveProfile { get; private set; }

    /// <summary>
    /// A handler added once a profile is loaded is also called at once, so a manager made later
    /// still loads its data.
    /// </summary>
    public static event GenericEventHandler OnProfileLoaded {
        add {
            onProfileLoaded += value;
            if (ActiveProfile != null) {
                value();
            }
        }
        remove { onProfileLoaded -= value; }
    }

    public static void Load() {
        ActiveProfile = new Profile(Path.Combine(Application.persistentDataPath, "profile.json"));
        if (onProfileLoaded != null) {
            onProfileLoaded();
        }
    }
}
