using System;

namespace PlayerCore
{
	/// <summary>
	/// Tempo as a percentage of the file's own tempo, so 100 means unchanged.
	/// </summary>
	public interface ITempoManager : IDisposable
	{
		/// <summary>
		/// Gets or sets the tempo of the current track in percent.
		/// </summary>
		double TempoPercent{get; set;}

	}
}
