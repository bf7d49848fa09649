/*
 * Lists the sorting plans of one exam type and deletes the selected ones. Page_Load reads
 * ExamType, sets the banner, chooses the permission ID and computes rangeCodes on every request.
 * On the first request it also runs the CheckDog licence check, validates the permission and binds
 * the grid. The grid gets its rows through its GetDataSource event, so the query button and the
 * delete handler only need to call DataBind. Deletion takes comma-separated IDs from a hidden
 * field, skips plans that already have audited sort results, deletes the rest one at a time and
 * reports any skipped names through script in ltscript.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;

namespace HrWebUIV92.Appraisal
{
	/// <summary>
	/// SortSolutionList 的摘要说明。
	/// </summary>
    public class SortSolutionList : Kingdee.HR.Base.KDBasePage
	{
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdErrorMsg;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSelectedIds;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdFilter;
        protected System.Web.UI.WebControls.LinkButton lbDrop;
        protected System.Web.UI.WebControls.LinkButton lbnQuery;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected int examtype;
        protected string rangeCodes;
        /// <summary>
        /// Set from the Condition query value only on the first request. On postbacks it is null,
        /// so the "initial" short-circuit in GetDatasource applies only to the first bind.
        /// </summary>
        protected string Condition;

		private void Page_Load(object sender, System.EventArgs e)
		{
            PrepareResources(typeof(SortSolutionList));  // :HR:
            if (Request["ExamType"] != null && Request["ExamType"] != string.Empty)
            {
                examtype = Convert.ToInt32(Request["ExamType"]);
            }

            Guid[] ParamIds = new Guid[1];
            //绩效排序菜单编号
            if (examtype == 1)  //组织单元结果排序
            {
                MyBanner1.text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("组织单元结果排序列表", "009036044125");
                ParamIds[0] = new Guid("20BF62D5-3EE8-4A24-A255-38DBDC0320BE");
            }
            else
            {
                MyBanner1.text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("个人结果排序列表", "009036044126");
                ParamIds[0] = new Guid("AF31EA96-CBE2-4A32-BBA6-C8BAAA05565D");
            }
            rangeCodes = WebUtils.GetPermissionCode(ParamIds);

            // Emptied each request so script from a previous postback is not rendered again.
            ltscript.Text = ""; 

			if(!IsPostBack)
			{
                // If CheckDog throws, the user is redirected to the error page and the load stops
                // before the permission check and the grid bind.
                try
                {
                    Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.LoginLib.CheckDog("jx");  //检查有无加密锁和有无考核授权
                }
                catch (Exception error)
                {
                    Kingdee.HR.Base.KDBasePage.RedirectErrorPage(this, error);
                    return;
                }

                ValidatePermission(ParamIds[0]);  
                InitialGrid();

                Condition = Request["Condition"];
               
                dgItemList.RegisteRequireGenerateAttribute("name", "FSortName");
                dgItemList.DataBind();
			}
		}
        private void InitialGrid()
        {
            dgItemList.Columns[1].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("绩效排序表名称", "009036044130");
            dgItemList.Columns[2].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("所属考核周期", "009036044131");
            dgItemList.Columns[3].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("所属组织单元", "009036041706");
        } 
        

        /// <summary>
        /// Returns an empty table when the page was opened with Condition=initial or the user has
        /// no permission code, so no query runs. Only exam types other than 1 pass the client-side
        /// filter held in hdFilter.
        /// </summary>
        protected DataTable GetDatasource()
        {
            if (Condition == "initial" || rangeCodes.Length == 0)
            {
                return new DataTable();
            }

            if (examtype == 1)
            {
                return SortSolution.GetAllList(examtype, rangeCodes);
            }
            else
            {
                return SortSolution.GetAllList(examtype, rangeCodes, hdFilter.Value);
            }
        }

        private void dgItemList_GetDataSource(object sender, System.EventArgs e)
        {
            dgItemList.DataSource = GetDatasource();
            // Rows are keyed by FID, the same value the delete handler compares against.
            dgItemList.DataKeyField = "FID";
            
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
		
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {    
            this.lbDrop.Click += new System.EventHandler(this.lbDrop_Click);
            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
            this.Load += new System.EventHandler(this.Page_Load);
            this.lbnQuery.Click += new System.EventHandler(this.lbnQuery_Click);

        }
		#endregion

        private void lbnQuery_Click(object sender, System.EventArgs e)
        {
            dgItemList.DataBind();
        }

        /// <summary>
        /// Example: selecting plans A and B sends "'A','B'" to IsExitsAuditedObjectBySortId. If the
        /// result holds a row for B, B's name is collected for the alert, B is kept and only A is
        /// deleted.
        /// </summary>
        private void lbDrop_Click(object sender, EventArgs e)
        {

            if (hdSelectedIds.Value == null || hdSelectedIds.Value == string.Empty)
            { return; }

            string strHasExistAuditedRst = ""; //有已经审核的结果记录不可以删除
            // Only entries that parse as GUIDs go into the quoted list for the audit query. If
            // none parse, the list becomes a single pair of empty quotes, so the query still
            // receives a value.
            string[] selectedIDs = hdSelectedIds.Value.Split(',');
            string ids = "";
            foreach (string selectedID in selectedIDs)
            {
                Guid parsedID;
                if (Guid.TryParse(selectedID.Trim(), out parsedID))
                {
                    if (ids != "")
                        ids += ",";
                    ids += "'" + parsedID.ToString() + "'";
                }
            }
            if (ids == "")
                ids = "''";
            System.Data.DataTable dtSortSolutions = SortResult.IsExitsAuditedObjectBySortId(ids, examtype);

            // Each non-blank selected ID is compared case-insensitively with the FID of every
            // audited row. A match adds the plan's name, JavaScript-encoded for the alert, and
            // keeps that plan from being deleted.
            for (int i = 0; i < selectedIDs.Length; i++)
            {
                if (selectedIDs[i].Trim()!="")
                {
                    bool isHasExistAuditedRst = false; //有已经审核的结果记录不可以删除
                    for (int k = 0; k < dtSortSolutions.Rows.Count; k++)
                    {
                        if (selectedIDs[i].ToLower() == dtSortSolutions.Rows[k]["FID"].ToString().ToLower())
                        {
                            isHasExistAuditedRst = true;
                            if (strHasExistAuditedRst != "")
                                strHasExistAuditedRst += ",";
                            strHasExistAuditedRst += HttpUtility.JavaScriptStringEncode(dtSortSolutions.Rows[k]["FSortName"].ToString());
                        }
                    }

                    if (!isHasExistAuditedRst)
                    {
                        SortSolution sortSolution = new SortSolution(new Guid(selectedIDs[i]));
                        if (sortSolution != null)
                        {
                            sortSolution.Delete();
                        }
                    }
                }
            }

            // When the client has put text into hdErrorMsg, the page's f_showError script runs
            // instead of the alert listing the skipped plans.
            if (hdErrorMsg.Value != string.Empty)
            {
                ltscript.Text = "f_showError();";
            }
            else if (strHasExistAuditedRst != "")
            {
                ltscript.Text = "alert('"+Kingdee.ERP.HRMS.Common.HRResource.GetResource("你选择要删除的方案","009036044134")+Kingdee.ERP.HRMS.Common.HRResource.GetResource("【","009036044135") + strHasExistAuditedRst+Kingdee.ERP.HRMS.Common.HRResource.GetResource("】","009036041531")+Kingdee.ERP.HRMS.Common.HRResource.GetResource("已经存在已经审核的排序结果，不能删除！如要删除先把已经审核的排序结果反审核。","009036044136")+"');";
            }
            // Rebinds so deleted plans disappear from the grid.
            dgItemList.DataBind(); 
        }
  
       
    }

}
