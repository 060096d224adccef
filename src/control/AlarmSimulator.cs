/*
 * Turns a requested alarm (category, index, on/off) into simulator actions. Some alarms are
 * produced by forcing inputs through the IOSimulator, which locks each pin with LockDi or LockAi,
 * sets its value, and releases it again when disabled. Others pass a subject id straight to
 * PCMRDLL.SimulateAlarm. Simulate first resumes the pit simulation through PitCtrl, casts the
 * index to SystemAlarms or PumpAlarms according to the category, and turns any exception into a
 * message box and a false result. A GetDI or GetAI result of -1 means no pin has that function.
 */
using System;
using System.Windows.Forms;
using display_viewer.com;

namespace display_viewer.control
{
    public class AlarmSimulator
    {
        #region Fields

        IOSimulator mIoSimulator;

        /// <summary>
        /// Subject ids passed to PCMRDLL.SimulateAlarm. Where both pump 1 and pump 2 variants
        /// exist, pumpNo chooses between them. The pump-1 IO351 com-error id is used by the system
        /// category's ComErrorIO351 case.
        /// </summary>
        readonly int SUBJECT_ID_SYS_ALARM_HW_FAULT_ALARM_OBJ = 637;
        readonly int SUBJECT_ID_SYS_ALARM_MAINS_VOLTAGE_ALARM_OBJ = 638;
        readonly int SUBJECT_ID_PUMP_1_ALARM_GENIBUS_COM_ERROR_IO351_ALARM_OBJ = 653;
        readonly int SUBJECT_ID_SYS_ALARM_CIU_CARD_ALARM_OBJ = 639;
        readonly int SUBJECT_ID_SYS_ALARM_SCADA_CALLBACK_ALARM_OBJ = 640;
        readonly int SUBJECT_ID_SYS_ALARM_SIM_CARD_ALARM_OBJ = 1132;
        readonly int SUBJECT_ID_PUMP_1_ALARM_OVERTEMP_PTC_IO351_ALARM_OBJ = 650;
        readonly int SUBJECT_ID_PUMP_1_ALARM_GENIBUS_COM_ERROR_IO111_ALARM_OBJ = 652;
        readonly int SUBJECT_ID_PUMP_1_WARNING_OVERTEMP_PT_IO111_ALARM_OBJ = 992;
        readonly int SUBJECT_ID_PUMP_1_ALARM_PTC_IO111_SENSOR_ERROR_ALARM_OBJ = 647;
        readonly int SUBJECT_ID_PUMP_2_ALARM_OVERTEMP_PTC_IO351_ALARM_OBJ = 1129;
        readonly int SUBJECT_ID_PUMP_2_ALARM_GENIBUS_COM_ERROR_IO111_ALARM_OBJ = 944;
        readonly int SUBJECT_ID_PUMP_2_WARNING_OVERTEMP_PT_IO111_ALARM_OBJ = 1003;
        readonly int SUBJECT_ID_PUMP_2_ALARM_PTC_IO111_SENSOR_ERROR_ALARM_OBJ = 985;

        #endregion

        #region Constructors

