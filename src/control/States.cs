/*
 * Maps integer codes to the pump, mixer, operation-mode, level-control and float-switch enums
 * through static switch tables, and throws a plain Exception naming the enum and the code for any
 * value outside a table.
 */
using System;

namespace display_viewer.control
{
	/// <summary>
	/// Converts numeric ids into state values.
	/// </summary>
	public class States
	{
		/// <summary>
		/// The private constructor leaves the static methods as the only way to use the class.
		/// </summary>
		private States()
		{ }

		public static PumpState GetPumpState(int Id)
		{
			switch (Id)
			{
				// Both -1 and 0 give NotPresent, so callers cannot tell these two codes apart
				// afterwards.
				case -1:
				case 0:
					return PumpState.NotPresent;
				case 1:
					return PumpState.StopDisabled;
				case 2:
					return PumpState.Stopped;
				case 3:
					return PumpState.Running;
				default:
					throw new Exception("Unknown PumpState: " + Id);
			}
		}

		public static MixerState GetMixerState(int Id)
		{
			switch (Id)
			{
				case -1:
				case 0:
					return MixerState.NotPresent;
				case 1:
					return MixerState.NotPresent;
				case 2:
					return MixerState.Stopped;
				case 3:
					return MixerState.Running;
				default:
					throw new Exception("Unknown MixerState: " + Id);
			}
		}

		/// <summary>
		/// This table and GetLevelControl have no negative case, so -1 throws here.
		/// </summary>
		public static PumpOperationMode GetPumpOperation(int Id)
		{
			switch (Id)
			{
				case 0:
					return PumpOperationMode.Off;
				case 1:
					return PumpOperationMode.On;
				case 2:
					return PumpOperationMode.Auto;
				default:
					throw new Exception("Unknown PumpOperationMode: " + Id);
			}
		}

		public static PitLevelControlType GetLevelControl(int Id)
		{
			switch (Id)
			{
				case 0:
					return PitLevelControlType.FloatSwitch;
				case 1:
					return PitLevelControlType.PressureSensor;
				case 2:
					return PitLevelControlType.UltraSonicSensor;
				default:
					throw new Exception("Unknown PitLevelControlType: " + Id);
			}
		}

		public static FswState GetFswState(int Id)
		{
			switch (Id)
			{
				case 0:
					return FswState.SwitchOff;
				case 1:
					return FswState.SwitchOn;
				case 2:
				// Here 2 shares NotPresent with -1, while in the pump table 2 means Stopped.
				case -1:
					return FswState.NotPresent;
				default:
					throw new Exception("Unknown FswState: " + Id);
			}
		}
	}
}
