/*
 * Turns numeric codes into fixed English labels for inputs, outputs, their functions and states,
 * float-switch settings and languages. Every method is a stateless static switch: the Name methods
 * map a zero-based index to a channel number and group, the Function methods cast the int to an
 * enum and match named members, and the rest match plain integers. Unmatched codes fall through to
 * the number followed by " ?", such as 42 giving "42 ?", except in GetLanguageName, which returns
 * "unknown". ScreenDumpScriptParser uses GetLanguageName in its date stamp text.
 */
namespace display_viewer.control
{
	/// <summary>
	/// Holds only static lookups and no fields, so calls can happen in any order and from any
	/// thread.
	/// </summary>
	public class Texts
	{

		/// <summary>
		/// A private constructor blocks instances, since every member is static.
		/// </summary>
		private Texts() { }

		/// <summary>
		/// Indices 0 to 2 are the three unbracketed inputs; 3 to 8 come in pairs per bracketed
		/// group 41, 42, 43, so group = (Id - 3) / 2 and input = (Id - 3) % 2 + 1. Example: Id 5
		/// gives the group 42 and input 1.
		/// </summary>
		public static string GetAIName(int Id)
		{
			switch (Id)
			{
				// Ids 0 to 2 map straight to AI1 to AI3 of the unbracketed unit.
				case 0: return "AI1, CU 361";
				case 1: return "AI2, CU 361";
				case 2: return "AI3, CU 361";
				case 3: return "AI1, IO 351 [41]";
				case 4: return "AI2, IO 351 [41]";
				case 5: return "AI1, IO 351 [42]";
				case 6: return "AI2, IO 351 [42]";
				case 7: return "AI1, IO 351 [43]";
				case 8: return "AI2, IO 351 [43]";
				// Negative indices also land here, e.g. -1 gives "-1 ?".
				default: return "" + Id + " ?";
			}
		}

		/// <summary>
		/// Casting any int to the enum succeeds without a range check, so values with no named
		/// member reach the default, which prints the original number. Which number picks which
		/// label is fixed by the enum declaration, so reordering its members changes these results.
		/// </summary>
		public static string GetAIFunction(int Id)
		{
			AiFunction id = (AiFunction)Id;
			switch (id)
			{
				// NoFunction gets its own label rather than the default, so an unset function
				// reads as text, not a number.
				case AiFunction.NoFunction: return "No function";
				case AiFunction.Flow: return "Flow";
				case AiFunction.LevelUltraSonicSensor: return "Level, ultra sonic sensor";
				case AiFunction.LevelPressureSensor: return "Level, pressure sensor";
				case AiFunction.MotorCurrentPump1: return "Motor current, pump 1";
				case AiFunction.MotorCurrentPump2: return "Motor current, pump 2";
				case AiFunction.WaterInOilPump1: return "Water in oil, pump 1";
				case AiFunction.WaterInOilPump2: return "Water in oil, pump 2";
				case AiFunction.InsulationResistance: return "Insulation resistance";
				case AiFunction.Power: return "Power";
				case AiFunction.UserDefinedSensor1: return "User-defined sensor 1";
				case AiFunction.UserDefinedSensor2: return "User-defined sensor 2";
				case AiFunction.UserDefinedSensor3: return "User-defined sensor 3";
				case AiFunction.MotorCurrentPump3: return "Motor current, pump 3";
				case AiFunction.MotorCurrentPump4: return "Motor current, pump 4";
				case AiFunction.MotorCurrentPump5: return "Motor current, pump 5";
				case AiFunction.MotorCurrentPump6: return "Motor current, pump 6";
				case AiFunction.WaterInOilPump3: return "Water in oil, pump 3";
				case AiFunction.WaterInOilPump4: return "Water in oil, pump 4";
				case AiFunction.WaterInOilPump5: return "Water in oil, pump 5";
				case AiFunction.WaterInOilPump6: return "Water in oil, pump 6";
				case AiFunction.OutletPressure: return "Pressure, outlet pipe";
				case AiFunction.PowerPump1: return "Power, pump 1";
				case AiFunction.PowerPump2: return "Power, pump 2";
				case AiFunction.PowerPump3: return "Power, pump 3";
				case AiFunction.PowerPump4: return "Power, pump 4";
				case AiFunction.PowerPump5: return "Power, pump 5";
				case AiFunction.PowerPump6: return "Power, pump 6";
				default: return "" + Id + " ?";
			}
		}


