// Stand-in for the host program: the controller (a motion controller, a device) and its program types.
using Jalvador.SharedLibrary;

namespace Jalvador.CommunicationsLibrary
{
    public enum ProgramType_t
    {
        TYPE_BINARY
    }

    public enum ProgramStorage_t
    {
        STORAGE_CSEG
    }

    public interface IController
    {
        IMainWindow MainWindow { get; }
        bool IsConnected { get; }
        bool IsSynchronized { get; }
    }
}
