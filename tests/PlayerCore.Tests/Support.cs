/*
 * Gives the player tests their shared support. Ui runs each test body on one WinForms message-loop
 * thread and waits for player events by polling, and Media writes MIDI and wav files into the temp
 * folder for the tests to load. Parallel test runs are turned off for the assembly, so tests use
 * the loop one at a time. A typical test calls Ui.RunWithPlayer, builds a file with Media, loads
 * it with Ui.Load and then waits with Until or PlayToEnd.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using PlayerCore;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PlayerCore.Tests
{
    /// <summary>
    /// Runs each test on one thread with a WinForms message loop, as a player's program does. The
    /// loop is shared: under Mono, every WindowsFormsSynchronizationContext posts to the first.
    /// </summary>
    internal static class Ui
    {
        /// <summary>
        /// Created once, on first use. A background STA thread sets up the context, signals that it
        /// is started, then pumps messages with Application.Run for the rest of the process. The
        /// call to started.Wait keeps the context variable from being returned before the thread
        /// has assigned it.
        /// </summary>
        private static readonly Lazy<SynchronizationContext> Loop = new Lazy<SynchronizationContext>(() =>
        {
            SynchronizationContext context = null;
            ManualResetEventSlim started = new ManualResetEventSlim();
            Thread thread = new Thread(() =>
            {
                context = new WindowsFormsSynchronizationContext();
                SynchronizationContext.SetSynchronizationContext(context);
                started.Set();
                Application.Run();
            });
            // The thread is a background thread, so its endless loop does not keep the test
            // process alive.
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            started.Wait();
            return context;
        });

        /// <summary>
        /// Posts the body to the loop thread and blocks the calling thread until the body finishes.
        /// Because the loop's context is current on that thread, each await in the body resumes
        /// there. Exceptions are caught inside the posted delegate and given to the task, and
        /// GetResult rethrows them on the test thread, so a failed assertion fails the test.
        /// </summary>
        public static void Run(Func<Task> body)
        {
            TaskCompletionSource<bool> done = new TaskCompletionSource<bool>();
            Loop.Value.Post(async delegate
            {
                try
                {
                    await body();
                    done.SetResult(true);
                }
                catch (Exception ex)
                {
                    done.SetException(ex);
                }
            }, null);
            done.Task.GetAwaiter().GetResult();
        }

        /// <summary>
        /// Runs the body with a new player, disposed after it.
        /// </summary>
        public static void RunWithPlayer(Func<MultiPlayerCore, Task> body)
        {
            Run(async () =>
            {
                // The player is created on the loop thread and disposed even when the body throws.
                using (MultiPlayerCore player = new MultiPlayerCore())
                    await body(player);
            });
        }

        /// <summary>
        /// Plays the loaded file until CurrentTrackCompleted and gives the seconds it took.
        /// </summary>
        public static async Task<double> PlayToEnd(MultiPlayerCore player)
        {
            bool completed = false;
            EventHandler handler = (sender, e) => completed = true;
            // The handler is attached before Play, so an early completion still counts. The
            // measured time includes start-up and up to one 10 ms poll past the end.
            player.CurrentTrackCompleted += handler;
            Stopwatch watch = Stopwatch.StartNew();
            player.Play();
            await Until(() => completed);
            player.CurrentTrackCompleted -= handler;
            return watch.Elapsed.TotalSeconds;
        }

        /// <summary>
        /// Checks the condition before any delay, so a condition that is already true returns at
        /// once. Otherwise it polls every 10 ms and yields to the loop between checks so player
        /// events can run. It throws TimeoutException once the limit has passed.
        /// </summary>
        public static async Task Until(Func<bool> condition, int timeoutMilliseconds = 5000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.ElapsedMilliseconds > timeoutMilliseconds)
                    throw new TimeoutException();
                await Task.Delay(10);
            }
        }

        /// <summary>
        /// Loads the file and gives the length that IsReadyToStart brings.
        /// </summary>
        public static async Task<double> Load(MultiPlayerCore player, string path)
        {
            double? length = null;
            ReadyHandler ready = seconds => length = seconds;
            // The handler is attached before LoadAsync, so a ready event raised during the call is
            // not missed.
            player.IsReadyToStart += ready;
            player.LoadAsync(new FileInfo(path));
            await Until(() => length != null);
            player.IsReadyToStart -= ready;
            return length.Value;
        }
    }

    /// <summary>
    /// Writes small media files: standard MIDI files of 96 ticks a quarter note, and silent wavs.
    /// </summary>
    internal static class Media
    {
        public static byte[] Event(int delta, params int[] bytes)
        {
            // Writes the delta time in MIDI variable-length form, followed by the given bytes,
            // each cut to its low 8 bits.
            return VariableLength(delta).Concat(bytes.Select(b => (byte)b)).ToArray();
        }

        public static byte[] Meta(int delta, int type, string text)
        {
            return Meta(delta, type, Encoding.GetEncoding(28591).GetBytes(text));
        }

        public static byte[] Tempo(int delta, int microseconds)
        {
            // Builds a set-tempo meta event, type 0x51, holding microseconds per quarter note in
            // three big-endian bytes. For example, 100000 gives 01 86 A0.
            return Meta(delta, 0x51, new[] { (byte)(microseconds >> 16), (byte)(microseconds >> 8), (byte)microseconds });
        }

        /// <summary>
        /// A track named <paramref name="name"/> on one channel: a program change, channel volume
        /// 100, then notes of <paramref name="step"/> ticks.
        /// </summary>
        public static byte[] Notes(string name, int channel, int program, int count, int step)
        {
            List<byte[]> events = new List<byte[]> { Meta(0, 3, name), Event(0, 0xC0 | channel, program), Event(0, 0xB0 | channel, 11, 100) };
            // Note numbers cycle through 60 to 64 at velocity 90. Each note off comes step ticks
            // after its note on, and the next note on follows at delta 0, so the track spans count
            // × step ticks; for example, 10 × 96 = 960.
            for (int i = 0; i < count; i++)
            {
                events.Add(Event(0, 0x90 | channel, 60 + i % 5, 90));
                events.Add(Event(step, 0x80 | channel, 60 + i % 5, 0));
            }
            return Track(events.ToArray());
        }

        public static byte[] Track(params byte[][] events)
        {
            // Appends the end-of-track event at delta 0, then puts MTrk and the body length, as
            // four big-endian bytes, in front of the body.
            byte[] body = events.SelectMany(e => e).Concat(new byte[] { 0, 0xFF, 0x2F, 0 }).ToArray();
            return Encoding.ASCII.GetBytes("MTrk").Concat(BigEndian(body.Length, 4)).Concat(body).ToArray();
        }

        public static string Midi(string extension, params byte[][] tracks)
        {
            // The header uses format 1, so all tracks play at once, and gives the track count from
            // the arguments.
            byte[] header = Encoding.ASCII.GetBytes("MThd").Concat(BigEndian(6, 4)).Concat(BigEndian(1, 2))
                .Concat(BigEndian(tracks.Length, 2)).Concat(BigEndian(96, 2)).ToArray();
            return Write(extension, header.Concat(tracks.SelectMany(t => t)).ToArray());
        }

        /// <summary>
        /// The karaoke song: 960 ticks, 480 at 0.1 s a quarter note then 480 at 0.2 s, so 1.5 s;
        /// track 1 "Basse" plays program 40 on channel 0, track 2 "Piano" program 0 on channel 1,
        /// and track 3 holds the lyrics.
        /// </summary>
        public static string Song(string extension = ".kar")
        {
            // Both note tracks span 960 ticks (10 × 96 and 20 × 48). The lyric events sit 96 ticks
            // apart, from tick 0 to 768, and their backslash and slash prefixes are the block and
            // line marks that the lyric test expects to be stripped.
            return Midi(extension,
                Track(Meta(0, 3, "Song"), Tempo(0, 100000), Tempo(480, 200000)),
                Notes("Basse", 0, 40, 10, 96),
                Notes("Piano", 1, 0, 20, 48),
                Track(Meta(0, 3, "Words"), Meta(0, 1, "@KMIDI KARAOKE FILE"), Meta(0, 1, "@TSong"),
                    Meta(0, 1, "\\Hel"), Meta(96, 1, "lo "), Meta(96, 1, "/wor"), Meta(96, 1, "ld "),
                    Meta(96, 1, "/sing "), Meta(96, 1, "a "), Meta(96, 1, "\\song "), Meta(96, 1, "to"), Meta(96, 1, "/day")));
        }

        public static string Wav(double seconds, string extension = ".wav")
        {
            // For example, 0.5 s gives 4000 samples, which is 8000 bytes of zeros.
            int samples = (int)(8000 * seconds);
            // PCM, mono, 8000 samples a second of 16 bits.
            byte[] format = Little(1, 2).Concat(Little(1, 2)).Concat(Little(8000, 4)).Concat(Little(16000, 4)).Concat(Little(2, 2)).Concat(Little(16, 2)).ToArray();
            byte[] body = Encoding.ASCII.GetBytes("WAVEfmt ").Concat(Little(16, 4)).Concat(format)
                .Concat(Encoding.ASCII.GetBytes("data")).Concat(Little(samples * 2, 4)).Concat(new byte[samples * 2]).ToArray();
            // The RIFF size counts only the body, not the RIFF tag or the size field itself. For
            // 0.5 s it is 8 + 4 + 16 + 4 + 4 + 8000 = 8036.
            return Write(extension, Encoding.ASCII.GetBytes("RIFF").Concat(Little(body.Length, 4)).Concat(body).ToArray());
        }

        private static byte[] Meta(int delta, int type, byte[] data)
        {
            // Frames a meta event as the delta, FF, the type, the data length in variable-length
            // form, and then the data.
            return Event(delta, 0xFF, type).Concat(VariableLength(data.Length)).Concat(data).ToArray();
        }

        private static string Write(string extension, byte[] bytes)
        {
            // A new GUID name in the temp folder keeps the files from different calls apart.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + extension);
            File.WriteAllBytes(path, bytes);
            return path;
        }

        /// <summary>
        /// Builds a MIDI variable-length quantity: seven bits per byte, most significant first,
        /// with the high bit set on every byte but the last. For example, 480 gives 83 60, and 0
        /// gives a single 00.
        /// </summary>
        private static IEnumerable<byte> VariableLength(int value)
        {
            List<byte> bytes = new List<byte> { (byte)(value & 0x7F) };
            for (value >>= 7; value > 0; value >>= 7)
                bytes.Insert(0, (byte)(0x80 | (value & 0x7F)));
            return bytes;
        }

        private static byte[] BigEndian(int value, int count)
        {
            // Reverses the low-byte-first result of Little.
            return Little(value, count).Reverse().ToArray();
        }

        private static byte[] Little(int value, int count)
        {
            // On a little-endian machine BitConverter puts the low byte first, so Take keeps the
            // low count bytes and cuts off any higher ones.
            return BitConverter.GetBytes(value).Take(count).ToArray();
        }
    }
}
