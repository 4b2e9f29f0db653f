/*
 * Holds a breakpoint envelope of millisecond times and integer values and evaluates it by linear
 * interpolation. The constructor and InsertPoint keep their own copy of the points and cache the
 * first and last times and a validity flag, which is true when times never decrease. GetValue
 * reads these cached fields and returns 0 for an invalid or empty envelope.
 */
using System;
using System.Collections.Generic;

namespace AudioEngineNet
{
	public struct EnvelopePoint
	{
		public long Time { get; set; }  // in milliseconds
		public int Value { get; set; }  // min 0, max 65535

		public EnvelopePoint(long time, int value)
		{
			Time = time;
			Value = value;
		}
	}

	public class Envelope
	{
		private List<EnvelopePoint> _points;
		private bool _valid;
		private long _firstTime;
		private long _lastTime;

		public Envelope(List<EnvelopePoint> points)
		{
			_points = new List<EnvelopePoint>(points);
			if (_points.Count > 0)
			{
				_firstTime = _points[0].Time;
				_lastTime = _points[_points.Count - 1].Time;
			}
			_valid = IsValid();
		}

		public void InsertPoint(long time, int value)
		{
			// Inserts before the first point with a strictly later time, so a point with an equal
			// time goes after the existing ones and sorted order is kept.
			List<EnvelopePoint> newPoints = new List<EnvelopePoint>(_points);
			bool inserted = false;
			for (int i = 0; i < newPoints.Count; i++)
			{
				if (time < newPoints[i].Time)
				{
					newPoints.Insert(i, new EnvelopePoint(time, value));
					inserted = true;
					break;
				}
			}
			// if not found - then it must be at the end - insert it here
			if (!inserted)
			{
				newPoints.Add(new EnvelopePoint(time, value));
			}
			_points = newPoints;
			_firstTime = _points[0].Time;
			_lastTime = _points[_points.Count - 1].Time;
			_valid = IsValid();
		}

		private bool IsValid()
		{
			if (_points.Count <= 1)
				return true;

			var timeValue = _points[0].Time;
			bool first = true;
			foreach (var e in _points)
			{
				if (first)
				{
					first = false;
					continue;
				}
				if (e.Time < timeValue)
					return false;
				timeValue = e.Time;
			}
			return true;
		}

		public int GetValue(int time)
		{
			if (!_valid || _points.Count == 0)
				return 0;

			if (_points.Count == 1)
				return _points[0].Value;

			// Times before the first point or after the last one take that end point's value.
			if (time <= _firstTime)
				return _points[0].Value;

			if (time >= _lastTime)
				return _points[_points.Count - 1].Value;

			for (int i = 0; i < _points.Count - 1; i++)
			{
				if (time >= _points[i].Time && time <= _points[i + 1].Time)
				{
					long deltaT = _points[i + 1].Time - _points[i].Time;
					// Two points at the same time form a step, and the earlier point's value is
					// used.
					if (deltaT == 0)
						return _points[i].Value; // Avoid division by zero
					// Example: points (0, 0) and (1000, 65535) at time 250 give 250 * 65535 / 1000
					// = 16383, with integer division dropping the remainder.
					long deltaV = _points[i + 1].Value - _points[i].Value;
					long deltaX = time - _points[i].Time;

					// y = y1 + (x - x1) * (y2 - y1) / (x2 - x1)
					return _points[i].Value + (int)(deltaX * deltaV / deltaT);
				}
			}
			return 65536; // 2^16
		}
	}
}
