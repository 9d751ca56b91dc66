/*
 * Wraps a native CxImage pointer and passes it to unmanaged Module1 functions for drawing,
 * monochrome checks and conversion, and size queries; Dispose(true) triggers cleanup through apg.
 */
using System;
using System.Runtime.InteropServices;

namespace ManagedCxImage
{
	public unsafe partial class MiniCxImg : IDisposable
	{
		/// <summary>
		/// Assigned only by the private constructor, so instances are created from within the
		/// partial class.
		/// </summary>
		private CxImage* m_pCix;

		private MiniCxImg(CxImage* _cix)
		{
			m_pCix = _cix;
		}

		public int Draw(IntPtr ip)
		{
			// The IntPtr is reinterpreted as HDC__* without any checks.
			int num = Module1.anh(m_pCix, (HDC__*)(void*)ip, 0, 0);
			return num;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsMonochrome()
		{
			int num;
			// Only a result of exactly 1 yields true.
			if (Module1.agc(m_pCix) == 1)
			{
				num = 1;
			}
			else
			{
				num = 0;
			}
			bool result = (byte)num != 0;
			return result;
		}

		public void ConvertMonochrome()
		{
			Module1.amw(m_pCix, 1u, true, 0, 0u);
		}

		public int GetWidth()
		{
			int num = (int)Module1.afz(m_pCix);
			return num;
		}

		public int GetHeight()
		{
			int num = (int)Module1.afy(m_pCix);
			return num;
		}

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// With disposing false, nothing is done.
			if (disposing)
			{
				apg();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			// Cleanup has already run, so finalization is suppressed.
			GC.SuppressFinalize(this);
		}
	}
}
