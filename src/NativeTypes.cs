/*
 * Declares the native types as empty C# structs so that pointers to them can be typed; none has
 * fields. Only a struct with an explicit StructLayout size gives sizeof a real byte count, and
 * that count is what the Converter classes pass to OperatorNew. A struct with no declared size has
 * sizeof 1, so code that allocates one writes a literal size instead. The enums give the native
 * values, numbered from 0 in declaration order.
 */
using System.Runtime.InteropServices;

// Native classes and interfaces that this module reaches only through pointers. A type that
// managed code allocates carries its 32-bit size.
internal struct AFX_MAINTAIN_STATE2 { }
internal struct AFX_MODULE_STATE { }
internal struct CAddFolderInputMediaProvider { }
// The stream's handle at 0, the mode at 24.
[StructLayout(LayoutKind.Sequential, Size = 28)] internal struct CArchive { }
internal struct CCommandOption { }
internal struct CCommandOptionArray { }
internal struct CCommandParser { }
internal struct CConfirmStopDlg { }
internal struct CConversionProgressReporter { }
internal struct CConvertFilesApp { }
internal struct CConvertFilesConfig { }
internal struct CConverterOptionsHelper { }
internal struct CConverterTormeraComponentNative { }
internal struct CDRMConversionErrorsReporter { }
internal struct CDVDRecorder { }
internal struct CDefaultPlaybackDeviceRestoreCommand { }
internal struct CDigitalCaptureConfig { }
internal struct CFileConversionCommand { }
internal struct CFinalizeConfig { }
internal struct CFirstTimeInitializator { }
internal struct CFormatString { }
internal struct CFreeformScreenRecorder { }
internal struct CHookingVideoRecorder { }
internal struct CHsdDriverDetector { }
internal struct CIdGenerator { }
internal struct CMOInputMediaProvider { }
internal struct CMediaAdministrator { }
internal struct CObject { }
internal struct CPPQConnector { }
internal struct CPPQItem { }
internal struct CPPQItemWithManagedData { }
internal struct CPlayerProxy { }
internal struct CPostProcessingConfig { }
internal struct CPrivilegedHelperClient { }
internal struct CPrivilegedHsdDriverEnabler { }
internal struct CStatisticalDataCollector { }
internal struct CStringArray { }
internal struct CSystemShutdowner { }
internal struct CTbhsdDetectCommand { }
internal struct CTbhsdDisableCommand { }
internal struct CTbhsdEnableCommand { }
internal struct CTbhsdRefreshCommand { }
internal struct CTranslatableStrings { }
internal struct CUniqueTormeraId { }
internal struct CVcdwDriverDetector { }
internal struct CVcdwManager { }
/// <summary>
/// No size is declared, so Program allocates 160 bytes by a literal and writes at offsets 16 and
/// 120.
/// </summary>
internal struct CVideoCaptureStatus { }
internal struct CWnd { }
internal struct CXTaskDialog { }
internal struct CiTunesPlayerProxy { }
internal struct HINSTANCE__ { }
internal struct HWND__ { }
internal struct IAudioCore { }
internal struct ICOInitiator { }
internal struct IConversionStartStopListener { }
/// <summary>
/// Program passes its 8-byte features block as this type, with the licence service's handle in the
/// second 4-byte slot.
/// </summary>
internal struct IConverterFeatures { }
internal struct IFileConvertor { }
internal struct IIdGenerator { }
internal struct IMediaAdministrator { }
/// <summary>
/// ConverterTrackCollection passes the start of its native block as this interface.
/// </summary>
internal struct IMediaObserver { }
internal struct IMusicOrganizerNative { }
internal struct IOptions { }
internal struct IPostProcessor { }
internal struct IRSConfigListener { }
internal struct ISystemDefaultPlaybackDevice { }
internal struct ISystemPlaybackDeviceEnabler { }
internal struct ITormeraManager { }
/// <summary>
/// ConverterBusinessLogic removes the listener found 12 bytes into its native block.
/// </summary>
internal struct ITotalConversionProgressListener { }
internal struct ITrackConversionProgressListener { }
internal struct ITrackRecordingPreview { }
internal struct IVcdwEventListener { }
internal struct IVideoThumbnailGrabber { }
internal struct PostRawDllMain { }
/// <summary>
/// Program allocates it as a literal 4-byte block, since the struct declares no size.
/// </summary>
internal struct RSConfig { }
internal struct RSConfigKey { }
/// <summary>
/// Program passes the same features block as this type to IsFeatureAllowed.
/// </summary>
internal struct TormeraFeaturesImplementation { }
internal struct _EXCEPTION_POINTERS { }
internal struct _GUID { }
internal struct _SECURITY_ATTRIBUTES { }
internal struct __std_exception_data { }
internal struct _s__ThrowInfo { }

