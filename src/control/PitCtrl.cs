/*
 * Runs a pump-pit simulation against a controller reached through PCMRDLL, using one shared
 * instance and two thread-pool timers. The get timer starts when PitDisplay is assigned. Each tick
 * it reads the digital outputs, digital inputs and analog inputs, then the controller's pit and
 * pump values, then any pending message, and copies them into the pit form and the IO simulator on
 * the form's UI thread. The set timer runs only while the simulation runs. Each tick it advances
 * the pit level from inlet and pump flows, then writes analog inputs, float switches, contactor
 * feedbacks and relay indicators back. Both timers share mLevel, mFrequency, mDisplay and three
 * in-progress flags that keep overlapping work from being queued. RestartSimulation must come
 * after PitDisplay is set, because it reads the form's start values before any timer work starts.
 */
using display_viewer.com;
using display_viewer.display;
using System;
using System.Data;
using System.Runtime.InteropServices;
using System.Threading;
using System.Text;
using System.Globalization;

namespace display_viewer.control
{
	/// <summary>
	/// Single shared controller reached through GetInstance; it owns the timers and simulator
	/// objects and holds the pit form that both timer paths read and update.
	/// </summary>
	public class PitCtrl
	{
        /// <summary>
        /// Signature of SimulationRunningChanged; the argument is the running flag after the
        /// change.
        /// </summary>
        public delegate void SimulationRunningDelegate(bool isRunning);

        /// <summary>
        /// The pump indexes 0-5 that frmPit takes for pumps 1-6.
        /// </summary>
        public class PumpType
        {
            /// <summary>
            /// These values double as array positions, so they match mFrequency[i], mDisplay.Pit[i]
            /// and the 0-5 loops in the simulation methods.
            /// </summary>
            public const int Pump1 = 0;
            public const int Pump2 = 1;
            public const int Pump3 = 2;
            public const int Pump4 = 3;
            public const int Pump5 = 4;
            public const int Pump6 = 5;
        }

        /// <summary>
        /// Raised by ContinueSimulation and PauseSimulation on the caller's thread, after
        /// mIsRunning has been updated; the timers do not raise it.
        /// </summary>
        public event SimulationRunningDelegate SimulationRunningChanged;

        ///**********************************************************************
        /// Constructor(s)
        ///**********************************************************************
		#region Constructor(s)
        private PitCtrl()
        {
            // We have the Timer running during the lifetime of the application.
            // No parameters passed in. We call change when Pit display is created.
            mTimerGet = new Timer(TimerCallbackGetValuesFromCu361, null, Timeout.Infinite, Timeout.Infinite);
            // Created disabled; only ContinueSimulation starts it, and PauseSimulation stops it
            // again.
            mTimerSet = new Timer(TimerCallbackSetSimulationValues, null, Timeout.Infinite, Timeout.Infinite);
            // Simulation is not running until it is started
            mIsRunning = false;

            // The alarm simulator is given this same IO simulator, so simulated alarms act on the
            // tables that ReadIO refreshes and the simulation writes to.
            mIoSimulator = new IOSimulator();
            mAlarmSimulator = new AlarmSimulator(mIoSimulator);
            // The config object receives this controller instance, so loading or saving settings
            // goes through it.
            mSimulatorConfig = new SimulatorConfig(this);
            // Flow simulator state is reset by RestartSimulation through Restart, not by
            // ContinueSimulation.
            mFlowSimulator = new FlowSimulator();

            // Each of the six entries is overwritten on every successful GetControllerValues call.
            for (int i = 0; i < mFrequency.Length; i++)
            {
                // Set all frequencies to 0 in order that the following simulation sets the pump V-Belt pulley speed flow to 0
                mFrequency[i] = 0f;
            }
        }

        /// <summary>
        /// Creates the instance on the first call and returns that same object afterwards; because
        /// the constructor is private, this is the only way to get a PitCtrl.
        /// </summary>
        public static PitCtrl GetInstance()
        {
            if (mInstance == null)
            {
                mInstance = new PitCtrl();
            }
            return mInstance;
        }
		#endregion

        ///**********************************************************************
        /// Public Methods
        ///**********************************************************************
		#region Public Methods

        public void Dispose()
        {
            // Hald the timers
            mReadIoInProgress = true;
            // Each callback checks at least one of these flags before queuing work, so a tick that
            // fires while the timers are being disposed does nothing.
            mGetCtrlInProgress = true;
            mSetSimuInProgress = true;
            // The timers are disposed only after the flags are set, so no new poll or simulation
            // step is queued from here on.
            mTimerGet.Dispose();
            mTimerSet.Dispose();
            // We shut down the viewer in order that we doesn't get a access violation (or something like that)
            if (PCMRDLL.IsViewerRunning)
            {
                PCMRDLL.ShutDownControllerNow();
            }
        }

        /// <summary>
        /// Passes the path straight to SimulatorConfig; the file format is handled there.
        /// </summary>
        public void LoadConfig(string configPath)
        {
            mSimulatorConfig.LoadConfig(configPath);
        }

        /// <summary>
        /// Passes the path straight to SimulatorConfig, the same as LoadConfig.
        /// </summary>
        public void SaveConfig(string configPath)
        {
            mSimulatorConfig.SaveConfig(configPath);
        }

