/*
 * A 50x50 user control that shows an on or off state by picking one of two images from an embedded
 * image list and stretching it over a picture box that fills the control.
 */
namespace display_viewer.display
{
	public class OnOffBulb : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.PictureBox pictureBoxBulb;
		private System.Windows.Forms.ImageList imageListBulb;
		private System.ComponentModel.IContainer components;
		private bool mOn;

		public OnOffBulb()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Setting On only after InitializeComponent has loaded the image list makes the off
			// image show from the start.
			this.On = false;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		public bool On
		{
			get 
			{
				return mOn;
			}
			set 
			{
				mOn = value;
				// Index 1 is the on image and index 0 the off image, so the image list must hold
				// at least two images.
				pictureBoxBulb.Image = imageListBulb.Images[value ? 1 : 0];
			}
		}


		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(OnOffBulb));
			this.pictureBoxBulb = new System.Windows.Forms.PictureBox();
			this.imageListBulb = new System.Windows.Forms.ImageList(this.components);
			this.SuspendLayout();
			// 
			// pictureBoxBulb
			// 
			this.pictureBoxBulb.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pictureBoxBulb.Location = new System.Drawing.Point(0, 0);
			this.pictureBoxBulb.Name = "pictureBoxBulb";
			this.pictureBoxBulb.Size = new System.Drawing.Size(50, 50);
			this.pictureBoxBulb.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBoxBulb.TabIndex = 0;
			this.pictureBoxBulb.TabStop = false;
			// 
			// imageListBulb
			// 
			this.imageListBulb.ImageSize = new System.Drawing.Size(50, 50);
			this.imageListBulb.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListBulb.ImageStream")));
			this.imageListBulb.TransparentColor = System.Drawing.Color.Blue;
			// 
			// OnOffBulb
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.pictureBoxBulb});
			this.Name = "OnOffBulb";
			this.Size = new System.Drawing.Size(50, 50);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
