// The host runner: does the part of the game's script host. It creates every Script class of
// WeaponAttachments.dll (the current folder is the game folder), then reads commands from standard
// input, a line each, and runs frames in real time, about 60 a second. See README.md for the commands.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using GTA.Math;

namespace GTA
{
    internal static class Runner
    {
        private static readonly List<Script> scripts = new List<Script>();
        private static readonly int start = Environment.TickCount;

        /// <param name="args">The scripts' assembly and the world file; by default both lie beside this program.</param>
        private static void Main(string[] args)
        {
            string here = AppDomain.CurrentDomain.BaseDirectory;
            ScriptSettings world = ScriptSettings.Load(args.Length > 1 ? args[1] : Path.Combine(here, "weapons.ini"));
            var weapons = world.Sections.Keys.ToDictionary(name => name, name => new Weapon(name, world), StringComparer.OrdinalIgnoreCase);
            Ped player = Game.Player.Character;
            player.Weapons.Current = weapons.Values.First();

            foreach (Type type in Assembly.LoadFrom(args.Length > 0 ? args[0] : Path.Combine(here, "WeaponAttachments.dll")).GetTypes())
            {
                if (!type.IsSubclassOf(typeof(Script)) || type.IsAbstract) continue;
                try { scripts.Add((Script)Activator.CreateInstance(type)); }
                catch (TargetInvocationException e) { Console.WriteLine(type.Name + " failed to start: " + e.InnerException); }
            }

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                string[] words = line.Trim().Split(new[] { ' ' }, 2);
                string argument = words.Length > 1 ? words[1].Trim() : "";
                try
                {
                    switch (words[0])
                    {
                        case "hold": Game.Held.Add(Parse<Control>(argument)); break;
                        case "release": Game.Held.Remove(Parse<Control>(argument)); break;
                        case "cheat": Game.Cheat = argument; break;
                        case "input": Game.Inputs.Enqueue(argument); break;
                        case "key":
                            // The key goes down and up at once, with no frame in between, so the
                            // scripts get KeyDown and KeyUp back to back within one command.
                            scripts.ForEach(script => script.OnKeyDown(Parse<Keys>(argument)));
                            scripts.ForEach(script => script.OnKeyUp(Parse<Keys>(argument)));
                            break;
                        case "move":
                            player.IsRunning = argument == "run";
                            player.IsSprinting = argument == "sprint";
                            break;
                        case "weapon": player.Weapons.Current = weapons[argument]; break;
                        case "frames": for (int i = int.Parse(argument); i > 0; i--) RunFrame(); break;
                        case "print": Print(); break;
                        case "": break;
                        default: if (!line.StartsWith("#")) Console.WriteLine("unknown command: " + line); break;
                    }
                }
                catch (Exception e) when (e is ArgumentException || e is FormatException || e is KeyNotFoundException)
                {
                    Console.WriteLine("bad command: " + line);
                }
            }
        }

        private static T Parse<T>(string name) => (T)Enum.Parse(typeof(T), name, true);

        /// <summary>One frame: the controls and the game time of this frame, the player's move, then Tick.</summary>
        private static void RunFrame()
        {
            int frameStart = Environment.TickCount;
            Game.NextFrame(frameStart - start);
            Ped player = Game.Player.Character;
            // With Heading fixed at 0, the player only moves along +Y: 0.08 a frame when running
            // and 0.12 when sprinting.
            if (player.IsRunning || player.IsSprinting) player.Position = player.GetOffsetPosition(new Vector3(0f, player.IsSprinting ? 0.12f : 0.08f, 0f));
            foreach (Script script in scripts.ToArray())
            {
                try { script.OnTick(); }
                catch (Exception e)
                {
                    Console.WriteLine(script.GetType().Name + " aborted: " + e);
                    scripts.Remove(script);
                }
            }
            Game.Cheat = null;
            int rest = 16 - (Environment.TickCount - frameStart);
            if (rest > 0) Thread.Sleep(rest);
        }

        private static void Print()
        {
            Weapon weapon = Game.Player.Character.Weapons.Current;
            Console.WriteLine("weapon " + weapon.Name + ": ammo " + weapon.Ammo + ", tint " + weapon.Tint + ", fitted: " + string.Join(", ", weapon.Components.Fitted.DefaultIfEmpty("none")));
            Camera camera = World.RenderingCamera;
            Console.WriteLine(camera == null
                ? "camera: gameplay at " + GameplayCamera.Position + ", rotation " + GameplayCamera.Rotation
                : "camera: scripted at " + camera.Position + ", rotation " + camera.Rotation);
        }
    }
}
