// Stand-in for the host program: the main window, with the project tree and a plain command for each thing
// that the host does to an item.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using Microsoft.Win32;
using Jalvador.BaseLib;
using Jalvador.CommunicationsLibrary;
using Jalvador.SharedLibrary;
using Jalvador.SharedLibrary.UI;

namespace HostStandIn
{
    public class MainWindow : Window, IMainWindow
    {
        private const string LayoutFile = "layout.xml";

        private readonly HostApplication _app;
        private readonly Controller _controller;
        private readonly List<IDocumentContainer> _documents = new List<IDocumentContainer>();
        private readonly TreeView _tree = new TreeView();
        private readonly WrapPanel _commands = new WrapPanel();
        private readonly Button _rename;
        private HostProject _project;

        public MainWindow(HostApplication app)
        {
            _app = app;
            _controller = new Controller { MainWindow = this, IsConnected = true, IsSynchronized = true };
            Title = "Host";
            Width = 640;
            Height = 480;

            ItemCommand("Save", item => item.SaveContentTo(null));
            ItemCommand("Export", Export);
            ItemCommand("Erase", item => item.EraseContent());
            ItemCommand("Remove", Remove);
            _rename = ItemCommand("Rename", item => item.Rename(this));
            _rename.IsEnabled = false;
            AddCommand("Check project", CheckProject);
            _tree.SelectedItemChanged += (s, e) => _rename.IsEnabled = Selected != null && Selected.IsSupportRename && Selected.CanRename;
            _tree.MouseDoubleClick += (s, e) =>
            {
                if (Selected != null)
                {
                    OpenDefaultEditor(Selected);
                }
            };

            var panel = new DockPanel();
            DockPanel.SetDock(_commands, Dock.Top);
            panel.Children.Add(_commands);
            panel.Children.Add(_tree);
            Content = panel;
            Loaded += (s, e) => NotifyMainWindowOpen(true);
        }

        public IProject Project => _project;
        public IEnumerable<IDocumentContainer> OpenDocuments => _documents;

        private ProjectItemBase Selected => (_tree.SelectedItem as TreeViewItem)?.Header as ProjectItemBase;

        /// <summary>
        /// Loads the folder's files whose suffix a registered descriptor declares, then reopens the editors
        /// saved when the window last closed.
        /// </summary>
        public void OpenProject(string folder)
        {
            _project = new HostProject(folder);
            foreach (ItemDescriptor descriptor in _app.GetComponents("App.ItemDescriptor"))
            {
                AddCommand("New " + descriptor.DisplayName, () => NewItem(descriptor));
                foreach (var file in Directory.GetFiles(folder).Where(f => descriptor.Suffixes.Contains(Path.GetExtension(f), StringComparer.OrdinalIgnoreCase)))
                {
                    var item = (ProjectItemBase)descriptor.CreateProjectItem(_project, Path.GetFileName(file), null);
                    try
                    {
                        item.LoadContent();
                        AddItem(item);
                    }
                    catch (ProjectItemLoadFailedException e)
                    {
                        MessageBox.Show(e.Message, Title);
                    }
                }
            }

            var layout = Path.Combine(folder, LayoutFile);
            if (File.Exists(layout))
            {
                foreach (var element in XElement.Load(layout).Elements())
                {
                    if (_app.GetComponent("App.ProjectItemHibernation", element.Name.LocalName) is IHibernationManager manager)
                    {
                        OpenDocumentContent(manager.CreateHibernation(element), false);
                    }
                }
            }
        }

        public void OpenDefaultEditor(IItemBase item)
        {
            var args = new EditorOpenArgs();
            var manager = _app.GetComponents("App.ProjectItemHibernation").OfType<IHibernationManager>().FirstOrDefault(m => m.IsDefaultEditorFor(item, args));
            if (manager != null)
            {
                OpenDocumentContent(manager.CreateHibernation(item, args), true);
            }
        }

        public void OpenDocumentContent(IHibernatedContent content, bool activate)
        {
            content.AwakeIn(new DocumentWindow(_documents), activate);
        }

