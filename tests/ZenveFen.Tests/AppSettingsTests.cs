using System;
using System.IO;
using Xunit;

namespace ZenveFen.Tests
{
    public class AppSettingsTests
    {
        private static readonly string SettingsFile = Path.Combine(AppContext.BaseDirectory, "settings.json");

        [Fact]
        public void Save_IsReadBackByAFreshLoad()
        {
            new AppSettings { PhotoshopOnly = false, PrimaryHotkey = "ScrollLock", SuggestionFontSize = 30 }.Save();

            var loaded = AppSettings.Load();

            Assert.Equal((false, "ScrollLock", 30.0), (loaded.PhotoshopOnly, loaded.PrimaryHotkey, loaded.SuggestionFontSize));
            Assert.Equal(0x91u, AppSettings.GetToggleKeyCode(loaded.PrimaryHotkey));
        }

        [Fact]
        public void BrokenFile_GivesTheDefaults()
        {
            File.WriteAllText(SettingsFile, "{ not json");

            var loaded = AppSettings.Load();

            Assert.Equal((true, "F12"), (loaded.PhotoshopOnly, loaded.PrimaryHotkey));
            Assert.Equal(0x7Bu, AppSettings.GetToggleKeyCode(loaded.PrimaryHotkey));
        }
    }
}
