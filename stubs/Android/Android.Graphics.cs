// Stand-in for the Android framework (Mono.Android): Android.Graphics and .Drawables, holding only
// what this app calls. A Bitmap is the encoded picture (PNG/JPEG/GIF bytes) with its size read from
// the header; it is stored as it came (no scaling, rotating or re-encoding).
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Android.Runtime;

namespace Android.Graphics
{
    public enum TypefaceStyle { Normal = 0, Bold = 1, Italic = 2, BoldItalic = 3 }
    public enum Format { Unknown = 0, Rgba8888 = 1, Rgbx8888 = 2, Rgb888 = 3, Rgb565 = 4, Opaque = -1, Transparent = -2, Translucent = -3 }

    public struct Color : IEquatable<Color>
    {
        readonly int argb;
        public Color(int argb) { this.argb = argb; }
        public Color(int r, int g, int b) : this(r, g, b, 255) { }
        public Color(int r, int g, int b, int a) { argb = (a << 24) | (r << 16) | (g << 8) | b; }
        public static Color ParseColor(string colorString)
        {
            // Only #RRGGBB and #AARRGGBB parse here; Android also accepts color names such as
            // "red" or "gray", which this stub throws on.
            if (!colorString.StartsWith("#")) throw new ArgumentException("Unknown color");
            var value = Convert.ToUInt32(colorString.Substring(1), 16);
            if (colorString.Length == 7) value |= 0xFF000000;
            else if (colorString.Length != 9) throw new ArgumentException("Unknown color");
            return new Color(unchecked((int)value));
        }
        public static explicit operator int(Color color) => color.argb;
        public static bool operator ==(Color a, Color b) => a.argb == b.argb;
        public static bool operator !=(Color a, Color b) => a.argb != b.argb;
        public bool Equals(Color other) => argb == other.argb;
        public override bool Equals(object obj) => obj is Color c && c.argb == argb;
        public override int GetHashCode() => argb;
        public override string ToString() => "#" + argb.ToString("X8");

        public static Color Black => new Color(unchecked((int)0xFF000000));
        public static Color White => new Color(unchecked((int)0xFFFFFFFF));
        public static Color Gray => new Color(unchecked((int)0xFF808080));
        public static Color LightGray => new Color(unchecked((int)0xFFD3D3D3));
        public static Color Red => new Color(unchecked((int)0xFFFF0000));
        public static Color Green => new Color(unchecked((int)0xFF008000));
        public static Color Orange => new Color(unchecked((int)0xFFFFA500));
        public static Color Transparent => new Color(0x00FFFFFF);
    }

