using System;

namespace Sensors
{
	// The part that the G-sensor drivers share: the reading in m/s^2, the raw one, a calibrated
	// scale factor (0: the driver's own) and disposal.
	public abstract class GSensorBase : IDisposable
	{
		public double CalScaleFactor;

		public abstract GVector GetGVector();

		public abstract GVector GetRawGVector();

		protected virtual void Dispose(bool disposing)
		{
		}

		public void Dispose()
		{
			Dispose(true);
		}
	}
}
