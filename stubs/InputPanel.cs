// Stand-in for Microsoft.WindowsCE.Forms.InputPanel, the device's soft keyboard (SIP). There is
// no soft keyboard here: Enabled is kept and raises EnabledChanged; as no keyboard covers anything,
// the visible desktop is the screen area of the newest open window (the one whose field asked for
// the keyboard), or the screen's working area while none is open.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.WindowsCE.Forms
{
    public class InputPanel
    {
        private bool enabled;

        public event EventHandler EnabledChanged;

        public bool Enabled
        {
            get { return enabled; }
            set
            {
                if (enabled == value)
                    return;
                enabled = value;
                if (EnabledChanged != null)
                    EnabledChanged(this, EventArgs.Empty);
            }
        }

        public Rectangle VisibleDesktop
        {
            get
            {
                FormCollection open = Application.OpenForms;
                if (open.Count == 0)
                    return Screen.PrimaryScreen.WorkingArea;
                Form newest = open[open.Count - 1];
                return newest.RectangleToScreen(newest.ClientRectangle);
            }
        }
    }
}
