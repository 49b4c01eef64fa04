// Stand-in for BepInEx's config file: it reads the plugin's .cfg file ("[Section]" headers and
// "Key = Value" lines), binds each entry to the value found there or to its default, clamps it into
// the entry's range, and writes every bound entry back with its description.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;

namespace BepInEx.Configuration
{
    public class ConfigFile
    {
        private readonly Dictionary<(string, string), string> m_read = new();
        private readonly List<ConfigEntryBase> m_entries = new();

        public ConfigFile(string configPath)
        {
            ConfigFilePath = configPath;
            if (!File.Exists(configPath)) return;
            var section = "";
            foreach (var line in File.ReadAllLines(configPath).Select(line => line.Trim()))
            {
                if (line.StartsWith('[') && line.EndsWith(']')) section = line[1..^1];
                else if (!line.StartsWith('#') && line.Contains('='))
                {
                    var parts = line.Split('=', 2);
                    m_read[(section, parts[0].Trim())] = parts[1].Trim();
                }
            }
        }

        public string ConfigFilePath { get; }

        /// <summary>
        /// Binding the same section and key again adds a second entry, and both are saved, whereas
        /// BepInEx returns the entry already bound.
        /// </summary>
        public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, ConfigDescription configDescription = null)
        {
            var entry = new ConfigEntry<T>(section, key, defaultValue, configDescription);
            // A value that cannot be converted throws here, where BepInEx logs a warning and keeps
            // the default.
            if (m_read.TryGetValue((section, key), out var text))
                entry.Value = (T)TypeDescriptor.GetConverter(typeof(T)).ConvertFromInvariantString(text)!;
            m_entries.Add(entry);
            Save();
            return entry;
        }

        /// <summary>
        /// Only bound entries are written, so lines read for keys that are never bound are lost;
        /// BepInEx keeps such orphaned entries and writes them back.
        /// </summary>
        public void Save()
        {
            var lines = new List<string>();
            foreach (var section in m_entries.GroupBy(entry => entry.Section).OrderBy(group => group.Key, StringComparer.Ordinal))
            {
                lines.Add($"[{section.Key}]");
                foreach (var entry in section)
                {
                    lines.Add("");
                    lines.AddRange((entry.Description?.Description ?? "").Split('\n').Select(line => "# " + line));
                    lines.Add($"# Default value: {ConfigEntryBase.Write(entry.DefaultValue)}");
                    if (entry.Description?.AcceptableValues is { } range) lines.Add($"# Acceptable range: {range}");
                    lines.Add($"{entry.Key} = {ConfigEntryBase.Write(entry.BoxedValue)}");
                }

                lines.Add("");
            }

            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(ConfigFilePath))!);
            File.WriteAllLines(ConfigFilePath, lines);
        }
    }

    public abstract class ConfigEntryBase
    {
        protected ConfigEntryBase(string section, string key, object defaultValue, ConfigDescription description)
        {
            Section = section;
            Key = key;
            DefaultValue = defaultValue;
            Description = description;
        }

        public string Section { get; }
        public string Key { get; }
        public object DefaultValue { get; }
        public ConfigDescription Description { get; }
        public abstract object BoxedValue { get; }

        internal static string Write(object value) => Convert.ToString(value, CultureInfo.InvariantCulture);
    }

    public class ConfigEntry<T> : ConfigEntryBase
    {
        private T m_value;

        public ConfigEntry(string section, string key, T defaultValue, ConfigDescription description)
            : base(section, key, defaultValue, description) => Value = defaultValue;

        public T Value
        {
            get => m_value;
            set => m_value = Description?.AcceptableValues is { } range ? (T)range.Clamp(value) : value;
        }

        public override object BoxedValue => Value;
    }

    public class ConfigDescription
    {
        public ConfigDescription(string description, AcceptableValueBase acceptableValues = null, params object[] tags)
        {
            Description = description;
            AcceptableValues = acceptableValues;
        }

        public string Description { get; }
        public AcceptableValueBase AcceptableValues { get; }
    }

    public abstract class AcceptableValueBase
    {
        public abstract object Clamp(object value);
    }

    public class AcceptableValueRange<T> : AcceptableValueBase where T : IComparable
    {
        public AcceptableValueRange(T minValue, T maxValue)
        {
            MinValue = minValue;
            MaxValue = maxValue;
        }

        public T MinValue { get; }
        public T MaxValue { get; }

        public override object Clamp(object value) =>
            MinValue.CompareTo(value) > 0 ? MinValue : MaxValue.CompareTo(value) < 0 ? MaxValue : value;

        public override string ToString() =>
            $"{ConfigEntryBase.Write(MinValue)} to {ConfigEntryBase.Write(MaxValue)}";
    }
}
