/*
 * Plays one MIDI file at a time through a SequencerManager bound to the first output device,
 * keeping its own PlayerState and a ready flag. LoadAsync stops everything, clears the flag and
 * starts an asynchronous load. The manager's FileLoaded event sets the flag again, which raises
 * IsReadyToStart with the manager's GetSeconds(). Play does nothing until then, and afterwards
 * calls Continue after a Pause or Start otherwise. Volume, lyric, tempo, piano and channel
 * managers come straight from the sequencer manager, and progress and track-completion events are
 * passed on to subscribers.
 */
using System;
using System.Collections.Generic;
using Sanford.Multimedia.Midi;
using System.IO;
using PlayerCore.Managers;
using System.Collections.ObjectModel;

namespace PlayerCore
{
    internal class MidiPlayerCore : IPlayerCore
    {
        #region fields
        private SequencerManager sequencerManager;
        /// <summary>
        /// Only Play, Pause, FullStop and the track-completed handler change this value.
        /// </summary>
        private PlayerState state = PlayerState.Stopped;
        private FileInfo currentFile;
        private event TrackProgressChangedEventHandler trackProgressChangeEventHandler;
        #region ready

        /// <summary>
        /// Backing field for the private readyToStart property. Write through that property so that
        /// setting true raises IsReadyToStart.
        /// </summary>
        private bool _readyToStart = false;
        private event ReadyHandler _readyHandler;

        #endregion
        #endregion

        #region ctr
        public MidiPlayerCore()
        {
            initialize();
        }
        #endregion

        #region private methods

        #region init
        private void initialize()
        {
            // With no output device the constructor throws, so no instance exists without a
            // sequencer manager. Setting the flag false here notifies nobody.
            if (OutputDevice.DeviceCount == 0)
            {
                readyToStart = false;
                throw new SystemException(Resource.NoDevicesAvailable);
            }

            // Device 0 is the first output device, and it is reset before the sequencer manager
            // takes it.
            OutputDevice outDevice = new OutputDevice(0);
            outDevice.Reset();

            sequencerManager = new SequencerManager(outDevice);
            sequencerManager.FileLoaded += new SimpleEventHandler(sequencerManager_FileLoaded);
            sequencerManager.TrackProgressChanged += new TrackProgressChangedEventHandler(sequencerManager_TrackProgressChanged);
            sequencerManager.CurrentTrackCompleted += new EventHandler(sequencerManager_CurrentTrackCompleted);
        }

        private void sequencerManager_CurrentTrackCompleted(object sender, EventArgs e)
        {
            state = PlayerState.Stopped;
        }

        private void sequencerManager_FileLoaded()
        {
            readyToStart = true;
        }

        #endregion

        #region progress changed
        private void sequencerManager_TrackProgressChanged(double progression)
        {
            // With no subscriber, the progress value is dropped.
            if (trackProgressChangeEventHandler != null)
            {
                trackProgressChangeEventHandler(progression);
            }
        }
        #endregion

        #region ready
        private void NotifyReadyToStart()
        {
            if (_readyHandler != null)
            {
                _readyHandler(sequencerManager.GetSeconds());

            }
        }
        #endregion

        #endregion

        #region public methods

        #region info fileMetadata

        #region currentFile
        public FileInfo CurrentFile
        {
            get { return currentFile; }
        }
        #endregion

        #region state
        public PlayerState State
        {
            get
            {
                return state;
            }
        }
        #endregion

        #region volume manager
        public IVolumeManager VolumeManager
        {
            get { return sequencerManager.VolumeManager; }
        }
        #endregion

        #region lyricmanager
        public LyricManager LyricManager
        {
            get { return sequencerManager.LyricManager; }
        }
        #endregion

        #region tempo
        public ITempoManager TempoManager
        {
            get { return sequencerManager.TempoManager; }
        }
        #endregion

        #region pianomanager
        public PianoManager PianoManager
        {
            get { return this.sequencerManager.PianoManager; }
        }
        #endregion

        #region channel manager
        public ChannelManager ChannelManager
        {
            get { return sequencerManager.TrackManager; }
        }
        #endregion

        #region Extensions
        static string[] MIDI_PLAYER_CORE_EXT = new string[] { ".mid", ".midi", ".kar" };
        public static ReadOnlyCollection<string> SupportedExtensions
        {
            get { return supportedMidiExtensions; }
        }
        /// <summary>
        /// Static initializers run in textual order, so MIDI_PLAYER_CORE_EXT is already set here.
        /// Placing this line above it would pass null to the List constructor and fail type
        /// initialization.
        /// </summary>
        static ReadOnlyCollection<string> supportedMidiExtensions = new ReadOnlyCollection<string>(new List<string>(MIDI_PLAYER_CORE_EXT));
        #endregion
        #endregion

        #region track progress
        public event TrackProgressChangedEventHandler TrackProgressChanged
        {
            add
            {
                trackProgressChangeEventHandler += value;
            }
            remove
            {
                trackProgressChangeEventHandler -= value;
            }
        }
        #endregion

        #region ready
        public bool ReadyToStart
        {
            get
            {
                return readyToStart;
            }
        }

        private bool readyToStart
        {
            get
            {
                return _readyToStart;

            }
            // Every assignment of true notifies, even when the flag was already true. Assigning
            // false notifies nobody.
            set
            {
                _readyToStart = value;
                if (value)
                    NotifyReadyToStart();
            }
        }

        public event ReadyHandler IsReadyToStart
        {
            add { _readyHandler += value; }
            remove { _readyHandler -= value; }
        }
        #endregion

        #region currentTrackCompleted
        public event EventHandler CurrentTrackCompleted
        {
            // Handlers are added straight to the sequencer manager's event, so that manager is
            // what calls them.
            add { sequencerManager.CurrentTrackCompleted += value; }
            remove { sequencerManager.CurrentTrackCompleted -= value; }
        }
        #endregion

        #region load and start
        public void LoadAsync(FileInfo file)
        {
            // Stopping first resets the previous sequence before the new load. readyToStart goes
            // false, so Play is ignored until FileLoaded fires.
            FullStop();

            readyToStart = false;
            this.sequencerManager.LoadAsync(file.FullName);
            // currentFile is set only after the load call returns, so during that call CurrentFile
            // still gives the previous file.
            currentFile = file;
        }

        public void Play()
        {
            if (readyToStart)
            {
                // Only a Paused state resumes with Continue. Both Stopped and an already Playing
                // state lead to Start.
                if (State == PlayerState.Paused)
                {
                    state = PlayerState.Playing;
                    sequencerManager.Continue();
                    return;
                }
                state = PlayerState.Playing;
                this.sequencerManager.Start();
                
            }
        }

        public void FullStop()
        {
            state = PlayerState.Stopped;
            this.sequencerManager.Stop();
            // Pause calls Stop without this Reset, and Play afterwards uses Continue instead of
            // Start.
            this.sequencerManager.Reset();
        }

        public void Pause()
        {
            state = PlayerState.Paused;
            this.sequencerManager.Stop();
        }

        #endregion

        #region moveToPosition
        public void MoveToPosition(double percentage)
        {
            sequencerManager.MoveToPosition(percentage);
        }
        #endregion

        #region dispose
        public void Dispose()
        {
            if (sequencerManager != null)
                sequencerManager.Dispose();
        }
        #endregion


        #endregion
    }
}
