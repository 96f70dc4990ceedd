/*
 * Wraps each native part of the converter in a managed object that allocates a fixed-size native
 * block with OperatorNew. Every class but ConverterTrackConversionProgress keeps a GCHandle to
 * itself at a fixed byte offset in that block and binds it with the matching Set* call. Each
 * raise_* method invokes one event and does nothing when the event has no subscriber.
 * ConverterBusinessLogic creates the five other objects, hands them out through Get* methods and
 * disposes them before its own block. Subscribe registers a block with its native source, and
 * Dispose undoes that registration before it frees the handles and then the block.
 */
using System;

// The managed classes the host uses. Each owns its native counterpart, a zeroed block from the
// heap, whose handle fields point back at the managed objects.
namespace Converter
{
	/// <summary>
	/// After Dispose the children, the handles and the native block are all freed, so none of them
	/// may be used again.
	/// </summary>
	internal unsafe class ConverterBusinessLogic : IDisposable
	{
		/// <summary>
		/// Declared first, so it is allocated before the child fields below and before the
		/// constructor body writes into it.
		/// </summary>
		private readonly ConverterBusinessLogicNative* native = (ConverterBusinessLogicNative*)Module1.OperatorNew((uint)sizeof(ConverterBusinessLogicNative));

		private readonly ConverterServiceConfig config = new ConverterServiceConfig();

		/// <summary>
		/// Created by its field initializer, so its native block and handles exist before
		/// InitializeBusinessLogic runs.
		/// </summary>
		private readonly ConverterTrackCollection trackCollection = new ConverterTrackCollection();

		private readonly ConverterTrackConversionProgress trackConversionProgress = new ConverterTrackConversionProgress();

		private readonly ConverterTrackConversionPreview trackConversionPreview = new ConverterTrackConversionPreview();

		private readonly ConverterVcdw vcdw = new ConverterVcdw();

		internal ConverterBusinessLogic(ITormeraManager* pTormeraManager, IConverterFeatures* pITormeraFeatures, IPostProcessor* pPostProcessor)
		{
			*(int*)((nint)native + 28) = (int)Module1.OperatorNew((uint)sizeof(CBatchScheduler));
			// The six handle slots at 56, 60, 64, 68, 72 and 76 fill the block up to its 80-byte
			// end; they are apart from the slots each child keeps in its own block.
			Module1.AllocBusinessLogicHandle((BusinessLogicHandle*)((nint)native + 56));
			Module1.AllocServiceConfigHandle((ServiceConfigHandle*)((nint)native + 60));
			Module1.AllocTrackCollectionHandle((TrackCollectionHandle*)((nint)native + 64));
			Module1.AllocTrackConversionProgressHandle((TrackConversionProgressHandle*)((nint)native + 68));
			Module1.AllocTrackConversionPreviewHandle((TrackConversionPreviewHandle*)((nint)native + 72));
			Module1.AllocVcdwHandle((VcdwHandle*)((nint)native + 76));
			// Binds this object to the block before InitializeBusinessLogic, so native start-up
			// runs on a block already tied to its managed owner.
			Module1.SetBusinessLogic(native, this);
			// The manager, features and post-processor pointers are passed on as given; Program
			// passes null for the post-processor.
			Module1.InitializeBusinessLogic(native, pTormeraManager, pITormeraFeatures, pPostProcessor);
		}

		/// <summary>
		/// Carries the session id and whether the session is a VCD one.
		/// </summary>
		internal event Action<int, bool> SessionBegin;

		/// <summary>
		/// Arguments: track count, whether the all-track duration is known, that duration, and
		/// whether protected tracks are present.
		/// </summary>
		internal event Action<int, bool, int, bool> SessionProgressInit;

		internal event Action<int, int, int, double> SessionProgressUpdateDuration;

		internal event Action<double> SessionProgressUpdateCaptureSpeed;

		/// <summary>
		/// Counts in the order recorded, skipped, in progress, corrupt.
		/// </summary>
		internal event Action<uint, uint, uint, uint> SessionProgressUpdateTracksCount;

		internal event Action<string> SessionStatusTextUpdate;

