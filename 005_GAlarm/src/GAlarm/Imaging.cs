using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace GAlarm
{
	// The size of an image as the imaging factory reports it (IImage.GetImageInfo).
	public struct ImageInfo
	{
		public uint Width;
		public uint Height;
	}

	// The device's imaging interfaces as the settings program's controls use them; Skin holds
	// the same ones nested.
	[ComImport, Guid("327ABDA9-072B-11D3-9D7B-0000F81EF32E"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IImage
	{
		[PreserveSig] uint GetPhysicalDimension(out Size size);
		[PreserveSig] uint GetImageInfo(out ImageInfo info);
		[PreserveSig] uint SetImageFlags(uint flags);
		[PreserveSig] uint Draw(IntPtr hdc, ref Rectangle dstRect, [MarshalAs(UnmanagedType.LPArray)] Rectangle[] srcRect);
		[PreserveSig] uint PushIntoSink();
		[PreserveSig] uint GetThumbnail(uint thumbWidth, uint thumbHeight, out IImage thumbImage);
	}

	[ComImport, Guid("327ABDA7-072B-11D3-9D7B-0000F81EF32E"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IImagingFactory
	{
		[PreserveSig] uint CreateImageFromStream();
		[PreserveSig] uint CreateImageFromFile(string filename, out IImage image);
		[PreserveSig] uint CreateImageFromBuffer([MarshalAs(UnmanagedType.LPArray)] byte[] buffer, uint size, BufferDisposalFlag disposalFlag, out IImage image);
		[PreserveSig] uint CreateNewBitmap();
		[PreserveSig] uint CreateBitmapFromImage();
		[PreserveSig] uint CreateBitmapFromBuffer();
		[PreserveSig] uint CreateImageDecoder();
		[PreserveSig] uint CreateImageEncoderToStream();
		[PreserveSig] uint CreateImageEncoderToFile();
		[PreserveSig] uint GetInstalledDecoders();
		[PreserveSig] uint GetInstalledEncoders();
		[PreserveSig] uint InstallImageCodec();
		[PreserveSig] uint UninstallImageCodec();
	}

	public enum BufferDisposalFlag
	{
		BufferDisposalFlagNone = 0,
		BufferDisposalFlagGlobalFree = 1,
		BufferDisposalFlagCoTaskMemFree = 2,
		BufferDisposalFlagUnmapView = 3
	}
}
