using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.ComponentModel;
using System.Windows.Media.Imaging;
using NewsPaper.Properties;
using System.Windows.Media;
using System.Windows;
using BitmapDecoder = System.Windows.Media.Imaging.BitmapDecoder;
using BitmapEncoder = System.Windows.Media.Imaging.BitmapEncoder;
using PixelFormat = System.Drawing.Imaging.PixelFormat;

namespace NewsPaper
{
	public class NewsPaperManager
	{
		private Bitmap grayimage;
		private Bitmap resimage;

		private byte[] graybits;
		private int gray_height;
		private int gray_width;
		private int gray_stride;
		private BackgroundWorker currentworker;
		private IntPtr handle;
		private Label label;
		private ProgressBar pgb;
		private ITaskbarList3 taskbar;
		private BitmapData tempbmdata;

		/// <summary>
		/// Bytes per row padded to a 4-byte boundary, as bitmap rows require. For example, width 10
		/// at 1 bpp gives (10+31)&gt;&gt;5&lt;&lt;2 = 4, and width 3 at 24 bpp gives 12.
		/// </summary>
		public static int GetRowBytes(int width, int bpp)
		{
			return ((((width * bpp) + 31) >> 5) << 2);
		}

		public static byte ToGrayScale(byte r, byte g, byte b)
		{
			// The weights sum to 256, so the >>8 keeps the result within 0..255 and white
			// (255,255,255) stays 255.
			return (byte)((77 * r + 150 * g + 29 * b) >> 8);
		}

		public Bitmap GrayImage
		{
			get { return grayimage; }
		}

		public Bitmap ResultImage
		{
			get { return resimage; }
		}
		
		public bool GrayBitsExist
		{
			get { return graybits != null; }
		}
		
		public BackgroundWorker CurrentWorker
		{
			get { return currentworker; }
		}

		public NewsPaperManager(Label label, ProgressBar pgb)
		{
			// The label must already be placed on a form, because the window handle is needed for
			// the taskbar progress.
			handle = label.FindForm().Handle;
			this.label = label;
			this.pgb = pgb;

			// Try to create taskbar item list
			try
			{
				// Where the taskbar COM object cannot be created, taskbar stays null and progress
				// shows only on the ProgressBar.
				taskbar = new TaskbarListClass();
				taskbar.SetProgressState(handle, TBPFLAG.TBPF_NORMAL);
			}
			catch (Exception)
			{
				taskbar = null;
			}
		}

		public Label Label
		{
			get { return label; }
		}

		public ProgressBar ProgressBar
		{
			get { return pgb; }
		}

		private delegate void DG_SetLabel(string message);
		/// <summary>
		/// Called from worker threads, so it re-enters itself on the UI thread through Invoke.
		/// </summary>
		private void SetLabel(string message)
		{
			if (label == null)
				return;

			if (label.InvokeRequired)
			{
				label.Invoke(new DG_SetLabel(SetLabel), new object[] { message });
				return;
			}
			
			label.Text = message;
		}

		private delegate void DG_SetProgressMaximum(int value);
		private void SetProgressMaximum(int value)
		{
			if (pgb == null)
				return;

			if (pgb.InvokeRequired)
			{
				pgb.Invoke(new DG_SetProgressMaximum(SetProgressMaximum), new object[] { value });
				return;
			}
			
			pgb.Maximum = value;
		}

		private delegate void DG_SetProgressValue(int value);
		private void SetProgressValue(int value)
		{
			if (pgb.InvokeRequired)
			{
				pgb.Invoke(new DG_SetProgressValue(SetProgressValue), new object[] { value });
				return;
			}
			
			// The taskbar mirrors the bar, so it uses the value and maximum just set.
			pgb.Value = value;
			if (taskbar != null)
			{
				taskbar.SetProgressValue(handle,
				                         (ulong)pgb.Value,
				                         (ulong)pgb.Maximum);
			}
		}

		private void ResetProgressValue()
		{
			if (pgb.InvokeRequired)
			{
				pgb.Invoke(new MethodInvoker(ResetProgressValue));
				return;
			}
			
			pgb.Value = 0; // default value
			if (taskbar != null)
			{
				// Hides the taskbar indicator until the next SetProgressValue.
				taskbar.SetProgressState(handle, TBPFLAG.TBPF_NOPROGRESS);
			}
		}

		public void Clear()
		{
			gray_height = gray_width = gray_stride = 0;
			graybits = null;

			if (grayimage != null)
			{
				grayimage.Dispose();
				grayimage = null;
			}

			if (resimage != null)
			{
				resimage.Dispose();
				resimage = null;
			}
		}

