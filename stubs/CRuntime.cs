// Stand-in for the C runtime of the module's native side: its heap, its fatal-error calls and its
// exit. The module keeps heap pointers in 4-byte fields, so the heap lives in an arena mapped
// below 2 GB; blocks come zeroed and freed blocks are reused.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

internal partial class Module1
{
	private const long ArenaBase = 0x20000000;

	private const long ArenaSize = 0x10000000;

	private static long heapNext;

	private static Dictionary<uint, Stack<long>> freeBlocks;

	[DllImport("libc", SetLastError = true)]
	private static extern IntPtr mmap(IntPtr addr, UIntPtr length, int prot, int flags, int fd, IntPtr offset);

	// Each block has an 8-byte header that holds its rounded size.
	internal unsafe static void* OperatorNew(uint p0)
	{
		if (heapNext == 0)
		{
			// Readable and writable, private, anonymous, fixed but never over another mapping.
			IntPtr arena = mmap(new IntPtr(ArenaBase), new UIntPtr((ulong)ArenaSize), 3, 0x100022, -1, IntPtr.Zero);
			if (arena.ToInt64() != ArenaBase)
			{
				throw new OutOfMemoryException("The heap arena could not be mapped below 2 GB.");
			}
			heapNext = ArenaBase;
			freeBlocks = new Dictionary<uint, Stack<long>>();
		}
		ulong size = ((ulong)p0 + 7ul) & ~7ul;
		long block;
		if (freeBlocks.TryGetValue((uint)size, out Stack<long> free) && free.Count != 0)
		{
			block = free.Pop();
			for (ulong i = 0; i < size; i += 8ul)
			{
				*(long*)(block + (long)i) = 0;
			}
		}
		else
		{
			if (heapNext + 8 + (long)size > ArenaBase + ArenaSize)
			{
				throw new OutOfMemoryException();
			}
			*(uint*)heapNext = (uint)size;
			block = heapNext + 8;
			heapNext = block + (long)size;
		}
		return (void*)block;
	}

	internal unsafe static void OperatorDelete(void* p0)
	{
		if (p0 != null)
		{
			uint size = *(uint*)((nint)p0 - 8);
			if (!freeBlocks.TryGetValue(size, out Stack<long> free))
			{
				free = new Stack<long>();
				freeBlocks.Add(size, free);
			}
			free.Push((long)p0);
		}
	}

	internal static void ThrowBadArrayLength()
	{
		throw new OverflowException("The array length is too large.");
	}

	internal static void _invalid_parameter_noinfo_noreturn()
	{
		throw new ArgumentException("Invalid parameter.");
	}

	// The C runtime's exit: the standard streams are flushed.
	internal static void _cexit()
	{
		Console.Out.Flush();
		Console.Error.Flush();
	}
}
