// Stand-in for the native CxImage library that MiniCxImg and Module1.cs call. A CxImage holds a
// GCHandle to a managed CxPicture. It decodes PCX (1-bit, 8-bit palette, 24-bit) itself and hands
// every other format (BMP first of all) to System.Drawing; it reports size and bits per pixel,
// reduces to 1 bpp, draws to an HDC and encodes monochrome PCX: what the jobs reach.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
#pragma warning disable 0649

internal struct CxImage
{
	internal IntPtr picture;
}

[StructLayout(LayoutKind.Sequential, Size = 24)]
internal struct CImageIterator
{
}

internal struct tagRGBQUAD
{
	internal byte rgbBlue, rgbGreen, rgbRed, rgbReserved;
}

/// <summary>
/// The pixels of a CxImage: rows top-down, each padded to 4 bytes; 1 bpp (MSB first, a set bit
/// is white) or 24 bpp (blue, green, red). The rows are pinned so that aer can hand out pointers.
/// </summary>
internal sealed class CxPicture
{
	internal readonly int Width, Height, Bpp, Stride;
	internal readonly byte[] Bits;
	internal GCHandle Pin;

	internal CxPicture(int width, int height, int bpp)
	{
		Width = width;
		Height = height;
		Bpp = bpp;
		Stride = (width * bpp + 31) / 32 * 4;
		Bits = new byte[Stride * height];
		Pin = GCHandle.Alloc(Bits, GCHandleType.Pinned);
	}

	internal int Gray(int x, int y)
	{
		int i = y * Stride;
		if (Bpp == 1)
			return (Bits[i + x / 8] & (0x80 >> (x % 8))) != 0 ? 255 : 0;
		i += x * 3;
		return (Bits[i] * 114 + Bits[i + 1] * 587 + Bits[i + 2] * 299) / 1000;
	}

	internal void SetRgb(int x, int y, int r, int g, int b)
	{
		int i = y * Stride + x * 3;
		Bits[i] = (byte)b;
		Bits[i + 1] = (byte)g;
		Bits[i + 2] = (byte)r;
	}

	/// <summary>Black and white at gray level 128, spreading the error (Floyd-Steinberg) when asked.</summary>
	internal CxPicture ToMonochrome(bool errorDiffusion)
	{
		var res = new CxPicture(Width, Height, 1);
		int[] cur = new int[Width + 2], next = new int[Width + 2];
		for (int y = 0; y < Height; y++)
		{
			int[] t = cur;
			cur = next;
			next = t;
			Array.Clear(next, 0, next.Length);
			for (int x = 0; x < Width; x++)
			{
				int g = Gray(x, y) + (errorDiffusion ? cur[x + 1] / 16 : 0);
				if (g >= 128)
					res.Bits[y * res.Stride + x / 8] |= (byte)(0x80 >> (x % 8));
				int e = g >= 128 ? g - 255 : g;
				cur[x + 2] += e * 7;
				next[x] += e * 3;
				next[x + 1] += e * 5;
				next[x + 2] += e;
			}
		}
		return res;
	}

	internal static CxPicture FromBitmap(Bitmap src)
	{
		int w = src.Width, h = src.Height;
		var res = new CxPicture(w, h, 24);
		using (var argb = new Bitmap(src))
		{
			BitmapData d = argb.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
			for (int y = 0; y < h; y++)
			{
				for (int x = 0; x < w; x++)
				{
					// Transparent pixels are laid over white paper.
					int c = Marshal.ReadInt32(d.Scan0, y * d.Stride + x * 4), a = (c >> 24) & 255;
					res.SetRgb(x, y, Over(c >> 16, a), Over(c >> 8, a), Over(c, a));
				}
			}
			argb.UnlockBits(d);
		}
		return Image.GetPixelFormatSize(src.PixelFormat) == 1 ? res.Swap(res.ToMonochrome(false)) : res;
	}

	private static int Over(int c, int a)
	{
		return ((c & 255) * a + 255 * (255 - a)) / 255;
	}

	/// <summary>Frees this picture's rows and gives back other.</summary>
	internal CxPicture Swap(CxPicture other)
	{
		Pin.Free();
		return other;
	}

