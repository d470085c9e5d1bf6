using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace ZenveFen
{
    /// <summary>
    /// The user's settings, kept in settings.json beside the program.
    /// </summary>
    public class AppSettings
    {
        private static readonly string SettingsFile = Path.Combine(AppContext.BaseDirectory, "settings.json");

        /// <summary>
        /// The keys that can toggle direct typing, by name, with their virtual-key codes.
        /// </summary>
        public static readonly IReadOnlyDictionary<string, uint> ToggleKeys = new Dictionary<string, uint>
        {
            ["F12"] = 0x7Bu,
            ["F11"] = 0x7Au,
            ["ScrollLock"] = 0x91u,
            ["Pause"] = 0x13u,
            ["CapsLock"] = 0x14u
        };

        public bool PhotoshopOnly { get; set; } = true;
        public string PrimaryHotkey { get; set; } = "F12";
        public double SuggestionFontSize { get; set; } = 22;

        /// <summary>
        /// The virtual-key code of a toggle key's name; F12 for a name it does not know.
        /// </summary>
        public static uint GetToggleKeyCode(string name)
        {
            return ToggleKeys.TryGetValue(name, out uint key) ? key : 0x7Bu;
        }

        /// <summary>
        /// A missing or unreadable file gives the defaults.
        /// </summary>
        public static AppSettings Load()
        {
            try
            {
                if (File.Exists(SettingsFile))
                    return JsonSerializer.Deserialize<AppSettings>(File.ReadAllText(SettingsFile)) ?? new AppSettings();
            }
            catch { /* Fall back to the defaults */ }
            return new AppSettings();
        }

        public void Save()
        {
            try
            {
                File.WriteAllText(SettingsFile, JsonSerializer.Serialize(this, new JsonSerializerOptions { WriteIndented = true }));
            }
            catch { /* Silently handle write failures to avoid crashing the UI */ }
        }
    }
}
