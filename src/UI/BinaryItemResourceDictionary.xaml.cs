using System.Windows;
using Jalvador.BaseLib;

namespace Jalvador.PlugIns.BinaryFileSupport.UI
{
    /// <summary>
    /// Tree-view styles of binary items, looked up in one shared instance when they are asked for.
    /// </summary>
    public partial class BinaryItemResourceDictionary : ResourceDictionary
    {
        public static Style BinaryTreeViewItemStyle => (Style)Singleton<BinaryItemResourceDictionary>.Instance[nameof(BinaryTreeViewItemStyle)];
        public static Style BinaryTreeViewItemStyleInPackage => (Style)Singleton<BinaryItemResourceDictionary>.Instance[nameof(BinaryTreeViewItemStyleInPackage)];

        public BinaryItemResourceDictionary()
        {
            InitializeComponent();
        }
    }
}
