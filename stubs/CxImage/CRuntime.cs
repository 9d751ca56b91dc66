// Stand-in for the Visual C++ runtime and C++ standard library that Module1.cs (the compiler-made
// glue of MiniCxImg) calls: the native types it names, the start-up/exit and lock hooks, operator
// new/delete and the C math functions. The hooks are plain stand-ins (nothing calls them in the
// jobs); the math goes to System.Math.
using System;
using System.Runtime.InteropServices;
#pragma warning disable 0649

internal enum __enative_startup_state
{
	__uninitialized,
	__initializing,
	__initialized
}

internal struct HDC__
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct ac
{
}

namespace j
{
	internal class ThisModule
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 4)]
	internal struct LanguageSupport
	{
	}

	internal class Progress
	{
		internal enum State
		{
			NotStarted,
			Started,
			Finished
		}
	}
}

namespace std
{
	internal struct _Container_base_aux
	{
	}

	internal struct _Aux_cont
	{
	}

	internal struct _Iterator_base_aux
	{
	}

	internal struct ay
	{
	}

	internal struct bt
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 40)]
	internal struct logic_error
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 40)]
	internal struct runtime_error
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct _Fac_node
	{
	}

	internal struct locale
	{
		internal struct facet
		{
		}
	}
}

internal unsafe partial class Module1
{
	internal static uint __native_dllmain_reason = uint.MaxValue;
	internal static uint __native_vcclrit_reason = uint.MaxValue;
	internal static __enative_startup_state __native_startup_state;
	internal static bool lf, ls, lt, lu, md;
	internal static int la, lk, lv, ps;
	internal static j.Progress.State ld, li, ln, lq;
	internal static std._Fac_node* nz;
	internal static void* pr;
	internal static uint po, __exit_list_size_app_domain;
	internal static delegate*<void>* pp, pq, __onexitbegin_app_domain, __onexitend_app_domain;
	private static object lockObject;

	internal static bool uy() { return false; }
	internal static bool uz() { return false; }
	internal static void vc() { }
	internal static void vq(j.LanguageSupport* languageSupport) { }
	internal static void vt() { }
	internal static void _app_exit_callback() { }
	internal static void _exit_callback() { }
	internal static void _cexit() { }
	internal static void aoz(int kind) { }
	internal static void apa(int kind) { }
	internal static void ww(std._Fac_node* node) { }
	internal static void abort() { Environment.FailFast("abort"); }
	/// <summary>
	/// Returns 0, success, without keeping pf, so the function never runs; the C runtime calls a
	/// function registered this way when the app domain exits.
	/// </summary>
	internal static int _atexit_m_appdomain(delegate*<void> pf) { return 0; }
	/// <summary>
	/// Gives p back unchanged, whereas the C runtime's _encode_pointer returns an encoded value
	/// that only _decode_pointer turns back into p.
	/// </summary>
	internal static void* _encode_pointer(void* p) { return p; }
	internal static sbyte* aox(std.ay* s) { return null; }
	internal static void aos(EventHandler handler) { AppDomain.CurrentDomain.DomainUnload += handler; }
	internal static void aop(string message, Exception inner) { throw new TypeLoadException(message, inner); }
	internal static void aor(Exception inner, Exception outer) { throw new TypeLoadException(outer?.Message, inner); }

	internal static void xe(object value) { lockObject = value; }
	internal static object xf() { return lockObject; }
	internal static void xg() { lockObject = null; }

	internal static void* @new(uint size) { return (void*)Marshal.AllocHGlobal((int)size); }
	internal static void delete(void* p) { Marshal.FreeHGlobal((IntPtr)p); }

	internal static double floor(double x) { return Math.Floor(x); }
	internal static double ceil(double x) { return Math.Ceiling(x); }
	internal static double fabs(double x) { return Math.Abs(x); }
	internal static double sqrt(double x) { return Math.Sqrt(x); }
	internal static double exp(double x) { return Math.Exp(x); }
	internal static double sin(double x) { return Math.Sin(x); }
	internal static double cos(double x) { return Math.Cos(x); }
}
