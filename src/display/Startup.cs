/*
 * Entry point. Unless the controller already exists, it reads command-line switches, sets up the
 * shared GeniService and the Excel flag, then opens one form chosen from the switches. Any
 * exception, including a rejected port number, ends in a single error message box.
 */
using System;
using System.Windows.Forms;
using display_viewer.com;

namespace display_viewer.display
{
    public class Startup
    {
        /// <summary>
        /// Windows Forms needs a single-threaded apartment for its windows and common dialogs such
        /// as OpenFileDialog.
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {
            try
            {
                bool export = false;
                bool dev = false;
                bool simulator = false;
                if (!PCMRDLL.IsControllerCreated())
                {
                    // Only export and excel must match exactly; the others match by prefix, so
                    // "development" counts as dev. Unknown arguments are ignored. When both geni
                    // and gp2p are given, the later one sets the protocol.
                    foreach (string arg in args) {
                        if (arg.Equals("export")) {
                            export = true;
                        } else if (arg.Equals("excel")) {
                            PCMRDLL.UseExcel = true;
                        } else if (arg.StartsWith("dev")) {
                            dev = true;
                        } else if (arg.StartsWith("sim")) {
                            simulator = true;
                        } else if (arg.StartsWith("geni")) {
                            PCMRDLL.UseGeni = true;
                            GeniService.GetInstance().Protocol = Connection.Protocol.Raw;
                        } else if (arg.StartsWith("gp2p")) {
                            PCMRDLL.UseGeni = true;
                            GeniService.GetInstance().Protocol = Connection.Protocol.Gp2p;
                        } else if (arg.StartsWith("port=")) {
                            try {
                                // Drops the five characters of "port=", so "port=4002" adds port
                                // 4002. A non-numeric or out-of-range value is rethrown with a
                                // clearer message.
                                int port = Int32.Parse(arg.Remove(0, 5));
                                GeniService.GetInstance().AddPort(port);
                            } catch(Exception e) {
                                throw new Exception("Port number not accepted. " + e.Message, e);
                            }
                        }
                    }
                    if (args.Length == 0) {
                        export = true;
                    }

                    // Export takes precedence over dev, and dev over sim.
                    if (export)
                    {
                        Application.Run(new frmTranslate());
                    }
                    else if (dev)
                    {
                        Application.Run(new frmStartup());
                    }
                    else if (simulator)
                    {
                        Application.Run(new frmPit(false));
                    }
                    else if (args.Length > 0)
                    {
                        // Arguments that select no form, such as only geni or port=, show the
                        // usage text and open no form.
                        MessageBox.Show("Usage: DisplayViewer.exe [export|dev|sim] [[geni|gp2p][port=<no>]] [excel]");
                    }
                }
                else
                {
                    MessageBox.Show("The CU3xx application is already running.");
                }
            }
            catch(Exception e)
            {
                MessageBox.Show("Failed to run tool." + Environment.NewLine + e.Message);
            }
        }
    }
}
