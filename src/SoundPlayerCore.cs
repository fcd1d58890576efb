/*
 * Plays audio files through the IrrKlang engine and reports progress, readiness and completion as
 * events. LoadAsync resets the engine and opens the file as a streaming source on a background
 * worker; on completion a paused sound is built from that source, and the ready event reports its
 * length in seconds. Play, Pause and FullStop switch that sound and a 100 ms timer whose ticks
 * report progress as a percentage. When the stop receiver raises TrackCompleted, the player stops
 * and re-raises completion. Volume goes through a manager bound to the engine, and tempo through
 * one bound to each new sound.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using IrrKlang;
using IrrKlangLibrary;
using PlayerCore.Managers;

namespace PlayerCore
{
    internal class SoundPlayerCore : IPlayerCore
    {
        /// <summary>
        /// Lowercase with a leading dot, matching the lowercased FileInfo.Extension that
        /// MultiPlayerCore looks up.
        /// </summary>
        private static string[] SOUND_PLAYER_CORE_EXT = new string[]
        {
            ".wav", ".mp3", ".ogg", ".flac"
        };

        private static System.Collections.ObjectModel.ReadOnlyCollection<string> supportedSoundExtensions
            = new System.Collections.ObjectModel.ReadOnlyCollection<string>(new System.Collections.Generic.List<string>(SOUND_PLAYER_CORE_EXT));

        public static System.Collections.ObjectModel.ReadOnlyCollection<string> SupportedExtensions
        {
            get { return supportedSoundExtensions; }
        }

        #region Fields
        private PlayerState _state;
        /// <summary>
        /// False from the start of a load until the worker completes without error; setting it to
        /// true raises IsReadyToStart.
        /// </summary>
        private bool _readyToStart;

        private BackgroundWorker _loadFileWorker;
        private ISoundEngine _audioEngine;
        private ISoundSource _soundSource;
        /// <summary>
        /// The playing instance built from _soundSource; it is null before the first load and after
        /// ResetEngine, and each control method checks it.
        /// </summary>
        private ISound _sound;
        private Timer _timer;
        private StopEventReceiver _stopEventReceiver;

        private FileInfo _currentFile;

        private SoundVolumeManager _soundVolumeManager;
        private SoundTempoManager _soundTempoManager;

        public event TrackProgressChangedEventHandler TrackProgressChanged;
        public event ReadyHandler IsReadyToStart;
        public event EventHandler CurrentTrackCompleted;
        #endregion

        #region ctor
        public SoundPlayerCore()
        {
            _state = PlayerState.Stopped;
            _readyToStart = false;

            _loadFileWorker = new BackgroundWorker();
            _loadFileWorker.DoWork += new DoWorkEventHandler(loadFileWorker_DoWork);
            _loadFileWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(loadFileWorker_RunWorkerCompleted);

            _stopEventReceiver = new StopEventReceiver();
            _stopEventReceiver.TrackCompleted += new EventHandler(stopEventReceiver_TrackCompleted);

            // One engine per player, reused across files; each reset removes its sources.
            _audioEngine = ISoundEngineFactory.CreateEngine();

            _soundVolumeManager = new SoundVolumeManager(_audioEngine);
            _soundTempoManager = new SoundTempoManager();

            _timer = new Timer();
            // Progress events come about ten times per second while playing.
            _timer.Interval = 100;
            _timer.Tick += new EventHandler(timer_Tick);
        }
        #endregion

        #region public methods
        public void LoadAsync(FileInfo file)
        {
            // A load requested while another is running is ignored, not queued.
            if (!_loadFileWorker.IsBusy)
            {
                // The ready flag drops and the engine is reset before work starts, so the old
                // sound is stopped and released before the new file is opened.
                ReadyToStart = false;
                ResetEngine();

                _loadFileWorker.RunWorkerAsync(file);
            }
        }

        public void Play()
        {
            if (_sound != null)
            {
                // A sound that played to its end can't be resumed, so it is released and a new one
                // is made from the kept source.
                if (_sound.Finished)
                {
                    _sound.Dispose();
                    initSound(_soundSource);
                }
                _sound.Paused = false;
                // Progress ticks run only while playing; Pause and FullStop stop the timer.
                _timer.Start();
                _state = PlayerState.Playing;
            }
        }

        public void FullStop()
        {
            if (_sound != null)
            {
                _sound.Stop();
                _timer.Stop();
                _state = PlayerState.Stopped;
            }
        }

        public void Pause()
        {
            if (_sound != null)
            {
                _sound.Paused = true;
                _timer.Stop();
                _state = PlayerState.Paused;
            }
        }

        public void MoveToPosition(double percentage)
        {
            if (_sound != null)
            {
                // The percentage is scaled against PlayLength in milliseconds: 25 on a 200000 ms
                // sound gives 50000. A negative percentage makes Convert.ToUInt32 throw.
                _sound.PlayPosition = Convert.ToUInt32(Math.Round(percentage * _sound.PlayLength / 100d));
            }
        }

        public bool ReadyToStart
        {
            get { return _readyToStart; }
            // Only a finished load sets this; every assignment of true raises the ready event,
            // even if the flag was already true.
            private set
            {
                _readyToStart = value;
                if (value)
                {
                    NotifyReadyToStart();
                }
            }
        }

        public FileInfo CurrentFile
        {
            get { return _currentFile; }
        }

        public PlayerState State
        {
            get { return _state; }
        }

        public IVolumeManager VolumeManager
        {
            get { return _soundVolumeManager; }
        }

        /// <summary>
        /// This core provides no lyric, piano or channel manager, so these three return null.
        /// </summary>
        public LyricManager LyricManager
        {
            get { return null; }
        }

        public ITempoManager TempoManager
        {
            get { return _soundTempoManager; }
        }

        public PianoManager PianoManager
        {
            get { return null; }
        }

        public ChannelManager ChannelManager
        {
            get { return null; }
        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// The timer stops before the engine is disposed, and the reset releases the source and the
        /// sound before the engine itself goes.
        /// </summary>
        public void Dispose()
        {
            _timer.Stop();
            _timer.Dispose();
            ResetEngine();
            _audioEngine.Dispose();
            _loadFileWorker.Dispose();
        }
        #endregion

        #region private methods
        private void NotifyTrackProgressChanged()
        {
            if (TrackProgressChanged != null)
            {
                TrackProgressChanged(GetCurrentProgression());
            }
        }

        /// <summary>
        /// Notify that the player is ready to play the current track
        /// gives the track length as a parameter
        /// </summary>
        private void NotifyReadyToStart()
        {
            if (IsReadyToStart != null)
            {
                IsReadyToStart(GetCurrentTrackLength());
            }
        }

        /// <summary>
        /// Get the current track length of the sound, in seconds
        /// </summary>
        /// <returns></returns>
        private double GetCurrentTrackLength()
        {
            // PlayLength is in milliseconds, so 185000 becomes 185.0 seconds.
            return TimeSpan.FromMilliseconds(_sound.PlayLength).TotalSeconds;
        }

        /// <summary>
        /// Get the progression of the current track
        /// </summary>
        /// <returns></returns>
        private double GetCurrentProgression()
        {
            // Example: position 30000 of 120000 gives 25.0; with no sound or a zero length it
            // reports 0 instead of dividing.
            if (_sound != null && _sound.PlayLength > 0)
            {
                return 100d * Convert.ToDouble(_sound.PlayPosition) / Convert.ToDouble(_sound.PlayLength);
            }
            else
            {
                return 0d;
            }
        }


        /// <summary>
        /// Timer tick for track progression
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void timer_Tick(object sender, EventArgs e)
        {
            NotifyTrackProgressChanged();
        }

        private void stopEventReceiver_TrackCompleted(object sender, EventArgs e)
        {
            // Stops first, so State reads Stopped and the timer is halted before listeners hear of
            // the completion.
            FullStop();
            if (CurrentTrackCompleted != null)
            {
                CurrentTrackCompleted(sender, e);
            }
        }

        private void loadFileWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The worker's exception is shown here, where no caller could catch it, and the player
            // stays not ready.
            if (e.Error != null)
            {
                MessageBox.Show("This file cannot be read : " + e.Error.Message);
                return;
            }

            // The worker's result is the streaming source; the sound built from it stays paused
            // until Play.
            initSound(e.Result as ISoundSource);
            ReadyToStart = true;
        }

        private void initSound(ISoundSource source)
        {
            if (source != null)
            {
                _soundSource = source;
                // Asks for a non-looping sound that starts paused; if the engine returns none,
                // nothing below is updated.
                var returnSound = _audioEngine.Play2D(_soundSource, false, true, false);
                if (returnSound != null)
                {
                    _sound = returnSound;
                    // The tempo manager reapplies its stored percentage to each new sound, so the
                    // speed carries over to reloads and replays.
                    _soundTempoManager.UpdateSound(returnSound);
                    _sound.setSoundStopEventReceiver(_stopEventReceiver);
                    _currentFile = new FileInfo(source.Name);
                }
            }
        }

        private void loadFileWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread; an exception thrown here reaches RunWorkerCompleted as
            // e.Error.
            if (e.Argument != null)
            {
                var file = e.Argument as FileInfo;
                // Streaming mode reads the file while it plays instead of loading it all at once.
                var source = _audioEngine.AddSoundSourceFromFile(file.FullName, StreamMode.Streaming, false);
                // The engine gives no source for a file it can't read.
                if (source == null)
                    throw new InvalidDataException(file.FullName);
                e.Result = source;
            }
        }

        private void ResetEngine()
        {
            // Runs before each load and on dispose: it stops playback, removes every source from
            // the engine, and disposes the kept source and sound, ignoring errors from either.
            _state = PlayerState.Stopped;
            _timer.Stop();
            if (_sound != null)
            {
                _sound.Stop();
            }
            _audioEngine.RemoveAllSoundSources();

            if (_soundSource != null)
            {
                try
                {
                    _soundSource.Dispose();
                }
                catch { }
            }

            if (_sound != null)
            {
                try
                {
                    _sound.Stop();
                    _sound.Dispose();
                }
                catch { }
                // Play, progress and seek wait for the next sound instead of reaching this one.
                _sound = null;
            }
        }
        #endregion
    }
}
