/*
 * Holds the module's startup, shutdown, locking and image-processing helpers, all as static
 * members sharing static fields. Initialize, Cleanup, DomainUnload and UninitializeDefaultDomain
 * share the counter lv: each successful Initialize adds one, and each teardown path subtracts one
 * and calls vt when it reaches zero. A lock object is reference-counted through ps, and the
 * at-exit tables are allocated only once that lock exists. Native structs are read and written at
 * fixed byte offsets with 4-byte int pointers, so every layout here assumes 32-bit pointers. The
 * image code copies pixel columns, runs FFT and DFT transforms, and builds a Gaussian kernel that
 * BlurLine applies.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Threading;

internal partial class Module1
{
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsInDllMain()
	{
		// uint.MaxValue is treated as "no reason recorded", so any other value counts as being
		// inside the call.
		bool result = Module1.__native_dllmain_reason != uint.MaxValue;
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsInProcessAttach()
	{
		// Reason 1 is the attach case; IsSafeForManagedCode rejects this same value.
		bool result = Module1.__native_dllmain_reason == 1U;
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsInProcessDetach()
	{
		// Reason 0 is the detach case, the other value IsSafeForManagedCode rejects.
		bool result = Module1.__native_dllmain_reason == 0U;
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsInVcclrit()
	{
		bool result = Module1.__native_vcclrit_reason != uint.MaxValue;
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsSafeForManagedCode()
	{
		// Outside the call entirely, managed code may run.
		if (Module1.__native_dllmain_reason == uint.MaxValue)
		{
			return true;
		}
		// A recorded vcclrit reason overrides the dllmain check.
		if (Module1.__native_vcclrit_reason != uint.MaxValue)
		{
			return true;
		}
		// Inside the call, only reasons other than 1 and 0 are allowed; for example, reason 2
		// yields true and reason 1 yields false.
		return Module1.__native_dllmain_reason != 1U && Module1.__native_dllmain_reason != 0U;
	}

	internal static unsafe int DoNothing(void* cookie)
	{
		GC.KeepAlive(int.MaxValue);
		return 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool NeedsInitialization()
	{
		// True when uy() holds and ls is still false, or when uz() holds, lu is false and the
		// startup state is still at its default value.
		bool flag = (Module1.uy() && !Module1.ls) || (Module1.uz() && !Module1.lu && Module1.__native_startup_state == default(__enative_startup_state));
		return flag;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool NeedsUninitialization()
	{
		return Module1.lt;
	}

	internal static void ResetUnloadHandlerState()
	{
		// Clearing lk makes DomainUnload skip its body until lk is set again.
		Module1.lk = 0;
	}

	internal static void ResetUnloadInProgress()
	{
		// Reopens the one-shot gate that DomainUnload closes with Interlocked.Exchange.
		Module1.la = 0;
	}

	internal static void ResetInitializedFlag()
	{
		Module1.lf = false;
	}

	internal static void ResetVtablesState()
	{
		Module1.ln = default(j.Progress.State);
	}

	internal static void ResetNativeState()
	{
		Module1.li = default(j.Progress.State);
	}

	internal static void ResetPerProcessState()
	{
		Module1.lq = default(j.Progress.State);
	}

	internal static void ResetPerAppDomainState()
	{
		Module1.ld = default(j.Progress.State);
	}

	internal unsafe static void InitializeDefaultAppDomain(j.LanguageSupport* languageSupport)
	{
		// The message is stored before the step runs, so if it throws, Initialize's catch reports
		// this text through GetStringRoot.
		Module1.AssignStringRoot((ac*)languageSupport, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
		Module1.vc();
	}

	[DebuggerStepThrough]
	internal unsafe static void InitializeUninitializer(j.LanguageSupport* languageSupport)
	{
		// Replaces the stored failure message before the unload handler is registered through aos.
		Module1.AssignStringRoot((ac*)languageSupport, "The C++ module failed to load during registration for the unload events.\n");
		Module1.aos(new EventHandler(Module1.DomainUnload));
	}

	internal static void RunAppExitCallbacks()
	{
		Module1._app_exit_callback();
	}

	internal unsafe static int UninitializeDefaultDomain(void* cookie)
	{
		// Runs the exit callbacks, then clears ls; _cexit runs and the startup state resets only
		// when md is set, and md is then cleared so this part cannot run twice.
		Module1._exit_callback();
		Module1.ls = false;
		if (Module1.md)
		{
			Module1._cexit();
			Module1.__native_startup_state = default(__enative_startup_state);
			Module1.md = false;
		}
		Module1.lu = false;
		return 0;
	}

	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[PrePrepareMethod]
	internal static void DomainUnload(object source, EventArgs arguments)
	{
		// Runs only when lk is nonzero and la was 0; the exchange sets la to 1, so concurrent or
		// repeated unload events run the body at most once until ResetUnloadInProgress.
		if (Module1.lk != 0 && Interlocked.Exchange(ref Module1.la, 1) == 0)
		{
			// The decrement result is captured before the callbacks run, so vt is called only by
			// the caller that brought lv to zero.
			bool flag = Interlocked.Decrement(ref Module1.lv) == 0;
			Module1._app_exit_callback();
			if (flag)
			{
				Module1.vt();
			}
		}
	}

	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[DebuggerStepThrough]
	internal unsafe static void Cleanup(j.LanguageSupport* languageSupport, Exception innerException)
	{
		try
		{
			// Mirrors the increment in Initialize; only the call that brings lv to zero calls vt.
			bool flag = Interlocked.Decrement(ref Module1.lv) == 0;
			Module1.RunAppExitCallbacks();
			if (flag)
			{
				Module1.vt();
			}
		}
		catch (Exception outerException)
		{
			// Failures during cleanup go to aor together with the exception that caused the
			// cleanup.
			Module1.aor(innerException, outerException);
		}
		catch
		{
			Module1.aor(innerException, null);
		}
	}

	[DebuggerStepThrough]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal unsafe static void Initialize(j.LanguageSupport* languageSupport)
	{
		bool flag = false;
		// The increment and flag sit in the finally of an empty try, so an asynchronous exception
		// cannot land between them and leave lv raised while flag is still false.
		RuntimeHelpers.PrepareConstrainedRegions();
		try
		{
			Module1.AssignStringRoot((ac*)languageSupport, "The C++ module failed to load.\n");
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
			}
			finally
			{
				Interlocked.Increment(ref Module1.lv);
				flag = true;
			}
			// If vq throws, the catch undoes the increment through Cleanup and then passes the
			// most recently stored message to aop.
			Module1.vq(languageSupport);
		}
		catch (Exception outerException)
		{
			// Cleanup runs only when the increment happened, which keeps lv balanced.
			if (flag)
			{
				Module1.Cleanup(languageSupport, outerException);
			}
			Module1.aop(Module1.GetStringRoot((ac*)languageSupport), outerException);
		}
		catch
		{
			if (flag)
			{
				Module1.Cleanup(languageSupport, null);
			}
			Module1.aop(Module1.GetStringRoot((ac*)languageSupport), (Exception)null);
		}
	}

	internal unsafe static j.LanguageSupport* ConstructLanguageSupport(j.LanguageSupport* languageSupport)
	{
		Module1.ConstructStringRoot((ac*)languageSupport);
		return languageSupport;
	}

	internal unsafe static void DestructLanguageSupport(j.LanguageSupport* languageSupport)
	{
		Module1.DestructStringRoot((ac*)languageSupport);
	}

	[DebuggerStepThrough]
	internal unsafe static ac* ConstructStringRoot(ac* thisArgument)
	{
		// Allocates a GCHandle with no target and stores it as a 32-bit int in the struct's first
		// 4 bytes; AssignStringRoot, GetStringRoot and DestructStringRoot all read it back from
		// there, so this must run first.
		IntPtr value = (IntPtr)GCHandle.Alloc(null);
		*(int*)thisArgument = (int)value.ToPointer();
		return thisArgument;
	}

	[DebuggerStepThrough]
	internal unsafe static void DestructStringRoot(ac* thisArgument)
	{
		// Frees the handle and zeroes the slot; using the struct again requires a new
		// ConstructStringRoot.
		IntPtr intPtr = new IntPtr(*(int*)thisArgument);
		GCHandle handle = (GCHandle)intPtr;
		handle.Free();
		*(int*)thisArgument = 0;
	}

	[DebuggerStepThrough]
	internal unsafe static ac* AssignStringRoot(ac* thisArgument, string t)
	{
		IntPtr intPtr = new IntPtr(*(int*)thisArgument);
		GCHandle handle = (GCHandle)intPtr;
		// Only the handle's target changes; the slot keeps the same handle value.
		handle.Target = t;
		return thisArgument;
	}

	internal unsafe static string GetStringRoot(ac* thisArgument)
	{
		IntPtr intPtr = new IntPtr(*(int*)thisArgument);
		GCHandle handle = (GCHandle)intPtr;
		return (string)handle.Target;
	}

	[SpecialName]
	internal unsafe static std._Container_base_aux* AssignContainerBase(std._Container_base_aux* left, std._Container_base_aux* right)
	{
		// Returns left unchanged and copies nothing from right.
		return left;
	}

	internal unsafe static sbyte* LogicErrorWhat(std.logic_error* thisArgument)
	{
		// Reads the sub-object at byte offset 12 of the exception object and passes it to aox.
		sbyte* result = Module1.aox((std.ay*)((byte*)thisArgument + 12));
		return result;
	}

	internal unsafe static sbyte* RuntimeErrorWhat(std.runtime_error* thisArgument)
	{
		return Module1.aox((std.ay*)((byte*)thisArgument + 12));
	}

	internal unsafe static void _AtModuleExit_m(delegate*<void> pf)
	{
		// A nonzero return from the registration aborts the process.
		if (Module1._atexit_m_appdomain(pf) != 0)
		{
			Module1.abort();
		}
	}

	internal unsafe static std._Fac_node* ConstructFacetNode(std._Fac_node* thisArgument, std._Fac_node* _Nextarg, std.locale.facet* _Facptrarg)
	{
		*(int*)thisArgument = (int)_Nextarg;
		*(int*)((byte*)thisArgument + 4) = (int)_Facptrarg;
		return thisArgument;
	}

	internal unsafe static void _Fac_tidy_m()
	{
		bool flag = false;
		int num = 0;
		RuntimeHelpers.PrepareConstrainedRegions();
		try
		{
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
			}
			finally
			{
				// aoz is called inside a finally so that flag is set only once it has run; the
				// outer finally then calls apa only in that case, keeping the pair balanced.
				Module1.aoz(num);
				flag = true;
			}
			// Pops nodes from the head of the nz list, reading each next pointer from offset 0
			// before the node is deleted.
			while (Module1.nz != null)
			{
				std._Fac_node* ptr = Module1.nz;
				Module1.nz = (std._Fac_node*)(*(int*)Module1.nz);
				Module1.DeleteFacetNode(ptr, 1U);
			}
		}
		finally
		{
			if (flag)
			{
				Module1.apa(num);
			}
		}
	}

	internal unsafe static void* DeleteFacetNode(std._Fac_node* thisArgument, uint flags)
	{
		Module1.ww(thisArgument);
		// Bit 0 of flags decides whether the memory is freed as well; without it, only ww runs on
		// the node.
		if ((flags & 1U) != 0U)
		{
			Module1.delete((void*)thisArgument);
		}
		return (void*)thisArgument;
	}

	internal unsafe static void RegisterFacet(std.locale.facet* _Facptrarg)
	{
		// An empty list means this is the first registration, so the tidy routine is registered
		// once for module exit.
		if (Module1.nz == null)
		{
			Module1._AtModuleExit_m(&Module1._Fac_tidy_m);
		}
		// The new node is pushed at the head: it stores the old nz as next (offset 0) and the
		// facet (offset 4).
		std._Fac_node* ptr = (std._Fac_node*)Module1.@new(8U);
		bool flag = false;
		std._Fac_node* node;
		try
		{
			if (ptr != null)
			{
				*(int*)ptr = (int)Module1.nz;
				*(int*)((byte*)ptr + 4) = (int)_Facptrarg;
				node = ptr;
			}
			else
			{
				node = null;
			}
			flag = true;
		}
		finally
		{
			// If an exception stops the node setup before flag is set, the allocation is freed.
			if (!flag)
			{
				Module1.delete((void*)ptr);
			}
		}
		Module1.nz = node;
	}

	[SpecialName]
	internal unsafe static std.bt* AssignBt(std.bt* left, std.bt* right)
	{
		return left;
	}

	[DebuggerStepThrough]
	internal unsafe static ValueType GetLockHandle()
	{
		ValueType result;
		// A null pr yields null; otherwise pr is converted back into a boxed GCHandle.
		if (Module1.pr != null)
		{
			IntPtr intPtr = new IntPtr(Module1.pr);
			result = (ValueType)GCHandle.FromIntPtr(intPtr);
		}
		else
		{
			result = null;
		}
		return result;
	}

	[DebuggerStepThrough]
	internal unsafe static void SetLockObject(object value)
	{
		Module1.pr = null;
		Module1.xe(value);
	}

	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsLockInitialized()
	{
		bool result = Module1.xf() != null;
		return result;
	}

	[DebuggerStepThrough]
	internal unsafe static void AddLockRef()
	{
		// The first reference creates a fresh lock object and restarts ps at 0, so the count then
		// becomes 1.
		if (!Module1.IsLockInitialized())
		{
			object value = new object();
			Module1.pr = null;
			Module1.xe(value);
			Module1.ps = 0;
		}
		Module1.ps++;
	}

	[DebuggerStepThrough]
	internal static void RemoveLockRef()
	{
		// Same as ReleaseLock: reaching zero calls xg.
		Module1.ps--;
		if (Module1.ps == 0)
		{
			Module1.xg();
		}
	}

	[DebuggerStepThrough]
	internal static void EnterLock()
	{
		// Assumes the lock exists; TryEnterLock is the checked form.
		Monitor.Enter(Module1.xf());
	}

	[DebuggerStepThrough]
	internal static void ExitLock()
	{
		Monitor.Exit(Module1.xf());
	}

	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool TryEnterLock()
	{
		bool flag = false;
		// Enters only when a lock object exists, and reports whether it did.
		if (Module1.IsLockInitialized())
		{
			Monitor.Enter(Module1.xf());
			flag = true;
		}
		return flag;
	}

	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool TryExitLock()
	{
		bool flag = false;
		if (Module1.IsLockInitialized())
		{
			Monitor.Exit(Module1.xf());
			flag = true;
		}
		return flag;
	}

	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool EnsureLockInitialized()
	{
		Module1.AddLockRef();
		return Module1.IsLockInitialized();
	}

	[DebuggerStepThrough]
	internal static void ReleaseLock()
	{
		Module1.ps--;
		if (Module1.ps == 0)
		{
			Module1.xg();
		}
	}

	[DebuggerStepThrough]
	internal unsafe static int _initatexit_m()
	{
		bool flag = true;
		int result = 0;
		// The table is set up only when the lock exists; on success begin and end point to the
		// same encoded slot and capacity is 32 entries in 128 bytes, which is 4 bytes per entry.
		if (Module1.EnsureLockInitialized() == flag)
		{
			IntPtr intPtr = Marshal.AllocHGlobal(128);
			Module1.pp = (delegate*<void>*)Module1._encode_pointer(intPtr.ToPointer());
			Module1.pq = Module1.pp;
			Module1.po = 32U;
			result = 1;
		}
		return result;
	}

	[DebuggerStepThrough]
	internal unsafe static int _initatexit_app_domain()
	{
		bool flag = true;
		if (Module1.EnsureLockInitialized() == flag)
		{
			IntPtr intPtr = Marshal.AllocHGlobal(128);
			Module1.__onexitbegin_app_domain = (delegate*<void>*)Module1._encode_pointer(intPtr.ToPointer());
			Module1.__onexitend_app_domain = Module1.__onexitbegin_app_domain;
			Module1.__exit_list_size_app_domain = 32U;
		}
		// Returns 1 even when the lock was not initialized and no table was allocated.
		return 1;
	}

	[DebuggerStepThrough]
	internal static ModuleHandle GetThisModuleHandle()
	{
		return typeof(j.ThisModule).Module.ModuleHandle;
	}

	[DebuggerStepThrough]
	internal unsafe static delegate*<void*> ResolveFunctionPointer(delegate*<void*> methodToken)
	{
		ModuleHandle moduleHandle = Module1.GetThisModuleHandle();
		// The pointer value is used as a metadata token, resolved in this module, and turned into
		// a native entry point.
		RuntimeMethodHandle methodHandle = moduleHandle.ResolveMethodHandle((int)(void*)methodToken);
		IntPtr functionPointer = methodHandle.GetFunctionPointer();
		return (delegate*<void*>)functionPointer.ToPointer();
	}

	internal unsafe static CImageIterator* ConstructImageIterator(CImageIterator* thisArgument, CxImage* image)
	{
		*(int*)((byte*)thisArgument + 20) = (int)image;
		if (*(int*)((byte*)thisArgument + 20) != 0)
		{
			*(int*)((byte*)thisArgument + 16) = (int)Module1.aer((CxImage*)(*(int*)((byte*)thisArgument + 20)), 0U);
		}
		*(int*)((byte*)thisArgument + 4) = 0;
		*(int*)thisArgument = 0;
		*(int*)((byte*)thisArgument + 12) = 0;
		*(int*)((byte*)thisArgument + 8) = 0;
		return thisArgument;
	}

	internal unsafe static void SetIteratorRow(CImageIterator* thisArgument, int y)
	{
		CxImage* image = (CxImage*)(*(int*)((byte*)thisArgument + 20));
		// Out-of-range rows leave the iterator unchanged; otherwise the row pointer becomes the
		// row-0 address plus aga(image) times y.
		if (y < 0 || y > (int)Module1.afy(image))
		{
			return;
		}
		*(int*)((byte*)thisArgument + 4) = y;
		*(int*)((byte*)thisArgument + 16) = (int)(Module1.aer(image, 0U) + (int)Module1.aga(image) * y);
	}

	internal unsafe static byte* GetIteratorRow(CImageIterator* thisArgument, int n)
	{
		Module1.SetIteratorRow(thisArgument, n);
		// Returns the row pointer stored at offset 16, which is left unchanged when SetIteratorRow
		// rejects n.
		byte* result = (byte*)(*(int*)((byte*)thisArgument + 16));
		return result;
	}

	internal static float floorf(float _X)
	{
		float result = (float)Module1.floor((double)_X);
		return result;
	}

	/// <summary>
	/// The float overload goes through floorf, which calls the double floor and narrows the result.
	/// </summary>
	internal static float floor(float _X)
	{
		float result = Module1.floorf(_X);
		return result;
	}

	internal unsafe static int GetColumn(CImageIterator* thisArgument, byte* pCol, uint x)
	{
		int result;
		CxImage* image = (CxImage*)(*(int*)((byte*)thisArgument + 20));
		// Fails with 0 for a null buffer, fewer than 8 bits per pixel, or x past the column range.
		if (pCol == null || Module1.agc(image) < 8 || x >= Module1.afz(image))
		{
			result = 0;
		}
		else
		{
			uint num = Module1.afy(image);
			// Bytes per pixel come from the bit depth divided by 8; for example, 24 bits gives 3.
			byte de = (byte)(Module1.agc(image) >> 3);
			// pCol must hold afy(image) times de bytes, filled row 0 first, one pixel per row.
			for (uint num2 = 0U; num2 < num; num2++)
			{
				byte* ptr = (byte*)(Module1.aer(image, num2) + (int)(x * de));
				for (byte b = 0; b < de; b++)
				{
					*pCol = *ptr;
					pCol++;
					ptr++;
				}
			}
			result = 1;
		}
		return result;
	}

	internal unsafe static int SetColumn(CImageIterator* thisArgument, byte* pCol, uint x)
	{
		int result;
		CxImage* image = (CxImage*)(*(int*)((byte*)thisArgument + 20));
		// Same checks and buffer layout as GetColumn, but data is copied from pCol into the image.
		if (pCol == null || Module1.agc(image) < 8 || x >= Module1.afz(image))
		{
			result = 0;
		}
		else
		{
			uint num = Module1.afy(image);
			byte de = (byte)(Module1.agc(image) >> 3);
			for (uint num2 = 0U; num2 < num; num2++)
			{
				byte* ptr = (byte*)(Module1.aer(image, num2) + (int)(x * de));
				for (byte b = 0; b < de; b++)
				{
					*ptr = *pCol;
					ptr++;
					pCol++;
				}
			}
			result = 1;
		}
		return result;
	}

	internal static float HueToRgb(float n1, float n2, float hue)
	{
		// Only one 360 is added or subtracted, so hue is wrapped into range just once.
		if ((double)hue > 360.0)
		{
			hue = (float)((double)hue - 360.0);
		}
		else if ((double)hue < 0.0)
		{
			hue = (float)((double)hue + 360.0);
		}
		// Rises linearly from n1 to n2 below 60; for example, n1=0, n2=1, hue=30 gives 0.5.
		if ((double)hue < 60.0)
		{
			return (float)((double)n1 + ((double)n2 - (double)n1) * (double)hue / 60.0);
		}
		if ((double)hue < 180.0)
		{
			return n2;
		}
		// Falls back toward n1 between 180 and 240; for example, hue=200 with n1=0 and n2=1 gives
		// 40/60, about 0.667.
		if ((double)hue < 240.0)
		{
			return (float)((double)n1 + ((double)n2 - (double)n1) * (240.0 - (double)hue) / 60.0);
		}
		return n1;
	}

	internal static tagRGBQUAD HslToRgb(uint cHSLColor)
	{
		tagRGBQUAD result = Module1.yn(Module1.aki(cHSLColor));
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsPowerOf2(CxImage* thisArgument, int x)
	{
		int num = 0;
		// Finds the smallest power of two not below x; for example, x=6 stops at 8 and returns
		// false, x=8 returns true, and x of 1 or less returns x==1.
		while (1 << num < x)
		{
			num++;
		}
		return x == 1 << num;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool FFT(CxImage* thisArgument, int dir, int m, double* x, double* y)
	{
		// In-place radix-2 transform over n = 2^m points; x and y each need n entries.
		int num = 1 << m;
		int num2 = num >> 1;
		int i = 0;
		int num3;
		// Bit-reversal reorder, swapping each pair once (j<i); for example, with m=3, index 1
		// (001) swaps with 4 (100) and 3 (011) swaps with 6 (110).
		for (int j = 0; j < num - 1; j++)
		{
			if (j < i)
			{
				double num4 = x[j];
				double num5 = y[j];
				x[j] = x[i];
				y[j] = y[i];
				x[i] = num4;
				y[i] = num5;
			}
			num3 = num2;
			while (num3 <= i)
			{
				i -= num3;
				num3 >>= 1;
			}
			i += num3;
		}
		// The twiddle step starts at angle pi (cos -1, sin 0); each stage halves the angle using
		// half-angle square roots.
		double num6 = -1.0;
		double num7 = 0.0;
		int num8 = 1;
		for (int k = 0; k < m; k++)
		{
			num3 = num8;
			num8 <<= 1;
			double num9 = 1.0;
			double num10 = 0.0;
			for (i = 0; i < num3; i++)
			{
				// Butterfly: the partner num11 is num3 apart; it receives the difference and j
				// receives the sum.
				for (int j = i; j < num; j += num8)
				{
					int num11 = j + num3;
					double num12 = num9 * x[num11] - num10 * y[num11];
					double num13 = num9 * y[num11] + num10 * x[num11];
					x[num11] = x[j] - num12;
					y[num11] = y[j] - num13;
					x[j] = x[j] + num12;
					y[j] = y[j] + num13;
				}
				double num14 = num9 * num6 - num10 * num7;
				num10 = num9 * num7 + num10 * num6;
				num9 = num14;
			}
			num7 = Module1.sqrt((1.0 - num6) / 2.0);
			// The sine sign depends on dir, which selects the transform direction.
			if (dir == 1)
			{
				num7 = -num7;
			}
			num6 = Module1.sqrt((1.0 + num6) / 2.0);
		}
		// Only dir == 1 divides by n.
		if (dir == 1)
		{
			for (int j = 0; j < num; j++)
			{
				x[j] = x[j] / num;
				y[j] = y[j] / num;
			}
		}
		return true;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool DFT(CxImage* thisArgument, int dir, int m, double* x1, double* y1, double* x2, double* y2)
	{
		for (int i = 0; i < m; i++)
		{
			x2[i] = 0.0;
			y2[i] = 0.0;
			// Direct O(m^2) transform with angle -dir*2*pi*i/m; x2 and y2 take the sums and must
			// hold m entries.
			double num = -dir * 2.0 * 3.1415927410125732 * i / m;
			for (int j = 0; j < m; j++)
			{
				double num2 = Module1.cos(j * num);
				double num3 = Module1.sin(j * num);
				x2[i] = x2[i] + (x1[j] * num2 - y1[j] * num3);
				y2[i] = y2[i] + (x1[j] * num3 + y1[j] * num2);
			}
		}
		// Results are copied back into x1 and y1, divided by m when dir is 1.
		if (dir == 1)
		{
			for (int i = 0; i < m; i++)
			{
				x1[i] = x2[i] / m;
				y1[i] = y2[i] / m;
			}
		}
		else
		{
			for (int i = 0; i < m; i++)
			{
				x1[i] = x2[i];
				y1[i] = y2[i];
			}
		}
		return true;
	}

	internal unsafe static int GenerateConvolveMatrix(CxImage* thisArgument, float radius, float** cmatrix_p)
	{
		// Standard deviation becomes |radius|/2 + 0.25 and the sampling radius twice that; for
		// example, radius 2 gives 1.25 and 2.5, so the length is 2*ceil(2.0)+1 = 5.
		radius = (float)((float)Module1.fabs(0.5 * radius) + 0.25);
		float num = radius;
		radius = (float)((double)num * 2.0);
		int num2 = (int)(2.0 * Module1.ceil(radius - 0.5) + 1.0);
		if (num2 <= 0)
		{
			num2 = 1;
		}
		uint n2;
		// The byte count is clamped to uint.MaxValue when length*4 would overflow. The caller
		// takes ownership of the array returned through cmatrix_p.
		if ((uint)num2 <= 1073741823U)
		{
			n2 = (uint)num2 * 4U;
		}
		else
		{
			n2 = uint.MaxValue;
		}
		float* ptr = (float*)Module1.@new(n2);
		*cmatrix_p = ptr;
		float* ptr2 = *cmatrix_p;
		// Upper-half taps average 50 Gaussian samples spaced 0.02 apart starting past offset
		// index-center-0.5 and counted only inside the radius; for example, with length 5, index 3
		// starts at 0.5 and index 4 at 1.5.
		for (int num4 = num2 / 2 + 1; num4 < num2; num4++)
		{
			float num5 = (float)((float)num4 - (double)Module1.floor((float)(num2 / 2)) - 0.5);
			float num6 = 0f;
			for (int i = 1; i <= 50; i++)
			{
				if (num5 + 0.02 * i <= radius)
				{
					num6 += (float)Module1.exp(-(num5 + 0.02 * i) * (num5 + 0.02 * i) / (2.0 * num * num));
				}
			}
			ptr2[num4] = (float)(num6 / 50.0);
		}
		int j;
		// Mirrors the upper half onto the lower half; the center is written afterwards, so this
		// loop's copy of it is overwritten.
		for (j = 0; j <= num2 / 2; j++)
		{
			ptr2[j] = ptr2[num2 - 1 - j];
		}
		float num7 = 0f;
		for (int i = 0; i <= 50; i++)
		{
			num7 += (float)Module1.exp(-(0.5 + 0.02 * i) * (0.5 + 0.02 * i) / (2.0 * num * num));
		}
		ptr2[num2 / 2] = (float)(num7 / 51.0);
		float num8 = 0f;
		// Normalizes so the taps sum to 1, which lets BlurLine's middle section skip dividing by
		// the weight sum.
		for (j = 0; j < num2; j++)
		{
			num8 += ptr2[j];
		}
		for (j = 0; j < num2; j++)
		{
			ptr2[j] = ptr2[j] / num8;
		}
		return num2;
	}

	internal unsafe static float* GenerateLookupTable(CxImage* thisArgument, float* cmatrix, int cmatrix_length)
	{
		// Table entry [i*256+v] holds cmatrix[i]*v, so BlurLine can replace multiplying by a pixel
		// byte with a lookup; the size is clamped like the kernel's.
		uint n = (uint)(cmatrix_length * 256);
		uint n2;
		if (n <= 1073741823U)
		{
			n2 = n * 4U;
		}
		else
		{
			n2 = uint.MaxValue;
		}
		float* ptr = (float*)Module1.@new(n2);
		float* ptr2 = ptr;
		float* ptr3 = cmatrix;
		for (int i = 0; i < cmatrix_length; i++)
		{
			for (int j = 0; j < 256; j++)
			{
				*ptr2 = *ptr3 * j;
				ptr2++;
			}
			ptr3++;
		}
		float* result = ptr;
		return result;
	}

	internal unsafe static void BlurLine(CxImage* thisArgument, float* ctable, float* cmatrix, int cmatrix_length, byte* cur_col, byte* dest_col, int y, int bytes)
	{
		// j is the kernel half-width, y is the pixel count and bytes is the channel count, with
		// pixels stored channel-interleaved.
		int j = cmatrix_length / 2;
		int i;
		float num2;
		float num5;
		// When the kernel is longer than the line, each output uses only the taps that land on
		// real pixels and divides by their summed weight.
		if (cmatrix_length > y)
		{
			for (i = 0; i < y; i++)
			{
				num2 = 0f;
				for (int k = 0; k < y; k++)
				{
					if (k + j - i >= 0 && k + j - i < cmatrix_length)
					{
						num2 += cmatrix[k + j - i];
					}
				}
				for (int num3 = 0; num3 < bytes; num3++)
				{
					num5 = 0f;
					for (int k = 0; k < y; k++)
					{
						if (k >= i - j && k <= i + j)
						{
							num5 = (float)(num5 + (double)cur_col[k * bytes + num3] * cmatrix[k + j - i]);
						}
					}
					// Adding 0.5 before truncating rounds to nearest; for example, 127.6 becomes
					// 128.
					dest_col[i * bytes + num3] = (byte)((uint)(0.5 + (double)num5 / num2) & 255);
				}
			}
			return;
		}
		// Leading edge: the first j pixels use the kernel from tap j-i onward and renormalize by
		// the taps used.
		for (i = 0; i < j; i++)
		{
			num2 = 0f;
			for (int k = j - i; k < cmatrix_length; k++)
			{
				num2 += cmatrix[k];
			}
			for (int num3 = 0; num3 < bytes; num3++)
			{
				num5 = 0f;
				for (int k = j - i; k < cmatrix_length; k++)
				{
					num5 = (float)(num5 + (double)cur_col[(i + k - j) * bytes + num3] * cmatrix[k]);
				}
				dest_col[i * bytes + num3] = (byte)((uint)(0.5 + (double)num5 / num2) & 255);
			}
		}
		byte* ptr6 = dest_col + i * bytes;
		// Interior pixels use the full kernel through ctable; ptr4 moves to the same channel of
		// the next pixel and ptr3 to the next tap's 256-entry row. For example, with length 5 and
		// y=10, i runs from 2 to 7.
		for (; i < y - j; i++)
		{
			byte* ptr7 = cur_col + (i - j) * bytes;
			for (int num3 = 0; num3 < bytes; num3++)
			{
				num5 = 0f;
				byte* ptr4 = ptr7;
				float* ptr3 = ctable;
				for (int num4 = cmatrix_length; num4 > 0; num4--)
				{
					num5 += ptr3[*ptr4];
					ptr4 += bytes;
					ptr3 += 256;
				}
				ptr7++;
				*ptr6 = (byte)((uint)(0.5 + num5) & 255);
				ptr6++;
			}
		}
		// Trailing edge: taps 0 through y-i+j-1; for example, i=8 with j=2 uses taps 0..3 over
		// pixels 6..9.
		for (; i < y; i++)
		{
			num2 = 0f;
			for (int k = 0; k < y - i + j; k++)
			{
				num2 += cmatrix[k];
			}
			for (int num3 = 0; num3 < bytes; num3++)
			{
				num5 = 0f;
				for (int k = 0; k < y - i + j; k++)
				{
					num5 = (float)(num5 + (double)cur_col[(i + k - j) * bytes + num3] * cmatrix[k]);
				}
				dest_col[i * bytes + num3] = (byte)((uint)(0.5 + (double)num5 / num2) & 255);
			}
		}
	}

	internal unsafe static std._Aux_cont* ConstructAuxContainer(std._Aux_cont* thisArgument, std._Container_base_aux* _Pcont)
	{
		*(int*)thisArgument = (int)_Pcont;
		return thisArgument;
	}

	internal unsafe static std._Container_base_aux* GetAuxContainer(std._Aux_cont* thisArgument)
	{
		std._Container_base_aux* result = (std._Container_base_aux*)(*(int*)thisArgument);
		return result;
	}

	internal unsafe static std._Container_base_aux* CopyContainerBase(std._Container_base_aux* thisArgument)
	{
		// Returns the same pointer without making a copy.
		return thisArgument;
	}

	internal unsafe static void DestructContainerBase(std._Container_base_aux* thisArgument)
	{
	}

	internal unsafe static std._Iterator_base_aux* ConstructIteratorBase(std._Iterator_base_aux* thisArgument)
	{
		*(int*)thisArgument = 0;
		return thisArgument;
	}

	internal unsafe static void SetIteratorContainer(std._Iterator_base_aux* thisArgument, std._Container_base_aux* _Pcont)
	{
		*(int*)thisArgument = *(int*)_Pcont;
	}
}