    // ARGB pixels (decoded from PNG); a JPEG or GIF keeps its bytes and header size only.
    public sealed class Bitmap : Java.Lang.Object
    {
        readonly int[] pixels;
        readonly byte[] data;
        internal Bitmap(int[] pixels, int width, int height) { this.pixels = pixels; Width = width; Height = height; }
        internal Bitmap(byte[] data, int width, int height) { this.data = data; Width = width; Height = height; }
        public int Width { get; }
        public int Height { get; }
        /// <summary>
        /// Frees and marks nothing, so the bitmap stays usable afterwards, whereas Android's
        /// recycled bitmap throws on later pixel access.
        /// </summary>
        public void Recycle() { }
        int[] Pixels => pixels ?? throw new NotSupportedException("Only PNG pictures have pixels here.");
        public void GetPixels(int[] pixels, int offset, int stride, int x, int y, int width, int height)
        {
            // There is no bounds check: an x + width past the right edge reads on into the next
            // row, where Android throws IllegalArgumentException.
            for (int row = 0; row < height; row++) Array.Copy(Pixels, (y + row) * Width + x, pixels, offset + row * stride, width);
        }
        // Always written as PNG (a JPEG that was never decoded as it came).
        public bool Compress(CompressFormat format, int quality, Stream stream)
        {
            var bytes = pixels == null ? data : Png(Width, Height, pixels);
            stream.Write(bytes, 0, bytes.Length);
            return true;
        }
        // Crops and turns by the matrix's rotation (a multiple of 90 degrees).
        public static Bitmap CreateBitmap(Bitmap source, int x, int y, int width, int height, Matrix m, bool filter)
        {
            // A JPEG or GIF comes back as the same object, neither cropped nor turned, unlike
            // Android, which always applies the crop.
            if (source.pixels == null) return source;
            var crop = new int[width * height];
            source.GetPixels(crop, 0, width, x, y, width, height);
            var turns = (((int)Math.Round((m?.Rotation ?? 0) / 90)) % 4 + 4) % 4;
            for (int t = 0; t < turns; t++)
            {
                var turned = new int[crop.Length];
                for (int r = 0; r < height; r++) for (int c = 0; c < width; c++) turned[c * height + (height - 1 - r)] = crop[r * width + c];
                crop = turned;
                (width, height) = (height, width);
            }
            return new Bitmap(crop, width, height);
        }
        public static Bitmap CreateBitmap(int width, int height, Config config) => new Bitmap(new int[width * height], width, height);
        public static Bitmap CreateBitmap(int[] colors, int width, int height, Config config) => new Bitmap((int[])colors.Clone(), width, height);
        public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter)
        {
            // The filter argument is ignored and pixels are picked nearest-neighbour, where
            // Android filters when asked. For example, scaling 4 wide to 2 picks columns 0*4/2 = 0
            // and 1*4/2 = 2. A JPEG or GIF comes back unscaled.
            if (src.pixels == null) return src;
            var scaled = new int[dstWidth * dstHeight];
            for (int y = 0; y < dstHeight; y++) for (int x = 0; x < dstWidth; x++) scaled[y * dstWidth + x] = src.pixels[y * src.Height / dstHeight * src.Width + x * src.Width / dstWidth];
            return new Bitmap(scaled, dstWidth, dstHeight);
        }

        // RGBA, 8 bits per channel, no filter.
        internal static byte[] Png(int width, int height, int[] argb)
        {
            var raw = new MemoryStream();
            for (int i = 0; i < argb.Length; i++)
            {
                if (i % width == 0) raw.WriteByte(0);
                int c = argb[i];
                raw.Write(new[] { (byte)(c >> 16), (byte)(c >> 8), (byte)c, (byte)(c >> 24) });
            }
            var z = new MemoryStream();
            using (var zlib = new ZLibStream(z, CompressionLevel.Fastest, true)) raw.WriteTo(zlib);
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            Chunk(png, "IHDR", BigEndian(width).Concat(BigEndian(height)).Concat(new byte[] { 8, 6, 0, 0, 0 }).ToArray());
            Chunk(png, "IDAT", z.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }
        static byte[] BigEndian(int v) => new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v };
        static void Chunk(Stream s, string type, byte[] data)
        {
            var body = System.Text.Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            uint crc = 0xFFFFFFFF;
            foreach (var b in body)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            s.Write(BigEndian(data.Length));
            s.Write(body);
            s.Write(BigEndian((int)~crc));
        }

