/*
 * Maps a 0 to 100 volume percentage onto the 0 to 1 SoundVolume of an IrrKlang sound engine.
 */
using System;

namespace PlayerCore.Managers
{
	internal class SoundVolumeManager : IVolumeManager
	{
		#region Fields

		private IrrKlang.ISoundEngine _audioEngine;

		#endregion

		#region Construction & Initializing

		public SoundVolumeManager(IrrKlang.ISoundEngine audioEngine)
		{
			_audioEngine = audioEngine;
		}

		public void Reset()
		{
			_audioEngine.SoundVolume = 1;
		}

		#endregion

		#region Public Methods

		private bool _forceVolume;
		public bool ForceVolume
		{
			get
			{
				return _forceVolume;
			}
			set
			{
				_forceVolume = value;
				// Turning the force off drops any change and restores full volume.
				if (!_forceVolume)
					Reset();
			}
		}

		public double VolumePercentage
		{
			get
			{
				return _audioEngine.SoundVolume * 100;

			}
			set
			{
				// Values are clamped to 0..100 before scaling, so 150 writes 1.0 and 25 writes
				// 0.25.
				if (value > 100)
					value = 100;

				if (value < 0)
					value = 0;

				_audioEngine.SoundVolume = Convert.ToSingle(value / 100);
			}
		}

		#endregion

		#region IDisposable Members

		public void Dispose()
		{
		}

		#endregion
	}
}
