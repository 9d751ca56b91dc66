namespace ManagedCxImage
{
	public unsafe partial class MiniCxImg
	{
		/// <summary>
		/// Decodes image bytes (PCX, BMP, ...); null when the bytes are no image.
		/// </summary>
		public static MiniCxImg Load(byte[] data)
		{
			CxImage* cix = Module1.CxDecode(data);
			return cix == null ? null : new MiniCxImg(cix);
		}

		/// <summary>
		/// Monochrome PCX bytes of the image, reduced to 1 bpp first when it has more.
		/// </summary>
		public byte[] GetBytesForMonochromoPCX()
		{
			if (!IsMonochrome())
				ConvertMonochrome();
			return Module1.CxEncodeMonoPcx(m_pCix);
		}

		private void apg()
		{
			if (m_pCix != null)
				Module1.CxDelete(m_pCix);
			m_pCix = null;
		}
	}
}
