using System;
using Sanford.Multimedia.Midi;

namespace PlayerCore
{
    /// <summary>
    /// Each call loads its own Sequence. The result arrives only through GetDurationCompleted,
    /// raised from the load-completion callback.
    /// </summary>
    public class TrackDurationHelper
    {
        private event DurationEventHandler getDurationCompleted;

        public void GetDurationOfFileAsync(string filePath)
        {
            Sequence sequence = new Sequence();
            sequence.LoadCompleted += new EventHandler<System.ComponentModel.AsyncCompletedEventArgs>(sequence_LoadCompleted);
            sequence.LoadAsync(filePath);
        }

        void sequence_LoadCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            // The length must be read before Dispose, since the sequence is released right after.
            // A load that failed or was cancelled has no length to report.
            TimeSpan time = TimeSpan.FromSeconds(((Sequence)sender).GetSeconds());
            ((Sequence)sender).Dispose();
            if (e.Error == null && !e.Cancelled)
                this.NotifyCompleted(time);
        }

        public event DurationEventHandler GetDurationCompleted
        {
            add { getDurationCompleted += value; }
            remove { getDurationCompleted -= value; }
        }

        private void NotifyCompleted(TimeSpan duration)
        {
            if (getDurationCompleted != null)
                getDurationCompleted(duration);
        }
    }

}
