/*
 * Connects a native converter core to managed objects. Most of the class is extern declarations,
 * which are native entry points called with raw pointers. The managed methods after them take a
 * raw self pointer into a native object, read its fields at fixed byte offsets, and reach managed
 * objects through GCHandle values stored as 32-bit words in that memory. Through these methods
 * native callbacks become managed events and managed calls reach native code. The last part runs
 * the module's lifetime: a reference-counted lock, growable lists of exit functions kept as
 * encoded pointers, and per-domain load, unload and failure cleanup counted in domainCount. A
 * native object's handle slots must be allocated and filled before any callback reads them.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;

internal partial class Module1
{
	/// <summary>
	/// Progress of vtable setup, which ResetVtablesProgress sets back to 0. FixedAddressValueType
	/// keeps this static at one address for the life of the domain, so native code can hold a
	/// pointer to it. The same applies to every field below that carries the attribute.
	/// </summary>
	[FixedAddressValueType]
	internal static CrtImplementationDetails.Progress vtablesProgress;

	/// <summary>
	/// Set to 1 by the first DomainUnload call that gets past its Interlocked.Exchange, so the
	/// unload teardown runs at most once until ResetUninitialized clears it again.
	/// </summary>
	[FixedAddressValueType]
	internal static int uninitialized;

	/// <summary>
	/// Progress of native initialization, set back to 0 by ResetNativeProgress.
	/// </summary>
	[FixedAddressValueType]
	internal static CrtImplementationDetails.Progress nativeProgress;

	/// <summary>
	/// Non-zero once the module has initialized. DomainUnload does nothing while it is 0, and
	/// ResetInitialized returns it to 0.
	/// </summary>
	[FixedAddressValueType]
	internal static int initialized;

	/// <summary>
	/// Progress of per-process initialization, cleared by ResetPerProcessProgress.
	/// </summary>
	[FixedAddressValueType]
	internal static CrtImplementationDetails.Progress perProcessProgress;

	/// <summary>
	/// Whether the current domain is the default one; ResetIsDefaultDomain sets it to false.
	/// </summary>
	[FixedAddressValueType]
	internal static bool isDefaultDomain;

	/// <summary>
	/// Progress of per-domain initialization, cleared by ResetPerAppDomainProgress.
	/// </summary>
	[FixedAddressValueType]
	internal static CrtImplementationDetails.Progress perAppDomainProgress;

	/// <summary>
	/// End of the per-domain exit list, kept encoded with EncodePointer like the begin pointer.
	/// _initatexit_app_domain starts it equal to the begin pointer, which means the list is empty.
	/// </summary>
	[FixedAddressValueType]
	internal static unsafe void** __onexitend_app_domain;

	/// <summary>
	/// Raw value of the GCHandle that keeps the lock object alive. A null value means no lock
	/// exists, and GetLockHandle then returns null.
	/// </summary>
	[FixedAddressValueType]
	internal static unsafe void* lockHandle;

	/// <summary>
	/// Number of users holding the lock. It is reset to 0 when a new lock object is made, and the
	/// handle is freed when RemoveLockRef brings it back to 0.
	/// </summary>
	[FixedAddressValueType]
	internal static int lockRefCount;

	/// <summary>
	/// Capacity of the per-domain exit list, counted in entries rather than bytes;
	/// _initatexit_app_domain sets it to 32.
	/// </summary>
	[FixedAddressValueType]
	internal static uint __exit_list_size_app_domain;

	/// <summary>
	/// Encoded start of the per-domain exit list block, which is allocated with
	/// Marshal.AllocHGlobal.
	/// </summary>
	[FixedAddressValueType]
	internal static unsafe void** __onexitbegin_app_domain;

	/// <summary>
	/// None of the extern declarations from here on has a managed body. MethodImplOptions.Unmanaged
	/// marks each one as implemented in unmanaged code, and SuppressUnmanagedCodeSecurity skips the
	/// runtime's security stack walk on every call. Raw pointers cross as they are, with no
	/// marshaling.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void ConvertFilesAppShutdown(CConvertFilesApp* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void ConvertFilesAppInit(CConvertFilesApp* p0, ITormeraManager* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void TranslatableStringsLoad(CTranslatableStrings* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void AudioCoreRelease(IAudioCore* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void MaintainStateDestroy(AFX_MAINTAIN_STATE2* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe AFX_MODULE_STATE* AfxGetStaticModuleState();

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe AFX_MAINTAIN_STATE2* MaintainStateConstruct(AFX_MAINTAIN_STATE2* p0, AFX_MODULE_STATE* p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void StringArraySetAt(CStringArray* p0, int p1, ATL.CStringT* p2);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void StringArrayDestroy(CStringArray* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CStringArray* StringArrayConstruct(CStringArray* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void PPQItemDestroy(CPPQItem* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void PPQConnectorDestroy(CPPQConnector* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CPPQConnector* PPQConnectorConstruct(CPPQConnector* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void PPQItemReset(CPPQItem* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void PPQItemRelease(CPPQItem* p0);

	/// <summary>
	/// Each bool here crosses as a single byte because of MarshalAs(UnmanagedType.U1); without it
	/// the marshaler would use a four-byte Win32 BOOL. Every extern below that carries the same
	/// attribute follows this rule, for parameters and returns alike.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CPPQItem* PPQItemConstruct(CPPQItem* p0, [MarshalAs(UnmanagedType.U1)] bool p1, [MarshalAs(UnmanagedType.U1)] bool p2, [MarshalAs(UnmanagedType.U1)] bool p3, PLAYER_PROXY p4);

	/// <summary>
	/// This overload of StringAssign takes its source as a raw char pointer, that is,
	/// null-terminated UTF-16 text, not as another string object.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ATL.CStringT* StringAssign(ATL.CStringT* p0, char* p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ATL.CSimpleStringT* SimpleStringConstruct(ATL.CSimpleStringT* p0, ATL.IAtlStringMgr* p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ATL.IAtlStringMgr* AfxGetStringManager();

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void SimpleStringDestroy(ATL.CSimpleStringT* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ATL.CStringT* StringConstruct(ATL.CStringT* p0, ATL.CStringT* p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void __std_exception_destroy(__std_exception_data* p0);

	/// <summary>
	/// RaiseError takes its text as sbyte*, an 8-bit character string, unlike the char* UTF-16
	/// strings used by the other declarations here.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void RaiseError(sbyte* p0);

	/// <summary>
	/// __CxxRegisterExceptionObject, __CxxUnregisterExceptionObject, __CxxDetectRethrow,
	/// __CxxQueryExceptionSize and __CxxExceptionFilter are Visual C++ runtime exception helpers,
	/// declared here so managed frames can take part in C++ exception handling.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void __CxxUnregisterExceptionObject(void* p0, int p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int __CxxQueryExceptionSize();

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int __CxxDetectRethrow(void* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int __CxxRegisterExceptionObject(void* p0, void* p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

	/// <summary>
	/// _CxxThrowException raises a C++ exception from an object pointer and its throw description,
	/// and does not return to the caller.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void _CxxThrowException(void* p0, _s__ThrowInfo* p1);

	/// <summary>
	/// The two-argument delete forms take the block and a uint size. A one-argument ArrayDelete
	/// appears further down, and a managed two-pointer OperatorDelete with an empty body appears
	/// later in this class.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void ArrayDelete(void* p0, uint p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void OperatorDelete(void* p0, uint p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int StringCompare(ATL.CStringT* p0, char* p1);

	/// <summary>
	/// ArrayNew takes a single uint count and returns an untyped pointer, which its caller casts as
	/// needed.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* ArrayNew(uint p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void ArrayDelete(void* p0);

	/// <summary>
	/// The return of FirstTimeInitializatorRun is also one byte wide, as the return attribute
	/// states.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern unsafe bool FirstTimeInitializatorRun(CFirstTimeInitializator* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void FirstTimeInitializatorDestroy(CFirstTimeInitializator* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CFirstTimeInitializator* FirstTimeInitializatorConstruct(CFirstTimeInitializator* p0, ISystemDefaultPlaybackDevice* p1, ISystemPlaybackDeviceEnabler* p2);

	/// <summary>
	/// CreatePlayerProxy takes the player kind as a PLAYER_PROXY value, a one-byte flag and the
	/// default-playback-device interface, and returns a proxy pointer.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CPlayerProxy* CreatePlayerProxy(PLAYER_PROXY p0, [MarshalAs(UnmanagedType.U1)] bool p1, ISystemDefaultPlaybackDevice* p2);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ATL.CStringT* ConfigKeyGetName(RSConfigKey* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ATL.CStringT* StringFromString(ATL.CStringT* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void CommandOptionArrayRegister(CCommandOptionArray* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern unsafe bool CommandParserExecute(CCommandParser* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern unsafe bool CommandParserParse(CCommandParser* p0, CStringArray* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void CommandParserDestroy(CCommandParser* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CCommandParser* CommandParserConstruct(CCommandParser* p0, CCommandOptionArray* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CTbhsdDisableCommand* TbhsdDisableCommandConstruct(CTbhsdDisableCommand* p0, [MarshalAs(UnmanagedType.U1)] bool p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CTbhsdEnableCommand* TbhsdEnableCommandConstruct(CTbhsdEnableCommand* p0, [MarshalAs(UnmanagedType.U1)] bool p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CTbhsdRefreshCommand* TbhsdRefreshCommandConstruct(CTbhsdRefreshCommand* p0, [MarshalAs(UnmanagedType.U1)] bool p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CTbhsdDetectCommand* TbhsdDetectCommandConstruct(CTbhsdDetectCommand* p0, [MarshalAs(UnmanagedType.U1)] bool p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CDefaultPlaybackDeviceRestoreCommand* DefaultPlaybackDeviceRestoreCommandConstruct(CDefaultPlaybackDeviceRestoreCommand* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void CommandOptionArrayDestroy(CCommandOptionArray* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CCommandOptionArray* CommandOptionArrayConstruct(CCommandOptionArray* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void VcdwManagerShutdown(CVcdwManager* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void HookingVideoRecorderShutdown(CHookingVideoRecorder* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void ReleaseGlobals();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern unsafe bool RemoveDirectoryRec(ATL.CStringT* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ATL.CStringT* GetModulePath(ATL.CStringT* p0, _CRSModule_.EModule p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void GlobalInit();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void GlobalCleanup();

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void RuntimeCleanup();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern unsafe bool PrivilegedHelperConnect(CPrivilegedHelperClient* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern unsafe bool PrivilegedHelperIsConnected(CPrivilegedHelperClient* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern unsafe bool HsdDriverEnablerEnable(CPrivilegedHsdDriverEnabler* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void HsdDriverEnablerDestroy(CPrivilegedHsdDriverEnabler* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CPrivilegedHsdDriverEnabler* HsdDriverEnablerConstruct(CPrivilegedHsdDriverEnabler* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern unsafe bool DigitalCaptureConfigLoad(CDigitalCaptureConfig* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern unsafe bool DigitalCaptureConfigSave(CDigitalCaptureConfig* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CDigitalCaptureConfig* GetDigitalCaptureConfig();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void StatisticsFlush();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void StatisticsAddCount(CStatisticalDataCollector* p0, int p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern ushort GetLanguageId();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void ConfigListenerAttach(IRSConfigListener* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void ConfigListenerDetach(IRSConfigListener* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void PPQConnectorDisconnect(CPPQConnector* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void ConfigListenerAttachKeys(IRSConfigListener* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void ConfigListenerDetachKeys(IRSConfigListener* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern unsafe bool PPQConnectorConnect(CPPQConnector* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void VcdwManagerEnable(CVcdwManager* p0, [MarshalAs(UnmanagedType.U1)] bool p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void VcdwManagerSetWindow(CVcdwManager* p0, HWND__* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern unsafe bool CommandOptionIsSet(CCommandOption* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void StatisticsAddEvent(CStatisticalDataCollector* p0, ATL.CStringT* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern unsafe bool ConvertFilesConfigLoad(CConvertFilesConfig* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CPrivilegedHelperClient* GetPrivilegedHelperClient();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern unsafe bool PrivilegedHelperDisconnect(CPrivilegedHelperClient* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern bool isWinVistaOrLater();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void GlobalSetup();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe IAudioCore* GetAudioCore();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CStatisticalDataCollector* GetStatisticalDataCollector();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern unsafe bool ConvertFilesConfigSave(CConvertFilesConfig* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CConvertFilesConfig* GetConvertFilesConfig();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void VcdwManagerInit(CVcdwManager* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void FileConversionCommandInit(CFileConversionCommand* p0, IFileConvertor* p1, IMediaAdministrator* p2, ITormeraManager* p3);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void MediaAdministratorInit(CMediaAdministrator* p0, IConverterFeatures* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void ConversionProgressReporterInit(CConversionProgressReporter* p0, ITormeraManager* p1, IConverterFeatures* p2);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void VcdwManagerSetup(CVcdwManager* p0, ITormeraManager* p1, IConverterFeatures* p2);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DvdRecorderInit(CDVDRecorder* p0, ITormeraManager* p1, IConverterFeatures* p2);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void HookingVideoRecorderInit(CHookingVideoRecorder* p0, ITormeraManager* p1, IConverterFeatures* p2);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void FreeformScreenRecorderInit(CFreeformScreenRecorder* p0, ITormeraManager* p1, IConverterFeatures* p2);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void ConverterOptionsHelperInit(CConverterOptionsHelper* p0, ITormeraManager* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void HsdDriverDetectorInit(CHsdDriverDetector* p0, ISystemPlaybackDeviceEnabler* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CDVDRecorder* DvdRecorderConstruct(CDVDRecorder* p0, IIdGenerator* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CHookingVideoRecorder* HookingVideoRecorderConstruct(CHookingVideoRecorder* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CFreeformScreenRecorder* FreeformScreenRecorderConstruct(CFreeformScreenRecorder* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CConverterOptionsHelper* ConverterOptionsHelperConstruct(CConverterOptionsHelper* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CVcdwDriverDetector* VcdwDriverDetectorConstruct(CVcdwDriverDetector* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CHsdDriverDetector* HsdDriverDetectorConstruct(CHsdDriverDetector* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void IdGeneratorDestroy(CIdGenerator* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CIdGenerator* IdGeneratorConstruct(CIdGenerator* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void FileConversionCommandDestroy(CFileConversionCommand* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CFileConversionCommand* FileConversionCommandConstruct(CFileConversionCommand* p0);

	/// <summary>
	/// MFC's AfxThrowMemoryException raises a memory exception; it takes no arguments and does not
	/// return normally.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void AfxThrowMemoryException();

	/// <summary>
	/// _errno returns the address of the calling thread's C runtime error code, so callers read or
	/// write that code through the pointer.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int* _errno();

	/// <summary>
	/// _invalid_parameter_noinfo is the C runtime's report for an invalid argument.
	/// AllocateElements below uses the noreturn form instead, for a failed allocation.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _invalid_parameter_noinfo();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CPostProcessingConfig* GetPostProcessingConfig();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern unsafe bool PostProcessingConfigIsEnabled(CPostProcessingConfig* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern unsafe bool SystemShutdownerShutdown(CSystemShutdowner* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void SystemShutdownerDestroy(CSystemShutdowner* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CSystemShutdowner* SystemShutdownerConstruct(CSystemShutdowner* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void AddFolderProviderDestroy(CAddFolderInputMediaProvider* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CAddFolderInputMediaProvider* AddFolderProviderConstruct(CAddFolderInputMediaProvider* p0, CWnd* p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CWnd* WndFromHandle(HWND__* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern unsafe bool SimpleStringIsEmpty(ATL.CSimpleStringT* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DrmErrorsReporterReport(CDRMConversionErrorsReporter* p0, int p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DrmErrorsReporterDestroy(CDRMConversionErrorsReporter* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CDRMConversionErrorsReporter* DrmErrorsReporterConstruct(CDRMConversionErrorsReporter* p0, IMusicOrganizerNative* p1, IOptions* p2, CWnd* p3);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int TaskDialogShow(CXTaskDialog* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int ConfirmStopDlgShow(CConfirmStopDlg* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void ConfirmStopDlgSetOption(CConfirmStopDlg* p0, [MarshalAs(UnmanagedType.U1)] bool p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern unsafe bool BatchSchedulerIsRunning(CBatchScheduler* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void ConfirmStopDlgSetChecked(CConfirmStopDlg* p0, [MarshalAs(UnmanagedType.U1)] bool p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void ConfirmStopDlgSetTitle(CConfirmStopDlg* p0, ATL.CStringT* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void ConfirmStopDlgSetText(CConfirmStopDlg* p0, ATL.CStringT* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CConfirmStopDlg* ConfirmStopDlgConstruct(CConfirmStopDlg* p0, HWND__* p1);

	/// <summary>
	/// AfxMessageBox has two overloads. This one takes a UTF-16 text pointer; the other takes a
	/// uint in that position. Both take two more uint arguments and return an int.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int AfxMessageBox(char* p0, uint p1, uint p2);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern unsafe bool CreateDirectoryRec(ATL.CStringT* p0, _SECURITY_ATTRIBUTES* p1);

	/// <summary>
	/// PathIsDirectoryW returns non-zero when the UTF-16 path names an existing directory. The int
	/// return is left as is and is not converted to bool.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int PathIsDirectoryW(char* p0);

	/// <summary>
	/// This is the uint-first overload of AfxMessageBox, with the same two trailing uint arguments
	/// and the same int result as the text overload.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int AfxMessageBox(uint p0, uint p1, uint p2);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern unsafe bool MediaAdministratorHasMedia(CMediaAdministrator* p0, uint p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int StringArrayAppend(CStringArray* p0, CStringArray* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern unsafe bool MoProviderProvide(CMOInputMediaProvider* p0, IMediaAdministrator* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void MoProviderDestroy(CMOInputMediaProvider* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CMOInputMediaProvider* MoProviderConstruct(CMOInputMediaProvider* p0, CUniqueTormeraIdArray* p1, IMusicOrganizerNative* p2);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void StringArraySetSize(CStringArray* p0, int p1, int p2);

	/// <summary>
	/// Sleep suspends the calling thread for the given number of milliseconds.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void Sleep(uint p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CBatchScheduler* BatchSchedulerConstruct(CBatchScheduler* p0, ICOInitiator* p1, IVideoThumbnailGrabber* p2, IIdGenerator* p3);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ATL.CStringT* StringConstruct(ATL.CStringT* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe uint MediaAdministratorGetCount(CMediaAdministrator* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe uint MediaAdministratorGetSelectedCount(CMediaAdministrator* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe uint MediaAdministratorGetProtectedCount(CMediaAdministrator* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ATL.CStringT* ConvertFilesConfigGetOutputFolder(CConvertFilesConfig* p0, ATL.CStringT* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void ConvertFilesConfigSetKeepFolders(CConvertFilesConfig* p0, [MarshalAs(UnmanagedType.U1)] bool p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern unsafe bool ConvertFilesConfigGetKeepFolders(CConvertFilesConfig* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void ConvertFilesConfigSetOutputFolder(CConvertFilesConfig* p0, ATL.CStringT* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ATL.CStringT* ConvertFilesConfigGetFormat(CConvertFilesConfig* p0, ATL.CStringT* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ATL.CStringT* GetDefaultOutputFolder(ATL.CStringT* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ATL.CStringT* GetTempFolder(ATL.CStringT* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void PostProcessingConfigSetAction(CPostProcessingConfig* p0, uint p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe uint PostProcessingConfigGetAction(CPostProcessingConfig* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void ConvertFilesConfigSetOverwrite(CConvertFilesConfig* p0, [MarshalAs(UnmanagedType.U1)] bool p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern unsafe bool ConvertFilesConfigGetOverwrite(CConvertFilesConfig* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void PostProcessingConfigSetEnabled(CPostProcessingConfig* p0, [MarshalAs(UnmanagedType.U1)] bool p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void FinalizeConfigSetOpenFolder(CFinalizeConfig* p0, [MarshalAs(UnmanagedType.U1)] bool p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void FinalizeConfigSetShutdown(CFinalizeConfig* p0, [MarshalAs(UnmanagedType.U1)] bool p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern unsafe bool FinalizeConfigGetOpenFolder(CFinalizeConfig* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CFinalizeConfig* GetFinalizeConfig();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern unsafe bool FinalizeConfigGetShutdown(CFinalizeConfig* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void ConvertFilesConfigSetDeleteSource(CConvertFilesConfig* p0, [MarshalAs(UnmanagedType.U1)] bool p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern unsafe bool ConvertFilesConfigGetDeleteSource(CConvertFilesConfig* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ATL.CStringT* PostProcessingConfigGetTarget(CPostProcessingConfig* p0, ATL.CStringT* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ATL.CStringT* FinalizeConfigGetCommand(CFinalizeConfig* p0, ATL.CStringT* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ATL.CStringT* FinalizeConfigGetFolder(CFinalizeConfig* p0, ATL.CStringT* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int GetConversionThreads();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int GetConversionPriority();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern bool IsTrialVersion();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern bool IsVideoEnabled();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern bool IsBurningEnabled();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe uint MediaAdministratorGetVideoCount(CMediaAdministrator* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe uint MediaAdministratorGetAudioCount(CMediaAdministrator* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe uint MediaAdministratorGetConvertedCount(CMediaAdministrator* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe uint MediaAdministratorGetFailedCount(CMediaAdministrator* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern unsafe bool IsSupportedMediaFile(ATL.CStringT* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void MediaAdministratorAddFiles(CMediaAdministrator* p0, CStringArray* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ATL.CStringT* FormatDouble(ATL.CStringT* p0, double p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ATL.CStringT* FormatInt(ATL.CStringT* p0, int p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ATL.CStringT* FormatWithCount(ATL.CStringT* p0, ATL.CStringT* p1, int p2);

	/// <summary>
	/// FormatProgressText takes six values after the output string, in fixed native order; three of
	/// them are one-byte bools.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ATL.CStringT* FormatProgressText(ATL.CStringT* p0, [MarshalAs(UnmanagedType.U1)] bool p1, int p2, double p3, [MarshalAs(UnmanagedType.U1)] bool p4, [MarshalAs(UnmanagedType.U1)] bool p5, int p6);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ATL.CStringT* FormatPath(ATL.CStringT* p0, ATL.CStringT* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern unsafe bool ITunesProxyAddToPlaylist(CiTunesPlayerProxy* p0, ATL.CStringT* p1, ATL.CStringT* p2);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern unsafe bool ITunesProxyAddTrack(CiTunesPlayerProxy* p0, ATL.CStringT* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern unsafe bool ITunesProxyRemoveTrack(CiTunesPlayerProxy* p0, ATL.CStringT* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CiTunesPlayerProxy* ITunesProxyConstruct(CiTunesPlayerProxy* p0, ISystemDefaultPlaybackDevice* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void VcdwManagerSetBurnEnabled(CVcdwManager* p0, [MarshalAs(UnmanagedType.U1)] bool p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern unsafe bool VcdwManagerIsBurnEnabled(CVcdwManager* p0);

	/// <summary>
	/// LocalFree returns null when it frees the block and returns the same pointer when it fails.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* LocalFree(void* p0);

	/// <summary>
	/// _com_issue_error takes an HRESULT-style int and throws a COM error; it does not return
	/// normally.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _com_issue_error(int p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ATL.CAtlComModule* AtlComModuleConstruct(ATL.CAtlComModule* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void AtlComModuleTerm(ATL.CAtlComModule* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void AtlComModuleDestroy(ATL.CAtlComModule* p0);

	/// <summary>
	/// free releases a C runtime heap block; passing a null pointer is allowed and does nothing.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void free(void* p0);

	/// <summary>
	/// AfxThrowOleException takes an int status code and throws; it does not return normally.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void AfxThrowOleException(int p0);

	/// <summary>
	/// RegisterWindowMessageW returns the same message number for the same string in every process
	/// on the desktop, and returns 0 on failure.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe uint RegisterWindowMessageW(char* p0);

	/// <summary>
	/// OutputDebugStringW sends a null-terminated UTF-16 string to an attached debugger.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void OutputDebugStringW(char* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ATL.CStringT* GetCommonAppDataDir(ATL.CStringT* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern unsafe bool FileExists(ATL.CStringT* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe char* GetAppDir();

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void LogDestroy(BelsaTra.BaseServices.log4NetNativeWrapper.Log* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe BelsaTra.BaseServices.log4NetNativeWrapper.Log* LogConstruct(BelsaTra.BaseServices.log4NetNativeWrapper.Log* p0, ATL.CStringT* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* _getFiberPtrId();

	/// <summary>
	/// abort ends the process abnormally and never returns; terminate below does the same for the
	/// C++ runtime.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void abort();

	/// <summary>
	/// __security_init_cookie sets the C runtime's stack-protection cookie, which its
	/// buffer-overrun checks compare against.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void __security_init_cookie();

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void terminate();

	/// <summary>
	/// _Init_thread_lock, _Init_thread_unlock, _Init_thread_wait and _Init_thread_notify are the C
	/// runtime helpers behind thread-safe initialization of function-local statics. The wait takes
	/// a uint timeout and returns a one-byte bool.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern bool _Init_thread_wait(uint p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _Init_thread_notify();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _Init_thread_unlock();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _Init_thread_lock();

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int crGetLastErrorMsgW(char* p0, uint p1);

	/// <summary>
	/// Forwards the call to the managed features validator. The native object keeps a GCHandle slot
	/// 4 bytes in, and GetFeaturesValidator turns that slot back into the object. convertEnumValue
	/// maps the native feature to the validator's own values before the call. If the slot was never
	/// allocated, its zero value makes the handle conversion throw.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsFeatureAllowed(TormeraFeaturesImplementation* self, ConvertFeature_eTormeraFeatures feature, [MarshalAs(UnmanagedType.U1)] bool bAllowBuyNowDialog)
	{
		bool result = (bool)GetFeaturesValidator((FeaturesValidatorHandle*)((nint)self + 4)).isFeatureAllowed(convertEnumValue(feature), bAllowBuyNowDialog);
		return result;
	}

	/// <summary>
	/// Uses the same lookup as IsFeatureAllowed. silent is passed through as it is, and the
	/// validator's int result is returned unchanged.
	/// </summary>
	internal unsafe static int GetFeatureTimeLimit(TormeraFeaturesImplementation* self, ConvertFeature_eTormeraFeatures feature, [MarshalAs(UnmanagedType.U1)] bool silent)
	{
		int result = (int)GetFeaturesValidator((FeaturesValidatorHandle*)((nint)self + 4)).getFeatureTimeLimit(convertEnumValue(feature), silent);
		return result;
	}

	/// <summary>
	/// Tells the validator that the mapped feature went over its limit; nothing is returned.
	/// </summary>
	internal unsafe static void OnLimitExceeded(TormeraFeaturesImplementation* self, ConvertFeature_eTormeraFeatures feature)
	{
		GetFeaturesValidator((FeaturesValidatorHandle*)((nint)self + 4)).onLimitExceeded(convertEnumValue(feature));
	}

	/// <summary>
	/// Always counts exactly one use of the feature. The step of 1 is fixed here, while
	/// bAllowBuyNowDialog is passed through as given.
	/// </summary>
	internal unsafe static void IncrementDemoCounter(TormeraFeaturesImplementation* self, ConvertFeature_eTormeraFeatures feature, [MarshalAs(UnmanagedType.U1)] bool bAllowBuyNowDialog)
	{
		GetFeaturesValidator((FeaturesValidatorHandle*)((nint)self + 4)).incrementDemoCounter(convertEnumValue(feature), 1, bAllowBuyNowDialog);
	}

	/// <summary>
	/// True when the item-state slot 584 bytes into the item holds no managed state. The slot must
	/// already hold a handle. AllocItemStateHandle creates one with a null target, so a fresh item
	/// answers true until SetItemState stores a state.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasNoManagedState(CPPQItemWithManagedData* self)
	{
		int isEmpty;
		if ((object)GetItemStateOrNull((ItemStateHandle*)((nint)self + 584)) == null)
		{
			isEmpty = 1;
		}
		else
		{
			isEmpty = 0;
		}
		bool result = isEmpty != 0;
		return result;
	}

	/// <summary>
	/// Without a managed state the item counts as neither failed nor stopped, and the answer is
	/// false. With a state, the answer is IsFailed or IsStopped: failed only, stopped only, or both
	/// give true, and neither gives false. The state is fetched again for each property.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsFailedOrStopped(CPPQItemWithManagedData* self)
	{
		bool result;
		if ((object)GetItemStateOrNull((ItemStateHandle*)((nint)self + 584)) != null)
		{
			int isFinished;
			if (!GetItemState((ItemStateHandle*)((nint)self + 584)).IsFailed && !GetItemState((ItemStateHandle*)((nint)self + 584)).IsStopped)
			{
				isFinished = 0;
			}
			else
			{
				isFinished = 1;
			}
			result = isFinished != 0;
		}
		else
		{
			result = false;
		}
		return result;
	}

	/// <summary>
	/// An item with no managed state counts as not processing, so the answer is true. Otherwise the
	/// answer is the negation of IsProcessing. IsFailedOrStopped answers false for the same missing
	/// state, so such an item is idle but not finished.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsNotProcessing(CPPQItemWithManagedData* self)
	{
		bool result;
		if ((object)GetItemStateOrNull((ItemStateHandle*)((nint)self + 584)) != null)
		{
			int isIdle;
			if (!GetItemState((ItemStateHandle*)((nint)self + 584)).IsProcessing)
			{
				isIdle = 1;
			}
			else
			{
				isIdle = 0;
			}
			result = isIdle != 0;
		}
		else
		{
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Handle slots like this one store a GCHandle's value in the first word of a native struct,
	/// which lets native memory reach a managed object. Get reads that word, rebuilds the GCHandle
	/// and casts its target. The cast throws if the target has another type, and the result is null
	/// while nothing has been set.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static PostProcessing.IPostProcessing GetPostProcessing(PostProcessingHandle* self)
	{
		PostProcessing.IPostProcessing result;
		nint address = new IntPtr(*(int*)self);
		GCHandle gCHandle = (GCHandle)address;
		result = (PostProcessing.IPostProcessing)gCHandle.Target;
		return result;
	}

	/// <summary>
	/// Replaces the target of the existing handle instead of allocating a new one, so the word in
	/// native memory stays the same. Returns self so calls can be chained.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static PostProcessingHandle* SetPostProcessing(PostProcessingHandle* self, PostProcessing.IPostProcessing value)
	{
		PostProcessingHandle* result;
		nint address = new IntPtr(*(int*)self);
		GCHandle gCHandle = (GCHandle)address;
		gCHandle.Target = (object)value;
		result = self;
		return result;
	}

	/// <summary>
	/// Releases the handle and zeroes the word. After that, any Get or Set on this slot throws,
	/// because zero is not a valid handle, until Alloc runs again.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void FreePostProcessingHandle(PostProcessingHandle* self)
	{
		nint address = new IntPtr(*(int*)self);
		GCHandle gCHandle = (GCHandle)address;
		gCHandle.Free();
		*(int*)self = 0;
	}

	/// <summary>
	/// GCHandle.Alloc(null) makes a normal, strong handle that has no target yet. From here the
	/// native struct owns it, and it must go through Free once; otherwise the handle, and whatever
	/// target it later holds, stays alive.
	/// </summary>
	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal unsafe static PostProcessingHandle* AllocPostProcessingHandle(PostProcessingHandle* self)
	{
		// The handle value is stored as an int, the same width as every pointer field this class
		// reads and writes.
		IntPtr handle = (IntPtr)GCHandle.Alloc(null);
		*(int*)self = (int)handle.ToPointer();
		return self;
	}

	/// <summary>
	/// Uses the same slot pattern as the post-processing handle, here for an item's managed state.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static TormeraItems.ManagedTormeraItemState GetItemState(ItemStateHandle* self)
	{
		TormeraItems.ManagedTormeraItemState result;
		nint address = new IntPtr(*(int*)self);
		GCHandle gCHandle = (GCHandle)address;
		result = (TormeraItems.ManagedTormeraItemState)gCHandle.Target;
		return result;
	}

	/// <summary>
	/// Reads the slot exactly as GetItemState does. A null result means no state has been set, and
	/// the three item predicates above rely on that.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static TormeraItems.ManagedTormeraItemState GetItemStateOrNull(ItemStateHandle* self)
	{
		TormeraItems.ManagedTormeraItemState result;
		nint address = new IntPtr(*(int*)self);
		GCHandle gCHandle = (GCHandle)address;
		result = (TormeraItems.ManagedTormeraItemState)gCHandle.Target;
		return result;
	}

	/// <summary>
	/// Swaps in a new state while keeping the handle, so the word in the item does not change.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static ItemStateHandle* SetItemState(ItemStateHandle* self, TormeraItems.ManagedTormeraItemState value)
	{
		ItemStateHandle* result;
		nint address = new IntPtr(*(int*)self);
		GCHandle gCHandle = (GCHandle)address;
		gCHandle.Target = (object)value;
		result = self;
		return result;
	}

	/// <summary>
	/// Frees the item-state handle and zeroes the slot; the item predicates above throw if they are
	/// called after this.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void FreeItemStateHandle(ItemStateHandle* self)
	{
		nint address = new IntPtr(*(int*)self);
		GCHandle gCHandle = (GCHandle)address;
		gCHandle.Free();
		*(int*)self = 0;
	}

	/// <summary>
	/// Gives the item a slot with a null state, which HasNoManagedState reports as true.
	/// </summary>
	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal unsafe static ItemStateHandle* AllocItemStateHandle(ItemStateHandle* self)
	{
		IntPtr handle = (IntPtr)GCHandle.Alloc(null);
		*(int*)self = (int)handle.ToPointer();
		return self;
	}

	/// <summary>
	/// This class has only a getter for the validator slot; it reads the slot the same way as the
	/// other handles.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static ManagedInterfaces.IFeaturesValidator GetFeaturesValidator(FeaturesValidatorHandle* self)
	{
		ManagedInterfaces.IFeaturesValidator result;
		nint address = new IntPtr(*(int*)self);
		GCHandle gCHandle = (GCHandle)address;
		result = (ManagedInterfaces.IFeaturesValidator)gCHandle.Target;
		return result;
	}

	/// <summary>
	/// Copies the node pointer from the iterator's first word into the const iterator's first word
	/// and returns the target. The result is a read-only iterator over the same node.
	/// </summary>
	internal unsafe static std.ConstIterator* CopyNodePointer(std.Iterator* self, std.ConstIterator* target)
	{
		std.ConstIterator* result;
		std.Node* node = (std.Node*)(*(int*)self);
		*(int*)target = (int)node;
		result = target;
		return result;
	}

	/// <summary>
	/// Always returns 0 and does nothing else.
	/// </summary>
	internal static int _AfxInitManaged()
	{
		int result = 0;
		return result;
	}

	/// <summary>
	/// Allocates room for _Count elements of _Sz bytes each, and returns null without allocating
	/// when _Count is 0. Large requests with the flag set are placed on a 32-byte boundary, and the
	/// raw block address is saved in the word just below. That way the original block can be
	/// recovered from the aligned pointer.
	/// </summary>
	internal unsafe static void* AllocateElements(uint _Count, uint _Sz, [MarshalAs(UnmanagedType.U1)] bool _Try_aligned_allocation)
	{
		void* block = default(void*);
		void* result;
		if (_Count == 0)
		{
			result = block;
		}
		else
		{
			// Checks for 32-bit overflow before multiplying. With _Sz 4 and _Count 0x40000000,
			// uint.MaxValue / 4 is 0x3FFFFFFF, which is less than the count, so
			// ThrowBadArrayLength is called.
			if (uint.MaxValue / _Sz < _Count)
			{
				ThrowBadArrayLength();
			}
			uint size = _Count * _Sz;
			// Only requests of 4096 bytes or more with the flag set take the aligned path; smaller
			// ones come straight from OperatorNew.
			if (_Try_aligned_allocation && size >= 4096u)
			{
				// The 35 extra bytes cover up to 31 bytes of rounding plus the 4-byte word that
				// records the raw address. If adding them wraps past uint.MaxValue, the sum is no
				// larger than size, and the request is rejected.
				uint paddedSize = size + 32 + 3;
				if (paddedSize <= size)
				{
					ThrowBadArrayLength();
				}
				uint rawBlock = (uint)OperatorNew(paddedSize);
				if (rawBlock == 0)
				{
					_invalid_parameter_noinfo_noreturn();
				}
				// Adding 35 and clearing the low five bits rounds to a multiple of 32 that is at
				// least 4 bytes past the raw start. For example, a raw block at 0x1000 gives
				// 0x1023, which rounds down to 0x1020, and 0x1000 is then written at 0x101C.
				block = (void*)(rawBlock + 35u & 4294967264u);
				*(int*)((nint)block - 4) = (int)rawBlock;
			}
			else
			{
				block = OperatorNew(size);
				if (block == null)
				{
					_invalid_parameter_noinfo_noreturn();
				}
			}
			result = block;
		}
		return result;
	}

	/// <summary>
	/// Registers each group of configuration keys on pConfig, in a fixed sequence. The recording
	/// group is registered with its flag set to false, and self is never read.
	/// </summary>
	internal unsafe static void RegisterConfigKeys(CConverterTormeraComponentNative* self, RSConfig* pConfig)
	{
		ConfigRegisterBaseKeys(pConfig);
		ConfigRegisterRecordingKeys(pConfig, false);
		ConfigRegisterFormatKeys(pConfig);
		ConfigRegisterOutputKeys(pConfig);
		ConfigRegisterVideoKeys(pConfig);
		ConfigRegisterAudioKeys(pConfig);
		ConfigRegisterPostProcessingKeys(pConfig);
		ConfigRegisterFinalizeKeys(pConfig);
		ConfigRegisterConverterKeys(pConfig);
	}

	/// <summary>
	/// The format string is treated as the string object at its start, so destroying it means
	/// destroying that string.
	/// </summary>
	internal unsafe static void FormatStringDestroy(CFormatString* self)
	{
		StringDestroy((ATL.CStringT*)self);
	}

	/// <summary>
	/// Connects the native business logic to its collaborators and always reports success. The
	/// manager and features pointers are kept at offsets 20 and 24. The batch scheduler, whose
	/// pointer sits at 28, is initialized with them and the post-processor. The listener part at
	/// offset 12 is added as a total-progress listener. SetBusinessLogic must run first, because
	/// the Subscribe calls read handle slots 60 to 76; an empty slot gives null and a
	/// NullReferenceException.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool InitializeBusinessLogic(ConverterBusinessLogicNative* self, ITormeraManager* pTormeraManager, IConverterFeatures* pITormeraFeatures, IPostProcessor* pPostProcessor)
	{
		*(int*)((nint)self + 20) = (int)pTormeraManager;
		*(int*)((nint)self + 24) = (int)pITormeraFeatures;
		BatchSchedulerInit((CBatchScheduler*)(*(int*)((nint)self + 28)), pTormeraManager, pITormeraFeatures, pPostProcessor);
		ConverterBusinessLogicNative* pListener;
		// The null check keeps a null self as null instead of producing the address 12, which is
		// how a base-pointer conversion behaves.
		if (self != null)
		{
			pListener = (ConverterBusinessLogicNative*)((nint)self + 12);
		}
		else
		{
			pListener = (ConverterBusinessLogicNative*)0;
		}
		ProgressReporterAddTotalListener(GetConversionProgressReporter(), (ITotalConversionProgressListener*)pListener);
		// Subscriptions go in this order: track collection, track progress, preview, service
		// config, then Vcdw.
		GetTrackCollection((TrackCollectionHandle*)((nint)self + 64)).Subscribe();
		GetTrackConversionProgress((TrackConversionProgressHandle*)((nint)self + 68)).Subscribe();
		GetTrackConversionPreview((TrackConversionPreviewHandle*)((nint)self + 72)).Subscribe();
		GetServiceConfig((ServiceConfigHandle*)((nint)self + 60)).Subscribe();
		GetVcdw((VcdwHandle*)((nint)self + 76)).Subscribe();
		bool result = true;
		return result;
	}

	/// <summary>
	/// Stores the managed business logic in the slot at offset 56. It then asks that object for its
	/// config, track collection, track progress, preview and Vcdw objects and stores them in slots
	/// 60 through 76. Each result is cast to its concrete Converter type, so a getter that returns
	/// another type throws InvalidCastException. All six slots must already be allocated.
	/// </summary>
	internal unsafe static void SetBusinessLogic(ConverterBusinessLogicNative* self, Converter.ConverterBusinessLogic businessLogic)
	{
		SetBusinessLogicHandle((BusinessLogicHandle*)((nint)self + 56), businessLogic);
		SetServiceConfig((ServiceConfigHandle*)((nint)self + 60), (Converter.ConverterServiceConfig)GetBusinessLogic((BusinessLogicHandle*)((nint)self + 56)).GetConfig());
		SetTrackCollection((TrackCollectionHandle*)((nint)self + 64), (Converter.ConverterTrackCollection)GetBusinessLogic((BusinessLogicHandle*)((nint)self + 56)).GetTrackCollection());
		SetTrackConversionProgress((TrackConversionProgressHandle*)((nint)self + 68), (Converter.ConverterTrackConversionProgress)GetBusinessLogic((BusinessLogicHandle*)((nint)self + 56)).GetTrackConversionProgress());
		SetTrackConversionPreview((TrackConversionPreviewHandle*)((nint)self + 72), (Converter.ConverterTrackConversionPreview)GetBusinessLogic((BusinessLogicHandle*)((nint)self + 56)).GetTrackConversionPreview());
		SetVcdw((VcdwHandle*)((nint)self + 76), (Converter.ConverterVcdw)GetBusinessLogic((BusinessLogicHandle*)((nint)self + 56)).GetVcdw());
	}

	/// <summary>
	/// Here self points 4 bytes into the object, so the listener is stored at object offset 32.
	/// Storing it is the only effect; nothing is called.
	/// </summary>
	internal unsafe static void SetStartStopListener(ConverterBusinessLogicNative* self, IConversionStartStopListener* pConversionStartStopListener)
	{
		*(int*)((nint)self - 4 + 32) = (int)pConversionStartStopListener;
	}

	/// <summary>
	/// Closes the confirm-stop dialog only when its pointer at offset 36 is non-zero; with no
	/// dialog the call does nothing.
	/// </summary>
	internal unsafe static void CloseConfirmStopDialog(ConverterBusinessLogicNative* self)
	{
		if (*(int*)((nint)self + 36) != 0)
		{
			ConfirmStopDlgClose((CConfirmStopDlg*)(*(int*)((nint)self + 36)));
		}
	}

	/// <summary>
	/// The session callbacks from here on receive a pointer to the listener part 12 bytes into the
	/// object, the one InitializeBusinessLogic registered. Each subtracts 12 to reach fields such
	/// as the business-logic slot at 56. A new session stores its id at 52 and clears the
	/// in-progress track count at 44.
	/// </summary>
	internal unsafe static void OnSessionBegin(ConverterBusinessLogicNative* self, int sessionId, ConvertSession sessionType)
	{
		*(int*)((nint)self - 12 + 52) = sessionId;
		*(int*)((nint)self - 12 + 44) = 0;
		int isVcd;
		// Only CS_BURN_VCD marks the session as a Vcd session; every other session type passes
		// false.
		if (sessionType == ConvertSession.CS_BURN_VCD)
		{
			isVcd = 1;
		}
		else
		{
			isVcd = 0;
		}
		bool isVcdSession = isVcd != 0;
		GetBusinessLogic((BusinessLogicHandle*)((nint)self - 12 + 56)).raise_SessionBegin(sessionId, isVcdSession);
	}

	/// <summary>
	/// Passes the track count, the duration flag, the total duration and the protection flag
	/// unchanged to the managed event.
	/// </summary>
	internal unsafe static void OnSessionProgressInit(ConverterBusinessLogicNative* self, int trackCount, [MarshalAs(UnmanagedType.U1)] bool hasAllTracksDuration, int allTracksDuration, [MarshalAs(UnmanagedType.U1)] bool hasProtectedTracks)
	{
		GetBusinessLogic((BusinessLogicHandle*)((nint)self - 12 + 56)).raise_SessionProgressInit(trackCount, hasAllTracksDuration, allTracksDuration, hasProtectedTracks);
	}

	/// <summary>
	/// Forwards the duration figures, estimated remaining time and capture speed unchanged.
	/// </summary>
	internal unsafe static void OnSessionProgressUpdateDuration(ConverterBusinessLogicNative* self, int allTracksDuration, int recordedDuration, int estimatedLeftTime, double captureSpeed)
	{
		GetBusinessLogic((BusinessLogicHandle*)((nint)self - 12 + 56)).raise_SessionProgressUpdateDuration(allTracksDuration, recordedDuration, estimatedLeftTime, captureSpeed);
	}

	/// <summary>
	/// The scheduler at object offset 28 receives the new speed first, and the managed event is
	/// raised afterwards.
	/// </summary>
	internal unsafe static void OnSessionProgressUpdateCaptureSpeed(ConverterBusinessLogicNative* self, double captureSpeed)
	{
		BatchSchedulerSetCaptureSpeed((CBatchScheduler*)(*(int*)((nint)self - 12 + 28)), captureSpeed);
		GetBusinessLogic((BusinessLogicHandle*)((nint)self - 12 + 56)).raise_SessionProgressUpdateCaptureSpeed(captureSpeed);
	}

	/// <summary>
	/// Stores the in-progress count at offset 44, the same field OnSessionBegin clears, before
	/// raising the event. The uint is stored as an int, so a count above int.MaxValue would read
	/// back as negative.
	/// </summary>
	internal unsafe static void OnSessionProgressUpdateTracksCount(ConverterBusinessLogicNative* self, uint recordedTracksCount, uint skippedTracksCount, uint inprogressTracksCount, uint corruptTracksCount)
	{
		*(int*)((nint)self - 12 + 44) = (int)inprogressTracksCount;
		GetBusinessLogic((BusinessLogicHandle*)((nint)self - 12 + 56)).raise_SessionProgressUpdateTracksCount(recordedTracksCount, skippedTracksCount, inprogressTracksCount, corruptTracksCount);
	}

	/// <summary>
	/// new string(char*) copies up to the first null character, so the managed side gets its own
	/// copy; a null pointer gives an empty string.
	/// </summary>
	internal unsafe static void OnSessionStatusTextUpdate(ConverterBusinessLogicNative* self, char* statusText)
	{
		GetBusinessLogic((BusinessLogicHandle*)((nint)self - 12 + 56)).raise_SessionStatusTextUpdate(new string(statusText));
	}

	/// <summary>
	/// Always returns 300.0, whatever the object.
	/// </summary>
	internal unsafe static double GetUpdateInterval(ConverterBusinessLogicNative* self)
	{
		double result = 300.0;
		return result;
	}

	/// <summary>
	/// Destroying the vector means releasing its elements and storage through TidyStringVector.
	/// </summary>
	internal unsafe static void DestroyStringVector(std.StringVector* self)
	{
		TidyStringVector(self);
	}

	/// <summary>
	/// The Vcdw slot sits at offset 76 of the business logic and at offset 4 of the Vcdw listener.
	/// Reads follow the same pattern as the post-processing handle.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static Converter.ConverterVcdw GetVcdw(VcdwHandle* self)
	{
		Converter.ConverterVcdw result;
		nint address = new IntPtr(*(int*)self);
		GCHandle gCHandle = (GCHandle)address;
		result = (Converter.ConverterVcdw)gCHandle.Target;
		return result;
	}

	/// <summary>
	/// Replaces the Vcdw target and keeps the handle word unchanged.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static VcdwHandle* SetVcdw(VcdwHandle* self, Converter.ConverterVcdw value)
	{
		VcdwHandle* result;
		nint address = new IntPtr(*(int*)self);
		GCHandle gCHandle = (GCHandle)address;
		gCHandle.Target = (object)value;
		result = self;
		return result;
	}

	/// <summary>
	/// Frees the Vcdw handle and zeroes the slot; OnVcd callbacks throw after this.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void FreeVcdwHandle(VcdwHandle* self)
	{
		nint address = new IntPtr(*(int*)self);
		GCHandle gCHandle = (GCHandle)address;
		gCHandle.Free();
		*(int*)self = 0;
	}

	/// <summary>
	/// Creates the Vcdw slot with a null target, which SetBusinessLogic later fills.
	/// </summary>
	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal unsafe static VcdwHandle* AllocVcdwHandle(VcdwHandle* self)
	{
		IntPtr handle = (IntPtr)GCHandle.Alloc(null);
		*(int*)self = (int)handle.ToPointer();
		return self;
	}

	/// <summary>
	/// The preview slot sits at offset 72 of the business logic and at offset 8 of the preview
	/// listener.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static Converter.ConverterTrackConversionPreview GetTrackConversionPreview(TrackConversionPreviewHandle* self)
	{
		Converter.ConverterTrackConversionPreview result;
		nint address = new IntPtr(*(int*)self);
		GCHandle gCHandle = (GCHandle)address;
		result = (Converter.ConverterTrackConversionPreview)gCHandle.Target;
		return result;
	}

	/// <summary>
	/// Replaces the preview target and keeps the handle word unchanged.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static TrackConversionPreviewHandle* SetTrackConversionPreview(TrackConversionPreviewHandle* self, Converter.ConverterTrackConversionPreview value)
	{
		TrackConversionPreviewHandle* result;
		nint address = new IntPtr(*(int*)self);
		GCHandle gCHandle = (GCHandle)address;
		gCHandle.Target = (object)value;
		result = self;
		return result;
	}

	/// <summary>
	/// Frees the preview handle and zeroes its word.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void FreeTrackConversionPreviewHandle(TrackConversionPreviewHandle* self)
	{
		nint address = new IntPtr(*(int*)self);
		GCHandle gCHandle = (GCHandle)address;
		gCHandle.Free();
		*(int*)self = 0;
	}

	/// <summary>
	/// Creates the preview slot with a null target.
	/// </summary>
	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal unsafe static TrackConversionPreviewHandle* AllocTrackConversionPreviewHandle(TrackConversionPreviewHandle* self)
	{
		IntPtr handle = (IntPtr)GCHandle.Alloc(null);
		*(int*)self = (int)handle.ToPointer();
		return self;
	}

	/// <summary>
	/// The track-progress slot sits at offset 68 of the business logic.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static Converter.ConverterTrackConversionProgress GetTrackConversionProgress(TrackConversionProgressHandle* self)
	{
		Converter.ConverterTrackConversionProgress result;
		nint address = new IntPtr(*(int*)self);
		GCHandle gCHandle = (GCHandle)address;
		result = (Converter.ConverterTrackConversionProgress)gCHandle.Target;
		return result;
	}

	/// <summary>
	/// Replaces the track-progress target and keeps the handle word unchanged.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static TrackConversionProgressHandle* SetTrackConversionProgress(TrackConversionProgressHandle* self, Converter.ConverterTrackConversionProgress value)
	{
		TrackConversionProgressHandle* result;
		nint address = new IntPtr(*(int*)self);
		GCHandle gCHandle = (GCHandle)address;
		gCHandle.Target = (object)value;
		result = self;
		return result;
	}

	/// <summary>
	/// Frees the track-progress handle and zeroes its word.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void FreeTrackConversionProgressHandle(TrackConversionProgressHandle* self)
	{
		nint address = new IntPtr(*(int*)self);
		GCHandle gCHandle = (GCHandle)address;
		gCHandle.Free();
		*(int*)self = 0;
	}

	/// <summary>
	/// Creates the track-progress slot with a null target.
	/// </summary>
	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal unsafe static TrackConversionProgressHandle* AllocTrackConversionProgressHandle(TrackConversionProgressHandle* self)
	{
		IntPtr handle = (IntPtr)GCHandle.Alloc(null);
		*(int*)self = (int)handle.ToPointer();
		return self;
	}

	/// <summary>
	/// The track-collection slot sits at offset 64 of the business logic and at offset 4 of the
	/// collection listener.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static Converter.ConverterTrackCollection GetTrackCollection(TrackCollectionHandle* self)
	{
		Converter.ConverterTrackCollection result;
		nint address = new IntPtr(*(int*)self);
		GCHandle gCHandle = (GCHandle)address;
		result = (Converter.ConverterTrackCollection)gCHandle.Target;
		return result;
	}

	/// <summary>
	/// Replaces the collection target and keeps the handle word unchanged.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static TrackCollectionHandle* SetTrackCollection(TrackCollectionHandle* self, Converter.ConverterTrackCollection value)
	{
		TrackCollectionHandle* result;
		nint address = new IntPtr(*(int*)self);
		GCHandle gCHandle = (GCHandle)address;
		gCHandle.Target = (object)value;
		result = self;
		return result;
	}

	/// <summary>
	/// Frees the collection handle and zeroes its word; collection callbacks throw after this.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void FreeTrackCollectionHandle(TrackCollectionHandle* self)
	{
		nint address = new IntPtr(*(int*)self);
		GCHandle gCHandle = (GCHandle)address;
		gCHandle.Free();
		*(int*)self = 0;
	}

	/// <summary>
	/// Creates the collection slot with a null target.
	/// </summary>
	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal unsafe static TrackCollectionHandle* AllocTrackCollectionHandle(TrackCollectionHandle* self)
	{
		IntPtr handle = (IntPtr)GCHandle.Alloc(null);
		*(int*)self = (int)handle.ToPointer();
		return self;
	}

	/// <summary>
	/// The service-config slot sits at offset 60 of the business logic.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static Converter.ConverterServiceConfig GetServiceConfig(ServiceConfigHandle* self)
	{
		Converter.ConverterServiceConfig result;
		nint address = new IntPtr(*(int*)self);
		GCHandle gCHandle = (GCHandle)address;
		result = (Converter.ConverterServiceConfig)gCHandle.Target;
		return result;
	}

	/// <summary>
	/// Replaces the service-config target and keeps the handle word unchanged.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static ServiceConfigHandle* SetServiceConfig(ServiceConfigHandle* self, Converter.ConverterServiceConfig value)
	{
		ServiceConfigHandle* result;
		nint address = new IntPtr(*(int*)self);
		GCHandle gCHandle = (GCHandle)address;
		gCHandle.Target = (object)value;
		result = self;
		return result;
	}

	/// <summary>
	/// Frees the service-config handle and zeroes its word.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void FreeServiceConfigHandle(ServiceConfigHandle* self)
	{
		nint address = new IntPtr(*(int*)self);
		GCHandle gCHandle = (GCHandle)address;
		gCHandle.Free();
		*(int*)self = 0;
	}

	/// <summary>
	/// Creates the service-config slot with a null target.
	/// </summary>
	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal unsafe static ServiceConfigHandle* AllocServiceConfigHandle(ServiceConfigHandle* self)
	{
		IntPtr handle = (IntPtr)GCHandle.Alloc(null);
		*(int*)self = (int)handle.ToPointer();
		return self;
	}

	/// <summary>
	/// The business-logic slot sits at offset 56; every session callback reads it to raise its
	/// event.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static Converter.ConverterBusinessLogic GetBusinessLogic(BusinessLogicHandle* self)
	{
		Converter.ConverterBusinessLogic result;
		nint address = new IntPtr(*(int*)self);
		GCHandle gCHandle = (GCHandle)address;
		result = (Converter.ConverterBusinessLogic)gCHandle.Target;
		return result;
	}

	/// <summary>
	/// Replaces the business-logic target. SetBusinessLogic calls this before reading the other
	/// five objects back through the slot.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static BusinessLogicHandle* SetBusinessLogicHandle(BusinessLogicHandle* self, Converter.ConverterBusinessLogic value)
	{
		BusinessLogicHandle* result;
		nint address = new IntPtr(*(int*)self);
		GCHandle gCHandle = (GCHandle)address;
		gCHandle.Target = (object)value;
		result = self;
		return result;
	}

	/// <summary>
	/// Frees the business-logic handle and zeroes its word; session callbacks throw after this.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void FreeBusinessLogicHandle(BusinessLogicHandle* self)
	{
		nint address = new IntPtr(*(int*)self);
		GCHandle gCHandle = (GCHandle)address;
		gCHandle.Free();
		*(int*)self = 0;
	}

	/// <summary>
	/// Creates the business-logic slot with a null target.
	/// </summary>
	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal unsafe static BusinessLogicHandle* AllocBusinessLogicHandle(BusinessLogicHandle* self)
	{
		IntPtr handle = (IntPtr)GCHandle.Alloc(null);
		*(int*)self = (int)handle.ToPointer();
		return self;
	}

	/// <summary>
	/// The vector's first three words are the start of its elements, the end of the used elements
	/// and the end of its storage, and each element is a 4-byte string. With start 0x2000, used end
	/// 0x2008 and storage end 0x2010, two strings are destroyed and storage for four is released. A
	/// vector whose start is null is left alone.
	/// </summary>
	internal unsafe static void TidyStringVector(std.StringVector* self)
	{
		if (*(int*)self != 0)
		{
			ATL.CStringT* last = (ATL.CStringT*)(*(int*)((nint)self + 4));
			ATL.CStringT* first = (ATL.CStringT*)(*(int*)self);
			ATL.CStringT* current = first;
			while (current != last)
			{
				StringDestroy(current);
				// Strings are 4 bytes apart because each string object is one pointer wide.
				current = (ATL.CStringT*)((nint)current + 4);
			}
			// FreeElements receives the capacity, not the size, because the whole block was
			// allocated for that many elements.
			uint count = (uint)((*(int*)((nint)self + 8) - *(int*)self) >> 2);
			ATL.CStringT* storage = (ATL.CStringT*)(*(int*)self);
			// All three words are zeroed afterwards, so tidying the vector again, or destroying it
			// later, does not release anything a second time.
			FreeElements((void*)storage, count, 4u);
			*(int*)self = 0;
			*(int*)((nint)self + 4) = 0;
			*(int*)((nint)self + 8) = 0;
		}
	}

	/// <summary>
	/// Appends every id of src after those of self and returns the index where they start. For
	/// example, 3 existing and 2 new ids give a size of 5, the new ids are copied into slots 3 and
	/// 4, and the return value is 3. The data pointer sits at offset 4 and the count at offset 8.
	/// </summary>
	internal unsafe static int AppendIds(CUniqueTormeraIdArray* self, CUniqueTormeraIdArray* src)
	{
		// Appending an array to itself is refused. After self is resized, src's count would
		// already be the new, larger one, and the copy would read past the old elements.
		if (self == src)
		{
			AfxThrowInvalidArgException();
		}
		int oldSize = *(int*)((nint)self + 8);
		SetIdArraySize(self, *(int*)((nint)self + 8) + *(int*)((nint)src + 8), -1);
		// The destination data pointer is read only after resizing, because the resize can move
		// the elements.
		CopyIds((CUniqueTormeraId*)(*(int*)((nint)self + 4) + oldSize * 4), (CUniqueTormeraId*)(*(int*)((nint)src + 4)), *(int*)((nint)src + 8));
		int result = oldSize;
		return result;
	}

	/// <summary>
	/// Writes or reads the id count, then the ids themselves. Bit 1 of the archive's mode word at
	/// offset 24 marks loading, as in MFC's CArchive, so a clear bit means storing.
	/// </summary>
	internal unsafe static void SerializeIds(CUniqueTormeraIdArray* self, CArchive* pArchive)
	{
		int isStoring;
		if ((*(int*)((nint)pArchive + 24) & 1) == 0)
		{
			isStoring = 1;
		}
		else
		{
			isStoring = 0;
		}
		if (isStoring != 0)
		{
			ArchiveWriteCount(pArchive, (uint)(*(int*)((nint)self + 8)));
		}
		else
		{
			// When loading, the array is resized to the stored count before the elements are read
			// into it.
			uint uNewLen = ArchiveReadCount(pArchive);
			SetIdArraySize(self, (int)uNewLen, -1);
		}
		// Both directions end in SerializeIdElements, which tests the same mode bit again.
		SerializeIdElements(pArchive, (CUniqueTormeraId*)(*(int*)((nint)self + 4)), *(int*)((nint)self + 8));
	}

	/// <summary>
	/// Copies nCount ids one by one. Each copy is a string assignment, not a raw copy of the 4-byte
	/// slot.
	/// </summary>
	internal unsafe static void CopyIds(CUniqueTormeraId* pDest, CUniqueTormeraId* pSrc, int nCount)
	{
		int isValid;
		// Null pointers are accepted only together with a count of 0; any other null pointer
		// throws.
		if (nCount != 0 && (pDest == null || pSrc == null))
		{
			isValid = 0;
		}
		else
		{
			isValid = 1;
		}
		if (isValid == 0)
		{
			AfxThrowInvalidArgException();
		}
		while (true)
		{
			// The count is tested before it is decremented, so exactly nCount passes run, and a
			// count of 0 runs none.
			int remaining = nCount;
			nCount--;
			if (remaining == 0)
			{
				break;
			}
			CUniqueTormeraId* pSource = pSrc;
			CUniqueTormeraId* pTarget = pDest;
			pDest = (CUniqueTormeraId*)((nint)pDest + 4);
			StringAssign((ATL.CStringT*)pTarget, (ATL.CStringT*)pSource);
			pSrc = (CUniqueTormeraId*)((nint)pSrc + 4);
		}
	}

	/// <summary>
	/// Moves nCount ids between the archive and the array in chunks, and checks that a load fills
	/// every element.
	/// </summary>
	internal unsafe static void SerializeIdElements(CArchive* ar, CUniqueTormeraId* pElements, int nCount)
	{
		int isValid;
		if (nCount != 0 && pElements == null)
		{
			isValid = 0;
		}
		else
		{
			isValid = 1;
		}
		if (isValid == 0)
		{
			AfxThrowInvalidArgException();
		}
		// A clear load bit means storing, as in SerializeIds.
		if ((*(int*)((nint)ar + 24) & 1) == 0)
		{
			uint remaining = (uint)nCount;
			CUniqueTormeraId* current = pElements;
			while (remaining > 0u)
			{
				uint chunk;
				// 536870911 times 4 is 2147483644, the largest multiple of 4 that fits in an int.
				// That keeps the byte step from overflowing the uint or turning negative when cast
				// to int. A count of 5 goes in one chunk of 5.
				if (remaining < 536870911u)
				{
					chunk = remaining;
				}
				else
				{
					chunk = 536870911u;
				}
				uint bytes = chunk * 4u;
				// Each id is written as its text, since a slot holds only a pointer to it.
				ArchiveWriteStrings(ar, (ATL.CStringT*)current, chunk);
				remaining -= chunk;
				current = (CUniqueTormeraId*)((nint)current + (int)bytes);
			}
		}
		else
		{
			uint remaining = (uint)nCount;
			CUniqueTormeraId* current = pElements;
			while (remaining > 0u)
			{
				uint chunk;
				if (remaining < 536870911u)
				{
					chunk = remaining;
				}
				else
				{
					chunk = 536870911u;
				}
				uint bytes = chunk * 4u;
				// A short read throws an archive exception instead of leaving part of the array
				// unset.
				if (ArchiveReadStrings(ar, (ATL.CStringT*)current, chunk) != chunk)
				{
					AfxThrowArchiveException(3, null);
				}
				remaining -= chunk;
				current = (CUniqueTormeraId*)((nint)current + (int)(chunk * 4u));
			}
		}
	}

	/// <summary>
	/// Has an empty body, so calling it releases nothing.
	/// </summary>
	internal unsafe static void OperatorDelete(void* pBlock, void* pPlace)
	{
	}

	/// <summary>
	/// Has an empty body; destroying a bare CObject does nothing here.
	/// </summary>
	internal unsafe static void ObjectDestroy(CObject* self)
	{
	}

	/// <summary>
	/// The object is its own config listener; it joins the general group first and then the
	/// converter group.
	/// </summary>
	internal unsafe static void SubscribeServiceConfig(ConverterServiceConfigNative* self)
	{
		ConfigListenerSubscribeGeneral((IRSConfigListener*)self);
		ConfigListenerSubscribeConverter((IRSConfigListener*)self);
	}

	/// <summary>
	/// Leaves both groups in the same order it joined them.
	/// </summary>
	internal unsafe static void UnsubscribeServiceConfig(ConverterServiceConfigNative* self)
	{
		ConfigListenerUnsubscribeGeneral((IRSConfigListener*)self);
		ConfigListenerUnsubscribeConverter((IRSConfigListener*)self);
	}

	/// <summary>
	/// Renames are ignored; neither path is read.
	/// </summary>
	internal unsafe static void OnTrackRenamed(ConverterTrackCollectionNative* self, ATL.CStringT* strOldMediaPath, ATL.CStringT* strNewMediaPath)
	{
	}

	/// <summary>
	/// The collection slot is 4 bytes into this object and the file-addition progress slot 8 bytes
	/// in. The progress object is passed to the event together with silent.
	/// </summary>
	internal unsafe static void OnFileAdditionStarted(ConverterTrackCollectionNative* self, [MarshalAs(UnmanagedType.U1)] bool silent)
	{
		Converter.ConverterTrackCollection collection = GetTrackCollection((TrackCollectionHandle*)((nint)self + 4));
		collection.raise_FileAdditionStarted(GetFileAdditionProgress((FileAdditionProgressHandle*)((nint)self + 8)), silent);
	}

	/// <summary>
	/// Raises the finish event on the collection read from the slot at offset 4.
	/// </summary>
	internal unsafe static void OnFileAdditionFinished(ConverterTrackCollectionNative* self)
	{
		Converter.ConverterTrackCollection collection = GetTrackCollection((TrackCollectionHandle*)((nint)self + 4));
		collection.raise_FileAdditionFinished();
	}

	/// <summary>
	/// Builds a managed track from a copy of the path's characters and the four flags, then raises
	/// TrackAdded with it.
	/// </summary>
	internal unsafe static void OnTrackAdded(ConverterTrackCollectionNative* self, ATL.CStringT* strMediaPath, [MarshalAs(UnmanagedType.U1)] bool hasVideo, [MarshalAs(UnmanagedType.U1)] bool isProtected, [MarshalAs(UnmanagedType.U1)] bool isAudioBook, [MarshalAs(UnmanagedType.U1)] bool isFittedForPerfectAudio)
	{
		TormeraItems.ConverterTrack item = null;
		item = new TormeraItems.ConverterTrack(new string(StringGetChars((ATL.CSimpleStringT*)strMediaPath)), hasVideo, isProtected, isAudioBook, isFittedForPerfectAudio);
		GetTrackCollection((TrackCollectionHandle*)((nint)self + 4)).raise_TrackAdded(item);
	}

	/// <summary>
	/// The event receives a managed copy of the removed path.
	/// </summary>
	internal unsafe static void OnTrackRemoved(ConverterTrackCollectionNative* self, ATL.CStringT* strMediaPath)
	{
		GetTrackCollection((TrackCollectionHandle*)((nint)self + 4)).raise_TrackRemoved(new string(StringGetChars((ATL.CSimpleStringT*)strMediaPath)));
	}

	internal unsafe static void OnAllTracksRemoved(ConverterTrackCollectionNative* self)
	{
		GetTrackCollection((TrackCollectionHandle*)((nint)self + 4)).raise_AllTracksRemoved();
	}

	/// <summary>
	/// ToManagedItemState converts the native processing state before the event is raised.
	/// </summary>
	internal unsafe static void OnTrackProcessingStateChanged(ConverterTrackCollectionNative* self, ATL.CStringT* strMediaPath, CMedia.ProcessingState processingState)
	{
		GetTrackCollection((TrackCollectionHandle*)((nint)self + 4)).raise_TrackProcessingStateChanged(new string(StringGetChars((ATL.CSimpleStringT*)strMediaPath)), ToManagedItemState(self, processingState));
	}

	/// <summary>
	/// No path is given, because the reset covers every track at once.
	/// </summary>
	internal unsafe static void OnAllTracksProcessingStateReset(ConverterTrackCollectionNative* self)
	{
		GetTrackCollection((TrackCollectionHandle*)((nint)self + 4)).raise_AllTracksProcessingStateReset();
	}

	/// <summary>
	/// The file-addition progress slot sits 8 bytes into the collection listener; reads follow the
	/// usual handle pattern.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static Converter.ConverterFileAdditionProgress GetFileAdditionProgress(FileAdditionProgressHandle* self)
	{
		Converter.ConverterFileAdditionProgress result;
		nint address = new IntPtr(*(int*)self);
		GCHandle gCHandle = (GCHandle)address;
		result = (Converter.ConverterFileAdditionProgress)gCHandle.Target;
		return result;
	}

	/// <summary>
	/// Replaces the progress target and keeps the handle word unchanged.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static FileAdditionProgressHandle* SetFileAdditionProgress(FileAdditionProgressHandle* self, Converter.ConverterFileAdditionProgress value)
	{
		FileAdditionProgressHandle* result;
		nint address = new IntPtr(*(int*)self);
		GCHandle gCHandle = (GCHandle)address;
		gCHandle.Target = (object)value;
		result = self;
		return result;
	}

	/// <summary>
	/// Frees the progress handle and zeroes its word; OnFileAdditionStarted throws after this.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void FreeFileAdditionProgressHandle(FileAdditionProgressHandle* self)
	{
		nint address = new IntPtr(*(int*)self);
		GCHandle gCHandle = (GCHandle)address;
		gCHandle.Free();
		*(int*)self = 0;
	}

	/// <summary>
	/// Creates the progress slot with a null target, which the started event would pass on as null.
	/// </summary>
	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal unsafe static FileAdditionProgressHandle* AllocFileAdditionProgressHandle(FileAdditionProgressHandle* self)
	{
		IntPtr handle = (IntPtr)GCHandle.Alloc(null);
		*(int*)self = (int)handle.ToPointer();
		return self;
	}

	/// <summary>
	/// Raw preview data is ignored; pData and dwLen are never read.
	/// </summary>
	internal unsafe static void OnPreviewData(ConverterTrackConversionPreviewNative* self, byte* pData, uint dwLen)
	{
	}

	/// <summary>
	/// Stream events are ignored as well.
	/// </summary>
	internal unsafe static void OnPreviewStreamEvent(ConverterTrackConversionPreviewNative* self, IAudioStreamGrabber.eEvent streamEvent)
	{
	}

	/// <summary>
	/// Installs this object as the progress reporter's preview.
	/// </summary>
	internal unsafe static void SubscribePreview(ConverterTrackConversionPreviewNative* self)
	{
		ProgressReporterSetPreview(GetConversionProgressReporter(), (ITrackRecordingPreview*)self);
	}

	/// <summary>
	/// Passes a null preview instead of this object.
	/// </summary>
	internal unsafe static void UnsubscribePreview(ConverterTrackConversionPreviewNative* self)
	{
		ITrackRecordingPreview* pListener = null;
		ProgressReporterSetPreview(GetConversionProgressReporter(), pListener);
	}

	/// <summary>
	/// The preview slot sits 8 bytes into this object.
	/// </summary>
	internal unsafe static void OnTrackPreviewEnd(ConverterTrackConversionPreviewNative* self, [MarshalAs(UnmanagedType.U1)] bool wasCancelled, [MarshalAs(UnmanagedType.U1)] bool isRecordedFileCorrupt, [MarshalAs(UnmanagedType.U1)] bool isProtected)
	{
		GetTrackConversionPreview((TrackConversionPreviewHandle*)((nint)self + 8)).raise_TrackPreviewEnd(wasCancelled, isRecordedFileCorrupt, isProtected);
	}

	/// <summary>
	/// This callback arrives on a part 4 bytes into the object. Subtracting 4 reaches the object
	/// whose preview slot is at offset 8, and the converter receives that same object.
	/// </summary>
	internal unsafe static void OnVideoCaptureStatusUpdate(ConverterTrackConversionPreviewNative* self, CVideoCaptureStatus* videoCaptureStatus)
	{
		GetTrackConversionPreview((TrackConversionPreviewHandle*)((nint)self - 4 + 8)).raise_TrackPreviewVideoCaptureStatusUpdate(ToManagedVideoCaptureStatus((ConverterTrackConversionPreviewNative*)((nint)self - 4), videoCaptureStatus));
	}

	/// <summary>
	/// Copies a snapshot of the native status into a new managed object, field by field at fixed
	/// offsets, so later native updates do not appear in it. Doubles sit on 8-byte boundaries,
	/// which leaves bytes 36 to 39 unused, and bytes 88 to 119 are not read. self is not used.
	/// </summary>
	internal unsafe static ManagedInterfaces.VideoCaptureStatus ToManagedVideoCaptureStatus(ConverterTrackConversionPreviewNative* self, CVideoCaptureStatus* nativeStatus)
	{
		ManagedInterfaces.VideoCaptureStatus status = null;
		status = new ManagedInterfaces.VideoCaptureStatus();
		status.timeStampMSec = *(double*)nativeStatus;
		status.videoFrameDurationSec = *(double*)((nint)nativeStatus + 8);
		status.capturedVideoFrames_byCapturer = *(int*)((nint)nativeStatus + 16);
		status.missedVideoFrames_byCapturer = *(int*)((nint)nativeStatus + 20);
		status.insertedVideoFrames_byCapturer = *(int*)((nint)nativeStatus + 24);
		status.droppedVideoFrames_byCapturer = *(int*)((nint)nativeStatus + 28);
		status.reconstructedVideoFrames_byCapturer = *(int*)((nint)nativeStatus + 32);
		status.reconstructedVideoFrameDurationMSec = *(double*)((nint)nativeStatus + 40);
		status.overallCapturedVideoFrameRate_byCapturer = *(double*)((nint)nativeStatus + 48);
		status.currentCapturedVideoFrameRate_byCapturer = *(double*)((nint)nativeStatus + 56);
		status.lastCapturedVideoFrameTimeStampMSec_byCapturer = *(double*)((nint)nativeStatus + 64);
		status.allVideoBuffers = *(int*)((nint)nativeStatus + 72);
		status.freeVideoBuffers = *(int*)((nint)nativeStatus + 76);
		status.videoBufferOverflowCount = *(int*)((nint)nativeStatus + 80);
		status.droppedVideoFrames_byVideoBufferOverflow = *(int*)((nint)nativeStatus + 84);
		status.currentQuality = *(double*)((nint)nativeStatus + 120);
		status.totalQuality = *(double*)((nint)nativeStatus + 128);
		status.droppedVideoFrames_byEncoder = *(int*)((nint)nativeStatus + 136);
		status.insertedVideoFrames_byEncoder = *(int*)((nint)nativeStatus + 140);
		status.overallDroppedAndInsertedVideoFrameSec_byEncoder = *(double*)((nint)nativeStatus + 144);
		status.currentDroppedAndInsertedVideoFrameRate_byEncoder = *(double*)((nint)nativeStatus + 152);
		ManagedInterfaces.VideoCaptureStatus result = status;
		return result;
	}

	/// <summary>
	/// Adds this object as a per-track progress listener. UnsubscribeTrackProgress removes the same
	/// pointer, so both calls must use the same object.
	/// </summary>
	internal unsafe static void SubscribeTrackProgress(ConverterTrackConversionProgressNative* self)
	{
		ProgressReporterAddTrackListener(GetConversionProgressReporter(), (ITrackConversionProgressListener*)self);
	}

	internal unsafe static void UnsubscribeTrackProgress(ConverterTrackConversionProgressNative* self)
	{
		ProgressReporterRemoveTrackListener(GetConversionProgressReporter(), (ITrackConversionProgressListener*)self);
	}

	/// <summary>
	/// Only destroys trackFilePath, so this callback is what ends the life of the string it
	/// receives. The flags and the player are ignored.
	/// </summary>
	internal unsafe static void OnTrackConversionStarted(ConverterTrackConversionProgressNative* self, ATL.CStringT* trackFilePath, [MarshalAs(UnmanagedType.U1)] bool originalIsProtected, [MarshalAs(UnmanagedType.U1)] bool originalHasVideo, PLAYER_PROXY player)
	{
		StringDestroy(trackFilePath);
	}

	/// <summary>
	/// Registers this object with the Vcdw manager; UnsubscribeVcdw removes the same pointer.
	/// </summary>
	internal unsafe static void SubscribeVcdw(ConverterVcdwNative* self)
	{
		VcdwManagerAddListener(GetVcdwManager(), (IVcdwEventListener*)self);
	}

	internal unsafe static void UnsubscribeVcdw(ConverterVcdwNative* self)
	{
		VcdwManagerRemoveListener(GetVcdwManager(), (IVcdwEventListener*)self);
	}

	/// <summary>
	/// Each Vcd callback raises one managed event on the Vcdw slot 4 bytes into this object and
	/// always returns true.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool OnVcdSessionStarted(ConverterVcdwNative* self, int vcdSessionId)
	{
		GetVcdw((VcdwHandle*)((nint)self + 4)).raise_VcdSessionStarted(vcdSessionId);
		bool result = true;
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool OnVcdSessionEnded(ConverterVcdwNative* self)
	{
		GetVcdw((VcdwHandle*)((nint)self + 4)).raise_VcdSessionEnded();
		bool result = true;
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool OnVcdFilesAdded(ConverterVcdwNative* self)
	{
		GetVcdw((VcdwHandle*)((nint)self + 4)).raise_VcdFilesAdded();
		bool result = true;
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool OnVcdBurningStarted(ConverterVcdwNative* self)
	{
		GetVcdw((VcdwHandle*)((nint)self + 4)).raise_VcdBurningStarted();
		bool result = true;
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool OnVcdBurningEnded(ConverterVcdwNative* self)
	{
		GetVcdw((VcdwHandle*)((nint)self + 4)).raise_VcdBurningEnded();
		bool result = true;
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool OnVcdRippingStarted(ConverterVcdwNative* self)
	{
		GetVcdw((VcdwHandle*)((nint)self + 4)).raise_VcdRippingStarted();
		bool result = true;
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool OnVcdRippingEnded(ConverterVcdwNative* self)
	{
		GetVcdw((VcdwHandle*)((nint)self + 4)).raise_VcdRippingEnded();
		bool result = true;
		return result;
	}

	/// <summary>
	/// Queues DestroyPostDllMain to run at exit through the managed exit list; any failure result
	/// from _atexit_m is ignored.
	/// </summary>
	internal unsafe static void RegisterExitHandler()
	{
		delegate*<void> exitHandler = &DestroyPostDllMain;
		_atexit_m(exitHandler);
	}

	/// <summary>
	/// The config wrappers copy the native key into a managed string and make one call on the
	/// shared Config instance per access.
	/// </summary>
	internal unsafe static void ConfigSet(ATL.CStringT* key, int value)
	{
		BelsaTra.BaseServicesNet.Config.Instance.Set(new string(StringGetChars((ATL.CSimpleStringT*)key)), value);
	}

	internal unsafe static void ConfigSet(ATL.CStringT* key, [MarshalAs(UnmanagedType.U1)] bool value)
	{
		BelsaTra.BaseServicesNet.Config.Instance.Set(new string(StringGetChars((ATL.CSimpleStringT*)key)), value);
	}

	/// <summary>
	/// Reads the key as an int from the shared config.
	/// </summary>
	internal unsafe static int ConfigGetInt(ATL.CStringT* key)
	{
		int result = BelsaTra.BaseServicesNet.Config.Instance.GetInt(new string(StringGetChars((ATL.CSimpleStringT*)key)));
		return result;
	}

	/// <summary>
	/// Reads the key as a double from the shared config.
	/// </summary>
	internal unsafe static double ConfigGetDouble(ATL.CStringT* key)
	{
		double result = BelsaTra.BaseServicesNet.Config.Instance.GetDouble(new string(StringGetChars((ATL.CSimpleStringT*)key)));
		return result;
	}

	/// <summary>
	/// Reads the key as a flag from the shared config.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ConfigIs(ATL.CStringT* key)
	{
		bool result = BelsaTra.BaseServicesNet.Config.Instance.Is(new string(StringGetChars((ATL.CSimpleStringT*)key)));
		return result;
	}

	/// <summary>
	/// The first word records whether the module is a DLL, and the second holds its instance
	/// handle. Only for a DLL is the internal entry called with reason 1, the Windows code for
	/// process attach.
	/// </summary>
	internal unsafe static PostDllMain* PostDllMainConstruct(PostDllMain* self)
	{
		*(int*)self = 0;
		*(int*)self = AfxIsModuleDll();
		HINSTANCE__* instance = AfxGetInstanceHandleHelper();
		*(int*)((nint)self + 4) = (int)instance;
		if (*(int*)self != 0)
		{
			InternalDllMain(instance, 1u, null);
		}
		return self;
	}

	/// <summary>
	/// Calls the internal entry with reason 0, the code for process detach, using the stored
	/// instance. This again happens only for a DLL, so attach and detach calls pair up.
	/// </summary>
	internal unsafe static void PostDllMainDestroy(PostDllMain* self)
	{
		if (*(int*)self != 0)
		{
			InternalDllMain((HINSTANCE__*)(*(int*)((nint)self + 4)), 0u, null);
		}
	}

	/// <summary>
	/// Sends a process-attach call to RawDllMain with a null module and null reserved argument.
	/// </summary>
	internal unsafe static PostRawDllMain* PostRawDllMainConstruct(PostRawDllMain* self)
	{
		RawDllMain(null, 1u, null);
		return self;
	}

	/// <summary>
	/// Attaches immediately and schedules ExitRawDllMain, so the matching detach runs at exit.
	/// </summary>
	internal unsafe static void InitRawDllMain()
	{
		RawDllMain(null, 1u, null);
		delegate*<void> exitHandler = &ExitRawDllMain;
		_atexit_m(exitHandler);
	}

	internal unsafe static void ExitRawDllMain()
	{
		RawDllMain(null, 0u, null);
	}

	/// <summary>
	/// Used when cleanup after a failed load fails as well; the thrown exception carries both the
	/// original and the nested exception.
	/// </summary>
	internal static void ThrowNestedModuleLoadException(Exception innerException, Exception nestedException)
	{
		throw new CrtImplementationDetails.ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
	}

	/// <summary>
	/// Raised after a failed load, with the message the language support held at that moment.
	/// </summary>
	internal static void ThrowModuleLoadException(string errorMessage)
	{
		throw new CrtImplementationDetails.ModuleLoadException(errorMessage);
	}

	internal static void ThrowModuleLoadException(string errorMessage, Exception innerException)
	{
		throw new CrtImplementationDetails.ModuleLoadException(errorMessage, innerException);
	}

	/// <summary>
	/// Adds handler to the module uninitializer's list.
	/// </summary>
	internal static void RegisterModuleUninitializer(EventHandler handler)
	{
		CrtImplementationDetails.ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
	}

	/// <summary>
	/// Builds a Guid from the Windows GUID layout: a 4-byte first field, two 2-byte fields and
	/// eight single bytes, read in the machine's byte order.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static Guid ToManagedGuid(_GUID* guid)
	{
		Guid result = new Guid((uint)(*(int*)guid), *(ushort*)((nint)guid + 4), *(ushort*)((nint)guid + 6), *(byte*)((nint)guid + 8), *(byte*)((nint)guid + 9), *(byte*)((nint)guid + 10), *(byte*)((nint)guid + 11), *(byte*)((nint)guid + 12), *(byte*)((nint)guid + 13), *(byte*)((nint)guid + 14), *(byte*)((nint)guid + 15));
		return result;
	}

	/// <summary>
	/// False while the stored entry reason is 0 or 1, the Windows codes for process detach and
	/// attach; true for any higher value.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool __scrt_is_safe_for_managed_code()
	{
		return __scrt_native_dllmain_reason > 1u;
	}

	/// <summary>
	/// Keeps a boxed int alive and returns 0; cookie is never read.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static int KeepAliveCallback(void* cookie)
	{
		GC.KeepAlive(int.MaxValue);
		return 0;
	}

	/// <summary>
	/// Native startup is needed in two cases. Either a per-process part exists and has not run, or
	/// a native part exists, this module has not started it, and the native startup state still
	/// reads not started.
	/// </summary>
	[SecuritySafeCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool NeedsNativeInitialization()
	{
		return (HasPerProcess() && !perProcessInitialized) || (HasNative() && !nativeStartedByModule && __scrt_current_native_startup_state == __scrt_native_startup_state.__scrt_native_startup_not_started);
	}

	/// <summary>
	/// Returns nativeInitialized as it is stored.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsNativeInitialized()
	{
		return nativeInitialized;
	}

	/// <summary>
	/// Each Reset method returns one state field to its starting value and touches nothing else;
	/// the progress fields go back to 0.
	/// </summary>
	internal static void ResetInitialized()
	{
		initialized = 0;
	}

	internal static void ResetUninitialized()
	{
		uninitialized = 0;
	}

	internal static void ResetIsDefaultDomain()
	{
		isDefaultDomain = false;
	}

	internal static void ResetPerAppDomainProgress()
	{
		perAppDomainProgress = 0;
	}

	internal static void ResetPerProcessProgress()
	{
		perProcessProgress = 0;
	}

	internal static void ResetVtablesProgress()
	{
		vtablesProgress = 0;
	}

	internal static void ResetNativeProgress()
	{
		nativeProgress = 0;
	}

	/// <summary>
	/// Sets the message that a failure in this step would carry, then keeps the default domain
	/// alive.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static void InitializeDefaultAppDomain(CrtImplementationDetails.LanguageSupport* self)
	{
		SetMessageString((MessageHandle*)self, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
		KeepAliveInDefaultDomain();
	}

	/// <summary>
	/// Runs the per-domain exit callbacks.
	/// </summary>
	[SecurityCritical]
	internal static void AppExitCallback()
	{
		_app_exit_callback();
	}

	/// <summary>
	/// Runs the exit callbacks and marks per-process state as not done. Only when C runtime
	/// teardown is owed does it call _cexit, reset the startup state to not started and clear the
	/// flag. After that, a later NeedsNativeInitialization check sees native startup as needed
	/// again. Always returns 0.
	/// </summary>
	[SecurityCritical]
	internal unsafe static int DefaultDomainExitCallback(void* cookie)
	{
		_exit_callback();
		perProcessInitialized = false;
		if (needsCExit)
		{
			_cexit();
			__scrt_current_native_startup_state = __scrt_native_startup_state.__scrt_native_startup_not_started;
			needsCExit = false;
		}
		nativeStartedByModule = false;
		return 0;
	}

	/// <summary>
	/// Tears down at most once. It needs the module to be initialized, and the exchange lets
	/// through only the first caller that finds uninitialized at 0. The decrement decides whether
	/// this was the last domain. The per-domain callbacks run in either case, and the
	/// default-domain exit runs only for the last domain.
	/// </summary>
	[SecurityCritical]
	[PrePrepareMethod]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal static void DomainUnload(object sender, EventArgs eventArgs)
	{
		if (initialized != 0 && Interlocked.Exchange(ref uninitialized, 1) == 0)
		{
			bool lastDomain = Interlocked.Decrement(ref domainCount) == 0;
			AppExitCallback();
			if (lastDomain)
			{
				ExitInDefaultDomain();
			}
		}
	}

	/// <summary>
	/// Undoes one LanguageSupportInitialize after a failed load, with the same decrement and exit
	/// steps as DomainUnload but without the once-only guard. Anything thrown here is wrapped
	/// together with the original failure; for a RuntimeWrappedException, null is passed as the
	/// nested exception.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal unsafe static void Cleanup(CrtImplementationDetails.LanguageSupport* self, Exception innerException)
	{
		try
		{
			bool lastDomain = Interlocked.Decrement(ref domainCount) == 0;
			AppExitCallback();
			if (lastDomain)
			{
				ExitInDefaultDomain();
			}
		}
		catch (RuntimeWrappedException)
		{
			ThrowNestedModuleLoadException(innerException, null);
		}
		catch (Exception nestedException)
		{
			ThrowNestedModuleLoadException(innerException, nestedException);
		}
	}

	/// <summary>
	/// The struct's first word is the message handle slot, and construction only allocates it.
	/// </summary>
	[SecurityCritical]
	internal unsafe static CrtImplementationDetails.LanguageSupport* LanguageSupportConstruct(CrtImplementationDetails.LanguageSupport* self)
	{
		AllocMessageHandle((MessageHandle*)self);
		return self;
	}

	/// <summary>
	/// Frees the message handle; the message must not be read after this.
	/// </summary>
	[SecurityCritical]
	internal unsafe static void LanguageSupportDestroy(CrtImplementationDetails.LanguageSupport* self)
	{
		FreeMessageHandle((MessageHandle*)self);
	}

	/// <summary>
	/// Sets the default failure message, counts this domain, then runs module setup. On failure,
	/// the count is undone only if it was made, and the module load exception carries the message
	/// that was stored when setup failed.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal unsafe static void LanguageSupportInitialize(CrtImplementationDetails.LanguageSupport* self)
	{
		bool countIncremented = false;
		RuntimeHelpers.PrepareConstrainedRegions();
		try
		{
			SetMessageString((MessageHandle*)self, "The C++ module failed to load.\n");
			// The increment and the flag are set in the finally block of an empty try inside a
			// constrained region. A thread abort therefore cannot land between them and leave
			// domainCount raised while the flag is still false.
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
			}
			finally
			{
				Interlocked.Increment(ref domainCount);
				countIncremented = true;
			}
			// The catch blocks read the message back from the handle, so the text stored at the
			// moment of failure is the one reported.
			InitializeModule(self);
		}
		catch (RuntimeWrappedException)
		{
			if (countIncremented)
			{
				Cleanup(self, null);
			}
			ThrowModuleLoadException(GetMessageString((MessageHandle*)self), null);
		}
		catch (Exception e)
		{
			if (countIncremented)
			{
				Cleanup(self, e);
			}
			ThrowModuleLoadException(GetMessageString((MessageHandle*)self), e);
		}
	}

	/// <summary>
	/// Returns the current failure text stored in the message slot.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static string GetMessageString(MessageHandle* self)
	{
		nint address = new IntPtr(*(int*)self);
		GCHandle gCHandle = (GCHandle)address;
		return (string)gCHandle.Target;
	}

	/// <summary>
	/// Replaces the failure text and keeps the same handle.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static MessageHandle* SetMessageString(MessageHandle* self, string value)
	{
		nint address = new IntPtr(*(int*)self);
		GCHandle gCHandle = (GCHandle)address;
		gCHandle.Target = (object)value;
		return self;
	}

	/// <summary>
	/// Frees the message handle and zeroes its word.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void FreeMessageHandle(MessageHandle* self)
	{
		nint address = new IntPtr(*(int*)self);
		GCHandle gCHandle = (GCHandle)address;
		gCHandle.Free();
		*(int*)self = 0;
	}

	/// <summary>
	/// Creates the message slot with a null text; LanguageSupportInitialize fills it before
	/// anything can fail.
	/// </summary>
	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal unsafe static MessageHandle* AllocMessageHandle(MessageHandle* self)
	{
		IntPtr handle = (IntPtr)GCHandle.Alloc(null);
		*(int*)self = (int)handle.ToPointer();
		return self;
	}

	/// <summary>
	/// Returns the lock's GCHandle boxed as a ValueType, or null when no handle value is stored.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static ValueType GetLockHandle()
	{
		ValueType result;
		if (lockHandle != null)
		{
			IntPtr value = new IntPtr(lockHandle);
			result = (ValueType)GCHandle.FromIntPtr(value);
		}
		else
		{
			result = null;
		}
		return result;
	}

	/// <summary>
	/// Clears the stored value, then has AllocLockHandle make a handle for value.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void SetLockObject(object value)
	{
		lockHandle = null;
		AllocLockHandle(value);
	}

	/// <summary>
	/// The lock counts as initialized exactly when GetLockObject returns an object.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsLockInitialized()
	{
		return GetLockObject() != null;
	}

	/// <summary>
	/// Creates the lock object on first use and counts one more user. The first call makes the
	/// object and leaves the count at 1; a second call raises it to 2.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void AddLockRef()
	{
		if (!IsLockInitialized())
		{
			SetLockObject(new object());
			lockRefCount = 0;
		}
		lockRefCount++;
	}

	/// <summary>
	/// Drops one user; when the count reaches 0, FreeLockHandle releases the lock's handle.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void RemoveLockRef()
	{
		lockRefCount--;
		if (lockRefCount == 0)
		{
			FreeLockHandle();
		}
	}

	/// <summary>
	/// Blocks on the shared lock object with Monitor. Each EnterLock must be matched by an ExitLock
	/// on the same thread.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void EnterLock()
	{
		Monitor.Enter(GetLockObject());
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void ExitLock()
	{
		Monitor.Exit(GetLockObject());
	}

	/// <summary>
	/// Enters only when a lock exists; with no lock it returns false without blocking.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool TryEnterLock()
	{
		bool result = false;
		if (IsLockInitialized())
		{
			EnterLock();
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Exits only when a lock exists; callers pair it with a successful TryEnterLock.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool TryExitLock()
	{
		bool result = false;
		if (IsLockInitialized())
		{
			ExitLock();
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Adds a reference and reports whether a lock now exists; callers compare the result with
	/// true.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool InitializeLock()
	{
		AddLockRef();
		return IsLockInitialized();
	}

	/// <summary>
	/// Gives back the reference that InitializeLock took.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void FinalizeLock()
	{
		RemoveLockRef();
	}

	/// <summary>
	/// Appends func to an exit list whose begin pointer, end pointer and size the caller passes by
	/// address. Under the lock it decodes both pointers, grows the block when the list is full,
	/// stores func at the end and writes both pointers back encoded. Returns 0 once func is stored,
	/// and -1 for a null func, a missing lock or a failed allocation.
	/// </summary>
	[SecurityCritical]
	internal unsafe static int _atexit_helper(delegate*<void> func, uint* __pexit_list_size, void*** __ponexitend_e, void*** __ponexitbegin_e)
	{
		bool lockExpected = true;
		delegate*<void> registered = null;
		if (func == null)
		{
			return -1;
		}
		if (TryEnterLock() == lockExpected)
		{
			try
			{
				try
				{
					// The list pointers are kept encoded with EncodePointer, so they are decoded
					// before use and encoded again before being stored.
					void** begin = (void**)DecodePointer(*__ponexitbegin_e);
					void** end = (void**)DecodePointer(*__ponexitend_e);
					int usedBytes = (int)((nint)end - (nint)begin);
					// The list grows when the used entries reach the capacity. For example, with a
					// size of 32 and 32 entries used, 31 is less than 32, so it grows.
					if (*__pexit_list_size - 1u < (uint)usedBytes / (uint)sizeof(void*))
					{
						try
						{
							uint currentBytes = *__pexit_list_size * (uint)sizeof(void*);
							uint growBytes;
							// Growth doubles the byte size up to a step of 512 entries; for example
							// 32 entries (256 bytes of 8-byte pointers) grow to 512 bytes, then 1024.
							if (currentBytes < 512u * (uint)sizeof(void*))
							{
								growBytes = currentBytes;
							}
							else
							{
								growBytes = 512u * (uint)sizeof(void*);
							}
							// ReAllocHGlobal can move the block, so end is rebuilt from the used
							// byte count instead of being kept.
							IntPtr newBlock = Marshal.ReAllocHGlobal(new IntPtr(begin), new IntPtr((int)(currentBytes + growBytes)));
							end = (void**)((nint)newBlock.ToPointer() + usedBytes);
							begin = (void**)newBlock.ToPointer();
							uint listSize = *__pexit_list_size;
							uint growEntries;
							// Capacity grows by the smaller of its current size and 512 entries:
							// 32 becomes 64, and 600 becomes 1112.
							if (512u < listSize)
							{
								growEntries = 512u;
							}
							else
							{
								growEntries = listSize;
							}
							*__pexit_list_size = listSize + growEntries;
						}
						catch (OutOfMemoryException)
						{
							// If the larger block cannot be allocated, a second attempt asks for
							// only 4 more entries, and end keeps its distance from the old begin.
							IntPtr newBlock = Marshal.ReAllocHGlobal(new IntPtr(begin), new IntPtr((int)((*__pexit_list_size + 4u) * (uint)sizeof(void*))));
							end = (void**)((nint)newBlock.ToPointer() - (nint)begin + (nint)end);
							begin = (void**)newBlock.ToPointer();
							*__pexit_list_size = *__pexit_list_size + 4u;
						}
					}
					*end = func;
					end = (void**)((nint)end + sizeof(void*));
					// registered is set only after func is stored, so the return value below tells
					// whether func was added.
					registered = func;
					*__ponexitbegin_e = (void**)EncodePointer(begin);
					*__ponexitend_e = (void**)EncodePointer(end);
				}
				catch (OutOfMemoryException)
				{
				}
			}
			finally
			{
				// The lock is released whether or not the append succeeded.
				TryExitLock();
			}
			if (registered != null)
			{
				return 0;
			}
		}
		return -1;
	}

	/// <summary>
	/// Prepares the module-wide exit list under a new lock reference. The block is allocated, and
	/// begin and end both start at its encoded address, which means the list is empty. Returns 1
	/// when done and 0 when no lock could be set up.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static int _initatexit_m()
	{
		bool lockExpected = true;
		int result = 0;
		if (InitializeLock() == lockExpected)
		{
			// The exit list starts with room for 32 entries of a function pointer's size; that is
			// why the size field is set to 32.
			IntPtr block = Marshal.AllocHGlobal(32 * sizeof(void*));
			__onexitbegin_m = (void**)EncodePointer(block.ToPointer());
			__onexitend_m = __onexitbegin_m;
			__exit_list_size = 32u;
			result = 1;
		}
		return result;
	}

	/// <summary>
	/// Does the same for the per-domain list, but returns 1 even when no lock exists and nothing
	/// was allocated.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static int _initatexit_app_domain()
	{
		bool lockExpected = true;
		if (InitializeLock() == lockExpected)
		{
			IntPtr block = Marshal.AllocHGlobal(32 * sizeof(void*));
			__onexitbegin_app_domain = (void**)EncodePointer(block.ToPointer());
			__onexitend_app_domain = __onexitbegin_app_domain;
			__exit_list_size_app_domain = 32u;
		}
		return 1;
	}

	/// <summary>
	/// Finds this module through a type defined in it.
	/// </summary>
	[DebuggerStepThrough]
	internal static ModuleHandle GetThisModuleHandle()
	{
		return typeof(CrtImplementationDetails.ThisModule).Module.ModuleHandle;
	}

	/// <summary>
	/// The pointer value passed in is a metadata method token, not an address. It is resolved in
	/// this module, and the method's native entry point is returned in its place.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static delegate*<void*> ResolveMethodPointer(delegate*<void*> methodToken)
	{
		ModuleHandle moduleHandle = GetThisModuleHandle();
		RuntimeMethodHandle runtimeMethodHandle = moduleHandle.ResolveMethodHandle((int)methodToken);
		IntPtr functionPointer = runtimeMethodHandle.GetFunctionPointer();
		return (delegate*<void*>)functionPointer.ToPointer();
	}

	/// <summary>
	/// Reads an integer setting named by the section string aha and the key ahc, with a default of
	/// 0. It answers true only when the value is 0, so an absent setting means reporting is on.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ShouldReportCrash()
	{
		bool result;
		int status = GetProfileInt(new string(aha), new string(ahc), 0);
		int isZero;
		if (status == 0)
		{
			isZero = 1;
		}
		else
		{
			isZero = 0;
		}
		result = isZero != 0;
		return result;
	}

	/// <summary>
	/// Makes the same test with the key ahb: crash handling is on when the setting is 0 or absent.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsCrashHandlingEnabled()
	{
		bool result;
		int status = GetProfileInt(new string(aha), new string(ahb), 0);
		int isZero;
		if (status == 0)
		{
			isZero = 1;
		}
		else
		{
			isZero = 0;
		}
		result = isZero != 0;
		return result;
	}

	/// <summary>
	/// As an exception filter, returns 0 so the search for a handler goes on when handling is off
	/// or no report is wanted. Otherwise it passes the exception to crExceptionFilter and then ends
	/// the current process with exit code 1. The assignment of 1 after that runs only if
	/// termination returns.
	/// </summary>
	internal unsafe static int CrashExceptionFilter(uint exceptionCode, _EXCEPTION_POINTERS* pep)
	{
		int result;
		if (!IsCrashHandlingEnabled())
		{
			result = 0;
		}
		else if (ShouldReportCrash())
		{
			crExceptionFilter(exceptionCode, pep);
			TerminateProcess(GetCurrentProcess(), 1u);
			result = 1;
		}
		else
		{
			result = 0;
		}
		return result;
	}
}
