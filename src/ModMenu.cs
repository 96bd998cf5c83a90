/*
 * Builds a LemonUI menu tree that edits the player's current weapon components and tint, drives a
 * scripted camera that follows the gameplay camera, and holds sets of numeric offset values, all
 * updated every game tick. The constructor creates the menus, wires the item handlers, adds menus
 * to one ObjectPool and hooks OnTick; typing the cheat string opens the root menu. Each tick,
 * OnTick first runs SmoothTransitionTimer for whichever editor menu is open, which sets the shared
 * bwaiter gate. The per-menu editors then read the held CharacterSwitch and
 * SelectCharacterFranklin controls to step the selected value up or down. Finally pool.Process
 * draws the menus. The weapon editor pushes its static indices straight onto the current weapon's
 * components, while the camera editor feeds its offsets into a five-state machine that moves the
 * camera between a standing and a sprinting position.
 */
using GTA;
using GTA.Math;
using GTA.Native;
using GTA.UI;
using LemonUI;
using LemonUI.Elements;
using LemonUI.Menus;
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
namespace WeaponAttachments
{
    /// <summary>
    /// All menu state lives in fields because the item handlers, created as lambdas in the
    /// constructor, and the per-tick editors read and write the same values across frames.
    /// </summary>
    public class ModMenu : Script
    {
        // Pool for Wear-on Attachments
        private readonly LemonUI.ObjectPool pool;
        // Menu stuff
        private readonly LemonUI.Menus.NativeMenu menu;

        // Submenus Wear-on Attachments
        private LemonUI.Menus.NativeMenu submenupart6;
        // Items for Utilities menu
        // Wear-on Attachments
        // Variations
        private NativeItem keysens;
        /// <summary>
        /// Edits rotkeysensitivity, the wait passed to SmoothTransitionTimer for the prop rotation
        /// items and the Hud submenus; OnTick refreshes its AltTitle from the field only while it
        /// is selected.
        /// </summary>
        private NativeItem rotkeysens;
        /// <summary>
        /// Submenu of weapon component items; while it is visible, OnTick_Wearon_Attachments
        /// rewrites these items' AltTitle and Description every tick.
        /// </summary>
        private NativeMenu Attachments;


        // Attachments Option (Wear-on Attachments)
        private NativeItem BarrelVariations;
        /// <summary>
        /// All three checkboxes start unchecked, because static initializers run in textual order
        /// and the bool fields they read are declared further down, so they still hold false here.
        /// Their Activated handlers in START_Wearon_Attachments toggle the matching Equip flag and
        /// set Checked from it.
        /// </summary>
        private static readonly LemonUI.Menus.NativeCheckboxItem FlashLight = new LemonUI.Menus.NativeCheckboxItem("Flashlight", "Fast Equip Flashlight", EquipFlash);
        private static readonly LemonUI.Menus.NativeCheckboxItem Suppressor = new LemonUI.Menus.NativeCheckboxItem("Suppressor", "Fast Equip Suppressor", EquipSupp);
        private static readonly LemonUI.Menus.NativeCheckboxItem Grip = new LemonUI.Menus.NativeCheckboxItem("Grip", "Fast Equip Grip", EquipSupp);

        private NativeItem ClipVariations;
        private NativeItem ScopeVariations;
        private NativeItem SuppressorAndMuzzleBrakeVariations;
        private NativeItem GunRootVariations;
        private NativeItem GunTint;
        private NativeItem GunAmmo;

        /// <summary>
        /// Variation indices shared by the menu handlers and OnTick_Wearon_Attachments. -1 stands
        /// for no variation chosen and is shown as Un-Equip, or as None for GunRoot; 0 up to the
        /// weapon's count minus one picks a variation.
        /// </summary>
        public static int Barrel = -1;
        public static int Clip = -1;
        public static int Scope = -1;
        public static int Muzzle = -1;
        public static int GunRoot = -1;
        /// <summary>
        /// Tint index, 0 by default; the arrow steps keep it between 0 and TintCount - 1, but typed
        /// input is applied as entered.
        /// </summary>
        public static int Tint;
        /// <summary>
        /// Toggled by the checkbox handlers; a toggle to true is rolled back when the weapon
        /// reports no localized name for that component.
        /// </summary>
        public static bool EquipSupp = false;
        public static bool EquipFlash = false;
        public static bool EquipGrip = false;

        //Chose Tyoe Camera
        private LemonUI.Menus.NativeMenu submenupart7;

        // Create free camera
        private NativeItem creatfcam;

        // Free camera off on setting
        private LemonUI.Menus.NativeMenu submenupart8;
        private NativeItem creatcam;
        private NativeItem deletcam;


        private LemonUI.Menus.NativeMenu submenupart9;
        private NativeItem attachcam;
        private NativeItem detachcam;
        private NativeItem bonecam;
        private NativeItem mposx;
        private NativeItem mposy;
        private NativeItem mposz;
        private NativeItem mrotx;
        private NativeItem mroty;
        private NativeItem mrotz;
        private LemonUI.Menus.NativeMenu submenupart10;
        private NativeItem creatgcam;
        private NativeItem deletegcam;
        private NativeItem gmposx;
        private NativeItem gmposy;
        private NativeItem gmposz;
        private NativeItem gmrotx;
        private NativeItem gmroty;
        private NativeItem gmrotz;
        /// <summary>
        /// Offsets edited in the GamplayCamera setting menu. Positions step by 0.01 and are taken
        /// relative to the gameplay camera, or to the player in the resting states. Rotations step
        /// by 1 and are added to the gameplay camera rotation.
        /// </summary>
        private float gcposx = 0f;
        private float gcposy = 0f;
        private float gcposz = 0f;
        private float gcrotx = 0f;
        private float gcroty = 0f;
        private float gcrotz = 0f;
        /// <summary>
        /// The scripted camera made by creatgcam; it is null when none exists, which CameraMenu
        /// checks before touching it.
        /// </summary>
        private GTA.Camera cam;
        /// <summary>
        /// Set by creatgcam and cleared by deletegcam; CameraMenu drives cam only while this is
        /// true.
        /// </summary>
        private bool GamplayCamOffset = false;
        /// <summary>
        /// Environment.TickCount at the start of the current animation state; both the lerp factor
        /// and the end test measure from it.
        /// </summary>
        private int lerpTime = 0;
        /// <summary>
        /// State of the camera state machine in CameraMenu: 0 standing, 1 capture, 2 stop-to-run
        /// animation, 3 run-to-stop animation, 4 sprint follow.
        /// </summary>
        private int intcam = 0;
        /// <summary>
        /// Tells state 1 which endpoint to capture: 1 for run, 2 for stop, and 0 once state 1 has
        /// consumed it.
        /// </summary>
        private int pendingCapture = 0;
        /// <summary>
        /// World positions recorded from the gameplay camera with the gc offsets; the animation
        /// states lerp between them.
        /// </summary>
        private Vector3 stop;
        private Vector3 run;
        /// <summary>
        /// Keeps SmoothTransitionTimer from restarting bwaiter while a press is still being timed;
        /// it is cleared together with bwaiter.
        /// </summary>
        private bool buttonpresswait = false;
        /// <summary>
        /// Shared step gate for every held-control editor: values step only in frames where
        /// bwaiter.Enabled is false.
        /// </summary>
        private Timer bwaiter;


        //Option menu
        private readonly LemonUI.Menus.NativeMenu submenu;

