/*
 * Abstract bases that keep the MIDI sequence as a protected field, with the core variant also
 * keeping the output device; every concrete subclass supplies its own Dispose.
 */
using System;
using Sanford.Multimedia.Midi;

namespace PlayerCore.Managers
{
    public abstract class MidiManager : IDisposable
    {
        protected Sequence sequence;

        public abstract void Dispose();

        public MidiManager(Sequence sequence)
        {
            this.sequence = sequence;
        }
    }

    public abstract class MidiCoreManager : MidiManager
    {
        protected OutputDevice device;

        public MidiCoreManager(
            OutputDevice device,
            Sequence sequence)
            : base(sequence)
        {
            this.device = device;
        }
    }
}
