/*
 * Checks that Configuration reads the keys held by scripts\WeaponAttachments.ini under the current
 * directory and keeps its defaults for the keys the file lacks.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace WeaponAttachments.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void ReadsTheKeysTheIniHoldsAndDefaultsTheRest()
        {
            string game = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(Path.Combine(game, "scripts"));
            File.WriteAllText(Path.Combine(game, "scripts", "WeaponAttachments.ini"),
                "[Options]\nControllerEnable=true\n[Controls]\nLeaningLeft=A\n[Controller_Options]\nLeaningRight=CharacterSwitch\n");
            string before = Environment.CurrentDirectory;
            Environment.CurrentDirectory = game;
            try { new Configuration(); }
            finally
            {
                Environment.CurrentDirectory = before;
                Directory.Delete(game, true);
            }

            // These values are read after the folder has been deleted, because Configuration keeps
            // them in static members. The last three asserts cover keys the file lacks and check
            // their defaults.
            Assert.True(Configuration.ControllerEnable);
            Assert.Equal(Keys.A, Configuration.Key_PeekingLeft);
            Assert.Equal(GTA.Control.CharacterSwitch, Configuration.Controller_PeekingRight);
            Assert.Equal(Keys.E, Configuration.Key_PeekingRight);
            Assert.Equal(Keys.None, Configuration.EnableDisableKey);
            Assert.Equal(GTA.Control.VehicleHeadlight, Configuration.Controller_PeekingLeft);
        }
    }
}
