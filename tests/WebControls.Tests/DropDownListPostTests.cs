using System.Collections.Specialized;
using System.IO;
using System.Text.RegularExpressions;
using System.Web.UI;
using System.Web.UI.WebControls;
using Xunit;
using KDDropDownList = Kingdee.ERP.HRMS.WebControls.DropDownList;

namespace WebControls.Tests
{
    /// <summary>
    /// Part 013's list (性别 and the other reference fields of the input controls): the element it writes carries the name
    /// under which the browser's list posts the chosen value, and the post selects that item, which the controls' GetValue reads.
    /// </summary>
    public class DropDownListPostTests
    {
        [Fact]
        public void The_value_posted_under_the_lists_name_becomes_its_selected_item()
        {
            KDDropDownList list = new KDDropDownList();
            list.ID = "sex";
            list.Items.Add(new ListItem("", ""));
            list.Items.Add(new ListItem("女", "2"));
            list.Items.Add(new ListItem("男", "1"));
            list.SelectedIndex = 2;
            StringWriter html = new StringWriter();
            list.RenderControl(new HtmlTextWriter(html));
            string name = Regex.Match(html.ToString(), "<Kingdee:DropDownList[^>]* name=\"([^\"]+)\"").Groups[1].Value;
            Assert.NotEqual("", name);

            ((IPostBackDataHandler)list).LoadPostData(name, new NameValueCollection { { name, "2" } });

            Assert.Equal("女", list.SelectedItem.Text);
        }
    }
}
