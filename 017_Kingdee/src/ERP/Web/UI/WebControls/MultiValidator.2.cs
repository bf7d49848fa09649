using Kingdee;
using Kingdee.Web.UI.WebControls.Chart;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Resources;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.Design;
using System.Web.UI.Design.WebControls;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.Web.UI.WebControls;

namespace Kingdee.ERP.Web.UI.WebControls
{
    /// <summary>
    /// 自定义多输入项验证控件的设计器
    /// </summary>
    public class MultiValidatorDesigner : System.Web.UI.Design.ControlDesigner
    {
        private CultureInfo __culture = CultureInfo.CurrentCulture;
        public CultureInfo Culture
        {
            set
            {
                __culture = value;
            }
            get
            {
                return __culture;
            }
        }

        public MultiValidatorDesigner()
        {
        }

        public override string GetDesignTimeHtml()
        {
            // Builds the preview from a throwaway Label so the designer shows the control's error
            // text in its own colour.
            MultiValidator regulator = (MultiValidator)Component;

            // create text writer
            System.IO.StringWriter sw = new System.IO.StringWriter();
            HtmlTextWriter output = new HtmlTextWriter(sw);

            System.Web.UI.WebControls.Label validator = new System.Web.UI.WebControls.Label();
            // An empty ErrorMessage leaves the label with no text.
            if (!(regulator.ErrorMessage == string.Empty))
            {
                validator.Text = regulator.ErrorMessage;
            }
            regulator.ErrorMessage = "输入项输入不规范.";
            validator.ForeColor = regulator.ForeColor;
            // The Label is never added to a page; RenderControl only writes its markup into the
            // StringWriter.
            validator.RenderControl(output);

            return sw.ToString();
        }


        /// <summary>
        /// Shown when the designer has nothing to render, with a fixed message in the control's
        /// ForeColor.
        /// </summary>
        protected override string GetEmptyDesignTimeHtml()
        {
            MultiValidator regulator = (MultiValidator)Component;

            // create text writer
            System.IO.StringWriter sw = new System.IO.StringWriter();
            HtmlTextWriter output = new HtmlTextWriter(sw);

            System.Web.UI.WebControls.Label validator = new System.Web.UI.WebControls.Label();
            validator.Text = "输入项输入不规范.";
            validator.ForeColor = regulator.ForeColor;
            validator.RenderControl(output);

            return sw.ToString();
        }

    }

    /// <summary>
    /// 自定义控件编辑器，用于选择多个控件进行验证
    /// </summary>
    public class ControlEditor : Form
    {
        private System.ComponentModel.Container Components = new System.ComponentModel.Container();
        /// <summary>
        /// EditValue replaces this with the validator being edited before the dialog is shown, so
        /// Load reads that control's Page.
        /// </summary>
        public MultiValidator HostingControl = new MultiValidator();

        private CultureInfo __culture = CultureInfo.CurrentCulture;
        public CultureInfo Culture
        {
            set
            {
                __culture = value;
            }
            get
            {
                return __culture;
            }
        }
        /// <summary>
        /// The result is built only by OK. It is read by EditValue only when the dialog returns
        /// Abort.
        /// </summary>
        public string ControlsToValidate;

        private System.Windows.Forms.ListBox lbxAllElement1;
        private System.Windows.Forms.ListBox lbxValidateElement1;
        private System.Windows.Forms.Button btnAddElement1;
        private System.Windows.Forms.Button btnRemoveElement1;
        private System.Windows.Forms.Button btnCancel1;
        private System.Windows.Forms.Button btnConfirm1;

        /// <summary>
        /// Comma-separated IDs already assigned to ControlToValidate. They seed the right-hand
        /// list.
        /// </summary>
        public string InitialValues;
        
        public ControlEditor()
        {
            ControlsToValidate = "";
            InitialValues = "";
            Components = null;

            InitializeComponent();
        }

