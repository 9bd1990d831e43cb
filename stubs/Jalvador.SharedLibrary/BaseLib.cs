// Stand-in for the host program: the base library types that the plug-in uses.
using System;
using System.ComponentModel;
using System.Diagnostics;

namespace Jalvador.BaseLib
{
    public static class Singleton<T> where T : class, new()
    {
        private static T s_instance;

        public static T Instance => s_instance ?? (s_instance = new T());
    }

    public enum LogMessageType
    {
        Error
    }

    public static class Logger
    {
        public static void LogMessage(LogMessageType type, string message, Exception exception)
        {
            Trace.WriteLine($"{type}: {message} {exception}");
        }
    }

    /// <summary>
    /// What a plug-in registers with the host.
    /// </summary>
    public interface IFactoryBase
    {
        void Register();
        void Unregister();
    }

    public class UserCancelEventArgs : CancelEventArgs
    {
    }
}
