/*
 * Checks that Settings survives a save and load through ultrardp.dat, that Load refuses a file
 * holding another serialized type, and that EnumHelper gives enum texts in the current UI
 * language. TestBase runs each test in its own empty folder, so the file written here is the only
 * one Load can find.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Xunit;

namespace UltraRDP.Tests
{
    public class SettingsTests : TestBase
    {
        [Fact]
        public void SavedSettingsLoadBack()
        {
            Settings saved = new Settings();
            saved.Language = LanguageEnum.ruRU;
            saved.MainWindowState = FormWindowState.Maximized;
            saved.MinimizeToSystemTray = true;
            saved.TryToConnect = 3;
            // Save writes ultrardp.dat in the test's own folder; a second, fresh Settings then
            // reads it back, so every value set above must survive.
            saved.Save();

            Settings loaded = new Settings();
            loaded.Load();
            Assert.Equal(LanguageEnum.ruRU, loaded.Language);
            Assert.Equal(FormWindowState.Maximized, loaded.MainWindowState);
            Assert.True(loaded.MinimizeToSystemTray);
            Assert.Equal(3, loaded.TryToConnect);
        }

        [Fact]
        public void SettingsFileOfAnotherTypeIsRefused()
        {
            // The file holds a valid binary-serialized Version rather than a Settings object, and
            // Load must reject it with SerializationException.
            using (FileStream fs = new FileStream("ultrardp.dat", FileMode.Create))
                new BinaryFormatter().Serialize(fs, new Version(1, 2));

            Assert.Throws<SerializationException>(() => new Settings().Load());
        }

        [Fact]
        public void EnumHelperGivesTextsInTheCurrentLanguage()
        {
            // The texts follow the UI culture; TestBase sets en-US again once the test ends.
            SetCulture("ru-RU");
            Assert.Equal("Русский", EnumHelper.GetDescription(LanguageEnum.ruRU));
            // A description key that no resource has is its own text.
            Assert.Equal("640x480", EnumHelper.GetDescription(DesktopSizeEnum.S640x480));

            List<KeyValuePair<Enum, string>> items = EnumHelper.ToList(typeof(RedirectSound));
            // The entries are expected in the order Local, Remote, None, so items[2] below is
            // None.
            Assert.Equal(new Enum[] { RedirectSound.Local, RedirectSound.Remote, RedirectSound.None }, items.Select(item => item.Key));
            Assert.Equal("Не воспроизводить", items[2].Value);
        }
    }
}
