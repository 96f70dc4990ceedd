// Stand-in for the Windows calls of the module (pointer encoding, process termination) and for
// the crash reporter's exception filter, which writes its report to the standard error stream.
using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
	private static readonly long pointerCookie = new Random().Next(1, int.MaxValue);

	[DllImport("libc", EntryPoint = "_exit")]
	private static extern void ExitProcessNow(int status);

	public unsafe static void* EncodePointer(void* _Ptr)
	{
		return (void*)((long)_Ptr ^ pointerCookie);
	}

	public unsafe static void* DecodePointer(void* _Ptr)
	{
		return (void*)((long)_Ptr ^ pointerCookie);
	}

	// The pseudo handle of the current process.
	internal unsafe static void* GetCurrentProcess()
	{
		return (void*)(-1);
	}

	// Ends the process at once: no exit handler runs.
	internal unsafe static int TerminateProcess(void* p0, uint p1)
	{
		if (p0 != (void*)(-1))
		{
			return 0;
		}
		ExitProcessNow((int)p1);
		return 1;
	}

	internal unsafe static int crExceptionFilter(uint p0, _EXCEPTION_POINTERS* p1)
	{
		Console.Error.WriteLine("Crash report: exception code {0:X8}.", p0);
		return 1;
	}
}