        public bool SelectItemNameUI(FrameworkElement sender, string title, ref string name, IEnumerable<IItemDescriptorBase> descriptors, ref ProgramStorage_t? storage, bool isNew, SelectItemGroupInfo group)
        {
            var box = new TextBox { Text = name, MinWidth = 240 };
            var ok = new Button { Content = "OK", IsDefault = true };
            var panel = new StackPanel { Margin = new Thickness(8) };
            panel.Children.Add(box);
            panel.Children.Add(ok);
            panel.Children.Add(new Button { Content = "Cancel", IsCancel = true });
            var dialog = new Window { Title = title, Content = panel, SizeToContent = SizeToContent.WidthAndHeight, Owner = this };
            ok.Click += (s, e) =>
            {
                foreach (var descriptor in descriptors)
                {
                    if (!descriptor.CanBeItemName(Project, null, box.Text, out string error))
                    {
                        MessageBox.Show(dialog, error, title);
                        return;
                    }
                }
                dialog.DialogResult = true;
            };
            if (dialog.ShowDialog() != true)
            {
                return false;
            }
            name = box.Text;
            return true;
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            var managers = _app.GetComponents("App.ProjectItemHibernation").OfType<IHibernationManager>().ToList();
            var layout = new XElement("Layout");
            foreach (var document in _documents.Select(d => d.Content).OfType<IDocumentControl>())
            {
                var manager = managers.FirstOrDefault(m => m.IsHibernatorOf(document));
                if (manager != null)
                {
                    layout.Add(manager.CreateHibernation(document).ToXml());
                }
            }
            layout.Save(Path.Combine(_project.Folder, LayoutFile));
            NotifyMainWindowOpen(false);
        }

        private void NotifyMainWindowOpen(bool open)
        {
            foreach (MainWindowOpenDelegate opened in _app.GetComponents("App.MainWindowOpen"))
            {
                opened(this, open);
            }
        }

        private Button AddCommand(string title, Action action)
        {
            var button = new Button { Content = title, Margin = new Thickness(2), Padding = new Thickness(6, 2, 6, 2) };
            button.Click += (s, e) => action();
            _commands.Children.Add(button);
            return button;
        }

        private Button ItemCommand(string title, Action<ProjectItemBase> action)
        {
            return AddCommand(title, () =>
            {
                if (Selected != null)
                {
                    action(Selected);
                }
            });
        }

        private void AddItem(ProjectItemBase item)
        {
            item.RemoteState.Controller = _controller;
            _project.Items.Add(item);
            var styles = _app.GetComponent("App.TreeViewItemStyle", item.Descriptor.ItemType) as TreeViewItemStyleFactory;
            _tree.Items.Add(new TreeViewItem { Header = item, Style = styles?.GetStyle(false) });
        }

        private void NewItem(ItemDescriptor descriptor)
        {
            string name = string.Empty;
            ProgramStorage_t? storage = null;
            if (!SelectItemNameUI(this, "New " + descriptor.DisplayName, ref name, new[] { descriptor }, ref storage, true, null))
            {
                return;
            }
            var item = (ProjectItemBase)descriptor.CreateProjectItem(_project, name, storage);
            if (item.CreateContent())
            {
                AddItem(item);
                item.OnAddedByUser(this, ItemOrigin.User);
            }
        }

        private void Export(ProjectItemBase item)
        {
            var dialog = new SaveFileDialog { FileName = item.FileName };
            if (dialog.ShowDialog(this) == true)
            {
                item.SaveContentTo(Path.GetDirectoryName(dialog.FileName));
            }
        }

        private void Remove(ProjectItemBase item)
        {
            item.CloseOpenedContentEditors(new UserCancelEventArgs());
            item.OnDelete();
            _project.Items.Remove(item);
            _tree.Items.Remove(_tree.SelectedItem);
        }

        private void CheckProject()
        {
            var report = new StringBuilder();
            foreach (var item in _project.Items)
            {
                item.PrepareForProjectCheck(new UserCancelEventArgs());
                var crc = item.Descriptor.GetSerializedItemCRC(item.ItemName, null, _project.Folder);
                report.AppendLine(item.DisplayName + ": " + BitConverter.ToString(crc));
            }
            MessageBox.Show(this, report.ToString(), "Check project");
        }
    }
}
