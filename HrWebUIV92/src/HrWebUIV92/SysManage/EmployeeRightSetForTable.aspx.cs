/*
 * Renders and saves per-table data-operation rights as a grid of read and write checkboxes, either
 * for one employee or for one rights scheme. Page_Load reads Type, EmployeeID, SchemeID and mode
 * from the request, draws the header, then fills myTable through one of four builders and keeps
 * the fetched rows in _tableList. On a postback from lb_save, the click handler runs after
 * Page_Load, so it sees the same type and the same _tableList. The save methods turn each row's
 * checkbox pair into 0, 1 or 2 through GetValue and then update or insert records. The result of a
 * save is reported by script written into ltscript.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;

namespace HrWebUIV92.SysManage
{
    
    /// <summary>
    /// Type 1 or 3 selects the employee path and any other Type value selects the scheme path.
    /// Within each path, mode=changeHisNode swaps the full table list for a fixed list of eight
    /// tables.
    /// </summary>
    public class EmployeeRightSetForTable : KDBasePage
    {
        /// <summary>
        /// Body grid. Every builder appends one row per table, holding a sequence number, a name, a
        /// read checkbox with ID &lt;TableID&gt;_Read and a write checkbox with ID
        /// &lt;TableID&gt;_Write. GetValue later finds the checkboxes by exactly those IDs.
        /// </summary>
        protected System.Web.UI.WebControls.Table myTable;
        /// <summary>
        /// Separate one-row header grid, filled by AddTitleControl.
        /// </summary>
        protected System.Web.UI.WebControls.Table tableHeader;
        protected System.Web.UI.WebControls.LinkButton lb_save;
        /// <summary>
        /// Receives the client script that reports a save's result. It is emptied at the start of
        /// every load, so a message appears only on the response to a save.
        /// </summary>
        protected System.Web.UI.WebControls.Literal ltscript;
        /// <summary>
        /// Rows fetched during Page_Load by whichever builder ran. The save methods read this same
        /// instance, so the column names they use must match that builder: TableID/ID/RightType for
        /// employees, FTableID/FID/FRightType for the scheme history list, and TableID/ID with
        /// ViewRight/EditRight for the full scheme list.
        /// </summary>
        private DataTable _tableList;
        /// <summary>
        /// Holds script that posts back through lb_save. When Type is 3 the postback is wrapped in
        /// a confirm prompt.
        /// </summary>
        protected System.Web.UI.WebControls.Literal content;

        /// <summary>
        /// Defaults to "1", the employee path, when the request carries no Type. ASP.NET creates a
        /// new page instance per request, so this default applies again on every request.
        /// </summary>
        private string type="1";
        /// <summary>
        /// Copies of the request values when present, otherwise empty. The methods below read
        /// Request directly.
        /// </summary>
        string employeeID = "";
        string schemeID = "";

        /// <summary>
        /// Runs on every request, postbacks included. The grid and its checkboxes therefore exist
        /// again before the posted checkbox states and the lb_save click are processed, which is
        /// what lets GetValue read the user's choices.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(EmployeeRightSetForTable));
            // The handle returned here is passed to LogEnd at the end of the method. An exception
            // in between means LogEnd is not reached.
            int log = SystemManager.K3Log.LogStart(this);
            ltscript.Text = "";

            // Both tables get identical class, width, border colour, spacing and padding settings.
            tableHeader.CssClass = "content";
            tableHeader.Style.Add("WIDTH", "100%");
            tableHeader.Style.Add("BORDER-COLLAPSE", "collapse");
            tableHeader.Style.Add("collapse", "500px");
            tableHeader.BorderColor = System.Drawing.Color.FromName("#b0afab");
            tableHeader.CellSpacing = 0;
            tableHeader.CellPadding = 0;
            tableHeader.BorderWidth = Unit.Parse("1");

            myTable.CssClass = "content";
            myTable.Style.Add("WIDTH", "100%");
            myTable.Style.Add("BORDER-COLLAPSE", "collapse");
            myTable.Style.Add("collapse", "500px");
            myTable.BorderColor = System.Drawing.Color.FromName("#b0afab");
            myTable.CellSpacing = 0;
            myTable.CellPadding = 0;
            myTable.BorderWidth = Unit.Parse("1");
            // The header is rebuilt before the body on every request. It contains no checkboxes.
            AddTitleControl();
            // A missing or empty Type leaves the default "1" in place.
            if (this.Request["Type"] != null && this.Request["Type"] != "")
            {
                type = this.Request["Type"];
            }
            if (this.Request["EmployeeID"] != null && this.Request["EmployeeID"] != String.Empty)
            {
                employeeID = this.Request["EmployeeID"];
            }
            if (this.Request["SchemeID"] != null && this.Request["SchemeID"] != String.Empty)
            {
                schemeID = this.Request["SchemeID"];
            }
            // Types 1 and 3 both load an employee; 3 differs only in the confirm prompt added
            // below. For example, Type=2 or any unrecognised value goes to the scheme branch.
            if (type.Equals("1") || type.Equals("3"))
            {
                // changeHisNode shows the fixed eight-table list, whose write boxes are built
                // disabled. Otherwise the full table list for the employee is shown.
                if (this.Page.Request["mode"] != null && this.Page.Request["mode"].ToString() == "changeHisNode")
                {
                    CreateList();
                }
                else
                {
                    BuildEmployeeChildControls();
                }
            }
            else
            {
                // Same choice for a scheme: the fixed eight-table list for changeHisNode,
                // otherwise the scheme's full table list.
                if (this.Page.Request["mode"] != null && this.Page.Request["mode"].ToString() == "changeHisNode")
                {
                    CreateSchemaDataRightList();
                }
                else
                {
                    BuildSchemeChildControls();
                }
            }
            // For Type 3 the first line opens a brace inside the confirm test and the second line
            // closes it, so the postback fires only when the user accepts. The warning text is
            // looked up by resource key.
            if (type.Equals("3"))
            {
                content.Text = "if(confirm(\"" + HRResource.GetResource("当前用户属于数据操作权限方案用户，如果修改该用户的权限，该用户将从方案中删除，是否确定？", "009019028009") + "\")) {\r\n";
                // __doPostBack is the ASP.NET client function that raises lb_save's click event on
                // the server.
                content.Text += "\t\t__doPostBack(\"lb_save\",\"\");}\r\n";
            }
            else
            {
                // Other types append an unconditional postback call to whatever the literal
                // already holds.
                content.Text += "\t\t__doPostBack(\"lb_save\",\"\");\r\n";
            }
                 
            SystemManager.K3Log.LogEnd(log);
        }
        /// <summary>
        /// Adds the single header row with four columns: sequence number, table name, read right
        /// and write right. Its fixed widths of 32px, 56px and 71px equal the data rows' widths
        /// whenever the body has at most 17 rows.
        /// </summary>
        private void AddTitleControl()
        {
            TableRow aTableRow = new TableRow();
            aTableRow.CssClass = "DataListTitle";
            aTableRow.Height = Unit.Parse("28px");

            TableCell aTableCell = new TableCell();
            aTableCell.BorderWidth = Unit.Parse("1px");
            aTableCell.Width = Unit.Parse("32px");
            aTableCell.Text = HRResource.GetResource("序号", "009019027994");
            aTableCell.HorizontalAlign = HorizontalAlign.Center;
            aTableRow.Cells.Add(aTableCell);

            aTableCell = new TableCell();
            aTableCell.BorderWidth = Unit.Parse("1px");
            aTableCell.Text = HRResource.GetResource("表名称", "009019028001");
            aTableCell.HorizontalAlign = HorizontalAlign.Center;
            aTableRow.Cells.Add(aTableCell);

            aTableCell = new TableCell();
            aTableCell.BorderWidth = Unit.Parse("1px");
            aTableCell.Width = Unit.Parse("56px");
            aTableCell.Text = HRResource.GetResource("查看权", "009019027996");
            aTableCell.HorizontalAlign = HorizontalAlign.Center;
            aTableRow.Cells.Add(aTableCell);
            aTableCell = new TableCell();
            aTableCell.BorderWidth = Unit.Parse("1px");
            aTableCell.Width = Unit.Parse("71px");
            aTableCell.Text = HRResource.GetResource("修改权", "009019027894");
            aTableCell.HorizontalAlign = HorizontalAlign.Center;
            aTableRow.Cells.Add(aTableCell);


            this.tableHeader.Rows.Add(aTableRow);
        }
        /// <summary>
        /// Fills myTable with every table returned for the employee named in EmployeeID. RightType
        /// drives the checkboxes: "1" checks read only, "2" checks read and write, and anything
        /// else leaves both clear. When EmployeeID is missing or empty the method returns and no
        /// rows are drawn.
        /// </summary>
        protected void BuildEmployeeChildControls()
        {
            TableRight aTableRight;
            if (this.Request["EmployeeID"] != null && this.Request["EmployeeID"] != String.Empty)
            {
                // A value that is not a valid GUID makes the Guid constructor throw
                // FormatException, which nothing here catches.
                aTableRight = new TableRight(new System.Guid(this.Request["EmployeeID"]));
                _tableList = aTableRight.EmployeeRightTables();
            }
            else
                return;

            TableRow aTableRow = new TableRow();
            TableCell aTableCell;
            // The row count serves both as the loop bound and as the input to the write-column
            // width rule below.
            int iRow = _tableList.Rows.Count;
            for (int i = 0; i < iRow; i++)
            {
                aTableRow = new TableRow();

                aTableCell = new TableCell();
                aTableCell.BorderWidth = Unit.Parse("1px");
                aTableCell.Width = Unit.Parse("32px");
                aTableCell.HorizontalAlign = HorizontalAlign.Left;
                // Numbering starts at 1, so the first data row shows "1".
                aTableCell.Text = (i + 1).ToString();
                aTableCell.BackColor = System.Drawing.Color.FromName("#dfe3e6");
                aTableCell.Height = Unit.Parse("19");
                
                aTableRow.Cells.Add(aTableCell);
                aTableCell = null;

                aTableCell = new TableCell();
                aTableCell.BorderWidth = Unit.Parse("1px");
                aTableCell.HorizontalAlign = HorizontalAlign.Left;
                // Culture names are compared in lower case, so "ZH-CHT" also selects Name_CHT. A
                // name such as "en-US" matches neither test and falls back to the Name column.
                if (Resources.Culture.Name.ToLower() == "zh-cht")
                {
                    aTableCell.Text = _tableList.Rows[i]["Name_CHT"].ToString();
                }
                else if (Resources.Culture.Name.ToLower() == "en")
                {
                    aTableCell.Text = _tableList.Rows[i]["Name_en"].ToString();
                }
                else
                {
                    aTableCell.Text = _tableList.Rows[i]["Name"].ToString();
                }

                aTableCell.BackColor = System.Drawing.Color.FromName("#dfe3e6");
                aTableCell.Height = Unit.Parse("19");
               aTableRow.Cells.Add(aTableCell);
               aTableCell = null;




               aTableCell = new TableCell();
               aTableCell.BorderWidth = Unit.Parse("1px");
               aTableCell.Width = Unit.Parse("56px");
               aTableCell.BackColor = System.Drawing.Color.FromName("#f9faf3");
               aTableCell.Height = Unit.Parse("19");
               aTableCell.HorizontalAlign = HorizontalAlign.Center;
               CheckBox aCheckBox = new CheckBox();
               // The checkbox ID embeds the table ID exactly as stored, which is how GetValue
               // finds the checkbox again on save.
               aCheckBox.ID = _tableList.Rows[i]["TableID"].ToString() + "_Read";
               string strReadType = _tableList.Rows[i]["RightType"].ToString();
               // Upper-cased only for the comparison below, so stored IDs in any letter case match
               // the four listed IDs.
               string tableID = _tableList.Rows[i]["TableID"].ToString().ToUpper();
               // For these four table IDs the read box is always shown checked and disabled,
               // whatever RightType says. The write box for the same row is still set from
               // RightType.
               if (tableID == "F391BB6E-AD63-42A1-BA7A-4BFEE9A2F07F" ||
                   tableID == "261D3997-F993-4AA8-A349-6D79A5F8B0FD" ||
                   tableID == "66BB2DD9-05EA-4E0D-9592-11FC78D99F77" ||
                   tableID == "88D5C1CD-43AE-430E-B3A8-720F97D559E4")
               {
                   aCheckBox.Enabled = false;
                   aCheckBox.Checked = true;
               }
               else
               {
                   // Example: RightType "2" checks this box and the write box below, "1" checks
                   // only this box, and "0" or empty checks neither.
                   if (strReadType == "1" || strReadType == "2")
                   {
                       aCheckBox.Checked = true;

                   }
                   else
                   {
                       aCheckBox.Checked = false;
                   }
               }
               // The onclick handler is a client-side function that receives this checkbox's ID.
               aCheckBox.Attributes.Add("onclick", "onReadCheckBoxChange('" + _tableList.Rows[i]["TableID"].ToString() + "_Read');");
               aTableCell.Controls.Add(aCheckBox);
               aTableRow.Cells.Add(aTableCell);
               aTableCell = null;


                aTableCell = new TableCell();
                aTableCell.BorderWidth = Unit.Parse("1px");
                // Example: 17 rows give a 71px write column, matching the header; 18 rows give
                // 55px.
                if (iRow <= 17)
                {
                    aTableCell.Width = Unit.Parse("71px");
                }
                else
                {
                    aTableCell.Width = Unit.Parse("55px");
                }
                aTableCell.BackColor = System.Drawing.Color.FromName("#f9faf3");
                aTableCell.Height = Unit.Parse("19");
                aTableCell.HorizontalAlign = HorizontalAlign.Center;
                aCheckBox = new CheckBox();
                aCheckBox.ID = _tableList.Rows[i]["TableID"].ToString() + "_Write";
                // Only RightType "2" checks the write box; "1" leaves it clear.
                if (strReadType == "2")
                {
                    aCheckBox.Checked = true;
                }
                else
                {
                    aCheckBox.Checked = false;
                }
                aCheckBox.Attributes.Add("onclick", "onWriteCheckBoxChange('" + _tableList.Rows[i]["TableID"].ToString() + "_Write');");
                aTableCell.Controls.Add(aCheckBox);
                aTableRow.Cells.Add(aTableCell);
                aTableCell = null;


                
                // Rows are appended in the order of _tableList, so numbering follows the order the
                // data layer returned.
                this.myTable.Controls.Add(aTableRow);
                aTableRow = null;
            }
			
        }


        /// <summary>
        /// Builds the same grid as the employee builder, but rows come from GetSchemeTableList for
        /// the SchemeID text. Each box is driven by its own column: ViewRight for read and
        /// EditRight for write. Because the two columns are independent, a row can show write
        /// checked while read is clear.
        /// </summary>
        protected void BuildSchemeChildControls()
        {
            DataRightScheme aDataRightScheme;
            if (this.Request["SchemeID"] != null && this.Request["SchemeID"] != String.Empty)
            {
                aDataRightScheme = new DataRightScheme();
                // The SchemeID string is passed as is here, whereas the other scheme calls first
                // build a Guid from it.
                _tableList = aDataRightScheme.GetSchemeTableList(this.Request["SchemeID"]);
            }
            else
            {
                return;
            }
            TableRow aTableRow = new TableRow();
            TableCell aTableCell;
            int iRow = _tableList.Rows.Count;
            for (int i = 0; i < iRow; i++)
            {
                aTableRow = new TableRow();

                aTableCell = new TableCell();
                aTableCell.BorderWidth = Unit.Parse("1px");
                aTableCell.Width = Unit.Parse("32px");
                aTableCell.HorizontalAlign = HorizontalAlign.Left;
                aTableCell.Text = (i + 1).ToString();
                aTableCell.BackColor = System.Drawing.Color.FromName("#dfe3e6");
                aTableCell.Height = Unit.Parse("19");
                
                aTableRow.Cells.Add(aTableCell);
                aTableCell = null;

                aTableCell = new TableCell();
                aTableCell.BorderWidth = Unit.Parse("1px");
                aTableCell.HorizontalAlign = HorizontalAlign.Left;
                if (Resources.Culture.Name.ToLower() == "zh-cht")
                {
                    aTableCell.Text = _tableList.Rows[i]["Name_CHT"].ToString();
                }
                else if (Resources.Culture.Name.ToLower() == "en")
                {
                    aTableCell.Text = _tableList.Rows[i]["Name_en"].ToString();
                }
                else
                {
                    aTableCell.Text = _tableList.Rows[i]["Name"].ToString();
                }
                aTableCell.BackColor = System.Drawing.Color.FromName("#dfe3e6");
                aTableCell.Height = Unit.Parse("19");
               aTableRow.Cells.Add(aTableCell);
               aTableCell = null;




               aTableCell = new TableCell();
               aTableCell.BorderWidth = Unit.Parse("1px");
               aTableCell.Width = Unit.Parse("56px");
               aTableCell.BackColor = System.Drawing.Color.FromName("#f9faf3");
               aTableCell.Height = Unit.Parse("19");
               aTableCell.HorizontalAlign = HorizontalAlign.Center;
               CheckBox aCheckBox = new CheckBox();
               aCheckBox.ID = _tableList.Rows[i]["TableID"].ToString() + "_Read";
               // ViewRight and EditRight hold text, not numbers. A box is checked only for an
               // exact, case-sensitive match with one of the two literals tested below, so "yes"
               // leaves it clear.
               string strReadType = _tableList.Rows[i]["ViewRight"].ToString();
               string strEditType = _tableList.Rows[i]["EditRight"].ToString();
               string tableID = _tableList.Rows[i]["TableID"].ToString().ToUpper();
               // The same four locked table IDs as in the employee builder: read is shown checked
               // and disabled.
               if (tableID == "F391BB6E-AD63-42A1-BA7A-4BFEE9A2F07F" ||
                   tableID == "261D3997-F993-4AA8-A349-6D79A5F8B0FD" ||
                   tableID == "66BB2DD9-05EA-4E0D-9592-11FC78D99F77" ||
                   tableID == "88D5C1CD-43AE-430E-B3A8-720F97D559E4")
               {
                   aCheckBox.Enabled = false;
                   aCheckBox.Checked = true;
               }
               else
               {
                   //读权限
                   if (strReadType.Equals("是") || strReadType.Equals("Yes"))
                   {
                       aCheckBox.Checked = true;
                   }
                   else
                   {
                       aCheckBox.Checked = false;
                   }
               }
               aCheckBox.Attributes.Add("onclick", "onReadCheckBoxChange('" + _tableList.Rows[i]["TableID"].ToString() + "_Read');");
               aTableCell.Controls.Add(aCheckBox);
               aTableRow.Cells.Add(aTableCell);
               aTableCell = null;


                aTableCell = new TableCell();
                aTableCell.BorderWidth = Unit.Parse("1px");
                if (iRow <= 17)
                {
                    aTableCell.Width = Unit.Parse("71px");
                }
                else
                {
                    aTableCell.Width = Unit.Parse("55px");
                }
                aTableCell.BackColor = System.Drawing.Color.FromName("#f9faf3");
                aTableCell.Height = Unit.Parse("19");
                aTableCell.HorizontalAlign = HorizontalAlign.Center;
                aCheckBox = new CheckBox();
                aCheckBox.ID = _tableList.Rows[i]["TableID"].ToString() + "_Write";
                // Example: EditRight "Yes" with ViewRight "No" shows the write box checked and the
                // read box clear.
                if (strEditType.Equals("是") || strEditType.Equals("Yes"))
                {
                    aCheckBox.Checked = true;
                }
                else
                {
                    aCheckBox.Checked = false;
                }
                aCheckBox.Attributes.Add("onclick", "onWriteCheckBoxChange('" + _tableList.Rows[i]["TableID"].ToString() + "_Write');");
                aTableCell.Controls.Add(aCheckBox);
                aTableRow.Cells.Add(aTableCell);
                aTableCell = null;


                this.myTable.Controls.Add(aTableRow);
                aTableRow = null;
            }
        }
		/// <summary>
		/// 如果页面链接出现模式为changeHisNode
		/// 表示是树节点改变
		/// 否则根据传入参数生成列表
		/// </summary>
        private void CreateList()
        {
            if (this.Request["EmployeeID"] != null && this.Request["EmployeeID"] != String.Empty)
            {
                TableRight aTableRight = new TableRight(new System.Guid(this.Request["EmployeeID"].ToString()));
                _tableList = aTableRight.GetEmployeeRightTables();
            }
            else
                return;


            if (_tableList != null && _tableList.Rows.Count > 0)
            {
                // The loop bound is fixed at eight rather than the row count, so rows past the
                // eighth are not shown.
                for (int i = 0; i < 8; i++)
                {
                    myTable.Controls.Add(CreateTableCell(_tableList.Rows[i]["TableID"].ToString(), _tableList.Rows[i]["RightType"].ToString(), i + 1));
                }
            }
            else
            {
                // The eight IDs and their order are the same here, in CreateSchemaDataRightList,
                // in the fallback branches of both save methods, and in CreateTableCell's cases.
                // Changing one list means changing all of them.
                for (int i = 0; i < 8; i++)
                {
                    string TableID = "";
                    // A right of "0" leaves both checkboxes clear.
                    string RightType = "0";

                    switch (i)
                    {
                        case 0:
                            TableID = "693130A7-1605-4AB0-A564-235A5DA75223";
                            break;
                        case 1:
                            TableID = "DE2090CE-1024-4876-A70E-5E78B79B882F";
                            break;
                        case 2:
                            TableID = "DD3538C6-2895-4589-BD80-004000E1AB6D";
                            break;
                        case 3:
                            TableID = "53FF67B3-8749-48B4-8828-11D2357E078A";
                            break;
                        case 4:
                            TableID = "94FFD886-0349-464A-A06E-88C09FDF8671";
                            break;
                        case 5:
                            TableID = "C295298B-B877-4946-9FBE-D1DB3DD24EF6";
                            break;
                        case 6:
                            TableID = "CA52B95D-41B3-482E-8BE1-E0F9D8C4DF98";
                            break;
                        case 7:
                            TableID = "AF693B3D-6967-40F1-99D0-3EB6F6D4B604";
                            break;
                    }
                    myTable.Controls.Add(CreateTableCell(TableID, RightType, i + 1));
                }
            }
        }
        /// <summary>
        /// Builds one complete row for the fixed eight-table list. The display name comes from a
        /// resource chosen by the table ID, compared after upper-casing and trimming; an ID outside
        /// the eight cases gets an empty name. Only rightType "1" checks the read box. The write
        /// box is always created disabled and unchecked.
        /// </summary>
        private TableRow CreateTableCell(string tableId, string rightType, int orderNum)
        {
            string TableName = "";
            bool ReadEnable = false;
            // Example: rightType "1" gives a checked read box; "0", "2" or empty gives a clear
            // one.
            if (rightType == "1")
            {
                ReadEnable = true;
            }
            switch (tableId.ToUpper().Trim())
            {
                case "693130A7-1605-4AB0-A564-235A5DA75223":
                    TableName = HRResource.GetResource("培训历史", "009019028002");
                    break;
                case "DE2090CE-1024-4876-A70E-5E78B79B882F":
                    TableName = HRResource.GetResource("任职历史", "009019028003");
                    break;
                case "DD3538C6-2895-4589-BD80-004000E1AB6D":
                    TableName = HRResource.GetResource("绩效评估历史", "009019028004");
                    break;
                case "53FF67B3-8749-48B4-8828-11D2357E078A":
                    TableName = HRResource.GetResource("社保账户基本情况表", "009019028005");
                    break;
                case "94FFD886-0349-464A-A06E-88C09FDF8671":
                    TableName = HRResource.GetResource("社保账户信息表", "009019028006");
                    break;
                case "C295298B-B877-4946-9FBE-D1DB3DD24EF6":
                    TableName = HRResource.GetResource("应聘时简历", "009019028007");
                    break;
                case "CA52B95D-41B3-482E-8BE1-E0F9D8C4DF98":
                    TableName = HRResource.GetResource("笔试面试录用评价表", "009019028008");
                    break;
                case "AF693B3D-6967-40F1-99D0-3EB6F6D4B604":
                    TableName = HRResource.GetResource("薪酬变更记录表", "009019028010");
                    break;
            }

            TableRow aTableRow = new TableRow();
            TableCell aTableCell = new TableCell();
            aTableCell.BorderWidth = Unit.Parse("1px");
            aTableCell.Width = Unit.Parse("32px");
            aTableCell.HorizontalAlign = HorizontalAlign.Left;
            aTableCell.Text = orderNum.ToString();
            aTableCell.BackColor = System.Drawing.Color.FromName("#dfe3e6");
            aTableCell.Height = Unit.Parse("19");

            aTableRow.Cells.Add(aTableCell);
            aTableCell = null;

            aTableCell = new TableCell();
            aTableCell.BorderWidth = Unit.Parse("1px");
            aTableCell.HorizontalAlign = HorizontalAlign.Left;
            aTableCell.Text = TableName;
            aTableCell.BackColor = System.Drawing.Color.FromName("#dfe3e6");
            aTableCell.Height = Unit.Parse("19");
            aTableRow.Cells.Add(aTableCell);
            aTableCell = null;

            aTableCell = new TableCell();
            aTableCell.BorderWidth = Unit.Parse("1px");
            aTableCell.Width = Unit.Parse("56px");
            aTableCell.BackColor = System.Drawing.Color.FromName("#f9faf3");
            aTableCell.Height = Unit.Parse("19");
            aTableCell.HorizontalAlign = HorizontalAlign.Center;
            CheckBox aCheckBox = new CheckBox();
            // The control ID uses tableId as passed, untrimmed and in its original case, so
            // GetValue must later be called with the same string.
            aCheckBox.ID = tableId + "_Read";
            aCheckBox.Checked = ReadEnable;
            aCheckBox.Attributes.Add("onclick", "onReadCheckBoxChange('" + tableId + "_Read');");
            aTableCell.Controls.Add(aCheckBox);
            aTableRow.Cells.Add(aTableCell);
            aTableCell = null;


            aTableCell = new TableCell();
            aTableCell.BorderWidth = Unit.Parse("1px");
            // In this list the write column is always 71px, whatever the number of rows.
            aTableCell.Width = Unit.Parse("71px");
            aTableCell.BackColor = System.Drawing.Color.FromName("#f9faf3");
            aTableCell.Height = Unit.Parse("19");
            aTableCell.HorizontalAlign = HorizontalAlign.Center;
            aCheckBox = new CheckBox();
            aCheckBox.ID = tableId + "_Write";
            // Left unchecked and disabled on the server, yet the save path still reads it through
            // GetValue.
            aCheckBox.Enabled = false;
            aCheckBox.Attributes.Add("onclick", "onWriteCheckBoxChange('" + tableId + "_Write');");
            aTableCell.Controls.Add(aCheckBox);
            aTableRow.Cells.Add(aTableCell);

            return aTableRow;
        }
        /// <summary>
        /// Scheme counterpart of CreateList. Rows come from GetAlterateRightTables for SchemeID
        /// parsed as a Guid and use the FTableID and FRightType columns. The first eight rows are
        /// shown, or the eight fixed IDs with right "0" when none come back.
        /// </summary>
        private void CreateSchemaDataRightList()
        {
            if (this.Request["SchemeID"] != null && this.Request["SchemeID"] != String.Empty)
            {
                DataRightScheme dataRightScheme = new DataRightScheme();
                _tableList = dataRightScheme.GetAlterateRightTables(new Guid(this.Request["SchemeID"]));
            }
            else
                return;


            if (_tableList != null && _tableList.Rows.Count > 0)
            {
                for (int i = 0; i < 8; i++)
                {
                    myTable.Controls.Add(CreateTableCell(_tableList.Rows[i]["FTableID"].ToString(), _tableList.Rows[i]["FRightType"].ToString(), i + 1));
                }
            }
            else
            {
                for (int i = 0; i < 8; i++)
                {
                    string TableID = "";
                    string RightType = "0";

                    switch (i)
                    {
                        case 0:
                            TableID = "693130A7-1605-4AB0-A564-235A5DA75223";
                            break;
                        case 1:
                            TableID = "DE2090CE-1024-4876-A70E-5E78B79B882F";
                            break;
                        case 2:
                            TableID = "DD3538C6-2895-4589-BD80-004000E1AB6D";
                            break;
                        case 3:
                            TableID = "53FF67B3-8749-48B4-8828-11D2357E078A";
                            break;
                        case 4:
                            TableID = "94FFD886-0349-464A-A06E-88C09FDF8671";
                            break;
                        case 5:
                            TableID = "C295298B-B877-4946-9FBE-D1DB3DD24EF6";
                            break;
                        case 6:
                            TableID = "CA52B95D-41B3-482E-8BE1-E0F9D8C4DF98";
                            break;
                        case 7:
                            TableID = "AF693B3D-6967-40F1-99D0-3EB6F6D4B604";
                            break;
                    }
                    myTable.Controls.Add(CreateTableCell(TableID, RightType, i + 1));
                }
            }
        }

        // Event Handle
        #region WebControlEvent   

        private void lb_save_Click(object sender, System.EventArgs e)
        {
            // type was set from the request in Page_Load, which ASP.NET runs before postback event
            // handlers. The same Type therefore chooses both the grid that was built and the save
            // path taken here.
            if (type.Equals("1") || type.Equals("3"))
            {
                SaveEmployeeRight();
            }
            else
            {
                SaveSchemeRight();
            }
        }
        /// <summary>
        /// Writes one right value per table for the employee, reusing the _tableList rows that
        /// Page_Load loaded, so the list saved is the list shown on this request. A row with a
        /// non-empty ID is updated by that ID; otherwise a new record is inserted for EmployeeID
        /// and TableID. Afterward it writes an audit entry when userid is present and queues a
        /// success alert.
        /// </summary>
        private void SaveEmployeeRight()
        {
            // In changeHisNode mode _tableList came from CreateList. An empty list means no
            // records are stored yet, so all eight fixed tables are inserted instead.
            if (this.Page.Request["mode"] != null && this.Page.Request["mode"] == "changeHisNode")
            {
                if (this.Request["EmployeeID"] != null && this.Request["EmployeeID"] != String.Empty)
                {
                    TableRight aTableRight = new TableRight(new System.Guid(this.Request["EmployeeID"]));

                    if (_tableList != null && _tableList.Rows.Count > 0)
                    {
                        for (int i = 0; i < _tableList.Rows.Count; i++)
                        {
                            int iValue = GetValue(_tableList.Rows[i]["TableID"].ToString());

                            // A null or empty ID means no record exists for that table yet, so the
                            // value is inserted rather than updated.
                            if (_tableList.Rows[i]["ID"] != null && _tableList.Rows[i]["ID"].ToString() != String.Empty)
                            {
                                aTableRight.UpdateEmployeeRightForTable(new Guid(_tableList.Rows[i]["ID"].ToString()), iValue);
                            }
                            else
                            {
                                aTableRight.InsertEmployeeRightForTable(this.Request["EmployeeID"], _tableList.Rows[i]["TableID"].ToString(), iValue);
                            }
                        }
                    }
                    else
                    {
                        // Each case reads its value through GetValue with the same upper-case ID
                        // string that CreateList used to build the checkbox IDs, so these literals
                        // must match those.
                        for (int i = 0; i < 8; i++)
                        {
                            int iValue = 0;
                            string strID = "";
                            switch (i)
                            {
                                case 0:
                                    strID = "693130A7-1605-4AB0-A564-235A5DA75223";
                                    iValue = GetValue(strID);
                                    break;
                                case 1:
                                    strID = "DE2090CE-1024-4876-A70E-5E78B79B882F";
                                    iValue = GetValue(strID);
                                    break;
                                case 2:
                                    strID = "DD3538C6-2895-4589-BD80-004000E1AB6D";
                                    iValue = GetValue(strID);
                                    break;
                                case 3:
                                    strID = "53FF67B3-8749-48B4-8828-11D2357E078A";
                                    iValue = GetValue(strID);
                                    break;
                                case 4:
                                    strID = "94FFD886-0349-464A-A06E-88C09FDF8671";
                                    iValue = GetValue(strID);
                                    break;
                                case 5:
                                    strID = "C295298B-B877-4946-9FBE-D1DB3DD24EF6";
                                    iValue = GetValue(strID);
                                    break;
                                case 6:
                                    strID = "CA52B95D-41B3-482E-8BE1-E0F9D8C4DF98";
                                    iValue = GetValue(strID);
                                    break;
                                case 7:
                                    strID = "AF693B3D-6967-40F1-99D0-3EB6F6D4B604";
                                    iValue = GetValue(strID);
                                    break;
                            }
                            aTableRight.InsertEmployeeRightForTable(this.Request["EmployeeID"], strID, iValue);
                        }
                    }
                }
            }
            else
            {
                // Here _tableList was fetched by BuildEmployeeChildControls earlier in this
                // request. That method stops early without EmployeeID, and this branch requires
                // EmployeeID too, so the fetch has happened by the time the loop runs.
                if (this.Request["EmployeeID"] != null && this.Request["EmployeeID"] != String.Empty)
                {
                    TableRight aTableRight = new TableRight(new System.Guid(this.Request["EmployeeID"]));
                    for (int i = 0; i < _tableList.Rows.Count; i++)
                    {
                        int iValue = GetValue(_tableList.Rows[i]["TableID"].ToString());
                        if (_tableList.Rows[i]["ID"] != null && _tableList.Rows[i]["ID"].ToString() != String.Empty)
                        {
                            aTableRight.UpdateEmployeeRightForTable(new Guid(_tableList.Rows[i]["ID"].ToString()), iValue);
                        }
                        else
                        {
                            aTableRight.InsertEmployeeRightForTable(this.Request["EmployeeID"], _tableList.Rows[i]["TableID"].ToString(), iValue);
                        }
                    }
                }
            }
            // The audit entry needs both EmployeeID and userid. It records the user's account and
            // the employee's name through LogProxy under a fixed code.
            if (this.Request["EmployeeID"] != null && this.Request["userid"] != null)
            {
                Employee aEmp = Employee.GetEmployee(new Guid(this.Request["EmployeeID"]));
                User aUser = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(new Guid(this.Request["userid"]));
                Kingdee.K3.HR.Common.Log.LogProxy.Info("HRC00078", string.Format(HRResource.GetResource("数据权限设置：{0}({1})","009019054788"), aUser.Account, aEmp.Name));
            }
            // Reached only if every update and insert above returned normally. This method has no
            // catch, so a failure propagates out of the click handler.
            ltscript.Text = "alert('" + HRResource.GetResource("保存成功！", "009019027592") + "');";
        }

        /// <summary>
        /// Scheme counterpart of SaveEmployeeRight, using the same update-or-insert rule per row.
        /// After each row it also calls UpdateSchemeRightForField with the same value. The whole
        /// save sits in a try block, so any exception replaces the success dialog with a failure
        /// dialog, both shown through KDMsgBox.
        /// </summary>
        private void SaveSchemeRight()
        {
            try
            {
                if (this.Page.Request["mode"] != null && this.Page.Request["mode"] == "changeHisNode")
                {
                    if (this.Request["SchemeID"] != null && this.Request["SchemeID"] != String.Empty)
                    {
                        DataRightScheme dataRightScheme = new DataRightScheme();

                        // The history list uses F-prefixed columns (FTableID, FID), matching what
                        // CreateSchemaDataRightList loaded.
                        if (_tableList != null && _tableList.Rows.Count > 0)
                        {
                            for (int i = 0; i < _tableList.Rows.Count; i++)
                            {
                                int iValue = GetValue(_tableList.Rows[i]["FTableID"].ToString());

                                if (_tableList.Rows[i]["FID"] != null && _tableList.Rows[i]["FID"].ToString() != String.Empty)
                                {
                                    dataRightScheme.UpdateSchemeRightForTable(_tableList.Rows[i]["FID"].ToString(), iValue);
                                }
                                else
                                {
                                    dataRightScheme.InsertSchemeRightForTable(this.Request["SchemeID"], _tableList.Rows[i]["FTableID"].ToString(), iValue);
                                }
                                // Runs after either the update or the insert, passing the scheme,
                                // the table and the same right value.
                                dataRightScheme.UpdateSchemeRightForField(this.Request["SchemeID"], _tableList.Rows[i]["FTableID"].ToString(), iValue);
                            }
                        }
                        else
                        {
                            // With no stored rows all eight fixed tables are inserted. This
                            // fallback makes no field-level call.
                            for (int i = 0; i < 8; i++)
                            {
                                int iValue = 0;
                                string strID = "";
                                switch (i)
                                {
                                    case 0:
                                        strID = "693130A7-1605-4AB0-A564-235A5DA75223";
                                        iValue = GetValue(strID);
                                        break;
                                    case 1:
                                        strID = "DE2090CE-1024-4876-A70E-5E78B79B882F";
                                        iValue = GetValue(strID);
                                        break;
                                    case 2:
                                        strID = "DD3538C6-2895-4589-BD80-004000E1AB6D";
                                        iValue = GetValue(strID);
                                        break;
                                    case 3:
                                        strID = "53FF67B3-8749-48B4-8828-11D2357E078A";
                                        iValue = GetValue(strID);
                                        break;
                                    case 4:
                                        strID = "94FFD886-0349-464A-A06E-88C09FDF8671";
                                        iValue = GetValue(strID);
                                        break;
                                    case 5:
                                        strID = "C295298B-B877-4946-9FBE-D1DB3DD24EF6";
                                        iValue = GetValue(strID);
                                        break;
                                    case 6:
                                        strID = "CA52B95D-41B3-482E-8BE1-E0F9D8C4DF98";
                                        iValue = GetValue(strID);
                                        break;
                                    case 7:
                                        strID = "AF693B3D-6967-40F1-99D0-3EB6F6D4B604";
                                        iValue = GetValue(strID);
                                        break;
                                }
                                dataRightScheme.InsertSchemeRightForTable(this.Request["SchemeID"], strID, iValue);
                            }
                        }
                    }
                }
                else
                {
                    if (this.Request["SchemeID"] != null && this.Request["SchemeID"] != String.Empty)
                    {
                        DataRightScheme dataRightScheme = new DataRightScheme();
                        // The full list built by BuildSchemeChildControls uses TableID and ID. An
                        // empty or null list saves nothing.
                        if (_tableList != null && _tableList.Rows.Count > 0)
                        {
                            for (int i = 0; i < _tableList.Rows.Count; i++)
                            {
                                int iValue = GetValue(_tableList.Rows[i]["TableID"].ToString());
                                if (_tableList.Rows[i]["ID"] != null && _tableList.Rows[i]["ID"].ToString() != String.Empty)
                                {
                                    dataRightScheme.UpdateSchemeRightForTable(_tableList.Rows[i]["ID"].ToString(), iValue);
                                }
                                else
                                {
                                    dataRightScheme.InsertSchemeRightForTable(this.Request["SchemeID"], _tableList.Rows[i]["TableID"].ToString(), iValue);
                                }

                                dataRightScheme.UpdateSchemeRightForField(this.Request["SchemeID"], _tableList.Rows[i]["TableID"].ToString(), iValue);
                            }
                        }
                    }
                }

                // The audit entry has its own try, so a failure while reading the scheme name is
                // only logged as a warning and does not turn the save into a failure message.
                try
                {
                    DataRightScheme aDataRightSchema = new DataRightScheme();
                    // A missing SchemeID makes the Guid constructor throw here, and the inner
                    // catch absorbs that exception.
                    DataTable tableInfo = aDataRightSchema.GetScheme(new Guid(this.Request["SchemeID"]));
                    // The entry is logged only when exactly one scheme row comes back.
                    if (tableInfo != null && tableInfo.Rows.Count == 1)
                    {
                        Kingdee.K3.HR.Common.Log.LogProxy.Info("HRC00078", string.Format(HRResource.GetResource("修改权限：{0}","009019054795"), tableInfo.Rows[0]["FName"].ToString()));
                    }
                }
                catch (Exception ex)
                {
                    Kingdee.K3.HR.Common.Log.LogProxy.Warn(ex.Message,ex);
                }
                // Success dialog: the localized title, message and advanced text are passed to
                // KDMsgBox together with a relative path and the notice type.
                ltscript.Text = "var info = new Object(); \r\n"
                + " info.title = '" + HRResource.GetResource("保存数据操作权限对话框", "009019027997") + "';\r\n"
                + " info.msg = '" + HRResource.GetResource("保存数据操作权限成功！", "009019027998") + "';\r\n"
                + " info.advanced = '" + HRResource.GetResource("保存数据操作权限成功！", "009019027998") + "';\r\n var ret = KDMsgBox('../public/','notice',info);\r\n";
            }
            catch (Exception ex)
            {                
                // The exception text goes only to the console; the user sees the generic failure
                // dialog.
                System.Console.Write(ex.Message);
                ltscript.Text = "var info = new Object(); \r\n"
                + " info.title = '" + HRResource.GetResource("保存数据操作权限对话框", "009019027997") + "';\r\n"
                + " info.msg = '" + HRResource.GetResource("保存数据操作权限失败！", "009019027999") + "';\r\n"
                + " info.advanced = '" + HRResource.GetResource("保存数据操作权限失败！", "009019027999") + "';\r\n var ret = KDMsgBox('../public/','notice',info);\r\n";
            }
        }
        #endregion

        /// <summary>
        /// 对于复选框的列表数据根据交叉情况获取值
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public int GetValue(string ID)
        {
            //有读没写
            Control read = null;            
            //有写权限肯定有读权限
            Control write = null;

            // Encodes one table's checkbox pair as 0 for no right, 1 for read only and 2 for read
            // and write. A cleared read box takes precedence over the write box. Examples: read
            // and write both checked gives 2; read checked with write clear gives 1; read clear
            // with write checked gives 0.
            if (myTable != null)
            {
                // The IDs must equal those the builders assigned, character for character,
                // including letter case.
                read = myTable.FindControl(ID + "_Read");
                write = myTable.FindControl(ID + "_Write");
            }
            //无读无写
            if (read != null && !((CheckBox)read).Checked)
            {
                return 0;
            }
            //有写
            if (write != null && ((CheckBox)write).Checked)
            {
                // When the read box is not found but the write box is found and checked, the
                // result is still 2.
                return 2;
            }
            //有读
            if (read != null && ((CheckBox)read).Checked && !((CheckBox)write).Checked)    
            {
                return 1;
            }
            //默认为0
            return 0;
        }

        #region Web 窗体设计器生成的代码

        /// <summary>
        /// The handlers are wired before base.OnInit, so Page_Load is attached before the Load
        /// event fires. Without InitializeComponent, neither Page_Load nor lb_save_Click would run.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }

        
        /// <summary>
        /// Connects the save link's Click event to lb_save_Click and the page's Load event to
        /// Page_Load.
        /// </summary>
        private void InitializeComponent()
        {    
            this.lb_save.Click += new System.EventHandler(this.lb_save_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

    }
}
