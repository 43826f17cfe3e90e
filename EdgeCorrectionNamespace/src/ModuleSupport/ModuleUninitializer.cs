 /*
  * Keeps one process-wide stack of EventHandler callbacks and runs them all when the current
  * AppDomain unloads or the process exits. The static constructor creates the only instance, and
  * that instance's constructor subscribes its unload method to both events. AddHandler pushes
  * callbacks and the unload method walks them, both under one shared static lock. Stack enumerates
  * from the top, so callbacks run newest first.
  */
 using System;
 using System.Collections;
 using System.Runtime.CompilerServices;
 using System.Runtime.ConstrainedExecution;
 using System.Runtime.Serialization;
 using System.Security;
 using System.Threading;

namespace ModuleSupport
{
	internal class ModuleUninitializer : Stack
	{
		/// <summary>
		/// Guards the stack between AddHandler and the unload callback, which can run on different
		/// threads.
		/// </summary>
		private static object @lock;
		internal static ModuleUninitializer _ModuleUninitializer;
		[SecurityCritical]
		static ModuleUninitializer()
		{
			@lock = new object();
			ModuleUninitializer._ModuleUninitializer = new ModuleUninitializer();
		}

		[SecuritySafeCritical]
		private ModuleUninitializer()
		{
			EventHandler value = new EventHandler(this.SingletonDomainUnload);
			AppDomain.CurrentDomain.DomainUnload += value;
			AppDomain.CurrentDomain.ProcessExit += value;
		}

		[SecuritySafeCritical]
		internal void AddHandler(EventHandler handler)
		{
			// The finally block releases the lock only if Monitor.Enter actually acquired it.
			bool lockTaken = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				RuntimeHelpers.PrepareConstrainedRegions();
				Monitor.Enter(@lock, ref lockTaken);
				// Prepares the delegate in advance so it can be invoked during unload without
				// further compilation.
				RuntimeHelpers.PrepareDelegate(handler);
				base.Push(handler);
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(@lock);
				}
			}
		}

		[SecurityCritical]
		[PrePrepareMethod]
		private void SingletonDomainUnload(object source, EventArgs arguments)
		{
			bool lockTaken = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				RuntimeHelpers.PrepareConstrainedRegions();
				Monitor.Enter(@lock, ref lockTaken);
				// Handlers run while the lock is held, and the stack is never popped, so each
				// raise of either event runs every handler pushed so far.
				IEnumerator enumerator = base.GetEnumerator();
				try
				{
					while (enumerator.MoveNext())
					{
						EventHandler eventHandler = (EventHandler)enumerator.Current;
						eventHandler(source, arguments);
					}
				}
				finally
				{
					IDisposable disposable = enumerator as IDisposable;
					if (disposable != null)
					{
						disposable.Dispose();
					}
				}
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(@lock);
				}
			}
		}
	}

	[Serializable]
	internal class OpenMPWithMultipleAppdomainsException : Exception
	{
		/// <summary>
		/// This constructor lets a [Serializable] instance be rebuilt from SerializationInfo.
		/// </summary>
		protected OpenMPWithMultipleAppdomainsException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		public OpenMPWithMultipleAppdomainsException()
		{
		}
	}
}
