// Stand-in for DevExpress.XtraTab (DevExpress is not available): the tab control and its pages
// as the Windows Forms ones.
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraTab
{
    public class XtraTabPage : TabPage
    {
    }

    public class XtraTabControl : TabControl, ISupportInitialize
    {
        public XtraTabPage SelectedTabPage
        {
            get { return SelectedTab as XtraTabPage; }
            set { SelectedTab = value; }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
