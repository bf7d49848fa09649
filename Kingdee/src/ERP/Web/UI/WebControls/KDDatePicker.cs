using System;
using System.Collections.Specialized;
using System.Globalization;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Kingdee.ERP.Web.UI.WebControls
{
    /// <summary>
    /// 日期选择框：呈现为 date 输入框；Text 按 Culture 的短日期格式保存日期。
    /// </summary>
    [ToolboxData("<{0}:KDDatePicker runat=server></{0}:KDDatePicker>")]
    public class KDDatePicker : TextBox
    {
        /// <summary>
        /// 解释和显示日期所用的区域，默认为当前区域。
        /// </summary>
        public CultureInfo Culture
        {
            get
            {
                object o = ViewState["Culture"];
                return o == null ? CultureInfo.CurrentCulture : (CultureInfo)o;
            }
            set { ViewState["Culture"] = value; }
        }

        /// <summary>
        /// 选中的日期；Text 为空或不是日期时为 DateTime.MinValue。
        /// </summary>
        public DateTime Value
        {
            get
            {
                DateTime d;
                return DateTime.TryParse(this.Text, Culture, DateTimeStyles.None, out d) ? d : DateTime.MinValue;
            }
            set { this.Text = value == DateTime.MinValue ? string.Empty : value.ToString("d", Culture); }
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            // 浏览器的 date 输入框收发 yyyy-MM-dd
            DateTime d = Value;
            string text = this.Text;
            this.Text = d == DateTime.MinValue ? string.Empty : d.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "date");
            base.AddAttributesToRender(writer);
            this.Text = text;
        }

        protected override bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            string posted = postCollection[postDataKey];
            DateTime d;
            if (posted != null && DateTime.TryParseExact(posted, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out d))
            {
                postCollection = new NameValueCollection(postCollection);
                postCollection[postDataKey] = d.ToString("d", Culture);
            }
            return base.LoadPostData(postDataKey, postCollection);
        }
    }
}
