using System;
namespace display_viewer.display
{
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.ComponentModel;

	using display_viewer.control;

	/// <summary>
	/// PitGraphic
	/// </summary>
	public class PitGraphic : System.Windows.Forms.UserControl
	{
		#region Properties

		private static readonly int MAX_NO_OF_PUMPS = 6;
		private static readonly int MAX_NO_OF_FSW = 5;
		private static readonly int NO_OF_LEVELS = 4;
		private static readonly int Y_OFFSET_LEVEL = 110;
		private static readonly int Y_OFFSET_PUMP = 160;
		private static readonly int Y_OFFSET_MIXER = 258;

		private static readonly int Y_LEVEL_SPAN = 195;
		private static readonly int X_OFFSET_LEVEL = 80;
		private static readonly int X_OFFSET_PUMP = X_OFFSET_LEVEL+14;
		private static readonly int X_PUMP_INTERVAL = 48;

		private static readonly int RADIUS = 30;

		private enum Level { Surface=0, High=1, Alarm=2, DryRun=3};

		private System.Windows.Forms.Panel panel1;
		private PitLevelControlType mPitLevelControl=PitLevelControlType.None;
		private System.Windows.Forms.PictureBox picPitBg;

		private System.Windows.Forms.ImageList pumpIcons;
		private System.Windows.Forms.ImageList mixerIcons;
		private System.Windows.Forms.ImageList fswIcons;
		private System.Windows.Forms.ImageList picPitImages;

		private Image[] mPumps = new Image[MAX_NO_OF_PUMPS];
		private Image[] mFsw = new Image[MAX_NO_OF_FSW];

		private float mPitdepth;
		private float mPitVolume;
		private int mNoOfFsw;
		private int mNoOfPumps;
		/// <summary>
		/// Never narrower than three pumps. Example: 0 to 3 pumps give 50+3*48 = 194 px and 6 pumps
		/// give 338 px. Labels, switches and the mixer are placed from this width.
		/// </summary>
		private int PitInnerWidth {
			get {
				if(mNoOfPumps<3) {
					return 50 + 3*X_PUMP_INTERVAL;
				}
				return 50 + mNoOfPumps*X_PUMP_INTERVAL;
			}
		}
		private Image mMixer;

		private bool mShowMixer;
		private bool mInletflow;
		private PitLevel[] mLevels = new PitLevel[] {
						new PitLevel("Water level", Y_OFFSET_LEVEL, Y_LEVEL_SPAN, DashStyle.Solid),
						new PitLevel("High level", Y_OFFSET_LEVEL, Y_LEVEL_SPAN, DashStyle.Dash),
						new PitLevel("Alarm level", Y_OFFSET_LEVEL, Y_LEVEL_SPAN, DashStyle.Dash),
						new PitLevel("Dry-Running level", Y_OFFSET_LEVEL, Y_LEVEL_SPAN, DashStyle.Dash)
		};
		private bool[] mFlowIsEditable = new bool[MAX_NO_OF_PUMPS];
		private PumpState[] mPumpStates = new PumpState[MAX_NO_OF_PUMPS];
		private MixerState mMixerState = MixerState.NotPresent;
		private FswState[] mFswState = new FswState[MAX_NO_OF_FSW];
		/// <summary>
		/// Starts as empty strings rather than null, so the Equals and StartsWith calls work before
		/// any switch has been set.
		/// </summary>
		private String[] mFswConfig = new string[]{"","","","",""};
		private bool mUseSiUnits;

		/// <summary>
		/// Example with 194 px inner width: 80+194+16 = 290, just right of the pit wall.
		/// </summary>
		private int X_OFFSET_LABEL {
			get { return X_OFFSET_LEVEL+PitInnerWidth+16;}
		}
		private int X_OFFSET_FSW {
			get { return X_OFFSET_LEVEL+PitInnerWidth-40;}
		}
		private int X_OFFSET_MIXER {
			get { return X_OFFSET_LEVEL+PitInnerWidth-47;}
		}

