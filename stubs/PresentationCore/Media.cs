// Stands in for WPF's PresentationCore imaging (System.Windows.Media), which Mono
// does not have: colours and pixel formats, handed on to System.Drawing's formats.
namespace System.Windows.Media
{
    /// <summary>
    /// Unlike WPF's Color, this struct keeps only the four byte channels and defines no == operator
    /// or scRGB values.
    /// </summary>
    public struct Color
    {
        public byte A { get; set; }
        public byte R { get; set; }
        public byte G { get; set; }
        public byte B { get; set; }

        public static Color FromRgb(byte r, byte g, byte b)
        {
            return new Color { A = 255, R = r, G = g, B = b };
        }
    }

    public struct PixelFormat
    {
        internal readonly System.Drawing.Imaging.PixelFormat Gdi;

        internal PixelFormat(System.Drawing.Imaging.PixelFormat gdi)
        {
            Gdi = gdi;
        }

        public int BitsPerPixel
        {
            get { return System.Drawing.Image.GetPixelFormatSize(Gdi); }
        }

        public static bool operator ==(PixelFormat left, PixelFormat right)
        {
            return left.Gdi == right.Gdi;
        }

        public static bool operator !=(PixelFormat left, PixelFormat right)
        {
            return left.Gdi != right.Gdi;
        }
    }

    public static class PixelFormats
    {
        public static PixelFormat Default { get { return new PixelFormat(System.Drawing.Imaging.PixelFormat.DontCare); } }
        public static PixelFormat Indexed1 { get { return new PixelFormat(System.Drawing.Imaging.PixelFormat.Format1bppIndexed); } }
        public static PixelFormat Indexed8 { get { return new PixelFormat(System.Drawing.Imaging.PixelFormat.Format8bppIndexed); } }
        public static PixelFormat Bgra32 { get { return new PixelFormat(System.Drawing.Imaging.PixelFormat.Format32bppArgb); } }
    }
}
