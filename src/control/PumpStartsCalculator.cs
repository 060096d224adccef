using System;
using System.Collections;
using System.Data;
using System.Data.Odbc;

namespace display_viewer.control
{
	/// <summary>
	/// Allows simulation of the number of pump starts that may occur over a given period.
	/// </summary>
	public class PumpStartsCalculator
	{
		#region Variables
		/// <summary>
		/// The gpm factor folds the per-hour to per-minute division into the volume factor, so it
		/// is about 264.172 / 60.
		/// </summary>
		private const float M3PH_TO_GPM = 4.4029f;
		private const float M3_TO_GAL = 264.172f;
		private const float M_TO_FT = 3.2808f;

		/// <summary>
		/// The single shared instance is created lazily and is not guarded by any lock.
		/// </summary>
		private static PumpStartsCalculator mInstance;
		#endregion Variables

		private PumpStartsCalculator()
		{ }

		/// <summary>
		/// Creates a PumpStartsCalculator and returns it.
		/// </summary>
		/// <returns> The PumpStartsCalculator instance.</returns>
		public static PumpStartsCalculator GetInstance()
		{
			// Creates the instance on the first call, so every later caller receives the same
			// object.
			if (mInstance == null)
			{
				mInstance = new PumpStartsCalculator();
			}
			return mInstance;
		}