		/// <summary>
		/// Each Get* method returns the same instance for the life of this object and never makes a
		/// new one.
		/// </summary>
		internal ConverterServiceConfig GetConfig()
		{
			return config;
		}

		internal ConverterTrackCollection GetTrackCollection()
		{
			return trackCollection;
		}

		internal ConverterTrackConversionProgress GetTrackConversionProgress()
		{
			return trackConversionProgress;
		}

		internal ConverterTrackConversionPreview GetTrackConversionPreview()
		{
			return trackConversionPreview;
		}

		internal ConverterVcdw GetVcdw()
		{
			return vcdw;
		}

		/// <summary>
		/// ?.Invoke reads the delegate once, so a handler removed on another thread between the
		/// check and the call raises no NullReferenceException.
		/// </summary>
		internal void raise_SessionBegin(int sessionId, bool isVcdSession)
		{
			SessionBegin?.Invoke(sessionId, isVcdSession);
		}

		internal void raise_SessionProgressInit(int trackCount, bool hasAllTracksDuration, int allTracksDuration, bool hasProtectedTracks)
		{
			SessionProgressInit?.Invoke(trackCount, hasAllTracksDuration, allTracksDuration, hasProtectedTracks);
		}

		internal void raise_SessionProgressUpdateDuration(int allTracksDuration, int recordedDuration, int estimatedLeftTime, double captureSpeed)
		{
			SessionProgressUpdateDuration?.Invoke(allTracksDuration, recordedDuration, estimatedLeftTime, captureSpeed);
		}

		internal void raise_SessionProgressUpdateCaptureSpeed(double captureSpeed)
		{
			SessionProgressUpdateCaptureSpeed?.Invoke(captureSpeed);
		}

		internal void raise_SessionProgressUpdateTracksCount(uint recordedTracksCount, uint skippedTracksCount, uint inprogressTracksCount, uint corruptTracksCount)
		{
			SessionProgressUpdateTracksCount?.Invoke(recordedTracksCount, skippedTracksCount, inprogressTracksCount, corruptTracksCount);
		}

		internal void raise_SessionStatusTextUpdate(string statusText)
		{
			SessionStatusTextUpdate?.Invoke(statusText);
		}

		/// <summary>
		/// Children go first, each unsubscribing and freeing its own block; the total-progress
		/// listener 12 bytes into this block is removed from the reporter before the block that
		/// contains it is deleted.
		/// </summary>
		public void Dispose()
		{
			config.Dispose();
			trackCollection.Dispose();
			trackConversionProgress.Dispose();
			trackConversionPreview.Dispose();
			vcdw.Dispose();
			Module1.ProgressReporterRemoveTotalListener(Module1.GetConversionProgressReporter(), (ITotalConversionProgressListener*)((nint)native + 12));
			Module1.FreeBusinessLogicHandle((BusinessLogicHandle*)((nint)native + 56));
			Module1.FreeServiceConfigHandle((ServiceConfigHandle*)((nint)native + 60));
			Module1.FreeTrackCollectionHandle((TrackCollectionHandle*)((nint)native + 64));
			Module1.FreeTrackConversionProgressHandle((TrackConversionProgressHandle*)((nint)native + 68));
			Module1.FreeTrackConversionPreviewHandle((TrackConversionPreviewHandle*)((nint)native + 72));
			Module1.FreeVcdwHandle((VcdwHandle*)((nint)native + 76));
			// Reads the scheduler pointer from slot 28 before the block itself is deleted on the
			// next line; in the other order it would be read from freed memory.
			Module1.OperatorDelete((void*)(*(int*)((nint)native + 28)));
			Module1.OperatorDelete(native);
		}
	}

	/// <summary>
	/// Holds an 8-byte block whose slot at offset 4 keeps the handle to this object.
	/// </summary>
	internal unsafe class ConverterServiceConfig : IDisposable
	{
		private readonly ConverterServiceConfigNative* native = (ConverterServiceConfigNative*)Module1.OperatorNew((uint)sizeof(ConverterServiceConfigNative));

		internal ConverterServiceConfig()
		{
			// The pointer AllocServiceConfigHandle returns goes straight to SetServiceConfig,
			// which ties the new handle to this object.
			Module1.SetServiceConfig(Module1.AllocServiceConfigHandle((ServiceConfigHandle*)((nint)native + 4)), this);
		}

