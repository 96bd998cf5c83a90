// Stand-in for the game's script host API (ScriptHookVDotNet v3: GTA, GTA.Math, GTA.Native, GTA.UI).
// The real one runs only inside the game; this holds just the members the scripts call, over a small
// world that the host runner (Runner.cs) loads from weapons.ini and drives frame by frame.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GTA.Math;

namespace GTA
{
    public abstract class Script
    {
        public event EventHandler Tick;
        public event KeyEventHandler KeyDown;
        public event KeyEventHandler KeyUp;

        internal void OnTick() => Tick?.Invoke(this, EventArgs.Empty);
        internal void OnKeyDown(Keys key) => KeyDown?.Invoke(this, new KeyEventArgs(key));
        internal void OnKeyUp(Keys key) => KeyUp?.Invoke(this, new KeyEventArgs(key));
    }

    /// <summary>
    /// An INI file: [section] lines, then key=value lines. A missing file, section or key gives the default.
    /// </summary>
    public class ScriptSettings
    {
        internal readonly Dictionary<string, Dictionary<string, string>> Sections = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);

        public static ScriptSettings Load(string filename)
        {
            var settings = new ScriptSettings();
            string path = filename.Replace('\\', Path.DirectorySeparatorChar);
            if (!File.Exists(path)) return settings;
            Dictionary<string, string> section = null;
            foreach (string raw in File.ReadAllLines(path))
            {
                string line = raw.Trim();
                int equals = line.IndexOf('=');
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    section = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    settings.Sections[line.Substring(1, line.Length - 2).Trim()] = section;
                }
                else if (section != null && equals > 0 && !line.StartsWith(";"))
                {
                    section[line.Substring(0, equals).Trim()] = line.Substring(equals + 1).Trim();
                }
            }
            return settings;
        }

        public T GetValue<T>(string section, string name, T defaultvalue)
        {
            if (!Sections.TryGetValue(section, out var values) || !values.TryGetValue(name, out string value)) return defaultvalue;
            return typeof(T).IsEnum ? (T)Enum.Parse(typeof(T), value, true) : (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
        }
    }

    public enum Control
    {
        VehicleHeadlight,
        VehicleRadioWheel,
        CharacterSwitch,
        SelectCharacterFranklin,
        FrontendUp,
        FrontendDown,
        FrontendAccept,
        FrontendCancel,
    }

    public static class Game
    {
        internal static readonly HashSet<Control> Held = new HashSet<Control>();
        /// <summary>
        /// GetUserInput ignores its default text here and returns the next queued line without
        /// showing anything, whereas the game opens the onscreen keyboard with that text already
        /// filled in.
        /// </summary>
        internal static readonly Queue<string> Inputs = new Queue<string>();
        internal static string Cheat;
        private static HashSet<Control> pressed = new HashSet<Control>();
        private static HashSet<Control> pressedBefore = new HashSet<Control>();

        public static Player Player { get; } = new Player();
        /// <summary>Milliseconds since the game started, as of this frame.</summary>
        public static int GameTime { get; private set; }
        /// <summary>
        /// Fixed at 1 here, whereas in the game it follows the game's current time scale, such as
        /// during slow motion.
        /// </summary>
        public static float TimeScale { get; } = 1f;

        public static bool IsControlPressed(Control control) => pressed.Contains(control);
        public static bool IsControlJustPressed(Control control) => pressed.Contains(control) && !pressedBefore.Contains(control);
        public static bool IsControlJustReleased(Control control) => !pressed.Contains(control) && pressedBefore.Contains(control);
        public static bool WasCheatStringJustEntered(string cheat) => string.Equals(cheat, Cheat, StringComparison.OrdinalIgnoreCase);
        /// <summary>The next text the runner was given, or "" when none.</summary>
        public static string GetUserInput(string defaultText) => Inputs.Count > 0 ? Inputs.Dequeue() : "";

        internal static void NextFrame(int gameTime)
        {
            pressedBefore = pressed;
            pressed = new HashSet<Control>(Held);
            GameTime = gameTime;
        }
    }

    public class Player
    {
        public Ped Character { get; } = new Ped();
    }

    public class Ped
    {
        /// <summary>
        /// Heading, below, has no setter in this stub and stays 0, so the ped always faces +Y; in
        /// the game the ped turns and its heading can be set.
        /// </summary>
        public Vector3 Position { get; internal set; }
        /// <summary>Degrees, counterclockwise; 0 faces +Y.</summary>
        public float Heading { get; }
        public bool IsRunning { get; internal set; }
        public bool IsSprinting { get; internal set; }
        public WeaponCollection Weapons { get; } = new WeaponCollection();
        public TaskInvoker Task { get; } = new TaskInvoker();

        /// <summary>Offset X is to the right, Y ahead, Z up.</summary>
        public Vector3 GetOffsetPosition(Vector3 offset) => Position + Vector3.Turn(offset, Heading);
    }

    public class TaskInvoker
    {
        /// <summary>
        /// Does nothing here; in the game it stops the given scripted animation on the ped.
        /// </summary>
        public void StopScriptedAnimationTask(ClipDictAndAnimNamePair animation) { }
    }

    public struct ClipDictAndAnimNamePair
    {
        public ClipDictAndAnimNamePair(string clipDict, string animName) { }
    }

    public class Prop { }

    public class WeaponCollection
    {
        public Weapon Current { get; internal set; }
    }

    public enum WeaponTint
    {
        Normal,
        Green,
        Gold,
        Pink,
        Army,
        LSPD,
        Orange,
        Platinum,
    }

    public enum WeaponComponentHash
    {
        AtArAfGrip,
        AtArAfGrip2,
    }

    public class Weapon
    {
        internal readonly string Name;

        internal Weapon(string name, ScriptSettings world)
        {
            Name = name;
            Ammo = world.GetValue(name, "Ammo", 0);
            TintCount = world.GetValue(name, "TintCount", 1);
            Components = new WeaponComponentCollection(name, world);
        }

        public int Ammo { get; set; }
        public WeaponTint Tint { get; set; }
        public int TintCount { get; }
        public WeaponComponentCollection Components { get; }
    }

    /// <summary>
    /// The weapon's parts by slot; a slot holds one variation at a time. A part the weapon lacks
    /// has LocalizedName "" and can't be fitted.
    /// </summary>
    public class WeaponComponentCollection
    {
        private static readonly string[] SlotNames = { "Barrel", "Clip", "Scope", "Muzzle", "GunRoot", "Suppressor", "FlashLight", "AtArAfGrip", "AtArAfGrip2" };
        private static readonly WeaponComponent Missing = new WeaponComponent(null, "");
        private readonly Dictionary<string, List<WeaponComponent>> slots = new Dictionary<string, List<WeaponComponent>>();

        internal WeaponComponentCollection(string weapon, ScriptSettings world)
        {
            foreach (string slot in SlotNames)
            {
                var parts = slots[slot] = new List<WeaponComponent>();
                string names = world.GetValue(weapon, slot, "");
                if (names != "") parts.AddRange(names.Split(',').Select(name => new WeaponComponent(parts, name.Trim())));
            }
        }

        private WeaponComponent Get(string slot, int index) => index >= 0 && index < slots[slot].Count ? slots[slot][index] : Missing;

        public WeaponComponent GetBarrelComponent(int index) => Get("Barrel", index);
        public WeaponComponent GetClipComponent(int index) => Get("Clip", index);
        public WeaponComponent GetScopeComponent(int index) => Get("Scope", index);
        public WeaponComponent GetSuppressorOrMuzzleBrakeComponent(int index) => Get("Muzzle", index);
        public WeaponComponent GetGunRootComponent(int index) => Get("GunRoot", index);
        public WeaponComponent GetSuppressorComponent() => Get("Suppressor", 0);
        public WeaponComponent GetFlashLightComponent() => Get("FlashLight", 0);
        public WeaponComponent this[WeaponComponentHash hash] => Get(hash.ToString(), 0);
        public int BarrelVariationsCount => slots["Barrel"].Count;
        public int ClipVariationsCount => slots["Clip"].Count;
        public int ScopeVariationsCount => slots["Scope"].Count;
        public int SuppressorAndMuzzleBrakeVariationsCount => slots["Muzzle"].Count;
        public int GunRootVariationsCount => slots["GunRoot"].Count;

        /// <summary>"Slot: name" of each fitted part; a part with no name shows its 1-based index.</summary>
        internal IEnumerable<string> Fitted => slots.SelectMany(slot => slot.Value.Where(part => part.Active)
            .Select(part => slot.Key + ": " + (part.LocalizedName == "" ? "#" + (slot.Value.IndexOf(part) + 1) : part.LocalizedName)));
    }

    public class WeaponComponent
    {
        private readonly List<WeaponComponent> slot;
        private bool active;

        internal WeaponComponent(List<WeaponComponent> slot, string localizedName)
        {
            this.slot = slot;
            LocalizedName = localizedName;
        }

        public string LocalizedName { get; }

        public bool Active
        {
            get => active;
            set
            {
                if (slot == null) return;
                if (value) slot.ForEach(part => part.active = false);
                active = value;
            }
        }
    }

    public class Camera
    {
        public Vector3 Position { get; set; }
        public Vector3 Rotation { get; set; }

        /// <summary>
        /// Here deleting only takes the camera off the screen; in the game it also destroys the
        /// camera itself.
        /// </summary>
        public void Delete()
        {
            if (World.RenderingCamera == this) World.RenderingCamera = null;
        }
    }

    public static class World
    {
        /// <summary>The scripted camera the screen shows, or null for the gameplay camera.</summary>
        public static Camera RenderingCamera { get; set; }

        /// <summary>
        /// The field of view is dropped here, whereas the game's camera is created with it.
        /// </summary>
        public static Camera CreateCamera(Vector3 position, Vector3 rotation, float fieldOfView) => new Camera { Position = position, Rotation = rotation };
    }

    /// <summary>Stays behind the player, looking the way the player faces.</summary>
    public static class GameplayCamera
    {
        public static Vector3 Position => Game.Player.Character.GetOffsetPosition(new Vector3(0f, -3f, 1f));
        public static Vector3 Rotation => new Vector3(0f, 0f, Game.Player.Character.Heading);
        public static float FieldOfView => 50f;

        public static Vector3 GetOffsetPosition(Vector3 offset) => Position + Vector3.Turn(offset, Rotation.Z);
    }
}