        /// <summary>
        /// Starts a fresh run. It resets the level to the form's start level, copies each pump's
        /// operation mode from the controller to the form, writes the pit geometry subjects, resets
        /// the flow simulator, then starts the timer through ContinueSimulation. mDisplay is used
        /// right away, so PitDisplay must already be set.
        /// </summary>
        public void RestartSimulation()
        {
            mLevel = (float) mDisplay.StartLevel;
            // First get pump mode from subjects and update the displayed pumps
            float opModePump1 = PCMRDLL.GetSubjectValueAsFloat(SUBJECT_ID_OPERATION_MODE_PUMP_1_DI);
            float opModePump2 = PCMRDLL.GetSubjectValueAsFloat(SUBJECT_ID_OPERATION_MODE_PUMP_2_DI);
            float opModePump3 = PCMRDLL.GetSubjectValueAsFloat(SUBJECT_ID_OPERATION_MODE_PUMP_3_DI);
            float opModePump4 = PCMRDLL.GetSubjectValueAsFloat(SUBJECT_ID_OPERATION_MODE_PUMP_4_DI);
            float opModePump5 = PCMRDLL.GetSubjectValueAsFloat(SUBJECT_ID_OPERATION_MODE_PUMP_5_DI);
            float opModePump6 = PCMRDLL.GetSubjectValueAsFloat(SUBJECT_ID_OPERATION_MODE_PUMP_6_DI);

            // The float subject value is truncated by the int cast before it becomes a
            // PumpOperationMode, so 2.0 and 2.7 both map to enum value 2.
            mDisplay.SetOOAState(PumpType.Pump1, (PumpOperationMode)((int)opModePump1));
            mDisplay.SetOOAState(PumpType.Pump2, (PumpOperationMode)((int)opModePump2));
            mDisplay.SetOOAState(PumpType.Pump3, (PumpOperationMode)((int)opModePump3));
            mDisplay.SetOOAState(PumpType.Pump4, (PumpOperationMode)((int)opModePump4));
            mDisplay.SetOOAState(PumpType.Pump5, (PumpOperationMode)((int)opModePump5));
            mDisplay.SetOOAState(PumpType.Pump6, (PumpOperationMode)((int)opModePump6));

            // Write subjects for simulator calculations - must be done before starting the simulation
            NumberFormatInfo nfi = NumberFormatInfo.InvariantInfo;

            // Formatting and parsing with the invariant culture turns the form's start values into
            // float, whatever the current culture's decimal separator is.
            float volume = float.Parse(mDisplay.StartVolume.ToString(nfi), nfi);
            float depth = float.Parse(mDisplay.StartDepth.ToString(nfi), nfi);
            
            float upperLevel = PCMRDLL.GetSubjectValueAsFloat(SUBJECT_ID_UPPER_LEVEL);
            float lowerLevel = PCMRDLL.GetSubjectValueAsFloat(SUBJECT_ID_LOWER_LEVEL);

            // PCMR does not calculate the pit area - have to set subject for volume for flow measurement in absence of pit function block
            if (depth > 0)
            {
                // Example: volume 12 and depth 3 give area 4. Upper level 2.5 and lower level 1
                // then give volumeChange 12 * 1.5 / 3 = 6, which is the area times the band
                // between the two levels. With depth 0 or below, none of the three subjects is
                // written.
                float area = volume / depth;
                float volumeChange = volume * Math.Abs(upperLevel - lowerLevel) / depth;

                // Values are sent as invariant-culture text bytes, so 6 goes as "6" and 1.5 as
                // "1.5"; GetBytes does not add the byte-order mark.
                UTF8Encoding encoding = new UTF8Encoding(true, false);

                byte[] payload = encoding.GetBytes(volumeChange.ToString(nfi));
                PCMRDLL.SetSubjectValue(SUBJECT_ID_VOLUME_FOR_FLOW_MEASUREMENT, payload);
                payload = encoding.GetBytes(depth.ToString(nfi));
                PCMRDLL.SetSubjectValue(SUBJECT_ID_PIT_DEPTH, payload);
                payload = encoding.GetBytes(area.ToString(nfi));
                PCMRDLL.SetSubjectValue(SUBJECT_ID_PIT_AREA, payload);
            }

            // Restart simulator calculations
            mFlowSimulator.Restart();
            // Run simulation
            ContinueSimulation();
        }

        /// <summary>
        /// Resumes without touching mLevel or the flow simulator, so a paused run carries on from
        /// where it stopped. The first simulation step is queued at once, then one every
        /// POLL_INTERVAL_IN_MS.
        /// </summary>
        public void ContinueSimulation()
        {
            // Start periodic calls to transmit simulator values to CU 361
            mTimerSet.Change(0, POLL_INTERVAL_IN_MS);
            // Set before the event is raised, so handlers that read IsSimulationRunning see true.
            mIsRunning = true;
            PCMRDLL.StartSimulation();
            if (SimulationRunningChanged != null)
            {
                SimulationRunningChanged(mIsRunning);
            }
        }

        /// <summary>
        /// Stops only the set timer. The get timer keeps polling, so the form still shows live
        /// controller values while the level stays frozen.
        /// </summary>
        public void PauseSimulation()
        {
            // Stop periodic call to transmit simulator values to CU361
            mTimerSet.Change(Timeout.Infinite, Timeout.Infinite);
            mIsRunning = false;

            // SimulateLevelAndFlow sets this flag from InletFlow on every step, so it is cleared
            // here to stop showing inflow while paused.
            mDisplay.Pit.FlowInInletPipe = false;
            if (SimulationRunningChanged != null)
            {
                SimulationRunningChanged(mIsRunning);
            }
        }

        public bool IsSimulationRunning
        {
            get { return mIsRunning; }
        }

        /// <summary>
        /// Returns whatever AlarmSimulator.Simulate reports for the category, index and enable
        /// flag.
        /// </summary>
        public bool SimulateAlarm(AlarmCategory cat, int alarmIndex, bool enable)
        {
            return mAlarmSimulator.Simulate(cat, alarmIndex, enable);
        }

        /// <summary>
        /// Takes 1-based pump numbers, unlike PumpType, and only 1 and 2 are handled; any other
        /// number is ignored. The flags are read on every simulation step by
        /// SimulateContactorFeedbacks.
        /// </summary>
        public void ForceContactorFeedback(int pumpNumber, bool forceToLow)
        {
            if (pumpNumber == 1)
            {
                mForcePump1FeedbackLow = forceToLow;
            }
            else if (pumpNumber == 2)
            {
                mForcePump2FeedbackLow = forceToLow;
            }
        }

        /// <summary>
        /// The setter clears all three in-progress flags, which Dispose may have set, and then
        /// starts polling. INITIAL_POLL_DELAY_IN_MS has no initializer and stays 0, so the first
        /// poll is queued at once and then every 500 ms.
        /// </summary>
        public frmPit PitDisplay
        {
            get { return mDisplay; }
            set
            {
                mDisplay = value;
                mReadIoInProgress = false;
                mGetCtrlInProgress = false;
                mSetSimuInProgress = false;
                try
                {
                    // Change throws once Dispose has disposed the timer; the error is only written
                    // to the console and polling stays off.
                    mTimerGet.Change(INITIAL_POLL_DELAY_IN_MS, POLL_INTERVAL_IN_MS);
                }
                catch (Exception e)
                {
                    System.Console.Out.WriteLine("Failed to start poll timer. " + e.Message);
                }
            }
        }

