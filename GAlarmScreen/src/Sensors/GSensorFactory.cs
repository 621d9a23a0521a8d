/*
 * Tries a Samsung sensor, then an HTC one; returns the first that doesn't throw, else null.
 */
using System;

namespace Sensors {

	public static class GSensorFactory {
		public static IGSensor CreateGSensor() {
			try {
				return SamsungGSensor.Create();
			} catch (Exception) {
			}

			try {
				return HTCGSensor.Create();
			} catch (Exception) {
			}

			return null;
		}
	}
}
