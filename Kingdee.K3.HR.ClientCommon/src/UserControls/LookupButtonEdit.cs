/*
 * Combines a button edit and a lookup edit into one control by laying the borderless lookup edit
 * over the button edit. The lookup edit sits one pixel in and is twenty pixels narrower, so the
 * button edit's frame and right-hand button stay visible around it. TextChanged handlers copy each
 * editor's text to the other, so both show the same value.
 */
namespace Kingdee.K3.HR.ClientCommon.UserControls
{
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.Registrator;
    using DevExpress.XtraEditors.Repository;
    using Kingdee.K3.Controls.CommonCtrls;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class LookupButtonEdit : XtraUserControl
    {
        private IContainer components;
        private KDLookUpEdit kdlookup;
        private KDButtonEdit kdbtn;
        private int width;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.kdlookup = new KDLookUpEdit();
            this.kdbtn = new KDButtonEdit();
            ((ISupportInitialize) this.kdlookup.Properties).BeginInit();
            ((ISupportInitialize) this.kdbtn.Properties).BeginInit();
            base.SuspendLayout();
            this.kdlookup.Location = new Point(1, 1);
            this.kdlookup.Name = "kdlookup";
            this.kdlookup.Properties.BorderStyle = BorderStyles.NoBorder;
            this.kdlookup.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.DropDown) });
            this.kdlookup.Size = new Size(0xb5, 0x13);
            this.kdlookup.TabIndex = 0;
            this.kdbtn.Location = new Point(0, 0);
            this.kdbtn.Name = "kdbtn";
            this.kdbtn.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton() });
            this.kdbtn.Size = new Size(200, 0x15);
            this.kdbtn.TabIndex = 1;
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.kdlookup);
            base.Controls.Add(this.kdbtn);
            base.Name = "LookupButtonEdit";
            base.Size = new Size(200, 0x15);
            ((ISupportInitialize) this.kdlookup.Properties).EndInit();
            ((ISupportInitialize) this.kdbtn.Properties).EndInit();
            base.ResumeLayout(false);
        }

        private void kdbtn_TextChanged(object sender, EventArgs e)
        {
            this.kdlookup.Text = this.kdbtn.Text;
        }

        private void kdlookup_TextChanged(object sender, EventArgs e)
        {
            this.kdbtn.Text = this.kdlookup.Text;
        }

        /// <summary>
        /// width must be set before the layout below reads this.Width; with the default of 200, the
        /// button edit is 200 wide and the lookup edit 180 wide at (1,1).
        /// </summary>
        public LookupButtonEdit()
        {
            this.width = 200;
            this.InitializeComponent();
            this.kdbtn.Left = 0;
            this.kdbtn.Top = 0;
            this.kdbtn.Width = this.Width;
            this.kdlookup.Left = this.kdbtn.Left + 1;
            this.kdlookup.Top = this.kdbtn.Top + 1;
            this.kdlookup.Width = this.kdbtn.Width - 20;
            this.kdlookup.BorderStyle = BorderStyles.NoBorder;
            // Keeps the lookup edit above the button edit, so the lookup edit receives input over
            // the area they share.
            this.kdlookup.BringToFront();
            this.kdlookup.TextChanged += new EventHandler(this.kdlookup_TextChanged);
            this.kdbtn.TextChanged += new EventHandler(this.kdbtn_TextChanged);
        }

        [Description("用于控制组合组件中的KDButtonEdit")]
        public KDButtonEdit ButtonEdit
        {
            get
            {
                return this.kdbtn;
            }
        }

        /// <summary>
        /// Hides the base Width; it resizes both editors, keeping the same 20-pixel gap, but does
        /// not change the control's own size.
        /// </summary>
        [Category("Size"), Description("组件的宽")]
        public int Width
        {
            get
            {
                return this.width;
            }
            set
            {
                this.width = value;
                this.kdbtn.Width = this.width;
                this.kdlookup.Width = this.kdbtn.Width - 20;
            }
        }

        [Description("用于控制组合组件中的KDLookUpEdit")]
        public KDLookUpEdit LookUpEdit
        {
            get
            {
                return this.kdlookup;
            }
        }

        /// <summary>
        /// Hides the base Text; reads come from the lookup edit and writes go to both editors.
        /// </summary>
        [Description("设置和获得组合组件的文本值")]
        public string Text
        {
            get
            {
                return this.kdlookup.Text;
            }
            set
            {
                this.kdbtn.Text = value;
                this.kdlookup.Text = value;
            }
        }
    }
}
