/*
 * Tests that settings are stored and read under CString keys built by Native.String. It also
 * checks that RegisterConfigKeys adds its key groups in a fixed order and turns the recording flag
 * off.
 */
using Xunit;

public unsafe class SettingsTests
{
	[Fact]
	public void SettingsAreStoredAndReadUnderCStringKeys()
	{
		ATL.CStringT* count = Native.String("Converter.Threads");
		ATL.CStringT* enabled = Native.String("Converter.Enabled");

		Module1.ConfigSet(count, 3);
		Module1.ConfigSet(enabled, true);

		Assert.Equal(3, Module1.ConfigGetInt(count));
		// An int setting of 3 also reads as the double 3.0.
		Assert.Equal(3.0, Module1.ConfigGetDouble(count));
		Assert.True(Module1.ConfigIs(enabled));
		Module1.ConfigSet(enabled, false);
		Assert.False(Module1.ConfigIs(enabled));
	}

	[Fact]
	public void SettingsKeysAreRegisteredInTheirFixedOrderWithRecordingOff()
	{
		Module1.registeredKeyGroups.Clear();
		Module1.recordingKeysFlag = true;

		Module1.RegisterConfigKeys(null, (RSConfig*)Module1.OperatorNew(4u));

		Assert.Equal(new[] { "Base", "Recording", "Format", "Output", "Video", "Audio", "PostProcessing", "Finalize", "Converter" }, Module1.registeredKeyGroups);
		Assert.False(Module1.recordingKeysFlag);
	}
}
