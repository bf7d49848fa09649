using System;
using System.Collections.Specialized;
using System.Globalization;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Kingdee.ERP.Web.UI.WebControls
{
    /// <summary>
    /// 数字微调框：呈现为 number 输入框（步长 ChangedStep，范围 Min..Max），回发时取回 Value。
    /// </summary>
    [ToolboxData("<{0}:KDUpDown runat=server></{0}:KDUpDown>")]
    public class KDUpDown : WebControl, IPostBackDataHandler
    {
        public event EventHandler ValueChanged;

        public KDUpDown()
            : base(HtmlTextWriterTag.Input)
        {
        }

        public float Value
        {
            get { object o = ViewState["Value"]; return o == null ? 0f : (float)o; }
            set { ViewState["Value"] = value; }
        }

        public float Min
        {
            get { object o = ViewState["Min"]; return o == null ? 0f : (float)o; }
            set { ViewState["Min"] = value; }
        }

        public float Max
        {
            get { object o = ViewState["Max"]; return o == null ? float.MaxValue : (float)o; }
            set { ViewState["Max"] = value; }
        }

        /// <summary>每次增减的步长，默认 1。</summary>
        public float ChangedStep
        {
            get { object o = ViewState["ChangedStep"]; return o == null ? 1f : (float)o; }
            set { ViewState["ChangedStep"] = value; }
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "number");
            writer.AddAttribute(HtmlTextWriterAttribute.Name, this.UniqueID);
            writer.AddAttribute(HtmlTextWriterAttribute.Value, Value.ToString(CultureInfo.InvariantCulture));
            writer.AddAttribute("step", ChangedStep.ToString(CultureInfo.InvariantCulture));
            writer.AddAttribute("min", Min.ToString(CultureInfo.InvariantCulture));
            if (Max != float.MaxValue)
            {
                writer.AddAttribute("max", Max.ToString(CultureInfo.InvariantCulture));
            }
            base.AddAttributesToRender(writer);
        }

        /// <summary>
        /// 取回输入的数字并限制在 Min..Max 之内；不是数字时保留原值。
        /// </summary>
        public bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            float v;
            if (!float.TryParse(postCollection[postDataKey], NumberStyles.Float, CultureInfo.InvariantCulture, out v))
            {
                return false;
            }
            v = Math.Min(Math.Max(v, Min), Max);
            if (v == Value)
            {
                return false;
            }
            Value = v;
            return true;
        }

        public void RaisePostDataChangedEvent()
        {
            if (ValueChanged != null)
            {
                ValueChanged(this, EventArgs.Empty);
            }
        }
    }
}
