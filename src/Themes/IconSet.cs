using System.Windows;

namespace Jalvador.PlugIns.BinaryFileSupport.Themes
{
    /// <summary>
    /// Resource keys of the plug-in's icons; the images are in <see cref="Theme"/>.
    /// </summary>
    public static class IconSet
    {
        public static ResourceKey BinaryItem { get; } = new ComponentResourceKey(typeof(IconSet), nameof(BinaryItem));
    }
}