namespace GTA.Math
{
    public struct Vector3
    {
        public float X;
        public float Y;
        public float Z;

        public Vector3(float x, float y, float z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public static Vector3 operator +(Vector3 left, Vector3 right) => new Vector3(left.X + right.X, left.Y + right.Y, left.Z + right.Z);

        public float DistanceTo2D(Vector3 position) => (float)System.Math.Sqrt((position.X - X) * (position.X - X) + (position.Y - Y) * (position.Y - Y));

        /// <summary>Linear interpolation; the amount is not clamped, so past 1 it goes on beyond end.</summary>
        public static Vector3 Lerp(Vector3 start, Vector3 end, float amount)
        {
            return new Vector3(start.X + (end.X - start.X) * amount, start.Y + (end.Y - start.Y) * amount, start.Z + (end.Z - start.Z) * amount);
        }

        /// <summary>Turns the offset about Z by the heading in degrees.</summary>
        internal static Vector3 Turn(Vector3 offset, float heading)
        {
            double angle = heading * System.Math.PI / 180.0;
            float cos = (float)System.Math.Cos(angle), sin = (float)System.Math.Sin(angle);
            return new Vector3(offset.X * cos - offset.Y * sin, offset.X * sin + offset.Y * cos, offset.Z);
        }

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "X:{0:0.00} Y:{1:0.00} Z:{2:0.00}", X, Y, Z);
    }
}

