// Stand-in for the sequence, track and event types of the Sanford MIDI toolkit
// (Sanford.Multimedia.Midi), which no registry here serves. It reads standard MIDI files by
// handing on to NAudio.Midi.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;

namespace Sanford.Multimedia.Midi
{
    public sealed class MidiEvent
    {
        internal MidiEvent(IMidiMessage message, int absoluteTicks)
        {
            MidiMessage = message;
            AbsoluteTicks = absoluteTicks;
        }

        public IMidiMessage MidiMessage { get; private set; }

        internal int AbsoluteTicks { get; private set; }
    }

    /// <summary>
    /// A track's events in the file's order, without its end of track, whose tick is its length.
    /// </summary>
    public sealed class Track
    {
        private readonly List<MidiEvent> events = new List<MidiEvent>();

        internal int Length { get; set; }

        internal void Add(MidiEvent midiEvent)
        {
            events.Add(midiEvent);
            Length = Math.Max(Length, midiEvent.AbsoluteTicks);
        }

        public int Count
        {
            get { return events.Count; }
        }

        public MidiEvent GetMidiEvent(int index)
        {
            return events[index];
        }

        public IEnumerable<MidiEvent> Iterator()
        {
            return events;
        }
    }

    public sealed class Sequence : IDisposable
    {
        internal const int DefaultTempo = 500000;

        private List<Track> tracks = new List<Track>();

        public event EventHandler<AsyncCompletedEventArgs> LoadCompleted;

        public int Format { get; set; }

        /// <summary>
        /// Ticks per quarter note.
        /// </summary>
        internal int Division { get; private set; }

        /// <summary>
        /// Every track's events, by tick, then by track, then in the track's order.
        /// </summary>
        internal IList<MidiEvent> Events { get; private set; }

        public bool IsBusy { get; private set; }

        public int Count
        {
            get { return tracks.Count; }
        }

        public Track this[int index]
        {
            get { return tracks[index]; }
        }

        /// <summary>
        /// Reads the file in the background; LoadCompleted comes back on the caller's context, and
        /// a file that reads replaces the tracks.
        /// </summary>
        public void LoadAsync(string fileName)
        {
            if (IsBusy)
                throw new InvalidOperationException("A load is already running.");
            IsBusy = true;
            AsyncOperation operation = AsyncOperationManager.CreateOperation(null);
            ThreadPool.QueueUserWorkItem(delegate
            {
                NAudio.Midi.MidiFile file = null;
                List<Track> loaded = null;
                Exception error = null;
                try
                {
                    file = new NAudio.Midi.MidiFile(fileName, false);
                    loaded = Enumerable.Range(0, file.Tracks).Select(i => ReadTrack(file.Events[i], i)).ToList();
                }
                catch (Exception ex)
                {
                    error = ex;
                }
                operation.PostOperationCompleted(delegate
                {
                    if (error == null)
                    {
                        tracks = loaded;
                        Format = file.FileFormat;
                        Division = file.DeltaTicksPerQuarterNote;
                        Events = tracks.SelectMany(track => track.Iterator()).OrderBy(e => e.AbsoluteTicks).ToList();
                    }
                    IsBusy = false;
                    if (LoadCompleted != null)
                        LoadCompleted(this, new AsyncCompletedEventArgs(error, false, null));
                }, null);
            });
        }

        private static Track ReadTrack(IList<NAudio.Midi.MidiEvent> events, int trackNumber)
        {
            Track track = new Track();
            foreach (NAudio.Midi.MidiEvent e in events)
            {
                int ticks = (int)e.AbsoluteTime;
                if (e is NAudio.Midi.MetaEvent)
                {
                    MetaType type = (MetaType)((NAudio.Midi.MetaEvent)e).MetaEventType;
                    if (type == MetaType.EndOfTrack)
                        track.Length = Math.Max(track.Length, ticks);
                    else
                        track.Add(new MidiEvent(new MetaMessage(type, MetaData(e), trackNumber, track.Count), ticks));
                }
                else if (e is NAudio.Midi.SysexEvent)
                {
                    track.Add(new MidiEvent(new SysExMessage(), ticks));
                }
                else
                {
                    int message = e.GetAsShortMessage();
                    track.Add(new MidiEvent(new ChannelMessage((ChannelCommand)(message & 0xF0), message & 0x0F,
                        (message >> 8) & 0x7F, (message >> 16) & 0x7F, trackNumber), ticks));
                }
            }
            return track;
        }

        /// <summary>
        /// The data bytes of a meta event, taken from its export: delta time 0, 0xFF, type, length.
        /// </summary>
        private static byte[] MetaData(NAudio.Midi.MidiEvent e)
        {
            MemoryStream stream = new MemoryStream();
            long time = e.AbsoluteTime;
            e.Export(ref time, new BinaryWriter(stream));
            byte[] bytes = stream.ToArray();
            int start = 3;
            while ((bytes[start++] & 0x80) != 0)
            {
            }
            return bytes.Skip(start).ToArray();
        }

        /// <summary>
        /// The length in ticks of the longest track.
        /// </summary>
        public int GetLength()
        {
            return tracks.Count == 0 ? 0 : tracks.Max(track => track.Length);
        }

        /// <summary>
        /// The length in seconds, by the tempo messages of the file.
        /// </summary>
        public double GetSeconds()
        {
            if (Events == null)
                return 0;
            double microseconds = 0;
            int tempo = DefaultTempo, last = 0;
            foreach (MidiEvent e in Events)
            {
                MetaMessage meta = e.MidiMessage as MetaMessage;
                if (meta != null && meta.MetaType == MetaType.Tempo)
                {
                    microseconds += (double)(e.AbsoluteTicks - last) * tempo / Division;
                    last = e.AbsoluteTicks;
                    tempo = meta.Tempo;
                }
            }
            microseconds += (double)(GetLength() - last) * tempo / Division;
            return microseconds / 1000000;
        }

        public void Dispose()
        {
            tracks = new List<Track>();
            Events = null;
        }
    }
}
