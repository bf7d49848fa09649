/*
 * Renders one employee's record from a configurable HR table as a two-column HTML table, with a
 * field label on the left and its value on the right. CreateChildControls reads the table and
 * employee ids from the request. DoDataSourceChange subscribers can then override them through
 * TableID and EmployeeID. The control loads the employee's rows through the business-facade Table
 * and formats each chosen field as a reference, an input option or by its SQL type, using only the
 * first row. For the work-info table it also appends computed rows from Employee and
 * EmployeeWorkInfo.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using TableRow = System.Web.UI.WebControls.TableRow;

namespace Kingdee.ERP.HRMS.WebControls
{
    /// <summary>
    /// Has no markup of its own; all output comes from the child table built in
    /// CreateChildControls, so the ids must be settled before ASP.NET creates child controls.
    /// </summary>
    public class EmployeeSingletonInfoViewerControl : Control
    {
        /// <summary>
        /// Created and added to Controls before any early return, so an empty table still renders
        /// when no table id is known.
        /// </summary>
        private System.Web.UI.WebControls.Table tbInfo;
        /// <summary>
        /// Effective ids used while building rows: first parsed from the request, then replaced by
        /// the TableID or EmployeeID property when that property is non-empty.
        /// </summary>
        public Guid tableid;
        public Guid emid;
        /// <summary>
        /// Guid.Empty here means the property was not set, which leaves the request value in force.
        /// </summary>
        private Guid m_tableid = Guid.Empty;        
        private Guid m_emid = Guid.Empty;        

        /// <summary>
        /// Raised with null EventArgs after the request ids are parsed and before the property
        /// overrides are applied, so a handler can set TableID or EmployeeID here to pick the data
        /// source.
        /// </summary>
        public event EventHandler DoDataSourceChange;

        public Guid TableID
        {
            get { return m_tableid; }
            set { m_tableid = value; }
        }
        public Guid EmployeeID
        {
            get { return m_emid; }
            set { m_emid = value; }
        }        

        /// <summary>
        /// The Load handler is attached from Init, so it is wired once per request; Control_Load
        /// itself does nothing.
        /// </summary>
        public EmployeeSingletonInfoViewerControl()
        {
            Init += new EventHandler(Control_Init);
        }

        protected void Control_Init(object sender, EventArgs e)
        {
            Load += new EventHandler(Control_Load);
        }

        protected void Control_Load(object sender, EventArgs e)
        {
        }

        protected override void CreateChildControls()
        {                        
            tbInfo = new System.Web.UI.WebControls.Table();
            this.Controls.Add(tbInfo);
            tbInfo.CssClass = "reportTable";
            tbInfo.CellPadding = 0;
            tbInfo.CellSpacing = 0;
            tbInfo.GridLines = GridLines.Both;
                    
            // Missing or malformed request values become Guid.Empty through ParseGuidParam rather
            // than throwing.
            this.tableid = ParseGuidParam(Page.Request.Params["TableID"]);
            this.emid = ParseGuidParam(Page.Request.Params["EmployeeID"]);            

            if (this.DoDataSourceChange != null)
                DoDataSourceChange(this, null);

            // Example: with TableID=X in the request and a handler setting TableID to Y, rows come
            // from Y; if the handler leaves TableID empty, X is used.
            if (this.TableID != Guid.Empty)
                this.tableid = this.TableID;

            if (this.EmployeeID != Guid.Empty)
                this.emid = this.EmployeeID;

            // With no table id, only the empty table is rendered, without even the header row.
            if (this.tableid == Guid.Empty)
                return;

            Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.Table t = new Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.Table(this.tableid);
            // The employee key column is looked up by system name, then by display name, then by
            // two more system names; the first match wins.
            TableField fEmpID = t.GetFieldBySysName("EM_ID");
            if (fEmpID == null)
                fEmpID = t.GetField("员工");
            if (fEmpID == null)
                fEmpID = t.GetFieldBySysName("EMID");
            if (fEmpID == null)
                fEmpID = t.GetFieldBySysName("员工ID");
            // Without an employee key column the rows cannot be filtered to one employee, so
            // rendering stops with an exception.
            if (fEmpID == null)
                throw new Exception("不合法的员工信息表");
            FieldValue v;                       
            TableRow tr = new TableRow();
            tr.CssClass = "DataListTitle";
            tr.Height = new Unit("38px");

                TableCell td = new TableCell();
                td.BorderWidth = new Unit("1px");
                td.Text = "类别";
                tr.Cells.Add(td);
                
                td = new TableCell();
                td.BorderWidth = new Unit("1px");
                td.Text = "值";
                tr.Cells.Add(td);

            tbInfo.Rows.Add(tr);
            v = new FieldValue(fEmpID, emid);

            // These are the rows of t that match the effective employee id; every value cell below
            // reads only Rows[0].
            DataTable tbl = t.GetData(v);

            // 说明：是否显示所有信息
            bool displayAll = false;
            // Read from the query string only, whereas the ids come from Request.Params.
            string temp = Page.Request.QueryString["DisplayAll"];

            if (temp != null)
            {
                try
                {
                    // Accepts true or false in any case; any other value, such as "1" or "yes",
                    // throws and falls back to false.
                    displayAll = bool.Parse(temp.ToLower());
                }
                catch
                {
                    displayAll = false;
                }
            }
            // Unless DisplayAll is true, only the fields in this fixed category are listed;
            // otherwise every field in t.Fields is listed.
            TableFieldCategory cat = new TableFieldCategory(new Guid("{A7EBAFF2-BB3B-4CD2-B97B-846383CE18F6}"));
            TableFieldCollection collFields;
            if (displayAll == true)
            {
                collFields = t.Fields;
            }
            else
            {
                collFields = t.GetFields(cat);
            }
            // These are fields that take their values from an input-option list; they are fetched
            // once and matched by ID for each field below.
            TableFieldCollection collInputOption = t.GetFieldsUsedInputOption();
            foreach(TableField f in collFields)
            {
                // The key and row-id columns are never shown as rows.
                if (f.SysName == "EM_ID" || f.SysName == "ID") continue;

                // For the work-info table, matched by name or by its fixed id, GradeID is hidden;
                // a job-level row is appended after the loop.
                if (t.Name.ToLower() == "hm_em_workinfo" ||
                    t.ID == new Guid("261D3997-F993-4AA8-A349-6D79A5F8B0FD"))
                {
                    if (f.SysName == "GradeID") continue;
                }

                tr = new TableRow();
                tr.Height = new Unit("19px");
                tr.BorderColor = System.Drawing.Color.FromName("#BFBFBF");

                    td = new TableCell();
                    td.BorderWidth = new Unit("1px");
                    // Cell Text is written out as raw HTML, so data is encoded, while the fixed
                    // "&nbsp;" stays unencoded and gives empty cells content.
                    td.Text = HttpUtility.HtmlEncode(f.Name);
                    tr.Cells.Add(td);
                    
                    td = new TableCell();
                    td.BorderWidth = new Unit("1px");

                    bool bInputOption = false;
                    foreach(TableField ipf in collInputOption)
                    {
                        if(ipf.ID == f.ID)
                        {
                            bInputOption = true;
                            break;
                        }
                    }
                    // The formatting branch is chosen in this order: no data row, reference, input
                    // option, bit, date, then plain text. The first match wins, so a bit field
                    // that has input options takes the input-option branch.
                    if (tbl.Rows.Count == 0)
                    {
                        td.Text = "&nbsp;";
                    }
                    else if (f.RefField != null)
                    {
                        // Reference fields show the referenced record's display value instead of
                        // the stored key; a null display value gives an empty cell.
                        FieldValue refv = new FieldValue(f, tbl.Rows[0][f.SysName]);
                        object o = refv.RefDisplayValue;
                        if (o != null)
                            td.Text = HttpUtility.HtmlEncode(o.ToString());
                        else
                            td.Text = "&nbsp;";
                    }
                    else if (bInputOption)
                    {
                        // Example: a stored true becomes "true" after ToString and ToLower and
                        // shows the first label; false, or DBNull (an empty string), shows the
                        // second.
                        if (f.DataType == System.Data.SqlDbType.Bit)
                        {
                            string strV = tbl.Rows[0][f.SysName].ToString().ToLower();
                            td.Text = strV == "true" ? "是" : "否";
                        }
                        else
                        {
                            td.Text = HttpUtility.HtmlEncode(f.GetInputOptionTextByValue(tbl.Rows[0][f.SysName].ToString()));
                        }
                    }
                    else if (f.DataType == System.Data.SqlDbType.Bit)
                    {
                        if (tbl.Rows.Count > 0)
                        {
                            string strV = tbl.Rows[0][f.SysName].ToString().ToLower();
                            td.Text = strV == "true" ? "是" : "否";
                        }
                        else
                        {
                            td.Text = "&nbsp;";
                        }
                    }
                    else if (f.DataType == System.Data.SqlDbType.DateTime ||
                        f.DataType == System.Data.SqlDbType.SmallDateTime)
                    {
                        // DBNull dates render empty rather than failing the cast below.
                        if(tbl.Rows.Count>0 && 
                            tbl.Rows[0][f.SysName] != null &&
                            !Convert.IsDBNull(tbl.Rows[0][f.SysName]))
                        {
                            DateTime dtv = (DateTime)tbl.Rows[0][f.SysName];
                            // DateTime.MinValue and 1900-01-01 are treated as empty placeholders;
                            // any other date is shown in the server culture's short date format.
                            if (dtv != DateTime.MinValue &&
                                dtv != DateTime.Parse("1900-1-1"))
                            {
                                td.Text = dtv.ToShortDateString();
                            }
                            else
                            {
                                td.Text = "&nbsp;";
                            }                            
                        }
                        else
                        {
                            td.Text = "&nbsp;";
                        }

                    }
                    else
                    {
                        // DBNull.ToString() is an empty string, so a null value gives an empty
                        // cell rather than "&nbsp;".
                        if (tbl.Rows.Count > 0)
                            td.Text = HttpUtility.HtmlEncode(tbl.Rows[0][f.SysName].ToString());
                        else
                            td.Text = "&nbsp;";
                    }
                    tr.Cells.Add(td);

                tbInfo.Rows.Add(tr);
                
            }

            // These extra rows come from Employee and EmployeeWorkInfo loaded by emid rather than
            // from tbl, so they appear even when tbl has no rows.
            if (t.Name.ToLower() == "hm_em_workinfo" ||
                t.ID == new Guid("261D3997-F993-4AA8-A349-6D79A5F8B0FD"))
            {
                Employee objEm = new Employee(emid);

                EmployeeWorkInfo objEmWork = new EmployeeWorkInfo(emid);

                tr = new TableRow();
                tr.Height = new Unit("19px");
                tr.BorderColor = System.Drawing.Color.FromName("#BFBFBF");
                td = new TableCell();
                td.BorderWidth = new Unit("1px");
                td.Text = "所在部门";
                tr.Cells.Add(td);

                td = new TableCell();
                td.BorderWidth = new Unit("1px");
                td.Text = HttpUtility.HtmlEncode(objEm.OrgUnitName);
                tr.Cells.Add(td);
                tbInfo.Rows.Add(tr);

                tr = new TableRow();
                tr.Height = new Unit("19px");
                tr.BorderColor = System.Drawing.Color.FromName("#BFBFBF");
                td = new TableCell();
                td.BorderWidth = new Unit("1px");
                td.Text = "所任职位";
                tr.Cells.Add(td);

                td = new TableCell();
                td.BorderWidth = new Unit("1px");

                // The primary position comes first with its marker, followed by the other
                // positions separated by full-width commas. Example: primary A plus B and C gives
                // "A[任职]，B，C[兼职]"; with only A, the second marker is omitted.
                string strPositions = objEm.PrimaryPosition.Name + "[任职]";
                for (int i = 0; i < objEm.Positions.Count; i++)
                {
                    Position objPos = (Position)objEm.Positions[i];
                    if (objPos.ID != objEm.PrimaryPosition.ID)
                        strPositions += "，" + objPos.Name;
                }
                if (objEm.Positions.Count > 1)
                    strPositions += "[兼职]";
                td.Text = HttpUtility.HtmlEncode(strPositions);
                tr.Cells.Add(td);
                tbInfo.Rows.Add(tr);

                tr = new TableRow();
                tr.Height = new Unit("19px");
                tr.BorderColor = System.Drawing.Color.FromName("#BFBFBF");
                td = new TableCell();
                td.BorderWidth = new Unit("1px");
                td.Text = "企业服务年限";
                tr.Cells.Add(td);

                td = new TableCell();
                td.BorderWidth = new Unit("1px");
                // Only calendar years are subtracted: an entry late in year N viewed early in year
                // N+1 shows 1.
                td.Text = (DateTime.Now.Year - objEmWork.EnterDate.Year) + "";                
                tr.Cells.Add(td);
                tbInfo.Rows.Add(tr);

                tr = new TableRow();
                tr.Height = new Unit("19px");
                tr.BorderColor = System.Drawing.Color.FromName("#BFBFBF");
                td = new TableCell();
                td.BorderWidth = new Unit("1px");
                td.Text = "职务";
                tr.Cells.Add(td);

                td = new TableCell();
                td.BorderWidth = new Unit("1px");
                // A primary position with no job gives an empty cell.
                if (objEm.PrimaryPosition.Job != null)
                {
                    td.Text = HttpUtility.HtmlEncode(objEm.PrimaryPosition.Job.Name);
                }
                else
                {
                    td.Text = "";
                }
                tr.Cells.Add(td);
                tbInfo.Rows.Add(tr);

                tr = new TableRow();
                tr.Height = new Unit("19px");
                tr.BorderColor = System.Drawing.Color.FromName("#BFBFBF");
                td = new TableCell();
                td.BorderWidth = new Unit("1px");
                td.Text = "职级";
                tr.Cells.Add(td);

                td = new TableCell();
                td.BorderWidth = new Unit("1px");
                // The level name is shown only when both the level and its grade exist; otherwise
                // the cell is empty.
                if (objEmWork.JobLevel != null && 
                    objEmWork.JobLevel.Grade != null)
                {                                        
                    td.Text = HttpUtility.HtmlEncode(objEmWork.JobLevel.Name);                    
                }
                else
                {                    
                    td.Text = "";
                }
                tr.Cells.Add(td);
                tbInfo.Rows.Add(tr);
            }                
        }                

        /// <summary>
        /// Returns Guid.Empty for null or badly formatted text, so a bad parameter reads as not
        /// given; only FormatException is caught.
        /// </summary>
        private static Guid ParseGuidParam(string s)
        {
            if (s == null)
                return Guid.Empty;
            try
            {
                return new Guid(s);
            }
            catch (FormatException)
            {
                return Guid.Empty;
            }
        }
    }
}
