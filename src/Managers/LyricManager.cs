/*
 * Finds the lyric track of the shared sequence once, caches its lyrics, and forwards text meta
 * messages from that track to LyricSyncGot during playback; Reset drops both caches so a newly
 * loaded file is scanned again.
 */
using Sanford.Multimedia.Midi;
using System.Collections.ObjectModel;

namespace PlayerCore.Managers
{
	public class LyricManager : MidiManager
	{
		public LyricManager(Sequence sequence)
			: base(sequence)
		{
		}

		/// <summary>
		/// Get the track number where we can find lyrics
		/// </summary>
		public int LyricTrackNum
		{
			get
			{
				// -1 marks the value as not yet computed, so a result of -1 or less is looked up
				// again on every read.
				if (lyricTrackNum <= -1)
					lyricTrackNum = LyricHelper.GetTrackWithLyrics(sequence);

				return lyricTrackNum;
			}
		}
		int lyricTrackNum = -1;

		#region Events

		public event LyricSyncGotHandler LyricSyncGot = null;

		private void NotifyLyricSyncGot(Lyric lyric)
		{
			if (LyricSyncGot != null)
				if(lyric.TrackNumber == LyricTrackNum)
					LyricSyncGot(lyric);
		}

		#endregion

		Collection<Lyric> allLyrics;
		public Collection<Lyric> AllLyrics
		{
			get
			{
				if (allLyrics == null && LyricTrackNum > -1)
					allLyrics = LyricHelper.GetLyrics(sequence, LyricTrackNum);

				return allLyrics;
			}
		}

		internal void SyncMessageGot(MetaMessage message)
		{
			Lyric lyric = Lyric.CreateLyric(message);
			if (lyric != null)
				NotifyLyricSyncGot(lyric);
		}

		internal void Reset()
		{
			lyricTrackNum = -1;
			allLyrics = null;
		}

		#region MidiManager Members

		public override void Dispose()
		{
			if (allLyrics != null)
				allLyrics.Clear();
		}

		#endregion
	}
}