		/// <summary>
		/// Any failure is handed back as an Exception in e.Result rather than thrown, so oncomplete
		/// must check Result.
		/// </summary>
		public void LoadImage(string path, RunWorkerCompletedEventHandler oncomplete)
		{
			BackgroundWorker bw = new BackgroundWorker();
			
			bw.DoWork += LoadImageWork;
			bw.RunWorkerCompleted += oncomplete;

			bw.RunWorkerAsync(path);
		}

		private void OnFileRead(int percent)
		{
			SetProgressValue(percent);
		}

		private void LoadImageWork(object sender, DoWorkEventArgs e)
		{
			// Get arguments
			string path = (string)e.Argument;
			ProgressFileStream fs = null;

			try
			{
				// Show a progress to indicate the user that now image file is being loaded.
				SetLabel(Resources.str_LoadFile);
				SetProgressMaximum(100); // progress is 0..100

				// Open a file for reading
				fs = new ProgressFileStream(path, FileMode.Open);
				fs.OnProgress += OnFileRead;
				
				// Decode the image file
				BitmapDecoder decoder = BitmapDecoder.Create(fs,
				                                             BitmapCreateOptions.None,
				                                             BitmapCacheOption.Default);
				// Only the first frame is read from multi-frame files.
				BitmapSource source = decoder.Frames[0];
				byte[] palette = null;

				// Gray-scale formats have no palette, and 32-bit formats other than BGRA
				// (BGR, CMYK) hold no alpha in the fourth byte: read them as 32-bit BGRA.
				if ((source.Format.BitsPerPixel <= 8 && source.Palette == null) ||
				    (source.Format.BitsPerPixel == 32 && source.Format != PixelFormats.Bgra32))
				{
					source = new FormatConvertedBitmap(source, PixelFormats.Bgra32, null, 0);
				}

				// Cache the image meta-data for later use.
				int width = source.PixelWidth;
				int height = source.PixelHeight;
				int bpp = source.Format.BitsPerPixel;
				
				// 16-bit pixel format is not supported since it is not common
				// for printing materials.
				if (bpp < 1 || bpp == 16 || bpp > 32)
				{
					throw new InvalidDataException();
				}
				
				// If it has a palette table, ...
				if (bpp <= 8)
				{
					// One gray byte per palette entry, looked up later by the pixel index.
					palette = new byte[source.Palette.Colors.Count];
					
					// Get a palette table and convert to gray-scale.
					for (int i = 0; i < palette.Length; ++i)
					{
						System.Windows.Media.Color col = source.Palette.Colors[i];
						// Inverted here: 0 means opaque and 255 means fully transparent.
						byte alpha = (byte)(255 - col.A);

						if (alpha == 255) // 255 == pure transparent
						{
							// pure white color == 255
							palette[i] = 255;
						}
						else
						{
							palette[i] = ToGrayScale(col.R, col.G, col.B);
	
							if (alpha != 0) // 0 == pure background (not transparent)
							{
								// blending alpha value * ([255,-1,255], 0, [-255,1,-255])
								palette[i] = (byte)(((palette[i] - 255) * (255 - alpha) >> 8) + 255);
							}
						}
					}
				}
				
				SetLabel(Resources.str_ConvertGray);
				// Progress now counts rows.
				SetProgressMaximum(height);

				// Load an original image
				int image_stride = GetRowBytes(width, bpp);
				byte[] inbits = new byte[image_stride * height];
				
				source.CopyPixels(inbits, image_stride, 0);

				// Create gray-scale data structure
				int gray_stride = GetRowBytes(width, 8);
				int index;
				byte gray_pixel = 255;
				graybits = new byte[gray_stride * height];

				for (int y = 0; y < height; y++)
				{
					// Update progress bar
					SetProgressValue(y);
					
					for (int x = 0; x < width; x++)
					{
						// Get offset
						switch (bpp)
						{
							case 1:
								// Pixels are packed high bit first, so x=0 reads bit 7. For 2 bpp,
								// (~x&3)<<1 gives shift 6 for x=0 and 0 for x=3. For 4 bpp, even x
								// reads the high nibble.
								index = inbits[y * image_stride + (x >> 3)] >> (7 - x % 8) & 1;
								gray_pixel = palette[index];
								break;
							case 2:
								index = inbits[y * image_stride + (x >> 2)] >> ((~x & 3) << 1) & 3;
								gray_pixel = palette[index];
								break;
							case 4:
								index = inbits[y * image_stride + (x >> 1)] >> ((~x & 1) << 2) & 15;
								gray_pixel = palette[index];
								break;
							case 8:
								index = inbits[y * image_stride + x];
								gray_pixel = palette[index];
								break;
							case 24:
								index = y * image_stride + x * 3;
								// Bytes are stored in B,G,R order, so index+2 is red.
								gray_pixel = ToGrayScale(inbits[index + 2],
								                         inbits[index + 1],
								                         inbits[index]);
								break;
							case 32:
								index = y * image_stride + x * 4;
								gray_pixel = ToGrayScale(inbits[index + 2],
								                         inbits[index + 1],
								                         inbits[index]);
								byte alpha = (byte)(255 - inbits[index + 3]);

								if (alpha != 0)
								{
									// blending alpha value * ([255,-1,255], 0, [-255,1,-255])
									gray_pixel = (byte)(((gray_pixel - 255) * (255 - alpha) >> 8) + 255);
								}
								break;
						}
						// Padding bytes at the end of each row stay 0.
						graybits[gray_stride * y + x] = gray_pixel;
					}
				}
				
				// Create gray-scale image from gray-scale data
				if (grayimage != null)
				{
					grayimage.Dispose();
					if (resimage != null)
					{
						resimage.Dispose();
						resimage = null;
					}
				}
				grayimage = new Bitmap(width, height, PixelFormat.Format8bppIndexed);

				BitmapData bmdata = grayimage.LockBits(new System.Drawing.Rectangle(0, 0,
																					width, height),
													   ImageLockMode.WriteOnly,
				                                       PixelFormat.Format8bppIndexed);
				
				// Copies the whole buffer at once. This relies on the locked 8bpp stride equalling
				// GetRowBytes(width, 8).
				Marshal.Copy(graybits, 0, bmdata.Scan0, graybits.Length);
				grayimage.UnlockBits(bmdata);
				
				// Create a gray-scale palette table
				ColorPalette graypalette = grayimage.Palette;
				for (int i = 0; i < 255; i++)
				{
					// Index i shows as gray level i, so graybits values display unchanged.
					graypalette.Entries[i] = System.Drawing.Color.FromArgb(i, i, i);
				}
				grayimage.Palette = graypalette;
				grayimage.SetResolution((float)source.DpiX, (float)source.DpiY);
				
				// Store the image meta-data in local variable
				this.gray_height = height;
				this.gray_width = width;
				this.gray_stride = gray_stride;
			}
			catch (Exception ex)
			{
				grayimage = null;
				e.Result = ex;
			}
			finally
			{
				if (fs != null)
				{
					fs.Close();
				}
			}
			
			// Runs after both success and failure.
			ResetProgressValue();
		}

