/*
 * Puts a MIDI player core and a sound player core behind a single player interface. Loading a file
 * picks the core whose extension list holds the lowercased extension, stops the previous core,
 * moves this object's event relays from the old core to the new one, and raises notifications
 * before the new core starts loading. Each playback call and property forwards to the selected
 * core, with defaults when none has been chosen yet. Errors in building a core or loading a file
 * are shown in message boxes rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using PlayerCore.Managers;

namespace PlayerCore
{
    public class MultiPlayerCore : IPlayerCore
    {
        #region static methods
        /// <summary>
        /// Builds a new list on each read, MIDI extensions first and then sound extensions.
        /// </summary>
        public static System.Collections.ObjectModel.ReadOnlyCollection<string> SupportedExtensions
        {
            get
            {
                var everythingSupported = new List<string>();
                everythingSupported.AddRange(MidiPlayerCore.SupportedExtensions);
                everythingSupported.AddRange(SoundPlayerCore.SupportedExtensions);
                return new System.Collections.ObjectModel.ReadOnlyCollection<string>(everythingSupported);
            }
        }
        #endregion

        #region Fields
        private MidiPlayerCore _midiPlayerCore;
        private SoundPlayerCore _soundPlayerCore;
        /// <summary>
        /// Null until the first successful core selection; every public member checks it before
        /// forwarding.
        /// </summary>
        private IPlayerCore _currentCore;

        /// <summary>
        /// The three relay delegates are built once and kept, so the same instances can be removed
        /// from an old core with -= when switching.
        /// </summary>
        private TrackProgressChangedEventHandler _trackProgressChangedEventHandler;
        private EventHandler _currentTrackCompletedEventHandler;
        private ReadyHandler _isReadyToStartEventHandler;

        /// <summary>
        /// Set by Dispose; after that LoadAsync does nothing.
        /// </summary>
        private bool _disposing;

        public event TrackProgressChangedEventHandler TrackProgressChanged;
        public event ReadyHandler IsReadyToStart;
        public event EventHandler CurrentTrackCompleted;
        public event EventHandler<PlayerCoreEventArgs> InternalPlayerCoreChanged;
        public event EventHandler<StringEventArgs> FileTypeChanged;
        #endregion

        #region ctor

        public MultiPlayerCore()
        {
            // If a core's constructor throws, the user is told, its field stays null, and the
            // other core is still tried.
            try
            {
                _midiPlayerCore = new MidiPlayerCore();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Midi files cannot be read : " + ex.Message);
            }

            try
            {
                _soundPlayerCore = new SoundPlayerCore();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Sound files cannot be read : " + ex.Message);
            }

            // These wrap the private handlers that re-raise the active core's events as this
            // object's own.
            _currentTrackCompletedEventHandler = new EventHandler(_currentCore_CurrentTrackCompleted);
            _isReadyToStartEventHandler = new ReadyHandler(_currentCore_IsReadyToStart);
            _trackProgressChangedEventHandler = new TrackProgressChangedEventHandler(_currentCore_TrackProgressChanged);
        }
        #endregion

        #region public methods
        public void LoadAsync(FileInfo file)
        {
            if (!_disposing)
            {
                try
                {
                    // The core is switched and FileTypeChanged raised before the load begins, so
                    // listeners already see the new core when it starts loading.
                    SelectCoreFromExtension(file.Extension);
                    notifyFileTypeChanged(file.Extension);
                    _currentCore.LoadAsync(file);
                }
                catch (Exception ex)
                {
                    // Covers unknown extensions and anything the load call throws synchronously;
                    // if selection failed, the previously selected core stays current.
                    MessageBox.Show("This file type cannot be played : " + ex.Message);
                }
            }
        }

        public void Play()
        {
            if (_currentCore != null)
            {
                _currentCore.Play();
            }
        }

        public void FullStop()
        {
            if (_currentCore != null)
            {
                _currentCore.FullStop();
            }
        }

        public void Pause()
        {
            if (_currentCore != null)
            {
                _currentCore.Pause();
            }
        }

        public void MoveToPosition(double percentage)
        {
            if (_currentCore != null)
            {
                _currentCore.MoveToPosition(percentage);
            }
        }

        /// <summary>
        /// Each property in this group returns false, null or Stopped while no core is selected,
        /// and otherwise returns the selected core's value.
        /// </summary>
        public bool ReadyToStart
        {
            get { return (_currentCore == null) ? false : _currentCore.ReadyToStart; }
        }

        public FileInfo CurrentFile
        {
            get { return (_currentCore == null) ? null : _currentCore.CurrentFile; }
        }

        public PlayerState State
        {
            get { return (_currentCore == null) ? PlayerState.Stopped : _currentCore.State; }
        }

        public IVolumeManager VolumeManager
        {
            get { return (_currentCore == null) ? null : _currentCore.VolumeManager; }
        }

        public Managers.LyricManager LyricManager
        {
            get { return (_currentCore == null) ? null : _currentCore.LyricManager; }
        }

        public ITempoManager TempoManager
        {
            get { return (_currentCore == null) ? null : _currentCore.TempoManager; }
        }

        public Managers.PianoManager PianoManager
        {
            get { return (_currentCore == null) ? null : _currentCore.PianoManager; }
        }

        public Managers.ChannelManager ChannelManager
        {
            get { return (_currentCore == null) ? null : _currentCore.ChannelManager; }
        }
        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            // The flag is set first so later loads are ignored; the current core needs no separate
            // disposal because it is always one of these two fields.
            _disposing = true;
            if (_midiPlayerCore != null)
            {
                _midiPlayerCore.Dispose();
            }
            if (_soundPlayerCore != null)
            {
                _soundPlayerCore.Dispose();
            }
        }
        #endregion

        #region private methods
        private void SelectCoreFromExtension(string extension)
        {
            // Example: ".MP3" becomes ".mp3", is found in the sound list, and selects the sound
            // core.
            string ext = extension.ToLower();
            IPlayerCore newCore = null;
            // A core that failed to build is null here, so a matching extension still ends in the
            // exception below, just as an unknown one does.
            if (MidiPlayerCore.SupportedExtensions.Contains(ext))
            {
                newCore = _midiPlayerCore;
            }
            else if (SoundPlayerCore.SupportedExtensions.Contains(ext))
            {
                newCore = _soundPlayerCore;
            }

            if (newCore == null)
            {
                throw new NotImplementedException("File type unknown");
            }
            SelectCore(newCore);
        }

        private void SelectCore(IPlayerCore newCore)
        {
            if (newCore == null)
            {
                throw new ArgumentNullException("newCore");
            }

            // Selecting the core that is already current does nothing, so no event is raised and
            // the handlers are not attached twice.
            if (newCore != _currentCore)
            {
                IPlayerCore oldCore = null;
                if (_currentCore != null)
                {
                    // The outgoing core is stopped so it doesn't keep playing behind the new one,
                    // and its events are detached so only the new core reaches this object's
                    // listeners.
                    _currentCore.FullStop();
                    _currentCore.CurrentTrackCompleted -= _currentTrackCompletedEventHandler;
                    _currentCore.IsReadyToStart -= _isReadyToStartEventHandler;
                    _currentCore.TrackProgressChanged -= _trackProgressChangedEventHandler;
                    oldCore = _currentCore;
                }

                _currentCore = newCore;
                _currentCore.CurrentTrackCompleted += _currentTrackCompletedEventHandler;
                _currentCore.IsReadyToStart += _isReadyToStartEventHandler;
                _currentCore.TrackProgressChanged += _trackProgressChangedEventHandler;

                // Listeners receive the replaced core, which is null on the first selection.
                notifyInternalPlayerCoreChanged(oldCore);
            }
        }

        /// <summary>
        /// These three handlers forward the active core's events unchanged; the completion handler
        /// passes the core's own sender through rather than this object.
        /// </summary>
        private void _currentCore_TrackProgressChanged(double progression)
        {
            if (TrackProgressChanged != null)
            {
                TrackProgressChanged(progression);
            }
        }

        private void _currentCore_IsReadyToStart(double seconds)
        {
            if (IsReadyToStart != null)
            {
                IsReadyToStart(seconds);
            }
        }

        private void _currentCore_CurrentTrackCompleted(object sender, EventArgs e)
        {
            if (CurrentTrackCompleted != null)
            {
                CurrentTrackCompleted(sender, e);
            }
        }

        private void notifyInternalPlayerCoreChanged(IPlayerCore oldPlayerCore)
        {
            if (InternalPlayerCoreChanged != null)
            {
                InternalPlayerCoreChanged(this, new PlayerCoreEventArgs(oldPlayerCore));
            }
        }

        private void notifyFileTypeChanged(string extension)
        {
            // Listeners get the extension lowercased with its leading dot, for example ".wav".
            extension = extension.ToLowerInvariant();
            if (FileTypeChanged != null)
            {
                FileTypeChanged(this, new StringEventArgs()
                {
                    Text = extension
                });
            }
        }
        #endregion
    }

    /// <summary>
    /// Event data for a core switch, carrying the core that was replaced.
    /// </summary>
    public class PlayerCoreEventArgs : EventArgs
    {
        private IPlayerCore _oldPlayerCore;
        public IPlayerCore OldPlayerCore
        {
            get { return _oldPlayerCore; }
        }

        internal PlayerCoreEventArgs(IPlayerCore oldPlayerCore)
        {
            _oldPlayerCore = oldPlayerCore;
        }
    }

    /// <summary>
    /// Event data carrying a single string; only this assembly can create one.
    /// </summary>
    public class StringEventArgs : EventArgs
    {
        public string Text { get; set; }

        internal StringEventArgs()
        {
        }
    }
}
