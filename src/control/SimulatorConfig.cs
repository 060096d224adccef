/*
 * Saves and restores the pit simulator's start values, fixed pump flows, pump switch modes and run
 * state as a text file of lines shaped code;Name=value. SaveConfig reads each value from
 * mSimulator.PitDisplay and writes it through WriteConfig. LoadConfig reads the file back line by
 * line and hands each line to ParseLine, which sets it on the same display or starts or pauses the
 * simulation. Both first call EnsureSimulatorFormIsCreated, because every step goes through
 * PitDisplay.
 */
using System;
using System.IO;
using display_viewer.display;

namespace display_viewer.control
{
    public class SimulatorConfig
    {
        /// <summary>
        /// The number of each member is what the file stores and what ParseLine dispatches on:
        /// Volume is 1, FlowPump1 is 5, OoaPump1 is 11 and Started is 17, so inserting or
        /// reordering members changes the meaning of saved files.
        /// </summary>
        private enum Settings
        {
            Unknown = 0, Volume, Depth, Level, FlowInlet, FlowPump1, FlowPump2, FlowPump3, FlowPump4, FlowPump5, FlowPump6,
            OoaPump1, OoaPump2, OoaPump3, OoaPump4, OoaPump5, OoaPump6, Started
        }

        private PitCtrl mSimulator;


        public SimulatorConfig(PitCtrl simulator)
        {
            mSimulator = simulator;
        }

        public void LoadConfig(string filename)
        {
            EnsureSimulatorFormIsCreated();
            // The finally block closes the reader even when ParseLine throws on a malformed
            // number; lines applied before that stay applied.
            StreamReader sr = new StreamReader(filename);
            try
            {
                string line;
                while ((line = sr.ReadLine()) != null)
                {
                    // Lines starting with # and blank lines are skipped, and a line beginning with
                    // <STOP> in any case ends reading, so everything after it is ignored.
                    if (!line.StartsWith("#") && line.Length > 0)
                    {
                        if (line.ToUpper().StartsWith("<STOP>"))
                            break;
                        ParseLine(line);
                    }
                }
            }
            finally
            {
                sr.Close();
            }
        }

        public void SaveConfig(string filename)
        {
            EnsureSimulatorFormIsCreated();
            StreamWriter sw = new StreamWriter(filename);
            try
            {
                // Written as a # line, so LoadConfig skips it.
                WriteComment(sw, "CU 361 Simulator Configuration saved at " + DateTime.Now.ToString("g"));
                WriteConfig(sw, Settings.Volume, mSimulator.PitDisplay.StartVolume.ToString());
                WriteConfig(sw, Settings.Depth, mSimulator.PitDisplay.StartDepth.ToString());
                WriteConfig(sw, Settings.Level, mSimulator.PitDisplay.StartLevel.ToString());
                WriteConfig(sw, Settings.FlowInlet, mSimulator.PitDisplay.InletFlow.ToString());
                WriteConfig(sw, Settings.FlowPump1, mSimulator.PitDisplay.GetFixedPumpFlow(PitCtrl.PumpType.Pump1).ToString());
                WriteConfig(sw, Settings.FlowPump2, mSimulator.PitDisplay.GetFixedPumpFlow(PitCtrl.PumpType.Pump2).ToString());
                WriteConfig(sw, Settings.FlowPump3, mSimulator.PitDisplay.GetFixedPumpFlow(PitCtrl.PumpType.Pump3).ToString());
                WriteConfig(sw, Settings.FlowPump4, mSimulator.PitDisplay.GetFixedPumpFlow(PitCtrl.PumpType.Pump4).ToString());
                WriteConfig(sw, Settings.FlowPump5, mSimulator.PitDisplay.GetFixedPumpFlow(PitCtrl.PumpType.Pump5).ToString());
                WriteConfig(sw, Settings.FlowPump6, mSimulator.PitDisplay.GetFixedPumpFlow(PitCtrl.PumpType.Pump6).ToString());
                WriteConfig(sw, Settings.OoaPump1, ((int)(mSimulator.PitDisplay.GetOOAState(PitCtrl.PumpType.Pump1))).ToString());
                WriteConfig(sw, Settings.OoaPump2, ((int)(mSimulator.PitDisplay.GetOOAState(PitCtrl.PumpType.Pump2))).ToString());
                WriteConfig(sw, Settings.OoaPump3, ((int)(mSimulator.PitDisplay.GetOOAState(PitCtrl.PumpType.Pump3))).ToString());
                WriteConfig(sw, Settings.OoaPump4, ((int)(mSimulator.PitDisplay.GetOOAState(PitCtrl.PumpType.Pump4))).ToString());
                WriteConfig(sw, Settings.OoaPump5, ((int)(mSimulator.PitDisplay.GetOOAState(PitCtrl.PumpType.Pump5))).ToString());
                WriteConfig(sw, Settings.OoaPump6, ((int)(mSimulator.PitDisplay.GetOOAState(PitCtrl.PumpType.Pump6))).ToString());
                // Run state is written last, so on load the start values and pump settings are set
                // before the simulation is restarted or paused.
                WriteConfig(sw, Settings.Started, mSimulator.IsSimulationRunning?"1":"0");
            }
            finally
            {
                sw.Flush();
                sw.Close();
            }
        }