		/// <summary>
		/// Passed by value into the worker, so later UI changes do not affect a running job.
		/// </summary>
		public struct DrawSetting
		{
			// fill these variables with a whole source values
			/* I know this part is really ugly but I think
			 * it is faster than set these values from here directly. */
			public bool antialias;
			public bool bipolar;
			public double maxdot;
			public double mindot;
			public double dpi;
			public double dots;
			public int density;
			public int pos_x;
			public int pos_y;
		}
		
		public void CreateImage(DrawSetting ds, RunWorkerCompletedEventHandler oncomplete)
		{
			BackgroundWorker bw = new BackgroundWorker();
			bw.WorkerSupportsCancellation = true;
			bw.DoWork += CreateImageWork;
			bw.RunWorkerCompleted += oncomplete;

			bw.RunWorkerAsync(ds);
			// Exposed through CurrentWorker so the caller can request cancellation; it is cleared
			// when the work ends.
			currentworker = bw;
		}

		private void CreateImageWork(object sender, DoWorkEventArgs e)
		{
			if (graybits == null)
			{
				// Thrown inside DoWork, so it reaches oncomplete as the Error of the completion
				// arguments.
				throw new NullReferenceException("graybits is null");
			}
			
			// Get arguments
			DrawSetting ds = (DrawSetting)e.Argument;

			// Set a newspaper screen pixel format
			PixelFormat pf = (ds.antialias ? PixelFormat.Format8bppIndexed : PixelFormat.Format1bppIndexed);
			// Same size as the gray data, so DrawPixel's gray_width/gray_height bounds also bound
			// this bitmap.
			resimage = new Bitmap(gray_width, gray_height, pf);

			// result image -> unit to point
			resimage.SetResolution((float)ds.dpi, (float)ds.dpi);

			// Kept locked for the whole drawing; DrawPixel writes through tempbmdata.
			tempbmdata = resimage.LockBits(
					new Rectangle(0, 0, resimage.Width, resimage.Height),
					ImageLockMode.WriteOnly, resimage.PixelFormat);
			
			if (ds.antialias)
			{
				CreateAANewsPaper(ds);
			}
			else
			{
				CreateNewsPaper(ds);
			}

			resimage.UnlockBits(tempbmdata);
			tempbmdata = null;

			// A cancelled run still leaves the partly drawn image in resimage.
			if (currentworker.CancellationPending)
			{
				e.Cancel = true;
			}

			currentworker = null;
		}
		
