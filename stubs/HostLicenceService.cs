// Stand-in for the host program's licence service, which hands the module its feature limits.
// It always refuses: no feature is allowed and none has time. It counts demo uses and records
// the limits exceeded.
using System.Collections.Generic;
using ManagedInterfaces;

internal class HostLicenceService : IFeaturesValidator
{
	internal int demoUses;

	internal readonly List<eTormeraFeatures> limitsExceeded = new List<eTormeraFeatures>();

	public bool isFeatureAllowed(eTormeraFeatures feature, bool allowBuyNowDialog)
	{
		return false;
	}

	public int getFeatureTimeLimit(eTormeraFeatures feature, bool silent)
	{
		return 0;
	}

	public void onLimitExceeded(eTormeraFeatures feature)
	{
		limitsExceeded.Add(feature);
	}

	public void incrementDemoCounter(eTormeraFeatures feature, int count, bool allowBuyNowDialog)
	{
		demoUses += count;
	}
}
