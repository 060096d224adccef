/*
 * Keeps a station's digital input, digital output and analog input point tables in one DataSet and
 * answers point lookups from them, while sending simulated input values out through PCMRDLL.
 * Callers fill the tables by assigning the write-only properties, which merge the new rows into
 * the shared DataSet under a lock on that DataSet. The lookup methods take the same lock because
 * they overwrite the RowFilter of one shared DataView per table. Until the first merge supplies
 * columns, every lookup returns -1. Per-point lock flags are kept separately as bitmasks.
 */
using System.Data;
using display_viewer.com;

namespace display_viewer.control
{
    /// <summary>
    /// 工站设备IO点收集类
    /// </summary>
    public class IOSimulator
    {
        //IO点数采集表
        private DataTable mDigitalInputs = null;
        private DataTable mDigitalOutputs = null;
        private DataTable mAnalogInputs = null;

        private DataView mDiView = null;
        private DataView mDoView = null;
        private DataView mAiView = null;

        /// <summary>
        /// 构造函数
        /// </summary>
        public IOSimulator()
        {
            // The table names matter because DataSet.Merge pairs incoming tables with existing
            // ones by TableName.
            mDigitalInputs = new DataTable("diTable");
            mDigitalOutputs = new DataTable("doTable");
            mAnalogInputs = new DataTable("aiTable");

            mDs = new DataSet();
            //设备IO管理表
            mDs.Tables.Add(mDigitalInputs);
            mDs.Tables.Add(mDigitalOutputs);
            mDs.Tables.Add(mAnalogInputs);
            // One view per table is reused by every lookup, so its RowFilter is shared state and
            // must only be changed while holding the lock on mDs.
            mDiView = new DataView(mDigitalInputs);
            mDoView = new DataView(mDigitalOutputs);
            mAiView = new DataView(mAnalogInputs);
        }

        #region IO数据表的格式
        /// <summary>
        /// 数字输入信号数据表
        /// </summary>
        public DataTable DigitalInputs
        {
            set
            {
                lock (mDs)
                {
                    // Merging goes through the owning DataSet, not the table, so the incoming
                    // table's name decides which of the three tables receives its rows and schema.
                    mDigitalInputs.DataSet.Merge(value);
                }
            }
        }
        /// <summary>
        /// 数字输出信号数据表
        /// </summary>
        public DataTable DigitalOutputs
        {
            set
            {
                lock (mDs)
                {
                    mDigitalOutputs.DataSet.Merge(value);
                }
            }
        }
        /// <summary>
        /// 模拟量输入信号数据表
        /// </summary>
        public DataTable AnalogInputs
        {
            set
            {
                lock (mDs)
                {
                    mAnalogInputs.DataSet.Merge(value);
                }
            }
        }
        #endregion

