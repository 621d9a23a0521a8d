using System;

namespace Sensors
{
	// An acceleration in m/s^2 as a G-sensor reports it.
	public class GVector
	{
		public double X;
		public double Y;
		public double Z;

		public GVector Scale(double factor)
		{
			GVector v = new GVector();
			v.X = X * factor;
			v.Y = Y * factor;
			v.Z = Z * factor;
			return v;
		}

		public double Length
		{
			get { return Math.Sqrt(X * X + Y * Y + Z * Z); }
		}
	}
}
