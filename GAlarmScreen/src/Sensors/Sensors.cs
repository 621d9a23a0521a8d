/*
 * Declares light and tilt sensor contracts and the native calls used to reach sensor hardware. A
 * sensor device is opened with CreateFile, read through DeviceIoControl into int buffers, and
 * released with CloseHandle. The structs describe raw readings, and the enums give brightness
 * levels, screen orientation and open modes. Each interface is disposable and passes itself to the
 * handler when its event is raised.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Sensors
{
	public enum Brightness
	{
		Dark,
		Dim,
		Normal,
		Bright,
	}

	public delegate void BrightnessChangedHandler(ILightSensor sender);

	/// <summary>
	/// The numeric values match the Win32 CreateFile creation-disposition constants, so they can be
	/// passed straight through.
	/// </summary>
	enum ECreationDisposition : uint
	{
		New = 1,
		CreateAlways = 2,
		OpenExisting = 3,
		OpenAlways = 4,
		TruncateExisting = 5,
	}

	enum HTCAPIMode : uint
	{
		Gesture = 4,
	}

	/// <summary>
	/// Field order and sizes mirror the raw reading that the device returns, so fields must not be
	/// reordered or resized.
	/// </summary>
	struct HTCGSensorData
	{
		public short TiltX;
		public short TiltY;
		public short TiltZ;
		public short Unknown1;
		public int AngleY;
		public int AngleX;
		public int Unknown2;
	}

	public struct HTCLightSensorData
	{
		public int Reserved0;
		public byte Luminance;
	}

	enum HTCSensor : uint
	{
		Something = 0,
		GSensor = 1,
		Light = 2,
		Another = 3,
	}

	public interface IGSensor : IDisposable
	{
		GVector GetGVector();
		ScreenOrientation Orientation { get; }
		event OrientationChangedHandler OrientationChanged;
	}

	public interface ILightSensor : IDisposable
	{
		double GetLumens();
		Brightness Brightness { get; }
		event BrightnessChangedHandler BrightnessChanged;
	}

	static class NativeMethods
	{
		[DllImport("coredll")]
		public static extern bool CloseHandle(IntPtr handle);

		/// <summary>
		/// The buffers are int arrays, and the size arguments are given by the caller in bytes.
		/// </summary>
		[DllImport("coredll", CharSet = CharSet.Auto, SetLastError = true)]
		public static extern bool DeviceIoControl(IntPtr hDevice, int dwIoControlCode,
			[In] int[] inBuffer, int nInBufferSize,
			[Out] int[] outBuffer, int nOutBufferSize,
			ref int pBytesReturned, IntPtr lpOverlapped);

		[DllImport("coredll")]
		public static extern IntPtr CreateFile(string filename,
			int desiredAccess, int shareMode, IntPtr securityAttributes, ECreationDisposition creationDisposition, int flags, IntPtr template);
	}

	public delegate void OrientationChangedHandler(IGSensor sender);

	/// <summary>
	/// Defines the possible orientation of a device with a G-sensor.
	/// </summary>
	public enum ScreenOrientation
	{
		Landscape,
		ReverseLandscape,
		Portrait,
		ReversePortrait,
		FaceDown,
		FaceUp,
	}
}
