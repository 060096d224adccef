using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using Xunit;

namespace display_viewer.tests
{
    /// <summary>
    /// Startup's argument rules, through Main's own parsing: the program is started as a user starts
    /// it, and the windows it shows on the display are read by their titles.
    /// </summary>
    public class StartupTests
    {
        [Fact]
        public void StartArgumentsChooseTheWindow()
        {
            Assert.Equal("CU361 Export text lengths Tool", Start(""));
            Assert.Equal("CU361 Tools", Start("dev"));
            Assert.Equal("Dedicated Controls Simulator", Start("sim"));
            // "devsim" matches "dev" first and so opens only the toolbox.
            Assert.Equal("CU361 Tools", Start("devsim"));
            // No mode: only the usage box, which has no title.
            Assert.Equal("", Start("geni"));
            // A port that is no number stops the start with a message box instead of the simulator.
            Assert.Equal("", Start("sim port=abc"));
        }

        /// <summary> Starts the program and returns the titles of the windows it shows</summary>
        private static string Start(string arguments)
        {
            IntPtr display = XOpenDisplay(null);
            try
            {
                ProcessStartInfo info = new ProcessStartInfo("mono", "DisplayViewer.exe " + arguments);
                info.WorkingDirectory = Gui.Folder;
                info.UseShellExecute = false;
                // Taken after Gui is set up. The X server gives each connection its own range of
                // window ids, so a window of this process, such as a tool tip, is not taken for
                // one of the program's.
                List<long> before = new List<long>();
                foreach (IntPtr window in Windows(display, false))
                {
                    before.Add(window.ToInt64() & ~CLIENT_ID_MASK);
                }
                using (Process program = Process.Start(info))
                {
                    List<string> titles = new List<string>();
                    Gui.WaitFor(delegate
                    {
                        foreach (IntPtr window in Windows(display, true))
                        {
                            if (!before.Contains(window.ToInt64() & ~CLIENT_ID_MASK))
                            {
                                IntPtr name;
                                XFetchName(display, window, out name);
                                titles.Add(name == IntPtr.Zero ? "" : Marshal.PtrToStringAnsi(name));
                            }
                        }
                        return titles.Count > 0;
                    }, 30000);
                    program.Kill();
                    program.WaitForExit();
                    return string.Join(";", titles);
                }
            }
            finally
            {
                XCloseDisplay(display);
            }
        }

        private const long CLIENT_ID_MASK = 0x1FFFFF;

        private static List<IntPtr> Windows(IntPtr display, bool shownOnly)
        {
            IntPtr root;
            IntPtr parent;
            IntPtr children;
            int count;
            XQueryTree(display, XDefaultRootWindow(display), out root, out parent, out children, out count);
            List<IntPtr> windows = new List<IntPtr>();
            byte[] attributes = new byte[256];
            for (int i = 0; i < count; i++)
            {
                IntPtr window = Marshal.ReadIntPtr(children, i * IntPtr.Size);
                // map_state of XWindowAttributes on 64-bit; 2 is IsViewable.
                if (!shownOnly || (XGetWindowAttributes(display, window, attributes) != 0 && BitConverter.ToInt32(attributes, 92) == 2))
                {
                    windows.Add(window);
                }
            }
            return windows;
        }

        [DllImport("libX11.so.6")]
        private static extern IntPtr XOpenDisplay(string name);

        [DllImport("libX11.so.6")]
        private static extern int XCloseDisplay(IntPtr display);

        [DllImport("libX11.so.6")]
        private static extern IntPtr XDefaultRootWindow(IntPtr display);

        [DllImport("libX11.so.6")]
        private static extern int XQueryTree(IntPtr display, IntPtr window, out IntPtr root, out IntPtr parent, out IntPtr children, out int count);

        [DllImport("libX11.so.6")]
        private static extern int XGetWindowAttributes(IntPtr display, IntPtr window, byte[] attributes);

        [DllImport("libX11.so.6")]
        private static extern int XFetchName(IntPtr display, IntPtr window, out IntPtr name);
    }
}
