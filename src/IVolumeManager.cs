using System;

namespace PlayerCore
{
	/// <summary>
	/// Defines the generic way to control all sound of the player.
	/// </summary>
	public interface IVolumeManager : IDisposable
	{
		/// <summary>
		/// Reset the volume to default and remove volume modification.
		/// </summary>
		void Reset();

		/// <summary>
		/// Gets or sets if the system must keep the volume modification, if not, original level will be set.
		/// </summary>
		bool ForceVolume{get; set;}

		/// <summary>
		/// Gets or sets the current volume in percent.
		/// </summary>
		double VolumePercentage{get; set;}
	}
}
