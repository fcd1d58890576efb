/*
 * Scales the sequencer's tempo by a percentage of the last tempo it reported, and reapplies the
 * current percentage whenever the sequencer's own tempo changes.
 */
using System;
using Sanford.Multimedia.Midi;

namespace PlayerCore.Managers
{
	internal class MidiTempoManager : MidiCoreManager, ITempoManager
	{
		#region Fields

		private Sequencer sequencer;

		#endregion

		#region Construction & Initializing

		int initialTempo;
		public MidiTempoManager(OutputDevice device, Sequence sequence, Sequencer sequencer): base(device, sequence)
		{
			this.sequencer = sequencer;
			this.sequencer.TempoChanged += new Action<int>(sequencer_TempoChanged);
			initialTempo = this.sequencer.Tempo;
		}

		private void sequencer_TempoChanged(int tempo)
		{
			initialTempo = tempo;
			TempoPercent = currentTempoPercent;
		}
		#endregion

		#region Fields

		private double currentTempoPercent = 100;

		#endregion

		#region Methods

		public double TempoPercent
		{
			get
			{
				return currentTempoPercent;
			}
			set
			{
				// Zero becomes 1 to avoid dividing by zero; the base is divided by the ratio, so a
				// base of 500000 at 200 percent writes 250000, with a floor of 1.
				if (value == 0)
					value = 1;
				
				currentTempoPercent = value;
				int towrite = Convert.ToInt32((initialTempo * 100) / value);

				if(towrite < 1)
					towrite = 1;

				sequencer.Tempo = towrite;
			}
		}


		#endregion


		public override void Dispose()
		{
		}
	}
}
