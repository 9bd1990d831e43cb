// Stand-in for the host program: the base classes through which a plug-in registers with the host.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using System.Windows;
using System.Windows.Documents;
using Jalvador.BaseLib;
using Jalvador.SharedLibrary.Themes;

namespace Jalvador.SharedLibrary
{
    /// <summary>
    /// Registers the item descriptors with the application under "App.ItemDescriptor".
    /// </summary>
    public abstract class ItemFactoryBase : IFactoryBase
    {
        private readonly IEnumerable<ItemDescriptor> _descriptors;

        protected ItemFactoryBase(IEnumerable<ItemDescriptor> descriptors)
        {
            _descriptors = descriptors;
        }

        public void Register()
        {
            OnRegister();
        }

        public void Unregister()
        {
            OnUnregister();
        }

        protected virtual void OnRegister()
        {
            foreach (var descriptor in _descriptors)
            {
                MPSingletons.App.InstallComponent("App.ItemDescriptor", descriptor.ItemType, descriptor);
            }
        }

        protected virtual void OnUnregister()
        {
            foreach (var descriptor in _descriptors.Reverse())
            {
                MPSingletons.App.UninstallComponent("App.ItemDescriptor", descriptor.ItemType);
            }
        }
    }

    public abstract class PlugInBase
    {
        private readonly IEnumerable<ThemeBase> _themes;
        private readonly IEnumerable<IFactoryBase> _factories;

        protected PlugInBase(IEnumerable<ThemeBase> themes, IEnumerable<IFactoryBase> factories)
        {
            _themes = themes;
            _factories = factories;
        }

        public void Register()
        {
            foreach (var theme in _themes)
            {
                Application.Current.Resources.MergedDictionaries.Add(theme);
            }
            foreach (var factory in _factories)
            {
                factory.Register();
            }
        }

        public void Unregister()
        {
            foreach (var factory in _factories.Reverse())
            {
                factory.Unregister();
            }
            foreach (var theme in _themes.Reverse())
            {
                Application.Current.Resources.MergedDictionaries.Remove(theme);
            }
        }
    }

    public abstract class PlugInInfoBase
    {
        private readonly ResourceManager _resourceManager;
        private readonly string _nameKey;
        private readonly string _descriptionKey;
        private readonly Func<PlugInBase> _plugInFactory;

        protected PlugInInfoBase(ResourceManager resourceManager, string nameKey, string descriptionKey, Func<PlugInBase> plugInFactory, object[] dependencies)
        {
            _resourceManager = resourceManager;
            _nameKey = nameKey;
            _descriptionKey = descriptionKey;
            _plugInFactory = plugInFactory;
        }

        public string FriendlyName => _resourceManager.GetString(_nameKey);
        public string Description => _resourceManager.GetString(_descriptionKey);
        public PlugInBase PlugIn => _plugInFactory();

        public abstract IEnumerable<Block> Acknowledgements { get; }
    }
}

namespace Jalvador.SharedLibrary.UI
{
    /// <summary>
    /// Registered under "App.TreeViewItemStyle" by the descriptor's item type; the style functions run only
    /// when the project tree asks for a style.
    /// </summary>
    public class TreeViewItemStyleFactory : IFactoryBase
    {
        private readonly ItemDescriptor _descriptor;
        private readonly Func<Style> _style;
        private readonly Func<Style> _styleInPackage;

        public TreeViewItemStyleFactory(ItemDescriptor descriptor, Func<Style> style, Func<Style> styleInPackage)
        {
            _descriptor = descriptor;
            _style = style;
            _styleInPackage = styleInPackage;
        }

        public Style GetStyle(bool inPackage)
        {
            return inPackage ? _styleInPackage() : _style();
        }

        public void Register()
        {
            MPSingletons.App.InstallComponent("App.TreeViewItemStyle", _descriptor.ItemType, this);
        }

        public void Unregister()
        {
            MPSingletons.App.UninstallComponent("App.TreeViewItemStyle", _descriptor.ItemType);
        }
    }
}
