using System.Collections.Specialized;
using System.Data;
using System.IO;
using System.Text.RegularExpressions;
using System.Web.UI;
using System.Xml;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.Web.UI.WebControls;
using Xunit;

namespace WebControls.Tests
{
    /// <summary>
    /// New rows entered in the browser: the editable grid renders the empty row that its row count adds (the inputs of
    /// row "#"), and a row added under that name posts into the grid like a rendered one (CompetencyEdit's levels of a new
    /// competency); the spread's header names its fields, from which a page builds the row of a new item (MyPlanManage).
    /// </summary>
    public class GridNewRowTests
    {
        private static string Render(Control control)
        {
            StringWriter sw = new StringWriter();
            control.RenderControl(new HtmlTextWriter(sw));
            return Regex.Replace(Regex.Replace(sw.ToString(), @">\s+", ">"), @"\s+<", "<");
        }

        [Fact]
        public void A_grid_row_added_in_the_browser_posts_into_the_grid()
        {
            KDXGrid grid = new KDXGrid();
            grid.ID = "KDXGrid1";
            grid.Headers[0].Columns.Add(new HeaderColumn("素质指标级别", ColumnType.select, "一级|,二级$,a1|,a2", "", "", ""));
            grid.Headers[0].Columns.Add(new HeaderColumn("级别说明", ColumnType.textArea, "", "", "", ""));
            grid.DataXml = "<DATA><ROWGROUP></ROWGROUP><FUNCGROUP></FUNCGROUP></DATA>";

            string html = Render(grid);
            Match row = Regex.Match(html, "<template><tr>(.*?)</tr></template>");
            Assert.True(row.Success, "no empty row for the row count to add");
            MatchCollection names = Regex.Matches(row.Groups[1].Value, "name=\"([^\"]+)\"");
            Assert.Equal(2, names.Count);

            // the row count's script names the added row's inputs by its index, as the rendered rows are named
            NameValueCollection post = new NameValueCollection();
            post["KDXGrid1$rows"] = "1";
            post[names[0].Groups[1].Value.Replace("$#$", "$0$")] = "a2";
            post[names[1].Groups[1].Value.Replace("$#$", "$0$")] = "能带领团队";
            Assert.True(grid.LoadPostData("KDXGrid1", post));

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(grid.DataXml);
            XmlNodeList cells = doc.SelectNodes("DATA/ROWGROUP/ROW/CELL");
            Assert.Equal("a2", ((XmlElement)cells[0]).GetAttribute("value"));
            Assert.Equal("二级", ((XmlElement)cells[0]).GetAttribute("text"));
            Assert.Equal("能带领团队", ((XmlElement)cells[1]).GetAttribute("text"));
        }

        [Fact]
        public void A_spread_without_rows_names_its_fields_in_the_header()
        {
            KDSpread spread = new KDSpread();
            spread.CtrlID = "KDSpread1";
            spread.HeaderText = "ID|项目名称";
            spread.FieldText = "FID|FItemName";
            spread.ColsWidth = "0|20";
            spread.DataSource = new DataTable();

            string html = Render(spread);
            Assert.Matches("<th[^>]*field=\"FID\"[^>]*style=\"display:none;\"|<th[^>]*style=\"display:none;\"[^>]*field=\"FID\"", html);
            Assert.Matches("<th[^>]*field=\"FItemName\"[^>]*>项目名称</th>", html);
        }
    }
}
