/*
 * Owns the MIDI sequence, the sequencer playing it and the output device, and routes every played
 * message through the feature managers built around that same sequence and device. LoadAsync
 * starts a load whose completion stores the length in ticks and raises FileLoaded. Start, Continue
 * and Stop drive the sequencer together with a 100 ms timer that turns the tick position into a
 * percentage for TrackProgressChanged. Channel messages pass through consumeChannelMessage; meta
 * messages go to the channel or lyric manager.
 */
using System;
using System.Text;
using Sanford.Multimedia.Midi;
using System.Windows.Forms;

namespace PlayerCore.Managers
{
	internal class SequencerManager : MidiCoreManager
	{
		#region Fields

		private Sequencer sequencer;
		private Timer timer;
		private int maximumLength;
		private bool disposing = false;

		#region MidiManagers
		private MidiTempoManager tempoManager;
		private MidiVolumeManager volumeManager;
		private LyricManager lyricManager;
		private PianoManager pianoManager;
		private ChannelManager trackManager;
		#endregion

		#endregion

		#region Construction & Initializing

		internal SequencerManager(OutputDevice device)
			: base(device, new Sequence())
		{
			//Suppresses any active notes on the specified device.
			device.Reset();

			sequencer = new Sequencer();
			sequencer.ChannelMessagePlayed += new EventHandler<ChannelMessageEventArgs>(sequencer_ChannelMessagePlayed);
			sequencer.Chased += new EventHandler<ChasedEventArgs>(sequencer_Chased);
			sequencer.MetaMessagePlayed += new EventHandler<MetaMessageEventArgs>(sequencer_MetaMessagePlayed);
			sequencer.SysExMessagePlayed += new EventHandler<SysExMessageEventArgs>(sequencer_SysExMessagePlayed);
			sequencer.Stopped += new EventHandler<StoppedEventArgs>(sequencer_Stopped);
			sequencer.PlayingCompleted += sequencer_PlayingCompleted;
			sequence.LoadCompleted += new EventHandler<System.ComponentModel.AsyncCompletedEventArgs>(sequence_LoadCompleted);
			sequence.Format = 1;
			sequencer.Sequence = sequence;

			tempoManager = new MidiTempoManager(device, sequence, sequencer);
			volumeManager = new MidiVolumeManager(device, sequence);
			trackManager = new ChannelManager(device, sequence);
			lyricManager = new LyricManager(sequence);
			pianoManager = new PianoManager(sequence);

			timer = new Timer();
			timer.Interval = 100;
			timer.Tick += new EventHandler(timer_Tick);

		}


		internal void LoadAsync(string fileName)
		{
			// A load requested while another one is running is ignored.
			if (!sequence.IsBusy)
			{
				sequence.LoadAsync(fileName);
			}
		}

		internal void Start()
		{
			sequencer.Start();
			// Assigning each volume setting to itself runs its setter again, so the stored values
			// are applied once playback has started.
			VolumeManager.ForceVolume = VolumeManager.ForceVolume; //it's a trick
			VolumeManager.VolumePercentage = VolumeManager.VolumePercentage;
			timer.Start();
		}

		internal void Continue()
		{
			sequencer.Continue();
			timer.Start();
		}

		internal void Stop()
		{
			sequencer.Stop();
			timer.Stop();
		}


		internal void MoveToPosition(double percentage)
		{
			// Only values above 100 are clamped; 50 percent of 1920 ticks moves to tick 960, and
			// before any file has loaded the length is 0, so every value maps to tick 0.
			if (percentage > 100)
				percentage = 100;

			sequencer.Position = Convert.ToInt32((percentage * maximumLength) / 100);
		}

		#endregion

		#region Events

		internal event SimpleEventHandler FileLoaded = null;
		private void NotifyFileLoaded()
		{
			if (FileLoaded != null)
				FileLoaded.Invoke();
		}

		internal event TrackProgressChangedEventHandler TrackProgressChanged = null;
		private void NotifyTrackProgressChanged(double progression)
		{
			if (TrackProgressChanged != null)
				TrackProgressChanged(progression);
		}

		internal event EventHandler CurrentTrackCompleted = null;
		private void NotifyCurrentTrackCompleted()
		{
			if (CurrentTrackCompleted != null)
				CurrentTrackCompleted(this, null);
		}

		#endregion

		#region MidiManager Members

		public override void Dispose()
		{
			// Set first so messages the sequencer still plays during shutdown are no longer sent
			// to the device.
			disposing = true;
			timer.Stop();

			VolumeManager.Dispose();
			TempoManager.Dispose();
			this.LyricManager.Dispose();
			TrackManager.Dispose();

			sequence.Dispose();
			sequencer.Dispose();
			timer.Dispose();
			
			if (device != null)
			{
				device.Reset();
				device.Close();
				device.Dispose();
			}
		}

