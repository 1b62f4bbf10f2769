namespace NewsPaper
{
	/// <summary>
	/// File types SaveImage can write, in the order of the save dialog's filter.
	/// </summary>
	public enum ImageType
	{
		BMP,
		GIF,
		PNG,
		JPEG,
		TIFF,
		HDP
	}
}