        /// <summary>
        /// Only direct children of Page.Controls are scanned; controls nested deeper are not
        /// offered.
        /// </summary>
        private void ControlEditor_Load(object sender, System.EventArgs e)
        {
            lbxAllElement1.Items.Clear();

            System.Web.UI.ControlCollection ctrls;
            ctrls = HostingControl.Page.Controls;

            int i;
            for (i = 0; i < ctrls.Count; i++)
            {
                // A control is offered only if its type declares a ValidationPropertyAttribute
                // that names a property.
                if (GetValidationProperty(ctrls[i]) != null)
                {
                    // The test is a substring search over the joined IDs, so a match anywhere in
                    // InitialValues hides the control from the left list.
                    if ((InitialValues + ",").IndexOf(ctrls[i].ID) < 0)
                    {
                        lbxAllElement1.Items.Add(ctrls[i].ID);
                    }
                }
            }
            if (InitialValues.Length > 0)
            {
                // Each piece is added as it stands, including any blanks or spaces around the
                // commas.
                foreach (string str in InitialValues.Split(','))
                {
                    lbxValidateElement1.Items.Add(str);
                }


            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (Components != null)
                {
                    Components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Returns the descriptor of the property named by ValidationPropertyAttribute. It returns
        /// null when the attribute is absent, names nothing, or names a missing property.
        /// </summary>
        public static PropertyDescriptor GetValidationProperty(object component)
        {
            ValidationPropertyAttribute attribute1;

            attribute1 = (ValidationPropertyAttribute)TypeDescriptor.GetAttributes(component)[typeof(ValidationPropertyAttribute)];
            if ((attribute1 != null) && (attribute1.Name != null))
            {
                return TypeDescriptor.GetProperties(component)[attribute1.Name];

            }
            return null;
        }

        private void InitializeComponent()
        {
            this.lbxAllElement1 = new System.Windows.Forms.ListBox();
            this.lbxValidateElement1 = new System.Windows.Forms.ListBox();
            this.btnAddElement1 = new System.Windows.Forms.Button();
            this.btnRemoveElement1 = new System.Windows.Forms.Button();
            this.btnCancel1 = new System.Windows.Forms.Button();
            this.btnConfirm1 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbxAllElement1
            // 
            this.lbxAllElement1.AllowDrop = true;
            this.lbxAllElement1.Location = new System.Drawing.Point(8, 16);
            this.lbxAllElement1.Name = "lbxAllElement1";
            this.lbxAllElement1.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lbxAllElement1.Size = new System.Drawing.Size(176, 134);
            this.lbxAllElement1.TabIndex = 2;
            this.lbxAllElement1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lbxAllElement1_MouseDown);
            this.lbxAllElement1.DoubleClick += new System.EventHandler(this.lbxAllElement1_DoubleClick);
            // 
            // lbxValidateElement1
            // 
            this.lbxValidateElement1.AllowDrop = true;
            this.lbxValidateElement1.Location = new System.Drawing.Point(240, 16);
            this.lbxValidateElement1.Name = "lbxValidateElement1";
            this.lbxValidateElement1.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lbxValidateElement1.Size = new System.Drawing.Size(192, 134);
            this.lbxValidateElement1.TabIndex = 3;
            this.lbxValidateElement1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lbxValidateElement1_KeyDown);
            this.lbxValidateElement1.DragOver += new System.Windows.Forms.DragEventHandler(this.lbxValidateElement1_DragOver);
            this.lbxValidateElement1.DragDrop += new System.Windows.Forms.DragEventHandler(this.lbxValidateElement1_DragDrop);
            // 
            // btnAddElement1
            // 
            this.btnAddElement1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnAddElement1.Location = new System.Drawing.Point(192, 56);
            this.btnAddElement1.Name = "btnAddElement1";
            this.btnAddElement1.Size = new System.Drawing.Size(40, 16);
            this.btnAddElement1.TabIndex = 4;
            this.btnAddElement1.Text = ">>";
            this.btnAddElement1.Click += new System.EventHandler(this.btnAddElement1_Click);
            // 
            // btnRemoveElement1
            // 
            this.btnRemoveElement1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnRemoveElement1.Location = new System.Drawing.Point(192, 96);
            this.btnRemoveElement1.Name = "btnRemoveElement1";
            this.btnRemoveElement1.Size = new System.Drawing.Size(40, 16);
            this.btnRemoveElement1.TabIndex = 5;
            this.btnRemoveElement1.Text = "<<";
            this.btnRemoveElement1.Click += new System.EventHandler(this.btnRemoveElement1_Click);
            // 
            // btnCancel1
            // 
            this.btnCancel1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnCancel1.Location = new System.Drawing.Point(360, 152);
            this.btnCancel1.Name = "btnCancel1";
            this.btnCancel1.Size = new System.Drawing.Size(56, 23);
            this.btnCancel1.TabIndex = 6;
            this.btnCancel1.Text = "Cancel";
            this.btnCancel1.Click += new System.EventHandler(this.btnCancel1_Click);
            // 
            // btnConfirm1
            // 
            this.btnConfirm1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnConfirm1.Location = new System.Drawing.Point(280, 152);
            this.btnConfirm1.Name = "btnConfirm1";
            this.btnConfirm1.Size = new System.Drawing.Size(56, 23);
            this.btnConfirm1.TabIndex = 7;
            this.btnConfirm1.Text = "OK";
            this.btnConfirm1.Click += new System.EventHandler(this.btnConfirm1_Click);
            // 
            // ControlEditor
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.btnCancel1;
            this.ClientSize = new System.Drawing.Size(438, 179);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.btnConfirm1,
                                                                          this.btnCancel1,
                                                                          this.btnRemoveElement1,
                                                                          this.btnAddElement1,
                                                                          this.lbxValidateElement1,
                                                                          this.lbxAllElement1});
            this.MaximizeBox = false;
            this.Name = "ControlEditor";
            this.Opacity = 0.8999999761581421;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Load += new System.EventHandler(this.ControlEditor_Load);
            this.ResumeLayout(false);

        }



