using GTA;

namespace WeaponAttachments
{
    /// <summary>
    /// The hold gate's timer: Start records the game time in Waiter, and SmoothTransitionTimer
    /// turns it off again once its latency has passed.
    /// </summary>
    public class Timer
    {
        public bool Enabled { get; set; }
        public int Waiter { get; private set; }
        public void Start()
        {
            Waiter = Game.GameTime;
            Enabled = true;
        }
    }
}
