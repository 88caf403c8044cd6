/*
 * Runs registered cleanup delegates when the application domain unloads or the process exits. The
 * static constructor builds the single instance, which subscribes its unload method to both
 * events. AddHandler pushes delegates onto the inherited stack under a shared lock, and the unload
 * method walks that stack under the same lock, so the most recently added handler runs first.
 */
using System;
using System.Collections;

namespace RuntimeSupport;

internal class ModuleUninitializer : Stack
{
    private static object @lock;

    internal static ModuleUninitializer _ModuleUninitializer;

    [System.Security.SecurityCritical]
    static ModuleUninitializer()
    {
        // The lock is created before the instance, so it exists before any AddHandler call.
        @lock = new object();
        _ModuleUninitializer = new ModuleUninitializer();
    }

    [System.Security.SecuritySafeCritical]
    private ModuleUninitializer()
    {
        EventHandler handler = SingletonDomainUnload;
        AppDomain.CurrentDomain.DomainUnload += handler;
        AppDomain.CurrentDomain.ProcessExit += handler;
    }

    [System.Security.SecuritySafeCritical]
    internal void AddHandler(System.EventHandler handler)
    {
        bool lockTaken = false;
        System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            System.Threading.Monitor.Enter(@lock, ref lockTaken);
            // Readies the delegate ahead of time for the constrained region it runs in during
            // unload.
            System.Runtime.CompilerServices.RuntimeHelpers.PrepareDelegate(handler);
            this.Push(handler);
        }
        finally
        {
            if (lockTaken) System.Threading.Monitor.Exit(@lock);
        }
    }

    [System.Security.SecurityCritical]
    [System.Runtime.ConstrainedExecution.PrePrepareMethod]
    private void SingletonDomainUnload(object source, EventArgs arguments)
    {
        bool lockTaken = false;
        System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            System.Threading.Monitor.Enter(@lock, ref lockTaken);
            // Handlers are never popped, so if both events fire, each handler runs again. An
            // exception from one handler skips the rest, but the finally block still releases the
            // lock.
            foreach (EventHandler item in this)
            {
                item(source, arguments);
            }
        }
        finally
        {
            if (lockTaken) System.Threading.Monitor.Exit(@lock);
        }
    }
}