        #region IO信息值的取值方法
        /// <summary>
        /// 取得指定IO功能信号的值
        /// </summary>
        /// <param name="func">IO功能</param>
        /// <returns></returns>
        public int GetDI(DiFunction func)
        {
            lock (mDs)
            {
                // A table with no columns has never been merged into, and filtering on a column it
                // lacks would throw, so this case falls through to -1.
                if (mDiView.Table.Columns.Count > 0)
                {
                    // Maps a function to its DI point number by filtering on FunctionId and taking
                    // the first match, so duplicate function rows resolve to whichever the view
                    // lists first.
                    mDiView.RowFilter = "FunctionId = " + ((int)func).ToString();
                    if (mDiView.Count > 0)
                    {
                        return (int)mDiView[0].Row["DI"];
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// 取得指定IO功能信号的值
        /// </summary>
        /// <param name="index">IO点号</param>
        /// <returns></returns>
        public int GetDIValue(int index)
        {
            lock (mDs)
            {
                // The same view and lock as GetDI are used, which is why the two methods cannot be
                // allowed to interleave their filter and read steps.
                if (mDiView.Table.Columns.Count > 0)
                {
                    mDiView.RowFilter = "DI = " + index.ToString();
                    if (mDiView.Count > 0)
                    {
                        return (int)mDiView[0].Row["RawValue"];
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// 取得指定数字输入信号的值
        /// </summary>
        /// <param name="func">IO功能</param>
        /// <returns></returns>
        public int GetDIValue(DiFunction func)
        {
            // Two-step lookup: function to point number, then point number to RawValue. If the
            // function is unknown, GetDI gives -1, the filter becomes "DI = -1", and -1 comes back
            // unless a row really has point -1.
            return GetDIValue(GetDI(func));
        }

        /// <summary>
        /// 取得指定IO功能信号的值
        /// </summary>
        /// <param name="func">IO功能</param>
        /// <returns></returns>
        public int GetDOValue(DoFunction func)
        {
            lock (mDs)
            {
                if (mDoView.Table.Columns.Count > 0)
                {
                    // Output points are read in one step, because the RawValue sits on the row
                    // that carries the FunctionId.
                    mDoView.RowFilter = "FunctionId = " + ((int)func).ToString();
                    if (mDoView.Count > 0)
                    {
                        return (int)mDoView[0].Row["RawValue"];
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// 取得指定IO功能信号的值
        /// </summary>
        /// <param name="func">IO功能</param>
        /// <returns></returns>
        public int GetAI(AiFunction func)
        {
            lock (mDs)
            {
                if (mAiView.Table.Columns.Count > 0)
                {
                    mAiView.RowFilter = "FunctionId = " + ((int)func).ToString();
                    if (mAiView.Count > 0)
                    {
                        // Like GetDI, this returns the point number held in the AI column, not the
                        // analog reading.
                        return (int)mAiView[0].Row["AI"];
                    }
                }
            }
            return -1;
        }
        #endregion

        #region IO操作
        /// <summary>
        /// Bit n is set when point n is locked. Only indices 0 through 31 get distinct bits,
        /// because C# masks an int shift count to its low five bits.
        /// </summary>
        private int mLockedDi = 0;
        private int mLockedAi = 0;
        /// <summary>
        /// Created in the constructor and used as the lock object for every table merge and lookup.
        /// </summary>
        private DataSet mDs;

        /// <summary>
        /// 自锁指定数字输入信号。
        /// </summary>
        /// <param name="index">IO点号</param>
        public void LockDi(int index)
        {
            if (index >= 0)
            {
                // Example: locking points 0 and 3 leaves the mask at 0b1001, which is 9.
                mLockedDi |= 1 << index;
            }
        }

        /// <summary>
        /// 释放锁住的数字输入信号。
        /// </summary>
        /// <param name="index">IO点号</param>
        public void ReleaseDi(int index)
        {
            if (index >= 0)
            {
                mLockedDi &= ~(1 << index);
            }
        }

        /// <summary>
        /// 判断指定数字输入信号是否被锁住。
        /// </summary>
        /// <param name="index">IO点号</param>
        /// <returns>是否锁住</returns>
        public bool IsDiLocked(int index)
        {
            // No range check is made here, so a negative index is shifted like any other number.
            return (mLockedDi & (1 << index)) != 0;
        }

        /// <summary>
        /// 自锁指定模拟量输入信号。
        /// </summary>
        /// <param name="index">IO点号</param>
        public void LockAi(int index)
        {
            if (index >= 0)
            {
                mLockedAi |= 1 << index;
            }
        }

        /// <summary>
        /// 释放锁住的模拟量输入信号。
        /// </summary>
        /// <param name="index">IO点号</param>
        public void ReleaseAi(int index)
        {
            if (index >= 0)
            {
                mLockedAi &= ~(1 << index);
            }
        }

        /// <summary>
        /// 判断指定模拟量数字输入信号是否被锁住。
        /// </summary>
        /// <param name="index">IO点号</param>
        /// <returns></returns>
        public bool IsAiLocked(int index)
        {
            return (mLockedAi & (1 << index)) != 0;
        }

        /// <summary>
        /// 设定指定数字输入信号值为高。
        /// 高低电平与语意相关，不明确表示为真或假。
        /// </summary>
        /// <param name="index">IO点号</param>
        /// <param name="isHigh">是否高</param>
        public void SetDiValue(int index, bool isHigh)
        {
            if (index >= 0)
            {
                // The write is skipped only when the current raw value already equals 1 for high
                // or 0 for low. An unknown point reads -1, so the value is still sent.
                if (GetDIValue(index) != (isHigh ? 1 : 0))
                {
                    PCMRDLL.SetDiValue(index, isHigh);
                }
            }
        }

        public void SetAiValueInPercent(int index, float valueInPercent)
        {
            if (index >= 0)
            {
                // Negative point numbers are dropped silently, as in the other setters. Other
                // values go through without a range check.
                PCMRDLL.SetAiValueInPercent(index, valueInPercent);
            }
        }

        public void SetAiValueInInternalUnit(int index, float valueInInternalUnit)
        {
            if (index >= 0)
            {
                PCMRDLL.SetAiValueInInternalUnit(index, valueInInternalUnit);
            }

        }

        /// <summary>
        /// Packs a single channel value into the fixed ten-argument call the library takes for the
        /// module.
        /// </summary>
        public void SetIo111ValueInInternalUnit(Io111Module no, Io111Function func, float valueInInternalUnit)
        {
            const int valueCount = 10;
            float[] data = new float[valueCount];

            // Example: with func 2 and value 5.5, the array becomes [-1, -1, 5.5, -1, -1, -1, -1,
            // -1, -1, -1]. If func falls outside 0 through 9, every slot stays -1.
            for (int i = 0; i < valueCount; i++)
            {
                if (i == (int)func)
                {
                    data[i] = valueInInternalUnit;
                }
                else
                {
                    data[i] = -1;
                }
            }
            // The last two slots are passed as int, so a fractional value there is truncated
            // toward zero, and -1 stays -1.
            PCMRDLL.SetIO111Values((int)no, data[0], data[1], data[2],
                data[3], data[4], data[5], data[6],
                data[7], (int)data[8], (int)data[9]);
        }
        #endregion
    }
}