		/// <summary>
		/// Sets a value indicating whether si or us units are displayed for water flow.
		/// </summary>
		public bool UseSiUnits {
			set {
				mUseSiUnits=value;
				InvalidatePit();
			}
		}
		#endregion

		/// <summary>
		/// Gets the current pump state.
		/// </summary>
		public PumpState this[int pumpIndex]
		{ get {
			// Out-of-range indexes report NotPresent instead of throwing.
			if(pumpIndex>=0 && pumpIndex<MAX_NO_OF_PUMPS) {
				return mPumpStates[pumpIndex];
			}
			return PumpState.NotPresent;
		  }
		}

		#region Initialization
		/// <summary>
		/// Initializes a new instance of the <see cref="PitGraphic"/> class.
		/// </summary>
		public PitGraphic()
		{
			try {
				InitializeComponent();
				mUseSiUnits = true;
				// Add any constructor code after InitializeComponent call
				mMixer = mixerIcons.Images[(int)MixerState.NotPresent];
				((Bitmap)mMixer).MakeTransparent(mixerIcons.TransparentColor);
				for(int i=0; i<MAX_NO_OF_FSW; i++) {
					mFswState[i] = FswState.NotPresent;
					mFsw[i] = fswIcons.Images[(int)FswState.NotPresent];
					((Bitmap)mFsw[i]).MakeTransparent(fswIcons.TransparentColor);
				}
				for(int i=0; i<MAX_NO_OF_PUMPS; i++) {
					mPumpStates[i] = PumpState.NotPresent;
					mPumps[i] = pumpIcons.Images[(int)PumpState.NotPresent];
					((Bitmap)mPumps[i]).MakeTransparent(pumpIcons.TransparentColor);
				}
				InvalidatePit();
			} catch (Exception e) {
				// On failure the control stays partly set up. The error goes only to the console.
				Console.WriteLine("Failed to initialize PitGraphic! "+e.Message);
			}
		}

		/// <summary>
		/// Sets the pump state and valid state for flow control.
		/// </summary>
		/// <param name="pumpIndex">Index of the pump.</param>
		/// <param name="pumpState">State of the pump.</param>
		/// <param name="vfdInstalled">Whether a variable frequency drive is installed.</param>
		public void SetPumpInfo(int pumpIndex, PumpState pumpState, bool vfdInstalled) {
			if(pumpIndex>=0 && pumpIndex<MAX_NO_OF_PUMPS) {
				mPumpStates[pumpIndex] = pumpState;
				mFlowIsEditable[pumpIndex] = !vfdInstalled;
				// The PumpState value is used as the image index, so the ImageList order must
				// follow the enum. Each read of the list gives a new copy; the old one is freed.
				mPumps[pumpIndex].Dispose();
				mPumps[pumpIndex] = pumpIcons.Images[(int)pumpState];
				((Bitmap)mPumps[pumpIndex]).MakeTransparent(pumpIcons.TransparentColor);
				InvalidatePumpIcon(pumpIndex);
			}
		}

		/// <summary>
		/// Determines whether the pump flow is editable.
		/// </summary>
		/// <param name="pumpIndex">Index of the pump.</param>
		/// <returns>
		/// 	<c>true</c> if no variable frequency drive is installed; otherwise, <c>false</c>.
		/// </returns>
		public bool IsPumpFlowEditable(int pumpIndex) {
			// Unlike the indexer, this has no range check, so an index outside 0..5 throws
			// IndexOutOfRangeException.
			return mFlowIsEditable[pumpIndex];
		}

		/// <summary>
		/// Gets or sets the state of the mixer.
		/// </summary>
		/// <value>The state.</value>
		public MixerState Mixer {
			get {
				return mMixerState;
			}
			set {
				mMixerState = value;
				mShowMixer = !(value==MixerState.NotPresent);
				// The MixerState value is used as the image index, as for pumps.
				mMixer.Dispose();
				mMixer = mixerIcons.Images[(int)value];
				((Bitmap)mMixer).MakeTransparent(mixerIcons.TransparentColor);
				// Repaints only the mixer area, so the mixer position must stay fixed.
				picPitBg.Invalidate(new Rectangle(X_OFFSET_MIXER, Y_OFFSET_MIXER, mMixer.Width, mMixer.Height));
			}
		}