		/// <summary>
		/// Calculates the number of pump starts that will occur in 
		/// the pit during the next 24 hours, distributing the inlet
		/// flow over the day according to the given inlet profile.
		/// </summary>
		/// <param name="areaInSquareMeters">The pit area in square meters</param>
		/// <param name="startLevelInMeters">The pump start level in meters</param>
		/// <param name="stopLevelInMeters">The pump stop level in meters</param>
		/// <param name="qDailyInletInKubicMetersPerHour">The daily inlet flow in cubic meters per hour</param>
		/// <param name="qPumpInKubicMetersPerHour">The pump capacity in cubic meters per hour</param>
		/// <param name="profile">The daily inlet profile</param>
		/// <param name="dt">The data table to put the result into</param>
		public void CalculatePumpStarts(float areaInSquareMeters, float startLevelInMeters,
			float stopLevelInMeters, float qDailyInletInKubicMetersPerHour,
			float qPumpInKubicMetersPerHour, DailyInletProfile profile, ref DataTable dt)
		{
			// The table is cleared before the profile is loaded, so if loading fails the caller
			// gets back an empty table with only its columns.
			PrepareResultsTable(ref dt);

			ArrayList profileValues = new ArrayList();
			
			// The loop below reads profile entries 0 to 23, so the data source must supply at
			// least 24 rows or the indexing throws.
			if (LoadInletProfile(profile, ref profileValues))
			{
				// Column 0 holds the row caption, columns 1 to 24 hold the hours, and column 25
				// holds the daily total.
				string[] row1 = new string[26];
				string[] row2 = new string[26];
				string[] row3 = new string[26];
				string[] row4 = new string[26];

				if (UnitConverter.UseSiUnits)
				{
					row1[0] = "Inlet Flow [m³/h]";
					row2[0] = "Pumped Volume [m³]";
					row3[0] = "Pit level [m]";
				}
				else
				{
					row1[0] = "Inlet Flow [gpm]";
					row2[0] = "Pumped Volume [gal]";
					row3[0] = "Pit level [ft]";
				}
				row4[0] = "Pump starts";

				float dailyInletVolume = 0;
				float dailyPumpedVolume = 0;
				int dailyPumpStarts = 0;
				float inletThisHour = 0;
				float pumpedThisHour = 0;
				int thisHoursPumpStarts = 0;

				// Equal levels are rejected too, because a zero span would make the per-cycle fill
				// and pump times zero.
				if (startLevelInMeters <= stopLevelInMeters)
				{
					throw new Exception("Stop level must be set below start level!");
				}

				// Work with the required volumes instead of levels from here.
                float startLevel = startLevelInMeters * areaInSquareMeters;
				// From here on, levels are kept as volumes (level times area), so a 2 m start
				// level in a 3 m² pit is 6 m³.
				float initialPitLevel = startLevelInMeters * areaInSquareMeters;
				float pitLevel = startLevel;
				bool noPumpsWillStart = false;

				for (int timeIndex = 0; timeIndex < 24; timeIndex++)
				{
					// Convert the profile % to actual volume for this hour
					inletThisHour = qDailyInletInKubicMetersPerHour * (float)profileValues[timeIndex] / 100;
					pumpedThisHour = 0;
					thisHoursPumpStarts = 0;

					float levelSpan = startLevelInMeters - stopLevelInMeters;
					float inletTimeToStart = 0;
					float startRunTime = 0;

					// The pit starts at the start level, so the first hour takes this branch.
					if (pitLevel >= startLevel)
					{
						// Level is above the start level
						// Calculate the time of inlet until the start level is reached.
						if (!noPumpsWillStart)
						{
							float liquidLevel = 0;

							// Only below the initial level is there a gap to fill before the pump
							// starts. At or above it, the time to start stays zero.
							if (pitLevel < initialPitLevel)
							{
								liquidLevel = (startLevelInMeters - pitLevel/areaInSquareMeters);
							}
							
							// This divides by this hour's inlet, so a profile value of zero yields
							// infinity, which is then clamped to 1.
							inletTimeToStart = liquidLevel * areaInSquareMeters / inletThisHour;
							if (inletTimeToStart > 1) inletTimeToStart = 1;
						}

						if (inletTimeToStart < 1)
						{
							// The pit level has reached the start level, find the first run time.
							if (qPumpInKubicMetersPerHour > inletThisHour)
							{
								// The first run pumps from the initial start level down to the
								// stop level. When the pump is already running from the previous
								// hour, it pumps from the current level instead.
								float endLevel = (initialPitLevel / areaInSquareMeters) - stopLevelInMeters;

								if (noPumpsWillStart)
								{
									endLevel = (pitLevel / areaInSquareMeters) - stopLevelInMeters;
								}
								startRunTime = (endLevel * areaInSquareMeters) / (qPumpInKubicMetersPerHour - inletThisHour);
							}
							else
							{
								// The pump can not keep up with the inlet,
								// so it runs for the rest of the hour.
								startRunTime = 1 - inletTimeToStart;
							}

							// The first run can never end after the hour that remains once the
							// start level is reached.
							if (startRunTime > 1 - inletTimeToStart) startRunTime = 1 - inletTimeToStart;
						}
					}

					// These are the fill time (stop to start level) and the pump-down time of one
					// full cycle, both as fractions of an hour.
					float inletTime = levelSpan * areaInSquareMeters / inletThisHour;
					
					float runTime = 0;
					
					if (qPumpInKubicMetersPerHour > inletThisHour)
					{
						runTime = (levelSpan * areaInSquareMeters) / (qPumpInKubicMetersPerHour - inletThisHour);
					}
					else
					{
						runTime = 1;
					}

					// Both are clamped to one hour, so the loop below always ends, even when the
					// inlet is zero or exceeds the pump.
					if (inletTime > 1) inletTime = 1;
					if (runTime > 1) runTime = 1;
					
					// Count the first pump start of this hour
					if (!noPumpsWillStart && startRunTime > 0)
					{
						thisHoursPumpStarts = 1;
					}
					else
					{
						thisHoursPumpStarts = 0;
					}

					// Calculate the time fraction this hour for pumping and 
					// find the overshoot.
					float fractionTimeLeft = 1;
					fractionTimeLeft = fractionTimeLeft - inletTimeToStart;
					fractionTimeLeft = fractionTimeLeft - startRunTime;

					pumpedThisHour = startRunTime * qPumpInKubicMetersPerHour;

					// Each pass is one fill followed by one run. The last pass usually overshoots
					// the hour, leaving the time left negative.
					while (fractionTimeLeft > 0)
					{
						fractionTimeLeft = fractionTimeLeft - inletTime;
						thisHoursPumpStarts++;
						fractionTimeLeft = fractionTimeLeft - runTime;
						pumpedThisHour = pumpedThisHour + (runTime * qPumpInKubicMetersPerHour);
					}

					// Get the overshoot
					float overShoot = Math.Abs(fractionTimeLeft);

					// Is the pump still running at the end of this hour?
					if (inletTimeToStart + startRunTime >= 1 && startRunTime > 0)
					{
						noPumpsWillStart = true;
					}
					else
					{
						// The pump is also treated as running if the level would end above the
						// initial start level.
						noPumpsWillStart = (overShoot > 0 && overShoot < runTime) || (pitLevel + inletThisHour - pumpedThisHour > initialPitLevel);
					}

					// Normalize pumped volume for real overshoot
					if (thisHoursPumpStarts > 0)
					{
						if (noPumpsWillStart)
						{
							// Remove the part of the last run cycle
							// that continues into the next hour.
							float realOverShoot = Math.Min(overShoot, runTime);
							pumpedThisHour = pumpedThisHour - realOverShoot * qPumpInKubicMetersPerHour;
						}
						else
						{
							// One more run cycle occured this hour which was not caused
							// by total hour inlet.
							// Remove one run cycle due to calculation error.
							if ((inletTimeToStart + startRunTime) < 0.9999f)
							{
								pumpedThisHour = pumpedThisHour - (runTime * qPumpInKubicMetersPerHour);
								thisHoursPumpStarts--;
							}
						}
					}

					// Calculate new pit level based on total volumes.
					pitLevel = pitLevel + inletThisHour;
					pitLevel = pitLevel - pumpedThisHour;
					
					// Fill the table values
					float inlet = inletThisHour;			// Volume in cubic meters per hour
					float pumped = pumpedThisHour;			// Volume in cubic meters per hour
					float actualLevelInMeters = pitLevel / areaInSquareMeters;

					if (!UnitConverter.UseSiUnits)
					{
						// The inlet is a rate and converts to gpm, while the pumped amount is a
						// volume and converts to gallons.
						inlet = inlet * M3PH_TO_GPM;
						pumped = pumped * M3_TO_GAL;
						actualLevelInMeters = actualLevelInMeters * M_TO_FT;
					}
					row1[timeIndex + 1] = String.Format("{0:0.0}", inlet);
					row2[timeIndex + 1] = String.Format("{0:0.0}", pumped);
					row3[timeIndex + 1] = String.Format("{0:0.0}", actualLevelInMeters);
					row4[timeIndex + 1] = "" + thisHoursPumpStarts;

					dailyInletVolume = dailyInletVolume + inletThisHour;
					dailyPumpedVolume = dailyPumpedVolume + pumpedThisHour;
					dailyPumpStarts = dailyPumpStarts + thisHoursPumpStarts;
				}

				// The daily totals are volumes, so both use the gallon factor, even the inlet
				// total.
				if (!UnitConverter.UseSiUnits)
				{
					dailyInletVolume = dailyInletVolume * M3_TO_GAL;
					dailyPumpedVolume = dailyPumpedVolume * M3_TO_GAL;
				}

				row1[25] = String.Format("{0:0.0}", dailyInletVolume);
				row2[25] = String.Format("{0:0.0}", dailyPumpedVolume);
				// A daily total of the pit level has no meaning, so a dash is shown.
				row3[25] = "-";
				row4[25] = "" + dailyPumpStarts;

				dt.Rows.Add(row1);
				dt.Rows.Add(row2);
				dt.Rows.Add(row3);
				dt.Rows.Add(row4);
			}
		}

