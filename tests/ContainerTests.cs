/*
 * These tests check the native container helpers through Module1. An id array keeps its CString
 * slots behind a pointer at offset 4 and its count at 8, with each slot 4 bytes. The tests cover
 * appending and copying ids and storing and loading them through an archive over a MemoryStream.
 * They also cover the count limits and alignment of element allocation, destroying a string vector
 * and copying a node pointer.
 */
using System;
using System.IO;
using Xunit;

public unsafe class ContainerTests
{
	/// <summary>
	/// Sizes the new array with SetIdArraySize, then assigns each text into slot i at buffer plus i
	/// times 4.
	/// </summary>
	private static CUniqueTormeraIdArray* Ids(params string[] ids)
	{
		CUniqueTormeraIdArray* array = (CUniqueTormeraIdArray*)Module1.OperatorNew((uint)sizeof(CUniqueTormeraIdArray));
		Module1.SetIdArraySize(array, ids.Length, -1);
		for (int i = 0; i < ids.Length; i++)
		{
			Module1.StringAssign((ATL.CStringT*)(*(int*)((byte*)array + 4) + i * 4), Native.String(ids[i]));
		}
		return array;
	}

	private static string[] Texts(CUniqueTormeraIdArray* array)
	{
		// The element count comes from offset 8.
		string[] texts = new string[*(int*)((byte*)array + 8)];
		for (int i = 0; i < texts.Length; i++)
		{
			texts[i] = Native.Text((ATL.CStringT*)(*(int*)((byte*)array + 4) + i * 4));
		}
		return texts;
	}

	[Fact]
	public void IdsAreAppendedAsCopiesAndAnArrayIsNotAppendedToItself()
	{
		CUniqueTormeraIdArray* ids = Ids("A", "B");
		CUniqueTormeraIdArray* more = Ids("C", "D", "E", "F", "G");

		// The result, 2, equals the count ids held before the append.
		Assert.Equal(2, Module1.AppendIds(ids, more));
		// Emptying the source after the append leaves ids reading C to G. The append therefore
		// copied the texts and did not share the source's slots.
		Module1.SetIdArraySize(more, 0, -1);

		Assert.Equal(new[] { "A", "B", "C", "D", "E", "F", "G" }, Texts(ids));
		// An array appended to itself throws ArgumentException.
		Assert.Throws<ArgumentException>(() => Module1.AppendIds(ids, ids));
		// A null destination throws when the count is 1 but not when it is 0.
		Assert.Throws<ArgumentException>(() => Module1.CopyIds(null, (CUniqueTormeraId*)*(int*)((byte*)ids + 4), 1));
		Module1.CopyIds(null, null, 0);
	}

	[Fact]
	public void IdsAreStoredThenLoadedThroughAnArchive()
	{
		MemoryStream stream = new MemoryStream();
		CUniqueTormeraIdArray* stored = Ids("X", "Y", "Z");
		Module1.SerializeIds(stored, Native.Archive(stream, false));
		// The loaded ids outlive the array they were stored from.
		Module1.SetIdArraySize(stored, 0, -1);
		stream.Position = 0;
		// The target starts with one element, "old". Loading replaces it with the three stored
		// ids.
		CUniqueTormeraIdArray* loaded = Ids("old");

		Module1.SerializeIds(loaded, Native.Archive(stream, true));

		Assert.Equal(new[] { "X", "Y", "Z" }, Texts(loaded));
		// The stored bytes are a 2-byte id count, then for each id a 2-byte length and one UTF-16
		// character: 2 + 3 × 4 = 14.
		Assert.Equal(2 + 3 * 4, stream.Length);
	}

	[Fact]
	public void AShortReadOrADamagedCountOfIdsThrows()
	{
		// The count announces three ids. Their three lengths alone need 6 bytes but only 4 follow,
		// so loading ends in the archive's IOException.
		MemoryStream stream = new MemoryStream(new byte[] { 3, 0, 1, 2, 3, 4 });

		Assert.Throws<IOException>(() => Module1.SerializeIds(Ids(), Native.Archive(stream, true)));
		// A 0xFFFF marker followed by a 4-byte count of 0xFFFFFFFF gives ArgumentException.
		Assert.Throws<ArgumentException>(() => Module1.SerializeIds(Ids("a"), Native.Archive(new MemoryStream(new byte[] { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF }), true)));
		// A 0xFFFF marker followed by the little-endian count 0x40000000 gives OverflowException,
		// the same count checked at 966.
		Assert.Throws<OverflowException>(() => Module1.SerializeIds(Ids("a"), Native.Archive(new MemoryStream(new byte[] { 0xFF, 0xFF, 0, 0, 0, 0x40 }), true)));
	}

	[Fact]
	public void ElementsAreAllocatedByCountAndAlignedFrom4096Bytes()
	{
		// A count of 0 gives null, while a small count gives a block.
		Assert.True(Module1.AllocateElements(0u, 4u, true) == null);
		Assert.True(Module1.AllocateElements(3u, 4u, true) != null);
		// 1024 elements of 4 bytes make 4096. The block comes back 32-byte aligned, and the 4
		// bytes before it hold the raw address, 4 to 35 bytes lower.
		byte* aligned = (byte*)Module1.AllocateElements(1024u, 4u, true);
		Assert.Equal(0L, (long)aligned % 32);
		uint raw = *(uint*)(aligned - 4);
		Assert.InRange((long)aligned - raw, 4, 35);
		// 0x40000000 × 4 is 2^32, one past the 32-bit range, so the allocation throws.
		Assert.Throws<OverflowException>(() => Module1.AllocateElements(0x40000000u, 4u, true));
		Assert.Throws<OverflowException>(() => Module1.AllocateElements(0xFFFFFFF0u, 1u, true));
	}

	[Fact]
	public void AStringVectorIsDestroyedWithItsStorage()
	{
		// Capacity 3 takes the plain path (12 bytes), while 1024 takes the 4096-byte aligned path.
		foreach (uint capacity in new[] { 3u, 1024u })
		{
			// The vector's three words are the first element, the end of the two used elements
			// (plus 8) and the end of the capacity.
			int* vector = stackalloc int[3];
			ATL.CStringT* storage = (ATL.CStringT*)Module1.AllocateElements(capacity, 4u, true);
			Module1.StringAssign(storage, Native.String("one"));
			Module1.StringAssign((ATL.CStringT*)((byte*)storage + 4), Native.String("two"));
			vector[0] = (int)storage;
			vector[1] = (int)storage + 8;
			vector[2] = (int)storage + (int)capacity * 4;

			Module1.DestroyStringVector((std.StringVector*)vector);

			// All three words are zeroed and the first string slot is emptied.
			Assert.Equal(new[] { 0, 0, 0 }, new[] { vector[0], vector[1], vector[2] });
			Assert.Equal(0, *(int*)storage);
		}
		ATL.CStringT* text = Native.String("text");
		// A format string is destroyed through its CString slot, which ends as 0.
		Module1.FormatStringDestroy((CFormatString*)text);
		Assert.Equal(0, *(int*)text);
	}

	[Fact]
	public void ANodePointerIsCopied()
	{
		int source = 0x1234;
		int target = 0;

		// The 4-byte node value is copied into the target, and the target pointer is returned.
		Assert.True(Module1.CopyNodePointer((std.Iterator*)&source, (std.ConstIterator*)&target) == (std.ConstIterator*)&target);
		Assert.Equal(0x1234, target);
	}
}
