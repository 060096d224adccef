
/*
 * Simulates up to six pumps feeding a shared outlet: callers set levels and per-pump drive
 * frequencies, call UpdateSimulatedValues once per step, then read per-pump flow and power, total
 * flow and outlet pressure. Each update advances every pump's flow by one step, using the total
 * flow stored by the previous update to work out pipe friction.
 */
namespace display_viewer.control
{
	/// <summary>
	/// Summary description for FlowSimulator.
	/// </summary>
	public class FlowSimulator
	{
		private float mLiftLevel; //m
		private float mPitDepth; //m
		
		private float mPitLevel; //m
		private const float Kp = 5e8f;
		private const float Jp = 20e6f; //kg/m^4
		private const float ah2 = -2.64054E6f; //kg/m^7
		private const float ah1 = -5266.7f; //kg/(m^4 s)
		private const float ah0 = 1.273f; //kg/m^4
		private const float aP2 = -329.38f; //kg m^2/s
		private const float aP1 = 0.16907f; //kg m/s
		private const float aP0 = 0.00010406f; //kg/s

		/// <summary>
		/// Sum of pump flows from the last update; the next update uses it for friction, and
		/// GetTotalFlow returns it.
		/// </summary>
		private float mPreviousTotalFlow; //l/s
		private const int MaxNoOfPumps = 6;
		
		private float[] mVfdFrequency; //Hz
		private float[] mPumpFlow;
		private float[] mPumpPower; //W
		private float mOutletPressure; //Pa

		private const float LevelToPressureFactor = 9806.71f; //N/m^3


		public FlowSimulator()
		{
			mLiftLevel = 0;
			mPreviousTotalFlow = 0;
			mPitDepth = 0;
			mPitLevel = 0;
			mVfdFrequency = new float[MaxNoOfPumps];
			mPumpFlow = new float[MaxNoOfPumps];
			mPumpPower = new float[MaxNoOfPumps];

			for (int i = 0; i < MaxNoOfPumps; i++)
			{
				mVfdFrequency[i] = 0; //Hz
				mPumpFlow[i] = 0; //m3/s
				mPumpPower[i] = 0; //W
			}
		}

		/// <summary>
		/// Clears the flows and the stored total but keeps frequencies, levels, power and outlet
		/// pressure until the next update.
		/// </summary>
		public void Restart()
		{
			mPreviousTotalFlow = 0;
			for (int i = 0; i < MaxNoOfPumps; i++)
			{
				mPumpFlow[i] = 0; //m3/s
			}
		}

		public void SetLiftLevel(float liftLevel)
		{
			mLiftLevel = liftLevel;
		}

		public void SetPitDepth(float pitDepth)
		{
			mPitDepth = pitDepth;
		}

		public void SetPitLevel(float pitLevel)
		{
			mPitLevel = pitLevel;
		}

		public void SetVfdFrequency(int pumpIndex, float vfdFrequency)
		{
			mVfdFrequency[pumpIndex] = vfdFrequency;
		}

		public float GetPumpFlow(int pumpIndex)
		{
			return mPumpFlow[pumpIndex];
		}

		public float GetPumpPower(int pumpIndex)
		{
			return mPumpPower[pumpIndex];
		}

		public float GetOutletPressure()
		{
			return mOutletPressure;
		}

		public float GetTotalFlow()
		{
			return mPreviousTotalFlow;
		}

		/// <summary>
		/// Advances one step with step size one: each pump's flow changes by (head minus required
		/// pressure) / Jp. Example: at 50 Hz angSpeed is 314, and from zero flow with all levels
		/// zero the head is 1.273 * 314^2, about 125513, giving dq of about 0.0063.
		/// </summary>
		public void UpdateSimulatedValues()
		{
			float maxPumpHead = 0; //m^2/s^2

			//Calculate friction
			float friction = Kp * mPreviousTotalFlow * mPreviousTotalFlow; //N/m^2

			//Calculate level
			float level = (mPitDepth + mLiftLevel - mPitLevel) * LevelToPressureFactor; //N/m^2

			float minPressure = level + friction;
		


			float totalFlow = 0; //l/s
			for (int i = 0; i < MaxNoOfPumps; i++)
			{
				//Calculate power
				float angSpeed =  mVfdFrequency[i] * 2 * 3.14f;
				float q = mPumpFlow[i];

				
				//calculate head
				float pumpHead = ah2 * q * q + ah1 * q * angSpeed + ah0 * angSpeed * angSpeed;

				// maxPumpHead starts at 0, so a negative head never counts and outlet pressure
				// never drops below the pit level term.
				if (pumpHead > maxPumpHead)
				{
					maxPumpHead = pumpHead;
				}

				//calculate D/dt(q)

				float dq = (pumpHead - minPressure) / Jp;
				q += dq;
				// Clamping keeps a pump's flow from going negative when its head falls below the
				// required pressure.
				if (q < 0)
				{
					q = 0;
				}

				totalFlow += q;
    
				//store current state
				mPumpFlow[i] = q;
				mPumpPower[i] = aP2 * angSpeed * q * q
					+ aP1 * angSpeed * angSpeed * q
					+ aP0 * angSpeed * angSpeed * angSpeed;
			}

			//update flow
			mPreviousTotalFlow = totalFlow;
			mOutletPressure = mPitLevel * LevelToPressureFactor + maxPumpHead;
		}
	}
}
