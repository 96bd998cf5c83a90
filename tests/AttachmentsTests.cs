/*
 * Drives the Attachments menu through the host runner and checks the printed output, where Expect
 * only needs each text to come after the one before it. Each test begins with Host.Open(0): it
 * enters the cheat, waits two frames and accepts the main menu's first item, which opens
 * Attachments with Suppressor selected. The runner's print command then shows the weapon's ammo,
 * tint and fitted parts, so the game state is checked after each step.
 */
using Xunit;

namespace WeaponAttachments.Tests
{
    /// <summary>The Attachments menu, on the sample weapons: CarbineRifle in hand, Pistol with fewer parts.</summary>
    public class AttachmentsTests
    {
        [Fact]
        public void CheatOpensTheMainMenuThenAttachments()
        {
            // The two frames before the cheat must print nothing, since StartsWith needs the main
            // menu header at the very start of the output.
            string output = Host.Run("frames 2", Host.Open(0));
            Assert.StartsWith("== Weapon Component  | Attachments Variations ==\n> Attachments", output);
            Host.Expect(output, "== Attachments | Attachments Variations ==\n> Suppressor  [ ]");
        }

        [Fact]
        public void SuppressorEquipsUnequipsAndIsRefusedWhereMissing()
        {
            // Accept toggles the carbine's suppressor on and then off. After "weapon Pistol", the
            // same accept is refused. The trailing newline in "> Suppressor  [ ]\n" pins the whole
            // item text, so no check mark or other suffix may follow it.
            string output = Host.Run(Host.Open(0), Host.Tap("FrontendAccept"), "print", Host.Tap("FrontendAccept"), "print",
                "weapon Pistol", Host.Tap("FrontendAccept"), "print");
            Host.Expect(output,
                "~g~The Suppressor Equip~g~", "> Tactical Suppressor  [x]", "fitted: Suppressor: Tactical Suppressor",
                "~b~The Suppressor Un-Equip~b~", "> Tactical Suppressor  [ ]", "fitted: none",
                "~r~The Suppressor not avable ~r~", "> Suppressor  [ ]\n", "weapon Pistol: ammo 60, tint Normal, fitted: none");
        }

        [Fact]
        public void FlashlightEquipsUnequipsAndIsRefusedWhereMissing()
        {
            string output = Host.Run(Host.Open(0), Host.Tap("FrontendDown"), Host.Tap("FrontendAccept"), "print",
                Host.Tap("FrontendAccept"), "print", "weapon Pistol", Host.Tap("FrontendAccept"), "print");
            Host.Expect(output,
                "~g~The Flashlight Equip~g~", "> Tactical Flashlight  [x]", "fitted: FlashLight: Tactical Flashlight",
                "~b~The Flashlight Un-Equip~b~", "fitted: none",
                "~r~The Flashlight not avable ~r~", "> Flashlight  [ ]\n", "weapon Pistol: ammo 60, tint Normal, fitted: none");
        }

        [Fact]
        public void GripFitsWhenEitherGripHasANameAndIsRefusedWhereBothLack()
        {
            string output = Host.Run(Host.Open(0), Host.Tap("FrontendDown", 2), Host.Tap("FrontendAccept"), "print",
                Host.Tap("FrontendAccept"), "print", "weapon Pistol", Host.Tap("FrontendAccept"), "print");
            Host.Expect(output,
                "~g~The Grip Equip~g~", "> Grip  [x]", "fitted: AtArAfGrip: Grip",
                "~b~The Grip Un-Equip~b~", "fitted: none",
                "~r~The Grip not avable ~r~", "> Grip  [ ]\n", "weapon Pistol: ammo 60, tint Normal, fitted: none");
        }

        [Fact]
        public void VariationsStepWithinTheirRangeAndTakeATypedNumber()
        {
            // Three taps down from Suppressor reach Barrels. CharacterSwitch steps forward and
            // SelectCharacterFranklin steps back, and after three steps each way the test expects
            // Heavy Barrel and Un-Equip, so the value stops at the ends of its range. Typing 1
            // picks Heavy Barrel, while abc gives an error and keeps the barrel. The unnamed first
            // scope prints as "Scope: #1" through the stub's Fitted.
            string output = Host.Run(Host.Open(0), Host.Tap("FrontendDown", 3),
                Host.Tap("CharacterSwitch", 3), "frames 1", "print",
                Host.Tap("SelectCharacterFranklin", 3), "frames 1", "print",
                "input 1", Host.Tap("FrontendAccept"), "frames 1", "print",
                "input abc", Host.Tap("FrontendAccept"), "frames 1", "print",
                Host.Tap("FrontendDown", 2), Host.Tap("CharacterSwitch"), "frames 1", "print",
                Host.Tap("FrontendDown", 2), "frames 1",
                Host.Tap("FrontendUp", 3), Host.Tap("CharacterSwitch", 3), "frames 1", "weapon Pistol", "frames 2");
            Host.Expect(output,
                "> Barrels  <Heavy Barrel>", "(Available in  2  modifications)", "fitted: Barrel: Heavy Barrel\n",
                "> Barrels  <Un-Equip>", "fitted: none",
                "> Barrels  <Heavy Barrel>", "fitted: Barrel: Heavy Barrel\n",
                "~r~Error~w~: string is invalid.", "fitted: Barrel: Heavy Barrel\n",
                "> Scopes  <1>", "fitted: Barrel: Heavy Barrel, Scope: #1\n",
                "> Skins  <None>",
                "> Clips  <Box Magazine>", "(Available in  3  modifications)",
                "> Clips  <Un-Equip>", "(Available in  2  modifications)");
        }

        [Fact]
        public void TintStepsWithinTheWeaponsTintsAndTakesATypedNumber()
        {
            // From index 0 of n items, up gives n - 1 and then n - 2, which is Tint. Nine steps
            // from Normal stop at Platinum, the last WeaponTint (7), and typing 3 gives Pink,
            // whose value is 3.
            string output = Host.Run(Host.Open(0), Host.Tap("FrontendUp", 2),
                Host.Tap("SelectCharacterFranklin"), "frames 1", "print",
                Host.Tap("CharacterSwitch", 9), "frames 1", "print",
                "input 3", Host.Tap("FrontendAccept"), "frames 1", "print");
            Host.Expect(output,
                "> Tint  <Normal>", "(Available in  7  modifications)", "tint Normal,",
                "> Tint  <Platinum>", "tint Platinum,",
                "> Tint  <Pink>", "tint Pink,");
        }

        [Fact]
        public void GiveAmmoAddsThirtyRounds()
        {
            // One tap up wraps to the last item, Give Ammo; 280 after +30 means the carbine starts
            // with 250 rounds.
            string output = Host.Run(Host.Open(0), Host.Tap("FrontendUp"), Host.Tap("FrontendAccept"), "print");
            Host.Expect(output, "[notification] Ammo +30", "> Give Ammo  <280>", "ammo 280,");
        }
    }
}