        /// <summary>
        /// The simulator is stored without a check. If it is null, the I/O-based cases throw inside
        /// Simulate, which catches the exception and reports it as a failure.
        /// </summary>
        public AlarmSimulator(IOSimulator ioSimulator)
        {
            mIoSimulator = ioSimulator;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// alarmIndex is cast to the enum unchecked. An index with no matching case, or a category
        /// outside the three handled, does nothing beyond ContinueSimulation and still returns
        /// true.
        /// </summary>
        public bool Simulate(AlarmCategory cat, int alarmIndex, bool enable)
        {
            try
            {
                // Called before the switch, so the simulation resumes even when disabling or when
                // the alarm is then rejected.
                PitCtrl.GetInstance().ContinueSimulation();

                switch (cat)
                {
                    case AlarmCategory.System:
                        SimulateSystemAlarm((SystemAlarms) alarmIndex, enable);
                        break;

                    case AlarmCategory.Pump1:
                        SimulatePumpAlarm((PumpAlarms) alarmIndex, enable, 1);
                        break;

                    case AlarmCategory.Pump2:
                        SimulatePumpAlarm((PumpAlarms)alarmIndex, enable, 2);
                        break;
                }
            }
            catch (Exception ex)
            {
                // Any failure, including the configuration checks below, is shown to the user and
                // reported as false rather than propagated.
                MessageBox.Show("Failed to simulate selected alarm condition. " + Environment.NewLine + Environment.NewLine + ex.Message);
                return false;
            }

            return true;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Enabling validates pins and throws when one is missing. Disabling only releases pins,
        /// except where a case also sets a resting value.
        /// </summary>
        private void SimulateSystemAlarm(SystemAlarms alarm, bool enable)
        {
            switch (alarm)
            {
                case SystemAlarms.FswInconsistency:
                    // The three float switches are set on, off and on. This is done only when all
                    // three are configured; otherwise an exception is thrown before any pin is
                    // locked.
                    int fs1 = mIoSimulator.GetDI(DiFunction.FloatSwitch1);
                    int fs2 = mIoSimulator.GetDI(DiFunction.FloatSwitch2);
                    int fs3 = mIoSimulator.GetDI(DiFunction.FloatSwitch3);

                    if (enable)
                    {
                        // prepare simulation mode
                        if (fs1 != -1 && fs2 != -1 && fs3 != -1)
                        {
                            mIoSimulator.LockDi(fs1);
                            mIoSimulator.LockDi(fs2);
                            mIoSimulator.LockDi(fs3);

                            // create the fsw inconsistency
                            mIoSimulator.SetDiValue(fs1, true);
                            mIoSimulator.SetDiValue(fs2, false);
                            mIoSimulator.SetDiValue(fs3, true);
                        }
                        else
                        {
                            throw new Exception("The system must have at least 3 float switches.");
                        }
                    }
                    else
                    {
                        // Disabling releases the pins but leaves the last values set, unlike
                        // ExternalError below, which also drives its input back to false.
                        mIoSimulator.ReleaseDi(fs1);
                        mIoSimulator.ReleaseDi(fs2);
                        mIoSimulator.ReleaseDi(fs3);
                    }
                    break;

                case SystemAlarms.ConflictingLevels:
                    // The level sensor is forced to 0% while float switch 1 is forced on. This is
                    // allowed only when the pit is not float-switch controlled, which is checked
                    // through PitCtrl when enabling.
                    int pls = mIoSimulator.GetAI(AiFunction.LevelPressureSensor);
                    int fs = mIoSimulator.GetDI(DiFunction.FloatSwitch1);

                    if (enable)
                    {
                        bool isFs = PitCtrl.GetInstance().PitDisplay.PitLevelControl == PitLevelControlType.FloatSwitch;

                        // prepare simulation mode
                        if (pls != -1 && fs != -1 && !isFs)
                        {
                            mIoSimulator.LockAi(pls);
                            mIoSimulator.SetAiValueInPercent(pls, 0);

                            mIoSimulator.LockDi(fs);
                            mIoSimulator.SetDiValue(fs, true);
                        }
                        else
                        {
                            throw new Exception("The system must be level sensor controlled and have at least 1 float switch.");
                        }
                    }
                    else
                    {
                        mIoSimulator.ReleaseAi(pls);
                        mIoSimulator.ReleaseDi(fs);
                    }
                    break;

                // Alarms without an I/O source are raised directly: enable is the error flag and
                // the warning flag is false.
                case SystemAlarms.HardwareFault:
                    PCMRDLL.SimulateAlarm(SUBJECT_ID_SYS_ALARM_HW_FAULT_ALARM_OBJ, enable, false);
                    break;

                case SystemAlarms.ExternalError:
                    int ie = mIoSimulator.GetDI(DiFunction.ExternalFault);

                    if (enable)
                    {
                        // prepare simulation mode
                        if (ie != -1)
                        {
                            mIoSimulator.LockDi(ie);
                            mIoSimulator.SetDiValue(ie, true);
                        }
                        else
                        {
                            throw new Exception("A digital input must be configured for External Fault.");
                        }
                    }
                    else
                    {
                        // After the release, the input is set back to false so it no longer
                        // signals the fault.
                        mIoSimulator.ReleaseDi(ie);
                        mIoSimulator.SetDiValue(ie, false);
                    }
                    break;
                
                case SystemAlarms.MainSupplyFault:
                    PCMRDLL.SimulateAlarm(SUBJECT_ID_SYS_ALARM_MAINS_VOLTAGE_ALARM_OBJ, enable, false);
                    break;
                
                case SystemAlarms.ComErrorIO351:
                    PCMRDLL.SimulateAlarm(SUBJECT_ID_PUMP_1_ALARM_GENIBUS_COM_ERROR_IO351_ALARM_OBJ, enable, false);
                    break;
                
                case SystemAlarms.CIUCardFailure:
                    PCMRDLL.SimulateAlarm(SUBJECT_ID_SYS_ALARM_CIU_CARD_ALARM_OBJ, enable, false);
                    break;
                
                case SystemAlarms.ScadaCallbackError:
                    PCMRDLL.SimulateAlarm(SUBJECT_ID_SYS_ALARM_SCADA_CALLBACK_ALARM_OBJ, enable, false);
                    break;
                
                case SystemAlarms.SimCardFault:
                    PCMRDLL.SimulateAlarm(SUBJECT_ID_SYS_ALARM_SIM_CARD_ALARM_OBJ, enable, false);
                    break;
            }
        }

        /// <summary>
        /// pumpNo 1 selects pump-1 pins and ids, and any other value selects pump 2. For example,
        /// pumpNo 2 uses AutoManPump2 and OnOffPump2.
        /// </summary>
        private void SimulatePumpAlarm(PumpAlarms alarm, bool enable, int pumpNo)
        {
            switch (alarm)
            {
                case PumpAlarms.OnOffAutoIllegal:
                    int autoSwitchPin = -1;
                    int onOffPin = -1;

                    // find correct di pins
                    if (pumpNo == 1)
                    {
                        autoSwitchPin = mIoSimulator.GetDI(DiFunction.AutoManPump1);
                        onOffPin = mIoSimulator.GetDI(DiFunction.OnOffPump1);
                    }
                    else
                    {
                        autoSwitchPin = mIoSimulator.GetDI(DiFunction.AutoManPump2);
                        onOffPin = mIoSimulator.GetDI(DiFunction.OnOffPump2);
                    }

                    if (enable)
                    {
                        // prepare simulation mode
                        if (autoSwitchPin != -1 && onOffPin != -1)
                        {
                            // Both pins are locked and then driven high together, which is the
                            // combination this alarm represents.
                            mIoSimulator.LockDi(autoSwitchPin);
                            mIoSimulator.LockDi(onOffPin);

                            // create error in off/on/auto setup
                            mIoSimulator.SetDiValue(autoSwitchPin, true);
                            mIoSimulator.SetDiValue(onOffPin, true);
                        }
                        else
                        {
                            throw new Exception("Digital inputs must be configured for on/off/auto-switch.");
                        }
                    }
                    else
                    {
                        mIoSimulator.ReleaseDi(autoSwitchPin);
                        mIoSimulator.ReleaseDi(onOffPin);

                        // set off as normal simulation state
                        mIoSimulator.SetDiValue(onOffPin, false);

                        // all alarms will be off if the controller is
                        // set to on which may not be the default settings
                        // next time some test case needs the simulator.
                        // So to fix that the on/off/auto-switch is set to
                        // auto.
                        mIoSimulator.SetDiValue(autoSwitchPin, true);
                    }
                    break;

                // Uses the single FailPhase input whatever pumpNo is, so pump 1 and pump 2 share
                // it.
                case PumpAlarms.CommonPhaseError:
                    int pf = mIoSimulator.GetDI(DiFunction.FailPhase);

                    if (enable)
                    {
                        // prepare simulation mode
                        if (pf != -1)
                        {
                            mIoSimulator.LockDi(pf);
                            mIoSimulator.SetDiValue(pf, true);
                        }
                        else
                        {
                            throw new Exception("A digital input must be configured for Fail Phase.");
                        }
                    }
                    else
                    {
                        mIoSimulator.ReleaseDi(pf);
                        mIoSimulator.SetDiValue(pf, false);
                    }
                    break;

                case PumpAlarms.OvertemperaturePtcIO351:
                    if (pumpNo == 1)
                    {
                        PCMRDLL.SimulateAlarm(SUBJECT_ID_PUMP_1_ALARM_OVERTEMP_PTC_IO351_ALARM_OBJ, enable, false);
                    }
                    else
                    {
                        PCMRDLL.SimulateAlarm(SUBJECT_ID_PUMP_2_ALARM_OVERTEMP_PTC_IO351_ALARM_OBJ, enable, false);
                    }
                    break;

                case PumpAlarms.ComErrorIO111:
                    if (pumpNo == 1)
                    {
                        PCMRDLL.SimulateAlarm(SUBJECT_ID_PUMP_1_ALARM_GENIBUS_COM_ERROR_IO111_ALARM_OBJ, enable, false);
                    }
                    else
                    {
                        PCMRDLL.SimulateAlarm(SUBJECT_ID_PUMP_2_ALARM_GENIBUS_COM_ERROR_IO111_ALARM_OBJ, enable, false);
                    }
                    break;

                case PumpAlarms.IO111Warning:
                    if (pumpNo == 1)
                    {
                        // The only case that passes enable as the warning flag, with the error
                        // flag fixed at false.
                        PCMRDLL.SimulateAlarm(SUBJECT_ID_PUMP_1_WARNING_OVERTEMP_PT_IO111_ALARM_OBJ, false, enable);
                    }
                    else
                    {
                        PCMRDLL.SimulateAlarm(SUBJECT_ID_PUMP_2_WARNING_OVERTEMP_PT_IO111_ALARM_OBJ, false, enable);
                    }
                    break;

                case PumpAlarms.IO111Alarm:
                    if (pumpNo == 1)
                    {
                        PCMRDLL.SimulateAlarm(SUBJECT_ID_PUMP_1_ALARM_PTC_IO111_SENSOR_ERROR_ALARM_OBJ, enable, false);
                    }
                    else
                    {
                        PCMRDLL.SimulateAlarm(SUBJECT_ID_PUMP_2_ALARM_PTC_IO111_SENSOR_ERROR_ALARM_OBJ, enable, false);
                    }
                    break;
            }
        }

        #endregion
    }
}