        /// <summary>
        /// Turns an on/off/auto choice for pump index 0-5 into two digital inputs: On sets OnOff
        /// true and AutoMan false, Off sets both false, and Auto sets OnOff false and AutoMan true.
        /// For example, index 2 with Auto sets OnOffPump3 false and AutoManPump3 true. An unknown
        /// index, an unmapped input or a locked input leaves everything unchanged.
        /// </summary>
        public void UpdatePumpOperationMode(int pumpIndex, PumpOperationMode mode)
        {
            int autoManIndex = -1;
            int onOffIndex = -1;

            switch (pumpIndex)
            {
                case PumpType.Pump1:
                    autoManIndex = mIoSimulator.GetDI(DiFunction.AutoManPump1);
                    onOffIndex = mIoSimulator.GetDI(DiFunction.OnOffPump1);
                    break;
                case PumpType.Pump2:
                    autoManIndex = mIoSimulator.GetDI(DiFunction.AutoManPump2);
                    onOffIndex = mIoSimulator.GetDI(DiFunction.OnOffPump2);
                    break;
                case PumpType.Pump3:
                    autoManIndex = mIoSimulator.GetDI(DiFunction.AutoManPump3);
                    onOffIndex = mIoSimulator.GetDI(DiFunction.OnOffPump3);
                    break;
                case PumpType.Pump4:
                    autoManIndex = mIoSimulator.GetDI(DiFunction.AutoManPump4);
                    onOffIndex = mIoSimulator.GetDI(DiFunction.OnOffPump4);
                    break;
                case PumpType.Pump5:
                    autoManIndex = mIoSimulator.GetDI(DiFunction.AutoManPump5);
                    onOffIndex = mIoSimulator.GetDI(DiFunction.OnOffPump5);
                    break;
                case PumpType.Pump6:
                    autoManIndex = mIoSimulator.GetDI(DiFunction.AutoManPump6);
                    onOffIndex = mIoSimulator.GetDI(DiFunction.OnOffPump6);
                    break;
                default:
                    break;
            }

            // Only continue if valid indexes retrieved, and pumps are not locked in FW (i.e. not in NO ACCESS)
            if (autoManIndex != -1 && onOffIndex != -1 && !mIoSimulator.IsDiLocked(autoManIndex) && !mIoSimulator.IsDiLocked(onOffIndex))
            {
                switch (mode)
                {
                    case PumpOperationMode.On:
                        mIoSimulator.SetDiValue(onOffIndex, true);
                        mIoSimulator.SetDiValue(autoManIndex, false);
                        break;
                    case PumpOperationMode.Off:
                        mIoSimulator.SetDiValue(onOffIndex, false);
                        mIoSimulator.SetDiValue(autoManIndex, false);
                        break;
                    case PumpOperationMode.Auto:
                        mIoSimulator.SetDiValue(onOffIndex, false);
                        mIoSimulator.SetDiValue(autoManIndex, true);
                        break;
                    default:
                        break;
                }
            }
        }

        public void ToggleVisible()
        {
            PCMRDLL.ToggleVisible();
        }

		#endregion  

        ///**********************************************************************
        /// Private Methods
        ///**********************************************************************
		#region Private Methods

        private void TimerCallbackSetSimulationValues(Object emptyArgument)
        {
            // Runs on a timer thread and only queues work. If no worker thread is free, a step is
            // in progress, or the viewer or controller is not ready, the tick is dropped. Each
            // queued step moves the level by exactly one POLL_INTERVAL_IN_MS time step, so dropped
            // ticks slow simulated time instead of being made up later.
            int workerThreads;
            int completionPortThreads;
            ThreadPool.GetAvailableThreads(out workerThreads, out completionPortThreads);

            if (workerThreads > 0 && !mSetSimuInProgress && PCMRDLL.IsViewerRunning && PCMRDLL.IsControllerInitialized())
            {
                ThreadPool.QueueUserWorkItem(SetSimulationValues);
            }
        }

        /// <summary>
        /// One simulation step. It feeds depth, level and VFD frequencies into the flow simulator
        /// and recomputes it, then advances the level, then writes the IO. Only the IO writes are
        /// guarded by mSetSimuInProgress; the flow and level updates run on every queued call.
        /// </summary>
        private void SetSimulationValues(Object emptyArgument)
        {
            // Flow Simulation
            mFlowSimulator.SetPitDepth(mDisplay.PitDepth);
            mFlowSimulator.SetPitLevel(mLevel);

            for (int i = 0; i < mFrequency.Length; i++)
            {
                float vFdFrequency = mFrequency[i];
                // A negative frequency means no VFD is installed (see ParseControllerValues). A
                // fixed-speed pump is then treated as 50 when running and 0 otherwise; for
                // example, -1 with the pump running gives 50.
                if (vFdFrequency < 0)
                {
                    if (mDisplay.Pit[i] == PumpState.Running)
                    {
                        vFdFrequency = 50.0f;
                    }
                    else
                    {
                        vFdFrequency = 0.0f;
                    }
                }
                mFlowSimulator.SetVfdFrequency(i, vFdFrequency);
            }
            mFlowSimulator.UpdateSimulatedValues();

            // Level Simulation
            float totalFlow = SimulateLevelAndFlow();

            // Rechecked here because the timer only tests the flag before queuing, and another
            // step may have started in between.
            if (!mSetSimuInProgress)
            {
                mSetSimuInProgress = true;

                UpdateAnalogInputs(totalFlow);
                SimulateFloatSwitches();
                SimulateContactorFeedbacks();
                SimulateRelays();

                mSetSimuInProgress = false;
            }
        }

        /// <summary>
        /// Advances mLevel by one explicit time step of POLL_INTERVAL_IN_MS / 1000 = 0.5 s and
        /// returns the summed pump flow. Inlet and fixed pump flows are divided by 3600 before use,
        /// which turns per-hour values into per-second ones. Flow-simulator pump flows are used as
        /// they come.
        /// </summary>
        private float SimulateLevelAndFlow()
        {
            // Calculate volume change from inlet flow
            float volumePerUnitDepth = 1f;
            // If either volume or depth is not positive, volume per unit depth stays 1 and level
            // changes equal volume changes.
            if (mDisplay.PitVolume > 0 && mDisplay.PitDepth > 0)
            {
                // Determine volume of each "level unit/depth" for calculation of new level
                volumePerUnitDepth = mDisplay.PitVolume / mDisplay.PitDepth;
            }
            // Just set to some reasonable value to avoid division by 0
            if (volumePerUnitDepth <= 0)
            {
                volumePerUnitDepth = 1f;
            }
            float flowIn = (float)mDisplay.InletFlow;
            mDisplay.Pit.FlowInInletPipe = flowIn > 0;
            // Example: volume 12 and depth 3 give 4 per unit depth. An inlet of 36 per hour is
            // 0.01 per second, 0.01 / 4 = 0.0025 level per second, and 0.00125 per 0.5 s step.
            float newLevel = mLevel + flowIn / 3600 / volumePerUnitDepth * POLL_INTERVAL_IN_MS / 1000f;

            #region Calculate level and total flow

            float totalFlow = 0.0f;
            // Runs over indexes 0 to NoOfPumps - 1, where NoOfPumps is the count of present pumps
            // that GetControllerValues set on the form.
            for (int i = 0; i < mDisplay.NoOfPumps; ++i)
            {
                float levelChange = 0.0f;

                float pumpFlow = 0.0f;
                // A pump whose flow is edited on the form adds its fixed flow only while running.
                // Any other pump uses the flow simulator's value, which depends on the VFD
                // frequency set in SetSimulationValues.
                if (mDisplay.Pit.IsPumpFlowEditable(i))
                {
                    if (mDisplay.Pit[i] == PumpState.Running)
                    {
                        pumpFlow = (float)mDisplay.GetFixedPumpFlow(i) / 3600;
                    }
                }
                else
                {
                    pumpFlow = mFlowSimulator.GetPumpFlow(i);
                }
                totalFlow += pumpFlow;

                // Continuing the example above, a running fixed pump of 72 per hour removes 0.02 /
                // 4 * 0.5 = 0.0025 per step, so the level falls by a net 0.00125.
                levelChange = pumpFlow / volumePerUnitDepth * POLL_INTERVAL_IN_MS / 1000f;
                newLevel -= levelChange;
            }

            // Clamped to 0..PitDepth, so the pit cannot go below empty or overflow past its depth.
            if (newLevel < 0)
            {
                newLevel = 0;
            }
            else if (newLevel > mDisplay.PitDepth)
            {
                newLevel = mDisplay.PitDepth;
            }

            mLevel = newLevel;

            #endregion

            return totalFlow;
        }

