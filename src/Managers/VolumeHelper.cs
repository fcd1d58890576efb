/*
 * Keeps a volume and a stopped flag for each of the 16 MIDI channels in one shared instance, and
 * sends them to an output device as controller messages. SetVolume and StopChannel/StartChannel
 * share the stored volume, so stopping a channel keeps its last volume for restoring.
 */
using Sanford.Multimedia.Midi;

namespace PlayerCore.Managers
{
    class VolumeHelper
    {
        public const int VOLUME_MAX = 127;
        public const int VALUE_PARAM_VOLUME = 11;
    
    
        static VolumeHelper helper;
        public static VolumeHelper Helper
        {
            get
            {
                if (helper == null) { helper = new VolumeHelper(); }
                return helper;
            }
        }    
        
        private VolumeHelper() 
        {
            // Field initializers run before this body, so both arrays already exist here. Every
            // channel starts at 127, the largest 7-bit MIDI data value.
            for (int i = 0; i < volumes.Length; i++)
            {
                volumes[i] = VOLUME_MAX;
            }
        }

        bool[] stopped = new bool[16];
        int[] volumes = new int[16];

        public void SetVolume(OutputDevice device, int volume, int midiChannel)
        {
            // While a channel is stopped, the new volume is only stored and is sent by
            // StartChannel. A channel outside 0–15 throws on the array access.
            if (!stopped[midiChannel])
                setVolume(device, volume, midiChannel);
            else
                volumes[midiChannel] = volume;
        }

        private void setVolume(OutputDevice device, int volume, int midiChannel)
        {
            volumes[midiChannel] = volume;
            device.Send(new ChannelMessage(ChannelCommand.Controller, midiChannel, VALUE_PARAM_VOLUME, volume, midiChannel));
        }

        public void StopChannel(OutputDevice device, int midiChannel)
        {
            // The flag is set before sending zero, so later SetVolume calls keep the channel
            // silent; the stored volume is kept for StartChannel.
            stopped[midiChannel] = true;
            device.Send(new ChannelMessage(ChannelCommand.Controller, midiChannel, VALUE_PARAM_VOLUME, 0, midiChannel));
        }

        public void StartChannel(OutputDevice device, int midiChannel)
        {
            stopped[midiChannel] = false;
            this.setVolume(device, volumes[midiChannel], midiChannel);
        }
    }
}
