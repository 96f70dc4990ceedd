/*
 * These tests play the engine against ConverterBusinessLogic. Building a logic object registers
 * its listeners in the stub engine's lists. Each test takes the newest pointer from a list and
 * calls Module1's handlers on it, as the engine would. It then checks the managed events raised,
 * the native fields written, or that Dispose removes every registration. The native tests read and
 * write the object's memory at fixed byte offsets, so a change of layout shows up there first.
 */
using System.Collections.Generic;
using System.Linq;
using Converter;
using TormeraItems;
using Xunit;

public unsafe class BusinessLogicTests
{
	/// <summary>
	/// The three parts are zeroed heap blocks. The features block is 8 bytes, the others 4.
	/// </summary>
	private static ConverterBusinessLogic NewLogic()
	{
		return new ConverterBusinessLogic((ITormeraManager*)Module1.OperatorNew(4u), (IConverterFeatures*)Module1.OperatorNew(8u), (IPostProcessor*)Module1.OperatorNew(4u));
	}

	/// <summary>
	/// Takes the newest total listener. This is the current logic object's only while every earlier
	/// one was disposed, as each test's using block ensures.
	/// </summary>
	private static ConverterBusinessLogicNative* TotalListener()
	{
		return (ConverterBusinessLogicNative*)Module1.totalProgressListeners.Last();
	}

	[Fact]
	public void SessionHandlersRaiseTheHostsEvents()
	{
		List<string> seen = new List<string>();
		using (ConverterBusinessLogic logic = NewLogic())
		{
			logic.SessionBegin += (id, isVcd) => seen.Add($"begin {id} {isVcd}");
			logic.SessionProgressInit += (tracks, hasDuration, duration, hasProtected) => seen.Add($"init {tracks} {hasDuration} {duration} {hasProtected}");
			logic.SessionProgressUpdateDuration += (all, recorded, left, speed) => seen.Add($"duration {all} {recorded} {left} {speed}");
			logic.SessionProgressUpdateCaptureSpeed += speed => seen.Add($"speed {speed}");
			logic.SessionProgressUpdateTracksCount += (recorded, skipped, inProgress, corrupt) => seen.Add($"tracks {recorded} {skipped} {inProgress} {corrupt}");
			logic.SessionStatusTextUpdate += text => seen.Add($"status {text}");
			ConverterBusinessLogicNative* listener = TotalListener();

			// CS_BURN_VCD arrives as isVcd True and CS_CONVERT as False, as the first two expected
			// entries show.
			Module1.OnSessionBegin(listener, 7, ConvertSession.CS_BURN_VCD);
			Module1.OnSessionBegin(listener, 8, ConvertSession.CS_CONVERT);
			Module1.OnSessionProgressInit(listener, 3, true, 600, false);
			Module1.OnSessionProgressUpdateDuration(listener, 600, 200, 400, 1.5);
			Module1.OnSessionProgressUpdateCaptureSpeed(listener, 2.5);
			Module1.OnSessionProgressUpdateTracksCount(listener, 1u, 2u, 3u, 4u);
			fixed (char* text = "Converting")
			{
				Module1.OnSessionStatusTextUpdate(listener, text);
			}
		}

		// Entries come in call order, one per handler. Interpolation formats doubles with the
		// current culture, so "1.5" and "2.5" expect a dot as decimal separator.
		Assert.Equal(new[] { "begin 7 True", "begin 8 False", "init 3 True 600 False", "duration 600 200 400 1.5", "speed 2.5", "tracks 1 2 3 4", "status Converting" }, seen);
	}

	[Fact]
	public void SessionStateReachesTheNativeSide()
	{
		ITormeraManager* manager = (ITormeraManager*)Module1.OperatorNew(4u);
		using (new ConverterBusinessLogic(manager, null, null))
		{
			ConverterBusinessLogicNative* listener = TotalListener();
			// The total listener sits 12 bytes into the native object. From that start, offset 28
			// holds the scheduler pointer, 44 the tracks in progress, 52 the session id and 32 the
			// start/stop listener.
			byte* native = (byte*)listener - 12;
			byte* scheduler = (byte*)*(int*)(native + 28);

			// The third count, tracks in progress, lands at 44. OnSessionBegin then sets it back
			// to 0.
			Module1.OnSessionProgressUpdateTracksCount(listener, 0u, 0u, 5u, 0u);
			Assert.Equal(5, *(int*)(native + 44));
			Module1.OnSessionBegin(listener, 9, ConvertSession.CS_CONVERT);
			Assert.Equal(0, *(int*)(native + 44));
			Assert.Equal(9, *(int*)(native + 52));
			Module1.OnSessionProgressUpdateCaptureSpeed(listener, 4.0);
			// The capture-speed handler passes the speed to the scheduler, whose stub stores it at
			// 16. The manager given to the constructor is at 0.
			Assert.Equal(4.0, *(double*)(scheduler + 16));
			Assert.Equal((int)manager, *(int*)scheduler);
			// SetStartStopListener takes the interface 4 bytes in, while GetUpdateInterval takes
			// the object start.
			Module1.SetStartStopListener((ConverterBusinessLogicNative*)(native + 4), (IConversionStartStopListener*)manager);
			Assert.Equal((int)manager, *(int*)(native + 32));
			Assert.Equal(300.0, Module1.GetUpdateInterval((ConverterBusinessLogicNative*)native));
		}
	}

