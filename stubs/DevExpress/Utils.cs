// Stand-in for DevExpress.Utils (DevExpress is not available): the wait dialog as a plain
// Windows Forms window that shows its caption.
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public class WaitDialogForm : Form
    {
        private readonly Label captionLabel;

        public WaitDialogForm(string caption, string title)
        {
            Text = title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(260, 50);
            captionLabel = new Label();
            captionLabel.Dock = DockStyle.Fill;
            captionLabel.TextAlign = ContentAlignment.MiddleCenter;
            captionLabel.Text = caption;
            Controls.Add(captionLabel);
        }

        public string Caption
        {
            get { return captionLabel.Text; }
            set { captionLabel.Text = value; }
        }
    }
}