		internal void Subscribe()
		{
			Module1.SubscribeServiceConfig(native);
		}

		/// <summary>
		/// Unsubscribes before freeing the handle and the block, so the native source is not left
		/// holding the block's address.
		/// </summary>
		public void Dispose()
		{
			Module1.UnsubscribeServiceConfig(native);
			Module1.FreeServiceConfigHandle((ServiceConfigHandle*)((nint)native + 4));
			Module1.OperatorDelete(native);
		}
	}

	/// <summary>
	/// Has no members; one instance per collection is tied to the file-addition-progress handle.
	/// </summary>
	internal class ConverterFileAdditionProgress
	{
	}

	internal unsafe class ConverterTrackCollection : IDisposable
	{
		/// <summary>
		/// 12-byte block: offset 0 is what Subscribe passes as IMediaObserver*, offset 4 holds the
		/// collection handle and offset 8 the file-addition-progress handle.
		/// </summary>
		private readonly ConverterTrackCollectionNative* native = (ConverterTrackCollectionNative*)Module1.OperatorNew((uint)sizeof(ConverterTrackCollectionNative));

		internal ConverterTrackCollection()
		{
			Module1.SetTrackCollection(Module1.AllocTrackCollectionHandle((TrackCollectionHandle*)((nint)native + 4)), this);
			// A new ConverterFileAdditionProgress is made for each collection and bound to the
			// handle at offset 8.
			Module1.SetFileAdditionProgress(Module1.AllocFileAdditionProgressHandle((FileAdditionProgressHandle*)((nint)native + 8)), new ConverterFileAdditionProgress());
		}

		internal event Action<ConverterFileAdditionProgress, bool> FileAdditionStarted;

		internal event Action FileAdditionFinished;

		internal event Action<TormeraItems.ConverterTrack> TrackAdded;

		internal event Action<string> TrackRemoved;

		internal event Action AllTracksRemoved;

		/// <summary>
		/// Carries the media path and the managed state of that track.
		/// </summary>
		internal event Action<string, TormeraItems.ManagedTormeraItemState> TrackProcessingStateChanged;

		internal event Action AllTracksProcessingStateReset;

		internal void Subscribe()
		{
			// Registers the block's start with the shared mediaAdministrator; Dispose removes that
			// same pointer.
			Module1.MediaAdministratorAddObserver(Module1.mediaAdministrator, (IMediaObserver*)native);
		}

		internal void raise_FileAdditionStarted(ConverterFileAdditionProgress progress, bool silent)
		{
			FileAdditionStarted?.Invoke(progress, silent);
		}

		internal void raise_FileAdditionFinished()
		{
			FileAdditionFinished?.Invoke();
		}

		internal void raise_TrackAdded(TormeraItems.ConverterTrack track)
		{
			TrackAdded?.Invoke(track);
		}

		internal void raise_TrackRemoved(string mediaPath)
		{
			TrackRemoved?.Invoke(mediaPath);
		}

		internal void raise_AllTracksRemoved()
		{
			AllTracksRemoved?.Invoke();
		}

		internal void raise_TrackProcessingStateChanged(string mediaPath, TormeraItems.ManagedTormeraItemState state)
		{
			TrackProcessingStateChanged?.Invoke(mediaPath, state);
		}

		internal void raise_AllTracksProcessingStateReset()
		{
			AllTracksProcessingStateReset?.Invoke();
		}

		public void Dispose()
		{
			// The observer is removed first, then both handles are freed, then the block is
			// deleted.
			Module1.MediaAdministratorRemoveObserver(Module1.mediaAdministrator, (IMediaObserver*)native);
			Module1.FreeTrackCollectionHandle((TrackCollectionHandle*)((nint)native + 4));
			Module1.FreeFileAdditionProgressHandle((FileAdditionProgressHandle*)((nint)native + 8));
			Module1.OperatorDelete(native);
		}
	}

	/// <summary>
	/// Has only a 4-byte block, with no handle and no events; its Subscribe and Dispose register
	/// and release that block alone.
	/// </summary>
	internal unsafe class ConverterTrackConversionProgress : IDisposable
	{
		private readonly ConverterTrackConversionProgressNative* native = (ConverterTrackConversionProgressNative*)Module1.OperatorNew((uint)sizeof(ConverterTrackConversionProgressNative));

