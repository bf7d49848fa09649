/*
 * Shows a list of linked names in the employeelist repeater, built from the value posted in
 * hdParam. On the first request, Type is read from the query string and fixes the list title. On
 * every request, Type also picks the data source: any non-zero Type loads rows through
 * DefaultRecoder.LoadData, while Type 0 splits hdParam on '|' and looks up each Employee by GUID.
 * GetHrefString turns each row ID into a link, choosing the target page from the same Type. An
 * empty result binds nothing and emits an alert script instead.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.BusinessFacade.HistorySystem;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.HumanManage
{
    public class EmployeeLeftList : Kingdee.HR.Base.KDBasePage
    { 
        protected System.Web.UI.WebControls.Repeater employeelist;
        protected System.Web.UI.WebControls.Literal ltscript;

        /// <summary>
        /// Returns 0 when nothing is stored. Both GetDataSource and GetHrefString branch on this
        /// value.
        /// </summary>
        protected int Type
        {
            get { return this.ViewState["Type"] != null ? (int)this.ViewState["Type"] : 0; }
            set { this.ViewState["Type"] = value; }
        }
        protected string TreeTitle
        {
            get { return this.ViewState["TreeTitle"] != null ? this.ViewState["TreeTitle"].ToString() : ""; }
            set { this.ViewState["TreeTitle"] = value; }
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(EmployeeLeftList));
            if (!this.IsPostBack)
            {
                // Values other than 1, 2 and 3 keep that non-zero Type but leave TreeTitle empty.
                // A missing or empty parameter gives Type 0, and a non-numeric one makes int.Parse
                // throw.
                if (Request.QueryString["Type"] != null && Request.QueryString["Type"] != "")
                {
                    Type = int.Parse(Request.QueryString["Type"]);
                    if (Type == 1)
                    {
                        TreeTitle = HRResource.GetResource("职员列表", "009019027985");
                    }
                    else if (Type == 2)
                    {
                        TreeTitle = HRResource.GetResource("职位列表", "009019030247");
                    }
                    else if (Type == 3)
                    {
                        TreeTitle = HRResource.GetResource("组织单元列表", "009019030929");
                    }
                }
                else
                {
                    Type = 0;
                    TreeTitle = HRResource.GetResource("档案维护", "009019029256");
                }
            }
            // Runs on postbacks too, so the list is rebuilt from the current hdParam on every
            // request.
            DataTable dt = GetDataSource();
            if (dt != null && dt.Rows.Count > 0)
            {
                employeelist.DataSource = dt;
                employeelist.DataBind();
            }
            else
            {
                // With no rows, the repeater is left unbound and only this alert script is output
                // through ltscript.
                ltscript.Text = string.Format("alert(\"{0}\");", HRResource.GetResource("没有满足查询条件的数据！", "009019031615"));
            }
        }

        private DataTable GetDataSource()
        {
            // A null or empty hdParam makes the method return null, whatever Type is.
            string hdParamValue = Request["hdParam"];
            if (!string.IsNullOrEmpty(hdParamValue))
            {
                if (Type != 0)
                {
                    // Every non-zero Type passes the raw hdParam unchanged to LoadData.
                    return Kingdee.ERP.HRMS.BusinessFacade.HistorySystem.DefaultRecoder.LoadData(hdParamValue);
                }
                else
                {
                    // For example, "id1|id2|" splits into three parts, and the trailing empty part
                    // is skipped. Every non-empty part must be GUID text, or new Guid throws.
                    string[] arr = hdParamValue.Split('|');
                    DataTable dt = new DataTable();
                    dt.Columns.Add(new DataColumn("ID", typeof(string)));
                    dt.Columns.Add(new DataColumn("Name", typeof(string)));
                    foreach (string id in arr)
                    {
                        if (id != "")
                        {
                            // Each ID builds its own Employee object to read the ID and Name for
                            // the row.
                            Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee employee = new Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee(new Guid(id));
                            DataRow row = dt.NewRow();
                            row["ID"] = employee.ID;
                            row["Name"] = employee.Name;
                            dt.Rows.Add(row);
                        }
                    }
                    return dt;
                }
            }
            return null;
        }

        protected string GetHrefString(object id)
        {
            Guid ID = DbUtils.GetGuidValue(id);
            string href = null;
            if (Type != 0)
            { 
                // Type is matched against each Recoder_Type constant in turn. If none matches,
                // href stays null.
                if (Type == OrgUnitRecoder.Recoder_Type)
                {
                    href = "../OrganizationalManage/OrgUnitChangingHistory2.aspx?OrgUnitID="+ID.ToString();
                }
                else if (Type == EmployeeRecorder.Recoder_Type)
                {
                    href = "../HumanManage/EmployeeChangingHistoryMain.aspx?EmployeeID=" + ID.ToString();
                }
                else if (Type == PositionRecorder.Recoder_Type)
                {
                    href = "../OrganizationalManage/PositionChangingHistory2.aspx?PositionID=" + ID.ToString();
                }
                return href;
            }
            else
            {
                // Type 0 rows link to InfoMain.aspx with the ID passed as emid.
                href = "../HumanManage/InfoMain.aspx?emid=" + ID.ToString();
                return href;
            }
        }

        #region Web 窗体设计器生成的代码
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }

        ///// <summary>
        ///// 设计器支持所需的方法 - 不要使用代码编辑器修改
        ///// 此方法的内容。
        ///// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
    }
}
