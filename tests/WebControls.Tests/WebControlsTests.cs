using System;
using System.Collections.Specialized;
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
    /// The web controls rendered and posted back without a page: a grid with rows, a tree with
    /// nested nodes, a button's click, and the tab strip's tab list.
    /// </summary>
    public class WebControlsTests
    {
        private static string Render(Control control)
        {
            StringWriter sw = new StringWriter();
            control.RenderControl(new HtmlTextWriter(sw));
            // the writer indents block tags; drop the white space around tags
            return Regex.Replace(Regex.Replace(sw.ToString(), @">\s+", ">"), @"\s+<", "<");
        }

        private static KDXGrid Grid()
        {
            KDXGrid grid = new KDXGrid();
            grid.ID = "grid";
            grid.Headers[0].Columns.Add(new HeaderColumn("Name", ColumnType.label, "", "", "", ""));
            grid.Headers[0].Columns.Add(new HeaderColumn("Level", ColumnType.select, "Low|,High$,1|,2", "", "", ""));
            grid.Headers[0].Columns.Add(new HeaderColumn("Remark", ColumnType.text, "", "", "", ""));
            grid.DataXml = "<DATA><ROWGROUP>"
                + "<ROW><CELL text='Ann' value='a1' tag=''></CELL><CELL text='High' value='2' tag=''></CELL><CELL text='ok' value='' tag=''></CELL></ROW>"
                + "<ROW><CELL text='Bob' value='b1' tag=''></CELL><CELL text='Low' value='1' tag=''></CELL><CELL text='' value='' tag=''></CELL></ROW>"
                + "</ROWGROUP><FUNCGROUP></FUNCGROUP></DATA>";
            return grid;
        }

        [Fact]
        public void Grid_renders_its_columns_and_rows()
        {
            string html = Render(Grid());

            Assert.Contains("<th>Name</th>", html);
            Assert.Contains("<th>Remark</th>", html);
            Assert.Contains("Ann", html);
            Assert.Contains("Bob", html);
            Assert.Contains("<option value=\"2\" selected=\"selected\">High</option>", html);
            Assert.Contains("name=\"grid$0$2\"", html);
            Assert.Contains("value=\"ok\"", html);
            // the label column is text only
            Assert.DoesNotContain("name=\"grid$0$0\"", html);
        }

        [Fact]
        public void Grid_postback_writes_the_inputs_into_DataXml()
        {
            KDXGrid grid = Grid();
            NameValueCollection post = new NameValueCollection();
            post["grid$1$1"] = "2";
            post["grid$1$2"] = "late";
            post["grid$0$0"] = "ignored";

            Assert.True(grid.LoadPostData("grid", post));

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(grid.DataXml);
            XmlNodeList rows = doc.SelectNodes("DATA/ROWGROUP/ROW");
            Assert.Equal("2", ((XmlElement)rows[1].ChildNodes[1]).GetAttribute("value"));
            Assert.Equal("High", ((XmlElement)rows[1].ChildNodes[1]).GetAttribute("text"));
            Assert.Equal("late", ((XmlElement)rows[1].ChildNodes[2]).GetAttribute("text"));
            Assert.Equal("Ann", ((XmlElement)rows[0].ChildNodes[0]).GetAttribute("text"));
            Assert.Equal("a1", ((XmlElement)rows[0].ChildNodes[0]).GetAttribute("value"));
        }

        // The task maintenance page gives its rows as lowercase <row>: they are the grid's rows, kept as ROW.
        [Fact]
        public void Grid_given_lowercase_rows_keeps_them_as_rows()
        {
            KDXGrid grid = new KDXGrid();
            grid.Headers[0].Columns.Add(new HeaderColumn("Name"));
            grid.DataXml = "<DATA><ROWGROUP><row readonly='false'><CELL text='BillId' value='' tag=''></CELL></row></ROWGROUP><FUNCGROUP></FUNCGROUP></DATA>";

            Assert.Equal(1, grid.DataRows);
            Assert.Contains("<ROW readonly='false'>", grid.DataXml);
        }

        // A grid given no rows posts the empty grid (as the edit pages save it), and a dropdown of texts
        // only that is left as it was keeps its cell's value (the training pages' 是/否 columns hold 1/0).
        [Fact]
        public void Grid_without_rows_is_the_empty_grid_and_an_unchanged_dropdown_keeps_its_value()
        {
            KDXGrid empty = new KDXGrid();
            empty.Headers[0].Columns.Add(new HeaderColumn("Name"));
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(empty.DataXml);
            Assert.Equal(0, doc.SelectNodes("DATA/ROWGROUP/ROW").Count);

            KDXGrid grid = new KDXGrid();
            grid.ID = "grid";
            grid.Headers[0].Columns.Add(new HeaderColumn("Required", ColumnType.dropdownlist, "是|,否", "", "", ""));
            grid.DataXml = "<DATA><ROWGROUP><ROW><CELL text='是' value='1' tag=''></CELL></ROW></ROWGROUP><FUNCGROUP></FUNCGROUP></DATA>";
            NameValueCollection post = new NameValueCollection();
            post["grid$0$0"] = "是";
            Assert.False(grid.LoadPostData("grid", post));
            doc.LoadXml(grid.DataXml);
            Assert.Equal("1", ((XmlElement)doc.SelectSingleNode("DATA/ROWGROUP/ROW/CELL")).GetAttribute("value"));
        }

        [Fact]
        public void Grid_DataRows_drops_rows()
        {
            KDXGrid grid = Grid();
            grid.DataRows = 0;
            Assert.Equal(0, grid.DataRows);
            Assert.DoesNotContain("Ann", Render(grid));
        }

        [Fact]
        public void Tree_renders_nested_nodes_down_to_ExpandLevel()
        {
            Kingdee.Web.UI.WebControls.KDTreeView tree = new Kingdee.Web.UI.WebControls.KDTreeView();
            tree.ExpandLevel = 1;
            KDTreeNode root = new KDTreeNode();
            root.ID = "r";
            root.Text = "Company";
            KDTreeNode dept = new KDTreeNode();
            dept.ID = "d";
            dept.Text = "Sales";
            KDTreeNode team = new KDTreeNode();
            team.ID = "t";
            team.Text = "North";
            team.CheckBox = true;
            team.Checked = true;
            dept.Nodes.Add(team);
            root.Nodes.Add(dept);
            tree.Nodes.Add(root);
            // as in a page at the web root, where the tree resolves the behaviours' stand-in
            tree.AppRelativeTemplateSourceDirectory = "~/";

            string html = Render(tree);

            int company = html.IndexOf(">Company<");
            int sales = html.IndexOf(">Sales<");
            int north = html.IndexOf(">North<");
            Assert.True(company > 0 && sales > company && north > sales);
            // three nested node tables inside the outer one
            Assert.Equal(4, html.Split(new[] { "<table" }, StringSplitOptions.None).Length - 1);
            // the root's children are open, the department's (level 1) are hidden
            string beforeNorth = html.Substring(0, north);
            Assert.Contains("display:none", beforeNorth.Substring(sales));
            Assert.DoesNotContain("display:none", beforeNorth.Substring(0, sales));
            // a checked node is listed for the client
            Assert.Contains("<Node ID=\"t\" Text=\"North\"", html);
        }

        // Tree data with a comment among its nodes and a grouping node that has no Text.
        [Fact]
        public void Tree_renders_xml_with_a_comment_and_an_untitled_node()
        {
            Kingdee.Web.UI.WebControls.KDTreeView tree = new Kingdee.Web.UI.WebControls.KDTreeView();
            tree.DataXML = "<TreeViewData><!-- units --><TreeNode ID='g'><TreeNode Text='Sales' ID='s'/></TreeNode></TreeViewData>";
            tree.AppRelativeTemplateSourceDirectory = "~/";

            string html = Render(tree);

            Assert.Contains("CID=\"g\"", html);
            Assert.Contains(">Sales<", html);
        }

        [Fact]
        public void Button_click_raises_Click()
        {
            KDErpButton button = new KDErpButton();
            button.CausesValidation = false;
            int clicks = 0;
            button.Click += delegate { clicks++; };

            ((IPostBackEventHandler)button).RaisePostBackEvent("");

            Assert.Equal(1, clicks);
        }

        [Fact]
        public void Report_hides_its_key_columns_and_numbers_the_rows()
        {
            System.Data.DataTable table = new System.Data.DataTable();
            table.Columns.Add("ID");
            table.Columns.Add("Name");
            table.Rows.Add("7f", "Ann");
            table.Rows.Add("8e", "Bob");
            Kingdee.ERP.HRMS.KDHRWebControls.HRPrint report = new Kingdee.ERP.HRMS.KDHRWebControls.HRPrint();
            report.DataSource = table;
            report.HeaderText = "ID|Name|";
            report.FieldText = "ID|Name";
            report.HideColsCount = 1;
            report.ShowOrder = true;

            string html = Render(report);

            Assert.Contains("<th style=\"display:none;\">ID</th><th>Name</th>", html);
            Assert.Contains("<td>1</td><td style=\"display:none;\">7f</td><td>Ann</td>", html);
            Assert.Contains("<td>2</td><td style=\"display:none;\">8e</td><td>Bob</td>", html);
        }

        [Fact]
        public void TabStrip_AddItem_and_DeleteItem_keep_tabs_and_separators_paired()
        {
            KDTabStrip tabs = new KDTabStrip();
            tabs.TabStripModel = ModelType.DefineTabStrip;
            tabs.AddItem(0, "A");
            tabs.AddItem(1, "B");
            tabs.AddItem(2, "C");
            Assert.Equal(3, tabs.Items.NumTabs);
            Assert.Equal(6, tabs.Items.Count);

            tabs.DeleteItem(1);

            Assert.Equal(2, tabs.Items.NumTabs);
            Assert.Equal(4, tabs.Items.Count);
            Assert.IsType<Microsoft.Web.UI.WebControls.Tab>(tabs.Items[1]);
            Assert.Equal("A", tabs.Items[1].Text);
            Assert.Equal("C", tabs.Items[3].Text);
        }
    }
}
