namespace GAlarm
{
	// The size of an image as the imaging factory reports it (Skin.IImage.GetImageInfo).
	public struct ImageInfo
	{
		public uint Width;
		public uint Height;
	}
}
