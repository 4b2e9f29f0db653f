/*
 * Moves an integer position toward a target by one step per call, speeding up by one unit each
 * step and slowing down by one unit each step once it is close enough to stop on the target.
 * Callers set TargetPosition, or reset both positions with InitialPosition, and then call Move
 * repeatedly, reading CurrentPosition after each call until Move returns false. Position, target
 * and speed are state shared between the properties and Move, so setting CurrentPosition or
 * TargetPosition directly keeps the current speed.
 */
using System;
using System.ComponentModel;

namespace BelveTro.Common
{
	/// <summary>
	/// Summary description for AcceleratedMover.
	/// </summary>
	public class AcceleratedMover : System.ComponentModel.Component
	{
		private System.ComponentModel.Container components;

		int _targetPosition;
		int _currentPosition;
		/// <summary>
		/// Signed speed in position units per Move call; positive values move upward and negative
		/// values move downward.
		/// </summary>
		int _movingSpeed;

		public AcceleratedMover(System.ComponentModel.IContainer container)
		{
			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			container.Add(this);
			InitializeComponent();
		}
		
		public AcceleratedMover()
		{
			///
			/// This call is required by the Windows.Forms Component Designer.
			///
			InitializeComponent();

		}

		public AcceleratedMover(int value)
		{
			InitializeComponent();
			InitialPosition = value;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}


		#region Component Designer generated code
		#endregion

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}

		public int TargetPosition
		{
			get
			{
				return _targetPosition;
			}
			set
			{
				_targetPosition = value;
			}
		}
		public int CurrentPosition
		{
			get
			{
				return _currentPosition;
			}
			set
			{
				_currentPosition = value;
			}
		}
		/// <summary>
		/// Write-only: puts the mover at rest by setting the current and target positions to the
		/// same value and clearing the speed, so Move returns false until the target changes.
		/// </summary>
		public int InitialPosition
		{
			set
			{
				_currentPosition = value;
				_targetPosition = value;
				_movingSpeed = 0;
			}
		}

		public bool Move()
		{
			bool done = false;
			// Braking from this speed down to zero, one unit per step, covers the triangular
			// number speed*(speed+1)/2, and the +1 adds a margin; for speed 3 this gives 3*4/2+1 =
			// 7.
			int minWayToStartSlowingDown = Math.Abs(_movingSpeed) * (Math.Abs(_movingSpeed) + 1) / 2 + 1;

			// Taking the minimum with this value can only lower the threshold. For a remaining
			// distance of 4 it is 4*5/8 = 2 with integer division, so the mover keeps accelerating
			// while more than 2 units remain.
			int dolaziTokrajuSusjednog = (Math.Abs(_targetPosition - _currentPosition) * (Math.Abs(_targetPosition - _currentPosition) + 1))/8;
			minWayToStartSlowingDown = Math.Min(minWayToStartSlowingDown,dolaziTokrajuSusjednog);

			if (_currentPosition < _targetPosition)
			{
				// Accelerates toward the target while moving away from it (negative speed) or
				// while still farther than the threshold; otherwise it brakes by one unit.
				if (_movingSpeed < 0 || _targetPosition - _currentPosition > minWayToStartSlowingDown)
				{
					_movingSpeed++;
				}
				else
				{
					_movingSpeed--;
				}

				_currentPosition += _movingSpeed;

				// On overshoot the position is clamped to the target and the mover stops, so the
				// position never passes the target in this direction.
				if (_currentPosition > _targetPosition)
				{
					_currentPosition = _targetPosition;
					_movingSpeed = 0;
				}

				done = true;
			}
			else if (_currentPosition > _targetPosition)
			{
				// Mirrors the upward case with the signs swapped.
				if (_movingSpeed > 0 || _currentPosition - _targetPosition > minWayToStartSlowingDown)
				{
					_movingSpeed--;
				}
				else
				{
					_movingSpeed++;
				}

				_currentPosition += _movingSpeed;

				if (_currentPosition < _targetPosition)
				{
					_currentPosition = _targetPosition;
					_movingSpeed = 0;
				}

				done = true;
			}
			// Covers both reaching the target this step and already being there on entry; zeroing
			// the speed makes the next target change start from rest.
			if (_currentPosition == _targetPosition)
			{
				_movingSpeed = 0;
			}
			// True when a step was taken; false only when the current position already equalled
			// the target on entry.
			return done;
		}
	}
}
