// Stand-ins for the device sensor classes behind GSensorFactory and LightSensorFactory (HTC and
// Samsung drivers). There are no sensors here: the Samsung classes never find one; the HTC ones
// find one while a reading file lies beside the programs, and read it at each call:
// gsensor.txt holds "x y z" in m/s^2 (face down: z about +9.8), lightsensor.txt a lumen value.
using System;
using System.Globalization;
using System.IO;

namespace Sensors
{
	class HTCGSensor : IGSensor
	{
		string file = Path.Combine(GAlarm.Functions.StartupPath, "gsensor.txt");

		public static IGSensor Create()
		{
			HTCGSensor sensor = new HTCGSensor();
			if (!File.Exists(sensor.file))
				throw new InvalidOperationException("no G-sensor");
			return sensor;
		}

		public GVector GetGVector()
		{
			string[] xyz = File.ReadAllText(file).Split(new char[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
			GVector v = new GVector();
			v.X = double.Parse(xyz[0], CultureInfo.InvariantCulture);
			v.Y = double.Parse(xyz[1], CultureInfo.InvariantCulture);
			v.Z = double.Parse(xyz[2], CultureInfo.InvariantCulture);
			return v;
		}

		public ScreenOrientation Orientation
		{
			get { return GetGVector().Z > 2.5 ? ScreenOrientation.FaceDown : ScreenOrientation.Portrait; }
		}

		public event OrientationChangedHandler OrientationChanged { add { } remove { } }

		public void Dispose() { }
	}

	class SamsungGSensor
	{
		public static IGSensor Create()
		{
			throw new InvalidOperationException("no Samsung G-sensor");
		}
	}

	class HTCLightSensor : ILightSensor
	{
		string file = Path.Combine(GAlarm.Functions.StartupPath, "lightsensor.txt");

		public static ILightSensor Create()
		{
			HTCLightSensor sensor = new HTCLightSensor();
			if (!File.Exists(sensor.file))
				throw new InvalidOperationException("no light sensor");
			return sensor;
		}

		public double GetLumens()
		{
			return double.Parse(File.ReadAllText(file).Trim(), CultureInfo.InvariantCulture);
		}

		public Brightness Brightness
		{
			get
			{
				double lumens = GetLumens();
				return lumens < 10 ? Brightness.Dark : lumens < 100 ? Brightness.Dim : lumens < 1000 ? Brightness.Normal : Brightness.Bright;
			}
		}

		public event BrightnessChangedHandler BrightnessChanged { add { } remove { } }

		public void Dispose() { }
	}

	class SamsungLightSensor
	{
		public static ILightSensor Create()
		{
			throw new InvalidOperationException("no Samsung light sensor");
		}
	}
}
