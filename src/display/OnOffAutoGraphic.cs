/*
 * A three-position switch control for the pump operation mode. Clicking the MAN, 0 or AUTO label
 * sets OperationMode, which shows the image at the mode's integer index and raises
 * OperationModeChangedEvent. Hovering a label gives it a shared bold font, and leaving gives it a
 * shared regular font. Disabling the control hides it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using display_viewer.control;

namespace display_viewer.display
{
    public class OnOffAutoGraphic : UserControl
    {
        private PictureBox pbSwitch;
        private ImageList imageListSwitchPositions;
        private IContainer components;
        private Label labelOn;
        private Label labelOff;
        private Label labelAuto;

        private PumpOperationMode mPumpOperationMode;
        public delegate void OperationModeChanged(PumpOperationMode mode);
        /// <summary>
        /// All three labels share these hover fonts. This control owns them and disposes of them in
        /// Dispose.
        /// </summary>
        private Font mBoldFont = new Font("Microsoft Sans Serif", 8.0f, FontStyle.Bold);
        private Font mRegularFont = new Font("Microsoft Sans Serif", 8.0f, FontStyle.Regular);        

        public OnOffAutoGraphic()
            : base()
        {
            InitializeComponent();

            // This sets the field, not the property, so construction raises no change event, and
            // the starting image has to be set by hand.
            mPumpOperationMode = PumpOperationMode.Auto;
            pbSwitch.Image = imageListSwitchPositions.Images[(int)PumpOperationMode.Auto];
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
            {
                mBoldFont.Dispose();
                mRegularFont.Dispose();
            }
            base.Dispose(disposing);
        }

        public event OperationModeChanged OperationModeChangedEvent;

        public PumpOperationMode OperationMode
        {
            get { return mPumpOperationMode; }
            set {

                // Assigning the current mode does nothing. Clicking the label that is already
                // selected changes no image and raises no event.
                if (mPumpOperationMode != value)
                {
                    mPumpOperationMode = value;
                    // The image list order must follow the enum's integer values, or the picture
                    // shows the wrong position.
                    pbSwitch.Image = imageListSwitchPositions.Images[(int)value];
                    pbSwitch.Invalidate(pbSwitch.ClientRectangle);
                    // Copying the delegate to a local keeps the null check and the call on the
                    // same delegate, even if a handler unsubscribes in between.
                    OperationModeChanged handler = OperationModeChangedEvent;
                    if (handler != null)
                    {
                        handler(mPumpOperationMode);
                    }
                }
            }
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(OnOffAutoGraphic));
            this.pbSwitch = new System.Windows.Forms.PictureBox();
            this.imageListSwitchPositions = new System.Windows.Forms.ImageList(this.components);
            this.labelOn = new System.Windows.Forms.Label();
            this.labelOff = new System.Windows.Forms.Label();
            this.labelAuto = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // pbSwitch
            // 
            this.pbSwitch.BackColor = System.Drawing.SystemColors.Control;
            this.pbSwitch.Location = new System.Drawing.Point(32, 16);
            this.pbSwitch.Name = "pbSwitch";
            this.pbSwitch.Size = new System.Drawing.Size(25, 25);
            this.pbSwitch.TabIndex = 0;
            this.pbSwitch.TabStop = false;
            // 
            // imageListSwitchPositions
            // 
            this.imageListSwitchPositions.ImageSize = new System.Drawing.Size(25, 25);
            this.imageListSwitchPositions.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListSwitchPositions.ImageStream")));
            this.imageListSwitchPositions.TransparentColor = System.Drawing.Color.Blue;
            // 
            // labelOn
            // 
            this.labelOn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelOn.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.25F);
            this.labelOn.Location = new System.Drawing.Point(0, 8);
            this.labelOn.Name = "labelOn";
            this.labelOn.Size = new System.Drawing.Size(32, 32);
            this.labelOn.TabIndex = 1;
            this.labelOn.Text = "MAN";
            this.labelOn.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelOn.Click += new System.EventHandler(this.labelOn_Click);
            this.labelOn.MouseEnter += new System.EventHandler(this.labelOn_MouseEnter);
            this.labelOn.MouseLeave += new System.EventHandler(this.labelOn_MouseLeave);
            // 
            // labelOff
            // 
            this.labelOff.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelOff.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.25F);
            this.labelOff.Location = new System.Drawing.Point(32, 0);
            this.labelOff.Name = "labelOff";
            this.labelOff.Size = new System.Drawing.Size(25, 16);
            this.labelOff.TabIndex = 2;
            this.labelOff.Text = "0";
            this.labelOff.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelOff.Click += new System.EventHandler(this.labelOff_Click);
            this.labelOff.MouseEnter += new System.EventHandler(this.labelOff_MouseEnter);
            this.labelOff.MouseLeave += new System.EventHandler(this.labelOff_MouseLeave);
            // 
            // labelAuto
            // 
            this.labelAuto.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelAuto.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.25F);
            this.labelAuto.Location = new System.Drawing.Point(56, 8);
            this.labelAuto.Name = "labelAuto";
            this.labelAuto.Size = new System.Drawing.Size(40, 32);
            this.labelAuto.TabIndex = 3;
            this.labelAuto.Text = "AUTO";
            this.labelAuto.Click += new System.EventHandler(this.labelAuto_Click);
            this.labelAuto.MouseEnter += new System.EventHandler(this.labelAuto_MouseEnter);
            this.labelAuto.MouseLeave += new System.EventHandler(this.labelAuto_MouseLeave);
            // 
            // OnOffAutoGraphic
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.pbSwitch);
            this.Controls.Add(this.labelAuto);
            this.Controls.Add(this.labelOff);
            this.Controls.Add(this.labelOn);
            this.Name = "OnOffAutoGraphic";
            this.Size = new System.Drawing.Size(96, 42);
            this.EnabledChanged += new System.EventHandler(this.OnOffAutoGraphic_EnabledChanged);
            this.ResumeLayout(false);

        }

        private void labelOn_Click(object sender, EventArgs e)
        {
            OperationMode = PumpOperationMode.On;
        }

        private void labelOff_Click(object sender, EventArgs e)
        {
            OperationMode = PumpOperationMode.Off;
        }

        private void labelAuto_Click(object sender, EventArgs e)
        {
            OperationMode = PumpOperationMode.Auto;
        }

        private void labelOn_MouseEnter(object sender, EventArgs e)
        {
            labelOn.Font = mBoldFont;
        }

        private void labelOn_MouseLeave(object sender, EventArgs e)
        {
            labelOn.Font = mRegularFont;
        }

        private void labelOff_MouseEnter(object sender, EventArgs e)
        {
            labelOff.Font = mBoldFont;
        }

        private void labelOff_MouseLeave(object sender, EventArgs e)
        {
            labelOff.Font = mRegularFont;
        }

        private void labelAuto_MouseEnter(object sender, EventArgs e)
        {
            labelAuto.Font = mBoldFont;
        }

        private void labelAuto_MouseLeave(object sender, EventArgs e)
        {
            labelAuto.Font = mRegularFont;
        }

        private void OnOffAutoGraphic_EnabledChanged(object sender, EventArgs e)
        {
            // Visibility follows Enabled, so a disabled switch disappears instead of being greyed
            // out.
            this.Visible = this.Enabled;
        }
        
    }
}
