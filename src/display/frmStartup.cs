/*
 * A small fixed dialog whose buttons show or hide two companion forms and toggle a viewer through
 * PCMRDLL. Both companion forms are created once in the constructor and reused, so hiding a form
 * keeps its state. Loading starts the viewer with this form's window handle, and if that throws,
 * the message is shown and the dialog closes. Closing the dialog closes both companion forms, and
 * its Closed handler then disposes them.
 */
using System.Windows.Forms;

namespace display_viewer.display
{
	public class frmStartup : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btnStartDispView;
		private System.Windows.Forms.Button btnStartPitGraph;
		private System.Windows.Forms.Button btnCu361;
		private System.Windows.Forms.Button btnExit;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private display_viewer.display.frmPit mFrmPit;
		private display_viewer.display.frmDev mFrmDev;

		public frmStartup()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			mFrmPit = new frmPit(true);
			mFrmDev = new frmDev();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmStartup));
			this.btnStartDispView = new System.Windows.Forms.Button();
			this.btnStartPitGraph = new System.Windows.Forms.Button();
			this.btnExit = new System.Windows.Forms.Button();
			this.btnCu361 = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// btnStartDispView
			// 
			this.btnStartDispView.BackColor = System.Drawing.SystemColors.Control;
			this.btnStartDispView.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnStartDispView.Location = new System.Drawing.Point(8, 8);
			this.btnStartDispView.Name = "btnStartDispView";
			this.btnStartDispView.Size = new System.Drawing.Size(136, 32);
			this.btnStartDispView.TabIndex = 0;
			this.btnStartDispView.Text = "Developer Tool";
			this.btnStartDispView.Click += new System.EventHandler(this.btnStartDispView_Click);
			// 
			// btnStartPitGraph
			// 
			this.btnStartPitGraph.BackColor = System.Drawing.SystemColors.Control;
			this.btnStartPitGraph.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnStartPitGraph.Location = new System.Drawing.Point(8, 48);
			this.btnStartPitGraph.Name = "btnStartPitGraph";
			this.btnStartPitGraph.Size = new System.Drawing.Size(136, 32);
			this.btnStartPitGraph.TabIndex = 1;
			this.btnStartPitGraph.Text = "Simulator";
			this.btnStartPitGraph.Click += new System.EventHandler(this.btnStartPitGraph_Click);
			// 
			// btnExit
			// 
			this.btnExit.BackColor = System.Drawing.SystemColors.Control;
			this.btnExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnExit.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnExit.Location = new System.Drawing.Point(8, 128);
			this.btnExit.Name = "btnExit";
			this.btnExit.Size = new System.Drawing.Size(136, 32);
			this.btnExit.TabIndex = 4;
			this.btnExit.Text = "Exit";
			this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
			// 
			// btnCu361
			// 
			this.btnCu361.BackColor = System.Drawing.SystemColors.Control;
			this.btnCu361.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnCu361.Location = new System.Drawing.Point(8, 88);
			this.btnCu361.Name = "btnCu361";
			this.btnCu361.Size = new System.Drawing.Size(136, 32);
			this.btnCu361.TabIndex = 3;
			this.btnCu361.Text = "Virtual CU361";
			this.btnCu361.Click += new System.EventHandler(this.btnCu361_Click);
			// 
			// frmStartup
			// 
			this.AcceptButton = this.btnStartDispView;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.Control;
			this.CancelButton = this.btnExit;
			this.ClientSize = new System.Drawing.Size(154, 170);
			this.ControlBox = false;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.btnStartDispView,
																		  this.btnStartPitGraph,
																		  this.btnExit,
																		  this.btnCu361});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmStartup";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "CU361 Tools";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmStartup_Closing);
			this.Load += new System.EventHandler(this.frmStartup_Load);
			this.Closed += new System.EventHandler(this.frmStartup_Closed);
			this.ResumeLayout(false);

		}
		#endregion

		#region Event Handlers

		private void btnStartDispView_Click(object sender, System.EventArgs e)
		{
			// Each click toggles the form: if it is visible it is hidden, otherwise it is raised,
			// shown and given focus.
			if (mFrmDev.Visible)
			{
				mFrmDev.Hide();
			}
			else
			{
				mFrmDev.BringToFront();
				mFrmDev.Show();
				mFrmDev.Activate();
			}
		}

		private void btnStartPitGraph_Click(object sender, System.EventArgs e)
		{
			if (mFrmPit.Visible)
			{
				mFrmPit.Hide();
			}
			else
			{
				mFrmPit.BringToFront();
				mFrmPit.Show();
				mFrmPit.Activate();
			}
		}

		private void btnCu361_Click(object sender, System.EventArgs e)
		{
			display_viewer.com.PCMRDLL.ToggleVisible();
		}

		private void btnExit_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void frmStartup_Load(object sender, System.EventArgs e)
		{
			try
			{
				display_viewer.com.PCMRDLL.StartViewer(this.Handle);
			}
			catch (System.Exception ex)
			{
				MessageBox.Show(ex.Message);
				this.Close();
			}
		}

		private void frmStartup_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// The companion forms are closed here so that disposal in frmStartup_Closed happens
			// only after both have gone through their own close handling.
			mFrmDev.Close();
			mFrmPit.Close();
		}

		private void frmStartup_Closed(object sender, System.EventArgs e)
		{
			mFrmDev.Dispose();
			mFrmPit.Dispose();
		}

		#endregion
	}
}