	internal Bitmap ToBitmap()
	{
		var bmp = new Bitmap(Width, Height, PixelFormat.Format32bppArgb);
		BitmapData d = bmp.LockBits(new Rectangle(0, 0, Width, Height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
		for (int y = 0; y < Height; y++)
		{
			for (int x = 0; x < Width; x++)
			{
				int i = y * Stride + x * 3;
				int c = Bpp == 1 ? Gray(x, y) * 0x010101 : Bits[i] | Bits[i + 1] << 8 | Bits[i + 2] << 16;
				Marshal.WriteInt32(d.Scan0, y * d.Stride + x * 4, c | unchecked((int)0xFF000000));
			}
		}
		bmp.UnlockBits(d);
		return bmp;
	}

	/// <summary>PCX with RLE: 1 bit in 1 plane, 8 bits in 1 plane (palette at the end) or 3 planes.</summary>
	internal static CxPicture DecodePcx(byte[] b)
	{
		if (b.Length < 128 || b[0] != 0x0A || b[2] != 1)
			return null;
		int bits = b[3], planes = b[65], bpl = U16(b, 66);
		int w = U16(b, 8) - U16(b, 4) + 1, h = U16(b, 10) - U16(b, 6) + 1;
		bool mono = bits == 1 && planes == 1, pal = bits == 8 && planes == 1 && b.Length > 128 + 769 && b[b.Length - 769] == 0x0C;
		if (w <= 0 || h <= 0 || bpl * 8 < w * bits || !(mono || pal || bits == 8 && planes == 3))
			return null;
		int line = bpl * planes;
		byte[] raw = new byte[line * h];
		for (int i = 128, n = 0; n < raw.Length && i < b.Length;)
		{
			int v = b[i++], count = 1;
			if ((v & 0xC0) == 0xC0 && i < b.Length)
			{
				count = v & 0x3F;
				v = b[i++];
			}
			while (count-- > 0 && n < raw.Length)
				raw[n++] = (byte)v;
		}
		var res = new CxPicture(w, h, mono ? 1 : 24);
		for (int y = 0; y < h; y++)
		{
			int s = y * line;
			if (mono)
				Array.Copy(raw, s, res.Bits, y * res.Stride, Math.Min(bpl, res.Stride));
			else
				for (int x = 0; x < w; x++)
				{
					int p = b.Length - 768 + raw[s + x] * 3;
					if (pal)
						res.SetRgb(x, y, b[p], b[p + 1], b[p + 2]);
					else
						res.SetRgb(x, y, raw[s + x], raw[s + bpl + x], raw[s + 2 * bpl + x]);
				}
		}
		return res;
	}

	/// <summary>1 bpp PCX (version 5, RLE, palette black and white); bits past the width are white.</summary>
	internal byte[] EncodeMonoPcx()
	{
		int bpl = (Width + 15) / 16 * 2;
		var ms = new MemoryStream();
		byte[] head = new byte[128];
		head[0] = 0x0A;
		head[1] = 5;
		head[2] = 1;
		head[3] = 1;
		Put16(head, 8, Width - 1);
		Put16(head, 10, Height - 1);
		Put16(head, 12, 96);
		Put16(head, 14, 96);
		head[19] = head[20] = head[21] = 255;
		head[65] = 1;
		Put16(head, 66, bpl);
		head[68] = 1;
		ms.Write(head, 0, head.Length);
		byte[] row = new byte[bpl];
		for (int y = 0; y < Height; y++)
		{
			for (int i = 0; i < bpl; i++)
			{
				int left = Width - i * 8;
				row[i] = left <= 0 ? (byte)0xFF : (byte)(Bits[y * Stride + i] | (left >= 8 ? 0 : 0xFF >> left));
			}
			for (int i = 0, n; i < bpl; i += n)
			{
				for (n = 1; i + n < bpl && n < 63 && row[i + n] == row[i]; n++)
				{
				}
				if (n > 1 || row[i] >= 0xC0)
					ms.WriteByte((byte)(0xC0 | n));
				ms.WriteByte(row[i]);
			}
		}
		return ms.ToArray();
	}

	private static int U16(byte[] b, int i)
	{
		return b[i] | b[i + 1] << 8;
	}

	private static void Put16(byte[] b, int i, int v)
	{
		b[i] = (byte)v;
		b[i + 1] = (byte)(v >> 8);
	}
}

internal unsafe partial class Module1
{
	private static CxPicture Picture(CxImage* image)
	{
		return (CxPicture)GCHandle.FromIntPtr(image->picture).Target;
	}

	/// <summary>Decodes an image; null when the bytes hold none.</summary>
	internal static CxImage* CxDecode(byte[] data)
	{
		CxPicture pic;
		try
		{
			pic = CxPicture.DecodePcx(data);
			if (pic == null)
				using (var bmp = new Bitmap(new MemoryStream(data)))
					pic = CxPicture.FromBitmap(bmp);
		}
		catch
		{
			return null;
		}
		var image = (CxImage*)Marshal.AllocHGlobal(sizeof(CxImage));
		image->picture = GCHandle.ToIntPtr(GCHandle.Alloc(pic));
		return image;
	}

	internal static void CxDelete(CxImage* image)
	{
		GCHandle h = GCHandle.FromIntPtr(image->picture);
		((CxPicture)h.Target).Pin.Free();
		h.Free();
		Marshal.FreeHGlobal((IntPtr)image);
	}

	/// <summary>Monochrome PCX bytes of a 1 bpp image.</summary>
	internal static byte[] CxEncodeMonoPcx(CxImage* image)
	{
		return Picture(image).EncodeMonoPcx();
	}

	internal static uint afz(CxImage* image)
	{
		return (uint)Picture(image).Width;
	}

	internal static uint afy(CxImage* image)
	{
		return (uint)Picture(image).Height;
	}

	internal static int agc(CxImage* image)
	{
		return Picture(image).Bpp;
	}

	internal static uint aga(CxImage* image)
	{
		return (uint)Picture(image).Stride;
	}

	internal static byte* aer(CxImage* image, uint row)
	{
		CxPicture p = Picture(image);
		return (byte*)p.Pin.AddrOfPinnedObject() + row * p.Stride;
	}

	/// <summary>DecreaseBpp: only 1 bit (black and white) is supported; ppal is ignored.</summary>
	internal static bool amw(CxImage* image, uint nbit, bool errordiffusion, int ppal, uint clrimportant)
	{
		if (nbit != 1)
			return false;
		CxPicture p = Picture(image);
		GCHandle h = GCHandle.FromIntPtr(image->picture);
		if (p.Bpp != 1)
			h.Target = p.Swap(p.ToMonochrome(errordiffusion));
		return true;
	}

	/// <summary>Draws the image at x, y onto the device context.</summary>
	internal static int anh(CxImage* image, HDC__* hdc, int x, int y)
	{
		using (Bitmap bmp = Picture(image).ToBitmap())
		using (Graphics g = Graphics.FromHdc((IntPtr)hdc))
			g.DrawImageUnscaled(bmp, x, y);
		return 1;
	}

	/// <summary>COLORREF (0x00BBGGRR) to RGBQUAD.</summary>
	internal static tagRGBQUAD aki(uint c)
	{
		return new tagRGBQUAD { rgbRed = (byte)c, rgbGreen = (byte)(c >> 8), rgbBlue = (byte)(c >> 16) };
	}

	/// <summary>HSL (hue, saturation, lightness in red, green, blue, 0-255) to RGB.</summary>
	internal static tagRGBQUAD yn(tagRGBQUAD hsl)
	{
		float h = hsl.rgbRed * 360f / 255f, s = hsl.rgbGreen / 255f, l = hsl.rgbBlue / 255f;
		float m2 = l <= 0.5f ? l * (1 + s) : l + s - l * s, m1 = 2 * l - m2;
		return new tagRGBQUAD
		{
			rgbRed = (byte)(255 * (s == 0 ? l : HueToRgb(m1, m2, h + 120))),
			rgbGreen = (byte)(255 * (s == 0 ? l : HueToRgb(m1, m2, h))),
			rgbBlue = (byte)(255 * (s == 0 ? l : HueToRgb(m1, m2, h - 120)))
		};
	}
}
