// Stand-in for the host program: a document container, one window for each open document.
using System.Collections.Generic;
using System.Windows;
using Jalvador.SharedLibrary;

namespace HostStandIn
{
    public class DocumentWindow : Window, IDocumentContainer
    {
        private readonly List<IDocumentContainer> _documents;

        public DocumentWindow(List<IDocumentContainer> documents)
        {
            _documents = documents;
            Width = 640;
            Height = 400;
            Closed += (s, e) => _documents.Remove(this);
        }

        void IDocumentContainer.Activate()
        {
            _documents.Add(this);
            Show();
        }

        public void Install()
        {
            ShowActivated = false;
            ((IDocumentContainer)this).Activate();
        }
    }
}