        /// <summary>
        /// Each function is looked up in the IO simulator. A result of -1 means the function is not
        /// mapped, and a locked input keeps the value the user fixed, so both cases are skipped.
        /// The pressure and ultrasonic level inputs both get the same mLevel.
        /// </summary>
        private void UpdateAnalogInputs(float totalFlow)
        {
            int ai = -1;

            #region Flow
            ai = mIoSimulator.GetAI(AiFunction.Flow);
            if (ai != -1 && !mIoSimulator.IsAiLocked(ai))
            {
                mIoSimulator.SetAiValueInInternalUnit(ai, totalFlow);
            }
            #endregion

            #region Level Pressure Sensor
            ai = mIoSimulator.GetAI(AiFunction.LevelPressureSensor);
            if (ai != -1 && !mIoSimulator.IsAiLocked(ai))
            {
                mIoSimulator.SetAiValueInInternalUnit(ai, mLevel);
            }
            #endregion

            #region Level Ultrasound
            ai = mIoSimulator.GetAI(AiFunction.LevelUltraSonicSensor);
            if (ai != -1 && !mIoSimulator.IsAiLocked(ai))
            {
                mIoSimulator.SetAiValueInInternalUnit(ai, mLevel);
            }
            #endregion

            #region OutletPressure
            ai = mIoSimulator.GetAI(AiFunction.OutletPressure);
            if (ai != -1 && !mIoSimulator.IsAiLocked(ai))
            {
                float pressure = mFlowSimulator.GetOutletPressure();
                mIoSimulator.SetAiValueInInternalUnit(ai, pressure);
            }
            #endregion

            #region PumpsCurrent
            // All six pumps are written whatever NoOfPumps is; a pump that is not running gets the
            // idle current.
            for (int i = 0; i < 6; ++i)
            {
                SetMotorCurrentOfPump(i);
                SetPowerOfPump(i);
            }
            #endregion
        }

        /// <summary>
        /// Writes pump current as a percentage of the input's range: 80 when the form shows the
        /// pump running, 1 otherwise.
        /// </summary>
        private void SetMotorCurrentOfPump(int pumpIndex)
        {
            int ai = -1;

            if (pumpIndex < 2)
            {
                // Pumps 1 and 2 are looked up by offset from MotorCurrentPump1, so MotorCurrentPump1 and
                // MotorCurrentPump2 must stay next to each other in AiFunction.
                AiFunction func = AiFunction.MotorCurrentPump1 + pumpIndex;
                ai = mIoSimulator.GetAI(func);
            }
            else // Pump 3-6 spans over two physical analog input modules
            {
                // Pumps 3 to 6 are looked up from MotorCurrentPump3, so pump index 2 maps to
                // MotorCurrentPump3 itself and index 5 to MotorCurrentPump3 + 3; the Ext functions must
                // stay consecutive in that order.
                AiFunction func = AiFunction.MotorCurrentPump3 + pumpIndex - 2; // "-2" to ensure that e.g. P3 MEX is not selected, because adding 2 to it will result in P5 MEX
                ai = mIoSimulator.GetAI(func);
            }
            if (ai != -1 && !mIoSimulator.IsAiLocked(ai))
            {
                // 80% indicates that pump is consuming a lot. However not as some values in SOFT62 PCMR way. They seem not to have any meaning
                float currentPercent = mDisplay.Pit[pumpIndex] == PumpState.Running ? 80f : 1f;
                mIoSimulator.SetAiValueInPercent(ai, currentPercent);
            }
        }

        /// <summary>
        /// The value comes straight from the flow simulator for this index; the input is skipped
        /// only when it is unmapped or locked.
        /// </summary>
        private void SetPowerOfPump(int pumpIndex)
        {
            int ai = mIoSimulator.GetAI(AiFunction.PowerPump1 + pumpIndex);

            if (ai != -1 && !mIoSimulator.IsAiLocked(ai))
            {
                float power = mFlowSimulator.GetPumpPower(pumpIndex);
                // Power goes to the analog input picked by offset from PowerPump1, so the six
                // power functions must stay consecutive in AiFunction.
                mIoSimulator.SetAiValueInInternalUnit(ai, power);
            }
        }

        /// <summary>
        /// Each contactor feedback input mirrors its start output: a DO value of 1 gives true, and
        /// any other value gives false, including -1 for an unmapped output. Pumps 1 and 2 can be
        /// held false by ForceContactorFeedback whatever the start output says.
        /// </summary>
        private void SimulateContactorFeedbacks()
        {
            bool pumpStart1 = mIoSimulator.GetDOValue(DoFunction.Pump1Start) == 1;
            bool pumpStart2 = mIoSimulator.GetDOValue(DoFunction.Pump2Start) == 1;
            bool pumpStart3 = mIoSimulator.GetDOValue(DoFunction.Pump3Start) == 1;
            bool pumpStart4 = mIoSimulator.GetDOValue(DoFunction.Pump4Start) == 1;
            bool pumpStart5 = mIoSimulator.GetDOValue(DoFunction.Pump5Start) == 1;
            bool pumpStart6 = mIoSimulator.GetDOValue(DoFunction.Pump6Start) == 1;
            bool mixerStart = mIoSimulator.GetDOValue(DoFunction.MixerStart) == 1;

            int di = mIoSimulator.GetDI(DiFunction.ContactorFeedbackPump1);
            if (di != -1 && !mIoSimulator.IsDiLocked(di))
            {
                mIoSimulator.SetDiValue(di, mForcePump1FeedbackLow ? false : pumpStart1);
            }
            di = mIoSimulator.GetDI(DiFunction.ContactorFeedbackPump2);
            if (di != -1 && !mIoSimulator.IsDiLocked(di))
            {
                mIoSimulator.SetDiValue(di, mForcePump2FeedbackLow ? false : pumpStart2);
            }
            di = mIoSimulator.GetDI(DiFunction.ContactorFeedbackPump3);
            if (di != -1 && !mIoSimulator.IsDiLocked(di))
            {
                mIoSimulator.SetDiValue(di, pumpStart3);
            }
            di = mIoSimulator.GetDI(DiFunction.ContactorFeedbackPump4);
            if (di != -1 && !mIoSimulator.IsDiLocked(di))
            {
                mIoSimulator.SetDiValue(di, pumpStart4);
            }
            di = mIoSimulator.GetDI(DiFunction.ContactorFeedbackPump5);
            if (di != -1 && !mIoSimulator.IsDiLocked(di))
            {
                mIoSimulator.SetDiValue(di, pumpStart5);
            }
            di = mIoSimulator.GetDI(DiFunction.ContactorFeedbackPump6);
            if (di != -1 && !mIoSimulator.IsDiLocked(di))
            {
                mIoSimulator.SetDiValue(di, pumpStart6);
            }
            di = mIoSimulator.GetDI(DiFunction.ContactorFeedbackMixer);
            if (di != -1 && !mIoSimulator.IsDiLocked(di))
            {
                mIoSimulator.SetDiValue(di, mixerStart);
            }
        }

