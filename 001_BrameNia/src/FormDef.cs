using System.Windows.Forms;
using System.Drawing.Imaging;

namespace BrameNia
{
	/// <summary>
	/// Whether the printer feeds plain paper or gapped labels.
	/// </summary>
	public enum PrintMode { Paper, Label }
}

namespace BrameNia.Forming
{
	public enum TextPosition { Left, Right, Center, NoText }

	/// <summary>
	/// Normal is written as ZT and Fliped as ZB.
	/// </summary>
	public enum PrintDirection { Normal, Fliped }

	public enum FormItemKind { Line, Rect, Frame, BarCode, Text, Graphic, UNDEFINED }

	public enum FormItemColor { Black, White, XOR }

	public interface IColored
	{
		FormItemColor FIColor { get; set; }
	}

	public interface IThick
	{
		int Thickness { get; set; }
	}
}