		/// <summary>
		/// Sets the direction of the flow in pit | (change colour of pipe).
		/// </summary>
		/// <value><c>true</c> if flow in inlet pipe, <c>false</c> if flow in outlet pipe.</value>
		public bool FlowInInletPipe {
			// Does not invalidate, so the new colour appears on the next repaint.
			set {
				mInletflow = value;
			}
		}

		/// <summary>
		/// Sets the level of the surface of the liquid in the pit.
		/// </summary>
		/// <value>
		/// The pit surface level in meters above the pit base.
		/// </value>
		public float SurfaceLevel {
			set {
				SetLevel((int)Level.Surface, value);
			}
		}

		/// <summary>
		/// Sets the high limit level in the pit.
		/// </summary>
		/// <value>
		/// The high limit level in meters above the pit base.
		/// </value>
		public float HighLevel {
			set {
				SetLevel((int)Level.High, value);
			}
		}

		/// <summary>
		/// Sets the alarm limit level in the pit.
		/// </summary>
		/// <value>
		/// The alarm limit level in meters above the pit base.
		/// </value>
		public float AlarmLevel {
			set {
				SetLevel((int)Level.Alarm, value);
			}
		}

		/// <summary>
		/// Sets the dry running limit level in the pit.
		/// </summary>
		/// <value>
		/// The low level in meters above the pit base.
		/// </value>
		public float DryRunningLevel {
			set {
				SetLevel((int)Level.DryRun, value);
			}
		}
		/// <summary>
		/// Sets whether the surface liquid level should be drawn in the pit.
		/// </summary>
		/// <value><c>true</c> if surface should be presented; otherwise, <c>false</c>.</value>
		public bool ShowSurfaceLevel {
			// None of the Show setters invalidate, so the change shows on the next repaint.
			set {
				mLevels[(int)Level.Surface].IsVisible = value;
			}
		}

		/// <summary>
		/// Sets whether the high liquid level should be drawn in the pit.
		/// </summary>
		/// <value><c>true</c> if high level should be presented; otherwise, <c>false</c>.</value>
		public bool ShowHighLevel {
			set {
				mLevels[(int)Level.High].IsVisible = value;
			}
		}

		/// <summary>
		/// Sets whether the alarm liquid level should be drawn in the pit.
		/// </summary>
		/// <value><c>true</c> if alarm level should be presented; otherwise, <c>false</c>.</value>
		public bool ShowAlarmLevel {
			set {
				mLevels[(int)Level.Alarm].IsVisible = value;
			}
		}

		/// <summary>
		/// Sets whether the dry running liquid level should be drawn in the pit.
		/// </summary>
		/// <value><c>true</c> if dry running level should be presented; otherwise, <c>false</c>.</value>
		public bool ShowDryRunningLevel {
			set {
				mLevels[(int)Level.DryRun].IsVisible = value;
			}
		}

		/// <summary>
		/// Gets or sets the depth of the pit in meters.
		/// </summary>
		public float PitDepth {
			get { return mPitdepth; }
			set {
				mPitdepth = value;
				for(int i=0; i<NO_OF_LEVELS; i++) {
					mLevels[i].Depth = mPitdepth;
					// Repaints only when a level reports itself not valid after the depth change.
					if(!mLevels[i].IsValid)
						InvalidatePit();
				}
			}
		}

		/// <summary>
		/// Gets or sets the volume of the pit (m3).
		/// </summary>
		public float PitVolume {
			get { return mPitVolume; }
			set {
				mPitVolume = value;
			}
		}

		/// <summary>
		/// Gets the number of float switches.
		/// </summary>
		public int NoOfFloatSwitches {
			get { return mNoOfFsw; }
		}

		/// <summary>
		/// Gets or sets the number of pumps.
		/// </summary>
		public int NoOfPumps {
			get { return mNoOfPumps; }
			set {
				// Values outside 0..6 are ignored without notice, and nothing is repainted.
				if(value >= 0 && value <= MAX_NO_OF_PUMPS)
					mNoOfPumps = value;
			}
		}

