using System;
using System.IO;
using System.Runtime.InteropServices;

// What the tests need of the native side: CStrings, archives over a stream, and the child process
// of the crash filter's test.
internal static unsafe class Native
{
	internal static ATL.CStringT* String(string text)
	{
		ATL.CStringT* slot = (ATL.CStringT*)Module1.OperatorNew(4u);
		fixed (char* chars = text)
		{
			Module1.StringConstruct(slot, chars);
		}
		return slot;
	}

	internal static string Text(ATL.CStringT* slot)
	{
		return new string(Module1.StringGetChars((ATL.CSimpleStringT*)slot));
	}

	internal static CArchive* Archive(Stream stream, bool loading)
	{
		CArchive* archive = (CArchive*)Module1.OperatorNew((uint)sizeof(CArchive));
		*(int*)archive = GCHandle.ToIntPtr(GCHandle.Alloc(stream)).ToInt32();
		*(int*)((nint)archive + 24) = loading ? 1 : 0;
		return archive;
	}

	// The child process of the crash filter's test.
	private static int Main(string[] args)
	{
		return Module1.CrashExceptionFilter(0xC0000005u, null);
	}
}
