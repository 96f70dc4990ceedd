/*
 * Drives the converter component from one console process, first taking the host's part and then
 * the engine's. It builds the settings keys, a features block and a ConverterBusinessLogic, and
 * attaches a console handler to every event of the logic and of its track collection, preview and
 * VCD writer objects. It then reads listener pointers from Module1's tables and calls the On*
 * entry points in the order one VCD burn would produce them. Finally it queries one feature and
 * disposes the logic.
 */
using System;
using System.Runtime.InteropServices;
using Converter;

// The host's part: registers the component's settings keys, hands it the feature limits, builds
// the business logic, and then plays the engine for one VCD burning session.
internal static unsafe class Program
{
	private static void Main()
	{
		// RSConfig declares no size, so the block is sized by a literal 4 bytes;
		// RegisterConfigKeys receives it with a null first argument.
		RSConfig* hostConfig = (RSConfig*)Module1.OperatorNew(4u);
		Module1.RegisterConfigKeys(null, hostConfig);
		// The features object holds the licence service's handle 4 bytes in.
		int* features = (int*)Module1.OperatorNew(8u);
		// GCHandle.Alloc gives a normal handle, which keeps HostLicenceService reachable for as
		// long as the handle is not freed; ToInt32 turns it into the 32-bit value the int slot
		// holds.
		features[1] = GCHandle.ToIntPtr(GCHandle.Alloc(new HostLicenceService())).ToInt32();
		// Field initializers run before this constructor's body, so the five child objects already
		// exist when it starts; the manager is a bare 4-byte block and the post-processor is null.
		ConverterBusinessLogic logic = new ConverterBusinessLogic((ITormeraManager*)Module1.OperatorNew(4u), (IConverterFeatures*)features, null);
		// Handlers are attached before any engine call below, because each raise_ method uses
		// ?.Invoke and a callback that arrives with no subscriber is dropped.
		logic.SessionBegin += (id, isVcd) => Console.WriteLine($"Session {id} began (VCD: {isVcd})");
		logic.SessionProgressInit += (tracks, hasDuration, duration, hasProtected) => Console.WriteLine($"Progress: {tracks} track(s), {duration} s in all, protected tracks: {hasProtected}");
		logic.SessionProgressUpdateDuration += (all, recorded, left, speed) => Console.WriteLine($"Recorded {recorded} of {all} s, {left} s left at speed {speed}");
		logic.SessionProgressUpdateCaptureSpeed += speed => Console.WriteLine($"Capture speed {speed}");
		logic.SessionProgressUpdateTracksCount += (recorded, skipped, inProgress, corrupt) => Console.WriteLine($"Tracks: {recorded} recorded, {skipped} skipped, {inProgress} in progress, {corrupt} corrupt");
		logic.SessionStatusTextUpdate += text => Console.WriteLine($"Status: {text}");
		// GetTrackCollection returns the instance the logic created in its field initializer, so
		// these handlers sit on the object the logic owns and disposes.
		ConverterTrackCollection tracks = logic.GetTrackCollection();
		tracks.FileAdditionStarted += (progress, silent) => Console.WriteLine("File addition started");
		tracks.FileAdditionFinished += () => Console.WriteLine("File addition finished");
		tracks.TrackAdded += track => Console.WriteLine($"Track added: {track.MediaPath} (video: {track.HasVideo})");
		tracks.TrackRemoved += path => Console.WriteLine($"Track removed: {path}");
		tracks.AllTracksRemoved += () => Console.WriteLine("All tracks removed");
		tracks.TrackProcessingStateChanged += (path, state) => Console.WriteLine($"Track {path} is now {state.State}");
		tracks.AllTracksProcessingStateReset += () => Console.WriteLine("All track states reset");
		ConverterTrackConversionPreview preview = logic.GetTrackConversionPreview();
		preview.TrackPreviewEnd += (cancelled, corrupt, isProtected) => Console.WriteLine($"Preview ended (cancelled: {cancelled}, corrupt: {corrupt})");
		preview.TrackPreviewVideoCaptureStatusUpdate += status => Console.WriteLine($"Video capture: {status.capturedVideoFrames_byCapturer} frames captured, quality {status.currentQuality}");
		ConverterVcdw vcdw = logic.GetVcdw();
		vcdw.VcdSessionStarted += id => Console.WriteLine($"VCD session {id} started");
		vcdw.VcdSessionEnded += () => Console.WriteLine("VCD session ended");
		vcdw.VcdFilesAdded += () => Console.WriteLine("VCD files added");
		vcdw.VcdBurningStarted += () => Console.WriteLine("VCD burning started");
		vcdw.VcdBurningEnded += () => Console.WriteLine("VCD burning ended");
		vcdw.VcdRippingStarted += () => Console.WriteLine("VCD ripping started");
		vcdw.VcdRippingEnded += () => Console.WriteLine("VCD ripping ended");

		// The engine's part, on the listeners it was given.
		ConverterBusinessLogicNative* session = (ConverterBusinessLogicNative*)Module1.totalProgressListeners[0];
		// Every session call passes the pointer read from totalProgressListeners[0] first; the run
		// describes one VCD session with id 1 and one track of 180 s.
		Module1.OnSessionBegin(session, 1, ConvertSession.CS_BURN_VCD);
		Module1.OnSessionProgressInit(session, 1, true, 180, false);
		// The arguments follow raise_SessionProgressUpdateDuration's order: all-track duration
		// 180, recorded 60, estimated time left 90, speed 2.0.
		Module1.OnSessionProgressUpdateDuration(session, 180, 60, 90, 2.0);
		Module1.OnSessionProgressUpdateCaptureSpeed(session, 2.0);
		// Counts in the order recorded, skipped, in progress, corrupt: one track is in progress.
		Module1.OnSessionProgressUpdateTracksCount(session, 0u, 0u, 1u, 0u);
		// fixed pins the literal so its char pointer stays valid during the call; the pointer must
		// not be kept past the block.
		fixed (char* text = "Burning the disc")
		{
			Module1.OnSessionStatusTextUpdate(session, text);
		}
		// ConverterTrackCollection.Subscribe registers the start of its native block as
		// IMediaObserver*, which is why this entry is cast back to the collection's native type.
		ConverterTrackCollectionNative* observer = (ConverterTrackCollectionNative*)Module1.mediaObservers[0];
		// A CString is one 4-byte slot; this one path object is passed to the add, state-change
		// and remove calls below.
		ATL.CStringT* path = (ATL.CStringT*)Module1.OperatorNew(4u);
		fixed (char* chars = "song.mpg")
		{
			// The characters are pinned only while StringConstruct runs.
			Module1.StringConstruct(path, chars);
		}
		// Order of the track calls: addition started (not silent), one track added with true as
		// its first flag, addition finished, the track moved to PS_PROCESSING, and later the track
		// removed.
		Module1.OnFileAdditionStarted(observer, false);
		Module1.OnTrackAdded(observer, path, true, false, false, false);
		Module1.OnFileAdditionFinished(observer);
		Module1.OnTrackProcessingStateChanged(observer, path, CMedia.ProcessingState.PS_PROCESSING);
		ConverterTrackConversionPreviewNative* recording = (ConverterTrackConversionPreviewNative*)Module1.trackPreview;
		// CVideoCaptureStatus declares no size, so 160 bytes is a literal; two fields are written
		// at byte offsets 16 and 120 before the update is sent.
		CVideoCaptureStatus* status = (CVideoCaptureStatus*)Module1.OperatorNew(160u);
		*(int*)((nint)status + 16) = 4500;
		*(double*)((nint)status + 120) = 0.97;
		// The status update receives the address 4 bytes into the preview's 12-byte block, while
		// OnTrackPreviewEnd below receives the block's start.
		Module1.OnVideoCaptureStatusUpdate((ConverterTrackConversionPreviewNative*)((nint)recording + 4), status);
		Module1.OnTrackPreviewEnd(recording, false, false, false);
		Module1.OnTrackRemoved(observer, path);
		// No ripping call is made, so the ripping handlers attached above are not reached by these
		// calls.
		ConverterVcdwNative* writer = (ConverterVcdwNative*)Module1.vcdwListeners[0];
		Module1.OnVcdSessionStarted(writer, 1);
		Module1.OnVcdFilesAdded(writer);
		Module1.OnVcdBurningStarted(writer);
		Module1.OnVcdBurningEnded(writer);
		Module1.OnVcdSessionEnded(writer);

		// The features block from the start is passed again, now typed as
		// TormeraFeaturesImplementation*, with TF_BURN_VCD as the feature asked about.
		bool allowed = Module1.IsFeatureAllowed((TormeraFeaturesImplementation*)features, ConvertFeature_eTormeraFeatures.TF_BURN_VCD, false);
		Console.WriteLine($"VCD burning allowed: {allowed}");
		// Dispose tears down the five child objects first, then the logic's own handles, scheduler
		// block and native block.
		logic.Dispose();
	}
}
