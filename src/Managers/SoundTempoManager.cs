/*
 * Keeps a tempo percentage and applies it as the playback speed of the current sound, with 100
 * meaning normal speed; the value is stored, so a sound attached later through UpdateSound gets it
 * too.
 */
using System;
using IrrKlang;

namespace PlayerCore.Managers
{
    internal class SoundTempoManager : ITempoManager
    {
        private ISound _sound;
        private double _currentPercent = 100d;

        public SoundTempoManager()
        {
        }

        internal void UpdateSound(ISound sound)
        {
            _sound = sound;
            // Example: a stored 150 percent gives a speed of 1.5f.
            _sound.PlaybackSpeed = Convert.ToSingle(_currentPercent / 100d);
        }


        #region ITempoManager Members

        public double TempoPercent
        {
            get
            {
                return _currentPercent;
            }
            set
            {
                _currentPercent = value;
                if (_sound != null)
                {
                    _sound.PlaybackSpeed = Convert.ToSingle(value / 100d);
                }
            }
        }
        #endregion


        #region IDisposable Members

        public void Dispose()
        {
            _sound = null;
        }
        #endregion
    }
}
