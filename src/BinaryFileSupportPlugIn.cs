/*
 * Registers the binary-file plug-in with the plug-in base, passing one theme and two factories:
 * the binary item factory singleton and a tree view item style factory keyed on the shared binary
 * item descriptor.
 */
using System.Windows;
using Jalvador.BaseLib;
using Jalvador.PlugIns.BinaryFileSupport.Themes;
using Jalvador.PlugIns.BinaryFileSupport.UI;
using Jalvador.PlugIns.BinaryFileSupport.Views;
using Jalvador.SharedLibrary;
using Jalvador.SharedLibrary.UI;

namespace Jalvador.PlugIns.BinaryFileSupport
{
    internal class BinaryFileSupportPlugIn : PlugInBase
    {
        /// <summary>
        /// The style factory gets lambdas rather than styles, so the two resource dictionary
        /// properties are read when the factory calls them, not at construction.
        /// </summary>
        public BinaryFileSupportPlugIn() : base(new[] {Theme.Instance}, new IFactoryBase[] {Singleton<BinaryItemFactory>.Instance, 
        new TreeViewItemStyleFactory(BinaryItemFactory._binaryItemDescriptor, 
                    () => BinaryItemResourceDictionary.BinaryTreeViewItemStyle,
                    () => BinaryItemResourceDictionary.BinaryTreeViewItemStyleInPackage
                          )})
        {            
        }
    }    
}
