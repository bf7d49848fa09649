/*
 * Lists training materials in a KDGrid with links to their attachments. Whenever the grid binds,
 * it raises GetDataSource. kdGrid_GetDataSource then splits the hidden filter "condition|sort" and
 * calls GetDatasource. GetDatasource copies the rows into a table where PublicDate is a short date
 * string and the last column holds link HTML. The first request calls LoginLib.CheckDog with "px"
 * before anything else, and an "initial" Condition from the query string makes that first bind
 * empty. The query link rebinds the grid with AutoSort turned off.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using Kingdee.Web.UI.WebControls;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.ERP.HRMS.BusinessFacade.Personnel;
using Kingdee.ERP.HRMS.BusinessFacade.GlobalSystem;
using Kingdee.ERP.HRMS.BusinessFacade.CW;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.TRManage
{
	/// <summary>
	/// TrainMaterialList 的摘要说明。
	/// </summary>
    public class TrainMaterialList : Kingdee.HR.Base.KDBasePage
	{
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnOk;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtn2;
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected Kingdee.Web.UI.WebControls.KDGrid kdGrid;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdFilter;
        protected System.Web.UI.WebControls.LinkButton lbQuery;
        /// <summary>
        /// Set from the query string only on the first request and not kept across postbacks, so
        /// "initial" suppresses data only on the first bind.
        /// </summary>
        protected string Condition;
        protected string Flag;

        #region Web 窗体设计器生成的代码
        private void kdGrid_GetDataSource(object sender, System.EventArgs e)
        {
            string temp = hdFilter.Value;			//获取查询条件
            // An empty filter becomes "|" so the split still yields two empty strings. A value
            // such as "a|b" gives condition "a" and sort "b", and any value without '|' leaves no
            // index 1.
            if (temp == "")
            {
                temp = "|";
            }
            string[] ay = temp.Split('|');
            this.kdGrid.DataSource = GetDatasource(ay[0], ay[1]);
            // Row keys come from the ID column that GetDatasource copies first.
            this.kdGrid.DataKeyField = "ID";
        }
        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            PrepareResources(typeof(TrainMaterialList));
            this.MyBanner1.text = HRResource.GetResource("培训资料", "009039045531");
            Flag = Request["flag"];
            if (!IsPostBack)
            {
                try
                {
                    // If CheckDog throws, the user goes to the error page and the grid is neither
                    // set up nor bound.
                    Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.LoginLib.CheckDog("px");
                }
                catch (Exception ex)
                {
                    RedirectErrorPage(this, ex);
                    return;
                }
                InitialGrid();
                Condition = Request["Condition"];
                // Pairs the attribute names itemName and itemDate with the Name and PublicDate
                // columns of the bound data.
                kdGrid.RequireGenerateAttributes.Add("itemName", "Name");
                kdGrid.RequireGenerateAttributes.Add("itemDate", "PublicDate");
                this.kdGrid.AutoSort = true;
                this.kdGrid.DataBind();
            }
        }
        #endregion

        /// <summary>
        /// Relabels grid columns 1 to 4 by position, so their order in the markup must be name,
        /// brief, date, attachments; column 0 keeps its markup header.
        /// </summary>
        private void InitialGrid()
        {
            kdGrid.Columns[1].HeaderText = HRResource.GetResource("资料名称", "009039045741");
            kdGrid.Columns[2].HeaderText = HRResource.GetResource("资料介绍", "009039045730");
            kdGrid.Columns[3].HeaderText = HRResource.GetResource("公布日期", "009039045536");
            kdGrid.Columns[4].HeaderText = HRResource.GetResource("附件", "009039045742");
        }

        protected DataTable GetDatasource(string condition, string sort)
        {
            // An "initial" condition returns an empty table instead of running the query.
            if (Condition == "initial")
            {
                return new DataTable();
            }
            DataTable dt = TrainMaterial.GetList(condition, sort);
            if (dt != null)
            {
                // Clone copies only the schema. Changing PublicDate to string is done while the
                // clone is still empty, so the formatted dates fit.
                DataTable newdt = dt.Clone();
                newdt.Columns["PublicDate"].DataType = typeof(string);
                foreach (DataRow dr in dt.Rows)
                {
                    // Values fill columns by position, so the list's leading columns must be ID,
                    // Name, Brief, PublicDate and the attachment column. The date is parsed and
                    // printed with the current culture's short format.
                    newdt.Rows.Add(new object[] { dr["ID"], dr["Name"], dr["Brief"], DateTime.Parse(dr["PublicDate"].ToString()).ToShortDateString(), GetAttachFiles(dr["ID"].ToString()) });
                }
                return newdt;
            }
            // Null when GetList returns null.
            return null;
        }
        private string GetAttachFiles(string materialId)
        {
            DataTable dt = AttachmentFile.GetListByMaterial(materialId);
            string linksHtml = "";
            foreach (DataRow dr in dt.Rows)
            {
                // Each link passes the attachment ID to the client function hrefclick and shows
                // the HTML-encoded file name. Links are separated by &nbsp;, and a material
                // without attachments gets an empty string.
                linksHtml = linksHtml + "<a style=\"COLOR: blue;cursor:hand; TEXT-DECORATION: underline\" onclick=\"hrefclick('" + dr["ID"].ToString() + "')\">" + HttpUtility.HtmlEncode(dr["Name"].ToString()) + "</a>&nbsp;";
            }
            return linksHtml;
        }

        private void lbQuery_Click(object sender, System.EventArgs e)
        {
            // AutoSort is off only for this bind and is turned back on afterwards, so later
            // sorting works as before.
            kdGrid.AutoSort = false;
            this.kdGrid.DataBind();
            kdGrid.AutoSort = true;
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent attaches the event handlers and sets the button captions before base
        /// initialisation.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            this.Load += new System.EventHandler(this.Page_Load);
            this.lbQuery.Click += new System.EventHandler(this.lbQuery_Click);
            this.kdGrid.GetDataSource += new System.EventHandler(this.kdGrid_GetDataSource);
            this.imgBtnOk.Text = HRResource.GetResource("确定", "009039044261");
            this.imgBtn2.Text = HRResource.GetResource("取消", "009039044262");

		}
		#endregion
	}
}