// Natives that the managed classes of namespace Converter allocate.
[StructLayout(LayoutKind.Sequential, Size = 80)] internal struct ConverterBusinessLogicNative { }
/// <summary>
/// 8 bytes, with the handle at offset 4.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct ConverterServiceConfigNative { }
/// <summary>
/// 12 bytes: observer interface at 0, handles at 4 and 8.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 12)] internal struct ConverterTrackCollectionNative { }
/// <summary>
/// 4 bytes and no handle slot.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ConverterTrackConversionProgressNative { }
/// <summary>
/// 12 bytes with the handle at 8; Program passes the address 4 bytes in to the video status
/// callback.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 12)] internal struct ConverterTrackConversionPreviewNative { }
/// <summary>
/// 8 bytes, with the handle at offset 4.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct ConverterVcdwNative { }
/// <summary>
/// Allocated by size alone; its pointer lives 28 bytes into ConverterBusinessLogicNative.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct CBatchScheduler { }

// The module's DllMain bridge: the module flag, then the instance handle.
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct PostDllMain { }

// CArray<CUniqueTormeraId>: vtable, data, size, capacity, grow-by.
[StructLayout(LayoutKind.Sequential, Size = 20)] internal struct CUniqueTormeraIdArray { }

// Fields that hold one 4-byte GCHandle.
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct MessageHandle { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct PostProcessingHandle { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ItemStateHandle { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct FeaturesValidatorHandle { }
/// <summary>
/// Each Alloc*Handle and Free*Handle pair works on one of these slots, and every Dispose in
/// Converter frees its slots before deleting the block that holds them.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct VcdwHandle { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct TrackConversionPreviewHandle { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct TrackConversionProgressHandle { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct TrackCollectionHandle { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ServiceConfigHandle { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct BusinessLogicHandle { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct FileAdditionProgressHandle { }

internal enum PLAYER_PROXY { }
/// <summary>
/// CS_CONVERT is 0 and CS_BURN_VCD is 1; Program begins its session with CS_BURN_VCD.
/// </summary>
internal enum ConvertSession { CS_CONVERT, CS_BURN_VCD }
/// <summary>
/// Values 0 to 2; convertEnumValue maps all three and throws ArgumentOutOfRangeException for any
/// other value.
/// </summary>
internal enum ConvertFeature_eTormeraFeatures { TF_CONVERT_AUDIO, TF_CONVERT_VIDEO, TF_BURN_VCD }
/// <summary>
/// InitializeModule moves the state from initializing to initialized around the PostDllMain
/// construction.
/// </summary>
internal enum __scrt_native_startup_state { __scrt_native_startup_not_started, __scrt_native_startup_initializing, __scrt_native_startup_initialized }

internal struct CMedia
{
	/// <summary>
	/// Values 0 to 4; ToManagedItemState maps each to one ItemState and throws for any other value.
	/// </summary>
	internal enum ProcessingState { PS_NOT_PROCESSED, PS_PROCESSING, PS_CONVERTED, PS_FAILED, PS_STOPPED }
}

internal struct IAudioStreamGrabber
{
	internal enum eEvent { }
}

internal struct _CRSModule_
{
	internal enum EModule { }
}

namespace ATL
{
	// A CString is one 4-byte slot.
	[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct CStringT { }
	[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct CSimpleStringT { }
	internal struct IAtlStringMgr { }
	internal struct CAtlComModule { }
}

namespace std
{
	// Iterators hold one node pointer; StringVector is a vector of CStrings: first, last, end of
	// storage.
	[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ConstIterator { }
	[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct Iterator { }
	internal struct Node { }
	[StructLayout(LayoutKind.Sequential, Size = 12)] internal struct StringVector { }
}

namespace BelsaTra.BaseServices.log4NetNativeWrapper
{
	internal struct Log { }
}
