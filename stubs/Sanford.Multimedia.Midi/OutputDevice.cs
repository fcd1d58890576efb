// Stand-in for the MIDI output device of the Sanford MIDI toolkit (Sanford.Multimedia.Midi): a
// device, so a plain stand-in with no sound. There is one device, and it keeps what it was sent.
using System;
using System.Collections.Generic;

namespace Sanford.Multimedia.Midi
{
    public sealed class OutputDevice : IDisposable
    {
        public OutputDevice(int deviceID)
        {
            if (deviceID < 0 || deviceID >= DeviceCount)
                throw new ArgumentOutOfRangeException("deviceID");
            Sent = new List<ChannelMessage>();
            LastOpened = this;
        }

        public static int DeviceCount
        {
            get { return 1; }
        }

        /// <summary>
        /// The device opened last, so that a caller can read what it was sent.
        /// </summary>
        public static OutputDevice LastOpened { get; private set; }

        public List<ChannelMessage> Sent { get; private set; }

        public bool IsClosed { get; private set; }

        public void Send(ChannelMessage message)
        {
            if (IsClosed)
                throw new ObjectDisposedException("OutputDevice");
            lock (Sent)
                Sent.Add(message);
        }

        /// <summary>
        /// No note sounds on this stand-in, so there is nothing to silence.
        /// </summary>
        public void Reset()
        {
        }

        public void Close()
        {
            IsClosed = true;
        }

        public void Dispose()
        {
            Close();
        }
    }
}