	[Fact]
	public void TheConfirmStopDialogIsClosedOnlyWhenOneIsShowing()
	{
		using (NewLogic())
		{
			byte* native = (byte*)TotalListener() - 12;
			// closedConfirmStopDlg is static and shared by every test, so it is cleared before the
			// check.
			Module1.closedConfirmStopDlg = 0;

			// With the dialog slot at 36 still zero, nothing is closed.
			Module1.CloseConfirmStopDialog((ConverterBusinessLogicNative*)native);
			Assert.Equal(0L, Module1.closedConfirmStopDlg);
			CConfirmStopDlg* dialog = (CConfirmStopDlg*)Module1.OperatorNew(4u);
			*(int*)(native + 36) = (int)dialog;
			Module1.CloseConfirmStopDialog((ConverterBusinessLogicNative*)native);
			Assert.Equal((long)dialog, Module1.closedConfirmStopDlg);
		}
	}

	[Fact]
	public void DisposeUnsubscribesEveryPart()
	{
		ConverterBusinessLogic logic = NewLogic();
		// Pointers are taken before Dispose, since Dispose removes them from the lists.
		long total = Module1.totalProgressListeners.Last();
		long[] parts = { Module1.trackProgressListeners.Last(), Module1.vcdwListeners.Last(), Module1.mediaObservers.Last(), Module1.generalConfigListeners.Last(), Module1.converterConfigListeners.Last() };
		// One object is subscribed to both the general and the converter settings channels.
		Assert.Equal(Module1.generalConfigListeners.Last(), Module1.converterConfigListeners.Last());
		Assert.NotEqual(0L, Module1.trackPreview);

		logic.Dispose();

		Assert.DoesNotContain(total, Module1.totalProgressListeners);
		Assert.DoesNotContain(parts[0], Module1.trackProgressListeners);
		Assert.DoesNotContain(parts[1], Module1.vcdwListeners);
		Assert.DoesNotContain(parts[2], Module1.mediaObservers);
		Assert.DoesNotContain(parts[3], Module1.generalConfigListeners);
		Assert.DoesNotContain(parts[4], Module1.converterConfigListeners);
		// Dispose also clears the preview set on the reporter at construction.
		Assert.Equal(0L, Module1.trackPreview);
	}

	[Fact]
	public void TrackListHandlersRaiseTheHostsEvents()
	{
		List<string> seen = new List<string>();
		using (ConverterBusinessLogic logic = NewLogic())
		{
			ConverterTrackCollection tracks = logic.GetTrackCollection();
			// The started handler passes a non-null progress object along with the silent flag.
			tracks.FileAdditionStarted += (progress, silent) => seen.Add($"started {progress != null} {silent}");
			tracks.FileAdditionFinished += () => seen.Add("finished");
			tracks.TrackAdded += track => seen.Add($"added {track.MediaPath} {track.HasVideo} {track.IsProtected} {track.IsAudioBook} {track.IsFittedForPerfectAudio}");
			tracks.TrackRemoved += path => seen.Add($"removed {path}");
			tracks.AllTracksRemoved += () => seen.Add("all removed");
			tracks.TrackProcessingStateChanged += (path, state) => seen.Add($"{path} {state.State}");
			tracks.AllTracksProcessingStateReset += () => seen.Add("all reset");
			ConverterTrackCollectionNative* observer = (ConverterTrackCollectionNative*)Module1.mediaObservers.Last();
			// The path string is used for several calls. Each handler here leaves it readable, as
			// every expected entry still shows a.mp3.
			ATL.CStringT* path = Native.String("a.mp3");

			Module1.OnFileAdditionStarted(observer, true);
			Module1.OnTrackAdded(observer, path, true, false, true, false);
			Module1.OnFileAdditionFinished(observer);
			// Each native processing state maps to the ItemState of the same name, checked one by
			// one in the expected list.
			foreach (CMedia.ProcessingState state in new[] { CMedia.ProcessingState.PS_NOT_PROCESSED, CMedia.ProcessingState.PS_PROCESSING, CMedia.ProcessingState.PS_CONVERTED, CMedia.ProcessingState.PS_FAILED, CMedia.ProcessingState.PS_STOPPED })
			{
				Module1.OnTrackProcessingStateChanged(observer, path, state);
			}
			Module1.OnAllTracksProcessingStateReset(observer);
			Module1.OnTrackRemoved(observer, path);
			Module1.OnAllTracksRemoved(observer);
		}

		Assert.Equal(new[] { "started True True", "added a.mp3 True False True False", "finished", "a.mp3 NotProcessed", "a.mp3 Processing", "a.mp3 Converted", "a.mp3 Failed", "a.mp3 Stopped", "all reset", "removed a.mp3", "all removed" }, seen);
	}

