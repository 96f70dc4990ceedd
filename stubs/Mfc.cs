// Stand-in for the MFC and ATL parts that the module calls: CString, CArchive over a Stream,
// the MFC exceptions, and the DLL entry points, which record each call.
// A CString slot holds a heap pointer to NUL-terminated UTF-16 text, 0 when empty. A CArchive
// holds the handle of its Stream at 0 and its mode at 24 (bit 0 set when loading); it stores a
// CString as its length and characters.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

internal partial class Module1
{
	internal static int isModuleDll = 1;

	internal static unsafe HINSTANCE__* moduleInstance = (HINSTANCE__*)OperatorNew(4u);

	internal static readonly List<(long instance, uint reason)> internalDllMainCalls = new List<(long instance, uint reason)>();

	internal static readonly List<uint> rawDllMainCalls = new List<uint>();

	private unsafe static int CopyChars(char* text)
	{
		if (text == null || *text == '\0')
		{
			return 0;
		}
		int length = 0;
		while (text[length] != '\0')
		{
			length++;
		}
		char* chars = (char*)OperatorNew((uint)(length + 1) * 2u);
		for (int i = 0; i < length; i++)
		{
			chars[i] = text[i];
		}
		return (int)chars;
	}

	internal unsafe static ATL.CStringT* StringConstruct(ATL.CStringT* p0, char* p1)
	{
		*(int*)p0 = CopyChars(p1);
		return p0;
	}

	internal unsafe static char* StringGetChars(ATL.CSimpleStringT* p0)
	{
		return (char*)(*(int*)p0);
	}

	internal unsafe static ATL.CStringT* StringAssign(ATL.CStringT* p0, ATL.CStringT* p1)
	{
		if (p0 != p1)
		{
			int chars = CopyChars((char*)(*(int*)p1));
			StringDestroy(p0);
			*(int*)p0 = chars;
		}
		return p0;
	}

	internal unsafe static void StringDestroy(ATL.CStringT* p0)
	{
		OperatorDelete((void*)(*(int*)p0));
		*(int*)p0 = 0;
	}

	private unsafe static Stream ArchiveStream(CArchive* p0)
	{
		return (Stream)GCHandle.FromIntPtr(new IntPtr(*(int*)p0)).Target;
	}

	internal unsafe static uint ArchiveRead(CArchive* p0, void* p1, uint p2)
	{
		byte[] bytes = new byte[p2];
		int total = 0;
		int read;
		while (total < bytes.Length && (read = ArchiveStream(p0).Read(bytes, total, bytes.Length - total)) > 0)
		{
			total += read;
		}
		Marshal.Copy(bytes, 0, (IntPtr)p1, total);
		return (uint)total;
	}

	internal unsafe static void ArchiveWrite(CArchive* p0, void* p1, uint p2)
	{
		byte[] bytes = new byte[p2];
		Marshal.Copy((IntPtr)p1, bytes, 0, bytes.Length);
		ArchiveStream(p0).Write(bytes, 0, bytes.Length);
	}

	// A count below 0xFFFF takes 2 bytes; a larger one is 0xFFFF and then 4 bytes.
	internal unsafe static void ArchiveWriteCount(CArchive* p0, uint p1)
	{
		ushort small = (ushort)Math.Min(p1, 0xFFFFu);
		ArchiveWrite(p0, &small, 2u);
		if (small == 0xFFFF)
		{
			ArchiveWrite(p0, &p1, 4u);
		}
	}

	internal unsafe static uint ArchiveReadCount(CArchive* p0)
	{
		ushort small = 0;
		uint count = 0u;
		if (ArchiveRead(p0, &small, 2u) != 2u || (small == 0xFFFF && ArchiveRead(p0, &count, 4u) != 4u))
		{
			AfxThrowArchiveException(3, null);
		}
		return (small == 0xFFFF) ? count : small;
	}

	// Each CString element is its length, written as a count, then its UTF-16 characters.
	internal unsafe static void ArchiveWriteStrings(CArchive* p0, ATL.CStringT* p1, uint p2)
	{
		for (uint i = 0u; i < p2; i++)
		{
			char* text = StringGetChars((ATL.CSimpleStringT*)((nint)p1 + (int)(i * 4u)));
			uint length = 0u;
			while (text != null && text[length] != '\0')
			{
				length++;
			}
			ArchiveWriteCount(p0, length);
			if (length != 0u)
			{
				ArchiveWrite(p0, text, length * 2u);
			}
		}
	}

	// Returns how many elements were read whole; one cut short is left as it was.
	internal unsafe static uint ArchiveReadStrings(CArchive* p0, ATL.CStringT* p1, uint p2)
	{
		for (uint i = 0u; i < p2; i++)
		{
			uint length = ArchiveReadCount(p0);
			char* chars = (char*)OperatorNew((length + 1u) * 2u);
			if (ArchiveRead(p0, chars, length * 2u) != length * 2u)
			{
				OperatorDelete(chars);
				return i;
			}
			ATL.CStringT* slot = (ATL.CStringT*)((nint)p1 + (int)(i * 4u));
			StringDestroy(slot);
			StringConstruct(slot, chars);
			OperatorDelete(chars);
		}
		return p2;
	}

	internal static void AfxThrowInvalidArgException()
	{
		throw new ArgumentException("Invalid argument.");
	}

	internal unsafe static void AfxThrowArchiveException(int p0, char* p1)
	{
		throw new IOException("Archive exception, cause " + p0 + ".");
	}

	internal static int AfxIsModuleDll()
	{
		return isModuleDll;
	}

	internal unsafe static HINSTANCE__* AfxGetInstanceHandleHelper()
	{
		return moduleInstance;
	}

	internal unsafe static int InternalDllMain(HINSTANCE__* p0, uint p1, void* p2)
	{
		internalDllMainCalls.Add(((long)p0, p1));
		return 1;
	}

	internal unsafe static int RawDllMain(HINSTANCE__* p0, uint p1, void* p2)
	{
		rawDllMainCalls.Add(p1);
		return 1;
	}
}
