/*
 * Relays channel messages handed to it by code in this assembly to subscribers of MessageSent,
 * wrapping each message in event args; disposing drops all subscribers.
 */
using System;
using Sanford.Multimedia.Midi;

namespace PlayerCore.Managers
{
    public class PianoManager : MidiManager
    {
        public PianoManager(Sequence sequence)
            : base(sequence)
        {
        }

        internal void SendMessage(ChannelMessage message)
        {
            // With no subscriber the message is dropped.
            if (MessageSent != null)
            {
                MessageSent(this, new ChannelMessageEventArgs(message));
            }
        }

        public event EventHandler<ChannelMessageEventArgs> MessageSent;


        #region IDisposable Members

        public override void Dispose()
        {
            MessageSent = null;
        }
        #endregion
    }
}