		/// <summary>
		/// There are no unbracketed outputs here; three per group follow from 0, so group = Id / 3
		/// and output = Id % 3 + 1. Example: Id 7 gives the group 43 and output 2.
		/// </summary>
		public static string GetAOName(int Id)
		{
			switch (Id)
			{
				// Id 0 starts the first bracketed group directly, unlike the input lists.
				case 0: return "AO1, IO 351 [41]";
				case 1: return "AO2, IO 351 [41]";
				case 2: return "AO3, IO 351 [41]";
				case 3: return "AO1, IO 351 [42]";
				case 4: return "AO2, IO 351 [42]";
				case 5: return "AO3, IO 351 [42]";
				case 6: return "AO1, IO 351 [43]";
				case 7: return "AO2, IO 351 [43]";
				case 8: return "AO3, IO 351 [43]";
				default: return "" + Id + " ?";
			}
		}

		/// <summary>
		/// Same cast-and-match pattern as GetAIFunction, over AoFunction.
		/// </summary>
		public static string GetAOFunction(int Id)
		{
			AoFunction id = (AoFunction)Id;
			switch (id)
			{
				case AoFunction.NoFunction: return "No function";
				case AoFunction.Level: return "Level";
				case AoFunction.VfdPump1: return "VFD, pump 1";
				case AoFunction.VfdPump2: return "VFD, pump 2";
				case AoFunction.VfdPump3: return "VFD, pump 3";
				case AoFunction.VfdPump4: return "VFD, pump 4";
				case AoFunction.VfdPump5: return "VFD, pump 5";
				case AoFunction.VfdPump6: return "VFD, pump 6";
				case AoFunction.UserDefined1: return "User defined output 1";
				case AoFunction.UserDefined2: return "User defined output 2";
				case AoFunction.UserDefined3: return "User defined output 3";
				default: return "" + Id + " ?";
			}
		}


		/// <summary>
		/// Indices 0 to 2 are unbracketed; 3 to 29 run nine per group, so group = (Id - 3) / 9 and
		/// input = (Id - 3) % 9 + 1. Example: Id 14 gives 11 / 9 = 1, the second group (42), and 11
		/// % 9 + 1 = 3, DI3.
		/// </summary>
		public static string GetDIName(int Id)
		{
			switch (Id)
			{
				case 0: return "DI1, CU 361";
				case 1: return "DI2, CU 361";
				case 2: return "DI3, CU 361";
				case 3: return "DI1, IO 351 [41]";
				case 4: return "DI2, IO 351 [41]";
				case 5: return "DI3, IO 351 [41]";
				case 6: return "DI4, IO 351 [41]";
				case 7: return "DI5, IO 351 [41]";
				case 8: return "DI6, IO 351 [41]";
				case 9: return "DI7, IO 351 [41]";
				case 10: return "DI8, IO 351 [41]";
				case 11: return "DI9, IO 351 [41]";
				case 12: return "DI1, IO 351 [42]";
				case 13: return "DI2, IO 351 [42]";
				case 14: return "DI3, IO 351 [42]";
				case 15: return "DI4, IO 351 [42]";
				case 16: return "DI5, IO 351 [42]";
				case 17: return "DI6, IO 351 [42]";
				case 18: return "DI7, IO 351 [42]";
				case 19: return "DI8, IO 351 [42]";
				case 20: return "DI9, IO 351 [42]";
				case 21: return "DI1, IO 351 [43]";
				case 22: return "DI2, IO 351 [43]";
				case 23: return "DI3, IO 351 [43]";
				case 24: return "DI4, IO 351 [43]";
				case 25: return "DI5, IO 351 [43]";
				case 26: return "DI6, IO 351 [43]";
				case 27: return "DI7, IO 351 [43]";
				case 28: return "DI8, IO 351 [43]";
				case 29: return "DI9, IO 351 [43]";
				default: return "" + Id + " ?";
			}
		}