namespace GTA.Native
{
    public enum Hash : ulong
    {
        GET_FOLLOW_PED_CAM_VIEW_MODE,
        GET_ENTITY_ANIM_CURRENT_TIME,
        IS_ENTITY_PLAYING_ANIM,
        GET_IS_TASK_ACTIVE,
    }

    /// <summary>The game's native interface is not rebuilt: every call answers the default value.</summary>
    public static class Function
    {
        public static void Call(Hash hash, params object[] arguments) { }
        public static T Call<T>(Hash hash, params object[] arguments) => default(T);
    }
}

namespace GTA.UI
{
    public static class Notification
    {
        /// <summary>
        /// Prints to the console; the game shows the message as a notification above the minimap.
        /// </summary>
        public static void Show(string message) => Console.WriteLine("[notification] " + message);
    }

    public static class Screen
    {
        private static string subtitle;

        /// <summary>Prints the subtitle when its text changes.</summary>
        public static void ShowSubtitle(string message, int duration)
        {
            if (message != subtitle) Console.WriteLine("[subtitle] " + message);
            subtitle = message;
        }
    }

    public enum HudComponent
    {
        WeaponIcon,
        WeaponWheelStats,
    }

    public static class Hud
    {
        /// <summary>
        /// Does nothing here; in the game it draws that HUD part for the current frame.
        /// </summary>
        public static void ShowComponentThisFrame(HudComponent component) { }
    }
}
