// Strongly typed access to Localizable.resx, in the form the resource generator writes; checked in because
// the WPF markup pass does not see a class generated during the build.
using System.Resources;

namespace Jalvador.PlugIns.BinaryFileSupport.Properties
{
    internal class Localizable
    {
        private static ResourceManager s_resourceManager;

        internal static ResourceManager ResourceManager => s_resourceManager
            ?? (s_resourceManager = new ResourceManager("Jalvador.PlugIns.BinaryFileSupport.Properties.Localizable", typeof(Localizable).Assembly));

        internal static string FriendlyName => ResourceManager.GetString(nameof(FriendlyName));
        internal static string Description => ResourceManager.GetString(nameof(Description));
        internal static string StrBinaryItem => ResourceManager.GetString(nameof(StrBinaryItem));
        internal static string TitleRenameBinaryFile => ResourceManager.GetString(nameof(TitleRenameBinaryFile));
        internal static string StrEditor => ResourceManager.GetString(nameof(StrEditor));
    }
}
