using System.Drawing.Imaging;

namespace BrameNia.Scaleing
{
	/// <summary>
	/// Whether a special figure is drawn normally or inverted.
	/// </summary>
	internal enum SfPositioning { Normal, Inverted }
	internal enum SfDataType { ASCII, Digits, BCD }
}