		/// <summary>
		/// Gets or sets the type of pit level control.
		/// </summary>
		public PitLevelControlType PitLevelControl {
			get { return mPitLevelControl; }
			set {
				if(mPitLevelControl != value) {
					mPitLevelControl = value;
					InvalidatePit();
				}
			}
		}

		/// <summary>
		/// Sets the state of the float switch specified by the index (0 to 4).
		/// </summary>
		/// <param name="index">Float switch number 0 to 4</param>
		/// <param name="state">State text</param>
		/// <param name="config">Meta data, e.g. custom description</param>
		public void SetFloatSwitch(int index, FswState state, string config) {
			if(index >= 0 && index <= 4) {
				if(mFswState[index]!=state || !mFswConfig[index].Equals(config)) {
					mFswState[index] = state;
					mFswConfig[index] = config;
					// The FswState value is used as the image index.
					mFsw[index].Dispose();
					mFsw[index] = fswIcons.Images[(int)state];
					((Bitmap)mFsw[index]).MakeTransparent(fswIcons.TransparentColor);
					InvalidatePit();
				}
			}
			// update count if fsw 4.
			if(index==4) {
				int found=0;
				for(int i=0; i<MAX_NO_OF_FSW; i++) {
					if(mFswState[i] != FswState.NotPresent)
					   found++;
				}
				mNoOfFsw = found;
			}
		}

		public FswState GetFloatSwitchState(int index) {
			// Out-of-range indexes throw, unlike SetFloatSwitch which ignores them.
			if(index>=0 && index<=4)
				return mFswState[index];
			throw new Exception("Supports max 5 float switches");
		}

		public bool OnlyGotDryRunFsw {
			get {
				// Decided only by the prefix of switch 0's config text.
				return mNoOfFsw==1 && mFswConfig[0].StartsWith("Dry");
			}
		}

		public bool OnlyGotHighLevelFsw {
			get {
				return mNoOfFsw==1 && mFswConfig[0].StartsWith("High");
			}
		}

		// Update controls
		private void SetLevel(int index, float val) {
			mLevels[index].Level = val;
			if(!mLevels[index].IsValid) {
				InvalidatePit();
			}
		}

		/// <summary>
		/// Drawing happens in the picture box's Paint handler, so that box must be invalidated too.
		/// </summary>
		private void InvalidatePit() {
			picPitBg.Invalidate();
			Invalidate();
		}

		private bool IsPumping {
			get {
				bool isPumping = false;
				for(int i=0; i<MAX_NO_OF_PUMPS; i++) {
					if(mPumpStates[i] == PumpState.Running) {
						isPumping = true;
						break;
					}
				}
				return isPumping;
			}
		}
		#endregion

		#region Designer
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

		#endregion

