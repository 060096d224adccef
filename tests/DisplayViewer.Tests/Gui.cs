using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using display_viewer.com;
using display_viewer.control;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace display_viewer.tests
{
    /// <summary>
    /// One GUI thread for all tests, as the program has one: forms are made and driven on it, and
    /// the tests wait on their own thread for what the program does in the background.
    /// </summary>
    public static class Gui
    {
        private static Form mHost;

        static Gui()
        {
            // The program's own domain has its folder with a trailing separator, and the code
            // appends file names to it; the test runner's domain has none, so it is added here.
            PropertyInfo setup = typeof(AppDomain).GetProperty("SetupInformationNoCopy", BindingFlags.Instance | BindingFlags.NonPublic);
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            if (setup != null && !folder.EndsWith("/"))
            {
                ((AppDomainSetup)setup.GetValue(AppDomain.CurrentDomain)).ApplicationBase = folder + "/";
            }
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            ManualResetEvent ready = new ManualResetEvent(false);
            Form host = new Form();
            Thread thread = new Thread(delegate()
            {
                host.ShowInTaskbar = false;
                host.Load += delegate { ready.Set(); };
                Application.Run(host);
            });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            ready.WaitOne();
            // Mono raises Load before it records the thread of the window; until then Invoke
            // would run the call on the caller's thread.
            WaitFor(delegate { return host.InvokeRequired; });
            mHost = host;
        }

        /// <summary> The program's folder, where the build puts the stand-ins</summary>
        public static string Folder
        {
            get { return AppDomain.CurrentDomain.BaseDirectory; }
        }

        public static void Run(MethodInvoker action)
        {
            mHost.Invoke(action);
        }

        public static T Run<T>(Func<T> func)
        {
            return (T)mHost.Invoke(func);
        }

        /// <summary> Starts the controller as the forms do, once for all tests</summary>
        public static void StartController()
        {
            // As "geni" does at the start: the controller takes GENIbus telegrams too.
            PCMRDLL.UseGeni = true;
            Run(delegate { PCMRDLL.StartViewer(mHost.Handle); });
            WaitFor(delegate { return PCMRDLL.IsControllerInitialized(); });
            // Outside its own tests the simulator does not poll, so it takes none of the
            // controller's messages; work it has already started ends first.
            if (mSimulator != null)
            {
                SimulatorPoll().Change(Timeout.Infinite, Timeout.Infinite);
                Thread.Sleep(700);
            }
        }

        private static System.Threading.Timer SimulatorPoll()
        {
            return Field<System.Threading.Timer>(PitCtrl.GetInstance(), "mTimerGet");
        }

        private static display_viewer.display.frmPit mSimulator;

        /// <summary> The simulator, made once and shown as the toolbox does</summary>
        public static display_viewer.display.frmPit Simulator()
        {
            StartController();
            if (mSimulator == null)
            {
                // Shown once and never hidden: Mono can hang in Show while the poll invokes.
                mSimulator = Run(delegate
                {
                    display_viewer.display.frmPit pit = new display_viewer.display.frmPit(true);
                    SimulatorPoll().Change(Timeout.Infinite, Timeout.Infinite);
                    pit.Show();
                    return pit;
                });
            }
            SimulatorPoll().Change(0, 500);
            // Ready once it has read the controller's inputs anew, as a user sees them.
            WaitForInputsRead();
            return mSimulator;
        }

        /// <summary> The fields of one of the controller's ';'-separated value strings</summary>
        public static string[] Values(IntPtr values)
        {
            string text = Marshal.PtrToStringAnsi(values);
            Marshal.FreeBSTR(values);
            return text.Split(';');
        }

        /// <summary> Waits until the simulator's copy of the inputs is the controller's</summary>
        public static void WaitForInputsRead()
        {
            IOSimulator io = Field<IOSimulator>(PitCtrl.GetInstance(), "mIoSimulator");
            WaitFor(delegate
            {
                string[] dis = Values(PCMRDLL.GetDIValues());
                for (int i = 0; i < dis.Length / 3; i++)
                {
                    if (io.GetDIValue(i).ToString() != dis[3 * i + 1])
                    {
                        return false;
                    }
                }
                return mSimulator.PitVolume > 0;
            });
        }

        public static void WaitFor(Func<bool> condition, int timeoutInMs = 10000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeoutInMs);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "Timed out waiting.");
                Thread.Sleep(50);
            }
        }

        /// <summary> Waits for a message box, closes it and returns its text</summary>
        public static string CloseMessageBox()
        {
            Form box = null;
            WaitFor(delegate
            {
                foreach (Form form in Run(delegate { Form[] open = new Form[Application.OpenForms.Count]; ((System.Collections.ICollection)Application.OpenForms).CopyTo(open, 0); return open; }))
                {
                    if (form.GetType().Name.Equals("MessageBoxForm"))
                    {
                        box = form;
                    }
                }
                return box != null;
            });
            string text = (string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box);
            box.Invoke((MethodInvoker)delegate { box.Close(); });
            return text;
        }

        /// <summary> Calls a private member as the form's own events do</summary>
        public static object Call(object target, string method, params object[] args)
        {
            Type type = (target is Type) ? (Type)target : target.GetType();
            MethodInfo mi = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
            return mi.Invoke(target is Type ? null : target, args);
        }

        public static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
        }
    }
}
