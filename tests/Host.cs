using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using Xunit;

// The runner's frames follow real time: tests that count steps per second run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WeaponAttachments.Tests
{
    /// <summary>Runs the host runner beside the tests, with a new game folder, on the given commands.</summary>
    internal static class Host
    {
        public static string Run(params string[] commands)
        {
            string game = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(game);
            var start = new ProcessStartInfo("mono", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ScriptHost.exe"))
            {
                WorkingDirectory = game,
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
            };
            using (Process runner = Process.Start(start))
            {
                runner.StandardInput.Write(string.Join("\n", commands) + "\n");
                runner.StandardInput.Close();
                string output = runner.StandardOutput.ReadToEnd();
                runner.WaitForExit();
                Directory.Delete(game, true);
                Assert.DoesNotContain("aborted", output);
                return output;
            }
        }

        /// <summary>Presses and lets go a control, a frame each, the given number of times.</summary>
        public static string Tap(string control, int times = 1) =>
            string.Concat(Enumerable.Repeat("hold " + control + "\nframes 1\nrelease " + control + "\nframes 1\n", times)).TrimEnd('\n');

        /// <summary>Opens the main menu with the cheat, then its item at the given place.</summary>
        public static string Open(int item) => "cheat wpa\nframes 2\n" + (item > 0 ? Tap("FrontendDown", item) + "\n" : "") + Tap("FrontendAccept");

        /// <summary>The last value the menu showed for the selected item of that title.</summary>
        public static float LastValue(string output, string title)
        {
            string line = output.Split('\n').Last(text => text.StartsWith("> " + title + "  <", StringComparison.Ordinal));
            return float.Parse(line.Substring(title.Length + 5).TrimEnd('>'), CultureInfo.InvariantCulture);
        }

        /// <summary>Asserts that the output holds each text, in this order.</summary>
        public static void Expect(string output, params string[] texts)
        {
            int at = 0;
            foreach (string text in texts)
            {
                int found = output.IndexOf(text, at, StringComparison.Ordinal);
                Assert.True(found >= 0, "Expected, after place " + at + ": " + text + "\n--- output:\n" + output);
                at = found + text.Length;
            }
        }
    }
}