        /// <summary>
        /// Level is turned into a percentage of pit depth before being compared with the switch
        /// thresholds.
        /// </summary>
        private void SimulateFloatSwitches()
        {
            float currentPitLevel = 100 * mLevel / mDisplay.PitDepth;
            int noOfFloatSwitches = mDisplay.Pit.NoOfFloatSwitches;

            int[] diFloats = new int[] { mIoSimulator.GetDI(DiFunction.FloatSwitch1),
                                         mIoSimulator.GetDI(DiFunction.FloatSwitch2), 
                                         mIoSimulator.GetDI(DiFunction.FloatSwitch3), 
                                         mIoSimulator.GetDI(DiFunction.FloatSwitch4), 
                                         mIoSimulator.GetDI(DiFunction.FloatSwitch5), };

            // One switch acts at 10% if it is a dry-running switch and at 90% otherwise. Two
            // switches act at 10% and 90%. Zero switches means nothing is written.
            switch (noOfFloatSwitches)
            {
                case 1:
                    {
                        if (mIoSimulator.IsDiLocked(diFloats[0]))
                        {
                            break;
                        }
                        if (mDisplay.Pit.OnlyGotDryRunFsw)
                        {
                            mIoSimulator.SetDiValue(diFloats[0], currentPitLevel >= 10);
                        }
                        else
                        {
                            mIoSimulator.SetDiValue(diFloats[0], currentPitLevel >= 90);
                        }
                        break;
                    }
                case 2:
                    {
                        // Hand and auto works the same in the simulation
                        if (!mIoSimulator.IsDiLocked(diFloats[0]))
                        {
                            mIoSimulator.SetDiValue(diFloats[0], currentPitLevel >= 10);
                        }
                        if (mIoSimulator.IsDiLocked(diFloats[1]))
                        {
                            break;
                        }
                        mIoSimulator.SetDiValue(diFloats[1], currentPitLevel >= 90);
                        break;
                    }
                case 0:
                    {
                        break;
                    }
                default:
                    {
                        // With three or more switches, switch i acts at 10 + i * (100 / n), using
                        // integer division. For n = 5 that gives 10, 30, 50, 70, 90. For n = 3 it
                        // gives 10, 43, 76, and the unused fourth and fifth switches get 109 and
                        // 142, which the clamped level cannot reach, so they stay off.
                        for (int i = 0; i < 5; i++)
                        {
                            if (diFloats[i] != -1 && !mIoSimulator.IsDiLocked(diFloats[i]))
                            {
                                mIoSimulator.SetDiValue(diFloats[i], currentPitLevel >= (10 + i * (100 / noOfFloatSwitches)));
                            }
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Copies each relay's digital output onto its indicator on the form: 1 shows it on and any
        /// other value shows it off. When the output is unmapped (-1), the indicator keeps its
        /// previous value.
        /// </summary>
        private void SimulateRelays()
        {
            int r = mIoSimulator.GetDOValue(DoFunction.AlarmRelayCustom);

            // If not -1, then the relay has been configured to be visible
            if (r != -1)
            {
                mDisplay.CustomAlarmRelay = r == 1;
            }
            r = mIoSimulator.GetDOValue(DoFunction.CustomRelay);
            if (r != -1)
            {
                mDisplay.CustomRelay = r == 1;
            }
            r = mIoSimulator.GetDOValue(DoFunction.AlarmRelayAllAlarms);
            if (r != -1)
            {
                mDisplay.AllAlarmsRelay = r == 1;
            }
            r = mIoSimulator.GetDOValue(DoFunction.AlarmRelayAllAlarmsAndWarnings);
            if (r != -1)
            {
                mDisplay.AllAlarmsAndWarningsRelay = r == 1;
            }
            r = mIoSimulator.GetDOValue(DoFunction.AlarmRelayCritical);
            if (r != -1)
            {
                mDisplay.UrgentAlarmsRelay = r == 1;
            }
            r = mIoSimulator.GetDOValue(DoFunction.AlarmRelayHighLevel);
            if (r != -1)
            {
                mDisplay.HighLevelRelay = r == 1;
            }
        }

        /// <summary>
        /// Runs on a timer thread. It sets mReadIoInProgress before queuing, so later ticks skip
        /// until ReadIO clears the flag in its finally block. It also skips while controller values
        /// are still being applied or while the form is hidden.
        /// </summary>
        private void TimerCallbackGetValuesFromCu361(Object arg)
        {
            if (!mReadIoInProgress && !mGetCtrlInProgress && mDisplay.Visible && PCMRDLL.IsViewerRunning && PCMRDLL.IsControllerInitialized())
            {
                mReadIoInProgress = true;

                int workerThreads;
                int completionPortThreads;
                ThreadPool.GetAvailableThreads(out workerThreads, out completionPortThreads);
                if (workerThreads > 0)
                {
                    ThreadPool.QueueUserWorkItem(new WaitCallback(GetValuesFromCu361));
                }
            }
        }

        /// <summary>
        /// Runs on a pool thread. Invoke runs each step on the form's UI thread and waits for it,
        /// in a fixed order: the IO tables first, so GetControllerValues reads fresh float switch
        /// inputs, then controller values, then messages. Invoke passes an exception from a step
        /// back to this thread, so one failure skips the remaining steps for this poll.
        /// </summary>
        private void GetValuesFromCu361(Object arg)
        {
            try
            {
                mDisplay.Invoke(new SimpleDelegate(ReadIO));
                mDisplay.Invoke(new SimpleDelegate(GetControllerValues));
                mDisplay.Invoke(new SimpleDelegate(ReadMessageFromCu361));
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("Error: " + ex.Message);
            }
        }

        /// <summary>
        /// After the three tables are read, each pump's on/off/auto control on the form is enabled
        /// only when both its AutoMan and OnOff inputs are mapped.
        /// </summary>
        private void ReadIO()
        {
            mReadIoInProgress = true;
            try
            {
                ReadDO();
                ReadDI();
                ReadAI();

                int autoManDi = mIoSimulator.GetDI(DiFunction.AutoManPump1);
                int onOffDi = mIoSimulator.GetDI(DiFunction.OnOffPump1);
                mDisplay.OnOffAutoSwitchEnabled(PumpType.Pump1, autoManDi != -1 && onOffDi != -1);

                autoManDi = mIoSimulator.GetDI(DiFunction.AutoManPump2);
                onOffDi = mIoSimulator.GetDI(DiFunction.OnOffPump2);
                mDisplay.OnOffAutoSwitchEnabled(PumpType.Pump2, autoManDi != -1 && onOffDi != -1);

                autoManDi = mIoSimulator.GetDI(DiFunction.AutoManPump3);
                onOffDi = mIoSimulator.GetDI(DiFunction.OnOffPump3);
                mDisplay.OnOffAutoSwitchEnabled(PumpType.Pump3, autoManDi != -1 && onOffDi != -1);

                autoManDi = mIoSimulator.GetDI(DiFunction.AutoManPump4);
                onOffDi = mIoSimulator.GetDI(DiFunction.OnOffPump4);
                mDisplay.OnOffAutoSwitchEnabled(PumpType.Pump4, autoManDi != -1 && onOffDi != -1);

                autoManDi = mIoSimulator.GetDI(DiFunction.AutoManPump5);
                onOffDi = mIoSimulator.GetDI(DiFunction.OnOffPump5);
                mDisplay.OnOffAutoSwitchEnabled(PumpType.Pump5, autoManDi != -1 && onOffDi != -1);

                autoManDi = mIoSimulator.GetDI(DiFunction.AutoManPump6);
                onOffDi = mIoSimulator.GetDI(DiFunction.OnOffPump6);
                mDisplay.OnOffAutoSwitchEnabled(PumpType.Pump6, autoManDi != -1 && onOffDi != -1);
             }
            catch (Exception e)
            {
                System.Console.Out.WriteLine("Failed to read I/O values. Exception: " + e.Message);
            }
            finally
            {
                mReadIoInProgress = false;
            }
        }

        /// <summary>
        /// The text is split into pairs: the even field is the state code and the odd field is the
        /// function code. Splitting "a;b;" gives three entries, and 3 / 2 = 1, so the empty entry
        /// after the final separator is dropped.
        /// </summary>
        private void ReadDO()
        {
            // Returns a string like: 15;30;19;30;15;30;3;30;
            IntPtr IntPointer = PCMRDLL.GetDOValues();
            if (IntPointer != IntPtr.Zero)
            {
                string receivedDo = Marshal.PtrToStringAnsi(IntPointer);
                Marshal.FreeBSTR(IntPointer);

                string DoString = receivedDo.Replace('.', ',');
                string[] DOs = DoString.Split(';');

                // Clone copies only the columns, so a new table is filled. Row columns are index,
                // name, function text, state text, function code and state code.
                DataTable temp = mDisplay.DigitalOutputs.Clone();
                bool update = false;
                for (int i = 0; i < DOs.Length / 2; i++)
                {
                    DataRow row = temp.Rows.Add(i,
                        Texts.GetDOName(i),
                        Texts.GetDOFunction(int.Parse(DOs[2 * i + 1])),
                        Texts.GetDOState(int.Parse(DOs[2 * i])),
                        int.Parse(DOs[2 * i + 1]), // Used for UA test
                        int.Parse(DOs[2 * i]));

                    if (!update)
                    {
                        // The form and simulator tables are replaced only when a row is new or its
                        // function or state text has changed, so an unchanged poll leaves the
                        // form's bound table alone.
                        if (mDisplay.DigitalOutputs.Rows.Count <= i ||
                            mDisplay.DigitalOutputs.Rows[i][2].ToString() != row[2].ToString() ||
                            mDisplay.DigitalOutputs.Rows[i][3].ToString() != row[3].ToString())
                        {
                            update = true;
                        }
                    }
                }
                if (update)
                {
                    // The form and the IO simulator receive the same table object, so the
                    // simulator's DO lookups use the values just read.
                    mDisplay.DigitalOutputs = temp;
                    mIoSimulator.DigitalOutputs = temp;
                }
            }
        }

        /// <summary>
        /// The text is split into triples: logic code, state code and function code. Splitting
        /// "L;S;F;" gives four entries, and 4 / 3 = 1 input, so the trailing empty field is
        /// dropped.
        /// </summary>
        private void ReadDI()
        {
            // Returns a string like: 0;25;30;0;4;30;
            IntPtr IntPointer = PCMRDLL.GetDIValues();
            if (IntPointer != IntPtr.Zero)
            {
                string receivedDi = Marshal.PtrToStringAnsi(IntPointer);
                Marshal.FreeBSTR(IntPointer);

                string DiString = receivedDi.Replace('.', ',');
                string[] DIs = DiString.Split(';');

                DataTable temp = mDisplay.DigitalInputs.Clone();
                bool update = false;
                int noOfInputs = DIs.Length / 3;

                for (int i = 0; i < noOfInputs; i++)
                {
                    DataRow row = temp.Rows.Add(i,
                        Texts.GetDIName(i),
                        Texts.GetDIFunction(int.Parse(DIs[3 * i + 2])),
                        Texts.GetDIState(int.Parse(DIs[3 * i + 1])),
                        Texts.GetDILogic(int.Parse(DIs[3 * i])),
                        int.Parse(DIs[3 * i + 2]), // Used for UA test
                        int.Parse(DIs[3 * i + 1])); // Used for UA test

                    if (!update)
                    {
                        // A change in function, state or logic text, or a new row, replaces both
                        // tables; otherwise they are kept.
                        if (mDisplay.DigitalInputs.Rows.Count <= i ||
                            mDisplay.DigitalInputs.Rows[i][2].ToString() != row[2].ToString() ||
                            mDisplay.DigitalInputs.Rows[i][3].ToString() != row[3].ToString() ||
                            mDisplay.DigitalInputs.Rows[i][4].ToString() != row[4].ToString())
                        {
                            update = true;
                        }
                    }
                }
                if (update)
                {
                    mDisplay.DigitalInputs = temp;
                    mIoSimulator.DigitalInputs = temp;
                }
            }
        }


        /// <summary>
        /// The text is split into triples, and only the second field (function code) and third
        /// field (unit and value text) are used. Decimal points become commas before display, so
        /// "1.5" shows as "1,5".
        /// </summary>
        private void ReadAI()
        {
            // Returns a string like: "0;25;2," 34 °C";
            IntPtr IntPointer = PCMRDLL.GetAIValues();
            if (IntPointer != IntPtr.Zero)
            {
                string receivedAn = Marshal.PtrToStringAnsi(IntPointer);
                Marshal.FreeBSTR(IntPointer);

                string anString = receivedAn.Replace('.', ',');
                string[] AIs = anString.Split(';');

                DataTable temp = mDisplay.AnalogInputs.Clone();
                bool update = false;

                int noOfInputs = AIs.Length / 3;
                for (int i = 0; i < noOfInputs; i++)
                {
                    // A UTF-8 degree sign read as ANSI text comes through as "Â°", so the stray
                    // "Â" is removed before unit conversion.
                    string unitAndValue = AIs[3 * i + 2].Replace("Â", "");
                    unitAndValue = UnitConverter.ConvertWithUnit(unitAndValue);
                    DataRow row = temp.Rows.Add(i,
                        Texts.GetAIName(i),
                        Texts.GetAIFunction(int.Parse(AIs[3 * i + 1])),
                        unitAndValue,
                        int.Parse(AIs[3 * i + 1]));  // Used for UA test

                    if (!update)
                    {
                        if (mDisplay.AnalogInputs.Rows.Count <= i ||
                            mDisplay.AnalogInputs.Rows[i][2].ToString() != row[2].ToString() ||
                            mDisplay.AnalogInputs.Rows[i][3].ToString() != row[3].ToString())
                        {
                            update = true;
                        }
                    }

                }
                if (update)
                {
                    mDisplay.AnalogInputs = temp;
                    mIoSimulator.AnalogInputs = temp;
                }
            }
        }

        /// <summary>
        /// Text starting with SMS_PREFIX is logged as an SMS. The part up to the next ';' is the
        /// subject and the rest is the message, so "SMS;Name;Text" logs subject "Name" with message
        /// "Text". Without that second ';', Substring throws and the catch writes the error. Any
        /// other text is shown as a plain message.
        /// </summary>
        private void ReadMessageFromCu361()
        {
            IntPtr dataPtr = IntPtr.Zero;
            try
            {
                dataPtr = PCMRDLL.GetMessageFromCu361();
                if (dataPtr != IntPtr.Zero)
                {
                    string sms = Marshal.PtrToStringAnsi(dataPtr);
                    Marshal.FreeBSTR(dataPtr);

                    if (sms.StartsWith(SMS_PREFIX))
                    {
                        int subjectNameEnd = sms.IndexOf(";", SMS_PREFIX.Length);

                        string subjectName = sms.Substring(SMS_PREFIX.Length, subjectNameEnd - SMS_PREFIX.Length);
                        string message = sms.Remove(0, subjectNameEnd + 1);
                        message = message.Replace("Â", "");
                        mDisplay.LogSms("CU 361", subjectName, message);                        
                    } 
                    else
                    {
                        mDisplay.ShowMessage(sms);
                    }
                }
            }
            catch (Exception e)
            {
                System.Console.Out.WriteLine("Failed to read sms. Exception: " + e.Message);
            }
        }

        /// <summary>
        /// One parsed snapshot of the controller values. The arrays are sized for five float
        /// switches and six pumps, and those sizes set how many fields ParseControllerValues reads.
        /// </summary>
        class ControllerValues
        {
            public bool SurfaceLevelAvailable;
            public bool HighLevelAvailable;
            public bool AlarmLevelAvailable;
            public bool DryrunLevelAvailable;
            public float SurfaceLevel;
            public float HighLevel;
            public float AlarmLevel;
            public float DryrunLevel;
            public float PitDepth;
            public float PitVolume;
            public int PitLevelControlType;
            public int[] FloatSwitchConfig;
            public int[] PumpState;
            public bool[] VfdInstalled;
            public float[] VfdFrequency;

            public ControllerValues()
            {
                this.FloatSwitchConfig = new int[5];
                this.PumpState = new int[6];
                this.VfdInstalled = new bool[6];
                this.VfdFrequency = new float[6];
            }
        }

        /// <summary>
        /// Expects 29 ';'-separated fields in a fixed order: the version, 4 availability flags, 4
        /// levels, depth, volume, level control type, 5 float switch configs, 6 pump states and 6
        /// VFD frequencies. Commas become points first, so "1,25" parses as 1.25 under the
        /// invariant culture. Fewer fields cause an index exception.
        /// </summary>
        private ControllerValues ParseControllerValues(String controllerValues)
        {
            string ctrlValuesConverted = controllerValues.Replace(',', '.');

            string[] dSVs = ctrlValuesConverted.Split(';');

            int index = 0;

            string interfaceVersion = dSVs[index].Replace(',', '.');
            // Any text other than exactly "Version 0.4" stops parsing with an exception, which
            // GetControllerValues writes out and throws again.
            if (!interfaceVersion.Equals("Version 0.4"))
            {
                throw new Exception("The simulator and PCMR.dll are not compatible. Excepted simulation interface ver. 0.4. Got: " + interfaceVersion);
            }

            ControllerValues values = new ControllerValues();

            NumberFormatInfo nfi = NumberFormatInfo.InvariantInfo;

            // "0" marks a level as available; any other text hides it.
            values.SurfaceLevelAvailable = dSVs[++index].Equals("0");
            values.HighLevelAvailable = dSVs[++index].Equals("0");
            values.AlarmLevelAvailable = dSVs[++index].Equals("0");
            values.DryrunLevelAvailable = dSVs[++index].Equals("0");
            values.SurfaceLevel = float.Parse(dSVs[++index], nfi);
            values.HighLevel = float.Parse(dSVs[++index], nfi);
            values.AlarmLevel = float.Parse(dSVs[++index], nfi);
            values.DryrunLevel = float.Parse(dSVs[++index], nfi);
            values.PitDepth = float.Parse(dSVs[++index], nfi);
            values.PitVolume = float.Parse(dSVs[++index], nfi);
            values.PitLevelControlType = int.Parse(dSVs[++index], nfi);
            for (int i = 0; i < values.FloatSwitchConfig.Length; i++)
            {
                values.FloatSwitchConfig[i] = int.Parse(dSVs[++index], nfi);
            }
            for (int i = 0; i < values.PumpState.Length; i++)
            {
                values.PumpState[i] = int.Parse(dSVs[++index], nfi);
            }
            for (int i = 0; i < values.VfdInstalled.Length; i++)
            {
                float freq = float.Parse(dSVs[++index], nfi);
                // A negative frequency marks a pump without VFD, so -1 means not installed, while
                // 0 means installed and standing still.
                values.VfdInstalled[i] = freq >= 0;
                values.VfdFrequency[i] = freq;
            }
            return values;
        }

        /// <summary>
        /// Parses the controller snapshot and applies it to the form: float switches, pit geometry,
        /// level markers, pump states and frequencies, present-pump count, mixer and level control
        /// type. It also stores the frequencies in mFrequency for the next simulation step.
        /// </summary>
        private void GetControllerValues()
        {
            mGetCtrlInProgress = true;
            string ctrlValues = "";
            IntPtr dataPtr = IntPtr.Zero;
            try
            {
                dataPtr = PCMRDLL.GetSimuValues();

                if (dataPtr != IntPtr.Zero)
                {
                    ctrlValues = Marshal.PtrToStringAnsi(dataPtr);
                    // Free memory as soon as possible
                    Marshal.FreeBSTR(dataPtr);

                    ControllerValues values = ParseControllerValues(ctrlValues);

                    // Float switch states come from the IO simulator's digital inputs and are
                    // paired with the controller's five switch configurations.
                    FswState[] fswState = new FswState[5];
                    fswState[0] = States.GetFswState(mIoSimulator.GetDIValue(DiFunction.FloatSwitch1));
                    fswState[1] = States.GetFswState(mIoSimulator.GetDIValue(DiFunction.FloatSwitch2));
                    fswState[2] = States.GetFswState(mIoSimulator.GetDIValue(DiFunction.FloatSwitch3));
                    fswState[3] = States.GetFswState(mIoSimulator.GetDIValue(DiFunction.FloatSwitch4));
                    fswState[4] = States.GetFswState(mIoSimulator.GetDIValue(DiFunction.FloatSwitch5));

                    for (int i = 0; i < values.FloatSwitchConfig.Length; i++)
                    {
                        mDisplay.Pit.SetFloatSwitch(i, fswState[i], Texts.GetFswConfig(values.FloatSwitchConfig[i]));
                    }

                    mDisplay.PitDepth = values.PitDepth;
                    mDisplay.PitVolume = values.PitVolume;

                    // Get the PitDisplay updated
                    mDisplay.Pit.ShowSurfaceLevel = values.SurfaceLevelAvailable;
                    mDisplay.Pit.ShowHighLevel = values.HighLevelAvailable;
                    mDisplay.Pit.ShowAlarmLevel = values.AlarmLevelAvailable;
                    mDisplay.Pit.ShowDryRunningLevel = values.DryrunLevelAvailable;
                    mDisplay.SurfaceLevel = values.SurfaceLevel;
                    mDisplay.Pit.SurfaceLevel = values.SurfaceLevel;
                    mDisplay.Pit.HighLevel = values.HighLevel;
                    mDisplay.Pit.AlarmLevel = values.AlarmLevel;
                    mDisplay.Pit.DryRunningLevel = values.DryrunLevel;
                    for (int i = 0; i < values.PumpState.Length; i++)
                    {
                        PumpState pumpState = States.GetPumpState(values.PumpState[i]);
                        mDisplay.Pit.SetPumpInfo(i, pumpState, values.VfdInstalled[i]);
                        mDisplay.SetFrequency(i, values.VfdInstalled[i], values.VfdFrequency[i]);
                        mFrequency[i] = values.VfdFrequency[i];
                    }

                    // Starts from six and subtracts each pump the form shows as NotPresent; for
                    // example, pumps 5 and 6 absent give NoOfPumps 4, which then limits the
                    // SimulateLevelAndFlow loop.
                    int noOfPumps = 6;
                    for (int i = 0; i < 6; i++)
                    {
                        bool visible = !(mDisplay.Pit[i] == PumpState.NotPresent);
                        mDisplay.PumpFlowVisible(i, visible);
                        if (!visible)
                        {
                            --noOfPumps;
                        }
                    }
                    mDisplay.NoOfPumps = noOfPumps; // No of visible pumps

                    // Mixer state follows the MixerStart output as held in the IO simulator.
                    mDisplay.Pit.Mixer = States.GetMixerState(mIoSimulator.GetDOValue(DoFunction.MixerStart));
                    mDisplay.PitLevelControl = States.GetLevelControl(values.PitLevelControlType);
                }
            }
            catch (Exception e)
            {
                System.Console.Out.WriteLine("Failed to update pit with: " + ctrlValues + ". Exception: " + e.Message);
                // The exception is thrown again, so it reaches GetValuesFromCu361 through Invoke,
                // which writes it out and ends this poll.
                throw e;
            }
            finally
            {
                // Cleared in finally, so a failed parse does not block later polls.
                mGetCtrlInProgress = false;
            }
        }

		#endregion  

        ///**********************************************************************
        /// Private variables
        ///**********************************************************************
		#region Private variables

        //Static and global

        private delegate void SimpleDelegate();

        // instance - ensure that only one instance of PitCtrl exists at a time
        private static PitCtrl mInstance = null;
        /// <summary>
        /// mTimerGet polls the controller; mTimerSet runs simulation steps.
        /// </summary>
        private Timer mTimerGet;
        private Timer mTimerSet;
        private AlarmSimulator mAlarmSimulator;
        private IOSimulator mIoSimulator;
        private SimulatorConfig mSimulatorConfig;
        private FlowSimulator mFlowSimulator;

        // Display in focus
        private frmPit mDisplay;

        /// <summary>
        /// These flags are set true by Dispose and cleared by the PitDisplay setter.
        /// mReadIoInProgress spans a whole poll, mGetCtrlInProgress covers GetControllerValues, and
        /// mSetSimuInProgress covers the IO writes of a simulation step.
        /// </summary>
        private bool mReadIoInProgress;
        private bool mGetCtrlInProgress;
        private bool mSetSimuInProgress;

        // Polling
        private readonly int INITIAL_POLL_DELAY_IN_MS;
        /// <summary>
        /// Used both as the timer period and as the time step in the level calculation, so changing
        /// it changes both the poll rate and the size of each level step.
        /// </summary>
        private readonly int POLL_INTERVAL_IN_MS = 500;         // 0.5 seconds

        // SubjectId
        private readonly int SUBJECT_ID_OPERATION_MODE_PUMP_1_DI = 306;
        /// <summary>
        /// Subject ids for reading each pump's operation mode in RestartSimulation.
        /// </summary>
        private readonly int SUBJECT_ID_OPERATION_MODE_PUMP_2_DI = 307;
        private readonly int SUBJECT_ID_OPERATION_MODE_PUMP_3_DI = 2153;
        private readonly int SUBJECT_ID_OPERATION_MODE_PUMP_4_DI = 2280;
        private readonly int SUBJECT_ID_OPERATION_MODE_PUMP_5_DI = 2407;
        private readonly int SUBJECT_ID_OPERATION_MODE_PUMP_6_DI = 2534;

        /// <summary>
        /// Read in RestartSimulation; the gap between these two levels sizes the volume subject
        /// written below.
        /// </summary>
        private readonly int SUBJECT_ID_UPPER_LEVEL = 350;
        private readonly int SUBJECT_ID_LOWER_LEVEL = 351;
        /// <summary>
        /// The three subjects from here down are written only when the start depth is above zero.
        /// </summary>
        private readonly int SUBJECT_ID_VOLUME_FOR_FLOW_MEASUREMENT = 1012;
        private readonly int SUBJECT_ID_PIT_DEPTH = 349;
        private readonly int SUBJECT_ID_PIT_AREA = 4108;

        /// <summary>
        /// Current simulated level in the same units as PitDepth. It is set from StartLevel on
        /// restart, advanced and clamped by SimulateLevelAndFlow, and read by the analog inputs and
        /// float switches.
        /// </summary>
        private float mLevel;

        private bool mIsRunning;

        /// <summary>
        /// Set through ForceContactorFeedback and applied on every simulation step.
        /// </summary>
        private bool mForcePump1FeedbackLow;
        private bool mForcePump2FeedbackLow;

        /// <summary>
        /// Last VFD frequency per pump from the controller; a negative value means no VFD.
        /// </summary>
        private float[] mFrequency = new float[6]; 

        /// <summary>
        /// Marks a controller message as an SMS, as opposed to text that is only displayed.
        /// </summary>
        private readonly string SMS_PREFIX = "SMS;";


		#endregion  
    }
}
