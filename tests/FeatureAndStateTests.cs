/*
 * Tests how the native features object passes feature checks to a managed IFeaturesValidator, and
 * how queue-item state and GUIDs cross into managed code. The feature test builds a fake native
 * object on the stack with a GCHandle to a recording validator. It then checks that each Module1
 * call reaches the validator in order, with the feature and arguments converted. The state test
 * places an item-state handle inside a raw item buffer and steps through several states.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using ManagedInterfaces;
using TormeraItems;
using Xunit;

public unsafe class FeatureAndStateTests
{
	/// <summary>
	/// Logs each call as one string so the test can check both the order and the arguments; only
	/// ConvertVideo is allowed, and every time limit is 120.
	/// </summary>
	private class RecordingValidator : IFeaturesValidator
	{
		internal readonly List<string> calls = new List<string>();

		public bool isFeatureAllowed(eTormeraFeatures feature, bool allowBuyNowDialog)
		{
			calls.Add($"allowed {feature} {allowBuyNowDialog}");
			return feature == eTormeraFeatures.ConvertVideo;
		}

		public int getFeatureTimeLimit(eTormeraFeatures feature, bool silent)
		{
			calls.Add($"limit {feature} {silent}");
			return 120;
		}

		public void onLimitExceeded(eTormeraFeatures feature)
		{
			calls.Add($"exceeded {feature}");
		}

		public void incrementDemoCounter(eTormeraFeatures feature, int count, bool allowBuyNowDialog)
		{
			calls.Add($"demo {feature} {count} {allowBuyNowDialog}");
		}
	}

	[Fact]
	public void FeatureLimitsReachTheHostsValidatorWithTheConvertedFeature()
	{
		RecordingValidator validator = new RecordingValidator();
		int* features = stackalloc int[2];
		// The object's second int holds the validator's GCHandle pointer as an int, and the
		// Module1 calls below find the validator through that slot; slot 0 stays unset.
		features[1] = GCHandle.ToIntPtr(GCHandle.Alloc(validator)).ToInt32();
		TormeraFeaturesImplementation* self = (TormeraFeaturesImplementation*)features;

		Assert.True(Module1.IsFeatureAllowed(self, ConvertFeature_eTormeraFeatures.TF_CONVERT_VIDEO, true));
		Assert.False(Module1.IsFeatureAllowed(self, ConvertFeature_eTormeraFeatures.TF_BURN_VCD, false));
		Assert.Equal(120, Module1.GetFeatureTimeLimit(self, ConvertFeature_eTormeraFeatures.TF_CONVERT_AUDIO, true));
		Module1.OnLimitExceeded(self, ConvertFeature_eTormeraFeatures.TF_BURN_VCD);
		// No count is passed here, yet the log reads "demo ConvertAudio 1 False", so each call
		// adds one.
		Module1.IncrementDemoCounter(self, ConvertFeature_eTormeraFeatures.TF_CONVERT_AUDIO, false);

		// TF_ values come back as eTormeraFeatures names, for example TF_BURN_VCD becomes BurnVcd,
		// in the same order as the calls.
		Assert.Equal(new[] { "allowed ConvertVideo True", "allowed BurnVcd False", "limit ConvertAudio True", "exceeded BurnVcd", "demo ConvertAudio 1 False" }, validator.calls);
	}

	[Fact]
	public void QueueItemStateIsReadFromTheManagedStateBehindTheItem()
	{
		byte* item = stackalloc byte[588];
		// The handle lives at byte 584 of the 588-byte item; until SetItemState runs, the item
		// reports no managed state, not failed or stopped, and not processing.
		ItemStateHandle* handle = Module1.AllocItemStateHandle((ItemStateHandle*)(item + 584));

		Assert.True(Module1.HasNoManagedState((CPPQItemWithManagedData*)item));
		Assert.False(Module1.IsFailedOrStopped((CPPQItemWithManagedData*)item));
		Assert.True(Module1.IsNotProcessing((CPPQItemWithManagedData*)item));
		// Each tuple is a state, then whether it counts as failed or stopped, then whether it
		// counts as not processing; Converted, for example, is neither failed nor processing.
		foreach ((ItemState state, bool failedOrStopped, bool notProcessing) in new[] { (ItemState.Processing, false, false), (ItemState.Failed, true, true), (ItemState.Stopped, true, true), (ItemState.Converted, false, true) })
		{
			Module1.SetItemState(handle, new ManagedTormeraItemState(state));
			Assert.False(Module1.HasNoManagedState((CPPQItemWithManagedData*)item));
			Assert.Equal(failedOrStopped, Module1.IsFailedOrStopped((CPPQItemWithManagedData*)item));
			Assert.Equal(notProcessing, Module1.IsNotProcessing((CPPQItemWithManagedData*)item));
		}
		Module1.FreeItemStateHandle(handle);
	}

	[Fact]
	public void NativeGuidBecomesTheSameManagedGuid()
	{
		Guid guid = new Guid("0f1e2d3c-4b5a-6978-8796-a5b4c3d2e1f0");

		// The managed Guid's bytes are read in place as a native _GUID, so getting an equal Guid
		// back shows the two layouts match.
		Assert.Equal(guid, Module1.ToManagedGuid((_GUID*)&guid));
	}
}
