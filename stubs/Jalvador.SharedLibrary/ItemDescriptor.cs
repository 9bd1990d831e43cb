// Stand-in for the host program: the base class of an item type's descriptor.
using System.Collections.Generic;
using System.Windows;
using System.Xml;
using Jalvador.CommunicationsLibrary;

namespace Jalvador.SharedLibrary
{
    public abstract class ItemDescriptor : IItemDescriptorBase
    {
        private readonly ProjectItemTypeCapabilities _capabilities;

        protected ItemDescriptor(ResourceKey iconKey, string displayName, bool isHidden, string itemType, ProgramType_t programType,
            ProgramStorage_t defaultStorage, ProjectItemTypeCapabilities capabilities, int order, string[] suffixes, string uiGroup)
        {
            DisplayName = displayName;
            ItemType = itemType;
            _capabilities = capabilities;
            Suffixes = suffixes;
            UIGroup = uiGroup;
        }

        public string DisplayName { get; }
        public string ItemType { get; }
        public string[] Suffixes { get; }
        public string UIGroup { get; }

        public static string UIGroupFromProgramType(ProgramType_t programType)
        {
            return programType.ToString();
        }

        public bool IsCapabilityEnabled(ProjectItemTypeCapabilities capability)
        {
            return (_capabilities & capability) == capability;
        }

        public abstract IEnumerable<string> Tags { get; }
        public abstract CheckOnUpload ActionOnUpload { get; }
        public abstract IProjectItem CreateProjectItem(IProject project, string name, ProgramStorage_t? storage);
        public abstract string GetDisplayName(string name);
        public abstract string GetFileName(string name);
        public abstract byte[] GetSerializedItemCRC(string itemName, XmlElement serializedItem, string projectFolder);
        public abstract bool CanBeItemName(IProject project, IItemBase item, string name, out string error);
        public abstract bool CanImport(IProject project, string itemFile, out string error);
        public abstract void OnProjectSynchronized(IProject p);
    }
}
