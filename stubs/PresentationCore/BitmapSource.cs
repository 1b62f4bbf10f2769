// Stands in for WPF's PresentationCore imaging (System.Windows.Media.Imaging), which
// Mono does not have: pictures are decoded by System.Drawing (libgdiplus) and kept
// as pixels in their own layout.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using Color = System.Windows.Media.Color;
using PixelFormat = System.Windows.Media.PixelFormat;

namespace System.Windows.Media.Imaging
{
    public enum BitmapCreateOptions
    {
        None
    }

    public enum BitmapCacheOption
    {
        Default
    }

    public sealed class BitmapPalette
    {
        public BitmapPalette(IList<Color> colors)
        {
            Colors = new List<Color>(colors);
        }

        public IList<Color> Colors { get; private set; }
    }

    public class BitmapSource
    {
        internal readonly byte[] pixels;
        internal readonly int stride;

        internal BitmapSource(int width, int height, double dpiX, double dpiY, PixelFormat format,
                              BitmapPalette palette, byte[] pixels, int stride)
        {
            PixelWidth = width;
            PixelHeight = height;
            DpiX = dpiX;
            DpiY = dpiY;
            Format = format;
            Palette = palette;
            this.pixels = pixels;
            this.stride = stride;
        }

        internal BitmapSource(BitmapSource source)
            : this(source.PixelWidth, source.PixelHeight, source.DpiX, source.DpiY, source.Format,
                   source.Palette, source.pixels, source.stride)
        {
        }

        public int PixelWidth { get; private set; }
        public int PixelHeight { get; private set; }
        public double DpiX { get; private set; }
        public double DpiY { get; private set; }
        public PixelFormat Format { get; private set; }
        public BitmapPalette Palette { get; private set; }

        public static BitmapSource Create(int pixelWidth, int pixelHeight, double dpiX, double dpiY,
                                          PixelFormat pixelFormat, BitmapPalette palette,
                                          IntPtr buffer, int bufferSize, int stride)
        {
            // bufferSize bytes are copied as given, without being checked against stride times
            // height, a check WPF makes before it throws.
            byte[] pixels = new byte[bufferSize];
            Marshal.Copy(buffer, pixels, 0, bufferSize);
            return new BitmapSource(pixelWidth, pixelHeight, dpiX, dpiY, pixelFormat, palette, pixels, stride);
        }

        public void CopyPixels(Array pixels, int stride, int offset)
        {
            // When the two strides differ, only the shorter row is copied, with no error; WPF
            // throws when the caller's stride is too small for a row.
            int row = Math.Min(stride, this.stride);
            for (int y = 0; y < PixelHeight; y++)
            {
                Buffer.BlockCopy(this.pixels, y * this.stride, pixels, offset + y * stride, row);
            }
        }

        /// <summary>
        /// Reads a decoded picture: indexed, 24-bit BGR and 32-bit BGRA stay as they are,
        /// any other layout becomes 32-bit BGRA.
        /// </summary>
        internal static BitmapSource FromBitmap(Bitmap bmp)
        {
            Rectangle rect = new Rectangle(0, 0, bmp.Width, bmp.Height);
            switch (bmp.PixelFormat)
            {
                case System.Drawing.Imaging.PixelFormat.Format1bppIndexed:
                case System.Drawing.Imaging.PixelFormat.Format4bppIndexed:
                case System.Drawing.Imaging.PixelFormat.Format8bppIndexed:
                case System.Drawing.Imaging.PixelFormat.Format24bppRgb:
                case System.Drawing.Imaging.PixelFormat.Format32bppArgb:
                    break;
                default:
                    using (Bitmap argb = Redraw(bmp, System.Drawing.Imaging.PixelFormat.Format32bppArgb))
                    {
                        return FromBitmap(argb);
                    }
            }

            BitmapData data = bmp.LockBits(rect, ImageLockMode.ReadOnly, bmp.PixelFormat);
            byte[] pixels = new byte[data.Stride * data.Height];
            Marshal.Copy(data.Scan0, pixels, 0, pixels.Length);
            bmp.UnlockBits(data);

            List<Color> colors = new List<Color>();
            foreach (System.Drawing.Color c in bmp.Palette.Entries)
            {
                colors.Add(new Color { A = c.A, R = c.R, G = c.G, B = c.B });
            }

            // A picture that carries no resolution is taken as 96 dpi.
            float dpiX = bmp.HorizontalResolution > 0 ? bmp.HorizontalResolution : 96;
            float dpiY = bmp.VerticalResolution > 0 ? bmp.VerticalResolution : 96;
            return new BitmapSource(bmp.Width, bmp.Height, dpiX, dpiY, new PixelFormat(bmp.PixelFormat),
                                    new BitmapPalette(colors), pixels, data.Stride);
        }

