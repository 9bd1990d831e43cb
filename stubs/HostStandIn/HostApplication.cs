// Stand-in for the host program: the application, which keeps the components that plug-ins install.
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Jalvador.SharedLibrary;

namespace HostStandIn
{
    public class HostApplication : Application, IApplication
    {
        private readonly List<(string Key, string Name, object Component)> _components = new List<(string Key, string Name, object Component)>();

        public HostApplication()
        {
            ShutdownMode = ShutdownMode.OnMainWindowClose;
        }

        public void InstallComponent(string key, string name, object component)
        {
            _components.Add((key, name, component));
        }

        public void UninstallComponent(string key, string name)
        {
            _components.RemoveAll(c => c.Key == key && c.Name == name);
        }

        /// <summary>
        /// The components installed under the key, in the order they were installed.
        /// </summary>
        public IEnumerable<object> GetComponents(string key)
        {
            return _components.Where(c => c.Key == key).Select(c => c.Component).ToList();
        }

        public object GetComponent(string key, string name)
        {
            return _components.FirstOrDefault(c => c.Key == key && c.Name == name).Component;
        }
    }
}
