/*
 * Reads scripts\WeaponAttachments.ini once, when the script host constructs this script. It stores
 * the leaning keys, controller buttons, mod toggle key and controller flag in static fields, so
 * other scripts can read them without a reference to this instance. Any entry missing from the
 * file falls back to the default passed to GetValue.
 */
using GTA;
using System.Windows.Forms;
using Control = GTA.Control;

namespace WeaponAttachments
{
    public class Configuration : Script
    {
        ScriptSettings IniSettings;
        static public bool ControllerEnable;
        static public Control Controller_PeekingLeft;
        static public Control Controller_PeekingRight;
        static public Keys Key_PeekingLeft;
        static public Keys Key_PeekingRight;
        static public Keys EnableDisableKey;
        public Configuration()
        {
            IniSettings = ScriptSettings.Load("scripts\\WeaponAttachments.ini");
            ControllerEnable = IniSettings.GetValue<bool>("Options", "ControllerEnable", false);
            // With the Keys.None default, no toggle key is bound unless the INI sets one.
            EnableDisableKey = IniSettings.GetValue<Keys>("Controls", "Enable/DisableMod", Keys.None);
            Key_PeekingRight = IniSettings.GetValue<Keys>("Controls", "LeaningRight", Keys.E);
            Controller_PeekingLeft = IniSettings.GetValue<Control>("Controller_Options", "LeaningLeft", Control.VehicleHeadlight);
            Controller_PeekingRight = IniSettings.GetValue<Control>("Controller_Options", "LeaningRight", Control.VehicleRadioWheel);
            Key_PeekingLeft = IniSettings.GetValue<Keys>("Controls", "LeaningLeft", Keys.Q);
            Key_PeekingRight = IniSettings.GetValue<Keys>("Controls", "LeaningRight", Keys.E);
        }
    }
}