		public void ConvertColor(System.Drawing.Color forecolor, System.Drawing.Color backcolor)
		{
			if (resimage == null)
			{
				throw new NullReferenceException("resimage is null.");
			}
						
			// Stop Caret issue
			// so, do all color setting at here
			ColorPalette tempcp = resimage.Palette;
			if (resimage.PixelFormat == PixelFormat.Format1bppIndexed)
			{
				// A new 1bpp bitmap starts all zero (background); DrawCircle sets bits to 1
				// (foreground).
				tempcp.Entries[0] = backcolor;
				tempcp.Entries[1] = forecolor;
			}
			else if (resimage.PixelFormat == PixelFormat.Format8bppIndexed)
			{
				// make color palette
				double R, G, B;
				double BACK_R, BACK_G, BACK_B;
				double FORE_R, FORE_G, FORE_B;
				double dR, dG, dB;
				
				BACK_R = backcolor.R;
				BACK_G = backcolor.G;
				BACK_B = backcolor.B;
				FORE_R = forecolor.R;
				FORE_G = forecolor.G;
				FORE_B = forecolor.B;

				// Each step is 1/256 of the distance, so entry 255 stops one step short of
				// forecolor. For example, black to white ends at 254.
				dR = (FORE_R - BACK_R) / 256;
				dG = (FORE_G - BACK_G) / 256;
				dB = (FORE_B - BACK_B) / 256;

				R = BACK_R;
				G = BACK_G;
				B = BACK_B;
				for (int i = 0; i < 256; i++)
				{
					// The cast truncates toward zero.
					tempcp.Entries[i] = System.Drawing.Color.FromArgb((byte)R, (byte)G, (byte)B);
					R += dR;
					G += dG;
					B += dB;
				}
			}
			else
			{
				throw new InvalidDataException("resimage doesn't have palette.");
			}

			/* set palette - a palette instance is just a reference,
			 * so a direct modification doesn't work.
			 */
			resimage.Palette = tempcp;
		}

		/// <summary>
		/// Averages darkness over a 45°-rotated grid of (2·rad+1)·(rad+1) samples around (x, y); ry
		/// equals i+rad. Samples outside the picture are skipped.
		/// </summary>
		private double GetRadius(DrawSetting ds, int x, int y, double dr)
		{
			int rad = (int)(dr + 0.5);

			int count = 0;
			int ry = 0; // extra part to the bottom (0 or 1)

			double tempD = 0.0;
			double brightness = 0.0;
			double converted_bright = (double)ds.density / 255; // for change the darkness of picture.
			
			// Search area
			for (int i = -rad; i <= rad; i++)
			{
				for (int j = 0; j <= rad; j++)
				{
					int nx = x + i + j;			// new x
					int ny = y - j + ry;		// new y

					if (nx >= 0 && nx < gray_width
						&& ny >= 0 && ny < gray_height)
					{
						// Darkness is 1 − gray/255, raised by density/255 and clamped to 0..1.
						// White with density 0 gives 0.
						tempD = 1.0f - (double)graybits[ny * gray_stride + nx] / 255 + converted_bright;
						if (tempD < 0.0) tempD = 0.0f;
						else if (tempD > 1.0) tempD = 1.0f;

						brightness += tempD;
						count++;
					}
				}
				ry++;
			}
			
			// Happens when every sample lies outside the picture.
			if (count == 0)
			{
				// This can be happen when a screen dot too big.
				return 0.0;
			}
			
			// Convert 'Brightness' to double value, 0~1
			double dB = brightness / count;
			// maxdot and mindot are percentages of the cell radius. For example, mindot 10, maxdot
			// 90 and dB 0.5 give cR 50, and with rad 4 the radius is 4*50/100 = 2.
			double cR = (ds.maxdot - ds.mindot) * dB + ds.mindot;

			/* bipolarization */
			if (ds.bipolar)
			{
				// Threshold at the midpoint, so every dot becomes either full size or minimum
				// size.
				if (cR > (ds.maxdot + ds.mindot) / 2.0)
				{
					cR = ds.maxdot;
				}
				else
				{
					cR = ds.mindot;
				}
			}
			
			/* Calculate radius from brightness
			 * 
			 * 나누기 100은 컨버전해서 100분율로 바꿔준다.
			 * DrawMultiple 에서 radius 는 dr * 2니까
			 * dr = dotted size(inch) * source dpi(pixel/inch) / 2
			 * 이므로 radius = dr * 컨버트, 그러므로 다시 나누어주어야 하므로
			 * 루프 안에서 미리 두번 나누어준다.
			 */
			return rad * cR / 100;
		}

