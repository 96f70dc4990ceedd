/*
 * Holds the types that module start-up uses: a three-step progress value for the start-up phases,
 * the exceptions that report a failed load, and one uninitializer. The uninitializer hooks both
 * the current domain's unload and the process exit, and on either event it runs the handlers
 * pushed through AddHandler.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

// This module's C++/CLI support: start-up state, load failures and the uninitializer.
namespace CrtImplementationDetails
{
	// The handle of the load-failure message.
	[StructLayout(LayoutKind.Sequential, Size = 4)]
	internal struct LanguageSupport
	{
	}

	/// <summary>
	/// NotStarted is 0; InitializeModule sets each phase to Started before its work and to Finished
	/// after it.
	/// </summary>
	internal enum Progress
	{
		NotStarted,
		Started,
		Finished
	}

	internal class ThisModule
	{
	}

	internal class ModuleLoadException : Exception
	{
		internal ModuleLoadException(string message) : base(message)
		{
		}

		internal ModuleLoadException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}

	internal class ModuleLoadExceptionHandlerException : ModuleLoadException
	{
		/// <summary>
		/// Keeps the exception raised while handling the load failure apart from the first one,
		/// which is the inner exception.
		/// </summary>
		internal ModuleLoadExceptionHandlerException(string message, Exception innerException, Exception nestedException) : base(message, innerException)
		{
			NestedException = nestedException;
		}

		internal Exception NestedException { get; }
	}

	internal class ModuleUninitializer
	{
		/// <summary>
		/// Created when the class is first used; its constructor attaches RunHandlers to both
		/// events.
		/// </summary>
		internal static readonly ModuleUninitializer _ModuleUninitializer = new ModuleUninitializer();

		private readonly Stack<EventHandler> handlers = new Stack<EventHandler>();

		private ModuleUninitializer()
		{
			AppDomain.CurrentDomain.DomainUnload += RunHandlers;
			AppDomain.CurrentDomain.ProcessExit += RunHandlers;
		}

		internal void AddHandler(EventHandler handler)
		{
			lock (handlers)
			{
				// Pushed under the same lock that RunHandlers holds, so no handler is added while
				// another thread drains the stack.
				handlers.Push(handler);
			}
		}

		// Newest first; each handler runs once, whichever of the two events comes first.
		private void RunHandlers(object sender, EventArgs e)
		{
			lock (handlers)
			{
				while (handlers.Count != 0)
				{
					// Each handler is popped before it is called; since the lock is re-entrant, a
					// handler that calls AddHandler on the same thread has its new handler run in
					// this same loop.
					handlers.Pop()(sender, e);
				}
			}
		}
	}
}
