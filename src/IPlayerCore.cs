using System;
using Sanford.Multimedia.Midi;
using PlayerCore.Managers;
using System.IO;

namespace PlayerCore
{
	/// <summary>
	/// Shared delegate for events that carry no data.
	/// </summary>
	public delegate void SimpleEventHandler();
	/// <summary>
	/// Reports the loaded track's length in seconds.
	/// </summary>
	public delegate void ReadyHandler(double seconds);
	public delegate void DurationEventHandler(TimeSpan duration);
	public delegate void LyricSyncGotHandler(Lyric lyric);

	public interface IPlayerCore : IDisposable
	{
		#region Methods

		/// <summary>
		/// Load asynchrously the specified fille.
		/// </summary>
		void LoadAsync(FileInfo file);

		/// <summary>
		/// Start the track if it has been loaded before.
		/// </summary>
		void Play();
		/// <summary>
		/// Stops playback fully, as opposed to Pause.
		/// </summary>
		void FullStop();

		/// <summary>
		/// Pause the current track.
		/// </summary>
		void Pause();

		/// <summary>
		/// Set the position to the specified percentage in the track.
		/// </summary>
		/// <param name="percentage">A percentage between 0 and 100.</param>
		void MoveToPosition(double percentage);

		#endregion

		#region Properties

		/// <summary>
		/// Indicate if a media file has been correctly loaded and ready to start.
		/// </summary>
		bool ReadyToStart{get;}

		/// <summary>
		/// Describe the current file loaded.
		/// </summary>
		FileInfo CurrentFile{get;}

		/// <summary>
		/// Current media state.
		/// </summary>
		PlayerState State{get;}

		/// <summary>
		/// Gets the volume manager allowing to edit volume levels.
		/// </summary>
		IVolumeManager VolumeManager { get; }

		/// <summary>
		/// Gets the lyric manager allowing to get lyrics and find them during the playing of a track.
		/// </summary>
		LyricManager LyricManager { get; }

		/// <summary>
		/// Gets the tempo manager allowing to modify the tempo of the current track.
		/// </summary>
		ITempoManager TempoManager { get; }

		/// <summary>
		/// Gets the piano manager allowing to process the current track to play it on the midi piano.
		/// </summary>
		PianoManager PianoManager { get; }

		/// <summary>
		/// Gets the channel manager allowing to control channel of the player.
		/// </summary>
		ChannelManager ChannelManager { get; }

		#endregion

		#region Events

		/// <summary>
		/// Progress is sent in percent, 0 to 100, and 0 right after each load.
		/// </summary>
		event TrackProgressChangedEventHandler TrackProgressChanged;
		event ReadyHandler IsReadyToStart;
		/// <summary>
		/// Raised after the sequencer finishes the track; playback has already been stopped at that
		/// point.
		/// </summary>
		event EventHandler CurrentTrackCompleted;

		#endregion

	}

	/// <summary>
	/// Enumeration of all possible state.
	/// </summary>
	public enum PlayerState
	{
		Playing,
		Paused,
		Stopped
	}

	/// <summary>
	/// Event handler concerning the track progression.
	/// </summary>
	/// <param name="progression">Indicate the position in percent in current track.</param>
	public delegate void TrackProgressChangedEventHandler(double progression);

}