        // 8-bit gray, gray+alpha, RGB or RGBA, not interlaced; null for other PNGs.
        internal static int[] DecodePng(byte[] d, out int width, out int height)
        {
            width = height = 0;
            int depth = 0, colorType = 0, interlace = 0, pos = 8;
            var idat = new MemoryStream();
            while (pos + 8 <= d.Length)
            {
                int len = (d[pos] << 24) | (d[pos + 1] << 16) | (d[pos + 2] << 8) | d[pos + 3];
                var type = System.Text.Encoding.ASCII.GetString(d, pos + 4, 4);
                if (type == "IHDR")
                {
                    width = (d[pos + 8] << 24) | (d[pos + 9] << 16) | (d[pos + 10] << 8) | d[pos + 11];
                    height = (d[pos + 12] << 24) | (d[pos + 13] << 16) | (d[pos + 14] << 8) | d[pos + 15];
                    depth = d[pos + 16]; colorType = d[pos + 17]; interlace = d[pos + 20];
                }
                else if (type == "IDAT") idat.Write(d, pos + 8, len);
                else if (type == "IEND") break;
                pos += 12 + len;
            }
            int channels = colorType switch { 0 => 1, 2 => 3, 4 => 2, 6 => 4, _ => 0 };
            if (depth != 8 || interlace != 0 || channels == 0) return null;
            var raw = new MemoryStream();
            idat.Position = 0;
            using (var zlib = new ZLibStream(idat, CompressionMode.Decompress)) zlib.CopyTo(raw);
            var r = raw.ToArray();
            int stride = width * channels, p = 0;
            var prev = new byte[stride];
            var cur = new byte[stride];
            var argb = new int[width * height];
            for (int y = 0; y < height; y++)
            {
                int filter = r[p++];
                for (int i = 0; i < stride; i++)
                {
                    int a = i >= channels ? cur[i - channels] : 0, b = prev[i], c = i >= channels ? prev[i - channels] : 0;
                    int pa = Math.Abs(b - c), pb = Math.Abs(a - c), pc = Math.Abs(a + b - 2 * c);
                    int predictor = filter switch { 1 => a, 2 => b, 3 => (a + b) / 2, 4 => pa <= pb && pa <= pc ? a : pb <= pc ? b : c, _ => 0 };
                    cur[i] = (byte)(r[p++] + predictor);
                }
                for (int x = 0; x < width; x++)
                {
                    int o = x * channels;
                    int red = cur[o], green = channels >= 3 ? cur[o + 1] : red, blue = channels >= 3 ? cur[o + 2] : red;
                    int alpha = channels == 4 ? cur[o + 3] : channels == 2 ? cur[o + 1] : 255;
                    argb[y * width + x] = (alpha << 24) | (red << 16) | (green << 8) | blue;
                }
                (prev, cur) = (cur, prev);
            }
            return argb;
        }

        public sealed class Config : Java.Lang.Object
        {
            Config() { }
            public static Config Argb8888 { get; } = new Config();
        }

