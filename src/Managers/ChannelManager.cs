/*
 * Keeps per-track mute flags, track names and the instrument heard on each track, and rewrites
 * channel messages on their way to the output device. Reset scans every track of the shared
 * sequence to pick the MIDI channel each track mostly uses and the last program change seen on
 * each channel. filterMessage is then called for each played message: it turns notes of muted
 * tracks into note-offs and refreshes instrument names on program changes, which are reported
 * through TrackNameChanged.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Sanford.Multimedia.Midi;

namespace PlayerCore.Managers
{
	public class ChannelManager : MidiManager
	{
		#region Fields

		private ChannelMessageBuilder builder = new ChannelMessageBuilder();
		private OutputDevice _device;
		private Dictionary<int, Boolean> _activatedTracks;
		private Dictionary<int, String> _trackNames;
		private Dictionary<int, int> _trackOutputAllocation; // track Id to Output channel allocation
		private Dictionary<int, String> _midiChannelInstrument; // Midi Channel number and its instrument name

		#endregion

		#region Constructors & Initializing Methods

		public ChannelManager(OutputDevice device, Sequence sequence)
			: base(sequence)
		{
			_device = device;
			_activatedTracks = new Dictionary<int, bool>();
			_trackNames = new Dictionary<int, string>();
			_trackOutputAllocation = new Dictionary<int, int>();
			_midiChannelInstrument = new Dictionary<int, string>();
		}

		/// <summary>
		/// Only Reset calls this, so the tables stay empty until Reset runs and SetChannelActivated
		/// ignores every track before then; clearing first also keeps the Add calls below from
		/// hitting existing keys.
		/// </summary>
		private void Init()
		{
			_activatedTracks.Clear();
			_trackNames.Clear();
			_trackOutputAllocation.Clear();
			_midiChannelInstrument.Clear();

			for (int track = 0; track < ChannelCount; track++)
			{
				_activatedTracks.Add(track, true);
				CollectMidiChannelInformation(track);
			}
		}

		private void CollectMidiChannelInformation(int trackId)
		{
			IEnumerator<MidiEvent> enumerator = sequence[trackId].Iterator().GetEnumerator();
			// The count starts at 0 on a channel's first message, so it is one less than the
			// number of messages: 5 messages on channel 3 store 4.
			Dictionary<int, int> usedChannels = new Dictionary<int, int>();
			while (enumerator.MoveNext())
			{
				if (enumerator.Current.MidiMessage.MessageType == MessageType.Channel)
				{
					ChannelMessage message = enumerator.Current.MidiMessage as ChannelMessage;
					if (usedChannels.ContainsKey(message.MidiChannel))
						usedChannels[message.MidiChannel]++;
					else
						usedChannels.Add(message.MidiChannel, 0);

					if (message.Command == ChannelCommand.ProgramChange)
					{
						// Instrument names are keyed by channel, not by track, so a later program
						// change on the same channel in any track overwrites the earlier name.
						if (!_midiChannelInstrument.ContainsKey(message.MidiChannel))
							_midiChannelInstrument.Add(message.MidiChannel, GetInstrumentName(message.Data1));
						else
							_midiChannelInstrument[message.MidiChannel] = GetInstrumentName(message.Data1);
					}
				}
			}

			// Picks the strictly highest count, so ties keep the first key enumerated; with
			// channel 3 at 4 and channel 9 at 1, channel 3 wins, and a track whose channels each
			// had one message, or none, gets channel 0.
			int max=0, channelUsed=0;
			foreach (int key in usedChannels.Keys)
			{
				if (usedChannels[key] > max)
				{
					max = usedChannels[key];
					channelUsed = key;
				}
			}

			_trackOutputAllocation.Add(trackId, channelUsed);

		}

		#endregion

		#region Methods

		internal ChannelMessage filterMessage(ChannelMessage message)
		{
			// A NoteOn from a switched-off track is rebuilt as a NoteOff with the same channel and
			// data, so the note is silenced rather than dropped.
			if (message.Command == ChannelCommand.NoteOn && _activatedTracks.ContainsKey(message.TrackNumber) && !_activatedTracks[message.TrackNumber])
			{
				this.builder.Initialize(message);
				this.builder.Command = ChannelCommand.NoteOff;
				this.builder.Build(0);
				return this.builder.Result;
			}

			if (message.Command == ChannelCommand.ProgramChange && _trackOutputAllocation.ContainsKey(message.TrackNumber))
			{
				int midiChannelUsedForThisMessage = _trackOutputAllocation[message.TrackNumber];

				// The name is refreshed only when the track's allocated channel already has an
				// instrument and the track has received a name; the event carries the new
				// instrument name.
				if (_midiChannelInstrument.ContainsKey(midiChannelUsedForThisMessage) && _trackNames.ContainsKey(message.TrackNumber))
				{
					_midiChannelInstrument[midiChannelUsedForThisMessage] = GetInstrumentName(message.Data1);

					notifyTrackNameChanged(_trackNames[message.TrackNumber], message.TrackNumber, _midiChannelInstrument[midiChannelUsedForThisMessage]);
				}
			}

			return message;
		}

		private string GetInstrumentName(int instrumentNumber)
		{
			// The resource key is built from the program number, so Data1 of 40 reads
			// "Instrument40".
			return Resource.ResourceManager.GetString("Instrument" + instrumentNumber.ToString());
		}

		internal void setTrackName(int trackId, string name)
		{
			if (_trackNames == null)
				return;

			if (_trackNames.ContainsKey(trackId))
				_trackNames[trackId] = name;
			else
				_trackNames.Add(trackId, name);

			notifyTrackNameChanged(name, trackId, GetTrackInstrument(trackId));

		}

		#endregion

		#region Public Members

		public void SetChannelActivated(int trackNumber, bool activate)
		{
			if (_activatedTracks.ContainsKey(trackNumber))
				_activatedTracks[trackNumber] = activate;
		}

		public string GetTrackName(int trackNumber)
		{
			if (_trackNames != null && _trackNames.ContainsKey(trackNumber))
				return _trackNames[trackNumber];

			switch (trackNumber) // if there is no track name, the voice name is post as track name
			{
				case 1: return "Soprano (?)";
				case 2: return "Alto (?)";
				case 3: return "Ténor (?)";
				case 4: return "Basse (?)";

				default:
					return "Voix indéfinie";
			};
		}

		public string GetTrackInstrument(int trackNumber)
		{
			if (_trackOutputAllocation.ContainsKey(trackNumber))
			{
				int midiChannelId = _trackOutputAllocation[trackNumber];
				if (_midiChannelInstrument.ContainsKey(midiChannelId))
					return _midiChannelInstrument[midiChannelId];
			}

			// Used when the track has no allocated channel or that channel never saw a program
			// change.
			return PlayerCore.Resource.Instrument0;
		}

		public int ChannelCount
		{
			get { return sequence.Count; }
		}

		public void Reset()
		{
			Init();

			if (ManagerReset != null)
				ManagerReset();
		}

		#endregion

		#region MidiManager Members

		/// <summary>
		/// Only the mute flags and names are cleared; channel allocations and instrument names
		/// stay.
		/// </summary>
		public override void Dispose()
		{
			_activatedTracks.Clear();
			_trackNames.Clear();
		}

		#endregion

		#region Events

		public event SimpleEventHandler ManagerReset = null;
		public event EventHandler<TrackNameEventArgs> TrackNameChanged = null;

		private void notifyTrackNameChanged(string name, int trackId, string instrumentName)
		{
			if (TrackNameChanged != null)
				TrackNameChanged(this, new TrackNameEventArgs(name, trackId, instrumentName));
		}

		#endregion
	}
}
