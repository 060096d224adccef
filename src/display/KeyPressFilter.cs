using System.Windows.Forms;

namespace display_viewer.display
{
    /// <summary>
    /// Passes key-down messages to the AutomatedTest control, because the DataGrid swallows key
    /// presses before the form sees them. Every message is let through.
    /// </summary>
    public class KeyPressFilter : IMessageFilter
    {
        private const int WM_KEYDOWN = 0x0100;
        private const int WM_SYSKEYDOWN = 0x0104;

        private AutomatedTest mAutomatedTest;

        public KeyPressFilter(AutomatedTest automatedTest)
        {
            mAutomatedTest = automatedTest;
        }

        public bool PreFilterMessage(ref Message m)
        {
            if (m.Msg == WM_KEYDOWN || m.Msg == WM_SYSKEYDOWN)
            {
                Keys key = (Keys)(m.WParam.ToInt32()) & Keys.KeyCode;
                Keys modifiers = Control.ModifierKeys;
                mAutomatedTest.KeyPressed(key,
                    (modifiers & Keys.Shift) == Keys.Shift,
                    (modifiers & Keys.Control) == Keys.Control,
                    (modifiers & Keys.Alt) == Keys.Alt);
            }
            return false;
        }
    }
}
