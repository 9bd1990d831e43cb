// Stand-in for the host program: the interfaces, enums and small types of the host SDK that the plug-in uses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Xml.Linq;
using Jalvador.CommunicationsLibrary;

namespace Jalvador.SharedLibrary
{
    public delegate void MainWindowOpenDelegate(IMainWindow mainWindow, bool open);

    public static class MPSingletons
    {
        public static IApplication App { get; set; }
        public static IMainWindow MainWindow { get; set; }
    }

    /// <summary>
    /// Components installed by key and name.
    /// </summary>
    public interface IApplication
    {
        void InstallComponent(string key, string name, object component);
        void UninstallComponent(string key, string name);
    }

    public interface IMainWindow
    {
        IProject Project { get; }
        IEnumerable<IDocumentContainer> OpenDocuments { get; }
        void OpenDefaultEditor(IItemBase item);
        void OpenDocumentContent(IHibernatedContent content, bool activate);
        bool SelectItemNameUI(FrameworkElement sender, string title, ref string name, IEnumerable<IItemDescriptorBase> descriptors, ref ProgramStorage_t? storage, bool isNew, SelectItemGroupInfo group);
    }

    public interface IProject
    {
        string Folder { get; }
        T FindItemByName<T>(string name) where T : class, INamedItem;
        void RenameItem(ProjectItemBase item, string name);
    }

    public interface INamedItem
    {
        string ItemName { get; }
    }

    public interface IItemBase
    {
        IItemDescriptorBase Descriptor { get; }
    }

    public interface IProjectItem : IItemBase, INamedItem
    {
    }

    public interface ISubItem
    {
    }

    public interface IItemDescriptorBase
    {
        bool CanBeItemName(IProject project, IItemBase item, string name, out string error);
    }

    public enum ItemOrigin
    {
        User
    }

    public enum ProjectItemSyncAction
    {
    }

    public enum CheckOnUpload
    {
        None
    }

    [Flags]
    public enum ProjectItemTypeCapabilities
    {
        Rename = 1,
        Suffix = 2,
        CompareToDevice = 4,
        GetFromDevice = 8,
        SendToDevice = 16,
        Removable = 32
    }

    public class EditorOpenArgs
    {
    }

    public class SelectItemGroupInfo
    {
        public SelectItemGroupInfo(bool canChangeGroup, string group)
        {
        }
    }

    public class ProjectItemLoadFailedException : Exception
    {
        public ProjectItemLoadFailedException(IProjectItem item, string message, Exception inner)
            : base(item.ItemName + ": " + message, inner)
        {
        }
    }

    public interface IDocumentContainer
    {
        string Title { get; set; }
        object Content { get; set; }
        void Activate();
        void Install();
        void Close();
    }

    public interface IDocumentControl
    {
        IDocumentContainer Container { get; }
        IInputElement DefaultFocusedElement { get; }
        bool SaveDocument(bool messageOnError);
        IToolBarContainer ToolBars { get; }
        IDocumentControlSettings Settings { get; }
        IEnumerable DataPath { get; }
    }

    public interface IHelp
    {
        string HelpKeyword { get; }
    }

    public interface IToolBarContainer
    {
    }

    public interface IDocumentControlSettings
    {
    }

    public interface IDocumentContentSerializer
    {
    }

    public interface IItemPreviewFactory
    {
    }

    /// <summary>
    /// Makes the saved state of an editor and reopens the editor from it.
    /// </summary>
    public interface IHibernationManager
    {
        string EditorTitle { get; }
        ResourceKey EditorIconKey { get; }
        IHibernatedContent CreateHibernation(XElement element);
        IHibernatedContent CreateHibernation(IDocumentControl parameter);
        IHibernatedContent CreateHibernation(IItemBase program, EditorOpenArgs args);
        bool IsHibernatorOf(IDocumentControl doc);
        bool IsDefaultEditorFor(IItemBase item, EditorOpenArgs args);
        bool IsEditorFor(IItemDescriptorBase item);
        bool IsTextEditor { get; }
        IDocumentContentSerializer GetSerializer();
        IItemPreviewFactory ItemPreviewFactory { get; }
    }

    public interface IHibernatedContent
    {
        void FromXml(XElement node);
        XElement ToXml();
        IDocumentControl AwakeIn(IDocumentContainer container, bool activate);
        bool Match(IHibernatedContent obj, out bool completeMatch);
    }

    public static class Extensions
    {
        public static bool IsASCIIPrintable(this char c)
        {
            return c >= 0x20 && c <= 0x7E;
        }

        public static T GetAttributeValueOrDefault<T>(this XElement element, string name, T defaultValue)
        {
            var attribute = element.Attribute(name);
            return attribute == null ? defaultValue : (T)Convert.ChangeType(attribute.Value, typeof(T), CultureInfo.InvariantCulture);
        }

        public static bool IsEditorFor(this IHibernationManager manager, IItemBase item)
        {
            return manager.IsEditorFor(item.Descriptor);
        }
    }
}

namespace Jalvador.SharedLibrary.Properties
{
    public static class Localizable
    {
        public static string ErrEmptyName => "The name must not be empty.";
    }
}

namespace Jalvador.SharedLibrary.Themes
{
    /// <summary>
    /// Base class of a plug-in's theme, merged into the application's resources when the plug-in registers.
    /// </summary>
    public class ThemeBase : ResourceDictionary
    {
    }
}
