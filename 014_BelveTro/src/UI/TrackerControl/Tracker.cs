/*
 * Owner-drawn horizontal slider. Four skin bitmaps are taken from hidden designer PictureBoxes and
 * copied at pixel size. The track is painted as left cap, tiled centre and right cap, and the
 * thumb is centred at a position computed from Value. Dragging maps the mouse X back to a value,
 * snaps it to Step, clamps it to the range and raises OnValueChanged. If a bitmap is missing or
 * the minimum equals the maximum, the control is filled with magenta instead.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace BelveTro.UI.TrackerControl
{
	[DefaultEvent("OnValueChanged")]
	public class Tracker : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components;

		private Bitmap _left;
		private Bitmap _center;
		private Bitmap _right;
		private Bitmap _track;
		private int _min;
		private int _max;
		private int _step;

		private System.Windows.Forms.PictureBox picLeft;
		private System.Windows.Forms.PictureBox picCenter;
		private System.Windows.Forms.PictureBox picRight;
		private System.Windows.Forms.PictureBox picTracker;

		public delegate void ValueChanged(int value);
		public event ValueChanged OnValueChanged;
		private int _value;
		private int _leftMargin;
		private int _rightMargin;

		protected override void OnPaint(PaintEventArgs e)
		{
			if (ParametersValid())
			{
				PaintBackground(e.Graphics);
				PaintTracker(e.Graphics);
			}
			else
				e.Graphics.FillRectangle(Brushes.Magenta, 0, 0, this.Width, this.Height);
		}

		protected override void OnResize(EventArgs e)
		{
			Refresh();
			base.OnResize (e);
		}

		/// <summary>
		/// WinForms captures the mouse while a button pressed over the control is held, so only
		/// drags change the value.
		/// </summary>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			if (Capture) {
				_value = CalculateValue(ToControl(e.X));
				FixValue();
				NotifyValueChanged();
				Refresh();
			}
		}

		/// <summary>
		/// Clamps _value to the range from _min to _max.
		/// </summary>
		private void FixValue()
		{
			if (_value < _min) _value = _min;
			else if (_value > _max) _value = _max;
		}

		/// <summary>
		/// Called on every Value set and every drag move, even when the value did not change. The
		/// range setters check for a change first.
		/// </summary>
		private void NotifyValueChanged()
		{
			if (OnValueChanged != null)
				OnValueChanged(_value);
	   	}
		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Tracker));
			this.picLeft = new System.Windows.Forms.PictureBox();
			this.picCenter = new System.Windows.Forms.PictureBox();
			this.picRight = new System.Windows.Forms.PictureBox();
			this.picTracker = new System.Windows.Forms.PictureBox();
			this.SuspendLayout();
			// 
			// picLeft
			// 
			this.picLeft.Image = ((System.Drawing.Image)(resources.GetObject("picLeft.Image")));
			this.picLeft.Location = new System.Drawing.Point(0, 0);
			this.picLeft.Name = "picLeft";
			this.picLeft.Size = new System.Drawing.Size(17, 20);
			this.picLeft.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.picLeft.TabIndex = 0;
			this.picLeft.TabStop = false;
			this.picLeft.Visible = false;
			// 
			// picCenter
			// 
			this.picCenter.Image = ((System.Drawing.Image)(resources.GetObject("picCenter.Image")));
			this.picCenter.Location = new System.Drawing.Point(20, 0);
			this.picCenter.Name = "picCenter";
			this.picCenter.Size = new System.Drawing.Size(14, 20);
			this.picCenter.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.picCenter.TabIndex = 1;
			this.picCenter.TabStop = false;
			this.picCenter.Visible = false;
			// 
			// picRight
			// 
			this.picRight.Image = ((System.Drawing.Image)(resources.GetObject("picRight.Image")));
			this.picRight.Location = new System.Drawing.Point(44, 0);
			this.picRight.Name = "picRight";
			this.picRight.Size = new System.Drawing.Size(17, 20);
			this.picRight.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.picRight.TabIndex = 2;
			this.picRight.TabStop = false;
			this.picRight.Visible = false;
			// 
			// picTracker
			// 
			this.picTracker.Image = ((System.Drawing.Image)(resources.GetObject("picTracker.Image")));
			this.picTracker.Location = new System.Drawing.Point(36, 0);
			this.picTracker.Name = "picTracker";
			this.picTracker.Size = new System.Drawing.Size(6, 20);
			this.picTracker.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.picTracker.TabIndex = 3;
			this.picTracker.TabStop = false;
			this.picTracker.Visible = false;
			// 
			// Tracker
			// 
			this.Controls.Add(this.picTracker);
			this.Controls.Add(this.picRight);
			this.Controls.Add(this.picCenter);
			this.Controls.Add(this.picLeft);
			this.Name = "Tracker";
			this.Size = new System.Drawing.Size(448, 20);
			this.ResumeLayout(false);
		}
		#endregion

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

		/// <summary>
		/// Double buffering with all painting done in OnPaint prevents flicker. The defaults are
		/// range 0–100, step 5 and value 20.
		/// </summary>
		public Tracker()
		{
			InitializeComponent();
			SetStyle(ControlStyles.UserPaint |
				ControlStyles.AllPaintingInWmPaint |
				ControlStyles.DoubleBuffer, true);
			_left = OriginalSizeBitmap((Bitmap) picLeft.Image);
			_right = OriginalSizeBitmap((Bitmap) picRight.Image);
			_center = OriginalSizeBitmap((Bitmap) picCenter.Image);
			_track = OriginalSizeBitmap((Bitmap) picTracker.Image);
			_min = 0;
			_max = 100;
			_step = 5;
			_value = 20;
			Refresh();
		}

		[Bindable(true)]
		public int Value
		{
			get
			{
				return _value;
			}
			set
			{
				_value = value;
				FixValue();
				NotifyValueChanged();
				Refresh();
			}
		}

		
		/// <summary>
		/// Each bitmap setter also sets the control's Height, so the bitmap assigned last decides
		/// it.
		/// </summary>
		public Bitmap LeftBitmap
		{
			get
			{
				return _left;
			}
			set
			{
				_left = OriginalSizeBitmap(value);
				this.Height = _left.Height;
				this.Refresh();
			}
		}

		public Bitmap RightBitmap
		{
			get
			{
				return _right;
			}
			set
			{
				_right = OriginalSizeBitmap(value);
				this.Height = _right.Height;
				this.Refresh();
			}
		}
		public Bitmap CenterBitmap
		{
			get
			{
				return _center;
			}
			set
			{
				_center = OriginalSizeBitmap(value);
				this.Height = _center.Height;
				this.Refresh();
			}
		}

		public Bitmap TrackerBitmap
		{
			get
			{
				return _track;
			}
			set
			{
				_track = OriginalSizeBitmap(value);
				this.Height = _track.Height;
				this.Refresh();
			}
		}
		
		/// <summary>
		/// Re-clamps the current value and raises OnValueChanged only if clamping moved it.
		/// </summary>
		public int MinimumValue
		{
			get
			{
				return _min;
			}
			set
			{
				_min = value;
				int previous = _value;
				FixValue();
				if (_value != previous) NotifyValueChanged();
				this.Refresh();
			}
		}

		public int MaximumValue
		{
			get
			{
				return _max;
			}
			set
			{
				_max = value;
				int previous = _value;
				FixValue();
				if (_value != previous) NotifyValueChanged();
				this.Refresh();
			}
		}

		public int Step
		{
			get
			{
				return _step;
			}
			set
			{
				_step = value;
				this.Refresh();
			}
		}

		public int LeftMargin
		{
			get
			{
				return _leftMargin;
			}
			set
			{
				_leftMargin = value;
				this.Refresh();
			}
		}


		public int RightMargin
		{
			get
			{
				return _rightMargin;
			}
			set
			{
				_rightMargin = value;
				this.Refresh();
			}
		}

		/// <summary>
		/// Caps are drawn at both ends and the centre is tiled between them. Example: Width 448,
		/// caps 17 and centre 14 leave 414 pixels, which take 29 full tiles plus an 8-pixel cropped
		/// tile.
		/// </summary>
		private void PaintBackground(Graphics G)
		{
			G.DrawImage(_left, 0, 0);
			G.DrawImage(_right, Width - _right.Width, 0);
			for (int dx = _left.Width; dx < Width - _right.Width; dx += _center.Width)
			{
				int cut_x = Math.Min(_center.Width, Width - _right.Width - dx);
				G.DrawImage(_center, dx, 0, new Rectangle(0, 0, cut_x, _center.Height), GraphicsUnit.Pixel);
			}
		}

		private void PaintTracker(Graphics G)
		{
			int pos = CalculateTrackerPosition();
			// Subtracting half the thumb width centres the thumb bitmap on the computed position.
			G.DrawImage(_track, pos - _track.Width / 2, 0);
		}

		private Bitmap OriginalSizeBitmap(Bitmap SizedBitmap)
		{
			if (SizedBitmap == null)
				return null;
			Bitmap Fixed = new Bitmap(SizedBitmap.Width, SizedBitmap.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
			Graphics G = Graphics.FromImage(Fixed);
			SizedBitmap.SetResolution(G.DpiX, G.DpiY);
			G.DrawImage(SizedBitmap, 0, 0);
			return Fixed;
		}

		/// <summary>
		/// min equal to max is rejected because both position and value calculations divide by
		/// (_max - _min) or scale by it.
		/// </summary>
		private bool ParametersValid()
		{
			if (_left == null || _right == null || _center == null || _track == null)
				return false;
			if (_min == _max)
				return false;
			return true;
		}

		private int CalculateTrackerPosition()
		{
			// Maps the value linearly onto the width between the margins. The long cast keeps the
			// multiplication from overflowing. Example: Width 448, no margins, range 0–100, value
			// 20 gives 20*448/100 = 89.
			return (int) (_leftMargin + ((long) (_value - _min)) * (Width - _leftMargin - _rightMargin) / (_max - _min));
		}

		private int CalculateValue(int X)
		{
			// Converts X to an offset from min, adds step/2 (the min terms cancel), truncates to a
			// multiple of step and adds min back, so values snap to min + k*step. Example: X 100,
			// Width 448, no margins, range 0–100, step 5 gives 10000/448 = 22, plus 2 is 24, which
			// snaps to 20. A Step of zero would divide by zero.
			return (int) ( ( (long) (X - _leftMargin) * (_max - _min) ) / (Width - _leftMargin - _rightMargin) + _min - (_min - _step / 2) ) / _step * _step + _min;
		}
		/// <summary>
		/// Mouse X from OnMouseMove is already in control coordinates, so it is returned unchanged.
		/// </summary>
		private int ToControl(int X)
		{
			return X;
		}
	}

}