        // Submenus Hud
        private readonly LemonUI.Menus.NativeMenu submenupart;
        /// <summary>
        /// submenupart, this field and submenupart3 are read in OnTick only through Visible, which
        /// runs SmoothTransitionTimer with rotkeysensitivity.
        /// </summary>
        private readonly LemonUI.Menus.NativeMenu submenupart2;
        private readonly LemonUI.Menus.NativeMenu submenupart3;
        private readonly LemonUI.Menus.NativeMenu submenupart4;
        private readonly LemonUI.Menus.NativeMenu submenupart5;
        // Items for Option menu

        //  Attaching Prop
        private NativeItem createprop; 
        private NativeItem deleteprop; 
        private NativeItem attachprop; 
        private NativeItem detacheprop; 
        private NativeDynamicItem<int> boneattachment; 
        private NativeItem posx; 
        private NativeItem posy; 
        private NativeItem posz; 
        private NativeItem rotx; 
        private NativeItem roty; 
        private NativeItem rotz; 
        private NativeItem lposx; 
        private NativeItem lposy; 
        private NativeItem lposz; 
        private NativeItem lrotx; 
        private NativeItem lroty; 
        private NativeItem lrotz; 
        /// <summary>
        /// Dynamic item whose Title AttachOption overwrites with the name of the order held in
        /// rrotorder.
        /// </summary>
        private NativeDynamicItem<int> rotorder;
        private Prop prop = null;
        private int boneindex;
        /// <summary>
        /// Prop offsets edited in the Attaching Prop menu: positions step by 0.01, and rotations
        /// step by 1 and fall back to 0 once past plus or minus 360.
        /// </summary>
        private float pposx = 0f;
        private float pposy = 0f;
        private float pposz = 0f;
        private float rrotx = 0f;
        private float rroty = 0f;
        private float rrotz = 0f;
        /// <summary>
        /// Second set, edited by the l-prefixed items, with the same steps and the same wrap as the
        /// set above.
        /// </summary>
        private float llpposx = 0f;
        private float llpposy = 0f;
        private float llpposz = 0f;
        private float llrrotx = 0f;
        private float llrroty = 0f;
        private float llrrotz = 0f;
        /// <summary>
        /// Rotation order index from 0 to 5. AttachOption maps 0 to XYZ, 1 to XZY, 2 to YXZ, 3 to
        /// YZX, 4 to ZXY and 5 to ZYX, so the default 2 shows as YXZ.
        /// </summary>
        private int rrotorder = 2;
        //  Attaching Prop BoneAttachment
        private Vector3 BonePosConst;
        private Vector3 BoneRotConst;
        // Key Sens 
        private int keysensitivity = 70;
        /// <summary>
        /// Wait values passed to SmoothTransitionTimer together with keysensitivity above; a larger
        /// value keeps the gate closed longer between steps. The Menu Setting items keep both
        /// between 1 and 250.
        /// </summary>
        private int rotkeysensitivity = 50;
        //---------------------
        public ModMenu()
        {
            //Wear-on Attachments
            pool = new LemonUI.ObjectPool();
            // bwaiter must exist before the first tick, because every editor and
            // SmoothTransitionTimer read bwaiter.Enabled.
            bwaiter = new Timer();
            // Menu (Wear-on Attachments)
            menu = new LemonUI.Menus.NativeMenu("Weapon Component ", "Attachments Variations");
            submenupart6 = new LemonUI.Menus.NativeMenu("Hud", "Menu Setting");
            // Items for Utilities menu
            // Wear-on Attachments
            // Variations
            keysens = new NativeItem("Key sensivity", "Less value more quickly", "");
            rotkeysens = new NativeItem("Rotation sensivity", "Less value more quickly", "");
            // Attachments is created here but filled and pooled in START_Wearon_Attachments; its
            // banner is set near the end of the constructor.
            Attachments = new LemonUI.Menus.NativeMenu("Attachments", "Attachments Variations");
            // Attachments Option (Wear-on Attachments)
            BarrelVariations = new NativeItem("Barrels", " ", Barrel.ToString());
            // These initial AltTitle values show the static indices as plain numbers;
            // OnTick_Wearon_Attachments replaces them with names once Attachments is open.
            ClipVariations = new NativeItem("Clips", " ", Clip.ToString());
            ScopeVariations = new NativeItem("Scopes", " ", Scope.ToString());
            SuppressorAndMuzzleBrakeVariations = new NativeItem("Muzzle", "", Muzzle.ToString());
            GunRootVariations = new NativeItem("Skins", " ", GunRoot.ToString());
            // Gun Tint
            GunTint = new NativeItem("Tint", " ", Tint.ToString());
            // Gun Ammo
            GunAmmo = new NativeItem("Give Ammo", "Plus +30 amount ", Game.Player.Character.Weapons?.Current.Ammo.ToString());
            // Create Camera
            submenupart7 = new LemonUI.Menus.NativeMenu("", "Custom Camera");
            // Free camera off on setting
            creatfcam = new NativeItem("Create FreeCam", "Create Custom camera", "");
            // Camera off on setting
            submenupart8 = new LemonUI.Menus.NativeMenu("Custom Camera", "AttachCamera setting");
            creatcam = new NativeItem("Create AttachCamera", "Create camera and attach to player", "");
            deletcam = new NativeItem("Delete Camera", "Deleta" , "");
            submenupart9 = new LemonUI.Menus.NativeMenu("Attach Camera", "Attach setting");
            attachcam = new NativeItem("Attach", "Attach to player", "");
            detachcam = new NativeItem("Detach", "Detach" , "");
            bonecam = new NativeItem("Bone", "Chouse ped Bone index", "");
            mposx = new NativeItem("pos X", "" , "" );
            mposy = new NativeItem("pos Y", "" , "" );
            mposz = new NativeItem("pos Z", "" , "" );
            mrotx = new NativeItem("rot X", "" , "" );
            mroty = new NativeItem("rot Y", "" , "" );
            mrotz = new NativeItem("rot Z", "" , "" );
            submenupart10 = new LemonUI.Menus.NativeMenu("Custom Camera", "GamplayCamera setting");
            creatgcam = new NativeItem("Create GamplayCam", "" , "");
            deletegcam = new NativeItem("Delete GamplayCam" , "" , "");
            gmposx = new NativeItem("pos X", "" , "" );
            gmposy = new NativeItem("pos Y", "" , "" );
            gmposz = new NativeItem("pos Z", "" , "" );
            gmrotx = new NativeItem("rot X", "" , "" );
            gmroty = new NativeItem("rot Y", "" , "" );
            gmrotz = new NativeItem("rot Z", "" , "" );
            // Option Menu
            submenu = new LemonUI.Menus.NativeMenu("Hud", "Hud Setting");
            submenupart = new LemonUI.Menus.NativeMenu("Hud", "Health Bar");
            submenupart2 = new LemonUI.Menus.NativeMenu("Hud", "Armor Bar");
            submenupart3 = new LemonUI.Menus.NativeMenu("Hud", "Inventoty menu");
            submenupart4 = new LemonUI.Menus.NativeMenu("Attaching", "Attaching");
            submenupart5 = new LemonUI.Menus.NativeMenu("Attaching", "Attaching Prop");
            //Attaching Prop
            createprop = new NativeItem("Peeeking Left", "Create prop around Player");
            deleteprop = new NativeItem("Peeeking Right", "");
            attachprop = new NativeItem("Forced Aim", "");
            detacheprop = new NativeItem("Detach prop", "");
            boneattachment = new NativeDynamicItem<int>("1Bone", 0);
            posx = new NativeItem("pos X", "" , "" );
            posy = new NativeItem("pos Y", "" , "" );
            posz = new NativeItem("pos Z", "" , "" );
            rotx = new NativeItem("rot X", "" , "" );
            roty = new NativeItem("rot Y", "" , "" );
            rotz = new NativeItem("rot Z", "" , "" );
            lposx = new NativeItem("lpos X", "l", "" );
            lposy = new NativeItem("lpos Y", "l", "" );
            lposz = new NativeItem("lpos Z", "l", "" );
            lrotx = new NativeItem("lrot X", "l", "" );
            lroty = new NativeItem("lrot Y", "l", "" );
            lrotz = new NativeItem("lrot Z", "l", "" );
            // Starts at 0, but as soon as the item is selected AttachOption resets its
            // SelectedItem and Title from rrotorder.
            rotorder = new NativeDynamicItem<int>("XYZ", 0);
            //------------------
            START_Wearon_Attachments();
            // Editors run by OnTick: Menu Setting, Attaching Prop, GamplayCamera setting.
            menu.Add(submenupart6);
            // The keysens and rotkeysens items have no Activated handlers; OnTick edits their
            // values directly while they are selected.
            submenupart6.Add(keysens);
            submenupart6.Add(rotkeysens);
            pool.Add(submenupart6);
            menu.Add(submenupart5);
            // The Attaching Prop items also have no handlers; AttachOption steps the selected
            // value by held controls while this menu is visible.
            submenupart5.Add(posx);
            submenupart5.Add(posy);
            submenupart5.Add(posz);
            submenupart5.Add(rotx);
            submenupart5.Add(roty);
            submenupart5.Add(rotz);
            submenupart5.Add(rotorder);
            submenupart5.Add(lposx);
            submenupart5.Add(lposy);
            submenupart5.Add(lposz);
            submenupart5.Add(lrotx);
            submenupart5.Add(lroty);
            submenupart5.Add(lrotz);
            pool.Add(submenupart5);
            // In GamplayCamera setting, creatgcam and deletegcam act on Activated, while
            // CameraMenu steps the six offset items.
            menu.Add(submenupart10);
            submenupart10.Add(creatgcam);
            creatgcam.Activated += (sender, item) =>
            {
                // A scripted camera where the gameplay camera is; CameraMenu moves it from now on.
                cam = World.CreateCamera(GameplayCamera.Position, GameplayCamera.Rotation, GameplayCamera.FieldOfView);
                // Making cam the rendering camera switches the view to it; the pose it was created
                // with is replaced by CameraMenu on the next tick.
                World.RenderingCamera = cam;
                GamplayCamOffset = true;
            };
            submenupart10.Add(deletegcam);
            deletegcam.Activated += (sender, item) =>
            {
                // The flag is cleared first so CameraMenu stops using cam, then rendering returns
                // to the gameplay camera before the camera is deleted. cam?.Delete copes with a
                // delete when no camera was created, and nulling cam makes CameraMenu's null check
                // fail from then on.
                GamplayCamOffset = false;
                World.RenderingCamera = null;
                cam?.Delete();
                cam = null;
            };
            submenupart10.Add(gmposx);
            submenupart10.Add(gmposy);
            submenupart10.Add(gmposz);
            submenupart10.Add(gmrotx);
            submenupart10.Add(gmroty);
            submenupart10.Add(gmrotz);
            pool.Add(submenupart10);
            // The main menu is pooled here. Attachments is pooled inside
            // START_Wearon_Attachments, the editors above as they are built.
            pool.Add(menu);
            // Both banners are textures from a game texture dictionary, drawn at 512 by 128.
            menu.Banner = new ScaledTexture(PointF.Empty, new SizeF(512f, 128f), "foreclosures_signage", "emblem_bg_0_4");
            Attachments.Banner = new ScaledTexture(PointF.Empty, new SizeF(512f, 128f), "foreclosures_signage", "emblem_bg_1_0");

            // Tick is hooked last, so OnTick never runs while a menu or item field is still null.
            Tick += OnTick;
        }
        /// <summary>
        /// Runs each tick from OnTick. While GamplayCamera setting is open, it steps the selected
        /// offset with the two held controls, by 0.01 for positions and 1 for rotations. Then,
        /// while a gameplay camera exists, it turns cam to GameplayCamera.Rotation plus the
        /// rotation offsets, places it by the position offset, and lets the state machine override
        /// that position.
        /// </summary>
        private void CameraMenu()
        {
            if (submenupart10.Visible)
            {
                if (submenupart10.SelectedItem == gmposx)
                {
                    // AltTitle is set before the step, so the label shows the value from before
                    // this frame's change.
                    gmposx.AltTitle = gcposx.ToString();
                    if (Game.IsControlPressed(GTA.Control.CharacterSwitch)&& !bwaiter.Enabled)
                    {
                        gcposx += 0.01f;
                    }
                    if (Game.IsControlPressed(GTA.Control.SelectCharacterFranklin) && !bwaiter.Enabled)
                    {
                        gcposx -= 0.01f;
                    }
                }
                if (submenupart10.SelectedItem == gmposy)
                {
                    gmposy.AltTitle = gcposy.ToString();
                    if (Game.IsControlPressed(GTA.Control.CharacterSwitch) && !bwaiter.Enabled)
                    {
                        gcposy += 0.01f;
                    }
                    if (Game.IsControlPressed(GTA.Control.SelectCharacterFranklin) && !bwaiter.Enabled)
                    {
                        gcposy -= 0.01f;
                    }
                }
                if (submenupart10.SelectedItem == gmposz)
                {
                    gmposz.AltTitle = gcposz.ToString();
                    if (Game.IsControlPressed(GTA.Control.CharacterSwitch) && !bwaiter.Enabled)
                    {
                        gcposz += 0.01f;
                    }
                    if (Game.IsControlPressed(GTA.Control.SelectCharacterFranklin) && !bwaiter.Enabled)
                    {
                        gcposz -= 0.01f;
                    }
                }
                if (submenupart10.SelectedItem == gmrotx)
                {
                    gmrotx.AltTitle = gcrotx.ToString();
                    if (Game.IsControlPressed(GTA.Control.CharacterSwitch) && !bwaiter.Enabled)
                    {
                        gcrotx += 1f;
                    }
                    if (Game.IsControlPressed(GTA.Control.SelectCharacterFranklin) && !bwaiter.Enabled)
                    {
                        gcrotx -= 1f;
                    }
                }
                if (submenupart10.SelectedItem == gmroty)
                {
                    gmroty.AltTitle = gcroty.ToString();
                    if (Game.IsControlPressed(GTA.Control.CharacterSwitch) && !bwaiter.Enabled)
                    {
                        gcroty += 1f;
                    }
                    if (Game.IsControlPressed(GTA.Control.SelectCharacterFranklin) && !bwaiter.Enabled)
                    {
                        gcroty -= 1f;
                    }
                }
                if (submenupart10.SelectedItem == gmrotz)
                {
                    gmrotz.AltTitle = gcrotz.ToString();
                    if (Game.IsControlPressed(GTA.Control.CharacterSwitch) && !bwaiter.Enabled)
                    {
                        gcrotz += 1f;
                    }
                    if (Game.IsControlPressed(GTA.Control.SelectCharacterFranklin) && !bwaiter.Enabled)
                    {
                        gcrotz -= 1f;
                    }
                }
            }
            if (GamplayCamOffset == true)
            {
                if (cam != null)
                {
                    // Debug readout of the state, the 2D distance between stop and run, and both
                    // points. It is shown for 1 ms, so it has to be reissued every tick to stay
                    // visible.
                    GTA.UI.Screen.ShowSubtitle(
                    "Position  =  " + intcam.ToString() +   //Получаем позицию анимации.
                    "\nDistanceTo2D  =  " + stop.DistanceTo2D(run).ToString() +
                    "\nstop  =  " + stop.ToString() +
                    "\nrun  =  " + run.ToString() +
                    "\nGetOffsetPosition =  " + GameplayCamera.GetOffsetPosition(new Vector3(gcposx, gcposy, gcposz)), 1);
                    // No state changes the rotation, so cam keeps turning with the gameplay camera
                    // plus the rotation offsets.
                    cam.Rotation = GameplayCamera.Rotation + new Vector3(gcrotx, gcroty, gcrotz);
                    // Cases 0, 2, 3 and 4 overwrite this position; it is kept only in the single
                    // frame spent in state 1.
                    cam.Position = GameplayCamera.GetOffsetPosition(new Vector3(gcposx, gcposy, gcposz));
                    //------------
                    if (intcam == 0 && Game.Player.Character.IsSprinting)
                    {
                        intcam = 1;
                        pendingCapture = 1;
                    }
                    // Leaving state 4 needs both IsRunning and IsSprinting to be false, so easing
                    // from a sprint to a run keeps the camera following in state 4.
                    if (intcam == 4 && !Game.Player.Character.IsRunning && !Game.Player.Character.IsSprinting)
                    {
                        intcam = 1;
                        pendingCapture = 2;
                    }
                    // intcam is a state machine. State 0 rests and records "stop" while the player
                    // is standing. Sprinting moves it to state 1 with pendingCapture = 1, which
                    // captures "run" and goes to state 2. State 2 animates from stop to run, then
                    // goes to state 4. State 4 follows the player and refreshes "run" while
                    // sprinting. Stopping moves it to state 1 with pendingCapture = 2, which captures
                    // "stop" and goes to state 3. State 3 animates back from run to stop, then
                    // returns to state 0.
                    switch (intcam)
                    {
                        // stop tracks the gameplay camera while the player stands, so it holds the
                        // last standing position when sprinting begins. Meanwhile the camera sits
                        // at the offset from the player, not from the gameplay camera.
                        case 0: //Setup - Установка
                            if (!Game.Player.Character.IsRunning && !Game.Player.Character.IsSprinting)
                            {
                                stop = GameplayCamera.GetOffsetPosition(new Vector3(gcposx, gcposy, gcposz));
                            }
                            cam.Position = Game.Player.Character.GetOffsetPosition(new Vector3(gcposx, gcposy, gcposz));
                            break;
                        case 1: //Position to Change - Позиция для изменения
                            // lerpTime is reset here so the animation state that follows measures
                            // its time from this frame.
                            lerpTime = Environment.TickCount;
                            // Any pendingCapture other than 1 takes the stop branch.
                            if (pendingCapture == 1)
                            {
                                run = GameplayCamera.GetOffsetPosition(new Vector3(gcposx, gcposy, gcposz));
                                intcam = 2;
                            }
                            else
                            {
                                stop = GameplayCamera.GetOffsetPosition(new Vector3(gcposx, gcposy, gcposz));
                                intcam = 3;
                            }
                            // Clearing pendingCapture means state 1 runs only after one of the two
                            // transition checks above has set it again.
                            pendingCapture = 0;
                            break;
                        case 2: //Animation - Анимация
                            // The lerp factor is elapsed milliseconds / 10000 * 10, which is
                            // elapsed seconds, clamped to 1. For example, 500 ms gives 0.5, halfway
                            // from stop to run.
                            Vector3 lerp = Vector3.Lerp(stop, run, Utilits.Clamp01((Environment.TickCount - lerpTime) / 10000f * 10f));
                            cam.Position = lerp;
                            // The end test scales elapsed seconds by Game.TimeScale and waits for
                            // 3. At TimeScale 1 that is 3000 ms, and at 0.5 it is 6000 ms. The
                            // lerp factor itself is not scaled, so the camera reaches run well
                            // before the end test fires and stays there.
                            if ((Environment.TickCount - lerpTime) / 10000f * 10f * Game.TimeScale >= 3f)
                            {
                                lerpTime = Environment.TickCount;
                                intcam = 4;
                            }
                            break;
                        case 3: //Animation 1 - Анимация 1
                            // Mirror of state 2, moving from run back to stop with the same
                            // timing; at TimeScale 1 it returns to state 0 after 3000 ms.
                            Vector3 lerp2 = Vector3.Lerp(run, stop, Utilits.Clamp01((Environment.TickCount - lerpTime) / 10000f * 10f));
                            cam.Position = lerp2;
                            if ((Environment.TickCount - lerpTime) / 10000f * 10f * Game.TimeScale >= 3f)
                            {
                                lerpTime = Environment.TickCount;
                                intcam = 0;
                            }
                            break;
                        case 4: //Setup 1 - Установка 1
                            // run keeps tracking the gameplay camera while the player sprints, so
                            // the return animation starts from the last sprinting position.
                            if (Game.Player.Character.IsSprinting)
                            {
                                run = GameplayCamera.GetOffsetPosition(new Vector3(gcposx, gcposy, gcposz));
                            }
                            cam.Position = Game.Player.Character.GetOffsetPosition(new Vector3(gcposx, gcposy, gcposz));
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Opens and closes the shared bwaiter gate. When both bwaiter and buttonpresswait are
        /// idle, a held CharacterSwitch or SelectCharacterFranklin starts bwaiter and sets
        /// buttonpresswait. The gate closes again once bwaiter is enabled and Game.GameTime passes
        /// bwaiter.Waiter plus letency, or in a frame where both controls are just released; the
        /// editors may then step again.
        /// </summary>
        private void SmoothTransitionTimer(int  letency)
        {
            if (!bwaiter.Enabled && !buttonpresswait)
            {
                if (Game.IsControlPressed(GTA.Control.CharacterSwitch) || Game.IsControlPressed(GTA.Control.SelectCharacterFranklin))
                {
                    bwaiter.Start();
                    buttonpresswait = true;
                }
            }
            // && binds tighter than ||, so the release clause alone can clear the gate even when
            // bwaiter is not enabled; that clause needs both controls released in the same frame.
            if (bwaiter.Enabled && Game.GameTime > bwaiter.Waiter + letency || Game.IsControlJustReleased(GTA.Control.CharacterSwitch) && Game.IsControlJustReleased(GTA.Control.SelectCharacterFranklin))
            {
                buttonpresswait = false;
                bwaiter.Enabled = false;
            }
        }
        /// <summary>
        /// Edits the Attaching Prop values while that menu is open, and only the branch for the
        /// selected item acts. Position and rotation items step by held controls in frames where
        /// bwaiter is off, with rotation values wrapped before display; rotorder steps once per
        /// fresh press.
        /// </summary>
        private void AttachOption()
        {
            if (submenupart5.Visible)
            {
                //  Attaching Prop
                if (submenupart5.SelectedItem == posx)
                {
                    posx.AltTitle = pposx.ToString();
                    if (Game.IsControlPressed(GTA.Control.CharacterSwitch) && !bwaiter.Enabled) { pposx += 0.01f; }
                    if (Game.IsControlPressed(GTA.Control.SelectCharacterFranklin) && !bwaiter.Enabled) { pposx -= 0.01f; }
                }
                if (submenupart5.SelectedItem == posy)
                {
                    posy.AltTitle = pposy.ToString();
                    if (Game.IsControlPressed(GTA.Control.CharacterSwitch) && !bwaiter.Enabled) { pposy += 0.01f; }
                    if (Game.IsControlPressed(GTA.Control.SelectCharacterFranklin) && !bwaiter.Enabled) { pposy -= 0.01f; }
                }
                if (submenupart5.SelectedItem == posz)
                {
                    posz.AltTitle = pposz.ToString();
                    if (Game.IsControlPressed(GTA.Control.CharacterSwitch) && !bwaiter.Enabled) { pposz += 0.01f; }
                    if (Game.IsControlPressed(GTA.Control.SelectCharacterFranklin) && !bwaiter.Enabled) { pposz -= 0.01f; }
                }
                if (submenupart5.SelectedItem == rotx)
                {
                    // The wrap runs before the step, so a value can reach 361 for one frame and
                    // shows 0 on the next. Both directions reset to 0, not to the opposite end.
                    if (rrotx > 360f) { rrotx = 0f; }
                    if (rrotx < -360f) { rrotx = 0f; }
                    rotx.AltTitle = rrotx.ToString();
                    if (Game.IsControlPressed(GTA.Control.CharacterSwitch) && !bwaiter.Enabled) { rrotx++; }
                    if (Game.IsControlPressed(GTA.Control.SelectCharacterFranklin) && !bwaiter.Enabled) { rrotx--; }
                }
                if (submenupart5.SelectedItem == roty)
                {
                    if (rroty > 360f) { rroty = 0f; }
                    if (rroty < -360f) { rroty = 0f; }
                    roty.AltTitle = rroty.ToString();
                    if (Game.IsControlPressed(GTA.Control.CharacterSwitch) && !bwaiter.Enabled) { rroty++; }
                    if (Game.IsControlPressed(GTA.Control.SelectCharacterFranklin) && !bwaiter.Enabled) { rroty--; }
                }
                if (submenupart5.SelectedItem == rotz)
                {
                    if (rrotz > 360f) { rrotz = 0f; }
                    if (rrotz < -360f) { rrotz = 0f; }
                    rotz.AltTitle = rrotz.ToString();
                    if (Game.IsControlPressed(GTA.Control.CharacterSwitch) && !bwaiter.Enabled) { rrotz++; }
                    if (Game.IsControlPressed(GTA.Control.SelectCharacterFranklin) && !bwaiter.Enabled) { rrotz--; }
                }
                if (submenupart5.SelectedItem == rotorder)
                {
                    // The order is clamped rather than wrapped: pressing up at 5 gives 6, which is
                    // pulled back to 5 on the next frame.
                    if (rrotorder > 5) { rrotorder = 5; }
                    if (rrotorder < 0) { rrotorder = 0; }
                    string orderName = rrotorder == 0 ? "XYZ" : rrotorder == 1 ? "XZY" : rrotorder == 2 ? "YXZ" : rrotorder == 3 ? "YZX" : rrotorder == 4 ? "ZXY" : "ZYX";
                    rotorder.Title = orderName;
                    rotorder.SelectedItem = rrotorder;
                    // IsControlJustPressed fires once per press and ignores bwaiter, so the order
                    // changes by one per press whatever the sensitivity. The return ends the
                    // method, and no later branch would match the selected item anyway.
                    if (Game.IsControlJustPressed(GTA.Control.CharacterSwitch))
                    {
                        rrotorder++;
                        return;
                    }
                    if (Game.IsControlJustPressed(GTA.Control.SelectCharacterFranklin))
                    {
                        rrotorder--;
                        return;
                    }
                }
                if (submenupart5.SelectedItem == lposx)
                {
                    lposx.AltTitle = llpposx.ToString();
                    if (Game.IsControlPressed(GTA.Control.CharacterSwitch) && !bwaiter.Enabled)
                    {
                        llpposx += 0.01f;
                    }
                    if (Game.IsControlPressed(GTA.Control.SelectCharacterFranklin) && !bwaiter.Enabled)
                    {
                        llpposx -= 0.01f;
                    }
                }
                if (submenupart5.SelectedItem == lposy)
                {
                    lposy.AltTitle = llpposy.ToString();
                    if (Game.IsControlPressed(GTA.Control.CharacterSwitch) && !bwaiter.Enabled)
                    {
                        llpposy += 0.01f;
                    }
                    if (Game.IsControlPressed(GTA.Control.SelectCharacterFranklin) && !bwaiter.Enabled)
                    {
                        llpposy -= 0.01f;
                    }
                }
                if (submenupart5.SelectedItem == lposz)
                {
                    lposz.AltTitle = llpposz.ToString();
                    if (Game.IsControlPressed(GTA.Control.CharacterSwitch) && !bwaiter.Enabled)
                    {
                        llpposz += 0.01f;
                    }
                    if (Game.IsControlPressed(GTA.Control.SelectCharacterFranklin) && !bwaiter.Enabled)
                    {
                        llpposz -= 0.01f;
                    }
                }
                if (submenupart5.SelectedItem == lrotx)
                {
                    // Same wrap as the rot items, applied before the step.
                    if (llrrotx > 360f) { llrrotx = 0f; }
                    if (llrrotx < -360f) { llrrotx = 0f; }
                    lrotx.AltTitle = llrrotx.ToString();
                    if (Game.IsControlPressed(GTA.Control.CharacterSwitch) && !bwaiter.Enabled)
                    {
                        llrrotx += 1f;
                    }
                    if (Game.IsControlPressed(GTA.Control.SelectCharacterFranklin) && !bwaiter.Enabled)
                    {
                        llrrotx -= 1f;
                    }
                }
                if (submenupart5.SelectedItem == lroty)
                {
                    if (llrroty > 360f) { llrroty = 0f; }
                    if (llrroty < -360f) { llrroty = 0f; }
                    lroty.AltTitle = llrroty.ToString();
                    if (Game.IsControlPressed(GTA.Control.CharacterSwitch) && !bwaiter.Enabled)
                    {
                        llrroty += 1f;
                    }
                    if (Game.IsControlPressed(GTA.Control.SelectCharacterFranklin) && !bwaiter.Enabled)
                    {
                        llrroty -= 1f;
                    }
                }
                if (submenupart5.SelectedItem == lrotz)
                {
                    if (llrrotz > 360f) { llrrotz = 0f; }
                    if (llrrotz < -360f) { llrrotz = 0f; }
                    lrotz.AltTitle = llrrotz.ToString();
                    if (Game.IsControlPressed(GTA.Control.CharacterSwitch) && !bwaiter.Enabled)
                    {
                        llrrotz += 1f;
                    }
                    if (Game.IsControlPressed(GTA.Control.SelectCharacterFranklin) && !bwaiter.Enabled)
                    {
                        llrrotz -= 1f;
                    }
                }
            }
        }
        /// <summary>
        /// Per-frame driver. The gate updates come first so the editors later in the frame see this
        /// frame's bwaiter state; then the weapon, camera and prop editors run, and pool.Process
        /// draws and handles the menus. The cheat string is checked last, so a menu it opens is
        /// processed from the next tick.
        /// </summary>
        private void OnTick(object sender, EventArgs e)
        {
            // Do Smooth Transition Timer for Main menu & option menu & Attaching Prop & 
            if (submenupart.Visible || submenupart2.Visible || submenupart3.Visible) SmoothTransitionTimer(rotkeysensitivity);
            if (submenupart5.Visible)
            {
                // Rotation items use rotkeysensitivity and the other items use keysensitivity.
                int sensitivity = submenupart5.SelectedItem == rotx || submenupart5.SelectedItem == roty || submenupart5.SelectedItem == rotz ? rotkeysensitivity : keysensitivity;
                SmoothTransitionTimer(sensitivity);
            }

            if (submenupart6.Visible)
            {
                // keysens runs the timer with its own value, so changing it also changes how fast
                // it changes.
                if (submenupart6.SelectedItem == keysens)
                {
                    SmoothTransitionTimer(keysensitivity);
                    keysens.AltTitle = keysensitivity.ToString();
                    // Values above 250 fall back to 1 and values below 1 rise to 1. These checks
                    // come after the display, so an out-of-range value can show for one frame: 250
                    // plus one step gives 251, which is shown on the next frame and then reset to
                    // 1.
                    if (keysensitivity < 1) { keysensitivity = 1; }
                    if (keysensitivity > 250) { keysensitivity = 1; }
                    if (Game.IsControlPressed(GTA.Control.CharacterSwitch) && !bwaiter.Enabled) { keysensitivity++; }
                    if (Game.IsControlPressed(GTA.Control.SelectCharacterFranklin) && !bwaiter.Enabled) { keysensitivity--; }
                }
                if (submenupart6.SelectedItem == rotkeysens)
                {
                    // Here the bounds run before the display, unlike keysens, so 251 is reset to 1
                    // before it can be shown.
                    if (rotkeysensitivity < 1) { rotkeysensitivity = 1; }
                    if (rotkeysensitivity > 250) { rotkeysensitivity = 1; }
                    SmoothTransitionTimer(rotkeysensitivity);
                    rotkeysens.AltTitle = rotkeysensitivity.ToString();
                    if (Game.IsControlPressed(GTA.Control.CharacterSwitch) && !bwaiter.Enabled) { rotkeysensitivity++; }
                    if (Game.IsControlPressed(GTA.Control.SelectCharacterFranklin) && !bwaiter.Enabled) { rotkeysensitivity--; }
                }
            }
            // The Attachments steps use IsControlJustReleased in OnTick_Wearon_Attachments and do
            // not read bwaiter, so this call only updates the shared gate.
            if (Attachments.Visible)
            {
                // Do Smooth Transition Timer for Attachments & Variations
                SmoothTransitionTimer(keysensitivity);
            }

            OnTick_Wearon_Attachments();
            CameraMenu();
            AttachOption();

            // Runs after the editors, so AltTitle and Description changes made this frame are
            // drawn in the same frame.
            pool.Process();
            // Setting Visible opens the root menu; the other menus are reached from it as submenu
            // items.
            if (Game.WasCheatStringJustEntered("wpa"))
            {
                menu.Visible = true;
            }
        }
        /// <summary>
        /// Fills Attachments with three checkboxes that toggle the suppressor, flashlight and grip,
        /// five items that take a typed variation index, one for tint and one that adds ammo. It
        /// also links Attachments under the root menu and pools it. It runs from the constructor
        /// before Tick is hooked, because OnTick reads these items.
        /// </summary>
        private void START_Wearon_Attachments()
        {
            menu.Add(Attachments);
            Attachments.Add(Suppressor);
            Suppressor.Activated += (sender, item) =>
            {
                // The flag flips first and the checkbox follows it; an equip that fails below is
                // undone by resetting both.
                EquipSupp = !EquipSupp;
                Suppressor.Checked = EquipSupp;
                if (EquipSupp == false)
                {
                    Game.Player.Character.Weapons.Current.Components.GetSuppressorComponent().Active = false;
                    Notification.Show("~b~The Suppressor Un-Equip~b~");
                }
                else
                {
                    // An empty LocalizedName is taken to mean the current weapon has no
                    // suppressor. The title is set from that name first and put back to Suppressor
                    // in that case.
                    Suppressor.Title = Game.Player.Character.Weapons.Current.Components.GetSuppressorComponent().LocalizedName;
                    Game.Player.Character.Weapons.Current.Components.GetSuppressorComponent().Active = true;
                    if (Game.Player.Character.Weapons.Current.Components.GetSuppressorComponent().LocalizedName == "")
                    {
                        Suppressor.Description = "Not for this gun";
                        Notification.Show("~r~The Suppressor not avable ~r~");
                        EquipSupp = false;
                        Suppressor.Checked = false;
                        Suppressor.Title = "Suppressor";
                    }
                    else { Notification.Show("~g~The Suppressor Equip~g~"); }
                }
            };

            Attachments.Add(FlashLight);
            // Same toggle scheme as Suppressor, using the flashlight component.
            FlashLight.Activated += (sender, item) =>
            {
                EquipFlash = !EquipFlash;
                FlashLight.Checked = EquipFlash;
                if (EquipFlash == false)
                {
                    Notification.Show("~b~The Flashlight Un-Equip~b~");
                    Game.Player.Character.Weapons.Current.Components.GetFlashLightComponent().Active = false;
                }
                else
                {
                    FlashLight.Title = Game.Player.Character.Weapons.Current.Components.GetFlashLightComponent().LocalizedName;
                    Game.Player.Character.Weapons.Current.Components.GetFlashLightComponent().Active = true;
                    if (Game.Player.Character.Weapons.Current.Components.GetFlashLightComponent().LocalizedName == "")
                    {
                        FlashLight.Description = "Not for this gun";
                        Notification.Show("~r~The Flashlight not avable ~r~");
                        EquipFlash = false;
                        FlashLight.Checked = false;
                        FlashLight.Title = "Flashlight";
                    }
                    else { Notification.Show("~g~The Flashlight Equip~g~"); }
                }
            };
            Attachments.Add(Grip);
            Grip.Activated += (sender, item) =>
            {
                // Grip covers two component hashes, which are always switched together.
                EquipGrip = !EquipGrip;
                Grip.Checked = EquipGrip;
                if (EquipGrip == false)
                {
                    Notification.Show("~b~The Grip Un-Equip~b~");
                    Game.Player.Character.Weapons.Current.Components[WeaponComponentHash.AtArAfGrip].Active = false;
                    Game.Player.Character.Weapons.Current.Components[WeaponComponentHash.AtArAfGrip2].Active = false;
                }
                else
                {
                    // The description shows the first non-empty localized name of the two grips,
                    // or an empty string when neither has one.
                    Grip.Description = Game.Player.Character.Weapons.Current.Components[WeaponComponentHash.AtArAfGrip].LocalizedName == "" ? Game.Player.Character.Weapons.Current.Components[WeaponComponentHash.AtArAfGrip2].LocalizedName == "" ? "" : Game.Player.Character.Weapons.Current.Components[WeaponComponentHash.AtArAfGrip2].LocalizedName : Game.Player.Character.Weapons.Current.Components[WeaponComponentHash.AtArAfGrip].LocalizedName;
                    Game.Player.Character.Weapons.Current.Components[WeaponComponentHash.AtArAfGrip].Active = true;
                    Game.Player.Character.Weapons.Current.Components[WeaponComponentHash.AtArAfGrip2].Active = true;
                    // Equipping fails only when both grips lack a name; a single named grip counts
                    // as available.
                    if (Game.Player.Character.Weapons.Current.Components[WeaponComponentHash.AtArAfGrip].LocalizedName == "" && Game.Player.Character.Weapons.Current.Components[WeaponComponentHash.AtArAfGrip2].LocalizedName == "")
                    {
                        Notification.Show("~r~The Grip not avable ~r~");
                        EquipGrip = false;
                        Grip.Checked = false;
                        Grip.Title = "Grip";
                    }
                    else { Notification.Show("~g~The Grip Equip~g~"); }
                }
            };

            Attachments.Add(BarrelVariations);
            BarrelVariations.Activated += (sender, item) =>
            {
                // NumberStyles.Any with the invariant culture accepts forms such as " 2 " or "+2".
                // A failed parse, including empty input, shows an error and leaves Barrel
                // unchanged.
                if (!int.TryParse(Game.GetUserInput(""), NumberStyles.Any, CultureInfo.InvariantCulture, out int Number))
                {
                    Notification.Show("~r~Error~w~: string is invalid.");
                    return;
                }
                // The parsed value is not checked here. On the next tick with this item selected,
                // OnTick_Wearon_Attachments resets any value above BarrelVariationsCount - 1 to
                // -1; for example, typing 9 on a weapon with 3 barrels gives -1.
                Barrel = Number;
                Game.Player.Character.Weapons.Current.Components.GetBarrelComponent(Barrel).Active = true;
                // This AltTitle lasts only until the next tick, when OnTick_Wearon_Attachments
                // replaces it with the component name or with index + 1.
                BarrelVariations.AltTitle = Barrel.ToString();
            };

            Attachments.Add(ClipVariations);
            ClipVariations.Activated += (sender, item) =>
            {
                if (!int.TryParse(Game.GetUserInput(""), NumberStyles.Any, CultureInfo.InvariantCulture, out int Number))
                {
                    Notification.Show("~r~Error~w~: string is invalid.");
                    return;
                }
                // Same input scheme as Barrels; ClipVariationsCount bounds the value on the next
                // tick.
                Clip = Number;
                Game.Player.Character.Weapons.Current.Components.GetClipComponent(Clip).Active = true;
                ClipVariations.AltTitle = Clip.ToString();
            };

            Attachments.Add(ScopeVariations);
            ScopeVariations.Activated += (sender, item) =>
            {
                if (!int.TryParse(Game.GetUserInput(""), NumberStyles.Any, CultureInfo.InvariantCulture, out int Number))
                {
                    Notification.Show("~r~Error~w~: string is invalid.");
                    return;
                }
                // Same input scheme; ScopeVariationsCount bounds the value on the next tick.
                Scope = Number;
                Game.Player.Character.Weapons.Current.Components.GetScopeComponent(Scope).Active = true;
                ScopeVariations.AltTitle = Scope.ToString();
            };

            Attachments.Add(SuppressorAndMuzzleBrakeVariations);
            SuppressorAndMuzzleBrakeVariations.Activated += (sender, item) =>
            {
                if (!int.TryParse(Game.GetUserInput(""), NumberStyles.Any, CultureInfo.InvariantCulture, out int Number))
                {
                    Notification.Show("~r~Error~w~: string is invalid.");
                    return;
                }
                // Same input scheme; SuppressorAndMuzzleBrakeVariationsCount bounds the value on
                // the next tick.
                Muzzle = Number;
                Game.Player.Character.Weapons.Current.Components.GetSuppressorOrMuzzleBrakeComponent(Muzzle).Active = true;
                SuppressorAndMuzzleBrakeVariations.AltTitle = Muzzle.ToString();
            };
            Attachments.Add(GunRootVariations);
            GunRootVariations.Activated += (sender, item) =>
            {
                if (!int.TryParse(Game.GetUserInput(""), NumberStyles.Any, CultureInfo.InvariantCulture, out int Number))
                {
                    Notification.Show("~r~Error~w~: string is invalid.");
                    return;
                }
                // Same input scheme; GunRootVariationsCount bounds the value on the next tick.
                GunRoot = Number;
                Game.Player.Character.Weapons.Current.Components.GetGunRootComponent(GunRoot).Active = true;
                GunRootVariations.AltTitle = GunRoot.ToString();
            };

            Attachments.Add(GunTint);
            GunTint.Activated += (sender, item) =>
            {
                if (!int.TryParse(Game.GetUserInput(""), NumberStyles.Any, CultureInfo.InvariantCulture, out int Number))
                {
                    Notification.Show("~r~Error~w~: string is invalid.");
                    return;
                }
                // A typed tint is applied as entered; the arrow steps in OnTick_Wearon_Attachments
                // only move it by one within 0 to TintCount - 1.
                Tint = Number;
                Game.Player.Character.Weapons.Current.Tint = (WeaponTint)Tint;
                GunTint.AltTitle = Tint.ToString();
            };

            Attachments.Add(GunAmmo);
            GunAmmo.Activated += (sender, item) =>
            {
                // Adds 30 to the current weapon's ammo and shows the new total as the item's
                // AltTitle.
                Game.Player.Character.Weapons.Current.Ammo += 30;
                Notification.Show("Ammo +30");
                GunAmmo.AltTitle = Game.Player.Character.Weapons.Current.Ammo.ToString();
            };
            // Pooling Attachments lets pool.Process draw it once it is opened from the root menu.
            pool.Add(Attachments);
        }
        /// <summary>
        /// Runs every tick but acts only while Attachments is visible and a current weapon exists.
        /// It refreshes each variation item's label from its static index. Then, for the selected
        /// item, it applies one step per released control, bounds the index against the weapon's
        /// variation count and reapplies the component every frame.
        /// </summary>
        private void OnTick_Wearon_Attachments()
        {
            if (Attachments.Visible && Game.Player.Character.Weapons.Current != null)
            {
                Game.Player.Character.Task.StopScriptedAnimationTask(new ClipDictAndAnimNamePair("missfinale_c2mcs_1", "fin_c2_mcs_1_camman"));
                // ShowComponentThisFrame lasts one frame, so the weapon icon and wheel stats stay
                // up only because they are requested every tick.
                Hud.ShowComponentThisFrame(HudComponent.WeaponIcon);
                Hud.ShowComponentThisFrame(HudComponent.WeaponWheelStats);
                Function.Call((Hash)0xA5E78BA2B1331C55, true);
                // Label rule: -1 shows Un-Equip, a variation with a localized name shows that
                // name, and one without a name shows index + 1. For example, Barrel 0 with no name
                // shows 1.
                string Ba = Barrel == -1 ? "Un-Equip" : Game.Player.Character.Weapons.Current.Components.GetBarrelComponent(Barrel).LocalizedName == "" ? (1 + Barrel).ToString() : Game.Player.Character.Weapons.Current.Components.GetBarrelComponent(Barrel).LocalizedName;
                BarrelVariations.AltTitle = Ba;
                string Cl = Clip == -1 ? "Un-Equip" : Game.Player.Character.Weapons.Current.Components.GetClipComponent(Clip).LocalizedName == "" ? (1 + Clip).ToString() : Game.Player.Character.Weapons.Current.Components.GetClipComponent(Clip).LocalizedName;
                ClipVariations.AltTitle = Cl;
                string Sc = Scope == -1 ? "Un-Equip" : Game.Player.Character.Weapons.Current.Components.GetScopeComponent(Scope).LocalizedName == "" ? (1 + Scope).ToString() : Game.Player.Character.Weapons.Current.Components.GetScopeComponent(Scope).LocalizedName;
                ScopeVariations.AltTitle = Sc;
                string Mu = Muzzle == -1 ? "Un-Equip" : Game.Player.Character.Weapons.Current.Components.GetSuppressorOrMuzzleBrakeComponent(Muzzle).LocalizedName == "" ? (1 + Muzzle).ToString() : Game.Player.Character.Weapons.Current.Components.GetSuppressorOrMuzzleBrakeComponent(Muzzle).LocalizedName;
                SuppressorAndMuzzleBrakeVariations.AltTitle = Mu;
                // GunRoot shows None instead of Un-Equip for -1.
                string Gu = GunRoot == -1 ? "None" : Game.Player.Character.Weapons.Current.Components.GetGunRootComponent(GunRoot).LocalizedName == "" ? (1 + GunRoot).ToString() : Game.Player.Character.Weapons.Current.Components.GetGunRootComponent(GunRoot).LocalizedName;
                GunRootVariations.AltTitle = Gu;
                // The tint is shown as its WeaponTint enum name, or as the number when no enum
                // member has that value.
                GunTint.AltTitle = ((WeaponTint)Tint).ToString();
                if (Attachments.SelectedItem == BarrelVariations)
                {
                    // Switching to a weapon with fewer barrels drops an index beyond the count
                    // back to -1; for example, Barrel 4 with BarrelVariationsCount 3 becomes -1.
                    // The steps then move within -1 to count - 1, one per released control.
                    if (Barrel > Game.Player.Character.Weapons.Current.Components.BarrelVariationsCount - 1) { Barrel = -1; }
                    if (Game.IsControlJustReleased(GTA.Control.CharacterSwitch) && Barrel < Game.Player.Character.Weapons.Current.Components.BarrelVariationsCount - 1)
                    {
                        Barrel++;
                    }
                    if (Game.IsControlJustReleased(GTA.Control.SelectCharacterFranklin) && Barrel > -1)
                    {
                        Barrel--;
                    }
                    BarrelVariations.Description = "Available in  " + Game.Player.Character.Weapons.Current.Components.BarrelVariationsCount + "  modifications";
                    // The selected index is reactivated every frame while this item is selected,
                    // so a step takes effect on the frame it happens.
                    Game.Player.Character.Weapons.Current.Components.GetBarrelComponent(Barrel).Active = true;
                    //Equip Default
                    if (Barrel == -1)
                    {
                        // At -1, variation 0 is deactivated after the activation above.
                        Game.Player.Character.Weapons.Current.Components.GetBarrelComponent(0).Active = false;
                    }
                }

                if (Attachments.SelectedItem == ClipVariations)
                {
                    // Same bounds, step and apply as Barrels, using ClipVariationsCount.
                    if (Clip > Game.Player.Character.Weapons.Current.Components.ClipVariationsCount - 1) { Clip = -1; }
                    if (Game.IsControlJustReleased(GTA.Control.CharacterSwitch) && Clip < Game.Player.Character.Weapons.Current.Components.ClipVariationsCount - 1)
                    {
                        Clip++;
                    }
                    if (Game.IsControlJustReleased(GTA.Control.SelectCharacterFranklin) && Clip > -1)
                    {
                        Clip--;
                    }
                    ClipVariations.Description = "Available in  " + Game.Player.Character.Weapons.Current.Components.ClipVariationsCount + "  modifications";
                    Game.Player.Character.Weapons.Current.Components.GetClipComponent(Clip).Active = true;
                    //Equip Default
                    if (Clip == -1)
                    {
                        Game.Player.Character.Weapons.Current.Components.GetClipComponent(0).Active = false;
                    }
                }

                if (Attachments.SelectedItem == ScopeVariations)
                {
                    // Same bounds, step and apply as Barrels, using ScopeVariationsCount.
                    if (Scope > Game.Player.Character.Weapons.Current.Components.ScopeVariationsCount - 1) { Scope = -1; }
                    if (Game.IsControlJustReleased(GTA.Control.CharacterSwitch) && Scope < Game.Player.Character.Weapons.Current.Components.ScopeVariationsCount - 1)
                    {
                        Scope++;
                    }
                    if (Game.IsControlJustReleased(GTA.Control.SelectCharacterFranklin) && Scope > -1)
                    {
                        Scope--;
                    }
                    ScopeVariations.Description = "Available in  " + Game.Player.Character.Weapons.Current.Components.ScopeVariationsCount + "  modifications";
                    Game.Player.Character.Weapons.Current.Components.GetScopeComponent(Scope).Active = true;
                    //Equip Default
                    if (Scope == -1)
                    {
                        Game.Player.Character.Weapons.Current.Components.GetScopeComponent(0).Active = false;
                    }
                }

                if (Attachments.SelectedItem == SuppressorAndMuzzleBrakeVariations)
                {
                    // Same bounds, step and apply as Barrels, using
                    // SuppressorAndMuzzleBrakeVariationsCount.
                    if (Muzzle > Game.Player.Character.Weapons.Current.Components.SuppressorAndMuzzleBrakeVariationsCount - 1) { Muzzle = -1; }
                    if (Game.IsControlJustReleased(GTA.Control.CharacterSwitch) && Muzzle < Game.Player.Character.Weapons.Current.Components.SuppressorAndMuzzleBrakeVariationsCount - 1)
                    {
                        Muzzle++;
                    }
                    if (Game.IsControlJustReleased(GTA.Control.SelectCharacterFranklin) && Muzzle > -1)
                    {
                        Muzzle--;
                    }
                    SuppressorAndMuzzleBrakeVariations.Description = "Available in  " + Game.Player.Character.Weapons.Current.Components.SuppressorAndMuzzleBrakeVariationsCount + "  modifications";
                    Game.Player.Character.Weapons.Current.Components.GetSuppressorOrMuzzleBrakeComponent(Muzzle).Active = true;
                    //Equip Default
                    if (Muzzle == -1)
                    {
                        Game.Player.Character.Weapons.Current.Components.GetSuppressorOrMuzzleBrakeComponent(0).Active = false;
                    }
                }

                if (Attachments.SelectedItem == GunRootVariations)
                {
                    // Same bounds, step and apply as Barrels, using GunRootVariationsCount.
                    if (GunRoot > Game.Player.Character.Weapons.Current.Components.GunRootVariationsCount - 1) { GunRoot = -1; }
                    if (Game.IsControlJustReleased(GTA.Control.CharacterSwitch) && GunRoot < Game.Player.Character.Weapons.Current.Components.GunRootVariationsCount - 1)
                    {
                        GunRoot++;
                    }
                    if (Game.IsControlJustReleased(GTA.Control.SelectCharacterFranklin) && GunRoot > -1)
                    {
                        GunRoot--;
                    }
                    GunRootVariations.Description = "Available in  " + Game.Player.Character.Weapons.Current.Components.GunRootVariationsCount + "  modifications";
                    Game.Player.Character.Weapons.Current.Components.GetGunRootComponent(GunRoot).Active = true;
                    //Equip Default
                    if (GunRoot == -1)
                    {
                        Game.Player.Character.Weapons.Current.Components.GetGunRootComponent(0).Active = false;
                    }
                }

                if (Attachments.SelectedItem == GunTint)
                {
                    // Tint moves between 0 and TintCount - 1 and does not wrap; unlike the
                    // components, it has no -1 state.
                    if (Game.IsControlJustReleased(GTA.Control.CharacterSwitch) && Tint < Game.Player.Character.Weapons.Current.TintCount - 1)
                    {
                        Tint++;
                    }
                    if (Game.IsControlJustReleased(GTA.Control.SelectCharacterFranklin) && Tint > 0)
                    {
                        Tint--;
                    }
                    // The count shown is TintCount - 1, which equals the highest tint index.
                    GunTint.Description = "Available in  " + (Game.Player.Character.Weapons.Current.TintCount - 1) + "  modifications";
                    // Applied every frame while this item is selected, as with the component
                    // items.
                    Game.Player.Character.Weapons.Current.Tint = (WeaponTint)Tint;
                }
            }
        }
    }
}
