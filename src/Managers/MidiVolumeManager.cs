using System;
using System.Collections.Generic;
using Sanford.Multimedia.Midi;

namespace PlayerCore.Managers
{
    internal class MidiVolumeManager : MidiCoreManager, IVolumeManager
    {
        #region fields and properties
        private bool forceVolume;
        /// <summary>
        /// Allows you to force the volume of all the tracks at the same point (used for volume slider)
        /// </summary>
        public bool ForceVolume
        {
            get { return forceVolume; }
            set
            {
                forceVolume = value;

                if (forceVolume)
                {
                    OnForceVolume();
                }
                else
                {
                    OnUnforceVolume();
                }
            }
        }



        /// <summary>
        /// Volume applied to all 16 channels while ForceVolume is on; 0 to 127, rescaled from
        /// VolumePercentage.
        /// </summary>
        private int midiVolume = VolumeHelper.VOLUME_MAX; //max value for volume, no event is sent because 127 is the default value
        /// <summary>
        /// Dictionary containing the last volume channel event.
        /// Key : Channel
        /// Value : last volume value on the channel, written in the file.
        /// </summary>
        private Dictionary<int, int> lastVolumeInFile = new Dictionary<int, int>();

        private double currentVolumePrc = 100d;
        /// <summary>
        /// Percentage volume when the force volume mode is enabled
        /// </summary>
        public double VolumePercentage
        {
            get { return currentVolumePrc; }
            set
            {
                currentVolumePrc = value;
                ChangeVolume(value);
            }
        }
        #endregion

        #region ctor

        public MidiVolumeManager(OutputDevice device, Sequence sequence)
            : base(device, sequence)
        {
        }
        #endregion

        /// <summary>
        /// Reset to default volume state
        /// </summary>
        public void Reset()
        {
            midiVolume = VolumeHelper.VOLUME_MAX;
            lastVolumeInFile.Clear();
            // Fills all 16 MIDI channels with 127, so unforcing resets every channel even when the
            // file never sets a volume.
            for (int i = 0; i < 16; i++)
            {
                lastVolumeInFile.Add(i, VolumeHelper.VOLUME_MAX);
            }
        }

        #region IDisposable Members

        public override void Dispose()
        {
            lastVolumeInFile.Clear();
        }
        #endregion

        #region midi metamessage processors
        /// <summary>
        /// The volume was found in the file, sending to the midi device
        /// </summary>
        /// <param name="message"></param>
        internal void VolumeModificationGot(ChannelMessage message)
        {
            // Remembers the file's own volume per channel, so turning ForceVolume off can restore
            // it.
            if (lastVolumeInFile.ContainsKey(message.MidiChannel))
            {
                lastVolumeInFile[message.MidiChannel] = message.Data2;
            }
            else
            {
                lastVolumeInFile.Add(message.MidiChannel, message.Data2);
            }


            // While forcing, the file's volume is recorded but not sent, so the slider value stays
            // in effect.
            if (!forceVolume)
            {
                device.Send(message);
            }
        }
        #endregion

        #region volume methods
        /// <summary>
        /// Notify the force volume state
        /// </summary>
        private void OnForceVolume()
        {
            for (int i = 0; i < 16; i++)
            {
                VolumeHelper.Helper.SetVolume(device, midiVolume, i);
            }
        }

        /// <summary>
        /// Changes midi volume event, using percentage
        /// </summary>
        /// <param name="percentage">percentage to apply on the max volume</param>
        private void ChangeVolume(double percentage)
        {
            // Values above 100 are capped; negative values are not, and go through as they are.
            if (percentage > 100d)
            {
                percentage = 100d;
            }

            // Maps 0..100 to 0..127; for example 50% gives 63.5, which Convert.ToInt32 rounds to
            // even, 64.
            midiVolume = Convert.ToInt32(percentage * VolumeHelper.VOLUME_MAX / 100d);

            if (forceVolume)
            {
                OnForceVolume();
            }
        }

        /// <summary>
        /// Resets the midi event for volume on all the channels,
        /// only if they were found in the file read
        /// </summary>
        private void OnUnforceVolume()
        {
            // Only channels recorded since the last Reset or seen in the file are restored; any
            // others keep the forced value.
            foreach (var item in lastVolumeInFile.Keys)
            {
                VolumeHelper.Helper.SetVolume(device, lastVolumeInFile[item], item);
            }
        }
        #endregion
    }
}
