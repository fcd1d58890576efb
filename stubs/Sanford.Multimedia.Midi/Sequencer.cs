// Stand-in for the sequencer of the Sanford MIDI toolkit (Sanford.Multimedia.Midi), which no
// registry here serves: it plays a sequence on its own clock and raises the events it plays.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace Sanford.Multimedia.Midi
{
    public class ChannelMessageEventArgs : EventArgs
    {
        public ChannelMessageEventArgs(ChannelMessage message)
        {
            Message = message;
        }

        public ChannelMessage Message { get; private set; }
    }

    public class MetaMessageEventArgs : EventArgs
    {
        public MetaMessageEventArgs(MetaMessage message)
        {
            Message = message;
        }

        public MetaMessage Message { get; private set; }
    }

    public class SysExMessageEventArgs : EventArgs
    {
        public SysExMessageEventArgs(SysExMessage message)
        {
            Message = message;
        }

        public SysExMessage Message { get; private set; }
    }

    public class ChasedEventArgs : EventArgs
    {
        public ChasedEventArgs(ICollection<ChannelMessage> messages)
        {
            Messages = messages;
        }

        public ICollection<ChannelMessage> Messages { get; private set; }
    }

    public class StoppedEventArgs : EventArgs
    {
        public StoppedEventArgs(ICollection<ChannelMessage> messages)
        {
            Messages = messages;
        }

        public ICollection<ChannelMessage> Messages { get; private set; }
    }

    /// <summary>
    /// Plays by the ticks, the division and the tempo in force. The clock ticks on the thread pool;
    /// where the sequencer was made under a synchronization context, the events are played there.
    /// </summary>
    public sealed class Sequencer : IDisposable
    {
        private readonly object gate = new object();
        private readonly SynchronizationContext context = SynchronizationContext.Current;
        private readonly Stopwatch watch = Stopwatch.StartNew();
        private readonly Timer clock;
        private readonly Dictionary<int, ChannelMessage> soundingNotes = new Dictionary<int, ChannelMessage>();
        private IList<MidiEvent> events;
        private int next;
        private double position;
        private double lastMicroseconds;
        private bool playing;
        private int tickPosted;

        public event EventHandler<ChannelMessageEventArgs> ChannelMessagePlayed;
        public event EventHandler<MetaMessageEventArgs> MetaMessagePlayed;
        public event EventHandler<SysExMessageEventArgs> SysExMessagePlayed;
        public event EventHandler<ChasedEventArgs> Chased;
        public event EventHandler<StoppedEventArgs> Stopped;
        public event EventHandler PlayingCompleted;
        /// <summary>
        /// Raised with the file's tempo when a tempo message is played or chased.
        /// </summary>
        public event Action<int> TempoChanged;

        public Sequencer()
        {
            Tempo = Sequence.DefaultTempo;
            clock = new Timer(delegate { ClockTicked(); });
        }

        public Sequence Sequence { get; set; }

        /// <summary>
        /// Microseconds per quarter note.
        /// </summary>
        public int Tempo { get; set; }

        /// <summary>
        /// In ticks. Setting it stops the sounding notes, chases the program, controller and tempo
        /// state at that point, and goes on playing from there.
        /// </summary>
        public int Position
        {
            get { return (int)position; }
            set
            {
                lock (gate)
                {
                    bool wasPlaying = playing;
                    Stop();
                    events = Sequence.Events ?? new MidiEvent[0];
                    position = value;
                    for (next = 0; next < events.Count && events[next].AbsoluteTicks < value; next++)
                    {
                    }
                    Chase();
                    if (wasPlaying)
                        Continue();
                }
            }
        }

        public void Start()
        {
            lock (gate)
            {
                Position = 0;
                Continue();
            }
        }

        public void Continue()
        {
            lock (gate)
            {
                if (playing || Sequence == null || Sequence.Events == null)
                    return;
                if (events != Sequence.Events)
                    Position = (int)position;
                playing = true;
                lastMicroseconds = watch.Elapsed.TotalMilliseconds * 1000;
                clock.Change(0, 10);
            }
        }

        public void Stop()
        {
            lock (gate)
            {
                playing = false;
                clock.Change(Timeout.Infinite, Timeout.Infinite);
                List<ChannelMessage> noteOffs = new List<ChannelMessage>();
                foreach (ChannelMessage note in soundingNotes.Values)
                    noteOffs.Add(new ChannelMessage(ChannelCommand.NoteOff, note.MidiChannel, note.Data1, 0, note.TrackNumber));
                soundingNotes.Clear();
                if (Stopped != null)
                    Stopped(this, new StoppedEventArgs(noteOffs));
            }
        }

        public void Dispose()
        {
            lock (gate)
            {
                playing = false;
                clock.Dispose();
            }
        }

        private void ClockTicked()
        {
            if (context == null)
                Tick();
            else if (Interlocked.Exchange(ref tickPosted, 1) == 0)
                context.Post(delegate { tickPosted = 0; Tick(); }, null);
        }

        /// <summary>
        /// Moves the position on by the time gone since the last tick, playing each event reached.
        /// </summary>
        private void Tick()
        {
            lock (gate)
            {
                double now = watch.Elapsed.TotalMilliseconds * 1000;
                double microseconds = now - lastMicroseconds;
                lastMicroseconds = now;
                while (playing)
                {
                    int target = next < events.Count ? events[next].AbsoluteTicks : Sequence.GetLength();
                    double needed = Math.Max(0, (target - position) * Tempo / Sequence.Division);
                    if (needed > microseconds)
                    {
                        position += microseconds * Sequence.Division / Tempo;
                        return;
                    }
                    microseconds -= needed;
                    position = Math.Max(position, target);
                    if (next < events.Count)
                    {
                        Play(events[next++]);
                    }
                    else
                    {
                        playing = false;
                        clock.Change(Timeout.Infinite, Timeout.Infinite);
                        if (PlayingCompleted != null)
                            PlayingCompleted(this, EventArgs.Empty);
                    }
                }
            }
        }

        private void Play(MidiEvent midiEvent)
        {
            ChannelMessage channelMessage = midiEvent.MidiMessage as ChannelMessage;
            MetaMessage metaMessage = midiEvent.MidiMessage as MetaMessage;
            if (channelMessage != null)
            {
                int key = channelMessage.MidiChannel * 128 + channelMessage.Data1;
                if (channelMessage.Command == ChannelCommand.NoteOn && channelMessage.Data2 > 0)
                    soundingNotes[key] = channelMessage;
                else if (channelMessage.Command == ChannelCommand.NoteOn || channelMessage.Command == ChannelCommand.NoteOff)
                    soundingNotes.Remove(key);
                if (ChannelMessagePlayed != null)
                    ChannelMessagePlayed(this, new ChannelMessageEventArgs(channelMessage));
            }
            else if (metaMessage != null)
            {
                if (metaMessage.MetaType == MetaType.Tempo)
                    ChangeTempo(metaMessage.Tempo);
                if (MetaMessagePlayed != null)
                    MetaMessagePlayed(this, new MetaMessageEventArgs(metaMessage));
            }
            else if (SysExMessagePlayed != null)
            {
                SysExMessagePlayed(this, new SysExMessageEventArgs((SysExMessage)midiEvent.MidiMessage));
            }
        }

        private void ChangeTempo(int tempo)
        {
            Tempo = tempo;
            if (TempoChanged != null)
                TempoChanged(tempo);
        }

        /// <summary>
        /// Raises Chased with the last program change of each channel and the last value of each
        /// controller before the position, in the file's order, and plays the tempo in force there.
        /// </summary>
        private void Chase()
        {
            HashSet<int> seen = new HashSet<int>();
            List<ChannelMessage> state = new List<ChannelMessage>();
            MetaMessage tempo = null;
            for (int i = next - 1; i >= 0; i--)
            {
                ChannelMessage message = events[i].MidiMessage as ChannelMessage;
                MetaMessage meta = events[i].MidiMessage as MetaMessage;
                // Only program changes and controllers are chased here; the toolkit's chaser also
                // restores pitch wheel, channel pressure and poly pressure.
                if (message != null && (message.Command == ChannelCommand.ProgramChange || message.Command == ChannelCommand.Controller))
                {
                    int key = message.MidiChannel * 256 + (message.Command == ChannelCommand.Controller ? message.Data1 : 128);
                    if (seen.Add(key))
                        state.Insert(0, message);
                }
                else if (tempo == null && meta != null && meta.MetaType == MetaType.Tempo)
                {
                    tempo = meta;
                }
            }
            if (tempo != null)
                ChangeTempo(tempo.Tempo);
            if (Chased != null)
                Chased(this, new ChasedEventArgs(state));
        }
    }
}
