/*
 * Registers the single binary item descriptor. On registration it installs two application
 * components for binary items: the editor's hibernation manager and a main-window-open handler
 * that does nothing. Unregistering removes both before the base cleanup runs.
 */
using Jalvador.BaseLib;
using Jalvador.PlugIns.BinaryFileSupport.Views;
using Jalvador.SharedLibrary;
using Jalvador.SharedLibrary.UI;

namespace Jalvador.PlugIns.BinaryFileSupport
{
    internal class BinaryItemFactory : ItemFactoryBase
    {
        /// <summary>
        /// A shared static instance, also used by the tree view style factory and by GetItemCRC to
        /// build file names.
        /// </summary>
        public static BinaryItemDescriptor _binaryItemDescriptor = new BinaryItemDescriptor();

        public BinaryItemFactory() : base(new[] { _binaryItemDescriptor })
        {
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            // Install App.component to request item hibernation
            IApplication app = MPSingletons.App;
            app.InstallComponent("App.ProjectItemHibernation", "BinaryItem", Singleton<BinaryItemEditor.HibernationManager>.Instance);
            app.InstallComponent("App.MainWindowOpen", BinaryItem._itemType, (MainWindowOpenDelegate)(OnMainWindowOpened));
        }
        
        protected override void OnUnregister()
        {
            IApplication app = MPSingletons.App;
            app.UninstallComponent("App.MainWindowOpen", BinaryItem._itemType);
            app.UninstallComponent("App.ProjectItemHibernation", "BinaryItem");
            base.OnUnregister();
        }

        private void OnMainWindowOpened(IMainWindow mw, bool open)
        {
        }
    }
}
