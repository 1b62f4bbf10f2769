using System;
using System.IO;

namespace NewsPaper
{
	/// <summary>
	/// A FileStream that reports how much of the file has been read, 0..100.
	/// </summary>
	public class ProgressFileStream : FileStream
	{
		public event Action<int> OnProgress;

		public ProgressFileStream(string path, FileMode mode)
			: base(path, mode)
		{
		}

		public override int Read(byte[] array, int offset, int count)
		{
			int read = base.Read(array, offset, count);
			if (OnProgress != null && Length > 0)
			{
				OnProgress((int)(Position * 100 / Length));
			}
			return read;
		}
	}
}