		private void DrawPixel(DrawSetting ds, int x0, int y0, byte alpha)
		{
			if (x0 < 0 || x0 >= gray_width || y0 < 0 || y0 >= gray_height)
				return;
			
			int index;
			byte value;
			// 1bpp: the high bit is the leftmost pixel. Alpha below 127 clears the bit and
			// anything else sets it.
			if (!ds.antialias)
			{
				// draw one bit_pixel

				// set address
				index = (y0 * tempbmdata.Stride) + (x0 >> 3);
				value = Marshal.ReadByte(tempbmdata.Scan0, index);
				
				// black has 0xFFFFFFFF
				if (alpha < 127)
				{
					// Really dark
					value &= (byte)~((1 << (7 - (x0 % 8))));
				}
				else
				{
					// dirty...
					value |= (byte)(1 << (7 - (x0 % 8)));
				}
				
				Marshal.WriteByte(tempbmdata.Scan0, index, value);

				return;
			}

			// draw one byte_pixel

			// set position
			index = (y0 * tempbmdata.Stride) + (x0);
			
			// add alpha value

			// read first
			int counter = Marshal.ReadByte(tempbmdata.Scan0, index);

			// add alpha value
			counter += alpha;
			
			// Additive and saturating, so overlapping dots build up to full coverage.
			if (counter > 255)
			{
				counter = 255;
			}
			
			// write
			Marshal.WriteByte(tempbmdata.Scan0, index, (byte)counter);
		}

		/// <summary>
		/// Example: dpi 300 with dots 50 gives rad 3, so cells repeat every 6 px. A second dot sits
		/// offset by (3,3), forming a diagonal screen.
		/// </summary>
		private void CreateNewsPaper(DrawSetting ds)
		{
			// dot_size(rad)
			double rad = ds.dpi / (2 * ds.dots);

			int step = (int)rad;
			// If dot is extremly high(resolution is too low), extend step.
			if (step < 1) step = 1;
			
			// 화면밖의 영상까지 구하기 위해서 Draw 영역을 살짝 넓혀준다.
			SetProgressMaximum(gray_height + step + ds.pos_y);
			
			// Runs one step past the bottom and right edges, so dots centred just outside still
			// cover the border. The progress maximum matches by+pos_y.
			for (int by = -ds.pos_y; by < gray_height + step; by += 2 * step)
			{
				// Returns without ResetProgressValue.
				if (currentworker.CancellationPending)
				{
					// Do not update UI
					return;
				}
				
				// Update progress bar
				SetProgressValue(by + ds.pos_y);
				
				for (int bx = -ds.pos_x; bx < gray_width + step; bx += 2 * step)
				{
					DrawCircle(ds, bx, by, rad);
					DrawCircle(ds, bx + step, by + step, rad);
				}
			}
			
			ResetProgressValue();
		}

