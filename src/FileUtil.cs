using System.IO;
using LitJson;
using UnityEngine;

/// <summary>
/// Configs: JSON files in Resources/, read with LitJson. The tables here are plain, so the encrypted
/// flag changes nothing, and with no config server onUpdate is never called. An editor tool writes one
/// into the editor's Resources (under Application.dataPath, the editor's folder while the tool runs).
/// </summary>
public static class FileUtil
{
    public static void loadConfig<T>(string name, ref T config, CallBack_Void_S onUpdate = null, bool encrypted = true)
    {
        TextAsset asset = Resources.Load<TextAsset>(name);
        if (asset == null || string.IsNullOrEmpty(asset.text.Trim())) return;
        config = JsonMapper.ToObject<T>(asset.text);
    }

    public static void writeConfigToFile<T>(string name, T config, bool encrypted = true)
    {
        string path = Path.Combine(Application.dataPath, "Resources", name + ".json");
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        // A table's fields only: a row's read-only properties (a config's Item, say) are worked out from them and would not read back.
        File.WriteAllText(path, System.Text.Json.JsonSerializer.Serialize(config, new System.Text.Json.JsonSerializerOptions { IncludeFields = true, IgnoreReadOnlyProperties = true }));
    }
}