        private void btnAddElement1_Click(object sender, System.EventArgs e)
        {

            if (lbxAllElement1.SelectedItems.Count <= 0)
            {
                MessageBox.Show("请选择一个控件添加.");
                return;
            }
            // Selected items are copied out first because removing them while iterating
            // SelectedItems would shift the collection.
            object[] tmpitems = new object[lbxAllElement1.SelectedItems.Count];
            for (int i = 0; i < lbxAllElement1.SelectedItems.Count; i++)
            {
                lbxValidateElement1.Items.Add(lbxAllElement1.SelectedItems[i]);
                tmpitems[i] = lbxAllElement1.SelectedItems[i];
            }
            for (int j = 0; j < tmpitems.Length; j++)
            {
                if (tmpitems[j] != null)
                {
                    lbxAllElement1.Items.Remove(tmpitems[j]);
                }
            }
        }

        private void btnRemoveElement1_Click(object sender, System.EventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected, so this guards the whole
            // multi-selection.
            if (lbxValidateElement1.SelectedIndex < 0)
            {
                MessageBox.Show("请选择一个控件删除.");
                return;
            }
            Object[] tmpitems = new object[lbxValidateElement1.SelectedItems.Count];
            for (int i = 0; i < lbxValidateElement1.SelectedItems.Count; i++)
            {
                lbxAllElement1.Items.Add(lbxValidateElement1.SelectedItems[i]);
                tmpitems[i] = lbxValidateElement1.SelectedItems[i];
            }

            for (int j = 0; j < tmpitems.Length; j++)
            {
                if (tmpitems[j] != null)
                {
                    lbxValidateElement1.Items.Remove(tmpitems[j]);
                }
            }
        }

        private void btnConfirm1_Click(object sender, System.EventArgs e)
        {
            if (lbxValidateElement1.Items.Count <= 0)
            {
                MessageBox.Show("请至少选择一个控件进行验证.");
                return;
            }
            // Joins the right-hand items with commas in list order, for example "txtA,txtB" for
            // two items.
            for (int i = 0; i < lbxValidateElement1.Items.Count; i++)
            {
                if (i != 0)
                {
                    ControlsToValidate = ControlsToValidate + ",";
                }
                ControlsToValidate = ControlsToValidate + lbxValidateElement1.Items[i].ToString();

            }
            // Abort is the success signal. ControlToValidateEditor treats every other result,
            // including Cancel from btnCancel1, as "keep the old value".
            this.DialogResult = DialogResult.Abort;
            this.Close();


        }

        private void btnCancel1_Click(object sender, System.EventArgs e)
        {

        }

