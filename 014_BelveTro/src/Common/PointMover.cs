/*
 * Moves a point toward a target by driving one AcceleratedMover per axis. Each Move call steps
 * both axes and reports whether either one still moved.
 */
using System.Drawing;

namespace BelveTro.Common
{
    public class PointMover
    {
        AcceleratedMover _x = new AcceleratedMover();
        AcceleratedMover _y = new AcceleratedMover();
        public PointMover(int x, int y)
        {
            _x.InitialPosition = x;
            _y.InitialPosition = y;
        }
        public PointMover(Point point)
        {
            _x.InitialPosition = point.X;
            _y.InitialPosition = point.Y;
        }
        public bool Move()
        {
            // Both axes are stepped before the results are combined. Writing _x.Move() ||
            // _y.Move() would skip the y step whenever x moved.
            bool movedX = _x.Move();
            bool movedY = _y.Move();
            
            return movedX || movedY;
        }
        public Point CurrentPosition
        {
            get { return new Point(_x.CurrentPosition, _y.CurrentPosition); }
        }
        public Point TargetPosition
        {
            get { return new Point(_x.TargetPosition, _y.TargetPosition); }
            set { 
                _x.TargetPosition = value.X;
                _y.TargetPosition = value.Y;
            }
        }
        public Point InitialPosition
        {
            // Resets the start point on both axes at once. There is no getter for it.
            set {
                _x.InitialPosition = value.X;
                _y.InitialPosition = value.Y;
            }
        }
    }
}