		/// <summary>
		/// Any DiFunction member without a case here, like any unnamed value, returns the number
		/// followed by " ?".
		/// </summary>
		public static string GetDIFunction(int Id)
		{
			DiFunction id = (DiFunction)Id;
			switch (id)
			{
				case DiFunction.NoFunction: return "No function";
				case DiFunction.ExternalFault: return "External Fault";
				case DiFunction.AlarmReset: return "Alarm reset";
				case DiFunction.AlarmRelayReset: return "Alarm relay reset";
				case DiFunction.OnOffPump1: return "On/Off pump 1";
				case DiFunction.AutoManPump1: return "Auto/Man pump 1";
				case DiFunction.OnOffPump2: return "On/Off pump 2";
				case DiFunction.AutoManPump2: return "Auto/Man pump 2";
				case DiFunction.FloatSwitch1: return "Float switch 1";
				case DiFunction.FloatSwitch2: return "Float switch 2";
				case DiFunction.FloatSwitch3: return "Float switch 3";
				case DiFunction.FloatSwitch4: return "Float switch 4";
				case DiFunction.FloatSwitch5: return "Float switch 5";
				case DiFunction.ContactorFeedbackPump1: return "Contactor feedback, pump 1";
				case DiFunction.ContactorFeedbackPump2: return "Contactor feedback, pump 2";
				case DiFunction.ContactorFeedbackMixer: return "Contactor feedback, mixer";
				case DiFunction.FailPhase: return "Fail phase";
				case DiFunction.EnergyCounter: return "Energy counter";
				case DiFunction.VolumeCounter: return "Volume counter";
				case DiFunction.MotorProtectionPump1: return "Motor protection, pump 1";
				case DiFunction.MotorProtectionPump2: return "Motor protection, pump 2";
				case DiFunction.AntiSeizing: return "Anti seizing";
				case DiFunction.DailyEmptying: return "Daily emptying";
				case DiFunction.FoamDraining: return "Foam draining";
				case DiFunction.OnOffPump3: return "On/Off pump 3";
				case DiFunction.AutoManPump3: return "Auto/Man pump 3";
				case DiFunction.OnOffPump4: return "On/Off pump 4";
				case DiFunction.AutoManPump4: return "Auto/Man pump 4";
				case DiFunction.OnOffPump5: return "On/Off pump 5";
				case DiFunction.AutoManPump5: return "Auto/Man pump 5";
				case DiFunction.OnOffPump6: return "On/Off pump 6";
				case DiFunction.AutoManPump6: return "Auto/Man pump 6";
				case DiFunction.ContactorFeedbackPump3: return "Contactor feedback, pump 3";
				case DiFunction.ContactorFeedbackPump4: return "Contactor feedback, pump 4";
				case DiFunction.ContactorFeedbackPump5: return "Contactor feedback, pump 5";
				case DiFunction.ContactorFeedbackPump6: return "Contactor feedback, pump 6";
				case DiFunction.MotorProtectionPump3: return "Motor protection, pump 3";
				case DiFunction.MotorProtectionPump4: return "Motor protection, pump 4";
				case DiFunction.MotorProtectionPump5: return "Motor protection, pump 5";
				case DiFunction.MotorProtectionPump6: return "Motor protection, pump 6";
				case DiFunction.Interlock: return "Interlock";
				case DiFunction.VfdReadyPump1: return "VFD ready, pump 1";
				case DiFunction.VfdReadyPump2: return "VFD ready, pump 2";
				case DiFunction.VfdReadyPump3: return "VFD ready, pump 3";
				case DiFunction.VfdReadyPump4: return "VFD ready, pump 4";
				case DiFunction.VfdReadyPump5: return "VFD ready, pump 5";
				case DiFunction.VfdReadyPump6: return "VFD ready, pump 6";
				case DiFunction.OverflowSwitch: return "Overflow switch";
				case DiFunction.UserDefCounter1: return "User def. counter 1";
				case DiFunction.UserDefCounter2: return "User def. counter 2";
				case DiFunction.UserDefCounter3: return "User def. counter 3";
				default: return "" + Id + " ?";
			}
		}