		/// <summary>
		/// Sets the data table up.
		/// </summary>
		/// <param name="dt"> The table to modify. </param>
		private void PrepareResultsTable(ref DataTable dt)
		{
			dt.Clear();
			// Columns are added only once, so a table that is reused keeps its schema and only its
			// rows are replaced.
			if (dt.Columns.Count == 0)
			{
				dt.Columns.Add("Hour", typeof(string));

				for (int col = 1; col <= 24; col++)
				{
					dt.Columns.Add("" + col, typeof(string));
				}
				dt.Columns.Add("Total", typeof(string));
			}
		}

		public enum DailyInletProfile
		{
			GravityRunOffBelow1000,
			GravityRunOff1000to2500,
			GravityRunOff2500to5000,
			GravityRunOffAbove5000
		}

		/// <summary>
		/// Returns false on an unknown profile or any read error, and the caller then silently
		/// leaves the table empty.
		/// </summary>
		private bool LoadInletProfile(DailyInletProfile profile, ref ArrayList profileValues)
		{
			OdbcConnection xlsConnection = null;

			try
			{
				profileValues.Clear();

				string sql = "";
	
				// Each profile maps to one column of the sheet named data in the spreadsheet.
				switch (profile)
				{
					case DailyInletProfile.GravityRunOffBelow1000:
						sql = "SELECT A FROM data";
						break;
					case DailyInletProfile.GravityRunOff1000to2500:
						sql = "SELECT B FROM data";
						break;
					case DailyInletProfile.GravityRunOff2500to5000:
						sql = "SELECT C FROM data";
						break;
					case DailyInletProfile.GravityRunOffAbove5000:
						sql = "SELECT D FROM data";
						break;
					default:
						return false;
				}

				// The relative file path is resolved against the process working directory.
				xlsConnection = new OdbcConnection("Driver=MICROSOFT EXCEL DRIVER (*.XLS);DBQ=GroData.xls");
				xlsConnection.Open();
				OdbcCommand cmd = new OdbcCommand(sql, xlsConnection);
				OdbcDataReader data = cmd.ExecuteReader();
				if (data.HasRows)
				{
					while (data.Read())
					{
						profileValues.Add(data.GetFloat(0));
					}
				}
			}
			catch (Exception e)
			{
				Console.WriteLine("Error in LoadInletProfile: " + e.Message);
				return false;
			}
			finally
			{
				if (xlsConnection != null && xlsConnection.State == ConnectionState.Open)
				{
					xlsConnection.Close();
				}
			}

			return true;			
		}
	}
}
