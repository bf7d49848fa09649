/*
 * Implements the shared behaviour of a validator that checks several input controls named in one
 * comma-separated list, and leaves the actual test to a subclass through EvaluateIsValid. The
 * control joins Page.Validators at init and leaves at unload, so the page's validation reaches
 * Validate here. Validate skips hidden or disabled validators, rechecks the control list and
 * stores the subclass result in IsValid. At pre-render it decides whether the browser gets client
 * script and, if so, registers an include file, a startup block and a submit hook.
 * AddAttributesToRender and Render then emit the tag with client attributes or plain server
 * output.
 */
namespace Kingdee.ERP.Web.UI.WebControls
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Reflection;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    /// <summary>
    /// 多项校验类基类.
    /// </summary>
    [DefaultProperty("ErrorMessage")]
    public abstract class BaseMultiValidator : Label, IValidator
    {
        #region Private Const
        /// <summary>
        /// IncludeScriptFormat joins ScriptPath and this name into the include tag's src. For
        /// example, "../js/" and this name give "../js/BaseMultiValidation.js".
        /// </summary>
        private const string ValidatorFileName = "BaseMultiValidation.js";
        /// <summary>
        /// Both keys hold the same string. Client script blocks and startup scripts are kept in
        /// separate page registries, so sharing the key does not make one registration hide the
        /// other.
        /// </summary>
        private const string ValidatorIncludeScriptKey = "MultiValidatorIncludeScript";
        private const string MultiValidatorIncludeScriptKey = "MultiValidatorIncludeScript";
        /// <summary>
        /// Passed through String.Format, so the script's own braces are doubled to come out single.
        /// {0} receives the missing-file message, which is alerted when the include file has not
        /// defined Page_MultiValidationVer; otherwise MultiValidatorOnLoad runs.
        /// MultiValidatorOnSubmit returns MultiValidatorCommonOnSubmit's result only while
        /// Page_MultiValidationActive is true.
        /// </summary>
        private const string ValidatorStartupScript = @"
<script language=""javascript"">
<!--

var Page_MultiValidationActive = false;
if (typeof(Page_MultiValidationVer) == ""undefined"")
    alert(""{0}"");
else
    MultiValidatorOnLoad();

function MultiValidatorOnSubmit() {{
	if (typeof(Page_MultiClientValidate) == ""function"") Page_MultiClientValidate();
    if (Page_MultiValidationActive) {{
        return MultiValidatorCommonOnSubmit();
    }}
}}

// -->
</script>
        ";

        /// <summary>
        /// {0} is the script language, {1} the path and {2} the file name; the leading line break
        /// separates the tag from earlier blocks.
        /// </summary>
        private const string IncludeScriptFormat = "\r\n<script language=\"{0}\" src=\"{1}{2}\"></script>";
        #endregion

        #region Private Attributes
        /// <summary>
        /// Set only in OnPreRender; Render reads it to tell a normal page render from one where
        /// pre-render never ran.
        /// </summary>
        private bool preRenderCalled;
        /// <summary>
        /// Caches the outcome of ControlPropertiesValid in propertiesValid until OnPreRender or
        /// Validate clears it.
        /// </summary>
        private bool propertiesChecked ;
        private bool propertiesValid;
        /// <summary>
        /// Decided in OnPreRender by DetermineRenderUplevel; it selects client-script output in
        /// AddAttributesToRender and Render.
        /// </summary>
        private bool renderUplevel;
        private bool isValid;
        #endregion

        #region ValidatorControlTypes
        /// <summary>
        /// Validator Controls Types.
        /// </summary>
        public enum ValidatorControlTypes
        {
            /// <summary>
            /// 必填
            /// </summary>
            MultiRequiredValidator = 0,
            /// <summary>
            /// 正则表达式.
            /// </summary>
            MultiRegularExpressionValidator = 1,
            /// <summary>
            /// 范围.
            /// </summary>
            MultiRangeValidator = 2,
            /// <summary>
            /// 比较大小.
            /// </summary>
            MultiCompareValidator = 3,
            /// <summary>
            /// 自定义.
            /// </summary>
            MultiCustomValidator = 4,
        }

        #endregion

        #region 校验控件属性

        #region ControlToValidate
        /// <summary>
        /// 到校验的控件.
        /// </summary>
        [
        Description("选择需要校验的控件"),
        Editor(typeof(ControlToValidateEditor), typeof(UITypeEditor))
        ]
        public string ControlToValidate
        {
            set
            {
                ViewState["ControlToValidate"] = value;
            }
            get
            {
                // Holds control IDs separated by commas, for example "txtName,txtCode". Entries
                // are split but not trimmed. An unset value reads as empty, which
                // ControlPropertiesValid rejects.
                if ( null != ViewState["ControlToValidate"])
                {
                    return (string)ViewState["ControlToValidate"];
                }
                else
                {
                    return String.Empty;
                }
            }
        }
        #endregion

        /// <summary>
        /// 需要校验的控件类型.
        /// </summary>
        /// <value>校验的类型</value>
        public ValidatorControlTypes ValidatorControlType
        {
            get
            {
                // Unset defaults to the required check, matching the subclass's default case.
                if (null != ViewState["ValidatorControlType"] )
                {
                    return (ValidatorControlTypes)ViewState["ValidatorControlType"];
                }
                else
                {
                    return ValidatorControlTypes.MultiRequiredValidator;
                }
            }

            set
            {
                ViewState["ValidatorControlType"] = value;
            }

        }
        /// <summary>
        /// 脚本的相对路径.
        /// </summary>
        [
        Category("Data")
        ]
        public string ScriptPath
        {
            get
            {
                if (null != ViewState["ScriptPath"])
                {
                    return (string)ViewState["ScriptPath"];
                }
                else
                {
                    // Default relative folder for the include file, resolved by the browser
                    // against the page's URL.
                    return "../js/";
                }
            }

            set
            {
                ViewState["ScriptPath"] = value;
            }
        }

        #region ErrorMessage
        /// <summary>
        /// 错误信息提示
        /// </summary>
        [
        DefaultValue(""),
        Category("Appearance"),
        Description("Error Message"),
        Bindable(true)
        ]
        public string ErrorMessage {
            set
            {
                ViewState["ErrorMessage"] = value;
            }
            get
            {
                // An unset message falls back to a fixed text, so ErrorMessage is empty only when
                // explicitly set to an empty string.
                if (null != ViewState["ErrorMessage"] )
                {
                    return (string)ViewState["ErrorMessage"];
                }
                else
                {
                    return "输入项输入不规范.";
                }
            }
        }
        #endregion

        private string ValidControls
        {
            get
            {
                if (null != ViewState["ValidControls"] )
                {
                    return (string)ViewState["ValidControls"];
                }
                else
                {
                    return String.Empty;
                }
            }
            set
            {
                ViewState["ValidControls"] = value;
            }
        }

        #region ForeColor
        /// <summary>
        /// 前景色
        /// </summary>
        [
        DefaultValue(typeof(Color), "Red"),
        Category("Appearance")
        ]
        public override Color ForeColor {
            get {
                return base.ForeColor;
            }
            set {
                base.ForeColor = value;
            }
        }
        #endregion

        /// <summary>
        /// Specifies whether client side validation will be performed.
        /// </summary>
        [
        DefaultValue(true),
        Category("Behavior")
        ]
        public bool EnableClientScript
        {
            set
            {
                ViewState["EnableClientScript"] = value;
            }
            get
            {
                // An unset entry reads as true, matching the DefaultValue attribute.
                if ( null == ViewState["EnableClientScript"] ||
                    (bool)ViewState["EnableClientScript"] == true)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        #region Enabled
        /// <summary>
        ///     Indicates whether the web control is enabled. A control that is
        ///     not enabled is always valid.
        /// </summary>
        [Category("Behavior")]
        public override bool Enabled
        {
            set
            {
                base.Enabled = value;
                // 如果是禁用无效
                if (false == value)
                {
                    isValid = true;
                }
            }
            get
            {
                return base.Enabled;
            }
        }
        #endregion

        #region IsValid
        /// <summary>
        ///     Indicates whether the value specified in the validated control is
        ///    valid.
        /// </summary>
        [DesignerSerializationVisibility(
        DesignerSerializationVisibility.Hidden),
        DefaultValue(true),
        Category("Behavior"),
        Browsable(false),
        Description("Is Valid")
        ]
        public bool IsValid
        {
            set
            {
                isValid = value;
            }
            get
            {
                return isValid;
            }
        }
        #endregion

        #endregion

        #region Constructor
        /// <summary>
        /// 构造函数
        /// </summary>
        public BaseMultiValidator()
        {
            // Starts valid so a page that renders before any validation shows no error.
            isValid = true;
            propertiesChecked = false;
            propertiesValid = true;

            renderUplevel = false;

            ForeColor = Color.Red;

            Enabled = true;
        }
        #endregion

        #region AddAttributesToRender
        /// <summary>
        /// Overrides <see cref="System.Web.UI.WebControls.WebControl.AddAttributesToRender"/> to add the validator attributes.
        /// </summary>
        /// <param name="writer">The <see cref="System.Web.UI.HtmlTextWriter"/> that represents the output stream to render HTML content on the client.</param>
        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            // While the validator is disabled, Enabled is switched on around the base call so the
            // base writes no disabled attribute, then restored at the end. The disabled state is
            // sent instead as enabled="False" for the client script.
            bool beginDisabled;
            string RenderID ;
            string RenderControlsIDs ="";
            // 是否可用
            beginDisabled = !Enabled;
            if (beginDisabled)
            {
                Enabled = true;
            }

            base.AddAttributesToRender(writer);

            if (RenderUplevel)
            {
                if (ID == null)
                {
                    // An ID-less control writes its generated ClientID so the client can find the
                    // tag, which RegisterValidatorDeclaration also looks up by ClientID.
                    writer.AddAttribute("id", ClientID );
                }

                if (ControlToValidate.Length > 0)
                {
                    // Maps each listed name to its ClientID, drops repeats and trims trailing
                    // commas. Example: "a,b,a" with ClientIDs "f_a" and "f_b" builds "f_a,f_b,"
                    // and writes "f_a,f_b".
                    string[] controlsID = ControlToValidate.Split(new char[]{','});
                    for(int i = 0 ; i < controlsID.Length ; i++ )
                    {
                        RenderID = GetControlRenderID(controlsID[i]);
                        if (0 > RenderControlsIDs.IndexOf(RenderID + ","))
                        {
                            RenderControlsIDs = RenderControlsIDs + RenderID + ",";
                        }
                    }
                    while(RenderControlsIDs.EndsWith(","))
                    {
                        RenderControlsIDs = RenderControlsIDs.Substring(0,RenderControlsIDs.Length -1);
                    }
                    writer.AddAttribute("controltovalidate", RenderControlsIDs);
                }
                if (ErrorMessage.Length > 0)
                {
                    // The third argument asks the writer to HTML-encode the message as an
                    // attribute value.
                    writer.AddAttribute("errormessage", ErrorMessage, true);
                }
                ValidatorDisplay display = Display;
                // Static is the client default, so only None and Dynamic are written.
                if (display != ValidatorDisplay.Static)
                {
                    writer.AddAttribute("display", PropertyConverter.EnumToString(typeof(ValidatorDisplay), display));
                }
                if (!IsValid)
                {
                    writer.AddAttribute("isvalid", "False");
                }
                if (beginDisabled)
                {
                    writer.AddAttribute("enabled", "False");
                }
            }

            if (beginDisabled)
            {
                Enabled = false;
            }
        }
        #endregion

        #region CheckControlValidationProperty
        /// <summary>
        /// Ensures that the specified property from validation
        /// 确定一个属性可有验证.
        /// </summary>
        /// <param name="controlsProp">属性.</param>
        /// <param name="propertyName">属性.</param>
        protected void CheckControlValidationProperty(string controlsProp , string propertyName)
        {
            
            Control control ;
            PropertyDescriptor validationProperty;
            // Empty entries, such as the one after a trailing comma, are skipped. Any other name
            // must resolve in the naming container to a control whose type names a validation
            // property, or an HttpException stops the page.
            foreach (string controlProp in controlsProp.Split(new char[]{','}))
            {
                if (controlProp != "")
                {
                    control = NamingContainer.FindControl(controlProp);
                    if (control == null)
                    {
                        throw new HttpException("控件没有发现.");
                    }
                    validationProperty = GetValidationProperty(control);
                    if (validationProperty == null)
                    {
                        throw new HttpException("控件不能被校验.");
                    }
                }
            }
        }
        #endregion

        #region ControlPropertiesValid
        /// <summary>
        /// Checks whether control properties are set correctly
        /// 验证是否设置正确
        /// </summary>
        /// <returns>True if the property properly exists, otherwise False</returns>
        protected bool ControlPropertiesValid()
        {
            // Either returns true or throws, so PropertiesValid is true whenever it returns.
            if (ControlToValidate.Length == 0)
            {
                throw new HttpException("请至少选择一个控件进行验证.");
            }

            CheckControlValidationProperty(ControlToValidate , "ControlToValidate");

            return true;
        }
        #endregion

        #region GetControlRenderID
        /// <summary>
        /// Returns the RenderID for a specified control name.
        /// 返回渲染每个控件的ID.
        /// </summary>
        /// <param name="name">控件Name</param>
        /// <returns>渲染后的ID</returns>
        protected string GetControlRenderID(string name)
        {
            Control control = FindControl(name);

            // A name that finds no control yields an empty string in place of a ClientID.
            return (control == null) ? "" : control.ClientID;
        }
        #endregion

        #region GetControlValidationValue
        /// <summary>
        /// 得到需要验证的值
        /// </summary>
        /// <param name="name">控件name.</param>
        /// <returns>返回值的类型</returns>
        protected string GetControlValidationValue(string name)
        {
            // Returns null when the control or its validation property is missing. Otherwise it
            // returns the Value of a ListItem, the ToString of any other value, or an empty string
            // for a null value. The subclass treats null as a control that cannot be checked.
            Control control = NamingContainer.FindControl(name);

            if (control == null)
            {
                return null;
            }
            PropertyDescriptor validationProperty = GetValidationProperty(control);

            if (validationProperty == null)
            {
                return null;
            }
            object value = validationProperty.GetValue(control);

            if (value is ListItem)
            {
                return ((ListItem)value).Value;
            }
            if (value != null)
            {
                return value.ToString();
            }
            return String.Empty;

        }
        #endregion

        #region GetValidationProperty

        /// <summary>
        /// 调用指定控件得到指定相应的属性..
        /// </summary>
        /// <param name="component">控件</param>
        /// <returns>返回与指定属性相匹配的已命名类型的 System.ComponentModel.PropertyDescriptor。</returns>
        public static PropertyDescriptor GetValidationProperty(object component)
        {
            // Reads the ValidationPropertyAttribute on the control's type (a TextBox names Text)
            // and returns that property's descriptor, or null if the type has none.
            ValidationPropertyAttribute validationPro = (ValidationPropertyAttribute)TypeDescriptor.GetAttributes(component)[typeof(ValidationPropertyAttribute)];
            if ( null != validationPro  && validationPro.Name != null)
            {
                return TypeDescriptor.GetProperties(component,null)[validationPro.Name];
            }
            return null;
        }
        #endregion

        /// <summary>
        /// 当初始化时调用
        /// </summary>
        /// <param name="e"></param>
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            // Joining Page.Validators is what makes the page's validation call this control's
            // Validate; OnUnload removes it again.
            Page.Validators.Add(this);
        }

        /// <summary>
        /// 重载Unload.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnUnload(EventArgs e)
        {
            if (Page != null)
            {
                Page.Validators.Remove(this);
            }
            base.OnUnload(e);
        }

        /// <summary>
        /// 重载OnPreRender
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            preRenderCalled = true;
            // Clearing propertiesChecked makes Render run the control-list check again against the
            // final control tree.
            propertiesChecked = false;
            renderUplevel = DetermineRenderUplevel();
            if (renderUplevel)
            {
                // Only uplevel browsers get the include file, the startup block and the submit
                // hook.
                RegisterValidatorCommonScript();
            }
        }
        #region DetermineRenderUplevel

        #region DetermineRenderUplevel
        /// <summary>
        /// 决定下一级呈现
        /// </summary>
        /// <returns>是否是下一级D呈现</returns>
        protected virtual bool DetermineRenderUplevel()
        {
            Page page = Page;
            if (page == null || page.Request == null)
            {
                return false;
            }
            // Requires client script enabled, a W3C DOM of major version 1 or more, and ECMAScript
            // 1.2 or later. For example, 1.5 compares above 1.2 and passes, while 1.1 fails and
            // the validator falls back to server output.
            return (
                EnableClientScript &&
                page.Request.Browser.W3CDomVersion.Major >= 1 &&
                !(page.Request.Browser.EcmaScriptVersion.CompareTo(new Version(1, 2))<0)
                );
        }
        #endregion
        #endregion

        /// <summary>
        /// 注册客户端脚本
        /// </summary>
        protected void RegisterValidatorCommonScript()
        {
            // The include tag goes into the client block area so the file is loaded before the
            // startup block that calls into it.
            if (!Page.IsClientScriptBlockRegistered(MultiValidatorIncludeScriptKey))
            {
                string script = String.Format( IncludeScriptFormat ,
                    "javascript",
                    ScriptPath ,
                    ValidatorFileName);
                Page.RegisterClientScriptBlock(MultiValidatorIncludeScriptKey,script);
            }
            if (!Page.IsStartupScriptRegistered(ValidatorIncludeScriptKey))
            {
                string scriptPath = "脚本文件未发现 : " + ScriptPath + ValidatorFileName;
                string script = String.Format(ValidatorStartupScript , scriptPath );
                Page.RegisterStartupScript(MultiValidatorIncludeScriptKey, script);
            }

            // Each validator repeats this call, but the page keeps one statement per key, so the
            // form's onsubmit calls MultiValidatorOnSubmit once.
            Page.RegisterOnSubmitStatement("MultiValidatorOnSubmit", "return MultiValidatorOnSubmit();");
        }
        protected virtual void RegisterValidatorDeclaration()
        {
            // Adds document.getElementById of this ClientID to the client array
            // Page_MultiValidators, one entry per validator that renders uplevel.
            string declaration = @"document.getElementById(""" + ClientID + @""")";
            Page.RegisterArrayDeclaration("Page_MultiValidators",declaration);
        }
        /// <summary>
        /// 重载Render
        /// </summary>
        /// <param name="writer"></param>
        protected override void Render(HtmlTextWriter writer)
        {
            
            bool performedValidation;
            // When OnPreRender never ran, the validator renders as downlevel and as if it had
            // failed, so its message shows. The property check is marked passed without running.
            if (!preRenderCalled)
            {
                propertiesChecked = true;
                propertiesValid = true;
                renderUplevel = false;
                performedValidation = true;
            }
            else
            {
                // Otherwise an error is shown only for an enabled validator whose last test
                // failed.
                performedValidation = Enabled && !IsValid;
            }

            // This getter runs ControlPropertiesValid when OnPreRender has cleared the cache, so a
            // bad control list throws here.
            if (!PropertiesValid)
            {
                return;
            }

            ValidatorDisplay display = Display;

            bool renderValidatorProperties;
            bool renderTag;

            if (RenderUplevel)
            {
                // Uplevel scripting
                renderValidatorProperties = true;
                // Uplevel always writes the tag so client script can show or hide it later;
                // downlevel writes it only when there is an error to show.
                renderTag = display != ValidatorDisplay.None;
            }
            else
            {
                // No uplevel scripting
                renderTag = (display != ValidatorDisplay.None) && performedValidation;
                renderValidatorProperties = renderTag;
            }

            if (renderValidatorProperties && RenderUplevel)
            {
                RegisterValidatorDeclaration();
                // Example: uplevel, valid and Dynamic gives display:none, so the tag takes no
                // space. Uplevel, valid and Static gives visibility:hidden, so it keeps its space.
                // An invalid validator gets neither style.
                if (display == ValidatorDisplay.None ||
                    (performedValidation == false &&
                    display == ValidatorDisplay.Dynamic)
                    )
                {
                    Style["display"] = "none";
                }
                else
                {
                    if (performedValidation == false)
                    {
                        Style["visibility"] = "hidden";
                    }
                }
            }

            if ( renderValidatorProperties )
            {
                
                RenderBeginTag (writer);
            }

            if (renderTag)
            {
                // Content is the control's Text or its child controls when present, otherwise
                // ErrorMessage.
                if (Text.Trim().Length > 0)
                {
                    this.RenderContents(writer);
                }
                else if (HasControls())
                {
                    this.RenderContents(writer);
                }
                else
                {
                    writer.Write(ErrorMessage);
                }
            }
            else
            {
                // A downlevel Static validator with nothing to show writes a non-breaking space in
                // place of the tag.
                if (!RenderUplevel &&
                    (display == ValidatorDisplay.Static)
                    )
                {
                    writer.Write("&nbsp;");
                }
            }

            if (renderValidatorProperties)
            {
                RenderEndTag(writer);
            }

        }
        #region PropertiesValid
        /// <summary>
        /// 属性是否校验
        /// </summary>
        protected virtual bool PropertiesValid
        {
            get
            {
                // Runs the control-list check at most once between cache resets.
                if (!propertiesChecked)
                {
                    propertiesValid = ControlPropertiesValid();
                    propertiesChecked = true;
                }
                return propertiesValid;
            }
        }
        #endregion

        #region RenderUplevel
        /// <summary>
        /// 渲染下一层
        /// </summary>
        protected bool RenderUplevel
        {
            get 
            {
                return renderUplevel;
            }
        }
        #endregion

        #region Display
        /// <summary>
        /// 显示方式
        /// </summary>
        [Category("Appearance"),
        DefaultValue(ValidatorDisplay.Static),
        Description("Display"),
        Bindable(true)
        ]
        public ValidatorDisplay Display
        {
            set
            {
                // Accepts only None, Static and Dynamic; any other cast number throws.
                if ((value < ValidatorDisplay.None) ||
                    (value > ValidatorDisplay.Dynamic)
                    )
                {
                    throw new ArgumentException();
                }
                ViewState["Display"] = value;
            }
            get
            {
                if ( null != ViewState["Display"])
                {
                    return (ValidatorDisplay)ViewState["Display"];
                }
                else
                {
                    return ValidatorDisplay.Static;
                }
            }
        }
        #endregion

        #region Culture
        /// <summary>
        /// Specifies the culture information to use when parsing ControlToValidate's value in server side validation.
        /// </summary>
        public System.Globalization.CultureInfo Culture
        {
            set
            {
                ViewState["Culture"] = value;
            }
            get
            {
                if (null != ViewState["Culture"] )
                {
                    return (System.Globalization.CultureInfo)ViewState["Culture"];
                }
                else
                {
                    // Unset falls back to the thread's current culture at each read.
                    return System.Globalization.CultureInfo.CurrentCulture;
                }
            }
        }
        #endregion

        /// <summary>
        /// 校验
        /// </summary>
        public void Validate()
        {
            // A validator that is hidden, disabled, or inside any hidden ancestor counts as valid
            // without running its test.
            if (!Visible || !Enabled)
            {
                IsValid = true;
                return;
            }

            Control parent = Parent;
            while (parent != null)
            {
                if (!parent.Visible)
                {
                    IsValid = true;
                    return;
                }
                parent = parent.Parent;
            }

            // Forces a fresh control-list check; a missing or unvalidatable control throws here
            // before EvaluateIsValid runs.
            propertiesChecked = false;
            if (!PropertiesValid)
            {
                IsValid = true;
                return;
            }
			// The subclass result is kept in IsValid, which Render and AddAttributesToRender read
			// to decide whether the message shows.
			IsValid = EvaluateIsValid();
			
        }
        /// <summary>
        /// 对校验的结果赋给属性IsValid
        /// </summary>
        /// <returns>true是校验通过，false不通过</returns>
        protected abstract bool EvaluateIsValid();
    }
}