        private void lbxAllElement1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // IndexFromPoint returns a negative value when the press is not on an item, so no drag
            // starts.
            if ((lbxAllElement1.Items.Count == 0) || (lbxAllElement1.IndexFromPoint(e.X, e.Y) < 0))
            {
                return;
            }
            string strInfo;
            strInfo = lbxAllElement1.Items[lbxAllElement1.IndexFromPoint(e.X, e.Y)].ToString();
            // Only one item's text is dragged, even when several items are selected.
            DoDragDrop(strInfo, DragDropEffects.All);

        }

        private void lbxValidateElement1_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {

            if (e.Data.GetDataPresent(System.Windows.Forms.DataFormats.StringFormat))
            {
                string strInfo;
                strInfo = (string)e.Data.GetData(DataFormats.StringFormat);
                bool bIsCaned = false;
                // A name already on the right is not added twice. It also stays in the left list.
                for (int i = 0; i < lbxValidateElement1.Items.Count; i++)
                {
                    if (strInfo == lbxValidateElement1.Items[i].ToString())
                    {
                        bIsCaned = true;
                    }
                }
                if (bIsCaned == false)
                {
                    lbxValidateElement1.Items.Add(strInfo);
                    // Remove by value works because both lists hold the ID strings.
                    lbxAllElement1.Items.Remove(strInfo);
                }
            }
        }

        private void lbxValidateElement1_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
        {
            e.Effect = DragDropEffects.All;
        }

        private void lbxValidateElement1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Delete returns the selected IDs to the left list. This is the same two-pass move as
            // btnRemoveElement1.
            if ((e.KeyCode == Keys.Delete) && (lbxValidateElement1.SelectedItems.Count > 0))
            {
                object[] tmpitems = new object[lbxValidateElement1.SelectedItems.Count];
                for (int i = 0; i < lbxValidateElement1.SelectedItems.Count; i++)
                {
                    lbxAllElement1.Items.Add(lbxValidateElement1.SelectedItems[i]);
                    tmpitems[i] = lbxValidateElement1.SelectedItems[i];
                }

                for (int j = 0; j < tmpitems.Length; j++)
                {
                    if (tmpitems[j] != null)
                    {
                        lbxValidateElement1.Items.Remove(tmpitems[j]);
                    }
                }
            }
        }

        private void lbxAllElement1_DoubleClick(object sender, System.EventArgs e)
        {
            if (lbxAllElement1.SelectedIndex < 0)
            {
                return;
            }

            object[] tmpitems = new object[lbxAllElement1.SelectedItems.Count];
            for (int i = 0; i < lbxAllElement1.SelectedItems.Count; i++)
            {
                lbxValidateElement1.Items.Add(lbxAllElement1.SelectedItems[i]);
                tmpitems[i] = lbxAllElement1.SelectedItems[i];
            }

            for (int j = 0; j < tmpitems.Length; j++)
            {
                if (tmpitems[j] != null)
                {
                    lbxAllElement1.Items.Remove(tmpitems[j]);
                }
            }
        }

    }

    /// <summary>
    /// 自定义控件编辑器，响应ControlToValidate属性的请求，用于选择多个控件进行验证
    /// </summary>
    public class ControlToValidateEditor : UITypeEditor
    {
        private IWindowsFormsEditorService windowsService;

        public ControlToValidateEditor()
        {
            windowsService = null;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Without a context instance or a provider, the incoming value is returned unchanged.
            if ((context != null && context.Instance != null) && provider != null)
            {
                windowsService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
                ControlEditor editor = new ControlEditor();

                // context.Instance must be a MultiValidator; any other type makes this cast throw.
                editor.HostingControl = (MultiValidator)context.Instance;
                editor.InitialValues = editor.HostingControl.ControlToValidate;
                if (windowsService.ShowDialog(editor) == DialogResult.Abort)
                {
                    value = editor.ControlsToValidate;
                }
                else
                {
                    // On any result other than Abort, the value is re-read from the control,
                    // discarding the dialog's selection.
                    value = editor.HostingControl.ControlToValidate;
                }

            }
            return value;
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            if ((context != null && context.Instance != null))
            {
                return UITypeEditorEditStyle.Modal;
            }
            return base.GetEditStyle(context);
        }
    }
}