		/// <summary>
		/// Fills a disc of the computed radius by drawing horizontal spans with a midpoint-circle
		/// walk.
		/// </summary>
		private void DrawCircle(DrawSetting ds, int x1, int y1, double dr)
		{
			// 원의 반지름
			int radius = (int)(GetRadius(ds, x1, y1, dr) + 0.5);
			
			if (radius == 0) return; // Nothing has to be printed

			int x2 = x1 + radius;
			int y2 = y1 + radius;
			x1 -= radius;
			y1 -= radius;

			int k, n;
			
			int rectWidth = (x1 >= x2 ? x1 - x2 : x2 - x1) + 1;
			int rectHeight = (y1 >= y2 ? y1 - y2 : y2 - y1) + 1;
			
			// 중심 구해서 그림
			if (rectWidth == 0 && rectHeight == 0)
			{
				return;
			}

			if (rectWidth == 1 && rectHeight == 1)
			{
				DrawPixel(ds, x1, y1, 255);
				return;
			}
			
			// 크기는 홀수여야 한다.
			int ew = (rectWidth % 2 != 0 ? 0 : 1);
			int eh = (rectHeight % 2 != 0 ? 0 : 1);

			int cx = x1 + rectWidth / 2 - ew;
			int cy = y1 + rectHeight / 2 - eh;
			
			// 비율을 설정함
			double dR = 1.0f;
			if (gray_width > gray_height)
			{
				// 가로가 길때
				if (cx != x1)
				{
					dR = (double)(cy - y1) / (cx - x1);
				}
			}
			else
			{
				// 세로가 길때
				if (cy != y1)
				{
					dR = (double)(cx - x1) / (cy - y1);
				}
			}
			
			// 중심을 잡고 그림
			k = 0;
			// n starts at the radius and shrinks as the walk leaves the octant.
			n = Math.Abs((gray_width >= gray_height ? cx - x1 : cy - y1));
			int p = 3 - 2 * n;

			for (; k <= n; k++)
			{
				// 비례시켜서 상술한 캔버스를 따르게 함
				int dtx = (int)(k * dR);
				int dty = (int)(n * dR);
				
				int dk;
				
				if (gray_width >= gray_height)
				{
					// The four spans are mirrored about the centre, filling the top and bottom of
					// the disc for this k.
					for (dk = cx - k; dk <= cx + k + ew; dk++)
					{
						DrawPixel(ds, dk, cy - dty, 255);
					}

					for (dk = cx - n; dk <= cx + n + ew; dk++)
					{
						DrawPixel(ds, dk, cy - dtx, 255);
					}

					for (dk = cx - n; dk <= cx + n + ew; dk++)
					{
						DrawPixel(ds, dk, cy + dtx + eh, 255);
					}

					for (dk = cx - k; dk <= cx + k + ew; dk++)
					{
						DrawPixel(ds, dk, cy + dty + eh, 255);
					}
				}
				else
				{
					for (dk = cx - dtx; dk <= cx + dtx + ew; dk++)
					{
						DrawPixel(ds, dk, cy - n, 255);
					}

					for (dk = cx - dty; dk <= cx + dty + ew; dk++)
					{
						DrawPixel(ds, dk, cy - k, 255);
					}

					for (dk = cx - dty; dk <= cx + dty + ew; dk++)
					{
						DrawPixel(ds, dk, cy + k + eh, 255);
					}

					for (dk = cx - dtx; dk <= cx + dtx + ew; dk++)
					{
						DrawPixel(ds, dk, cy + n + eh, 255);
					}
				}

				// Midpoint decision: while p is negative, n stays the same; otherwise the walk
				// steps one row inward.
				if (p < 0)
				{
					p += 4 * k + 6;
				}
				else
				{
					p += 4 * (k - n) + 10;
					n--;
				}
			}
		}
	
		/// <summary>
		/// Keeps rad fractional, so the pitch does not drift. Example: dpi 300 with dots 80 gives
		/// rad 1.875 and a 3.75 px pitch, where CreateNewsPaper would use step 1.
		/// </summary>
		private void CreateAANewsPaper(DrawSetting ds)
		{
			// dot_size(rad)
			double rad = ds.dpi / (2.0f * ds.dots);
			
			SetProgressMaximum(gray_height + (int)rad + ds.pos_y);
			double padding_y = -ds.pos_y; // real padding value y
			double padding_x = -ds.pos_x; // real padding value x
			
			for (double by = padding_y; by < gray_height + rad; by += 2 * rad)
			{
				if (currentworker.CancellationPending)
				{
					// Do not update UI
					return;
				}
				
				// Update progress bar
				// This is not precise value but calculated
				SetProgressValue((int)(by - padding_y));
				
				for (double bx = padding_x; bx < gray_width + rad; bx += 2 * rad)
				{
					DrawAACircle(ds, bx, by, rad);
					DrawAACircle(ds, bx + rad, by + rad, rad);
				}
			}
			
			ResetProgressValue();
		}