        private void WriteComment(StreamWriter sw, string comment)
        {
            sw.WriteLine("# " + comment);
        }
        private void WriteConfig(StreamWriter sw, Settings type, string argument)
        {
            // Example: Settings.Started with a running simulation writes 17;Started=1. The name
            // between ; and = is only for readers, since ParseLine ignores it.
            sw.WriteLine(((int)type) + ";" + type.ToString() + "=" + argument);
        }
        private void ParseLine(string setting)
        {
            string value="";
            // The value is everything after the first =, or empty when there is none. Dots become
            // commas here and commas become dots before decimal parsing, so 12.5 and 12,5 both
            // read as 12.5.
            if (setting.IndexOf('=')!=-1)
                value = setting.Substring(setting.IndexOf('=')+1).Replace('.', ',');
            
            Settings code = Settings.Unknown;
            // Only the number before the first ; selects the setting. A line without ; stays
            // Unknown and a number matching no member reaches no case, so both are ignored; a
            // non-numeric prefix makes int.Parse throw.
            if (setting.IndexOf(';')!=-1)
                code = (Settings)int.Parse(setting.Substring(0, setting.IndexOf(';')));

            decimal number = 0;
            PumpOperationMode state = PumpOperationMode.Auto;
            // This switch only converts the value and the next one stores it; e.g. 5;FlowPump1=2.5
            // parses to 2.5 and calls SetFixedPumpFlow for Pump1.
            switch (code)
            {
                case Settings.Volume:
                case Settings.Depth:
                case Settings.Level:
                case Settings.FlowInlet:
                case Settings.FlowPump1:
                case Settings.FlowPump2:
                case Settings.FlowPump3:
                case Settings.FlowPump4:
                case Settings.FlowPump5:
                case Settings.FlowPump6:
                    number = decimal.Parse(value.Replace(',', '.'), System.Globalization.NumberFormatInfo.InvariantInfo);
                    break;
                case Settings.OoaPump1:
                case Settings.OoaPump2:
                case Settings.OoaPump3:
                case Settings.OoaPump4:
                case Settings.OoaPump5:
                case Settings.OoaPump6:
                    // The mode is stored as its number (0 off, 1 on, 2 auto), and int.Parse here
                    // uses the current culture.
                    state = (PumpOperationMode)int.Parse(value);
                    break;
            }

            switch (code)
            {
                case Settings.Volume: mSimulator.PitDisplay.StartVolume = number; break;
                case Settings.Depth: mSimulator.PitDisplay.StartDepth = number; break;
                case Settings.Level: mSimulator.PitDisplay.StartLevel = number; break;
                case Settings.FlowInlet: mSimulator.PitDisplay.InletFlow = number; break;

                case Settings.FlowPump1: mSimulator.PitDisplay.SetFixedPumpFlow(PitCtrl.PumpType.Pump1, number); break;
                case Settings.FlowPump2: mSimulator.PitDisplay.SetFixedPumpFlow(PitCtrl.PumpType.Pump2, number); break;
                case Settings.FlowPump3: mSimulator.PitDisplay.SetFixedPumpFlow(PitCtrl.PumpType.Pump3, number); break;
                case Settings.FlowPump4: mSimulator.PitDisplay.SetFixedPumpFlow(PitCtrl.PumpType.Pump4, number); break;
                case Settings.FlowPump5: mSimulator.PitDisplay.SetFixedPumpFlow(PitCtrl.PumpType.Pump5, number); break;
                case Settings.FlowPump6: mSimulator.PitDisplay.SetFixedPumpFlow(PitCtrl.PumpType.Pump6, number); break;

                case Settings.OoaPump1: mSimulator.PitDisplay.SetOOAState(PitCtrl.PumpType.Pump1, state); break;
                case Settings.OoaPump2: mSimulator.PitDisplay.SetOOAState(PitCtrl.PumpType.Pump2, state); break;
                case Settings.OoaPump3: mSimulator.PitDisplay.SetOOAState(PitCtrl.PumpType.Pump3, state); break;
                case Settings.OoaPump4: mSimulator.PitDisplay.SetOOAState(PitCtrl.PumpType.Pump4, state); break;
                case Settings.OoaPump5: mSimulator.PitDisplay.SetOOAState(PitCtrl.PumpType.Pump5, state); break;
                case Settings.OoaPump6: mSimulator.PitDisplay.SetOOAState(PitCtrl.PumpType.Pump6, state); break;

                case Settings.Started:
                    // Only exactly 1 restarts; any other value, empty included, pauses the
                    // simulation.
                    if (value.Equals("1"))
                        mSimulator.RestartSimulation();
                    else
                        mSimulator.PauseSimulation();
                    break;
                case Settings.Unknown: break;
            }
        }

        private void EnsureSimulatorFormIsCreated()
        {
            // Creates and shows a new frmPit only when PitDisplay is null. The form is not
            // assigned here, and the callers then use mSimulator.PitDisplay directly.
            if (mSimulator.PitDisplay == null)
            {
                frmPit pitDisplay = new frmPit();
                pitDisplay.Show();
            }
        }
    }
}
