/*
 * Saves form bounds and control state under per-title subkeys of the application's common app-data
 * registry key, and restores them. Each value is named after its form or control. The Load methods
 * pass the current value as the default, so a missing entry leaves that form or control unchanged.
 * SaveControls and LoadControls walk nested containers recursively into one subkey per title, so
 * control names must be unique across everything saved under a title. Every method catches and
 * prints its own exceptions, so no failure reaches the caller.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.Win32;

namespace display_viewer.util {
    public class DisplayUtil {
        /// <summary>
        /// A label is persisted only when its Tag is this exact object, and Equals on a plain
        /// object compares references, so setting Tag to PersistentTag opts a label in.
        /// </summary>
        public static readonly object PersistentTag = new object();
        /// <summary>
        /// The title is appended to this prefix, so a title of "Main" gives the subkey "Control
        /// Texts Main".
        /// </summary>
        static string KeyName = "Control Texts ";

        public static void SaveSizeAndLocation(Form frm, string title) {
            try {
                // CreateSubKey opens the subkey, or creates it when it is absent.
                using (RegistryKey key = Application.CommonAppDataRegistry.CreateSubKey(KeyName + title)) {
                    // A minimized or maximized form keeps the place and size it has when it is
                    // restored.
                    Rectangle bounds = (frm.WindowState == FormWindowState.Normal) ? frm.Bounds : frm.RestoreBounds;
                    // Int values are stored as DWORDs named by form Name plus a suffix, so two
                    // forms with the same Name under one title overwrite each other.
                    key.SetValue(frm.Name + "_X", bounds.X);
                    key.SetValue(frm.Name + "_Y", bounds.Y);
                    key.SetValue(frm.Name + "_Width", bounds.Width);
                    key.SetValue(frm.Name + "_Height", bounds.Height);
                }
            } catch (Exception e) {
                Console.Out.WriteLine("Save to registry failed. " + e);
            }
        }

        public static void LoadSizeAndLocation(Form frm, string title) {
            try {
                using (RegistryKey key = Application.CommonAppDataRegistry.CreateSubKey(KeyName + title)) {
                    // The casts need DWORD values, and any read failure happens before Location or
                    // Size is assigned, so the form keeps its current bounds.
                    int x = (int)key.GetValue(frm.Name + "_X", frm.Location.X);
                    int y = (int)key.GetValue(frm.Name + "_Y", frm.Location.Y);
                    int width = (int)key.GetValue(frm.Name + "_Width", frm.Size.Width);
                    int height = (int)key.GetValue(frm.Name + "_Height", frm.Size.Height);
                    frm.Location = new Point(x, y);
                    frm.Size = new Size(width, height);
                }
            } catch (Exception e) {
                Console.Out.WriteLine("Load from registry failed. " + e);
            }

        }

        /// <summary>
        /// Save form elements to windows registry 
        /// </summary>
        /// <param name="coll">Controls collection</param>
        /// <param name="title">Title of the form, used to save/load from registry</param>
        public static void SaveControls(Control.ControlCollection coll, string title) {
            try {
                using (RegistryKey key = Application.CommonAppDataRegistry.CreateSubKey(KeyName + title)) {
                    foreach (Control c in coll) {
                        if (c is TextBox || c is ComboBox || c is RichTextBox) {
                            key.SetValue(c.Name, c.Text);
                        } else if (c is NumericUpDown) {
                            // The decimal is written as text in the current culture and read back
                            // with decimal.Parse in the current culture, so both must run under
                            // the same culture.
                            key.SetValue(c.Name, "" + ((NumericUpDown)c).Value);
                        } else if (c is Splitter) {
                            key.SetValue(c.Name, ((Splitter)c).SplitPosition);
                        } else if (c is CheckBox) {
                            // Checked state is stored as 1 or 0, and LoadControls treats only 1 as
                            // checked.
                            key.SetValue(c.Name, ((CheckBox)c).Checked ? 1 : 0);
                        } else if (c is RadioButton) {
                            key.SetValue(c.Name, ((RadioButton)c).Checked ? 1 : 0);
                        } else if (c is Label && PersistentTag.Equals(c.Tag)) {
                            key.SetValue(c.Name, c.Text);
                        } else if (c is TabControl) {
                            key.SetValue(c.Name, ((TabControl)c).SelectedIndex);
                        } else if (c is DataGrid) {
                            DataGrid dataGrid = (DataGrid)c;
                            String columnSettings = "";
                            try {
                                // Only the first table style's column widths are kept, each
                                // followed by a semicolon; widths 75 and 120 give "75;120;".
                                if (dataGrid.TableStyles.Count > 0 && dataGrid.TableStyles[0].GridColumnStyles.Count > 0) {
                                    // The foreach casts every column style to
                                    // DataGridTextBoxColumn, so any other column type throws here
                                    // and an empty string is stored instead.
                                    foreach (DataGridTextBoxColumn col in dataGrid.TableStyles[0].GridColumnStyles) {
                                        columnSettings += col.Width + ";";
                                    }
                                }
                            } catch (Exception e) {
                                Console.Out.WriteLine("Failed to save column widths of datagrid. " + e);
                                columnSettings = "";
                            }
                            key.SetValue(c.Name, columnSettings);
                        }
                        if (c.Controls != null) {
                            // Only these container types are searched; TabControl is both saved
                            // for its selected index and searched for its pages.
                            if (c is Panel || c is GroupBox || c is TabControl || c is TabPage || c is UserControl) {
                                SaveControls(c.Controls, title);
                            }
                        }
                    }
                }
            } catch (Exception e) {
                // Nested calls catch their own exceptions, so a failure stops only the rest of
                // this collection, and values already written stay.
                Console.Out.WriteLine("save to registry failed. " + e);
            }
        }

        /// <summary>
        /// Load form elements from registry
        /// </summary>
        /// <param name="coll">Controls collection</param>
        /// <param name="title">Title of the form, used to save/load from registry</param>
        public static void LoadControls(Control.ControlCollection coll, string title) {
            try {
                using (RegistryKey key = Application.CommonAppDataRegistry.CreateSubKey(KeyName + title)) {
                    foreach (Control c in coll) {
                        if (c is TextBox || c is ComboBox || c is RichTextBox) {
                            // With no saved value the current text is the default, so the control
                            // stays as it is.
                            c.Text = (string)key.GetValue(c.Name, c.Text);
                        } else if (c is NumericUpDown) {
                            ((NumericUpDown)c).Value = decimal.Parse((string)key.GetValue(c.Name, "" + ((NumericUpDown)c).Value));
                        } else if (c is Splitter) {
                            ((Splitter)c).SplitPosition = (int)key.GetValue(c.Name, ((Splitter)c).SplitPosition);
                        } else if (c is CheckBox) {
                            ((CheckBox)c).Checked = (int)key.GetValue(c.Name, ((CheckBox)c).Checked ? 1 : 0) == 1;
                        } else if (c is RadioButton) {
                            ((RadioButton)c).Checked = (int)key.GetValue(c.Name, ((RadioButton)c).Checked ? 1 : 0) == 1;
                        } else if (c is Label && PersistentTag.Equals(c.Tag)) {
                            c.Text = (string)key.GetValue(c.Name, c.Text);
                        } else if (c is TabControl) {
                            ((TabControl)c).SelectedIndex = (int)key.GetValue(c.Name, ((TabControl)c).SelectedIndex);
                        } else if (c is DataGrid) {
                            DataGrid dataGrid = (DataGrid)c;
                            // An empty string means no widths were saved, and the check below then
                            // skips the grid.
                            String columnSettings = (string)key.GetValue(c.Name, "");
                            try {
                                if (columnSettings.Length > 0 && dataGrid.TableStyles.Count > 0 && dataGrid.TableStyles[0].GridColumnStyles.Count > 0) {
                                    // "75;120;" splits into "75", "120" and a trailing empty
                                    // entry, which is never read when the column counts match.
                                    string[] widths = columnSettings.Split(';');
                                    int i = 0;
                                    foreach (DataGridTextBoxColumn col in dataGrid.TableStyles[0].GridColumnStyles) {
                                        // If fewer widths were saved than there are columns,
                                        // indexing past the array throws, and columns set before
                                        // that keep their new widths.
                                        col.Width = int.Parse(widths[i]);
                                        i++;
                                    }
                                }
                            } catch (Exception e) {
                                Console.Out.WriteLine("Failed to load column widths of datagrid. " + e);
                            }
                        }
                        // Searches the same container types as SaveControls, so the walk reads
                        // exactly the controls that were written.
                        if (c is Panel || c is GroupBox || c is TabControl || c is TabPage || c is UserControl) {
                            LoadControls(c.Controls, title);
                        }
                    }
                }
            } catch (Exception e) {
                // One bad value, such as a wrong registry type, skips the remaining controls in
                // this collection, but nested collections handle their own failures.
                Console.Out.WriteLine("load from registry failed. " + e);
            }
        }
    }
}
