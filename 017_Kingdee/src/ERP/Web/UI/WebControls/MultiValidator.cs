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
                // The client function name is the enum name plus "EvaluateIsValid", e.g.
                // "MultiRequiredValidatorEvaluateIsValid"; renaming an enum member breaks the
                // match with the client script.
                writer.AddAttribute("evaluationfunction", ValidatorControlType.ToString() + "EvaluateIsValid");
                // Always written, even when empty, so the client required check compares against
                // "".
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
                // An undefined cast value falls back to the required check.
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
            if (ControlToValidate.Length > 0)
            {
                // Every listed control must differ from InitialValue after trimming; one control
                // still equal to it fails the whole group. A control that is not found gives null
                // and counts as valid.
                foreach (string tempControlToValidate in ControlToValidate.Split(new char[]{','}))
                {
                    value = GetControlValidationValue(tempControlToValidate);

                    // Whitespace alone equals the default empty InitialValue, so "   " fails as
                    // empty.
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
                        // The match must cover the whole value: index 0 and full length, so a
                        // partial match such as "12a" against \d+ fails.
                        Match regular = Regex.Match(value, ValidationExpression);

                        isvalid = isvalid && 
                            (value == null || (regular.Success && regular.Index == 0 && regular.Length == value.Length) );
                    }
                    catch
                    {
                        // Any exception while matching, including a null value, returns true for
                        // the whole group at once and skips the controls not yet checked.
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
            // Handlers are stored in the Events list under a static key shared by every instance;
            // with no handler, the value counts as valid.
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
