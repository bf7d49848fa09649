/*
 * Renders the list as a custom Kingdee:DropDownList element with one Kingdee:Item child per list
 * item, bound to a client behavior file, and reads the chosen value back on postback. The per-item
 * image URLs and the ShowImage flag live in ViewState under fixed string keys, so they survive
 * postbacks. Render reads those keys back by item position.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.ComponentModel;
using System.Web.SessionState;
using System.Collections.Specialized;
using System.Drawing.Design;
using System.Security.Permissions;
using System.Security.Principal;

namespace Kingdee.ERP.HRMS.WebControls
{
    /// <summary>
    /// DropDownList
    /// </summary>
    [ParseChildren(false, "DropDownList")]
    [ToolboxData("<{0}:DropDownList runat=server></{0}:DropDownList>")]
    [DefaultProperty("Text")]
    public class DropDownList : ListControl, IPostBackDataHandler
    {
        #region 构造函数
        public DropDownList()
            : base()
        {
        }
        #endregion

        #region IPostBackDataHandler 成员

        //PostBackDataHandler：实现IPostBackDataHandler接口的方法，
        //通过该接口可以实现LoadPostData 和 RaisePostDataChangedEvent方法。
        //其中LoadPostData 方法用于确定回发过程中控件数据是否发生改动，
        //RaisePostDataChangedEvent 方法用于当LoadPostData 方法处理为true时激发响应事件。
        public virtual bool LoadPostData(string postDataKey, NameValueCollection values)
        {
            // 浏览器中的列表以 name=UniqueID 交回所选项的值
            ListItem posted = values[postDataKey] == null ? null : Items.FindByValue(values[postDataKey]);
            // An absent key or a value matching no item leaves SelectedIndex unchanged;
            // FindByValue returns the first match, so duplicate values select the earliest item.
            if (posted != null) SelectedIndex = Items.IndexOf(posted);
            // Returning true whatever was posted makes the page call RaisePostDataChangedEvent
            // next, which does nothing here.
            return true;
        }

        #endregion

        #region IPostBackEventHandler 成员
        public void RaisePostBackEvent(string eventArgument)
        {
        }
        #endregion

        public virtual void RaisePostDataChangedEvent()
        {
        }

        #region 方法
        public void SetItemImage(int itemindex, string imageurl)
        {
            // Images are keyed by position, not value: SetItemImage(2, url) stores under the key
            // ending ".2", and the URL stays at index 2 even if items are reordered.
            string k = "Kingdee.ERP.HRMS.WebControls.ItemImage." + itemindex.ToString();
            this.ViewState[k] = imageurl;
        }

        public string GetItemImageURL(int itemindex)
        {
            string k = "Kingdee.ERP.HRMS.WebControls.ItemImage." + itemindex.ToString();
            string imageUrl = (string)this.ViewState[k];

            // Null when no image was set for that index; Render then leaves out the imageurl
            // attribute.
            return imageUrl;
        }

        #endregion
        #region 属性
        public bool ShowImage
        {
            get
            {
                string k = "Kingdee.ERP.HRMS.WebControls.ShowImage";
                string storedText = (string)this.ViewState[k];

                bool b = false;
                // When nothing is stored, storedText is null and skips this branch; ToLower then
                // throws, and the catch returns false, so false is the default.
                if (storedText == "")
                {
                    b = false;
                }
                else
                {
                    try
                    {
                        // The setter stores "True" or "False"; bool.Parse ignores case, so
                        // lowering the text changes nothing.
                        b = bool.Parse(storedText.ToLower());
                    }
                    catch
                    {
                        b = false;
                    }
                }
                return b;
            }
            set
            {
                string k = "Kingdee.ERP.HRMS.WebControls.ShowImage";
                this.ViewState[k] = value.ToString();
            }
        }
        public string Value
        {
            get
            {
                String s = (String)ViewState["Value"];
                // An unset value reads as an empty string rather than null.
                return ((s == null) ? String.Empty : s);
            }

            set
            {
                ViewState["Value"] = value;
            }
        }

        #endregion

        #region 重写方法
        protected override void Render(HtmlTextWriter output)
        {
            output.WriteLine();
            // These instructions declare the Kingdee prefix and bind it to the behavior file that
            // implements the element in the browser.
            output.WriteLine("<?XML:NAMESPACE PREFIX=Kingdee />");
            output.WriteLine("<?IMPORT NAMESPACE=Kingdee IMPLEMENTATION=\"../BehaviorLibrary/DropDownList.htc\"/>");

            output.Write("<Kingdee:DropDownList");
            // id、name（回发时 LoadPostData 按它取所选值）与控件的属性（如 onchange），供浏览器中的列表使用
            output.Write(" id=\"" + ClientID + "\" name=\"" + UniqueID + "\"");
            // Writes any attributes added to the control, such as client handlers, inside the
            // opening tag.
            Attributes.Render(output);
            output.Write(" selectedindex=\"" + SelectedIndex.ToString() + "\"");

            // Lowercased so the client receives "true" or "false".
            output.Write(" showimage=\"" + ShowImage.ToString().ToLower() + "\"");

            output.WriteLine(">");

            // i counts item positions so each item picks up the image stored for its index.
            int i = 0;
            string url;
            foreach (ListItem item in Items)
            {
                output.Write("<Kingdee:Item");
                // Attribute-encoding keeps quotes or angle brackets in item data inside the
                // attribute.
                output.Write(" text=\"" + HttpUtility.HtmlAttributeEncode(item.Text) + "\"");
                output.Write(" value=\"" + HttpUtility.HtmlAttributeEncode(item.Value) + "\"");

                url = GetItemImageURL(i);
                if (url != null)
                {
                    output.Write(" imageurl=\"" + url + "\"");
                }

                output.WriteLine(" />");
                i++;
            }

            output.WriteLine("</Kingdee:DropDownList>");
        }

        #endregion
    }
}
