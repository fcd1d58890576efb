using System;
using IrrKlang;

namespace IrrKlangLibrary
{
    /// <summary>
    /// Raises TrackCompleted when a sound has played to its end, and not when it was stopped.
    /// </summary>
    internal class StopEventReceiver : ISoundStopEventReceiver
    {
        public event EventHandler TrackCompleted;

        public void OnSoundStopped(ISound sound, StopEventCause reason, object userData)
        {
            if (reason == StopEventCause.SoundFinishedPlaying && TrackCompleted != null)
            {
                TrackCompleted(this, EventArgs.Empty);
            }
        }
    }
}