		/// <summary>
		/// Callers pass coordinates inside the picture, so the (int) casts equal Floor and the
		/// indexes are valid.
		/// </summary>
		private double GetGrayDepth(DrawSetting ds, double dx, double dy)
		{
			int nx = (int)dx; // rounded left
			int ny = (int)dy; // rounded top

			double ox = dx - Math.Floor(dx);
			double oy = dy - Math.Floor(dy);

			double tl = graybits[ny * gray_stride + nx];
			double tmp;
			double[] cols = { tl, tl, tl, tl }; // a neighbour outside the picture takes its value
			
			// top
			if (ny > 0)
			{
				tmp = graybits[(ny - 1) * gray_stride + nx];
				cols[0] = tl * oy + tmp * (1 - oy);
			}
			
			// bottom
			if (ny < gray_height - 1)
			{
				tmp = graybits[(ny + 1) * gray_stride + nx];
				cols[1] = tl * (1 - oy) + tmp * oy;
			}

			// left
			if (nx > 0)
			{
				tmp = graybits[ny * gray_stride + (nx - 1)];
				cols[2] = tl * ox + tmp * (1 - ox);
			}

			// right
			if (nx < gray_width - 1)
			{
				tmp = graybits[ny * gray_stride + (nx + 1)];
				cols[3] = tl * (1 - ox) + tmp * ox;
			}

			// Returns 0..1; all four values at 255 give 1020/1020 = 1.
			return (cols[0] + cols[1] + cols[2] + cols[3]) / (255 * 4);
		}

		private double GetAARadius(DrawSetting ds, double x, double y, double dr)
		{
			int rad = (int)(dr + 0.5);

			int count = 0;
			double tempD;
			double brightness = 0.0;
			
			double converted_bright = (double)ds.density / 255; // change darkness
			double ry = 0.0; // extra part to the bottom
			
			// Search area
			for (double i = -dr; i <= dr; i++)
			{
				for (double j = 0; j <= dr; j++)
				{
					double nx = x + i + j;		// new x
					double ny = y - j + ry;		// new y
					
					if (nx >= 0 && ny >= 0 && nx < gray_width && ny < gray_height)
					{
						tempD = 1.0f - this.GetGrayDepth(ds, nx, ny) + converted_bright;
						if (tempD < 0.0) tempD = 0.0f;
						else if (tempD > 1.0) tempD = 1.0f;
						
						brightness += tempD;
						count++;
					}
				}
				ry++;
			}
			
			if (count == 0)
			{
				// This can be happen when a screen dot too big.
				return 0.0;
			}

			// Convert 'Brightness' to double value, 0~1
			double dB = brightness / count;
			double cR = (ds.maxdot - ds.mindot) * dB + ds.mindot;

			/* bipolarization */
			if (ds.bipolar)
			{
				if (cR > (ds.maxdot + ds.mindot) / 2.0)
				{
					cR = ds.maxdot;
				}
				else
				{
					cR = ds.mindot;
				}
			}

			/* Calculate radius from brightness */
			return rad * cR / 100;
		}

		private void DrawAACircle(DrawSetting ds, double x, double y, double dr)
		{
			// 원의 반지름 - 반올림 추가
			double r = GetAARadius(ds, x, y, dr);

			if (r == 0) return; // Nothing has to be printed

			// Dots entirely outside the picture are skipped.
			if (x + r < 0 || x - r >= gray_width || y + r < 0 || y - r >= gray_height)
			{
				return; // not on the real image
			}
			
			/* for small area, always blend each pixel. */
			bool bigsmooth = (r <= 3 ? false : true);
			
			const int samples = 4; // antialiasing count
			bool[] dotmap = new bool[samples];

			int param;
			
			double top;
			double left;
			double right;
			double bottom;
			
			double _x; // temp value
			double _y; // temp value
			double _dx; // temp value
			double _dy; // temp value
			
			left = Math.Floor(x - r);
			top = Math.Floor(y - r);
			// The +0.5 widens the box so the partly covered last column and row are included.
			right = Math.Floor(x + r + 0.5);
			bottom = Math.Floor(y + r + 0.5);

			double r2 = r * r; // r^2이 된다.

			for (double _dbx = left; _dbx <= right; _dbx++)
			{
				_x = Math.Pow(_dbx - x, 2);
				_dx = Math.Pow(_dbx - x + 1, 2);
				
				for (double _dby = top; _dby <= bottom; _dby++)
				{
					_y = Math.Pow(_dby - y, 2);
					_dy = Math.Pow(_dby - y + 1, 2);

					// 타원 Length 공식으로 그려짐
					Array.Clear(dotmap, 0, samples);
					if (!bigsmooth)
					{
						dotmap[0] = true;
					}
					else
					{
						// Tests the four corners of the pixel; all inside means the pixel is fully
						// covered.
						if (_x + _y <= r2)
						{
							dotmap[0] = true;
						}

						if (_dx + _y <= r2)
						{
							dotmap[1] = true;
						}

						if (_x + _dy <= r2)
						{
							dotmap[2] = true;
						}

						if (_dx + _dy <= r2)
						{
							dotmap[3] = true;
						}
					}

					// Generate a parameter for antialiasing
					param = 0;
					foreach (bool b in dotmap)
					{
						param += b ? 1 : 0;
					}
					
					// Draw a dot
					if (param == 0) continue; // No dot to be drawed
					else if (param == 4)
					{	
						// Complete pixel
						this.DrawPixel(ds, (int)_dbx, (int)_dby, 255);
					}
					else
					{
						// Blending part, brightness blending
						int brightness = 0;
						
						// 5×5 samples at 0.2 px. For example, 13 of 25 inside gives 255*13/25 =
						// 132.
						for (double m = 0; m < 1.0; m += 0.2)
							for (double n = 0; n < 1.0; n += 0.2)
								if (Math.Pow(_dbx + m - x, 2) + Math.Pow(_dby + n - y, 2) < r2)
									brightness++;

						// DrawPixel adds, so partial edges of neighbouring dots sum.
						DrawPixel(ds, (int)_dbx, (int)_dby, (byte)(255 * brightness / 25));
					}
				}
			}
		}

