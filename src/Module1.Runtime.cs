using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.Win32;

// Module1's own start-up and exit state, containers, and feature and state conversion.
internal partial class Module1
{
	// Per-process start-up done.
	internal static bool perProcessInitialized;

	// Domains that have started the module.
	internal static int domainCount;

	// The native side was started here and needs the C runtime's exit.
	internal static bool needsCExit;

	// The native side is started.
	internal static bool nativeInitialized;

	// The native side was started from the module start.
	internal static bool nativeStartedByModule;

	// The process exit list: begin and end, both encoded, and its size in entries.
	[FixedAddressValueType]
	internal static unsafe void** __onexitbegin_m;

	[FixedAddressValueType]
	internal static unsafe void** __onexitend_m;

	[FixedAddressValueType]
	internal static uint __exit_list_size;

	// The crash reporter's hidden section and entry names.
	internal static unsafe char* aha;

	internal static unsafe char* ahb;

	internal static unsafe char* ahc;

	internal static __scrt_native_startup_state __scrt_current_native_startup_state;

	// No DllMain call is in progress.
	internal static uint __scrt_native_dllmain_reason = uint.MaxValue;

	// The module's PostDllMain global.
	internal static unsafe PostDllMain* postDllMain;

	unsafe static Module1()
	{
		CrtImplementationDetails.LanguageSupport languageSupport;
		LanguageSupportConstruct(&languageSupport);
		try
		{
			LanguageSupportInitialize(&languageSupport);
		}
		finally
		{
			LanguageSupportDestroy(&languageSupport);
		}
	}

