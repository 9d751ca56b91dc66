using System;
using System.IO;

using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using ManagedCxImage;

using BrameNia.Utils;

namespace BrameNia{
public class MonoPCX{
	// converts image to monochrome PCX bytes, null on failure
	public static Byte[] GetBytes(Image image)
	{
		try{
			MiniCxImg img = CiwFromImage(image);
			return img.GetBytesForMonochromoPCX();
		}catch{;}
		return null;
	}

	// loads image file, throws on errors
	public static Image LoadUnsafe(string fileName)
	{
		int nBytes = (int)(new FileInfo(fileName)).Length;
		// Files over 2 MiB are refused before the whole file is read into one array.
		if (nBytes > 2 * 1024 * 1024)
			throw new Exception(L._("Image file: {0} to big", fileName));
	   
		byte[] ImgBytes = new byte[nBytes];
		Stream fs = null;
		try{
			fs = new BufferedStream(new FileStream(fileName, FileMode.Open, FileAccess.Read));
			// A single Read call may return fewer than nBytes, so reading goes on to the end.
			int read = 0, n;
			while (read < nBytes && (n = fs.Read(ImgBytes, read, nBytes - read)) > 0)
				read += n;
		} finally {
			if (fs != null)
				fs.Close();
		}
		Image res = Load(ImgBytes);
		if (res == null) 
			throw new Exception(L._("Failed to load image from file {0}", fileName));
		return res;
	}

	// loads and decodes any image array
	public static Image Load(Byte[] barr){
		MiniCxImg img = LoadSomehow(barr);
		if (img == null)
			return null;		// failed to all methods
		// Shows a message box, so this must run where a UI thread can show dialogs.
		if (!img.IsMonochrome()){	// not monochrome -> convert 
			MessageBox.Show(L._("Image will be scaled down to 1 Bpp"), L._("Too many bits per pixel"));
			img.ConvertMonochrome();
		}
		return AsImage(img);
	}

	// tries CxImage first, then falls back to .NET image loading
	private static MiniCxImg LoadSomehow(Byte[] barr){
		try{ // try CxImage
			// A null return falls through to the .NET decoder just as an exception does.
			MiniCxImg img = MiniCxImg.Load(barr);
			if (img != null) 
				return img;			// loaded by CxImage: success!
		} catch {;}
		// try .NET iamge class 
		System.Drawing.Image i = null;
		try{
			i = Image.FromStream(new MemoryStream(barr)); 
		}catch{;}
		if (i == null) 
			return null;	// failed completly 
		return CiwFromImage(i);
	}

	private static MiniCxImg CiwFromImage(Image img){
		try{
			// image -> BMP -> CxImage
			MemoryStream ms = new MemoryStream();
			// Saving as BMP gives MiniCxImg a format it can load whatever the source format was.
			img.Save(ms, ImageFormat.Bmp);
			ms.Flush();
			ms.Seek(0, SeekOrigin.Begin);
			return MiniCxImg.Load(ms.ToArray());
		}catch{;}
		return null;

	}
	
	/// <summary>
	/// Each RGB channel becomes 1 - value while alpha is kept, so white turns black and black turns
	/// white.
	/// </summary>
	private static float[][]  cmarr = {	
			new float[] {-1,0,0,0,0}, 
			new float[] {0,-1,0,0,0},
			new float[] {0,0,-1,0,0}, 
			new float[] {0,0,0,1,0},
			new float[] {1,1,1,0,1} 
		};
	
	// CxImage -> .NET image
	private static Image AsImage(MiniCxImg ciw){
		int width = ciw.GetWidth();
		int height = ciw.GetHeight();
		Bitmap img = new Bitmap(width, height);
		Graphics g = Graphics.FromImage(img);
		IntPtr hdc = g.GetHdc();
		ciw.Draw(hdc);
		g.ReleaseHdc(hdc);
		g.Flush();
		g.Dispose();
		return img;
	}

	public static Image Invert(Image img){
		Bitmap res = new Bitmap(img.Width, img.Height);
		Graphics g = Graphics.FromImage(res );
		Rectangle srcRect = new Rectangle(0, 0, img.Width, img.Height);
		ColorMatrix cm = new ColorMatrix(cmarr);
		ImageAttributes ia = new ImageAttributes();
		ia.SetColorMatrix(cm);
		g.DrawImage(img, srcRect, 0, 0, srcRect.Width, 
			srcRect.Height, GraphicsUnit.Pixel, ia);
		g.Flush();
		g.Dispose();
		ia.Dispose();
		return res;
	}
}
}
