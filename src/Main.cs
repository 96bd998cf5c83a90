/*
 * The constructor subscribes handlers to the script host's per-frame Tick event and to its KeyDown
 * and KeyUp events, so they run on this script's thread while it stays loaded.
 */
using GTA;
using GTA.Native;
using LemonUI.Scaleform;
using System;
using System.Windows.Forms;

namespace WeaponAttachments
{
    public class Main : Script
    {
        public Main()
        {
            Tick += onTick;
            KeyDown += onKeyDown;
            KeyUp += onKeyUp;
        }

        private void onTick(object sender, EventArgs e)
        {

        }
        private void onKeyUp(object sender, KeyEventArgs e)
        {

        }
        private void onKeyDown(object sender, KeyEventArgs e)
        {

        }
        private void ControllerLogick()
        {

        }
        private void DebaggInfo()
        {
            // The 1 ms duration shows the subtitle for about one frame, so it has to be shown
            // again every tick to stay visible.
            GTA.UI.Screen.ShowSubtitle("startPos  = " + "\n startRot  = " + "\n backPos  = " + "\n backRot  = " + "\n lerpcam  = ", 1);
        }
    }
}