	internal unsafe static void InitializeModule(CrtImplementationDetails.LanguageSupport* self)
	{
		isDefaultDomain = AppDomain.CurrentDomain.IsDefaultAppDomain();
		if (isDefaultDomain)
		{
			InitializeDefaultAppDomain(self);
		}
		SetMessageString((MessageHandle*)self, "The C++ module failed to load during native initialization.\n");
		nativeProgress = CrtImplementationDetails.Progress.Started;
		__scrt_current_native_startup_state = __scrt_native_startup_state.__scrt_native_startup_initializing;
		postDllMain = PostDllMainConstruct((PostDllMain*)OperatorNew((uint)sizeof(PostDllMain)));
		__scrt_current_native_startup_state = __scrt_native_startup_state.__scrt_native_startup_initialized;
		nativeInitialized = true;
		needsCExit = true;
		nativeStartedByModule = true;
		nativeProgress = CrtImplementationDetails.Progress.Finished;
		SetMessageString((MessageHandle*)self, "The C++ module failed to load during process initialization.\n");
		perProcessProgress = CrtImplementationDetails.Progress.Started;
		_initatexit_m();
		// The raw DllMain's detach goes on the process exit list, so it is attached once the list exists.
		InitRawDllMain();
		RegisterExitHandler();
		perProcessInitialized = true;
		perProcessProgress = CrtImplementationDetails.Progress.Finished;
		SetMessageString((MessageHandle*)self, "The C++ module failed to load during appdomain initialization.\n");
		perAppDomainProgress = CrtImplementationDetails.Progress.Started;
		_initatexit_app_domain();
		perAppDomainProgress = CrtImplementationDetails.Progress.Finished;
		SetMessageString((MessageHandle*)self, "The C++ module failed to load during registration for the unload events.\n");
		RegisterModuleUninitializer(DomainUnload);
		initialized = 1;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool HasPerProcess()
	{
		// The module has per-process start-up work: the exit list and its handlers.
		return true;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool HasNative()
	{
		// The module has native start-up work: its DllMain bridges.
		return true;
	}

	// This process hosts the module in its default domain alone, so the default domain's
	// callbacks run in place.
	internal unsafe static void KeepAliveInDefaultDomain()
	{
		KeepAliveCallback(null);
	}

	internal unsafe static void ExitInDefaultDomain()
	{
		DefaultDomainExitCallback(null);
	}

	internal unsafe static void DestroyPostDllMain()
	{
		PostDllMainDestroy(postDllMain);
		OperatorDelete(postDllMain);
		postDllMain = null;
	}

	internal unsafe static int _atexit_m(delegate*<void> func)
	{
		fixed (uint* size = &__exit_list_size)
		fixed (void*** end = &__onexitend_m)
		fixed (void*** begin = &__onexitbegin_m)
		{
			return _atexit_helper(func, size, end, begin);
		}
	}

	internal unsafe static void _exit_callback()
	{
		RunExitList(ref __exit_list_size, ref __onexitbegin_m, ref __onexitend_m);
		FinalizeLock();
	}

	internal unsafe static void _app_exit_callback()
	{
		RunExitList(ref __exit_list_size_app_domain, ref __onexitbegin_app_domain, ref __onexitend_app_domain);
		FinalizeLock();
	}

	// Runs an exit list newest first, then frees it.
	private unsafe static void RunExitList(ref uint size, ref void** begin, ref void** end)
	{
		if (size != 0u)
		{
			void** first = (void**)DecodePointer(begin);
			void** current = (void**)DecodePointer(end);
			while (current > first)
			{
				current--;
				((delegate*<void>)(*current))();
			}
			Marshal.FreeHGlobal((IntPtr)first);
			begin = (void**)EncodePointer(null);
			end = begin;
			size = 0u;
		}
	}

	internal unsafe static void AllocLockHandle(object value)
	{
		lockHandle = GCHandle.ToIntPtr(GCHandle.Alloc(value)).ToPointer();
	}

	internal static object GetLockObject()
	{
		ValueType handle = GetLockHandle();
		return (handle != null) ? ((GCHandle)handle).Target : null;
	}

	internal unsafe static void FreeLockHandle()
	{
		if (lockHandle != null)
		{
			GCHandle.FromIntPtr(new IntPtr(lockHandle)).Free();
			lockHandle = null;
		}
	}

	// The integer setting entry under section, in the user's settings.
	internal static int GetProfileInt(string section, string entry, int defaultValue)
	{
		object value = Registry.CurrentUser.OpenSubKey(section)?.GetValue(entry);
		return (value is int setting) ? setting : defaultValue;
	}

	internal static ManagedInterfaces.eTormeraFeatures convertEnumValue(ConvertFeature_eTormeraFeatures feature)
	{
		switch (feature)
		{
		case ConvertFeature_eTormeraFeatures.TF_CONVERT_AUDIO:
			return ManagedInterfaces.eTormeraFeatures.ConvertAudio;
		case ConvertFeature_eTormeraFeatures.TF_CONVERT_VIDEO:
			return ManagedInterfaces.eTormeraFeatures.ConvertVideo;
		case ConvertFeature_eTormeraFeatures.TF_BURN_VCD:
			return ManagedInterfaces.eTormeraFeatures.BurnVcd;
		default:
			throw new ArgumentOutOfRangeException(nameof(feature));
		}
	}

	internal unsafe static TormeraItems.ManagedTormeraItemState ToManagedItemState(ConverterTrackCollectionNative* self, CMedia.ProcessingState processingState)
	{
		switch (processingState)
		{
		case CMedia.ProcessingState.PS_NOT_PROCESSED:
			return new TormeraItems.ManagedTormeraItemState(TormeraItems.ItemState.NotProcessed);
		case CMedia.ProcessingState.PS_PROCESSING:
			return new TormeraItems.ManagedTormeraItemState(TormeraItems.ItemState.Processing);
		case CMedia.ProcessingState.PS_CONVERTED:
			return new TormeraItems.ManagedTormeraItemState(TormeraItems.ItemState.Converted);
		case CMedia.ProcessingState.PS_FAILED:
			return new TormeraItems.ManagedTormeraItemState(TormeraItems.ItemState.Failed);
		case CMedia.ProcessingState.PS_STOPPED:
			return new TormeraItems.ManagedTormeraItemState(TormeraItems.ItemState.Stopped);
		default:
			throw new ArgumentOutOfRangeException(nameof(processingState));
		}
	}

	/// <summary>
	/// CArray SetSize for CUniqueTormeraId: data at 4, size at 8, capacity at 12, grow-by at 16.
	/// A negative grow-by keeps the current one; a negative size is refused.
	/// </summary>
	internal unsafe static void SetIdArraySize(CUniqueTormeraIdArray* self, int newSize, int growBy)
	{
		if (newSize < 0)
		{
			AfxThrowInvalidArgException();
		}
		if (growBy >= 0)
		{
			*(int*)((nint)self + 16) = growBy;
		}
		int size = *(int*)((nint)self + 8);
		int* data = (int*)(*(int*)((nint)self + 4));
		for (int i = newSize; i < size; i++)
		{
			StringDestroy((ATL.CStringT*)(data + i));
		}
		if (newSize == 0)
		{
			OperatorDelete(data);
			*(int*)((nint)self + 4) = 0;
			*(int*)((nint)self + 12) = 0;
		}
		else if (newSize > *(int*)((nint)self + 12))
		{
			// Without a grow-by the capacity grows by an eighth, from 4 to 1024 slots.
			int step = *(int*)((nint)self + 16);
			if (step == 0)
			{
				step = Math.Min(1024, Math.Max(4, size / 8));
			}
			int capacity = Math.Max(newSize, *(int*)((nint)self + 12) + step);
			// A byte size past 32 bits is refused rather than wrapped to a small block.
			int* moved = (int*)OperatorNew(checked((uint)capacity * 4u));
			for (int i = 0; i < size; i++)
			{
				moved[i] = data[i];
			}
			OperatorDelete(data);
			*(int*)((nint)self + 4) = (int)moved;
			*(int*)((nint)self + 12) = capacity;
			data = moved;
		}
		for (int i = size; i < newSize; i++)
		{
			data[i] = 0;
		}
		*(int*)((nint)self + 8) = newSize;
	}

	internal unsafe static void FreeElements(void* block, uint count, uint size)
	{
		// Blocks of 4096 bytes or more were aligned by AllocateElements, with the raw pointer 4
		// bytes below.
		if (count * size >= 4096u)
		{
			block = (void*)(*(int*)((nint)block - 4));
		}
		OperatorDelete(block);
	}
}
