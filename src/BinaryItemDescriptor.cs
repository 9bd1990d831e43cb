/*
 * Describes the binary item type to the project system: its icon, localized name, program type,
 * storage, capabilities and the .bin extension. It creates BinaryItem instances and converts names
 * in both directions, adding a BIN extension for file names and stripping .bin for display. CRC
 * lookups are passed to BinaryItem.GetItemCRC, and item names are only checked for being
 * non-blank.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Jalvador.CommunicationsLibrary;
using Jalvador.PlugIns.BinaryFileSupport.Properties;
using Jalvador.PlugIns.BinaryFileSupport.Themes;
using Jalvador.SharedLibrary;

namespace Jalvador.PlugIns.BinaryFileSupport
{
    class BinaryItemDescriptor : ItemDescriptor
    {
        #region Construction and Destruction

        public override IEnumerable<string> Tags => new string[] { "FILES" };

        public BinaryItemDescriptor() : base(
                IconSet.BinaryItem, 
                Localizable.StrBinaryItem, 
                false, 
                BinaryItem._itemType, 
                ProgramType_t.TYPE_BINARY, 
                ProgramStorage_t.STORAGE_CSEG,
                ProjectItemTypeCapabilities.Rename
                 | ProjectItemTypeCapabilities.Removable
                 | ProjectItemTypeCapabilities.Suffix
                 | ProjectItemTypeCapabilities.CompareToDevice
                 | ProjectItemTypeCapabilities.GetFromDevice
                 | ProjectItemTypeCapabilities.SendToDevice,
                 0
            , new string[] { ".bin" },
            UIGroupFromProgramType(ProgramType_t.TYPE_BINARY)
            )
        {}

        #endregion
        
        public override IProjectItem CreateProjectItem(IProject project, string name, ProgramStorage_t? storage)
        {
            return new BinaryItem(project, name, storage, this);
        }

        /// <summary>
        /// Only a .bin extension, in any letter case, is stripped: data.BIN shows as data, while
        /// data.txt stays data.txt.
        /// </summary>
        public override string GetDisplayName(string name)
        {
            string displayName = name;

            string extension = Path.GetExtension(name);
            if(!string.IsNullOrWhiteSpace(extension))
            {
                if(string.Equals(extension, ".bin", StringComparison.OrdinalIgnoreCase))
                {
                    displayName = Path.GetFileNameWithoutExtension(name);
                }
            }
            
            return displayName;
        }

        public override string GetFileName(string name)
        {
            // Ensure filename end with .BIN or .bin
            string fileName = name;

            if (!string.IsNullOrWhiteSpace(name))
            {
                // Examples: data.bin and data.BIN stay as they are, data.txt becomes data.txt.BIN,
                // and both data and data. become data.BIN. A blank name is returned unchanged.
                if (Path.HasExtension(fileName))
                {
                    if (!string.Equals(Path.GetExtension(fileName), ".bin", StringComparison.OrdinalIgnoreCase))
                    {
                        fileName = fileName + ".BIN";
                    }
                }
                else
                {
                    if (!fileName.EndsWith("."))
                        fileName += ".";
                    fileName += "BIN";
                }
            }

            return fileName;
        }
        
        public override byte[] GetSerializedItemCRC(string itemName, XmlElement serializedItem, string projectFolder)
        {
            return BinaryItem.GetItemCRC(itemName, serializedItem, projectFolder);
        }
        
        /// <summary>
        /// Only blank names are rejected; duplicates and path characters are not checked here.
        /// </summary>
        public override bool CanBeItemName(IProject project, IItemBase item, string name, out string error)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                error = Jalvador.SharedLibrary.Properties.Localizable.ErrEmptyName;
                return false;
            }
            error = string.Empty;            
            return true;
        }
        /// <summary>
        /// Every file is accepted for import, and no error is reported.
        /// </summary>
        public override bool CanImport(IProject project, string itemFile, out string error)
        {
            error = null;
            return true;
        }

        public override void OnProjectSynchronized(IProject p)
        {
        }

        /// <summary>
        /// Uploading an item of this type triggers no check.
        /// </summary>
        public override CheckOnUpload ActionOnUpload
        {
            get { return CheckOnUpload.None; }
        }        
    }
}