		/// <summary>
		/// Always returns true; errors come back in e.Result.
		/// </summary>
		public bool SaveImage(string path, ImageType type, object option, RunWorkerCompletedEventHandler oncomplete)
		{
			BackgroundWorker bw = new BackgroundWorker();
			
			bw.DoWork += SaveImageWork;
			bw.RunWorkerCompleted += oncomplete;

			// The order must match the unpacking in SaveImageWork.
			bw.RunWorkerAsync(new object[] { path, type, option });
			
			return true;
		}
		
		private void SaveImageWork(object sender, DoWorkEventArgs e)
		{
			object[] args = (object[])e.Argument;
			string path = (string)args[0];
			ImageType type = (ImageType)args[1];
			object option = args[2];

			// Create a pixel format
			System.Windows.Media.PixelFormat pf = System.Windows.Media.PixelFormats.Default;
			
			if (resimage.PixelFormat == PixelFormat.Format1bppIndexed)
			{
				pf = System.Windows.Media.PixelFormats.Indexed1;
			}
			else if (resimage.PixelFormat == PixelFormat.Format8bppIndexed)
			{
				pf = System.Windows.Media.PixelFormats.Indexed8;
			}

			// create a palette
			List<System.Windows.Media.Color> colors = new List<System.Windows.Media.Color>();
			// Copies resimage's palette, so colours set by ConvertColor are saved.
			foreach (System.Drawing.Color color in resimage.Palette.Entries)
			{
				colors.Add(System.Windows.Media.Color.FromRgb(color.R, color.G, color.B));
			}

			BitmapPalette palette = new BitmapPalette(colors);

			// The lock is released in finally, after encoding or on error.
			BitmapData bmdata = resimage.LockBits(new System.Drawing.Rectangle(0, 0, resimage.Width, resimage.Height),
			                                      ImageLockMode.ReadOnly, resimage.PixelFormat);
			
			BitmapSource source
				= BitmapSource.Create(resimage.Width,
			                          resimage.Height,
			                          resimage.HorizontalResolution,
			                          resimage.VerticalResolution,
			                          pf, palette,
			                          bmdata.Scan0,
			                          bmdata.Stride * bmdata.Height,
			                          bmdata.Stride);
			
			ProgressFileStream fs = null;
			// Create a file
			try
			{
				fs = new ProgressFileStream(path, FileMode.Create);
				
				BitmapEncoder encoder;
				switch (type)
				{
					case ImageType.GIF:
						encoder = new GifBitmapEncoder();
						break;
					case ImageType.PNG:
						encoder = new PngBitmapEncoder();
						((PngBitmapEncoder)encoder).Interlace = (PngInterlaceOption)option;
						break;
					case ImageType.JPEG:
						encoder = new JpegBitmapEncoder();
						((JpegBitmapEncoder)encoder).QualityLevel = (int)option;
						break;
					case ImageType.TIFF:
						encoder = new TiffBitmapEncoder();
						((TiffBitmapEncoder)encoder).Compression = (TiffCompressOption)option;
						break;
					case ImageType.HDP:
						encoder = new WmpBitmapEncoder();
						((WmpBitmapEncoder)encoder).ImageQualityLevel = (float)option;
						break;
					default: //BMP
						encoder = new BmpBitmapEncoder();
						break;
				}

				encoder.Frames.Add(BitmapFrame.Create(source));
				encoder.Save(fs);
			}
			catch (Exception ex)
			{
				e.Result = ex;
			}
			finally
			{
				// unlock the resimage, dispose
				resimage.UnlockBits(bmdata);
				if (fs != null)
				{
					fs.Close();
				}
			}
		}
	}
}
