/*
 * Immutable carrier for a track's number, name and instrument name, sent with ChannelManager's
 * TrackNameChanged event.
 */
using System;

namespace PlayerCore.Managers
{
	public class TrackNameEventArgs : EventArgs
	{
		private String name;
		public String Name{get { return name; }}

		private String instrumentName;
		public String InstrumentName { get { return instrumentName; } }

		private int trackId;
		public int TrackId{get { return trackId; }}

		public TrackNameEventArgs(String name, int trackId, String instrumentName)
		{
			this.name = name;
			this.trackId = trackId;
			this.instrumentName = instrumentName;
		}
	}
}
