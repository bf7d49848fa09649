/*
 * Lists employee training records in a KDGrid, limited to the current user's permission ranges for
 * one fixed permission GUID. On the first load it sets the column headers, joins the permission
 * codes into the hidden Rangecodes field and binds the grid. The grid's GetDataSource handler
 * splits the hidden Condition value on '|' into a condition and a sort, then fetches a DataTable
 * from the business facade. The query link rebinds the grid using whatever the client put in
 * Condition.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.ERP.HRMS.WebUI;

using Kingdee.ERP.HRMS.BusinessFacade;

namespace HrWebUIV92.TRManage
{
	/// <summary>
	/// EmpTrainNoteList 的摘要说明。
	/// </summary>
    public class EmpTrainNoteList : Kingdee.HR.Base.KDBasePage
	{
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected Kingdee.Web.UI.WebControls.KDGrid KDGrid1;
        protected System.Web.UI.WebControls.LinkButton lbQuery;
        protected System.Web.UI.HtmlControls.HtmlInputHidden Condition;
        protected System.Web.UI.HtmlControls.HtmlInputHidden selectedids;
        protected System.Web.UI.HtmlControls.HtmlInputHidden Rangecodes;
        protected string con;

        //初始化数据
        private void KDGrid1_GetDataSource(object sender, System.EventArgs e)
        {
            // Condition must hold "condition|sort". An empty value becomes "|", which splits into
            // two empty strings, so arrCondition[1] exists. A non-empty value needs a '|' for the
            // same reason.
            string con = Condition.Value;
            if (con == "") con = "|";
            string[] arrCondition = con.Split('|');
            KDGrid1.DataSource = dgItemList_GetDatasource(arrCondition[0], arrCondition[1]);
            // Row keys come from the ID column of the returned table, so the facade result must
            // contain one.
            KDGrid1.DataKeyField = "ID";
        }
        //初始化表头
        private void InitialGrid()
        {
            // Column 0 is left as it is. Indexes 1 to 6 must match the grid's column layout in the
            // markup.
            KDGrid1.Columns[1].HeaderText = HRResource.GetResource("员工姓名", "009039044584");
            KDGrid1.Columns[2].HeaderText = HRResource.GetResource("培训项目", "009039044585");
            KDGrid1.Columns[3].HeaderText = HRResource.GetResource("培训合同", "009039044586");
            KDGrid1.Columns[4].HeaderText = HRResource.GetResource("培训证书", "009039044425");
            KDGrid1.Columns[5].HeaderText = HRResource.GetResource("实施时间", "009039044587");            
            KDGrid1.Columns[6].HeaderText =HRResource.GetResource( "所属部门","009039044589");
        }
        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            this.PrepareResources(typeof(EmpTrainNoteList));
            MyBanner1.text = HRResource.GetResource("试卷管理","009039044583");

            if (!IsPostBack) //非PostBack刷新
            {
                InitialGrid();					//初始化表头
                con = Request["condition"];				//从列表页面传回的条件
                string[] ranges = WebUtils.GetPermissionCode(new Guid("F01F82CF-6ABB-4A9E-8ED2-E53D45D37C30"));
                string Ranges = string.Empty;
                // Joins the codes with commas: {"A","B"} becomes "A,B", and an empty array leaves
                // an empty string.
                foreach (string s in ranges)
                {
                    if (Ranges != string.Empty) Ranges += ",";
                    Ranges += s;
                }
                Rangecodes.Value = Ranges;
                KDGrid1.DataBind();						//初始化数据区域
            }
        }

        //初始化Grid数据
        protected DataTable dgItemList_GetDatasource(string condition, string sort)
        {
            // The ranges are fetched again on every data request, using the same GUID as Page_Load
            // but a different WebUtils call.
            string[] ranges = WebUtils.GetUserPermissionRanges(new Guid("F01F82CF-6ABB-4A9E-8ED2-E53D45D37C30"));
            return Kingdee.ERP.HRMS.BusinessFacade.TRSystem.EmpTrainNote.GetEmpTrainNoteList(ranges, condition, sort);
        }

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs before base.OnInit, so the Load and grid handlers are
			// attached before the page raises those events.
			base.OnInit(e);
		}

		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
            KDGrid1.GetDataSource+=new EventHandler(KDGrid1_GetDataSource);
            this.lbQuery.Click += new System.EventHandler(this.LbQuery_Click);
		}
		#endregion
      
        private void LbQuery_Click(object sender, System.EventArgs e)
        {
            // Rebinding reads Condition.Value as it was posted back, so the client's filter takes
            // effect.
            this.KDGrid1.DataBind();
        }
	}
}
