/*
 * Tests NewsPaperManager on real bitmaps. Each test writes a picture into its own temporary
 * folder, loads it with LoadImage and checks the gray image, then runs CreateImage, ConvertColor
 * or SaveImage and checks the pixels, palette or file that result. Every job reports through a
 * completion callback, and Run waits for it by pumping this thread's messages; the assembly
 * attribute below turns off parallel test runs. The manager, its form and the folder are made per
 * test instance and released in Dispose, and ConvertColor throws until a result exists.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows.Media.Imaging;
using NewsPaper;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NewsPaper.Tests
{
	public class ManagerTests : IDisposable
	{
		/// <summary>
		/// Hosts the label and progress bar handed to the manager; it is shown in the constructor
		/// and disposed after each test.
		/// </summary>
		private readonly Form form = new Form();
		private readonly NewsPaperManager manager;
		/// <summary>
		/// A random name under the temp folder, so each test instance reads and writes its own
		/// files; Dispose deletes it with everything in it.
		/// </summary>
		private readonly string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

		/// <summary>
		/// xUnit makes a new instance for each test, so every test starts with a fresh manager,
		/// form and folder.
		/// </summary>
		public ManagerTests()
		{
			Label label = new Label();
			ProgressBar pgb = new ProgressBar();
			form.Controls.Add(label);
			form.Controls.Add(pgb);
			form.Show();
			manager = new NewsPaperManager(label, pgb);
			Directory.CreateDirectory(dir);
		}

		public void Dispose()
		{
			manager.Clear();
			form.Dispose();
			Directory.Delete(dir, true);
		}

		// Starts a job and pumps this thread's messages until it completes
		private static RunWorkerCompletedEventArgs Run(Action<RunWorkerCompletedEventHandler> start)
		{
			RunWorkerCompletedEventArgs done = null;
			// The handler only records the event arguments; if the completion is posted to this
			// thread's message queue, as a BackgroundWorker started on a thread with a Windows
			// Forms context does, it runs only inside DoEvents below.
			start((s, e) => done = e);
			// Waits at most 60 seconds; if the job never completes, done stays null and
			// Assert.NotNull fails the test instead of hanging it.
			DateTime limit = DateTime.Now.AddSeconds(60);
			while (done == null && DateTime.Now < limit)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(1);
			}
			Assert.NotNull(done);
			return done;
		}

		private void Open(Bitmap bmp, ImageFormat format)
		{
			// The file name carries the format's name, so a later Open with the same format
			// overwrites the earlier file.
			string path = Path.Combine(dir, "in." + format);
			bmp.Save(path, format);
			Open(path);
		}

		private void Open(string path)
		{
			// A load that works ends with both Error and Result null; LoadImage reports a bad file
			// by putting the exception in Result, not Error, as Open_NoPictureEndsInAnException
			// shows.
			RunWorkerCompletedEventArgs e = Run(done => manager.LoadImage(path, done));
			Assert.Null(e.Error);
			Assert.Null(e.Result);
		}

		private Bitmap Picture(int width, int height, System.Drawing.Color left, System.Drawing.Color right)
		{
			// Columns left of width / 2 take the left colour and the rest the right: with width
			// 64, columns 0 to 31 and 32 to 63; with width 3, only column 0 is left.
			Bitmap bmp = new Bitmap(width, height, PixelFormat.Format24bppRgb);
			for (int y = 0; y < height; y++)
				for (int x = 0; x < width; x++)
					bmp.SetPixel(x, y, x < width / 2 ? left : right);
			return bmp;
		}

		private static NewsPaperManager.DrawSetting Setting()
		{
			// Fields not set here keep their defaults; the tests then switch on antialias,
			// bipolar, density or the position.
			NewsPaperManager.DrawSetting ds = new NewsPaperManager.DrawSetting();
			ds.dpi = 96;
			ds.dots = 8;
			ds.maxdot = 100;
			return ds;
		}

		private Bitmap Create(NewsPaperManager.DrawSetting ds)
		{
			RunWorkerCompletedEventArgs e = Run(done => manager.CreateImage(ds, done));
			Assert.Null(e.Error);
			Assert.False(e.Cancelled);
			// The picture comes back through ResultImage, not the event's Result.
			return manager.ResultImage;
		}

		// The values of a picture's pixels: palette indexes, or bytes for 8 bits and more
		private static int[,] Pixels(Bitmap bmp)
		{
			// The whole locked buffer is copied, row padding included, so each row starts at y *
			// Stride.
			BitmapData data = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadOnly, bmp.PixelFormat);
			byte[] bits = new byte[data.Stride * bmp.Height];
			Marshal.Copy(data.Scan0, bits, 0, bits.Length);
			bmp.UnlockBits(data);
			int bpp = Image.GetPixelFormatSize(bmp.PixelFormat);
			int[,] pixels = new int[bmp.Width, bmp.Height];
			for (int y = 0; y < bmp.Height; y++)
				for (int x = 0; x < bmp.Width; x++)
					pixels[x, y] = bpp == 1 ? bits[y * data.Stride + x / 8] >> (7 - x % 8) & 1
						: bpp == 4 ? bits[y * data.Stride + x / 2] >> (x % 2 == 0 ? 4 : 0) & 15
						: bits[y * data.Stride + x * bpp / 8];
			return pixels;
		}

		private static int Count(int[,] pixels, int x0, int x1)
		{
			// Counts nonzero values in columns x0 up to but not including x1, over every row; in a
			// 1-bit result that is every pixel at index 1.
			int count = 0;
			for (int y = 0; y < pixels.GetLength(1); y++)
				for (int x = x0; x < x1; x++)
					count += pixels[x, y] != 0 ? 1 : 0;
			return count;
		}

		[Fact]
		public void Open_MakesTheGrayOfEachPixel()
		{
			// Columns 0 and 1 get the first colour and 2 and 3 the second, so gray[0, 1] and
			// gray[3, 0] hit one each; the expectation comes from ToGrayScale, so the formula is
			// not fixed here.
			Open(Picture(4, 2, System.Drawing.Color.FromArgb(200, 30, 10), System.Drawing.Color.FromArgb(10, 120, 250)), ImageFormat.Bmp);

			int[,] gray = Pixels(manager.GrayImage);
			Assert.Equal(NewsPaperManager.ToGrayScale(200, 30, 10), gray[0, 1]);
			Assert.Equal(NewsPaperManager.ToGrayScale(10, 120, 250), gray[3, 0]);
		}

		[Fact]
		public void Open_NoPictureEndsInAnException()
		{
			// Text in a file named .png, so the extension alone does not make it a picture.
			string path = Path.Combine(dir, "text.png");
			File.WriteAllText(path, "no picture");

			RunWorkerCompletedEventArgs e = Run(done => manager.LoadImage(path, done));
			Assert.IsAssignableFrom<Exception>(e.Result);
			Assert.Null(manager.GrayImage);
		}

		[Fact]
		public void Open_IndexedPicturesTakeTheirPaletteGray()
		{
			// 1 and 4-bit: the indexes packed in a byte
			Bitmap bmp = new Bitmap(10, 1, PixelFormat.Format1bppIndexed);
			BitmapData data = bmp.LockBits(new Rectangle(0, 0, 10, 1), ImageLockMode.WriteOnly, bmp.PixelFormat);
			// 0x81 is 10000001 and 0x40 is 01000000, so pixels 0 to 9 hold indexes
			// 1,0,0,0,0,0,0,1,0,1; a new 1-bit bitmap's palette is black then white, giving the
			// expected 255s and 0s.
			Marshal.Copy(new byte[] { 0x81, 0x40 }, 0, data.Scan0, 2);
			bmp.UnlockBits(data);
			Open(bmp, ImageFormat.Png);
			Assert.Equal(new[] { 255, 0, 0, 0, 0, 0, 0, 255, 0, 255 }, Row(Pixels(manager.GrayImage)));

			bmp = new Bitmap(3, 1, PixelFormat.Format4bppIndexed);
			// Palette returns a copy, so the entries are changed on it and it is assigned back
			// below.
			ColorPalette palette = bmp.Palette;
			palette.Entries[1] = System.Drawing.Color.FromArgb(255, 0, 0);
			palette.Entries[2] = System.Drawing.Color.FromArgb(0, 0, 255);
			bmp.Palette = palette;
			data = bmp.LockBits(new Rectangle(0, 0, 3, 1), ImageLockMode.WriteOnly, bmp.PixelFormat);
			// 0x12 puts index 1 then 2 in pixels 0 and 1, and 0x10 puts index 1 in pixel 2: red,
			// blue, red, which read as 76, 28, 76.
			Marshal.Copy(new byte[] { 0x12, 0x10 }, 0, data.Scan0, 2);
			bmp.UnlockBits(data);
			Open(bmp, ImageFormat.Bmp);
			Assert.Equal(new int[] { 76, 28, 76 }, Row(Pixels(manager.GrayImage)));

			// 8-bit GIF of red and a transparent black: the transparent entry is white
			string path = Path.Combine(dir, "in.gif");
			File.WriteAllBytes(path, new byte[] {
				0x47, 0x49, 0x46, 0x38, 0x39, 0x61, 2, 0, 1, 0, 0x80, 0, 0,
				0xFF, 0, 0, 0, 0, 0,
				0x21, 0xF9, 4, 1, 0, 0, 1, 0,
				0x2C, 0, 0, 0, 0, 2, 0, 1, 0, 0,
				2, 2, 0x44, 0x0A, 0, 0x3B });
			Open(path);
			// The red pixel gives the same 76 as the red palette entry above.
			Assert.Equal(new int[] { 76, 255 }, Row(Pixels(manager.GrayImage)));
		}

		private static int[] Row(int[,] pixels)
		{
			// Reads row 0 only; every picture passed in here is one pixel high.
			int[] row = new int[pixels.GetLength(0)];
			for (int x = 0; x < row.Length; x++)
				row[x] = pixels[x, 0];
			return row;
		}

		[Fact]
		public void Open_BlendsAlphaToWhite()
		{
			Bitmap bmp = new Bitmap(3, 1, PixelFormat.Format32bppArgb);
			bmp.SetPixel(0, 0, System.Drawing.Color.FromArgb(255, 255, 0, 0));
			bmp.SetPixel(1, 0, System.Drawing.Color.FromArgb(0, 0, 0, 0));
			bmp.SetPixel(2, 0, System.Drawing.Color.FromArgb(128, 0, 0, 0));
			Open(bmp, ImageFormat.Png);

			// Opaque red reads 76 as in the palette test, transparent black becomes white, and
			// black at alpha 128 fits 255 × (255 − 128) / 255 = 127 of white showing through.
			Assert.Equal(new int[] { 76, 255, 127 }, Row(Pixels(manager.GrayImage)));
		}
		[Fact]
		public void Make_DrawsDotsWhereThePictureIsDark()
		{
			Open(Picture(64, 24, System.Drawing.Color.Black, System.Drawing.Color.White), ImageFormat.Bmp);

			Bitmap res = Create(Setting());
			Assert.Equal(PixelFormat.Format1bppIndexed, res.PixelFormat);
			int[,] pixels = Pixels(res);
			// More than 200 of the 20 × 24 = 480 pixels in columns 0 to 19 are dots, and columns
			// 44 to 63 have none; columns 20 to 43, around the edge at 32, are left unchecked.
			Assert.True(Count(pixels, 0, 20) > 200);
			Assert.Equal(0, Count(pixels, 44, 64));
		}

		[Fact]
		public void Make_AntiAliasBlendsTheDotsEdges()
		{
			Open(Picture(64, 24, System.Drawing.Color.Black, System.Drawing.Color.White), ImageFormat.Bmp);
			NewsPaperManager.DrawSetting ds = Setting();
			ds.antialias = true;

			Bitmap res = Create(ds);
			Assert.Equal(PixelFormat.Format8bppIndexed, res.PixelFormat);
			int[,] pixels = Pixels(res);
			// At least one value lies strictly between 0 and 255; the blank margin starts at
			// column 48 here, four columns further right than without antialias.
			Assert.Contains(pixels.Cast<int>(), value => value > 0 && value < 255);
			Assert.Equal(0, Count(pixels, 48, 64));
		}

		[Fact]
		public void Make_CancelEndsCancelled()
		{
			// A large picture, so the job has much to do when the cancel arrives right after the
			// start.
			Open(Picture(400, 400, System.Drawing.Color.Gray, System.Drawing.Color.Black), ImageFormat.Bmp);

			RunWorkerCompletedEventArgs e = Run(done =>
			{
				manager.CreateImage(Setting(), done);
				// CancelAsync is called inside the start delegate, before Run pumps any messages,
				// so the cancel is requested before the completion can be seen.
				manager.CurrentWorker.CancelAsync();
			});
			Assert.Null(e.Error);
			Assert.True(e.Cancelled);
		}

		[Fact]
		public void Make_BipolarLeavesOnlyTheMaxAndMinDot()
		{
			NewsPaperManager.DrawSetting ds = Setting();
			Open(Picture(48, 48, System.Drawing.Color.Black, System.Drawing.Color.Black), ImageFormat.Bmp);
			// The all-black result without bipolar is the reference for the largest dots.
			int[,] black = Pixels(Create(ds));

			ds.bipolar = true;
			Open(Picture(48, 48, System.Drawing.Color.FromArgb(100, 100, 100), System.Drawing.Color.FromArgb(200, 200, 200)), ImageFormat.Bmp);
			int[,] pixels = Pixels(Create(ds));
			// Columns 0 to 11 of the gray 100 half must match the black reference, and columns 36
			// to 47 of the gray 200 half must be empty; the columns near the edge at 24 are
			// skipped.
			for (int y = 0; y < 48; y++)
				for (int x = 0; x < 12; x++)
					Assert.Equal(black[x, y], pixels[x, y]);
			Assert.Equal(0, Count(pixels, 36, 48));
		}

		[Fact]
		public void Make_DensityDarkens()
		{
			NewsPaperManager.DrawSetting ds = Setting();
			Open(Picture(48, 48, System.Drawing.Color.Black, System.Drawing.Color.Black), ImageFormat.Bmp);
			int[,] black = Pixels(Create(ds));

			// Density is left at its default for the white picture, which gives no dots; at 255
			// the same white picture must give exactly the black picture's result.
			Open(Picture(48, 48, System.Drawing.Color.White, System.Drawing.Color.White), ImageFormat.Bmp);
			Assert.Equal(0, Count(Pixels(Create(ds)), 0, 48));
			ds.density = 255;
			Assert.Equal(black, Pixels(Create(ds)));
		}

		[Fact]
		public void Make_PositionMovesTheScreen()
		{
			NewsPaperManager.DrawSetting ds = Setting();
			// A maximum of 50 leaves gaps between the dots, so a shifted screen changes pixels and
			// the NotEqual check below catches a screen that did not move.
			ds.maxdot = 50;
			Open(Picture(48, 48, System.Drawing.Color.Black, System.Drawing.Color.Black), ImageFormat.Bmp);
			int[,] still = Pixels(Create(ds));
			ds.pos_x = 3;
			ds.pos_y = 2;
			int[,] moved = Pixels(Create(ds));

			// Moved pixel (x, y) equals still pixel (x + 3, y + 2), so pos_x = 3 and pos_y = 2
			// shift the dot pattern 3 pixels left and 2 up; only a 30 × 30 corner is compared,
			// away from the far edges.
			for (int y = 0; y < 30; y++)
				for (int x = 0; x < 30; x++)
					Assert.Equal(still[x + 3, y + 2], moved[x, y]);
			Assert.NotEqual(still, moved);
		}

		[Fact]
		public void ConvertColor_PutsTheColoursInThePalette()
		{
			System.Drawing.Color fore = System.Drawing.Color.FromArgb(200, 0, 100);
			System.Drawing.Color back = System.Drawing.Color.FromArgb(0, 250, 255);
			// Before any CreateImage there is no result, and ConvertColor throws
			// NullReferenceException.
			Assert.Throws<NullReferenceException>(() => manager.ConvertColor(fore, back));
			Open(Picture(16, 16, System.Drawing.Color.Black, System.Drawing.Color.White), ImageFormat.Bmp);

			Create(Setting());
			manager.ConvertColor(fore, back);
			// A 1-bit result ends with exactly two entries, background at index 0 and foreground
			// at 1.
			Assert.Equal(new[] { back.ToArgb(), fore.ToArgb() }, Array.ConvertAll(manager.ResultImage.Palette.Entries, c => c.ToArgb()));

			NewsPaperManager.DrawSetting ds = Setting();
			ds.antialias = true;
			Create(ds);
			manager.ConvertColor(fore, back);
			System.Drawing.Color[] entries = manager.ResultImage.Palette.Entries;
			Assert.Equal(back.ToArgb(), entries[0].ToArgb());
			// The entries fit (back × (256 − i) + fore × i) / 256 with the fraction dropped: at
			// 128 green is 250 × 128 / 256 = 125, and at 255 red is 200 × 255 / 256 = 199.2, so
			// the top entry falls one short of fore's 200.
			Assert.Equal(new[] { 100, 125, 177 }, new int[] { entries[128].R, entries[128].G, entries[128].B });
			Assert.Equal(new[] { 199, 0, 100 }, new int[] { entries[255].R, entries[255].G, entries[255].B });
		}

		/// <summary>
		/// The option is whatever SaveImage takes for each type: none for BMP and GIF, an interlace
		/// setting for PNG, 90 for JPEG, a compression for TIFF and 0.9 for HDP; JPEG, TIFF and HDP
		/// save an 8-bit antialiased result, the rest a 1-bit one.
		/// </summary>
		[Theory]
		[InlineData(ImageType.BMP, null, false)]
		[InlineData(ImageType.GIF, null, false)]
		[InlineData(ImageType.PNG, PngInterlaceOption.Off, false)]
		[InlineData(ImageType.JPEG, 90, true)]
		[InlineData(ImageType.TIFF, TiffCompressOption.None, true)]
		[InlineData(ImageType.HDP, 0.9f, true)]
		public void Save_WritesEachType(ImageType type, object option, bool antialias)
		{
			Open(Picture(40, 30, System.Drawing.Color.Black, System.Drawing.Color.White), ImageFormat.Bmp);
			NewsPaperManager.DrawSetting ds = Setting();
			ds.antialias = antialias;
			Create(ds);
			manager.ConvertColor(System.Drawing.Color.Black, System.Drawing.Color.White);
			string path = Path.Combine(dir, "out." + type);

			RunWorkerCompletedEventArgs e = Run(done => manager.SaveImage(path, type, option, done));
			Assert.Null(e.Error);
			Assert.Null(e.Result);
			// System.Drawing has no JPEG XR decoder, so that file is checked by its first bytes
			// only.
			if (type == ImageType.HDP)
			{
				// JPEG XR's signature
				Assert.Equal(new byte[] { 0x49, 0x49, 0xBC, 0x01 }, File.ReadAllBytes(path).Take(4));
				return;
			}
			// The Bitmap keeps its file open while it lives, so using releases it before Dispose
			// deletes the folder.
			using (Bitmap saved = new Bitmap(path))
			{
				Assert.Equal(new Size(40, 30), saved.Size);
			}
		}
	}
}
