// Stands in for WPF's PresentationCore imaging (System.Windows.Media.Imaging), which
// Mono does not have: pictures are encoded by System.Drawing (libgdiplus), HD Photo
// by JxrEncApp of Debian's libjxr-tools.
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;

namespace System.Windows.Media.Imaging
{
    public enum PngInterlaceOption
    {
        Default,
        On,
        Off
    }

    public enum TiffCompressOption
    {
        Default,
        None,
        Ccitt3,
        Ccitt4,
        Lzw,
        Rle,
        Zip
    }

    public abstract class BitmapEncoder
    {
        private readonly ImageFormat format;
        private readonly List<BitmapFrame> frames = new List<BitmapFrame>();

        internal BitmapEncoder(ImageFormat format)
        {
            this.format = format;
        }

        public IList<BitmapFrame> Frames
        {
            get { return frames; }
        }

        /// <summary>
        /// Only the first frame is written, while WPF writes every frame to multi-frame formats.
        /// With no frames this throws ArgumentOutOfRangeException where WPF throws
        /// InvalidOperationException, and a second Save is allowed although WPF refuses it.
        /// </summary>
        public void Save(Stream stream)
        {
            using (Bitmap bmp = frames[0].ToBitmap())
            {
                Encode(bmp, stream);
            }
        }

        internal virtual void Encode(Bitmap bmp, Stream stream)
        {
            bmp.Save(stream, format);
        }
    }

    public sealed class BmpBitmapEncoder : BitmapEncoder
    {
        public BmpBitmapEncoder() : base(ImageFormat.Bmp) { }
    }

    public sealed class GifBitmapEncoder : BitmapEncoder
    {
        public GifBitmapEncoder() : base(ImageFormat.Gif) { }
    }

    public sealed class PngBitmapEncoder : BitmapEncoder
    {
        public PngBitmapEncoder() : base(ImageFormat.Png) { }

        /// <summary>
        /// Kept for the caller: libgdiplus writes every PNG without interlace.
        /// </summary>
        public PngInterlaceOption Interlace { get; set; }
    }

    public sealed class JpegBitmapEncoder : BitmapEncoder
    {
        public JpegBitmapEncoder() : base(ImageFormat.Jpeg) { }

        /// <summary>
        /// Starts at 0 and accepts any value here, while WPF starts at 75 and throws for values
        /// outside 1 to 100.
        /// </summary>
        public int QualityLevel { get; set; }

        internal override void Encode(Bitmap bmp, Stream stream)
        {
            ImageCodecInfo codec = Array.Find(ImageCodecInfo.GetImageEncoders(), c => c.FormatID == ImageFormat.Jpeg.Guid);
            EncoderParameters parameters = new EncoderParameters(1);
            parameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)QualityLevel);
            bmp.Save(stream, codec, parameters);
        }
    }

    public sealed class TiffBitmapEncoder : BitmapEncoder
    {
        public TiffBitmapEncoder() : base(ImageFormat.Tiff) { }

        /// <summary>
        /// Kept for the caller: libgdiplus writes every TIFF uncompressed, whatever it is given.
        /// </summary>
        public TiffCompressOption Compression { get; set; }

        internal override void Encode(Bitmap bmp, Stream stream)
        {
            using (Bitmap rgb = BitmapSource.Redraw(bmp, System.Drawing.Imaging.PixelFormat.Format24bppRgb))
            {
                base.Encode(rgb, stream);
            }
        }
    }

    public sealed class WmpBitmapEncoder : BitmapEncoder
    {
        public WmpBitmapEncoder() : base(ImageFormat.Bmp) { }

        /// <summary>
        /// Starts at 0 and is passed unchecked to JxrEncApp as -q, while WPF starts at 0.9 and
        /// accepts only 0 to 1.
        /// </summary>
        public float ImageQualityLevel { get; set; }

        internal override void Encode(Bitmap bmp, Stream stream)
        {
            string tmp = Path.GetTempFileName();
            try
            {
                using (Bitmap rgb = BitmapSource.Redraw(bmp, System.Drawing.Imaging.PixelFormat.Format24bppRgb))
                {
                    rgb.Save(tmp + ".bmp", ImageFormat.Bmp);
                }
                ProcessStartInfo psi = new ProcessStartInfo("JxrEncApp",
                    string.Format(CultureInfo.InvariantCulture, "-i \"{0}.bmp\" -o \"{0}.hdp\" -q {1}", tmp, ImageQualityLevel));
                psi.UseShellExecute = false;
                psi.RedirectStandardOutput = true;
                psi.RedirectStandardError = true;
                using (Process p = Process.Start(psi))
                {
                    string output = p.StandardOutput.ReadToEnd() + p.StandardError.ReadToEnd();
                    p.WaitForExit();
                    if (p.ExitCode != 0)
                    {
                        throw new IOException("JxrEncApp failed: " + output);
                    }
                }
                using (FileStream hdp = File.OpenRead(tmp + ".hdp"))
                {
                    hdp.CopyTo(stream);
                }
            }
            finally
            {
                File.Delete(tmp);
                File.Delete(tmp + ".bmp");
                File.Delete(tmp + ".hdp");
            }
        }
    }
}