	[Fact]
	public void PreviewHandlersRaiseTheHostsEventsWithEveryCaptureField()
	{
		List<string> seen = new List<string>();
		ManagedInterfaces.VideoCaptureStatus received = null;
		using (ConverterBusinessLogic logic = NewLogic())
		{
			logic.GetTrackConversionPreview().TrackPreviewEnd += (cancelled, corrupt, isProtected) => seen.Add($"end {cancelled} {corrupt} {isProtected}");
			logic.GetTrackConversionPreview().TrackPreviewVideoCaptureStatusUpdate += status => received = status;
			// The preview pointer is the one the logic set on the reporter when it was built.
			ConverterTrackConversionPreviewNative* preview = (ConverterTrackConversionPreviewNative*)Module1.trackPreview;
			byte* status = stackalloc byte[160];
			// Each int field holds its own offset and each double its offset plus 0.5, so every
			// received value names the byte it came from. Bytes 36 to 39 and 88 to 119 are not
			// written, and no expected field comes from them.
			int[] ints = { 16, 20, 24, 28, 32, 72, 76, 80, 84, 136, 140 };
			int[] doubles = { 0, 8, 40, 48, 56, 64, 120, 128, 144, 152 };
			foreach (int offset in ints)
			{
				*(int*)(status + offset) = offset;
			}
			foreach (int offset in doubles)
			{
				*(double*)(status + offset) = offset + 0.5;
			}

			Module1.OnTrackPreviewEnd(preview, true, false, true);
			// The status handler is the interface 4 bytes into the preview object.
			Module1.OnVideoCaptureStatusUpdate((ConverterTrackConversionPreviewNative*)((byte*)preview + 4), (CVideoCaptureStatus*)status);
		}

		Assert.Equal(new[] { "end True False True" }, seen);
		// Fields are read in declaration order. For example, capturedVideoFrames_byCapturer comes
		// from 16 and reconstructedVideoFrameDurationMSec from 40, giving 40.5.
		Assert.Equal(new object[] { 0.5, 8.5, 16, 20, 24, 28, 32, 40.5, 48.5, 56.5, 64.5, 72, 76, 80, 84, 120.5, 128.5, 136, 140, 144.5, 152.5 },
			new object[] { received.timeStampMSec, received.videoFrameDurationSec, received.capturedVideoFrames_byCapturer, received.missedVideoFrames_byCapturer, received.insertedVideoFrames_byCapturer, received.droppedVideoFrames_byCapturer, received.reconstructedVideoFrames_byCapturer, received.reconstructedVideoFrameDurationMSec, received.overallCapturedVideoFrameRate_byCapturer, received.currentCapturedVideoFrameRate_byCapturer, received.lastCapturedVideoFrameTimeStampMSec_byCapturer, received.allVideoBuffers, received.freeVideoBuffers, received.videoBufferOverflowCount, received.droppedVideoFrames_byVideoBufferOverflow, received.currentQuality, received.totalQuality, received.droppedVideoFrames_byEncoder, received.insertedVideoFrames_byEncoder, received.overallDroppedAndInsertedVideoFrameSec_byEncoder, received.currentDroppedAndInsertedVideoFrameRate_byEncoder });
	}

	[Fact]
	public void TrackConversionStartFreesThePath()
	{
		using (NewLogic())
		{
			ATL.CStringT* path = Native.String("other.mp3");

			// After the handler returns, the CString slot is 0, so the handler has released the
			// path.
			Module1.OnTrackConversionStarted((ConverterTrackConversionProgressNative*)Module1.trackProgressListeners.Last(), path, false, true, default(PLAYER_PROXY));

			Assert.Equal(0, *(int*)path);
		}
	}

	[Fact]
	public void DiscBurningHandlersRaiseTheHostsEvents()
	{
		List<string> seen = new List<string>();
		using (ConverterBusinessLogic logic = NewLogic())
		{
			ConverterVcdw vcdw = logic.GetVcdw();
			vcdw.VcdSessionStarted += id => seen.Add($"session {id}");
			vcdw.VcdSessionEnded += () => seen.Add("session ended");
			vcdw.VcdFilesAdded += () => seen.Add("files");
			vcdw.VcdBurningStarted += () => seen.Add("burning");
			vcdw.VcdBurningEnded += () => seen.Add("burnt");
			vcdw.VcdRippingStarted += () => seen.Add("ripping");
			vcdw.VcdRippingEnded += () => seen.Add("ripped");
			ConverterVcdwNative* listener = (ConverterVcdwNative*)Module1.vcdwListeners.Last();

			// Every disc-burning handler returns true. Its event fires in the order of the calls.
			Assert.True(Module1.OnVcdSessionStarted(listener, 4));
			Assert.True(Module1.OnVcdFilesAdded(listener));
			Assert.True(Module1.OnVcdBurningStarted(listener));
			Assert.True(Module1.OnVcdBurningEnded(listener));
			Assert.True(Module1.OnVcdRippingStarted(listener));
			Assert.True(Module1.OnVcdRippingEnded(listener));
			Assert.True(Module1.OnVcdSessionEnded(listener));
		}

		Assert.Equal(new[] { "session 4", "files", "burning", "burnt", "ripping", "ripped", "session ended" }, seen);
	}
}