		/// <summary>
		/// Only 0 and 1 are defined; the two-letter results are returned as they stand.
		/// </summary>
		public static string GetDILogic(int Id)
		{
			switch (Id)
			{
				case 0: return "NO";
				case 1: return "NC";
				default: return "" + Id + " ?";
			}
		}

		/// <summary>
		/// State 2 is a separate result from 0, so callers can tell an unconfigured input from an
		/// inactive one.
		/// </summary>
		public static string GetDIState(int Id)
		{
			switch (Id)
			{
				case 0: return "Not active";
				case 1: return "Active";
				case 2: return "Not configured";
				default: return "" + Id + " ?";
			}
		}


		/// <summary>
		/// Indices 0 and 1 are unbracketed; 2 to 22 run seven per group, so group = (Id - 2) / 7
		/// and output = (Id - 2) % 7 + 1. Example: Id 15 gives 13 / 7 = 1, group 42, and 13 % 7 + 1
		/// = 7, DO7.
		/// </summary>
		public static string GetDOName(int Id)
		{
			switch (Id)
			{
				// Ids 0 and 1 are the two unbracketed outputs.
				case 0: return "DO1, CU 361";
				case 1: return "DO2, CU 361";
				case 2: return "DO1, IO 351 [41]";
				case 3: return "DO2, IO 351 [41]";
				case 4: return "DO3, IO 351 [41]";
				case 5: return "DO4, IO 351 [41]";
				case 6: return "DO5, IO 351 [41]";
				case 7: return "DO6, IO 351 [41]";
				case 8: return "DO7, IO 351 [41]";
				case 9: return "DO1, IO 351 [42]";
				case 10: return "DO2, IO 351 [42]";
				case 11: return "DO3, IO 351 [42]";
				case 12: return "DO4, IO 351 [42]";
				case 13: return "DO5, IO 351 [42]";
				case 14: return "DO6, IO 351 [42]";
				case 15: return "DO7, IO 351 [42]";
				case 16: return "DO1, IO 351 [43]";
				case 17: return "DO2, IO 351 [43]";
				case 18: return "DO3, IO 351 [43]";
				case 19: return "DO4, IO 351 [43]";
				case 20: return "DO5, IO 351 [43]";
				case 21: return "DO6, IO 351 [43]";
				case 22: return "DO7, IO 351 [43]";
				default: return "" + Id + " ?";
			}
		}

		/// <summary>
		/// Same cast-and-match pattern over DoFunction; its labels put the action before the pump
		/// number, as in "Start, Pump 3".
		/// </summary>
		public static string GetDOFunction(int Id)
		{
			DoFunction id = (DoFunction)Id;
			switch (id)
			{
				case DoFunction.NoFunction: return "No function";
				case DoFunction.Pump1Start: return "Start, Pump 1";
				case DoFunction.Pump2Start: return "Start, Pump 2";
				case DoFunction.MixerStart: return "Start, Mixer";
				case DoFunction.CustomRelay: return "Custom relay";
				case DoFunction.AlarmRelayCustom: return "Custom alarm relay";
				case DoFunction.AlarmRelayHighLevel: return "High Level alarm";
				case DoFunction.AlarmRelayDryRunning: return "Dry running alarm";
				case DoFunction.AlarmRelayCritical: return "Urgent alarm";
				case DoFunction.AlarmRelayAllAlarms: return "All alarms";
				case DoFunction.AlarmRelayAllAlarmsAndWarnings: return "All alarms and warnings";
				case DoFunction.UserIo1: return "User-defined I/O 1";
				case DoFunction.UserIo2: return "User-defined I/O 2";
				case DoFunction.UserIo3: return "User-defined I/O 3";
				case DoFunction.UserIo4: return "User-defined I/O 4";
				case DoFunction.UserIo5: return "User-defined I/O 5";
				case DoFunction.UserIo6: return "User-defined I/O 6";
				case DoFunction.UserIo7: return "User-defined I/O 7";
				case DoFunction.UserIo8: return "User-defined I/O 8";
				case DoFunction.Pump3Start: return "Start, Pump 3";
				case DoFunction.Pump4Start: return "Start, Pump 4";
				case DoFunction.Pump5Start: return "Start, Pump 5";
				case DoFunction.Pump6Start: return "Start, Pump 6";
				case DoFunction.VfdReversePump1: return "Reverse, Pump 1";
				case DoFunction.VfdReversePump2: return "Reverse, Pump 2";
				case DoFunction.VfdReversePump3: return "Reverse, Pump 3";
				case DoFunction.VfdReversePump4: return "Reverse, Pump 4";
				case DoFunction.VfdReversePump5: return "Reverse, Pump 5";
				case DoFunction.VfdReversePump6: return "Reverse, Pump 6";
				default: return "" + Id + " ?";
			}
		}

