// Stand-in for DevExpress.XtraNavBar and the DevExpress tool tip controller (DevExpress is not
// available): the navigation bar as a plain panel of its groups, the tool tip controller as a
// Windows Forms ToolTip.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraNavBar
{
    public class NavBarGroup
    {
        public string Caption { get; set; }
        public string Name { get; set; }
    }

    public class OptionsNavPane
    {
        public int ExpandedWidth { get; set; }
    }

    /// <summary>The navigation bar: a panel; ActiveGroup is the group shown.</summary>
    public class NavBarControl : Panel, ISupportInitialize
    {
        private readonly OptionsNavPane optionsNavPane = new OptionsNavPane();

        public NavBarGroup ActiveGroup { get; set; }
        public string ContentButtonHint { get; set; }

        public OptionsNavPane OptionsNavPane
        {
            get { return optionsNavPane; }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}

namespace DevExpress.Utils
{
    public enum ToolTipLocation
    {
        Default,
        BottomLeft,
        BottomCenter,
        BottomRight,
        TopLeft,
        TopCenter,
        TopRight,
        LeftTop,
        LeftCenter,
        LeftBottom,
        RightTop,
        RightCenter,
        RightBottom
    }

    public enum ToolTipType
    {
        Default,
        Standard,
        SuperTip
    }

    /// <summary>Super tips are not drawn; SetSuperTip keeps nothing.</summary>
    public class SuperToolTip
    {
    }

    /// <summary>Shows hints as a Windows Forms tool tip beside a control or at a point of the screen.</summary>
    public class ToolTipController : Component
    {
        private readonly ToolTip toolTip = new ToolTip();

        public ToolTipController()
        {
        }

        public ToolTipController(IContainer container)
        {
            if (container != null)
                container.Add(this);
        }

        public bool Rounded { get; set; }
        public ToolTipType ToolTipType { get; set; }

        public void SetSuperTip(Control control, SuperToolTip superTip)
        {
        }

        /// <summary>Shows text at the right, left, top or bottom of the control.</summary>
        public void ShowHint(string text, Control control, ToolTipLocation location)
        {
            if (control == null)
                return;
            Point point;
            switch (location)
            {
                case ToolTipLocation.RightCenter:
                case ToolTipLocation.RightTop:
                case ToolTipLocation.RightBottom:
                    point = new Point(control.Width, control.Height / 2);
                    break;
                case ToolTipLocation.BottomLeft:
                case ToolTipLocation.BottomCenter:
                case ToolTipLocation.BottomRight:
                    point = new Point(0, control.Height);
                    break;
                default:
                    point = new Point(0, 0);
                    break;
            }
            toolTip.Show(text, control, point, 5000);
        }

        /// <summary>Shows text at a point of the screen.</summary>
        public void ShowHint(string text, ToolTipLocation location, Point screenPoint)
        {
            Form form = Form.ActiveForm;
            if (form != null)
                toolTip.Show(text, form, form.PointToClient(screenPoint), 5000);
        }

        public void HideHint()
        {
            Form form = Form.ActiveForm;
            if (form != null)
                toolTip.Hide(form);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                toolTip.Dispose();
            base.Dispose(disposing);
        }
    }
}
