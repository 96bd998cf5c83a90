/*
 * Each test drives a separate runner process through Host.Run with a script of commands: it opens
 * a main-menu item, holds or taps controls for counts of frames, then checks the printed output.
 * Host.Expect checks that texts appear in order, though not next to each other. Host.LastValue
 * reads the number on the last menu line shown for a title. Every run gets a new game folder, so
 * no setting carries from one test to the next.
 */
using Xunit;

namespace WeaponAttachments.Tests
{
    /// <summary>
    /// The editors under the main menu: Hud (Menu Setting), Attaching (Attaching Prop) and Custom Camera
    /// (GamplayCamera setting). Frames run in real time, so counts of steps are given as ranges.
    /// </summary>
    public class EditorTests
    {
        [Fact]
        public void HeldKeyStepsOnceALatency()
        {
            // pos X takes Key sensivity, 70 ms: a step about every 6 frames, not every frame.
            string output = Host.Run(Host.Open(2), "hold CharacterSwitch", "frames 30", "release CharacterSwitch", "frames 2");
            Assert.InRange(Host.LastValue(output, "pos X"), 0.015f, 0.105f);
        }

        [Fact]
        public void KeySensivityStopsAtOneAndSetsThePace()
        {
            // The 360-frame hold lowers Key sensivity from 70. Cancel, down and accept then open
            // Attaching, where CharacterSwitch steps pos X at the new pace.
            string output = Host.Run(Host.Open(1), "hold SelectCharacterFranklin", "frames 360", "release SelectCharacterFranklin", "frames 2",
                Host.Tap("FrontendCancel"), Host.Tap("FrontendDown"), Host.Tap("FrontendAccept"),
                "hold CharacterSwitch", "frames 30", "release CharacterSwitch", "frames 2");
            Host.Expect(output, "> Key sensivity  <69>", "> Key sensivity  <1>", "== Attaching | Attaching Prop ==");
            // A hold that long would push the value below zero unless it stopped at 1.
            Assert.DoesNotContain("Key sensivity  <-", output);
            // At 1 ms a step every other frame.
            Assert.InRange(Host.LastValue(output, "pos X"), 0.125f, 0.155f);
        }

        [Fact]
        public void AttachingPropStepsPositionsRotationsAndRotationOrder()
        {
            string output = Host.Run(Host.Open(1), Host.Tap("FrontendDown"),
                "hold SelectCharacterFranklin", "frames 300", "release SelectCharacterFranklin", "frames 2",
                Host.Tap("FrontendCancel"), Host.Tap("FrontendDown"), Host.Tap("FrontendAccept"),
                "hold CharacterSwitch", "frames 20", "release CharacterSwitch", "frames 2",
                Host.Tap("FrontendDown", 3), "hold SelectCharacterFranklin", "frames 740", "release SelectCharacterFranklin", "frames 2",
                Host.Tap("FrontendDown", 3), Host.Tap("CharacterSwitch", 4), Host.Tap("SelectCharacterFranklin", 7), "frames 1");
            // Rotation order runs 2, 3, 4, 5 on the up taps and 4 down to 0 on the down taps. rot
            // X must reach -360 and then show 0.
            Host.Expect(output, "> Rotation sensivity  <1>", "> pos X  <0.01>", "> pos X  <0.02>",
                "> rot X  <-1>", "> rot X  <-2>", "> rot X  <-360>", "> rot X  <0>",
                "> YXZ  < 2 >", "> YZX  < 3 >", "> ZXY  < 4 >", "> ZYX  < 5 >", "> ZXY  < 4 >",
                "> XZY  < 1 >", "> XYZ  < 0 >");
            // Seven down taps from 5 would pass 0 after five, so the order must stop at 0, and
            // likewise stop at 5 going up.
            Assert.DoesNotContain("< 6 >", output);
            Assert.DoesNotContain("< -1 >", output);
        }

        [Fact]
        public void GameplayCamFollowsWithTheOffsetsAndAnimatesOnSprint()
        {
            string output = Host.Run(Host.Open(3), Host.Tap("FrontendDown", 3),
                "hold SelectCharacterFranklin", "frames 10", "release SelectCharacterFranklin",
                Host.Tap("FrontendDown", 4), "hold CharacterSwitch", "frames 10", "release CharacterSwitch", "frames 2",
                Host.Tap("FrontendDown"), Host.Tap("FrontendAccept"), "print",
                // 1.5 s into the 3 s run animation the camera has reached the run point and stays there.
                "move sprint", "frames 90", "print", "frames 160", "move stand", "frames 250",
                Host.Tap("FrontendDown"), Host.Tap("FrontendAccept"), "print");
            // While sprinting and then standing, the subtitle positions must appear in the order
            // 0, 2, 4, 3, 0. After Delete GamplayCam, the camera must report gameplay again.
            Host.Expect(output, "> pos Y  <-0.01>", "> pos Y  <-0.02>", "> rot Z  <1>", "> rot Z  <2>",
                "camera: scripted at X:0.00 Y:-0.10 Z:0.00, rotation X:0.00 Y:0.00 Z:10.00",
                "[subtitle] Position  =  0", "[subtitle] Position  =  2",
                "camera: scripted at X:0.00 Y:-2.98 Z:1.00", "[subtitle] Position  =  4",
                "[subtitle] Position  =  3", "[subtitle] Position  =  0",
                "> Delete GamplayCam", "camera: gameplay at X:0.00 Y:");
        }
    }
}
