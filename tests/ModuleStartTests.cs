/*
 * Tests the module's start and unload: its progress stages, the exit list, cleanup after a failed
 * load, DllMain notifications, resolving a method token, and the crash filter. Module1's static
 * state carries over between tests. For that reason, the unload test starts the module again
 * before it returns. The static fields here record the order in which exit handlers run, and they
 * make one handler fail only the first time it is called.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using Microsoft.Win32;
using Xunit;

public unsafe class ModuleStartTests
{
	/// <summary>
	/// First adds 1 and Second adds 2, so this list shows the order in which exit handlers ran.
	/// </summary>
	private static readonly List<int> ran = new List<int>();

	private static bool failExit = true;

	private static void First()
	{
		ran.Add(1);
	}

	private static void Second()
	{
		ran.Add(2);
	}

	/// <summary>
	/// Clears failExit before throwing, so only the first call fails.
	/// </summary>
	private static void FailOnce()
	{
		if (failExit)
		{
			failExit = false;
			throw new InvalidOperationException("exit handler failed");
		}
	}

	[Fact]
	public void TheModuleStartRunsEveryStage()
	{
		// Native, per-process and per-app-domain stages must all be finished once the module has
		// loaded.
		Assert.Equal(new[] { CrtImplementationDetails.Progress.Finished, CrtImplementationDetails.Progress.Finished, CrtImplementationDetails.Progress.Finished }, new[] { Module1.nativeProgress, Module1.perProcessProgress, Module1.perAppDomainProgress });
		Assert.Equal(1, Module1.initialized);
		Assert.True(Module1.isDefaultDomain);
		Assert.True(Module1.IsNativeInitialized());
		Assert.False(Module1.NeedsNativeInitialization());
		// The most recent raw DllMain call carried reason 1, and the module instance appears with
		// reason 1 among the internal calls.
		Assert.Equal(1u, Module1.rawDllMainCalls.Last());
		Assert.Contains(((long)Module1.moduleInstance, 1u), Module1.internalDllMainCalls);
	}

	[Fact]
	public void UnloadRunsTheExitListsOnceNewestFirstAndTheModuleStartsAgain()
	{
		ran.Clear();
		List<int> registered = new List<int>();
		// Registers 40 handlers: i=1, 4, 7 and so on register First, all others Second, for
		// example i=0 gives Second and i=1 gives First.
		for (int i = 0; i < 40; i++)
		{
			delegate*<void> handler = (i % 3 == 1) ? &First : &Second;
			Assert.Equal(0, Module1._atexit_m(handler));
			registered.Add((i % 3 == 1) ? 1 : 2);
		}
		// A null handler is rejected with -1 and is not added to the list.
		Assert.Equal(-1, Module1._atexit_m(null));
		int rawCalls = Module1.rawDllMainCalls.Count;
		int internalCalls = Module1.internalDllMainCalls.Count;

		Module1.DomainUnload(null, EventArgs.Empty);
		// The second unload must add nothing: ran matches a single run, and only one reason-0
		// DllMain call follows.
		Module1.DomainUnload(null, EventArgs.Empty);

		// Handlers run newest first, so the expected order is the registration order reversed.
		registered.Reverse();
		Assert.Equal(registered, ran);
		Assert.Equal(new[] { 0u }, Module1.rawDllMainCalls.Skip(rawCalls));
		Assert.Equal(new[] { ((long)Module1.moduleInstance, 0u) }, Module1.internalDllMainCalls.Skip(internalCalls));
		// After unload, the lock cannot be taken, new handlers get -1, and the module needs native
		// initialization again.
		Assert.False(Module1.TryEnterLock());
		Assert.Equal(-1, Module1._atexit_m(&First));
		Assert.True(Module1.NeedsNativeInitialization());

		// Resetting both flags and running construct, initialize and destroy starts the module
		// again, so later tests see it loaded.
		Module1.ResetInitialized();
		Module1.ResetUninitialized();
		CrtImplementationDetails.LanguageSupport support;
		Module1.LanguageSupportConstruct(&support);
		Module1.LanguageSupportInitialize(&support);
		Module1.LanguageSupportDestroy(&support);

		Assert.False(Module1.NeedsNativeInitialization());
		Assert.True(Module1.TryEnterLock());
		Assert.True(Module1.TryExitLock());
	}

	[Fact]
	public void AFailureWhileCleaningUpAFailedLoadThrowsTheNestedLoadException()
	{
		// Pinning the app-domain exit list fields lets _atexit_helper update the size and the
		// begin and end pointers in place.
		fixed (uint* size = &Module1.__exit_list_size_app_domain)
		fixed (void*** end = &Module1.__onexitend_app_domain)
		fixed (void*** begin = &Module1.__onexitbegin_app_domain)
		{
			Assert.Equal(0, Module1._atexit_helper(&FailOnce, size, end, begin));
		}
		Exception loadFailure = new Exception("load failed");
		CrtImplementationDetails.LanguageSupport* support = (CrtImplementationDetails.LanguageSupport*)Module1.OperatorNew((uint)sizeof(CrtImplementationDetails.LanguageSupport));
		Module1.LanguageSupportConstruct(support);
		// Cleanup takes back the count that a failed load had raised.
		Interlocked.Increment(ref Module1.domainCount);

		// Cleanup runs the exit list, where FailOnce throws; the result wraps the load failure as
		// InnerException and the handler's error as NestedException.
		CrtImplementationDetails.ModuleLoadExceptionHandlerException failure = Assert.Throws<CrtImplementationDetails.ModuleLoadExceptionHandlerException>(() => Module1.Cleanup(support, loadFailure));

		Module1.LanguageSupportDestroy(support);
		Assert.StartsWith("A nested exception occurred", failure.Message);
		Assert.Same(loadFailure, failure.InnerException);
		Assert.Equal("exit handler failed", failure.NestedException.Message);
	}

	[Fact]
	public void PostDllMainSendsAttachAndDetachOnlyForADll()
	{
		PostDllMain* post = (PostDllMain*)Module1.OperatorNew((uint)sizeof(PostDllMain));
		int before = Module1.internalDllMainCalls.Count;

		// With isModuleDll at 1, construct sends attach (1) and destroy sends detach (0); at 0
		// nothing is sent, so only two entries appear.
		Module1.PostDllMainDestroy(Module1.PostDllMainConstruct(post));
		Module1.isModuleDll = 0;
		Module1.PostDllMainDestroy(Module1.PostDllMainConstruct(post));
		Module1.isModuleDll = 1;

		long instance = (long)Module1.moduleInstance;
		Assert.Equal(new[] { (instance, 1u), (instance, 0u) }, Module1.internalDllMainCalls.Skip(before));
	}

	[Fact]
	public void AMethodTokenResolvesToACallablePointer()
	{
		// Takes the metadata token of the non-public static GetUpdateInterval, which
		// ResolveMethodPointer turns into a callable function pointer.
		int token = typeof(Module1).GetMethod(nameof(Module1.GetUpdateInterval), BindingFlags.Static | BindingFlags.NonPublic).MetadataToken;

		delegate*<void*> pointer = Module1.ResolveMethodPointer((delegate*<void*>)token);

		// Called with a null object pointer, the resolved method returns 300.0.
		Assert.Equal(300.0, ((delegate*<ConverterBusinessLogicNative*, double>)pointer)(null));
	}

	[Fact]
	public void TheCrashFilterPassesWhenOffAndReportsAndEndsTheProcessWhenOn()
	{
		// The crash settings' section and entry are the module's hidden strings.
		Registry.CurrentUser.SetValue("", 1);
		try
		{
			// With the setting written, the filter returns 0 and the process carries on.
			Assert.Equal(0, Module1.CrashExceptionFilter(0xC0000005u, null));
		}
		finally
		{
			Registry.CurrentUser.DeleteValue("");
		}

		// Runs this test assembly under mono, so Native.Main calls the filter in a child process
		// after the setting has been deleted; the child must exit with 1.
		ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + typeof(Native).Assembly.Location + "\"") { UseShellExecute = false, RedirectStandardError = true };
		using (Process child = Process.Start(start))
		{
			// Reads all of stderr before WaitForExit, so the child cannot stall on a full pipe.
			string report = child.StandardError.ReadToEnd();
			child.WaitForExit();
			Assert.Equal(1, child.ExitCode);
			Assert.Contains("Crash report: exception code C0000005", report);
		}
	}
}