        /// <summary>
        /// Draws a picture into a copy of another layout, at the same resolution where it has one.
        /// </summary>
        internal static Bitmap Redraw(Bitmap bmp, System.Drawing.Imaging.PixelFormat format)
        {
            Bitmap copy = new Bitmap(bmp.Width, bmp.Height, format);
            if (bmp.HorizontalResolution > 0 && bmp.VerticalResolution > 0)
            {
                copy.SetResolution(bmp.HorizontalResolution, bmp.VerticalResolution);
            }
            using (Graphics g = Graphics.FromImage(copy))
            {
                g.DrawImage(bmp, new Rectangle(0, 0, bmp.Width, bmp.Height));
            }
            return copy;
        }

        /// <summary>
        /// Makes a System.Drawing bitmap of this picture's format and palette.
        /// </summary>
        internal Bitmap ToBitmap()
        {
            Bitmap bmp = new Bitmap(PixelWidth, PixelHeight, Format.Gdi);
            BitmapData data = bmp.LockBits(new Rectangle(0, 0, PixelWidth, PixelHeight),
                                           ImageLockMode.WriteOnly, bmp.PixelFormat);
            for (int y = 0; y < PixelHeight; y++)
            {
                Marshal.Copy(pixels, y * stride, data.Scan0 + y * data.Stride, Math.Min(stride, data.Stride));
            }
            bmp.UnlockBits(data);

            if (Format.BitsPerPixel <= 8)
            {
                ColorPalette palette = bmp.Palette;
                for (int i = 0; i < palette.Entries.Length && i < Palette.Colors.Count; i++)
                {
                    Color c = Palette.Colors[i];
                    palette.Entries[i] = System.Drawing.Color.FromArgb(c.A, c.R, c.G, c.B);
                }
                bmp.Palette = palette;
            }
            bmp.SetResolution((float)DpiX, (float)DpiY);
            return bmp;
        }
    }

    public sealed class BitmapFrame : BitmapSource
    {
        internal BitmapFrame(BitmapSource source)
            : base(source)
        {
        }

        public static BitmapFrame Create(BitmapSource source)
        {
            return new BitmapFrame(source);
        }
    }

    /// <summary>
    /// A picture redrawn in another pixel format.
    /// </summary>
    public sealed class FormatConvertedBitmap : BitmapSource
    {
        /// <summary>
        /// destinationPalette and alphaThreshold are ignored here, whereas WPF uses the palette
        /// when it converts to an indexed format.
        /// </summary>
        public FormatConvertedBitmap(BitmapSource source, PixelFormat destinationFormat,
                                     BitmapPalette destinationPalette, double alphaThreshold)
            : base(Convert(source, destinationFormat))
        {
        }

        private static BitmapSource Convert(BitmapSource source, PixelFormat format)
        {
            using (Bitmap bmp = source.ToBitmap())
            using (Bitmap copy = Redraw(bmp, format.Gdi))
            {
                return FromBitmap(copy);
            }
        }
    }

    public sealed class BitmapDecoder
    {
        public ReadOnlyCollection<BitmapFrame> Frames { get; private set; }

        /// <summary>
        /// createOptions and cacheOption are ignored. Only one frame is made, unlike WPF, whose
        /// decoder lists every frame of a multi-frame file such as a TIFF.
        /// </summary>
        public static BitmapDecoder Create(Stream bitmapStream, BitmapCreateOptions createOptions,
                                           BitmapCacheOption cacheOption)
        {
            // Read the whole stream first, so that the caller's stream sees every read.
            MemoryStream ms = new MemoryStream();
            bitmapStream.CopyTo(ms);
            using (Bitmap bmp = new Bitmap(ms))
            {
                return new BitmapDecoder { Frames = new ReadOnlyCollection<BitmapFrame>(new[] { new BitmapFrame(BitmapSource.FromBitmap(bmp)) }) };
            }
        }
    }
}
