// Stand-in for the BepInEx mod loader: the plugin attribute, base class and config file.
using System.Globalization;
using System.Reflection;
using IniParser;
using IniParser.Model;

namespace BepInEx
{
    public class BepInPlugin(string GUID, string Name, string Version) : Attribute
    {
        public readonly string GUID = GUID;
    }

    public abstract class BaseUnityPlugin
    {
        protected Configuration.ConfigFile Config { get; }

        protected BaseUnityPlugin() => Config = new($"BepInEx/config/{GetType().GetCustomAttribute<BepInPlugin>().GUID}.cfg");
    }
}

namespace BepInEx.Configuration
{
    /// <summary>
    /// This stub drops the description, which BepInEx keeps as Description.
    /// </summary>
    public class ConfigDescription(string description);

    public abstract class ConfigEntryBase(string key)
    {
        public readonly string Key = key;
        public abstract object BoxedValue { get; set; }
        public string GetSerializedValue() => Convert.ToString(BoxedValue, CultureInfo.InvariantCulture);
        /// <summary>
        /// Unparsable text throws in this stub, whereas BepInEx logs a warning and ignores it.
        /// </summary>
        public void SetSerializedValue(string value) => BoxedValue = Convert.ChangeType(value, BoxedValue.GetType(), CultureInfo.InvariantCulture);
    }

    public class ConfigEntry<T>(string key, T value) : ConfigEntryBase(key)
    {
        public T Value { get; set; } = value;
        public override object BoxedValue { get => Value; set => Value = (T)value; }
    }

    public class ConfigFile(string path)
    {
        private readonly IniData data = File.Exists(path) ? new FileIniDataParser().ReadFile(path) : new IniData();

        public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, ConfigDescription description)
        {
            ConfigEntry<T> entry = new(key, defaultValue);
            data.Sections.AddSection(section);
            if (data[section][key] is string value) entry.SetSerializedValue(value);
            data[section][key] = entry.GetSerializedValue();
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            new FileIniDataParser().WriteFile(path, data);
            return entry;
        }
    }
}
