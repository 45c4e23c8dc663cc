/*
 * Holds the settings for one countdown: its length in the timer field, callbacks for when it
 * begins and expires, a payload object, and sound settings. Callers assign the remaining public
 * fields directly.
 */
using System;

namespace GarsaVik.GamePlay
{
    public class GameEventCountDown
    {
        public delegate void CountDownExpiredDelegate(System.Object obj);
        public delegate void CountDownBeginDelegate();
        public int timer;
        public long eventRecvTimeInMilliSec;
        public CountDownExpiredDelegate cbListener;
        public CountDownBeginDelegate cbCountDownBegin;
        public System.Object obj;
        public bool isGameStart;
        public string soundKey;
        public int soundDuration;
        /// <summary>
        /// Hidden so that every instance must be created with a timer and an expiry callback.
        /// </summary>
        private GameEventCountDown() { }

        public GameEventCountDown(int timer, CountDownExpiredDelegate callback)
        {
            this.timer = timer;
            cbListener = callback;
        }
    }
}
