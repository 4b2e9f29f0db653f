/*
 * Provides a borderless, non-top-level form that plays the same 12-frame, 45-pixel sprite
 * animation every 200 ms, and a wrapper that shows that form inside a given parent control.
 * AsyncProgressControl.Start runs ThreadStart on a new thread, which hands the work to the
 * parent's thread when the parent requires it. There the form is rebuilt if it was disposed, sized
 * from FormSize and shown. Stop closes the form on the form's own thread. The form keeps one
 * sprite bitmap for its whole life and frees it, together with its timer, when disposed.
 */
using System.Drawing;
using System.Timers;
using System.Windows.Forms;
using System.ComponentModel;

namespace BelveTro.Common.AsyncGrid
{
	public class AsyncProgressForm : Form
	{
        System.Timers.Timer _timer = new System.Timers.Timer();
        Bitmap _loader = BelveTro.Common.Properties.Resources.loader;
        private System.Windows.Forms.Label lbMotion;
        int xPosition = 0;

		public AsyncProgressForm()
		{
			InitializeComponent();
            // The form must not be top-level, because AsyncProgressControl assigns it a parent
            // control, and WinForms rejects a top-level form as a child.
            this.TopLevel = false;
            this.SetTopLevel(false);

            _timer.Interval = 200;
            // With the form as synchronizing object, Elapsed is marshalled onto the form's thread,
            // so the handler can change the label directly.
            _timer.SynchronizingObject = this;
            _timer.Start();
            _timer.Elapsed += new ElapsedEventHandler(_timer_Elapsed);
        }

        void _timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Skips ticks that are still delivered after the form has been disposed.
            if (IsDisposed)
                return;

            xPosition = xPosition + 45;
            if (xPosition >= 540)
                xPosition = 0;

            if (lbMotion.Image != null)
            {
                lbMotion.Image.Dispose();
                lbMotion.Image = null;
            }
          
            // Clone makes a separate 45x45 bitmap, so the shared _loader stays intact; at 200 ms
            // per tick a full 12-frame cycle takes 2.4 s.
            lbMotion.Image = _loader.Clone(new Rectangle(xPosition, 0, 45, 45), _loader.PixelFormat);
        }
    

        private void InitializeComponent()
        {
            this.lbMotion = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lbMotion
            // 
            this.lbMotion.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbMotion.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lbMotion.Location = new System.Drawing.Point(0, 0);
            this.lbMotion.Margin = new System.Windows.Forms.Padding(0);
            this.lbMotion.Name = "lbMotion";
            this.lbMotion.Size = new System.Drawing.Size(241, 199);
            this.lbMotion.TabIndex = 0;

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImage = BelveTro.Common.Properties.Resources.loader_back;
            this.ClientSize = new System.Drawing.Size(241, 199);
            this.ControlBox = false;
            this.Controls.Add(this.lbMotion);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "AsyncProgressForm";
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.TransparencyKey = System.Drawing.Color.White;
            this.ResumeLayout(false);
        }

		#region Cleanup

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				_timer.Stop();
				_timer.Dispose();
				_loader.Dispose();
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
        private System.ComponentModel.IContainer components;
		#endregion
    }

    /// <summary>
    /// Shows one AsyncProgressForm inside Parent. The form is created together with this object,
    /// and created again when a Start follows a Stop that disposed it.
    /// </summary>
    public class AsyncProgressControl
    {
        System.Threading.Thread _thread;
        AsyncProgressForm _frm=new AsyncProgressForm();
        System.Drawing.Size _formSize;
        System.Drawing.Point _formLocation;
        object _parent;

        public void Start()
        {
            _thread = new System.Threading.Thread(ThreadStart);
            _thread.Start();
        }

        private void ThreadStart()
        {
            System.Windows.Forms.Control parent = _parent as System.Windows.Forms.Control;
            // When called off the parent's thread, the whole method runs again there through
            // Invoke, and the worker thread returns only after that call finishes.
            if (parent != null && parent.InvokeRequired)
            {
                parent.Invoke(new MethodInvoker(ThreadStart));
                return;
            }
            if (_frm.IsDisposed)
                _frm = new AsyncProgressForm();
            _frm.Size = _formSize;
            _frm.BackColor = System.Drawing.Color.Red;
            _frm.Parent = _parent as System.Windows.Forms.Control;
            _frm.Show();
        }

        public void Stop()
        {
            if (_frm!=null)
            {
                if (_frm.InvokeRequired)
                {
                    MethodInvoker m = _frm.Close;
                    _frm.Invoke(m);
                }
                else
                {
                    // A form that was never shown has no handle, so Close is skipped for it.
                    if (_frm.IsHandleCreated)
                    {
                        _frm.Close();
                    }
                }
            }
        }

        public System.Drawing.Size FormSize
        {
            get
            {
                return _formSize;
            }
            set
            {
                _formSize = value;
            }
        } 

        public System.Drawing.Point FormLocation
        {
            get
            {
                return _formLocation;
            }
            set
            {
                _formLocation = value;
            }
        }

        public System.Windows.Forms.Control Parent
        {
            get
            {
                return _parent as System.Windows.Forms.Control;
            }
            set
            {
                _parent = value;
            }

        }
    }
}
