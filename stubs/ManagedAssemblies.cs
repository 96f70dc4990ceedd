// Stand-ins for the maker's other managed assemblies that this module uses: the settings store
// (BelsaTra.BaseServicesNet), the feature validator's interface and the video capture status
// (ManagedInterfaces), the track items (TormeraItems) and the post-processing interface.
using System;
using System.Collections.Generic;

namespace BelsaTra.BaseServicesNet
{
	internal class Config
	{
		internal static Config Instance { get; } = new Config();

		private readonly Dictionary<string, object> values = new Dictionary<string, object>();

		internal void Set(string key, int value)
		{
			values[key] = value;
		}

		internal void Set(string key, bool value)
		{
			values[key] = value;
		}

		// A key never set reads as 0 or false.
		internal int GetInt(string key)
		{
			return values.TryGetValue(key, out object value) ? Convert.ToInt32(value) : 0;
		}

		internal double GetDouble(string key)
		{
			return values.TryGetValue(key, out object value) ? Convert.ToDouble(value) : 0.0;
		}

		internal bool Is(string key)
		{
			return values.TryGetValue(key, out object value) && Convert.ToBoolean(value);
		}
	}
}

namespace ManagedInterfaces
{
	internal enum eTormeraFeatures
	{
		ConvertAudio,
		ConvertVideo,
		BurnVcd
	}

	internal interface IFeaturesValidator
	{
		bool isFeatureAllowed(eTormeraFeatures feature, bool allowBuyNowDialog);

		int getFeatureTimeLimit(eTormeraFeatures feature, bool silent);

		void onLimitExceeded(eTormeraFeatures feature);

		void incrementDemoCounter(eTormeraFeatures feature, int count, bool allowBuyNowDialog);
	}

	internal class VideoCaptureStatus
	{
		internal double timeStampMSec;
		internal double videoFrameDurationSec;
		internal int capturedVideoFrames_byCapturer;
		internal int missedVideoFrames_byCapturer;
		internal int insertedVideoFrames_byCapturer;
		internal int droppedVideoFrames_byCapturer;
		internal int reconstructedVideoFrames_byCapturer;
		internal double reconstructedVideoFrameDurationMSec;
		internal double overallCapturedVideoFrameRate_byCapturer;
		internal double currentCapturedVideoFrameRate_byCapturer;
		internal double lastCapturedVideoFrameTimeStampMSec_byCapturer;
		internal int allVideoBuffers;
		internal int freeVideoBuffers;
		internal int videoBufferOverflowCount;
		internal int droppedVideoFrames_byVideoBufferOverflow;
		internal double currentQuality;
		internal double totalQuality;
		internal int droppedVideoFrames_byEncoder;
		internal int insertedVideoFrames_byEncoder;
		internal double overallDroppedAndInsertedVideoFrameSec_byEncoder;
		internal double currentDroppedAndInsertedVideoFrameRate_byEncoder;
	}
}

namespace TormeraItems
{
	internal class ConverterTrack
	{
		internal ConverterTrack(string mediaPath, bool hasVideo, bool isProtected, bool isAudioBook, bool isFittedForPerfectAudio)
		{
			MediaPath = mediaPath;
			HasVideo = hasVideo;
			IsProtected = isProtected;
			IsAudioBook = isAudioBook;
			IsFittedForPerfectAudio = isFittedForPerfectAudio;
		}

		internal string MediaPath { get; }

		internal bool HasVideo { get; }

		internal bool IsProtected { get; }

		internal bool IsAudioBook { get; }

		internal bool IsFittedForPerfectAudio { get; }
	}

	internal enum ItemState
	{
		NotProcessed,
		Processing,
		Converted,
		Failed,
		Stopped
	}

	internal class ManagedTormeraItemState
	{
		internal ManagedTormeraItemState(ItemState state)
		{
			State = state;
		}

		internal ItemState State { get; }

		internal bool IsProcessing => State == ItemState.Processing;

		internal bool IsFailed => State == ItemState.Failed;

		internal bool IsStopped => State == ItemState.Stopped;
	}
}

namespace PostProcessing
{
	internal interface IPostProcessing
	{
	}
}
