/*
 * Displays the bytes of a project binary item as a hex dump with a matching printable-character
 * preview, inside a document container of the host window. Setting Item rebuilds both strings and
 * raises change notifications, which the XAML picks up because the control is its own DataContext.
 * Opening goes through the nested Hibernated record, which holds only the item name.
 * RequestOpenEditor hands one to the main window, and AwakeIn and InstallInDocumentContent turn
 * the name back into an item, skip names that already have an open editor, and place a new editor
 * in the container. HibernationManager lets the host build these records from XML, from an open
 * editor, or from an item with a binary descriptor.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using Jalvador.PlugIns.BinaryFileSupport.Properties;
using Jalvador.SharedLibrary;

namespace Jalvador.PlugIns.BinaryFileSupport.Views
{
    public partial class BinaryItemEditor : UserControl, IDocumentControl, INotifyPropertyChanged, IHelp
    {
        /// <summary>
        /// Changed only through Item, so every new item triggers Load.
        /// </summary>
        private BinaryItem _item;
        private IDocumentContainer _container;
        /// <summary>
        /// Results of the last Load, exposed by Data and PreviewData; they stay empty until an item
        /// with data is loaded.
        /// </summary>
        private string _data = string.Empty;
        private string _previewData = string.Empty;
        /// <summary>
        /// These buffers are reused and cleared on each Load; 256 is only their starting capacity.
        /// </summary>
        private StringBuilder _sb = new StringBuilder(256);
        private StringBuilder _sbPreview = new StringBuilder(256);

        public BinaryItem Item
        {
            get => _item;
            set
            {
                // Assigning the current item again does nothing: there is no reload and no
                // notification.
                if (_item != value)
                {
                    _item = value;
                    NotifyPropertyChanged();
                    Load();
                }
            }
        }
        public string Data => _data;
        public string PreviewData => _previewData;

        public string HelpKeyword => "MotionPerfect";

        public BinaryItemEditor()
        {
            // The DataContext is set before InitializeComponent so the XAML bindings resolve
            // against this control's Data, PreviewData and Item.
            DataContext = this;
            InitializeComponent();
        }

        internal static void RequestOpenEditor(IMainWindow mw, BinaryItem item)
        {
            // Only the item name is passed on; the main window later turns the Hibernated back
            // into an editor.
            mw.OpenDocumentContent(new Hibernated(item), true);
        }

        /// <summary>
        /// Returns null when there is no main window, when an open editor already shows an item of
        /// the same name, or when the name no longer finds a BinaryItem in the project.
        /// </summary>
        internal static BinaryItemEditor CreateFromHibernation(Hibernated h)
        {
            var mw = MPSingletons.MainWindow;

            if (mw != null)
            {
                // See if we are already open
                foreach (var de in mw.OpenDocuments)
                {
                    if (de.Content is BinaryItemEditor editor)
                    {
                        var hh = new Hibernated(editor);
                        bool complete;
                        // Match compares names only, so the complete flag adds nothing here.
                        if (hh.Match(h, out complete) == true)
                        {
                            return null; // Already open
                        }
                    }
                }

                var item = mw.Project.FindItemByName<BinaryItem>(h._Name);

                if (item == null)
                {
                    return null; // Closed already
                }

                return new BinaryItemEditor
                {
                    Item = item
                };
            }
            return null;
        }

        public IDocumentContainer Container => _container;
        public IInputElement DefaultFocusedElement => __Editor;

        public bool SaveDocument(bool messageOnError)
        {
            // There is nothing to write back, so this always reports success.
            return true;
        }

        /// <summary>
        /// Install the editor for the hibernated item in the specified document container.
        /// </summary>
        internal static IDocumentControl InstallInDocumentContent(IDocumentContainer container, Hibernated hibernated, bool activate)
        {
            // A null result means the item is already open or gone; the caller closes the
            // container in that case.
            var bie = CreateFromHibernation(hibernated);

            if (bie == null)
            {
                return null;
            }

            bie._container = container;
            container.Title = bie.Item.DisplayName;
            container.Content = bie;

            // Activate brings the document forward, while Install only adds it to the container.
            if (activate == true)
            {
                container.Activate();
            }
            else
            {
                container.Install();
            }

            return bie;
        }

        public IToolBarContainer ToolBars { get; }
        public IDocumentControlSettings Settings => null;

        /// <summary>
        /// An item with a group yields [group, item], an item without a group yields [item], and no
        /// item yields an empty sequence.
        /// </summary>
        public IEnumerable DataPath => new object[] { Item?.Group, Item }.Where((p) => { return p != null; });

        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Each byte becomes two uppercase hex digits plus two spaces in Data and one character in
        /// PreviewData, so preview character i lines up with hex characters 4i and 4i+1. For
        /// example, bytes 0x41 0x0A give "41  0A  " and "A.".
        /// </summary>
        private void Load()
        {
            _sb.Clear();
            _sbPreview.Clear();

            // A null item or null Data leaves both strings empty, but both notifications are still
            // raised.
            if (_item != null && _item.Data != null)
            {
                foreach (byte b in _item.Data)
                {
                    _sb.Append(string.Format("{0:X2}  ", b));
                    // The cast maps the byte value straight to the character with the same code,
                    // from 0 to 255.
                    char ch = (char)(b);
                    if (ch.IsASCIIPrintable() == true)
                    {
                        _sbPreview.Append(ch);
                    }
                    else
                    {
                        _sbPreview.Append('.');
                    }
                }
            }

            _data = _sb.ToString();
            _previewData = _sbPreview.ToString();
            // Listeners are notified only after both fields are assigned, so a handler never sees
            // a new Data next to an old preview.
            NotifyPropertyChanged(nameof(Data));
            NotifyPropertyChanged(nameof(PreviewData));
        }

        /// <summary>
        /// Create a binary file editor controller.
        /// </summary>
        public class HibernationManager : IHibernationManager
        {
            public string EditorTitle => Localizable.StrEditor; // Done this way to reference correct (current) thread only
            public ResourceKey EditorIconKey => Themes.IconSet.BinaryItem;

            public IHibernatedContent CreateHibernation(XElement element)
            {
                return new Hibernated(element);
            }

            public IHibernatedContent CreateHibernation(IDocumentControl parameter)
            {
                // Any other kind of document yields no hibernation record.
                if (parameter is BinaryItemEditor == false)
                {
                    return null;
                }

                return new Hibernated(parameter as BinaryItemEditor);
            }

            public IHibernatedContent CreateHibernation(IItemBase program, EditorOpenArgs args)
            {
                // Only items with a binary descriptor are accepted. The item name then becomes the
                // record key.
                if (this.IsEditorFor(program) == false)
                {
                    return null;
                }

                return new Hibernated(((INamedItem)program).ItemName);
            }

            public bool IsHibernatorOf(IDocumentControl doc)
            {
                return (doc is BinaryItemEditor);
            }

            public bool IsDefaultEditorFor(IItemBase item, EditorOpenArgs args)
            {
                return this.IsEditorFor(item);
            }

            public bool IsEditorFor(IItemDescriptorBase item)
            {
                return item is BinaryItemDescriptor;
            }

            public bool IsTextEditor => false;

            public IDocumentContentSerializer GetSerializer()
            {
                return null;
            }

            public IItemPreviewFactory ItemPreviewFactory => null;
        }

        internal class Hibernated : IHibernatedContent
        {
            /// <summary>
            /// The item name is the record's only state. It is used for matching, for XML and for
            /// lookup in AwakeIn.
            /// </summary>
            internal string _Name;
            internal const string s_keyObj = "BinaryItem";
            private const string s_keyName = "Name";

            internal Hibernated(XElement content)
            {
                FromXml(content);
            }

            internal Hibernated(BinaryItem item)
            {
                _Name = item.ItemName;
            }

            internal Hibernated(BinaryItemEditor source)
            {
                _Name = source.Item.ItemName;
            }

            internal Hibernated(string programName)
            {
                _Name = programName;
            }

            public void FromXml(XElement node)
            {
                // A missing Name attribute reads as an empty string.
                _Name = node.GetAttributeValueOrDefault<string>(s_keyName, string.Empty);
            }

            public XElement ToXml()
            {
                // For example, the name Data1 produces <BinaryItem Name="Data1" />. MatchKey
                // recognises the element by this same s_keyObj.
                return new XElement(s_keyObj, new XAttribute(s_keyName, _Name));
            }

            /// <summary>
            /// The container is closed when the name finds no item, when the item's descriptor is
            /// not Removable, or when installation returns null. The editor is disabled when the
            /// descriptor lacks the Rename capability.
            /// </summary>
            public IDocumentControl AwakeIn(IDocumentContainer container, bool activate)
            {
                var bi = MPSingletons.MainWindow.Project.FindItemByName<BinaryItem>(_Name);
                if (bi == null)
                {
                    container.Close();
                    return null;
                }

                if (bi.Descriptor.IsCapabilityEnabled(ProjectItemTypeCapabilities.Removable) == false)
                {
                    container.Close();
                    return null;
                }

                var ret = InstallInDocumentContent(container, this, activate);
                if (ret == null)
                {
                    container.Close();
                }
                else
                {
                    if (ret is BinaryItemEditor me && !bi.Descriptor.IsCapabilityEnabled(ProjectItemTypeCapabilities.Rename))
                    {
                        me.IsEnabled = false;
                    }
                }

                return ret;
            }

            public bool Match(IHibernatedContent obj, out bool completeMatch)
            {
                // The two results are true together or false together. Both are true only for
                // another Hibernated with an equal name.
                completeMatch = false;
                if (obj == null) return false;

                if (!(obj is Hibernated o)) return false;

                if (o._Name != _Name) return false;

                completeMatch = true;

                return true;
            }

            internal static bool MatchKey(string objKey)
            {
                // This compares an element name against the key that ToXml writes.
                return objKey == s_keyObj;
            }
        }
    }
}
