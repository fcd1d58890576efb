// Stand-in for the message types of the Sanford MIDI toolkit (Sanford.Multimedia.Midi), which no
// registry here serves: only the members that PlayerCore calls, written from its callers.
using System;
using System.Text;

namespace Sanford.Multimedia.Midi
{
    public enum MessageType
    {
        Channel,
        SysEx,
        Meta
    }

    public interface IMidiMessage
    {
        MessageType MessageType { get; }
    }

    public enum ChannelCommand
    {
        NoteOff = 0x80,
        NoteOn = 0x90,
        PolyPressure = 0xA0,
        Controller = 0xB0,
        ProgramChange = 0xC0,
        ChannelPressure = 0xD0,
        PitchWheel = 0xE0
    }

    /// <summary>
    /// A message of at most three bytes, with the index of the track it comes from.
    /// </summary>
    public abstract class ShortMessage : IMidiMessage
    {
        protected ShortMessage(int trackNumber)
        {
            TrackNumber = trackNumber;
        }

        public int TrackNumber { get; private set; }

        public abstract MessageType MessageType { get; }
    }

    public sealed class ChannelMessage : ShortMessage
    {
        public ChannelMessage(ChannelCommand command, int midiChannel, int data1, int data2, int trackNumber)
            : base(trackNumber)
        {
            Command = command;
            MidiChannel = midiChannel;
            Data1 = data1;
            Data2 = data2;
        }

        public ChannelCommand Command { get; private set; }
        public int MidiChannel { get; private set; }
        public int Data1 { get; private set; }
        public int Data2 { get; private set; }

        public override MessageType MessageType
        {
            get { return MessageType.Channel; }
        }

        /// <summary>
        /// The packed message as 4 bytes: status, data 1, data 2 and 0.
        /// </summary>
        public byte[] GetBytes()
        {
            return BitConverter.GetBytes((int)Command | MidiChannel | (Data1 << 8) | (Data2 << 16));
        }
    }

    public sealed class ChannelMessageBuilder
    {
        private int midiChannel, data1, data2;

        public ChannelCommand Command { get; set; }

        public ChannelMessage Result { get; private set; }

        public void Initialize(ChannelMessage message)
        {
            Command = message.Command;
            midiChannel = message.MidiChannel;
            data1 = message.Data1;
            data2 = message.Data2;
        }

        public void Build(int trackNumber)
        {
            Result = new ChannelMessage(Command, midiChannel, data1, data2, trackNumber);
        }
    }

    public sealed class SysExMessage : IMidiMessage
    {
        public MessageType MessageType
        {
            get { return MessageType.SysEx; }
        }
    }

    /// <summary>
    /// The meta event types of a standard MIDI file.
    /// </summary>
    public enum MetaType
    {
        SequenceNumber = 0x00,
        Text = 0x01,
        Copyright = 0x02,
        TrackName = 0x03,
        InstrumentName = 0x04,
        Lyric = 0x05,
        Marker = 0x06,
        CuePoint = 0x07,
        ProgramName = 0x08,
        DeviceName = 0x09,
        ChannelPrefix = 0x20,
        Port = 0x21,
        EndOfTrack = 0x2F,
        Tempo = 0x51,
        SmpteOffset = 0x54,
        TimeSignature = 0x58,
        KeySignature = 0x59,
        ProprietaryEvent = 0x7F
    }

    public sealed class MetaMessage : IMidiMessage
    {
        private static readonly Encoding Latin1 = Encoding.GetEncoding(28591);
        private readonly byte[] data;

        internal MetaMessage(MetaType metaType, byte[] data, int trackNumber, int id)
        {
            MetaType = metaType;
            this.data = data;
            TrackNumber = trackNumber;
            Id = id;
        }

        public MetaType MetaType { get; private set; }

        public int TrackNumber { get; private set; }

        /// <summary>
        /// The index of the event in its track.
        /// </summary>
        public int Id { get; private set; }

        public string Text
        {
            get { return Latin1.GetString(data); }
        }

        public MessageType MessageType
        {
            get { return MessageType.Meta; }
        }

        /// <summary>
        /// Microseconds per quarter note, for a tempo message.
        /// </summary>
        internal int Tempo
        {
            get { return (data[0] << 16) | (data[1] << 8) | data[2]; }
        }
    }

    public static class MetaTextBuilder
    {
        /// <summary>
        /// Types 0x01 to 0x0F hold text in a standard MIDI file.
        /// </summary>
        public static bool IsTextType(MetaType type)
        {
            return type >= MetaType.Text && (int)type <= 0x0F;
        }
    }
}