		#endregion

		#region Private Methods

		private void sequence_LoadCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
		{
			// On success the progress is rewound and the length stored before listeners are told;
			// on error a message box is shown and FileLoaded is not raised.
			if (e.Error == null)
			{
				trackProgression = 0;
				maximumLength = sequence.GetLength();
				NotifyTrackProgressChanged(0);
				NotifyFileLoaded();
				return;
			}
			else
				MessageBox.Show("This file cannot be read : " + e.Error.Message);
		}

		void	sequencer_Stopped(object sender, StoppedEventArgs e)
		{
			//Process the MIDI messages sent by the sequencer.
			foreach (ChannelMessage message in e.Messages)
				consumeChannelMessage(message, true);
		}

		void	sequencer_SysExMessagePlayed(object sender, SysExMessageEventArgs e)
		{
		}

		void	sequencer_MetaMessagePlayed(object sender, MetaMessageEventArgs e)
		{
			// Track-name meta messages go to the channel manager; every other meta message goes to
			// the lyric manager, which keeps only text types.
			if (e.Message.MetaType == MetaType.TrackName)
				trackManager.setTrackName(e.Message.TrackNumber, e.Message.Text);
			else
				lyricManager.SyncMessageGot(e.Message);
		}
		
		void sequencer_Chased(object sender, ChasedEventArgs e)
		{
			//Process the MIDI messsages sent by the sequencer.
			foreach (ChannelMessage message in e.Messages)
				consumeChannelMessage(message, false);
		}

		void	sequencer_ChannelMessagePlayed(object sender, ChannelMessageEventArgs e)
		{
			if (!disposing)
				consumeChannelMessage(e.Message, true);
		}

		void	consumeChannelMessage(ChannelMessage message, bool piano)
		{
			if(message.Command == ChannelCommand.Controller)
				{
					byte[] messageInBytes = message.GetBytes();
					// Volume controller messages matching VolumeHelper's parameter go to the
					// volume manager and return early, so they never reach the device or the piano
					// here.
					if (messageInBytes.Length > 3 && messageInBytes[1] == VolumeHelper.VALUE_PARAM_VOLUME)
					{
						volumeManager.VolumeModificationGot(message);
						return;
					}
				}

			// Every other message is filtered first, so muted tracks send note-offs, and the piano
			// gets the filtered message, not the original.
			ChannelMessage messageToProcess = trackManager.filterMessage(message);
			device.Send(messageToProcess);

			if (piano)
				pianoManager.SendMessage(messageToProcess);
		}

		void	timer_Tick(object sender, EventArgs e)
		{
			// Stores the raw tick position; the setter raises TrackProgressChanged only when the
			// tick value changes, passing the percentage from the getter.
			trackProgression = sequencer.Position;
		}

		void	sequencer_PlayingCompleted(object sender, EventArgs e)
		{
			Stop();
			NotifyCurrentTrackCompleted();
		}

		#endregion

		#region Public Methods

		internal double GetSeconds()
		{
			return sequence.GetSeconds();
		}

		#endregion

		#region Properties

		private double _trackProgression = 0;
		private double trackProgression
		{
			get
			{
				// Tick 480 of a 1920-tick file gives 25; before a length is known this reports 0.
				if (maximumLength > 0)
					return (_trackProgression * 100 / maximumLength);
				else
					return 0;
			}
			set
			{
				if (_trackProgression != value)
				{
					_trackProgression = value;
					NotifyTrackProgressChanged(trackProgression);
				}
			}
		}

		/// <summary>
		/// Traject progression in percentage.
		/// </summary>
		private double TrackProgression
		{
			get
			{
				return trackProgression;
			}
		}

		internal MidiTempoManager TempoManager
		{
			get
			{
				return tempoManager;
			}
		}

		internal MidiVolumeManager VolumeManager
		{
			get
			{
				return volumeManager;
			}
		}

		internal LyricManager LyricManager
		{
			get
			{
				return lyricManager;
			}
		}

		internal PianoManager PianoManager
		{
			get
			{
				return pianoManager;
			}
		}

		internal ChannelManager TrackManager
		{
			get
			{
				return trackManager;
			}
		}

		#endregion

		internal void Reset()
		{
			// Silences the device, then clears cached state in the volume, lyric and channel
			// managers; the tempo and piano managers are left as they are.
			device.Reset();
			volumeManager.Reset();
			lyricManager.Reset();
			trackManager.Reset();
		}
	}
}
