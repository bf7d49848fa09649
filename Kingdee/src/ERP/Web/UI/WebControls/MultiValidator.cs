/*
 * Supplies the concrete multi-control validator plus the design-time pieces that edit and draw it.
 * MultiValidator picks its server test from ValidatorControlType and, for uplevel output, names a
 * matching client function in an attribute. In the property grid, ControlToValidateEditor opens
 * ControlEditor as a modal dialog seeded with the current ControlToValidate. The user moves page
 * control IDs between two lists, and on OK the chosen IDs come back as one comma-separated string,
 * signalled by a DialogResult of Abort. MultiValidatorDesigner draws the validator on the design
 * surface as a label showing its error message.
 */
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
    using System;
    using System.ComponentModel;
    using System.Drawing.Design;
    using System.Text.RegularExpressions;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    /// <summary>
    /// 多项校验控件.
    /// </summary>
    [DefaultProperty("ErrorMessage")]
    public class MultiValidator : BaseMultiValidator, IValidator
    {
        /// <summary>
        /// Key object identifying ServerValidate handlers in the control's Events list. The static
        /// constructor creates it once per type, so every instance uses the same key.
        /// </summary>
        private static object EventServerValidate;

        #region Constructor
        static MultiValidator()
        {
            EventServerValidate = new object();
        }

        /// <summary>
        /// 构造函数.
        /// </summary>
        public MultiValidator()
        {
        }
        #endregion

        #region InitialValue
        /// <summary>
        /// This is initial value of control being validated.
        /// 如果用户没有输入那么此值将赋给它.
        /// </summary>
        [
        Category("Behavior")
        ]
        public string InitialValue
        {
            set
            {
                // Stored under "Initialvalue"; the required check treats a value equal to this
                // text, after trimming both, as not entered.
                ViewState["Initialvalue"] = value;
            }
            get
            {
                if (null != ViewState["Initialvalue"] )
                {
                    return (string)ViewState["Initialvalue"];
                }
                else
                {
                    return String.Empty;
                }
            }
        }
        #endregion

        /// <summary>
        ///  此值将被RegularExpressionValidator所运用.
        /// </summary>
        #region ValidationExpression
        [

        Category("Behavior"),
        Editor("System.Web.UI.Design.WebControls.RegexTypeEditor,System.Design", typeof(UITypeEditor)),
        Description("ValidationExpression"),
        DefaultValue(""),
        Bindable(true)
        ]

        public string ValidationExpression
        {
            set
            {
                try
                {
                    // Matching against an empty string forces the pattern to parse, so an invalid
                    // pattern is rejected with an HttpException before anything is stored.
                    Regex.IsMatch("", value);
                }
                catch
                {
                    throw new HttpException("错误的表达式.");
                }

                ViewState["ValidationExpression"] = value;
            }
            get
            {
                object expression = ViewState["ValidationExpression"];
                if (expression != null)
                {
                    return (string)expression;
                }
                return String.Empty;
            }
        }
        #endregion

        #region CompareValidator Proper

        #region ControlToCompare
        /// <summary>
        /// 此值将被比较校验控件调用
        /// 而勿需调用其他的控件
        /// 将此值与当前的控件进行比较
        /// </summary>
        public string ControlToCompare
        {
            set
            {
                ViewState["ControlToCompare"] = value;
            }
            get
            {
                if ( null != ViewState["ControlToCompare"])
                {
                    return (string)ViewState["ControlToCompare"];
                }
                else
                {
                    return String.Empty;
                }
            }
        }
        #endregion

        #region Operator
        /// <summary>
        /// 此值将被比较校验控件所运用来进行控件值的比较
        /// </summary>
        public ValidationCompareOperator Operator
        {
            set
            {
                // Accepts the operators from Equal through DataTypeCheck only.
                if ( (value < ValidationCompareOperator.Equal) || (value > ValidationCompareOperator.DataTypeCheck) )
                {
                    throw new ArgumentOutOfRangeException("value");
                }
                ViewState["Operator"] = value;
            }
            get
            {
                if (null != ViewState["Operator"])
                {
                    return (ValidationCompareOperator)ViewState["Operator"];
                }
                else
                {
                    return ValidationCompareOperator.Equal;
                }
            }
        }
        #endregion

        #region ValueToCompare
        /// <summary>
        /// 此值将被比较校验控件所运用来进行控件值的比较.
        /// </summary>
        public string ValueToCompare
        {
            set
            {
                ViewState["ValueToCompare"] = value;
            }
            get
            {
                if (null != ViewState["ValueToCompare"] )
                {
                    return (string)ViewState["ValueToCompare"];
                }
                else
                {
                    return String.Empty;
                }
            }
        }
        #endregion

        #region Custom Validator Proper

        /// <summary>
        /// 此值将在自定义校验控件客户端被调用.
        /// </summary>
        public string ClientValidationFunction
        {
            set
            {
                ViewState["ClientValidationFunction"] = value;
            }
            get
            {
                if (null != ViewState["ClientValidationFunction"])
                {
                    return (string)ViewState["ClientValidationFunction"];
                }
                else
                {
                    return String.Empty;
                }
            }
        }
        #endregion
        #endregion

        #region AddAttributesToRender
        /// <summary>
        /// Renders attributes to server.
        /// </summary>
        /// <param name="writer">The <see cref="System.Web.UI.HtmlTextWriter"/> that represents the output stream to render HTML content on the client.</param>
        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            base.AddAttributesToRender (writer);
            if(RenderUplevel)
            {
                // The client function name is the enum member name plus a suffix, so
                // MultiRegularExpressionValidator gives
                // "MultiRegularExpressionValidatorEvaluateIsValid". The initial value is always
                // written, even when empty; the expression is written only when set.
                writer.AddAttribute("evaluationfunction", ValidatorControlType.ToString() + "EvaluateIsValid");
                writer.AddAttribute("initialvalue", InitialValue);
                if (ValidationExpression.Length > 0)
                {
                    writer.AddAttribute("validationexpression", ValidationExpression);
                }
            }
        }
        #endregion

        #region EvaluateIsValid
        /// <summary>
        /// 赋值给base类中的属性IsValid校验后的值.
        /// </summary>
        /// <returns>校验后真值.</returns>
        protected override bool EvaluateIsValid()
        {
            bool isValidControl = true;
            // Unknown type numbers fall back to the required check.
            switch (ValidatorControlType)
            {
                case ValidatorControlTypes.MultiRequiredValidator:/* 必填 */
                    isValidControl = RequiredValidatorEvaluateIsValid();
                    break;
                case ValidatorControlTypes.MultiRegularExpressionValidator: /* 正则表达式 */
                    isValidControl = RegularExpressionValidatorEvaluateIsValid();
                    break;
                case ValidatorControlTypes.MultiRangeValidator:/* 范围 */
                    isValidControl = RangeValidatorEvaluateIsValid();
                    break;
                case ValidatorControlTypes.MultiCompareValidator:/*比较 */
                    isValidControl = CompareValidatorEvaluateIsValid();
                    break;
                case ValidatorControlTypes.MultiCustomValidator:/* 自定义 */
                    isValidControl = CustomValidatorEvaluateIsValid();
                    break;
                default:/* 必填*/
                    isValidControl = RequiredValidatorEvaluateIsValid();
                    break;
            }
            return isValidControl;
        }
        /// <summary>
        /// 校验必填控件.
        /// </summary>
        /// <returns>校验后的真值.</returns>
        private bool RequiredValidatorEvaluateIsValid()
        {
            string value;
            bool isvalid = true;
            // Every listed control must differ from InitialValue after both are trimmed; a control
            // that cannot be read gives null and counts as passing. Example: InitialValue "" with
            // values "abc" and "  " fails, because "  " trims to "". Once the result is false, the
            // && keeps it false for later controls.
            if (ControlToValidate.Length > 0)
            {
                foreach (string tempControlToValidate in ControlToValidate.Split(new char[]{','}))
                {
                    value = GetControlValidationValue(tempControlToValidate);

                    isvalid = isvalid && 
                        ( value == null || !value.Trim().Equals(InitialValue.Trim()));
                }
            }
            return isvalid;
        }
        /// <summary>
        /// 校验正则表达式控件.
        /// </summary>
        /// <returns>校验后的真值.</returns>
        private bool RegularExpressionValidatorEvaluateIsValid()
        {
            string value;
            bool isvalid = true;
            if (ControlToValidate.Length > 0)
            {
                foreach (string tempControlToValidate in ControlToValidate.Split(new char[]{','}))
                {
                    value = GetControlValidationValue(tempControlToValidate);

                    try
                    {
                        // The pattern must cover the whole value, so a match must start at index 0
                        // and span the full length. Example: \d+ against "12a" matches "12" at 0
                        // with length 2, not 3, so the check fails.
                        Match regular = Regex.Match(value, ValidationExpression);

                        isvalid = isvalid && 
                            (value == null || (regular.Success && regular.Index == 0 && regular.Length == value.Length) );
                    }
                    catch
                    {
                        // Any exception while matching, such as one raised by a null value from an
                        // unreadable control, ends the whole check with true and leaves later
                        // controls untested.
                        return true;
                    }
                }
            }
            return isvalid;
        }
        /// <summary>
        /// 校验范围控件.
        /// </summary>
        /// <returns>校验后的真值.</returns>
        private bool RangeValidatorEvaluateIsValid()
        {
            return true;
        }

        /// <summary>
        /// 校验比较控件.
        /// </summary>
        /// <returns>校验后的真值.</returns>
        private bool CompareValidatorEvaluateIsValid()
        {
            return true;
        }

        /// <summary>
        /// 校验自定义控件.
        /// </summary>
        /// <returns>校验后的真值.</returns>
        private bool CustomValidatorEvaluateIsValid()
        {
            return true;
        }
        #endregion

        #region RaiseOnServerValidate

        /// <summary>
        /// Raises the OnServerValidate event.
        /// </summary>
        /// <param name="value">Value of the control being validated.</param>
        protected virtual bool OnServerValidate(string value)
        {
            // Handlers are looked up under the shared key. Without a handler the value counts as
            // valid; otherwise the handler's IsValid, which starts as true, is returned.
            ServerValidateEventHandler handler = (ServerValidateEventHandler)Events[EventServerValidate];
            ServerValidateEventArgs args = new ServerValidateEventArgs(value, true);
            if (handler != null)
            {
                handler(this, args);
                return args.IsValid;
            }
            return true;
        }

        /// <summary>
        /// Occurs when the Validate method of this particular instance of the validator class is called.
        /// </summary>
        public event ServerValidateEventHandler ServerValidate
        {
            add
            {
                // Handlers live in the control's Events list, keyed by EventServerValidate, rather
                // than in a delegate field.
                Events.AddHandler(EventServerValidate, value);
            }
            remove
            {
                Events.RemoveHandler(EventServerValidate, value);
            }
        }
        #endregion
    }
}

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
            // Renders a temporary Label rather than the validator itself, so design view shows the
            // message in the validator's colour without running validation or registering scripts.
            MultiValidator regulator = (MultiValidator)Component;

            // create text writer
            System.IO.StringWriter sw = new System.IO.StringWriter();
            HtmlTextWriter output = new HtmlTextWriter(sw);

            System.Web.UI.WebControls.Label validator = new System.Web.UI.WebControls.Label();
            // An empty ErrorMessage shows the fixed text; the control's own message is left as set.
            if (!(regulator.ErrorMessage == string.Empty))
            {
                validator.Text = regulator.ErrorMessage;
            }
            else
                validator.Text = "输入项输入不规范.";
            validator.ForeColor = regulator.ForeColor;
            validator.RenderControl(output);

            return sw.ToString();
        }


        protected override string GetEmptyDesignTimeHtml()
        {
            MultiValidator regulator = (MultiValidator)Component;

            // create text writer
            System.IO.StringWriter sw = new System.IO.StringWriter();
            HtmlTextWriter output = new HtmlTextWriter(sw);

            System.Web.UI.WebControls.Label validator = new System.Web.UI.WebControls.Label();
            // The empty view always uses the fixed message.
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
        /// ControlToValidateEditor replaces this with the validator being edited before the dialog
        /// is shown; Load reads its Page.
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
        /// OK builds the comma-separated result here; it starts empty.
        /// </summary>
        public string ControlsToValidate;

        private System.Windows.Forms.ListBox lbxAllElement1;
        private System.Windows.Forms.ListBox lbxValidateElement1;
        private System.Windows.Forms.Button btnAddElement1;
        private System.Windows.Forms.Button btnRemoveElement1;
        private System.Windows.Forms.Button btnCancel1;
        private System.Windows.Forms.Button btnConfirm1;

        /// <summary>
        /// The ControlToValidate value the dialog opens with; its IDs seed the right-hand list.
        /// </summary>
        public string InitialValues;
        
        public ControlEditor()
        {
            ControlsToValidate = "";
            InitialValues = "";
            Components = null;

            InitializeComponent();
        }

        private void ControlEditor_Load(object sender, System.EventArgs e)
        {
            // The left list gets each direct child of the page whose type has a validation
            // property and whose ID is not found inside InitialValues; controls nested in other
            // containers are not listed. The right list gets the initial IDs in their stored
            // order.
            lbxAllElement1.Items.Clear();

            System.Web.UI.ControlCollection ctrls;
            ctrls = HostingControl.Page.Controls;

            int i;
            for (i = 0; i < ctrls.Count; i++)
            {
                if (GetValidationProperty(ctrls[i]) != null)
                {
                    if ((InitialValues + ",").IndexOf(ctrls[i].ID) < 0)
                    {
                        lbxAllElement1.Items.Add(ctrls[i].ID);
                    }
                }
            }
            if (InitialValues.Length > 0)
            {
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
        /// Same attribute-to-descriptor lookup as BaseMultiValidator.GetValidationProperty, used by
        /// Load to decide which page controls can be offered.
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

        /// <summary>
        /// Lays out the two lists and four buttons and wires the moves. Double-click, the add
        /// button or dragging move IDs right; the remove button or the Delete key move them back.
        /// CancelButton lets Escape close the dialog with Cancel.
        /// </summary>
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
            // Selected items are copied to an array before removal, because removing from Items
            // while walking SelectedItems would shift that collection.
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
            if (lbxValidateElement1.SelectedIndex < 0)
            {
                MessageBox.Show("请选择一个控件删除.");
                return;
            }
            // Same copy-then-remove steps as adding, in the opposite direction.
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
            // Joins the right-hand IDs in list order, so "txtA" and "txtB" give "txtA,txtB".
            for (int i = 0; i < lbxValidateElement1.Items.Count; i++)
            {
                if (i != 0)
                {
                    ControlsToValidate = ControlsToValidate + ",";
                }
                ControlsToValidate = ControlsToValidate + lbxValidateElement1.Items[i].ToString();

            }
            // Abort, not OK, is the value ControlToValidateEditor checks before taking the result;
            // Cancel keeps the old value.
            this.DialogResult = DialogResult.Abort;
            this.Close();


        }

        private void btnCancel1_Click(object sender, System.EventArgs e)
        {

        }

        private void lbxAllElement1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Starts a drag only when the press lands on an item; IndexFromPoint gives a negative
            // index for empty space.
            if ((lbxAllElement1.Items.Count == 0) || (lbxAllElement1.IndexFromPoint(e.X, e.Y) < 0))
            {
                return;
            }
            string strInfo;
            strInfo = lbxAllElement1.Items[lbxAllElement1.IndexFromPoint(e.X, e.Y)].ToString();
            DoDragDrop(strInfo, DragDropEffects.All);

        }

        private void lbxValidateElement1_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {

            if (e.Data.GetDataPresent(System.Windows.Forms.DataFormats.StringFormat))
            {
                string strInfo;
                strInfo = (string)e.Data.GetData(DataFormats.StringFormat);
                // An ID already in the right list is ignored, so a drop never creates duplicates.
                bool bIsCaned = false;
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
                    lbxAllElement1.Items.Remove(strInfo);
                }
            }
        }

        private void lbxValidateElement1_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
        {
            // Accepting every effect lets any dragged data be dropped; DragDrop then keeps only
            // string data.
            e.Effect = DragDropEffects.All;
        }

        private void lbxValidateElement1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if ((e.KeyCode == Keys.Delete) && (lbxValidateElement1.SelectedItems.Count > 0))
            {
                // Delete mirrors the remove button, using the same copy-then-remove steps.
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

            // Double-click mirrors the add button for the current selection.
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
            // Works only when the grid supplies the edited instance and a service provider;
            // otherwise the incoming value is returned unchanged. The dialog is shown through the
            // editor service so it is modal to the designer.
            if ((context != null && context.Instance != null) && provider != null)
            {
                windowsService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
                ControlEditor editor = new ControlEditor();

                editor.HostingControl = (MultiValidator)context.Instance;
                editor.InitialValues = editor.HostingControl.ControlToValidate;
                // Abort means OK was pressed; any other result returns the validator's current
                // ControlToValidate.
                if (windowsService.ShowDialog(editor) == DialogResult.Abort)
                {
                    value = editor.ControlsToValidate;
                }
                else
                {
                    value = editor.HostingControl.ControlToValidate;
                }

            }
            return value;
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // Modal style makes the grid show a button that opens this dialog, but only while an
            // instance is being edited.
            if ((context != null && context.Instance != null))
            {
                return UITypeEditorEditStyle.Modal;
            }
            return base.GetEditStyle(context);
        }
    }
}
