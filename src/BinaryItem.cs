/*
 * Represents a project item whose content is a byte array held in memory and backed by one file on
 * disk. LoadContent reads the file into _data, and SaveContentTo writes it back. The Data setter,
 * CreateContent and EraseContent mark the item as modified and pending upload. IsModified tracks
 * unsaved in-memory changes, while FileNeedsUpload marks the disk file as waiting to be sent; a
 * save to the item's own path clears the first and sets the second. The XML, metadata and sub-item
 * hooks do nothing for this item type.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Xml;
using Jalvador.BaseLib;
using Jalvador.CommunicationsLibrary;
using Jalvador.PlugIns.BinaryFileSupport.Properties;
using Jalvador.SharedLibrary;
using Jalvador.PlugIns.BinaryFileSupport.Views;

namespace Jalvador.PlugIns.BinaryFileSupport
{
    public class BinaryItem : ProjectItemBase
    {
        public const string _itemType = "binary";

        private byte[] _data;
        public byte[] Data
        {
            get { return _data; }
            // Any assignment, even of the same array, raises the notification and sets both flags.
            set
            {
                _data = value;
                NotifyPropertyChanged();
                IsModified = true;
                FileNeedsUpload = true;
            }
        }

        private bool _isModified;
        public bool IsModified
        {
            get { return _isModified; }
            set
            {
                if (_isModified != value)
                {
                    _isModified = value;
                    NotifyPropertyChanged();                    
                }
            }
        }

        public BinaryItem(IProject project, string name, ProgramStorage_t? storage, ItemDescriptor descriptor)
            : base(project, name, descriptor, storage)
        {
        }

        public override void SaveAsXml(System.Xml.XmlWriter sw)
        {
        }

        public override void LoadFromXml(XmlElement element)
        {
        }

        public override bool CreateContent()
        {
            // File.Create truncates an existing file, so the item starts empty on disk and in
            // memory, flagged as unsaved and pending upload.
            _data = null;
            File.Create(FileNameAndPath).Dispose();
            FileNeedsUpload = true; 
            IsModified = true;
            return true;
        }

        public override void LoadContent()
        {
            try
            {
                // After a successful read, memory matches disk and both flags are cleared. A
                // failure is logged and rethrown wrapped in ProjectItemLoadFailedException, and
                // the flags are left as they were.
                _data = File.ReadAllBytes(FileNameAndPath);
                FileNeedsUpload = false;
                IsModified = false;
            }
            catch (Exception e)
            {
                Logger.LogMessage(LogMessageType.Error, e.Message, e);
                throw new ProjectItemLoadFailedException(this, e.Message, e);
            }
        }

        public override void SaveContentTo(string path, bool contentsOnly = false)
        {
            // A null or empty path saves in place; otherwise the item's own file name is placed
            // inside the given folder.
            path = string.IsNullOrEmpty(path) ? FileNameAndPath : Path.Combine(path, FileName);
            bool needsUploadSync = false;
            // A save to another location always writes, even with no changes. A save in place
            // writes only when there are unsaved changes.
            if (IsModified || path != FileNameAndPath)
            {
                if (_data != null)
                {
                    File.WriteAllBytes(path, _data);
                }
                else
                {
                    File.Create(path).Dispose();
                }

                // Only an in-place save makes the item's own file current. A copy to another
                // folder therefore leaves IsModified set and requests no upload.
                needsUploadSync = path == FileNameAndPath;
            }

            if (needsUploadSync)
            {
                IsModified = false;
                FileNeedsUpload = true;
            }
        }

        public override void EraseContent()
        {
            // Only memory is cleared; the file on disk keeps its bytes until the next save writes
            // it as empty.
            _data = null;
            FileNeedsUpload = true;
            IsModified = true;
        }

        public override void CloseOpenedContentEditors(UserCancelEventArgs args)
        {
            // ToList snapshots the open documents because closing one changes the collection.
            // Only the editors of this item are closed.
            foreach (var w in MPSingletons.MainWindow.OpenDocuments.ToList())
            {
                if(w.Content is BinaryItemEditor e && e.Item == this)
                {
                    w.Close();
                }
            }
        }
        public override void PrepareForProjectCheck(UserCancelEventArgs args)
        {
            if (IsModified)
            {
                SaveContentTo(null);
            }
        }

        public override void SynchronizeMetadata(IController c, ProjectItemSyncAction action)
        {
        }

        public override bool FileNeedsUpload { get; set; }

        public override void OnAddedByUser(FrameworkElement sender, ItemOrigin origin)
        {
            MPSingletons.MainWindow.OpenDefaultEditor(this);
        }

        public override void RemoveSubItem(ISubItem item, bool deleteLocalFiles)
        {
        }

        public override void OnDelete()
        {
        }


        /// <summary>
        /// Computes a file CRC from the item name alone, without loading the item; serializedItem
        /// is not read.
        /// </summary>
        internal static byte[] GetItemCRC(string itemName, XmlElement serializedItem, string projectFolder)
        {
            string binFile = BinaryItemFactory._binaryItemDescriptor.GetFileName(itemName);
            string filePath = Path.Combine(projectFolder, binFile);
            if (File.Exists(filePath))
            {
                return ProjectItemBase.GetFileCRC(filePath);
            }
            return new byte[2];
        }

        public override void RenameContent(string newName)
        {
            // Copy, then rename, then delete: the old file is removed only after the base rename
            // succeeds, and when the rename fails the copy this call made is removed, so one file
            // always remains.
            var oldFile = FileNameAndPath;
            // The new file stays in the same folder, and its name comes from the descriptor, so a
            // name without .bin gets a BIN extension.
            var newFile = Path.Combine(Path.GetDirectoryName(oldFile), Descriptor.GetFileName(newName));

            // toDelete ends up empty if the copy failed, the new copy if the base rename failed,
            // or the old file after success.
            string toDelete = string.Empty;
            try
            {
                // File.Copy throws if the new name already exists; then nothing was copied and
                // nothing is deleted.
                File.Copy(oldFile, newFile);
                toDelete = newFile;
                base.RenameContent(newName);
                toDelete = oldFile;
            }
            catch (Exception e)
            {
                // Errors are logged and not rethrown, so callers are not told that the rename
                // failed.
                Logger.LogMessage(LogMessageType.Error, e.Message, e);
            }
            finally
            {
                if (!string.IsNullOrWhiteSpace(toDelete))
                {
                    try
                    {
                        File.Delete(toDelete);
                    }catch{ }
                }
            }
        }

        public override bool IsSupportRename => true;

        /// <summary>
        /// Requires a connected, synchronized controller with a main window and the Rename
        /// capability on the descriptor; any null link makes this false.
        /// </summary>
        public override bool CanRename => RemoteState?.Controller != null 
                                       && Descriptor != null 
                                       && RemoteState.Controller.MainWindow != null 
                                       && RemoteState.Controller.IsConnected 
                                       && RemoteState.Controller.IsSynchronized
                                       && Descriptor.IsCapabilityEnabled(ProjectItemTypeCapabilities.Rename);

        /// <summary>
        /// Asks for the new name through the controller's main window, offering only this item's
        /// descriptor. A cancelled dialog returns without changes; otherwise the project performs
        /// the rename.
        /// </summary>
        public override void Rename(FrameworkElement sender)
        {          
            string name = DisplayName;
            var storage = RemoteState?.Storage;
            var groupInfo = new SelectItemGroupInfo(false, Group);
            if (!RemoteState.Controller.MainWindow.SelectItemNameUI(sender, Localizable.TitleRenameBinaryFile, ref name, new List<IItemDescriptorBase>() { Descriptor }, ref storage, false, groupInfo))
            {
                return;
            }
            Project.RenameItem(this, name);

        }
    }
}