		internal void Subscribe()
		{
			Module1.SubscribeTrackProgress(native);
		}

		public void Dispose()
		{
			Module1.UnsubscribeTrackProgress(native);
			Module1.OperatorDelete(native);
		}
	}

	internal unsafe class ConverterTrackConversionPreview : IDisposable
	{
		/// <summary>
		/// 12-byte block with its handle at offset 8.
		/// </summary>
		private readonly ConverterTrackConversionPreviewNative* native = (ConverterTrackConversionPreviewNative*)Module1.OperatorNew((uint)sizeof(ConverterTrackConversionPreviewNative));

		internal ConverterTrackConversionPreview()
		{
			Module1.SetTrackConversionPreview(Module1.AllocTrackConversionPreviewHandle((TrackConversionPreviewHandle*)((nint)native + 8)), this);
		}

		internal event Action<bool, bool, bool> TrackPreviewEnd;

		internal event Action<ManagedInterfaces.VideoCaptureStatus> TrackPreviewVideoCaptureStatusUpdate;

		internal void Subscribe()
		{
			Module1.SubscribePreview(native);
		}

		/// <summary>
		/// Flags in order: cancelled, recorded file corrupt, protected.
		/// </summary>
		internal void raise_TrackPreviewEnd(bool wasCancelled, bool isRecordedFileCorrupt, bool isProtected)
		{
			TrackPreviewEnd?.Invoke(wasCancelled, isRecordedFileCorrupt, isProtected);
		}

		internal void raise_TrackPreviewVideoCaptureStatusUpdate(ManagedInterfaces.VideoCaptureStatus status)
		{
			TrackPreviewVideoCaptureStatusUpdate?.Invoke(status);
		}

		public void Dispose()
		{
			Module1.UnsubscribePreview(native);
			Module1.FreeTrackConversionPreviewHandle((TrackConversionPreviewHandle*)((nint)native + 8));
			Module1.OperatorDelete(native);
		}
	}

	internal unsafe class ConverterVcdw : IDisposable
	{
		/// <summary>
		/// 8-byte block with its handle at offset 4.
		/// </summary>
		private readonly ConverterVcdwNative* native = (ConverterVcdwNative*)Module1.OperatorNew((uint)sizeof(ConverterVcdwNative));

		internal ConverterVcdw()
		{
			Module1.SetVcdw(Module1.AllocVcdwHandle((VcdwHandle*)((nint)native + 4)), this);
		}

		/// <summary>
		/// Carries the VCD session id.
		/// </summary>
		internal event Action<int> VcdSessionStarted;

		internal event Action VcdSessionEnded;

		internal event Action VcdFilesAdded;

		internal event Action VcdBurningStarted;

		internal event Action VcdBurningEnded;

		internal event Action VcdRippingStarted;

		internal event Action VcdRippingEnded;

		internal void Subscribe()
		{
			Module1.SubscribeVcdw(native);
		}

		internal void raise_VcdSessionStarted(int vcdSessionId)
		{
			VcdSessionStarted?.Invoke(vcdSessionId);
		}

		internal void raise_VcdSessionEnded()
		{
			VcdSessionEnded?.Invoke();
		}

		internal void raise_VcdFilesAdded()
		{
			VcdFilesAdded?.Invoke();
		}

		internal void raise_VcdBurningStarted()
		{
			VcdBurningStarted?.Invoke();
		}

		internal void raise_VcdBurningEnded()
		{
			VcdBurningEnded?.Invoke();
		}

		internal void raise_VcdRippingStarted()
		{
			VcdRippingStarted?.Invoke();
		}

		internal void raise_VcdRippingEnded()
		{
			VcdRippingEnded?.Invoke();
		}

		/// <summary>
		/// Same order as the other children: unsubscribe, free the handle, delete the block.
		/// </summary>
		public void Dispose()
		{
			Module1.UnsubscribeVcdw(native);
			Module1.FreeVcdwHandle((VcdwHandle*)((nint)native + 4));
			Module1.OperatorDelete(native);
		}
	}
}
