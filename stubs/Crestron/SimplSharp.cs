// Stand-in for part of the Crestron SIMPL# runtime (Crestron.SimplSharp), which no registry serves:
// only what the two SIMPL+ module files call, over .NET's own primitives.
using System;
using System.Net;
using System.Threading;

namespace Crestron.SimplSharp
{
    public class CCriticalSection
    {
    }

    public class CEvent
    {
        readonly EventWaitHandle handle = new EventWaitHandle(false, EventResetMode.AutoReset);

        public void Close() { handle.Close(); }
        public bool Reset() { return handle.Reset(); }
        public bool Set() { return handle.Set(); }
        public bool Wait(int timeOutInMs) { return handle.WaitOne(timeOutInMs); }
    }

    public class CMutex
    {
        readonly Mutex mutex = new Mutex();

        public void Close() { mutex.Close(); }
        public void ReleaseMutex() { mutex.ReleaseMutex(); }
        public bool WaitForMutex() { return mutex.WaitOne(); }
    }

    public static class InitialParametersClass
    {
        // How the program's sockets turn a host name or address into addresses; a module's SocketInfo gives it.
        public static Func<string, IPAddress[]> ResolveHostName;
    }
}
