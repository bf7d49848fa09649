// Stand-in for DevExpress.Utils (DevExpress is not available): the wait dialog as a plain
// Windows Forms window that shows its caption; the editors' format, appearance and alignment
// settings.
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

namespace DevExpress.Utils
{
    /// <summary>Thrown to leave an operation without a message.</summary>
    public class HideException : System.Exception
    {
    }

    public enum HorzAlignment
    {
        Default,
        Near,
        Center,
        Far
    }

    public enum DefaultBoolean
    {
        True,
        False,
        Default
    }

    public enum FormatType
    {
        None,
        Numeric,
        DateTime,
        Custom
    }

    /// <summary>A display or edit format: its kind and format string.</summary>
    public class FormatInfo
    {
        private FormatType formatType;
        private string formatString;
        private System.IFormatProvider format;

        /// <summary>Raised when a setting changes, so the editor shows its value anew.</summary>
        public event System.EventHandler Changed;

        public FormatType FormatType
        {
            get { return formatType; }
            set { formatType = value; OnChanged(); }
        }

        public string FormatString
        {
            get { return formatString; }
            set { formatString = value; OnChanged(); }
        }

        /// <summary>A custom formatter (with FormatType.Custom).</summary>
        public System.IFormatProvider Format
        {
            get { return format; }
            set { format = value; OnChanged(); }
        }

        private void OnChanged()
        {
            if (Changed != null)
                Changed(this, System.EventArgs.Empty);
        }
    }

    public class TextOptions
    {
        public HorzAlignment HAlignment { get; set; }
    }

    public class AppearanceOptions
    {
        public bool UseBackColor { get; set; }
        public bool UseFont { get; set; }
        public bool UseForeColor { get; set; }
        public bool UseTextOptions { get; set; }
        /// <summary>These settings go before the view's own (a grid's selected row colour is the view's either way here).</summary>
        public bool HighPriority { get; set; }
    }

    /// <summary>The look of an editor: colours, font and text alignment.</summary>
    public class AppearanceObject
    {
        private readonly AppearanceOptions options = new AppearanceOptions();
        private readonly TextOptions textOptions = new TextOptions();

        public System.Drawing.Color BackColor { get; set; }
        public System.Drawing.Color ForeColor { get; set; }
        public System.Drawing.Font Font { get; set; }

        public AppearanceOptions Options
        {
            get { return options; }
        }

        /// <summary>Clears every setting.</summary>
        public void Reset()
        {
            BackColor = System.Drawing.Color.Empty;
            ForeColor = System.Drawing.Color.Empty;
            Font = null;
            options.UseBackColor = options.UseFont = options.UseForeColor = options.UseTextOptions = false;
            textOptions.HAlignment = HorzAlignment.Default;
        }

        public TextOptions TextOptions
        {
            get { return textOptions; }
        }
    }
}

namespace DevExpress.Utils.Drawing
{
    public enum ProgressAnimationMode
    {
        Default,
        Cycle,
        PingPong
    }
}

namespace DevExpress.Data
{
    public enum ColumnSortOrder
    {
        None,
        Ascending,
        Descending
    }

    /// <summary>Bound: the column shows its field; otherwise its values come from the view's CustomUnboundColumnData.</summary>
    public enum UnboundColumnType
    {
        Bound,
        Integer,
        Decimal,
        DateTime,
        String,
        Boolean,
        Object
    }
}
