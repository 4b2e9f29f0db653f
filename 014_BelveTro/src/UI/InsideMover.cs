/*
 * Component that lets a control be dragged by the mouse from anywhere on its surface, and makes a
 * form switch between normal and maximized on double-click. Setting ControlToMove subscribes to
 * that control's events. MouseDown records the pointer and starts a move, MouseMove shifts
 * Location by the pointer offset, and MouseUp ends the move.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace BelveTro.UI
{
	public class InsideMover : System.ComponentModel.Component
	{
		private System.ComponentModel.Container components = null;

		public InsideMover(System.ComponentModel.IContainer container)
		{
			container.Add(this);
			InitializeComponent();
		}

		public InsideMover()
		{
			InitializeComponent();
		}

		private Control _parent;

		private int _lastMouseX;
		private int _lastMouseY;

		public Control ControlToMove
		{
			get
			{
				return _parent;
			}
			set
			{
				_parent = value;
				// Handlers are added to every control assigned here; a control assigned earlier
				// keeps its handlers.
				if (value != null)
				{
					_parent.MouseDown += new MouseEventHandler(_parent_MouseDown);
					_parent.MouseMove += new MouseEventHandler(_parent_MouseMove);
					_parent.MouseUp += new MouseEventHandler(_parent_MouseUp);
					_parent.DoubleClick += new EventHandler(_parent_DoubleClick);
				}
			}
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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		#endregion
		private void _parent_MouseDown(object sender, MouseEventArgs e)
		{
			_lastMouseX = e.X;
			_lastMouseY = e.Y;
			_moving = true;
		}

		private void _parent_MouseMove(object sender, MouseEventArgs e)
		{
			if (_moving)
			{
				// e.X and e.Y are relative to the moving control, and the control moves with the
				// pointer, so the grab point stays under the cursor. Example: press at (10,10),
				// move to (15,12), and Location shifts by (5,2). The pointer is then back at
				// (10,10) in the control, so the recorded point never needs updating.
				Point loc = _parent.Location;
				loc.X += e.X - _lastMouseX;
				loc.Y += e.Y - _lastMouseY;
				_parent.Location = loc;
			}
		}

		private bool _moving;

		private void _parent_MouseUp(object sender, MouseEventArgs e)
		{
			_moving = false;
		}

		private void _parent_DoubleClick(object sender, EventArgs e)
		{
			// Only a Form reacts to double-click; for other controls it does nothing.
			if(_parent is Form)
			{
				Form form = (Form) _parent;
				if(form.WindowState == FormWindowState.Normal)
					form.WindowState = FormWindowState.Maximized;
				else
					form.WindowState = FormWindowState.Normal;

			}
		}
	}
}
