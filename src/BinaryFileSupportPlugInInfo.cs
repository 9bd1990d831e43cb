/*
 * Describes the plug-in to the host: the name and description are looked up by resource key in the
 * localized resources, and the plug-in instance is supplied through a delegate that returns its
 * singleton.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Documents;
using Jalvador.BaseLib;
using Jalvador.PlugIns.BinaryFileSupport.Properties;
using Jalvador.SharedLibrary;

namespace Jalvador.PlugIns.BinaryFileSupport
{
    public class BinaryFileSupportPlugInInfo : PlugInInfoBase
    {
        public override IEnumerable<Block> Acknowledgements => null;
        public BinaryFileSupportPlugInInfo()
            :base(Localizable.ResourceManager, nameof(Localizable.FriendlyName), nameof(Localizable.Description), () => Singleton<BinaryFileSupportPlugIn>.Instance, new object[0])
        {            
        }


    }
}
