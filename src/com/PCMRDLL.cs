/*
 * Hosts the native PCMR.dll controller and exposes its exports as static calls. StartViewer stores
 * the parent window handle and starts a thread running RunDll, which calls RunController on that
 * thread; when UseGeni is set, a second thread runs GeniService. mhWindow also serves as the
 * running flag: StartViewer sets it before the thread starts, and RunDll's finally block clears it
 * once RunController returns, throws or is aborted. RunDll reads UseExcel and UseGeni only when
 * its thread starts, so both must be set before StartViewer to apply to that run.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace display_viewer.com
{
    public class PCMRDLL
    {
        #region Fields

        /// <summary>
        /// Parent window handle for RunController. A nonzero value is what IsViewerRunning reports
        /// as running; only RunDll's finally block sets it back to zero.
        /// </summary>
        static IntPtr mhWindow = IntPtr.Zero;
        /// <summary>
        /// Thread executing RunDll; StopViewer aborts it and briefly joins it.
        /// </summary>
        static Thread mDLLThread = null;
        /// <summary>
        /// Thread executing GeniService.Run, started only when mStartGeniService is true at
        /// StartViewer.
        /// </summary>
        static Thread mGeniThread = null;
        static bool mGetStringsFromExcel = false;
        static bool mStartGeniService = false;

        /// <summary>
        /// The delegates live in static fields, so they stay reachable after SetGeniCallbacks hands
        /// them to native code, which can call them at any later time. Both are bound to the
        /// GeniDllStub instance's Put and Get when the class is first initialized.
        /// </summary>
        static GeniPutCallBack mPutCallback = new GeniPutCallBack(GeniDllStub.GetInstance().Put);
        static GeniGetCallBack mGetCallback = new GeniGetCallBack(GeniDllStub.GetInstance().Get);
        #endregion

        #region Properties

        /// <summary>
        /// Write-only and passed to RunController as useExcel; it has to be set before StartViewer
        /// to reach the controller.
        /// </summary>
        public static bool UseExcel
        {
            set
            {
                mGetStringsFromExcel = value;
            }
        }

        /// <summary>
        /// Read in three places: StartViewer uses it to start the GeniService thread, RunDll uses
        /// it to register callbacks before RunController, and RunDll's finally uses it to close the
        /// service.
        /// </summary>
        public static bool UseGeni
        {
            set
            {
                mStartGeniService = value;
            }
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Does nothing when the viewer is already running. If the native side reports a controller
        /// already created, it throws before any field changes. mhWindow is assigned before the
        /// thread starts, so RunDll sees the handle and IsViewerRunning is true at once.
        /// </summary>
        public static void StartViewer(IntPtr hWindow)
        {
            if (!IsViewerRunning)
            {
                if (IsControllerCreated())
                {
                   throw new Exception("The CU3xx application is already running.");
                }

                mhWindow = hWindow;
                mDLLThread = new Thread(RunDll);
                mDLLThread.Start(); 
       
                // The two threads then run concurrently, and nothing here waits for one before
                // starting the other.
                if (mStartGeniService)
                {
                    mGeniThread = new Thread(GeniService.GetInstance().Run);
                    mGeniThread.Start(); 
                }
            }
        }

        /// <summary>
        /// No-op when not running; otherwise it flips the native visibility according to what
        /// IsControllerVisible reports.
        /// </summary>
        public static void ToggleVisible()
        {
            if (IsViewerRunning)
            {
                if (IsControllerVisible())
                {
                    HideController();
                }
                else
                {
                    ShowController();
                }
            }
        }

        /// <summary>
        /// True from StartViewer until RunDll's finally runs, which happens after RunController
        /// returns, throws, or the thread is aborted.
        /// </summary>
        public static bool IsViewerRunning
        {
            get 
            {
                return mhWindow != IntPtr.Zero;
            }
        }
        
        /// <summary>
        /// The native shutdown request comes first, then the thread is aborted. Join(10) waits at
        /// most 10 milliseconds and its result is ignored, so this can return while RunDll's
        /// finally is still running and IsViewerRunning still reads true.
        /// </summary>
        public static void StopViewer()
        {
            if (IsViewerRunning)
            {
                ShutDownControllerNow();
                mDLLThread.Abort();

                mDLLThread.Join(10);
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Thread body. Callbacks are registered before RunController so they are in place when the
        /// controller starts, and the controller is given the application domain's base directory.
        /// </summary>
        private static void RunDll()
        {
            try
            {
                string dir = AppDomain.CurrentDomain.BaseDirectory;
                
                // Use Genibus
                if (mStartGeniService)
                {
                    SetGeniCallbacks(mPutCallback, mGetCallback);
                }

                RunController(mhWindow, dir, mGetStringsFromExcel);
            }
            catch (ThreadAbortException e)
            {
                // Raised by StopViewer's Abort; after this handler the runtime rethrows the abort,
                // but the finally block still runs.
                Console.Error.WriteLine("ThreadAbortException Exception caught: {0}", e.Message);
                Console.Error.WriteLine(e.StackTrace);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("Fatal error: " + e.Message);
                Console.Error.WriteLine(e.StackTrace);
            }
            finally
            {
                // Runs on normal return, on any error and on abort. Clearing mhWindow here is the
                // only thing that ends IsViewerRunning.
                if (mStartGeniService)
                {
                    GeniService.GetInstance().Close();
                }

                mhWindow = IntPtr.Zero;
                Console.WriteLine("DLL Thread died");
            }
        }
        #endregion

        #region Dll imports

        /// <summary>
        /// Callback shapes handed to SetGeniCallbacks. fromCu receives a pointer plus a length in
        /// UInt32, and toCu receives a buffer plus a maxCount limit and returns a UInt32.
        /// </summary>
        public delegate bool GeniPutCallBack(IntPtr data, UInt32 len);
        public delegate UInt32 GeniGetCallBack(IntPtr buffer, UInt32 maxCount);

        [DllImport(@"PCMR.dll")]
        public static extern void SetGeniCallbacks(GeniPutCallBack fromCu, GeniGetCallBack toCu);

        [DllImport(@"PCMR.dll")]
        public static extern int RunController (IntPtr hParentWindow, string baseDirectory, bool useExcel);
        
        [DllImport(@"PCMR.dll")]
        public static extern void ShutDownControllerNow();

        [DllImport(@"PCMR.dll")]
        public static extern int LoadDisplay(string displayName);

        [DllImport(@"PCMR.dll")]
        public static extern void LoadDisplayId(int displayid);

        [DllImport(@"PCMR.dll")]
        public static extern void SetLanguage(int languageid);

        [DllImport(@"PCMR.dll")]
        public static extern int GetLanguage();

        [DllImport(@"PCMR.dll")]
        public static extern void DumpCurrentDisplay();

        [DllImport(@"PCMR.dll")]
        public static extern void DumpDeveloperDisplays();

        /// <summary>
        /// The value must already be UTF-8 encoded bytes; the byte array is passed as is.
        /// </summary>
        [DllImport(@"PCMR.dll")]
        public static extern int SetSubjectValue(int subjectId, byte[] utf8EncodedValue);

        [DllImport(@"PCMR.dll")]
        public static extern void SelectListViewItem(int index);

        [DllImport(@"PCMR.dll")]
        public static extern void KeyPress(int key);

        [DllImport(@"PCMR.dll")]
        public static extern void SimulateAlarm(int alarmDataPointId, bool errorIsPresent, bool warningIsPresent);

        [DllImport(@"PCMR.dll")]
        public static extern void SetDiValue(int index, bool isHigh);

        [DllImport(@"PCMR.dll")]
        public static extern void SetAiValueInPercent(int index, float valueInPercent);

        [DllImport(@"PCMR.dll")]
        public static extern void SetAiValueInInternalUnit(int index, float valueInInternalUnit);

        [DllImport(@"PCMR.dll")]
        public static extern void SendSmsToCu361(string message, string fromNumber);

        [DllImport(@"PCMR.dll")]
        public static extern float GetSubjectValueAsFloat(int subjectId);

        /// <summary>
        /// This and the other IntPtr-returning exports give a raw pointer, and callers must marshal
        /// the pointed-to data themselves.
        /// </summary>
        [DllImport(@"PCMR.dll")]
        public static extern IntPtr GetSubjectValueAsString(int subjectId);

        [DllImport(@"PCMR.dll")]
        public static extern IntPtr GetMessageFromCu361();

        [DllImport(@"PCMR.dll")]
        public static extern void StartSimulation();

        [DllImport(@"PCMR.dll")]
        public static extern void StopSimulation();

        [DllImport(@"PCMR.dll")]
        public static extern IntPtr GetSimuValues();

        [DllImport(@"PCMR.dll")]
        public static extern IntPtr GetAIValues();

        [DllImport(@"PCMR.dll")]
        public static extern IntPtr GetDIValues();

        [DllImport(@"PCMR.dll")]
        public static extern IntPtr GetDOValues();

        [DllImport(@"PCMR.dll")]
        public static extern void SetSubjectQuality(int subjectId, int quality);

        /// <summary>
        /// With no MarshalAs, the bool result is marshaled as a 4-byte Win32 BOOL, where nonzero
        /// means true.
        /// </summary>
        [DllImport(@"PCMR.dll")]
        public static extern bool IsControllerVisible();

        [DllImport(@"PCMR.dll")]
        public static extern bool IsControllerCreated();

        [DllImport(@"PCMR.dll")]
        public static extern bool IsControllerInitialized();

        [DllImport(@"PCMR.dll")]
        public static extern void HideController();

        [DllImport(@"PCMR.dll")]
        public static extern void ShowController();

        [DllImport(@"PCMR.dll")]
        public static extern void ExportStringLengths(string filename);

        [DllImport(@"PCMR.dll")]
        public static extern void ExportStringLengthsAdvanced(string filename, string firstColumnContents, bool includeHeader, bool onlyCurrentDisplay);

        [DllImport(@"PCMR.dll")]
        public static extern void LoadFlashFilesFromFolder(string folder);
        
        [DllImport(@"PCMR.dll")]
        public static extern void SaveFlashFilesToFolder(string folder);

        [DllImport(@"PCMR.dll")]
        public static extern void SetIO111Values(int moduleNo, float t, float pt100, float pt1000, float tmb, float tsb, float wio, float r, float v, int m, int ts);

        [DllImport(@"PCMR.dll")]
        public static extern IntPtr GetIO111Values(int moduleNo);
       
      [DllImport(@"PCMR.dll")]
      public static extern int TestGSM388Conversion(string filename);

      #endregion
   }
}
