using Jalvador.BaseLib;
using Jalvador.SharedLibrary.Themes;

namespace Jalvador.PlugIns.BinaryFileSupport.Themes
{
    /// <summary>
    /// The plug-in's theme, merged into the application's resources when the plug-in registers.
    /// </summary>
    public partial class Theme : ThemeBase
    {
        public static Theme Instance => Singleton<Theme>.Instance;

        public Theme()
        {
            InitializeComponent();
        }
    }
}
