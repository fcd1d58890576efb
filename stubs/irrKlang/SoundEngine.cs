// Stand-in for the irrKlang sound engine (namespace IrrKlang), which no registry here serves. An
// engine is a renderer and a device, so this one plays no audio out; but a source's length is read
// from the file itself, and a sound's position moves with time and its playback speed.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace IrrKlang
{
    public enum StreamMode
    {
        Streaming
    }

    public enum StopEventCause
    {
        SoundFinishedPlaying,
        SoundStoppedByUser
    }

    public interface ISoundStopEventReceiver
    {
        void OnSoundStopped(ISound sound, StopEventCause reason, object userData);
    }

    public class ISoundSource : IDisposable
    {
        internal ISoundSource(string name, uint playLength)
        {
            Name = name;
            PlayLength = playLength;
        }

        public string Name { get; private set; }

        internal uint PlayLength { get; private set; }

        public void Dispose()
        {
        }
    }

    public class ISoundEngine
    {
        private readonly SynchronizationContext context = SynchronizationContext.Current;
        private readonly List<ISound> sounds = new List<ISound>();
        private Timer clock;

        public ISoundEngine()
        {
            SoundVolume = 1;
        }

        /// <summary>
        /// 0 to 1.
        /// </summary>
        public float SoundVolume { get; set; }

        /// <summary>
        /// Null for a file whose length can't be read.
        /// </summary>
        public ISoundSource AddSoundSourceFromFile(string soundFileName, StreamMode mode, bool preload)
        {
            try
            {
                return new ISoundSource(soundFileName, (uint)AudioFile.GetLength(soundFileName).TotalMilliseconds);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// A source holds only its name and length, so the engine keeps none to remove.
        /// </summary>
        public void RemoveAllSoundSources()
        {
        }

        public ISound Play2D(ISoundSource source, bool playLooped, bool startPaused, bool enableSoundEffects)
        {
            ISound sound = new ISound(this, source.PlayLength, playLooped, startPaused);
            lock (sounds)
            {
                sounds.Add(sound);
                if (clock == null)
                    clock = new Timer(delegate { FinishSounds(); }, null, 10, 10);
            }
            return sound;
        }

        /// <summary>
        /// Stops the clock that ends the sounds.
        /// </summary>
        public void Dispose()
        {
            lock (sounds)
            {
                if (clock != null)
                    clock.Dispose();
                clock = null;
            }
        }

        private void FinishSounds()
        {
            List<ISound> playing;
            lock (sounds)
                playing = new List<ISound>(sounds);
            foreach (ISound sound in playing)
            {
                if (sound.AtEnd())
                    End(sound, StopEventCause.SoundFinishedPlaying);
            }
        }

        /// <summary>
        /// Ends a sound once and tells its receiver why, on the thread that made the engine.
        /// </summary>
        internal void End(ISound sound, StopEventCause cause)
        {
            lock (sounds)
            {
                if (!sounds.Remove(sound))
                    return;
            }
            ISoundStopEventReceiver receiver = sound.Finish();
            if (receiver == null)
                return;
            if (context == null)
                receiver.OnSoundStopped(sound, cause, null);
            else
                context.Post(delegate { receiver.OnSoundStopped(sound, cause, null); }, null);
        }
    }

    public class ISound : IDisposable
    {
        private readonly ISoundEngine engine;
        private readonly bool looped;
        private readonly Stopwatch clock = new Stopwatch();
        private double position;
        private float speed = 1;
        private bool finished;
        private ISoundStopEventReceiver receiver;

        internal ISound(ISoundEngine engine, uint playLength, bool looped, bool paused)
        {
            this.engine = engine;
            PlayLength = playLength;
            this.looped = looped;
            Paused = paused;
        }

        /// <summary>
        /// In milliseconds.
        /// </summary>
        public uint PlayLength { get; private set; }

        public bool Finished
        {
            get { lock (this) return finished; }
        }

        public bool Paused
        {
            get { lock (this) return !clock.IsRunning; }
            set
            {
                lock (this)
                {
                    position = Position();
                    clock.Reset();
                    if (!value && !finished)
                        clock.Start();
                }
            }
        }

        /// <summary>
        /// In milliseconds.
        /// </summary>
        public uint PlayPosition
        {
            get { lock (this) return (uint)Position(); }
            set
            {
                lock (this)
                {
                    position = Math.Min(value, PlayLength);
                    if (clock.IsRunning)
                        clock.Restart();
                }
            }
        }

        public float PlaybackSpeed
        {
            get { lock (this) return speed; }
            set
            {
                lock (this)
                {
                    position = Position();
                    if (clock.IsRunning)
                        clock.Restart();
                    speed = value;
                }
            }
        }

        public void setSoundStopEventReceiver(ISoundStopEventReceiver receiver)
        {
            lock (this)
                this.receiver = receiver;
        }

        public void Stop()
        {
            engine.End(this, StopEventCause.SoundStoppedByUser);
        }

        public void Dispose()
        {
            Stop();
        }

        internal bool AtEnd()
        {
            lock (this)
                return clock.IsRunning && !looped && Position() >= PlayLength;
        }

        internal ISoundStopEventReceiver Finish()
        {
            lock (this)
            {
                position = Position();
                clock.Reset();
                finished = true;
                return receiver;
            }
        }

        private double Position()
        {
            double played = position + clock.Elapsed.TotalMilliseconds * speed;
            if (looped && PlayLength > 0)
                return played % PlayLength;
            return Math.Min(played, PlayLength);
        }
    }

    /// <summary>
    /// Reads a sound file's length: wav through NAudio.Core, mp3 through NLayer, ogg through
    /// NVorbis, and flac from its STREAMINFO header.
    /// </summary>
    internal static class AudioFile
    {
        internal static TimeSpan GetLength(string fileName)
        {
            switch (Path.GetExtension(fileName).ToLowerInvariant())
            {
                case ".wav":
                    using (NAudio.Wave.WaveFileReader reader = new NAudio.Wave.WaveFileReader(fileName))
                        return reader.TotalTime;
                case ".mp3":
                    using (NLayer.MpegFile reader = new NLayer.MpegFile(fileName))
                        return reader.Duration;
                case ".ogg":
                    using (NVorbis.VorbisReader reader = new NVorbis.VorbisReader(fileName))
                        return reader.TotalTime;
                case ".flac":
                    return GetFlacLength(fileName);
                default:
                    throw new NotSupportedException(fileName);
            }
        }

        /// <summary>
        /// "fLaC", a 4-byte block header, then STREAMINFO: the sample rate is 20 bits from byte 10,
        /// the sample count 36 bits from the low half of byte 13.
        /// </summary>
        private static TimeSpan GetFlacLength(string fileName)
        {
            byte[] header = new byte[42];
            using (FileStream stream = File.OpenRead(fileName))
            {
                if (stream.Read(header, 0, header.Length) < header.Length || header[0] != 'f' || header[1] != 'L' || header[2] != 'a' || header[3] != 'C')
                    throw new InvalidDataException(fileName);
            }
            int rate = (header[18] << 12) | (header[19] << 4) | (header[20] >> 4);
            long samples = ((long)(header[21] & 0x0F) << 32) | ((long)header[22] << 24) | ((long)header[23] << 16) | ((long)header[24] << 8) | header[25];
            return TimeSpan.FromSeconds((double)samples / rate);
        }
    }
}