		/// <summary>
		/// Only 0 and 1 are named; other values, including 2, fall to the default.
		/// </summary>
		public static string GetDOState(int Id)
		{
			switch (Id)
			{
				case 0: return "Off";
				case 1: return "On";
				default: return "" + Id + " ?";
			}
		}

		/// <summary>
		/// Codes are sparse: 7 to 10, 16 to 19 and anything above 25 fall to the default, e.g. 8
		/// gives "8 ?". Codes 1 and 2 both give "Dry Running", and 22 and 23 both give "High
		/// level", so a label cannot be turned back into a single code.
		/// </summary>
		public static string GetFswConfig(int Id)
		{
			switch (Id)
			{
				// Code 0 is the explicit unset value, separate from unknown codes.
				case 0: return "Not defined";
				case 1: return "Dry Running";
				case 2: return "Dry Running";
				case 3: return "Stop all pumps";
				case 4: return "Stop";
				case 5: return "Stop pump 1";
				case 6: return "Stop pump 2";
				// Codes 11 to 15 are start-related labels; codes from 20 onwards cover start-all,
				// alarms and errors.
				case 11: return "Start/stop";
				case 12: return "Start 1/stop";
				case 13: return "Start";
				case 14: return "Start 1";
				case 15: return "Start 2";
				case 20: return "Start all";
				case 21: return "Alarm";
				case 22: return "High level";
				case 23: return "High level";
				case 24: return "Overflow";
				case 25: return "Error";
				default: return "" + Id + " ?";
			}
		}


		/// <summary>
		/// Ids 0 to 27 are named; anything else returns "unknown" instead of the number, so a bad
		/// language id still yields readable text. The returned string is inserted as it stands
		/// into &lt;DATE+LANG&gt; lines by ScreenDumpScriptParser, so changing a spelling here
		/// changes that generated text.
		/// </summary>
		public static string GetLanguageName(int languageId)
		{
			switch (languageId)
			{
				// Numbering starts at 0 and has no gaps up to 27.
				case 0: return "Developer";
				case 1: return "Danish";
				case 2: return "German";
				case 3: return "France";
				case 4: return "Italien";
				case 5: return "Spanish";
				case 6: return "Portugese";
				case 7: return "Greek";
				case 8: return "Dutch";
				case 9: return "Swedish";
				case 10: return "Finnish";
				case 11: return "Poland";
				case 12: return "Russian";
				case 13: return "Korean";
				case 14: return "Chinese";
				case 15: return "Japanese";
				case 16: return "Turkish";
				case 17: return "Czech";
				case 18: return "British";
				case 19: return "Hungarian";
				case 20: return "Estonian";
				case 21: return "Bulgarian";
				case 22: return "Slovenian";
				case 23: return "Croatian";
				case 24: return "Lithuanian";
				case 25: return "Thai";
				case 26: return "Indonesian";
				case 27: return "Latvia";
				default: return "unknown";
			}
		}

	}
}
