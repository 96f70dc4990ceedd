// Stand-in for the native conversion engine: the progress reporter, the VCD writer manager, the
// media administrator, the settings channels and key registry, the batch scheduler and the
// confirm-stop dialog. Each keeps what it is given, so that whoever plays the engine can call the
// module's handlers on the listeners it holds. The scheduler keeps the manager at 0, the features
// at 4, the post-processor at 8 and the capture speed at 16.
using System.Collections.Generic;

internal partial class Module1
{
	internal static unsafe CConversionProgressReporter* progressReporter = (CConversionProgressReporter*)OperatorNew(4u);

	internal static unsafe CVcdwManager* vcdwManager = (CVcdwManager*)OperatorNew(4u);

	internal static unsafe CMediaAdministrator* mediaAdministrator = (CMediaAdministrator*)OperatorNew(4u);

	internal static readonly List<long> totalProgressListeners = new List<long>();

	internal static readonly List<long> trackProgressListeners = new List<long>();

	internal static long trackPreview;

	internal static readonly List<long> vcdwListeners = new List<long>();

	internal static readonly List<long> mediaObservers = new List<long>();

	internal static readonly List<long> generalConfigListeners = new List<long>();

	internal static readonly List<long> converterConfigListeners = new List<long>();

	internal static readonly List<string> registeredKeyGroups = new List<string>();

	internal static bool recordingKeysFlag;

	internal static long closedConfirmStopDlg;

	internal unsafe static CConversionProgressReporter* GetConversionProgressReporter()
	{
		return progressReporter;
	}

	internal unsafe static void ProgressReporterAddTotalListener(CConversionProgressReporter* p0, ITotalConversionProgressListener* p1)
	{
		totalProgressListeners.Add((long)p1);
	}

	internal unsafe static void ProgressReporterRemoveTotalListener(CConversionProgressReporter* p0, ITotalConversionProgressListener* p1)
	{
		totalProgressListeners.Remove((long)p1);
	}

	internal unsafe static void ProgressReporterAddTrackListener(CConversionProgressReporter* p0, ITrackConversionProgressListener* p1)
	{
		trackProgressListeners.Add((long)p1);
	}

	internal unsafe static void ProgressReporterRemoveTrackListener(CConversionProgressReporter* p0, ITrackConversionProgressListener* p1)
	{
		trackProgressListeners.Remove((long)p1);
	}

	internal unsafe static void ProgressReporterSetPreview(CConversionProgressReporter* p0, ITrackRecordingPreview* p1)
	{
		trackPreview = (long)p1;
	}

	internal unsafe static CVcdwManager* GetVcdwManager()
	{
		return vcdwManager;
	}

	internal unsafe static void VcdwManagerAddListener(CVcdwManager* p0, IVcdwEventListener* p1)
	{
		vcdwListeners.Add((long)p1);
	}

	internal unsafe static void VcdwManagerRemoveListener(CVcdwManager* p0, IVcdwEventListener* p1)
	{
		vcdwListeners.Remove((long)p1);
	}

	internal unsafe static void MediaAdministratorAddObserver(CMediaAdministrator* p0, IMediaObserver* p1)
	{
		mediaObservers.Add((long)p1);
	}

	internal unsafe static void MediaAdministratorRemoveObserver(CMediaAdministrator* p0, IMediaObserver* p1)
	{
		mediaObservers.Remove((long)p1);
	}

	internal unsafe static void ConfigListenerSubscribeGeneral(IRSConfigListener* p0)
	{
		generalConfigListeners.Add((long)p0);
	}

	internal unsafe static void ConfigListenerUnsubscribeGeneral(IRSConfigListener* p0)
	{
		generalConfigListeners.Remove((long)p0);
	}

	internal unsafe static void ConfigListenerSubscribeConverter(IRSConfigListener* p0)
	{
		converterConfigListeners.Add((long)p0);
	}

	internal unsafe static void ConfigListenerUnsubscribeConverter(IRSConfigListener* p0)
	{
		converterConfigListeners.Remove((long)p0);
	}

	internal unsafe static void ConfigRegisterBaseKeys(RSConfig* p0)
	{
		registeredKeyGroups.Add("Base");
	}

	internal unsafe static void ConfigRegisterRecordingKeys(RSConfig* p0, bool p1)
	{
		registeredKeyGroups.Add("Recording");
		recordingKeysFlag = p1;
	}

	internal unsafe static void ConfigRegisterFormatKeys(RSConfig* p0)
	{
		registeredKeyGroups.Add("Format");
	}

	internal unsafe static void ConfigRegisterOutputKeys(RSConfig* p0)
	{
		registeredKeyGroups.Add("Output");
	}

	internal unsafe static void ConfigRegisterVideoKeys(RSConfig* p0)
	{
		registeredKeyGroups.Add("Video");
	}

	internal unsafe static void ConfigRegisterAudioKeys(RSConfig* p0)
	{
		registeredKeyGroups.Add("Audio");
	}

	internal unsafe static void ConfigRegisterPostProcessingKeys(RSConfig* p0)
	{
		registeredKeyGroups.Add("PostProcessing");
	}

	internal unsafe static void ConfigRegisterFinalizeKeys(RSConfig* p0)
	{
		registeredKeyGroups.Add("Finalize");
	}

	internal unsafe static void ConfigRegisterConverterKeys(RSConfig* p0)
	{
		registeredKeyGroups.Add("Converter");
	}

	internal unsafe static void BatchSchedulerInit(CBatchScheduler* p0, ITormeraManager* p1, IConverterFeatures* p2, IPostProcessor* p3)
	{
		*(int*)p0 = (int)p1;
		*(int*)((nint)p0 + 4) = (int)p2;
		*(int*)((nint)p0 + 8) = (int)p3;
	}

	internal unsafe static void BatchSchedulerSetCaptureSpeed(CBatchScheduler* p0, double p1)
	{
		*(double*)((nint)p0 + 16) = p1;
	}

	internal unsafe static void ConfirmStopDlgClose(CConfirmStopDlg* p0)
	{
		closedConfirmStopDlg = (long)p0;
	}
}
