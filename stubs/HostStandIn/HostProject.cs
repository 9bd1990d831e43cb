// Stand-in for the host program: a project over one folder, and the controller (a device) its items are on.
using System.Collections.Generic;
using System.Linq;
using Jalvador.CommunicationsLibrary;
using Jalvador.SharedLibrary;

namespace HostStandIn
{
    public class HostProject : IProject
    {
        public HostProject(string folder)
        {
            Folder = folder;
        }

        public string Folder { get; }
        public List<ProjectItemBase> Items { get; } = new List<ProjectItemBase>();

        public T FindItemByName<T>(string name) where T : class, INamedItem
        {
            return Items.OfType<T>().FirstOrDefault(i => i.ItemName == name);
        }

        public void RenameItem(ProjectItemBase item, string name)
        {
            item.RenameContent(name);
        }
    }

    public class Controller : IController
    {
        public IMainWindow MainWindow { get; set; }
        public bool IsConnected { get; set; }
        public bool IsSynchronized { get; set; }
    }
}