		private IContainer components;

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PitGraphic));
			this.picPitBg = new System.Windows.Forms.PictureBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.pumpIcons = new System.Windows.Forms.ImageList(this.components);
			this.mixerIcons = new System.Windows.Forms.ImageList(this.components);
			this.fswIcons = new System.Windows.Forms.ImageList(this.components);
			this.picPitImages = new System.Windows.Forms.ImageList(this.components);
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// picPitBg
			// 
			this.picPitBg.BackColor = System.Drawing.Color.Transparent;
			this.picPitBg.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.picPitBg.Dock = System.Windows.Forms.DockStyle.Fill;
			this.picPitBg.Image = ((System.Drawing.Image)(resources.GetObject("picPitBg.Image")));
			this.picPitBg.Location = new System.Drawing.Point(0, 0);
			this.picPitBg.Name = "picPitBg";
			this.picPitBg.Size = new System.Drawing.Size(428, 380);
			this.picPitBg.TabIndex = 0;
			this.picPitBg.TabStop = false;
			this.picPitBg.Paint += new System.Windows.Forms.PaintEventHandler(this.picPitBg_Paint);
			// 
			// panel1
			// 
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel1.Controls.Add(this.picPitBg);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(432, 384);
			this.panel1.TabIndex = 1;
			// 
			// pumpIcons
			// 
			this.pumpIcons.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
			this.pumpIcons.ImageSize = new System.Drawing.Size(50, 138);
			this.pumpIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("pumpIcons.ImageStream")));
			this.pumpIcons.TransparentColor = System.Drawing.Color.Blue;
			// 
			// mixerIcons
			// 
			this.mixerIcons.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
			this.mixerIcons.ImageSize = new System.Drawing.Size(48, 49);
			this.mixerIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("mixerIcons.ImageStream")));
			this.mixerIcons.TransparentColor = System.Drawing.Color.Blue;
			// 
			// fswIcons
			// 
			this.fswIcons.ImageSize = new System.Drawing.Size(32, 32);
			this.fswIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("fswIcons.ImageStream")));
			this.fswIcons.TransparentColor = System.Drawing.Color.White;
			// 
			// picPitImages
			// 
			this.picPitImages.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
			this.picPitImages.ImageSize = new System.Drawing.Size(159, 244);
			this.picPitImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("picPitImages.ImageStream")));
			this.picPitImages.TransparentColor = System.Drawing.Color.Blue;
			// 
			// PitGraphic
			// 
			this.Controls.Add(this.panel1);
			this.Name = "PitGraphic";
			this.Size = new System.Drawing.Size(432, 384);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		private void InvalidatePumpIcon(int pumpIndex) {
			// Must match the position used in PaintPumpsAndMixer, or the repainted area misses the
			// icon.
			int x = X_OFFSET_PUMP+pumpIndex*X_PUMP_INTERVAL;
			int y = Y_OFFSET_PUMP;
			picPitBg.Invalidate(new Rectangle(x, y, mPumps[pumpIndex].Width, mPumps[pumpIndex].Height));
		}

		/// <summary>
		/// Painting is layered back to front: inlet, back halves of the pit, water and limit lines,
		/// then pumps and mixer, then the front halves, float switches and pit rim. Pumps thus
		/// appear inside the pit, behind the front water layer. Moving a call changes what covers
		/// what.
		/// </summary>
		private void picPitBg_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			g.SmoothingMode = SmoothingMode.AntiAlias;

			PaintInlet(g, mInletflow);
			PaintOutlet(g, IsPumping);
			PaintPit(g, false);
			PaintSurfaceLevel(g, false);
			PaintLimitLevels(g, false);
			PaintPumpsAndMixer(g);
			PaintFloatSwitches(g, false);
			PaintLimitLevels(g, true);
			PaintSurfaceLevel(g, true);
			PaintFloatSwitches(g, true);
			PaintPit(g, true);
			PaintFlowLabels(g);
		}

		private void PaintSurfaceLevel(Graphics g, bool paintFrontPart) {
			// Nothing is drawn for a level at or below zero.
			if(mLevels[(int)Level.Surface].IsVisible  && mLevels[(int)Level.Surface].Level>0f) {

				if(paintFrontPart) {
					// Light blue water layer on top
					SolidBrush brush = new SolidBrush(Color.FromArgb(90, Color.Blue));
					// Front part: lower half of the bottom ellipse, the body up to the surface,
					// then the front half of the surface ellipse. The 60 px tall ellipses give the
					// round pit perspective.
					g.FillPie(brush, X_OFFSET_LEVEL, (Y_OFFSET_LEVEL+Y_LEVEL_SPAN)-RADIUS, PitInnerWidth, 2*RADIUS, 0, 180);
					int height = (Y_OFFSET_LEVEL+Y_LEVEL_SPAN)-mLevels[(int)Level.Surface].Y;
					g.FillRectangle(brush, X_OFFSET_LEVEL, mLevels[(int)Level.Surface].Y, PitInnerWidth, height);

					brush = new SolidBrush(Color.FromArgb(90, Color.LightBlue));
					g.FillPie(brush, X_OFFSET_LEVEL, mLevels[(int)Level.Surface].Y-RADIUS, PitInnerWidth, 2*RADIUS, 0, 180);
				}
				else {
					// Light blue water layer on top backpart
					SolidBrush brush = new SolidBrush(Color.FromArgb(90, Color.Blue));
					// Back part: only the far half of the surface ellipse, drawn before the pumps
					// so they stand in front of it.
					g.FillPie(brush, X_OFFSET_LEVEL, mLevels[(int)Level.Surface].Y-RADIUS, PitInnerWidth, 2*RADIUS, 180, 180);

					brush = new SolidBrush(Color.FromArgb(90, Color.LightBlue));
					g.FillPie(brush, X_OFFSET_LEVEL, mLevels[(int)Level.Surface].Y-RADIUS, PitInnerWidth, 2*RADIUS, 180, 180);
				}
			}
		}

		/// <summary>
		/// Draws appropriate limit levels and decriptions.
		/// </summary>
		/// <param name="g">The graphics.</param>
		/// <param name="paintFront">Should limit line and lables be painted on front or back layer.</param>
		private void PaintLimitLevels(Graphics g, bool paintFront) {
			// With no level control, neither limit lines nor their labels are drawn.
			if(mPitLevelControl!=PitLevelControlType.None) {
				// Starts at 1 because the surface line is drawn by PaintSurfaceLevel and gets no
				// label.
				for(int i=1; i<NO_OF_LEVELS; i++) {
					if(mLevels[i].IsVisible) {
						int x = X_OFFSET_LEVEL;
						int y = mLevels[i].Y;
						int w = PitInnerWidth;
						// Draw line
						if(paintFront) {
							// Draw line front
							g.DrawArc(mLevels[i].LineType, x, y-RADIUS, w, 2*RADIUS, 0, 180);
						} 
						else {
							// Draw line back
							g.DrawArc(mLevels[i].LineType, x, y-RADIUS, w, 2*RADIUS, 180, 180);
						}
						// Labels of lines closer than 27 px are pushed apart. For coinciding lines
						// each label moves up by (u-1)*9 for every other level u at that Y.
						// Example: High (1) and Alarm (2) at the same Y give offsets 15 and 6, so
						// the labels sit 9 px apart.
						int offset = 6;
						int u;
						for(u=1; u<NO_OF_LEVELS; u++) {
							if(i!=u && mLevels[u].IsVisible && Math.Abs(mLevels[u].Y-mLevels[i].Y)<27) {
								if(mLevels[u].Y==mLevels[i].Y) {
									offset += (u-1)*9;
								}
								else if(mLevels[u].Y>mLevels[i].Y) {
									offset += 8;
								}
								else {
									offset -= 8;
								}
							}
						}

						// Draw label
						Point point = new Point(X_OFFSET_LABEL, mLevels[i].Y-offset);
						g.DrawString(mLevels[i].Title, new Font(FontFamily.GenericSansSerif, 8), new SolidBrush(Color.WhiteSmoke), point);
						// Draw level number
						point = new Point(28, mLevels[i].Y-offset);
						g.DrawString(mLevels[i].Number, new Font(FontFamily.GenericSansSerif, 8), new SolidBrush(Color.WhiteSmoke), point);
					}
				}
			}
		}

		private void PaintPumpsAndMixer(Graphics g) {
			int x = X_OFFSET_PUMP;
			int y = Y_OFFSET_PUMP;
			for(int i=0; i<MAX_NO_OF_PUMPS; i++) {
				if(mPumpStates[i] != PumpState.NotPresent) {
					g.DrawImage(mPumps[i], new Rectangle(x, y, mPumps[i].Width, mPumps[i].Height));
				}
				x+=X_PUMP_INTERVAL;
			}
			if(mShowMixer) {
				g.DrawImage(mMixer, new Rectangle(X_OFFSET_MIXER, Y_OFFSET_MIXER, mMixer.Width, mMixer.Height));
			}
		}

		private void PaintFlowLabels(Graphics g) {
			// Paint pumps
			int x = X_OFFSET_PUMP;
			int y = Y_OFFSET_PUMP;
			for(int i=0; i<MAX_NO_OF_PUMPS; i++) {
				if(mPumpStates[i] != PumpState.NotPresent) {
					string unit = mUseSiUnits ? "m³/h":"gpm";
					// A pump with a variable frequency drive shows Hz instead of a flow unit.
					if(!mFlowIsEditable[i])
						unit = "Hz";
					// Odd and even pumps alternate between 2 and 22 px below the icon, so units of
					// neighbours 48 px apart do not overlap.
					Point point = new Point(x+mPumps[i].Width-4, y+mPumps[i].Height+(i%2==0 ? 2:22));
					g.DrawString(unit, new Font(FontFamily.GenericSansSerif, 8), new SolidBrush(Color.WhiteSmoke), point);
				}
				x+=X_PUMP_INTERVAL;
			}
			// Paint inlet flow
			{
				string unit="m³/h";
				if(!mUseSiUnits) unit = "gpm";
				g.DrawString(unit, new Font(FontFamily.GenericSansSerif, 8), new SolidBrush(Color.WhiteSmoke), new Point(60, 72));
			}
		}

		private void PaintFloatSwitches(Graphics g, bool paintLabels) {
			Size fswSize = fswIcons.ImageSize;
			int yspan = fswSize.Height;
			// Switches are stacked upward from the pit bottom, evenly over Y_LEVEL_SPAN less one
			// icon. Example with 32 px icons and 3 switches: step (195-32)/2 = 81, so tops at 273,
			// 192 and 111.
			int yy = Y_OFFSET_LEVEL+Y_LEVEL_SPAN-yspan;
			// y1 holds the previous switch's Y so each cord joins consecutive switches. A single
			// dry-run switch hangs from the pit top, and a single high-level switch sits at the
			// top with no cord.
			int y1 = yy;
			if(mNoOfFsw>0) {
				for(int i=0; i<MAX_NO_OF_FSW; i++) {
					if(mFswState[i] != FswState.NotPresent) {
						if(OnlyGotDryRunFsw) {
							y1 = Y_OFFSET_LEVEL;
						}
						else if(OnlyGotHighLevelFsw) {
							yy = Y_OFFSET_LEVEL;
							y1 = yy;
						}
						if(paintLabels) {
							// A switched-on icon gets its label 14 px higher than any other state.
							int offset = (mFswState[i]==FswState.SwitchOn) ? 16 : 30;
							Point point = new Point(X_OFFSET_LABEL-60, yy+offset);
							g.DrawString(mFswConfig[i], new Font(FontFamily.GenericSansSerif, 8), new SolidBrush(Color.White), point);
						}
						else {
							Pen pen = new Pen(new SolidBrush(Color.Black), 1);
							g.DrawLine(pen, X_OFFSET_FSW+26, y1, X_OFFSET_FSW+26, yy);
							g.DrawImage(mFsw[i], new Rectangle(X_OFFSET_FSW, yy, mFsw[i].Size.Width, yspan));
						}
						y1 = yy;
						if(mNoOfFsw>1) {
							yy-=(Y_LEVEL_SPAN-yspan)/(mNoOfFsw-1);
						}
					}
				}
			}
		}

		private void PaintPit(Graphics g, bool paintFront) {
			// Calculate dimensions of components
			int x = X_OFFSET_LEVEL-1;
			// The pit spans Y 72 to 306 (110-38, 195+39), ending 1 px below the level span. X
			// starts 1 px left of the water area and is 2 px wider, so the wall frames it.
			int y = Y_OFFSET_LEVEL-38;
			int w = PitInnerWidth+2;
			int h = Y_LEVEL_SPAN + 39;

			int border = 4;
			int topBorderHeight = 8;

			Rectangle borderFullRectangle = new Rectangle(x-border, y, w+2*border, h);
			Brush borderBrush = new LinearGradientBrush(borderFullRectangle, Color.DimGray, Color.DarkGray, 0f);
			Pen borderPen = new Pen(new SolidBrush(Color.Black), 1.5f);
			Pen blackPen = new Pen(Color.Black, 1);

			if(paintFront) {
				//////////////////////// Outer edge of pit top /////////////////////////
				g.FillPie(borderBrush, x-border, y-RADIUS, w+2*border, (2*RADIUS), 180, 360);
				g.FillPie(borderBrush, x-border, y-RADIUS+topBorderHeight, w+2*border, (2*RADIUS), 0, 360);
				g.FillRectangle(borderBrush, x-border, y, w+2*border, topBorderHeight);
				g.DrawArc(borderPen, x-border, y-RADIUS+topBorderHeight, w+2*border, (2*RADIUS), 0, 180);
				g.DrawArc(borderPen, x-border, y-RADIUS, w+2*border, (2*RADIUS), 180, 360);
				g.DrawLine(borderPen, x-border, y, x-border, y+topBorderHeight+1);
				g.DrawLine(borderPen, x+w+border, y, x+w+border, y+topBorderHeight+1);
			}
			else {
				////////////////////// Outer edge of pit bottom /////////////////////////
				g.FillPie(borderBrush, x-border, (y+h)-RADIUS, w+2*border, (2*RADIUS)+2*border, 0, 360);
				g.FillPie(borderBrush, x-border, (y+h)-RADIUS+topBorderHeight, w+2*border, (2*RADIUS)+2*border, 0, 360);
				g.FillRectangle(borderBrush, borderFullRectangle);
				g.DrawLine(borderPen, x-border, y+h, x-border, y+h+topBorderHeight+1);
				g.DrawLine(borderPen, x+w+border, y+h, x+w+border, y+h+topBorderHeight+1);
				g.DrawArc(borderPen, x-border, (y+h)-RADIUS+topBorderHeight, w+2*border, (2*RADIUS)+2*border, 0, 180);
				g.DrawArc(borderPen, x-border, (y+h)-RADIUS, w+2*border, (2*RADIUS)+2*border, 0, 180);

				///////////////////////////// Pit body //////////////////////////////
				borderBrush = new LinearGradientBrush(new Rectangle(x, y, w, h), Color.White, Color.White, 0f);
				ColorBlend blend = new ColorBlend();
				blend.Colors = new Color[] { Color.DimGray, Color.Silver, Color.Gray };
				blend.Positions = new float[] { 0.0f, 0.5f, 1.0f };
				(borderBrush as LinearGradientBrush).InterpolationColors = blend;
				g.FillRectangle(borderBrush, x, y, w, h);
				// Light effect from above
				borderBrush = new LinearGradientBrush(new Rectangle(x, y, w, h), Color.FromArgb(90, Color.Gray), Color.FromArgb(90, Color.White), 90);
				g.FillRectangle(borderBrush, x, y, w, h);
				// The round bottom
				int radius = RADIUS;
				Rectangle rect = new Rectangle(x, y+h-radius, w, 2*radius);
				borderBrush = new LinearGradientBrush(rect, Color.Silver, Color.Gray, 90);
				g.FillPie(borderBrush, rect, 0, 360);
				// Vertical lines
				g.DrawLine(borderPen, x, y, x, y+h);
				g.DrawLine(borderPen, x+w, y, x+w, y+h);
				g.DrawLine(borderPen, x-border, y, x-border, y+h);
				g.DrawLine(borderPen, x+w+border, y, x+w+border, y+h);
				g.DrawArc(blackPen, x, (y+h)-radius, w, 2*radius, 0, 360);
			}
		}

		private void PaintInlet(Graphics g, bool animate) {
			if(animate) {
				Rectangle rect = new Rectangle(0, 40, PitInnerWidth, 120);
				LinearGradientBrush brush = new LinearGradientBrush(rect, Color.Blue, Color.WhiteSmoke, 90, true);
				// Starts at x = -4 so the pipe runs in from beyond the left edge and ends 6 px
				// short of the pit.
				g.DrawLine(new Pen(brush, 10), -4, Y_OFFSET_LEVEL, X_OFFSET_LEVEL-6, Y_OFFSET_LEVEL);
			}
		}

		private void PaintOutlet(Graphics g, bool animate) {
		}

	}
}