        public sealed class CompressFormat : Java.Lang.Object
        {
            CompressFormat() { }
            public static CompressFormat Png { get; } = new CompressFormat();
            public static CompressFormat Jpeg { get; } = new CompressFormat();
        }
    }

    public static class BitmapFactory
    {
        public static Bitmap DecodeFile(string pathName) => File.Exists(pathName) ? Decode(File.ReadAllBytes(pathName)) : null;
        public static Bitmap DecodeByteArray(byte[] data, int offset, int length) => Decode(data.Skip(offset).Take(length).ToArray());
        // There are no drawable files: a resource decodes to a white pixel.
        public static Bitmap DecodeResource(Android.Content.Res.Resources res, int id) => Bitmap.CreateBitmap(new[] { -1 }, 1, 1, Bitmap.Config.Argb8888);

        static Bitmap Decode(byte[] data)
        {
            if (!Size(data, out var width, out var height)) return null;
            var pixels = data[0] == 137 ? Bitmap.DecodePng(data, out width, out height) : null;
            return pixels != null ? new Bitmap(pixels, width, height) : new Bitmap(data, width, height);
        }

        // PNG (IHDR), GIF (logical screen) or JPEG (the first SOFn marker).
        static bool Size(byte[] d, out int width, out int height)
        {
            width = height = 0;
            if (d.Length > 24 && d[0] == 137 && d[1] == 80 && d[2] == 78 && d[3] == 71)
            {
                width = (d[16] << 24) | (d[17] << 16) | (d[18] << 8) | d[19];
                height = (d[20] << 24) | (d[21] << 16) | (d[22] << 8) | d[23];
                return true;
            }
            if (d.Length > 10 && d[0] == 'G' && d[1] == 'I' && d[2] == 'F')
            {
                width = d[6] | (d[7] << 8);
                height = d[8] | (d[9] << 8);
                return true;
            }
            if (d.Length > 4 && d[0] == 0xFF && d[1] == 0xD8)
            {
                for (int i = 2; i + 9 < d.Length;)
                {
                    if (d[i] != 0xFF) { i++; continue; }
                    int marker = d[i + 1];
                    if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                    {
                        height = (d[i + 5] << 8) | d[i + 6];
                        width = (d[i + 7] << 8) | d[i + 8];
                        return true;
                    }
                    if (marker == 0xD8 || marker == 0x01 || (marker >= 0xD0 && marker <= 0xD7) || marker == 0xFF) { i += marker == 0xFF ? 1 : 2; continue; }
                    i += 2 + ((d[i + 2] << 8) | d[i + 3]);
                }
            }
            return false;
        }
    }

    public class ColorFilter : Java.Lang.Object { }

    public class Shader : Java.Lang.Object
    {
        public sealed class TileMode : Java.Lang.Object
        {
            TileMode() { }
            public static TileMode Clamp { get; } = new TileMode();
            public static TileMode Repeat { get; } = new TileMode();
        }
    }

    public class BitmapShader : Shader
    {
        public BitmapShader(Bitmap bitmap, TileMode tileX, TileMode tileY) { }
    }

    public class Paint : Java.Lang.Object
    {
        public bool AntiAlias { get; set; }
        /// <summary>
        /// Starts as 0, which is transparent, where a new Android Paint is opaque black.
        /// </summary>
        public Color Color { get; set; }
        public float StrokeWidth { get; set; }
        /// <summary>
        /// Kept apart from Color in this stub. In Android, setting Alpha changes the alpha of
        /// Color, and setting Color sets Alpha.
        /// </summary>
        public int Alpha { get; set; } = 255;
        public Shader SetShader(Shader shader) => shader;
        public ColorFilter SetColorFilter(ColorFilter filter) => filter;
    }

    // Draws nothing: the app's own drawing code (SignaturePadView, CircleDrawable) keeps what it needs.
    public class Canvas : Java.Lang.Object
    {
        public Canvas(Bitmap bitmap) { Width = bitmap.Width; Height = bitmap.Height; }
        public int Width { get; }
        public int Height { get; }
        public void DrawCircle(float cx, float cy, float radius, Paint paint) { }
        public void DrawLine(float startX, float startY, float stopX, float stopY, Paint paint) { }
    }

    public class Matrix : Java.Lang.Object
    {
        public float Rotation { get; private set; }
        /// <summary>
        /// Only sums the degrees, which CreateBitmap rounds to quarter turns, where Android
        /// composes a full transform about the origin.
        /// </summary>
        public bool PostRotate(float degrees) { Rotation += degrees; return true; }
    }

    public class Rect : Java.Lang.Object
    {
        public int Top, Bottom;
    }

    public sealed class Typeface : Java.Lang.Object
    {
        Typeface() { }
        public static Typeface DefaultBold { get; } = new Typeface();
    }
}

namespace Android.Graphics.Drawables
{
    // Names the image it stands for: a resource id, a Uri or a bitmap.
    public class Drawable : Java.Lang.Object
    {
        public int ResourceId { get; set; }
        public Android.Net.Uri Uri { get; set; }
        public virtual int IntrinsicWidth => -1;
        public virtual int IntrinsicHeight => -1;
        public virtual int Opacity => (int)Format.Opaque;
        public virtual void SetAlpha(int alpha) { }
        public virtual void SetColorFilter(ColorFilter colorFilter) { }
        public virtual void Draw(Canvas canvas) { }
        public void SetBounds(int left, int top, int right, int bottom) { }
    }

    public class BitmapDrawable : Drawable
    {
        public BitmapDrawable(Bitmap bitmap) { Bitmap = bitmap; }
        /// <summary>
        /// The res argument is ignored, so IntrinsicWidth and IntrinsicHeight are the raw pixel
        /// size, where Android scales them by the density of res.
        /// </summary>
        public BitmapDrawable(Android.Content.Res.Resources res, Bitmap bitmap) : this(bitmap) { }
        public Bitmap Bitmap { get; }
        public override int IntrinsicWidth => Bitmap.Width;
        public override int IntrinsicHeight => Bitmap.Height;
    }
}
