/*
 * Selection dialog that lists either recruitment plans or plan activities in a grid with a choice
 * column. The "activity" query value picks the mode. Activity mode adds a third column and loads
 * the activities of the comma-separated planid list; otherwise it loads the plans allowed by the
 * user's permission code. BindGrid turns the rows into the grid's XML, and bActivity records the
 * mode as "1" or "0".
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.RCManage
{
	/// <summary>
	/// 选择招聘计划或计划活动页面
	/// </summary>
	public class ChoosePlanActivity : KDBasePage
	{
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;
		protected Kingdee.ERP.Web.UI.WebControls.KDXGrid kdxGrid;

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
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
			this.Load += new System.EventHandler(this.Page_Load);
            imgBtnSure.Text = HRResource.GetResource("确定", "009039044261");
            imgBtnCancel.Text = HRResource.GetResource("取消", "009039044262");
		}
		#endregion

        /// <summary>
        /// 页面活动ID字符窜
        /// </summary>
        protected string bActivity;
        private void Page_Load(object sender, System.EventArgs e)
		{
			base.PrepareResources(typeof(ChoosePlanActivity), true);
			if (!IsPostBack)
			{
                // Only the exact value "activity" selects activity mode; any other value, or none,
                // falls through to plan mode.
                if (Request["activity"] == "activity")
                {
                    // The added column becomes index 2 and holds the activity name that BindGrid
                    // writes when type is 1.
                    this.kdxGrid.Headers[0].Columns.Add(HRResource.GetResource("活动名称", "009039044394"));
                    this.kdxGrid.Headers[0].Columns[0].Caption = HRResource.GetResource("选择", "009039045747");
                    this.kdxGrid.Headers[0].Columns[0].Param = HRResource.GetResource("是|,否", "009039046628");
                    this.kdxGrid.Headers[0].Columns[1].Caption = HRResource.GetResource("计划名称", "009039046683");
                    string[] planActvitys ;
                    // With no planid the grid is not bound here, but bActivity is still set to
                    // activity mode.
                    if (Request["planid"]!=null && Request["planid"] != "")
                    {
                        planActvitys = Request["planid"].Split(',');
                        this.BindGrid(RecruitActivity.GetItemList(planActvitys), 1);
                    }
                    bActivity = "1";
                }
                else
                {                    
                    this.kdxGrid.Headers[0].Columns[0].Caption = HRResource.GetResource("选择", "009039045747");
                    this.kdxGrid.Headers[0].Columns[0].Param = HRResource.GetResource("是|,否", "009039046628");
                    this.kdxGrid.Headers[0].Columns[1].Caption = HRResource.GetResource("计划名称", "009039046683");
                    Guid filterItem = new Guid("dda322c7-b6c7-4380-83e3-d14baf310420");
                    // The fixed Guid goes to WebUtils.GetPermissionCode, so only plans within the
                    // resulting permission scope are listed.
                    this.BindGrid(RecruitPlan.GetItemList(WebUtils.GetPermissionCode(filterItem)), 0);
                    bActivity = "0";
                }
			}
        }

        /// <summary>
        /// 根据传入的类型绑定Grid数据，type=1为计划活动，type=0为计划
        /// </summary>
        private void BindGrid(DataTable dt, int type)
        {
            // A null or empty table leaves DataXml as it was instead of setting an empty row
            // group.
            if (dt!=null && dt.Rows.Count > 0)
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder("<DATA><ROWGROUP>");
                foreach (DataRow row in dt.Rows)
                {
                    // Every row starts with an unselected choice cell (value 0). The second cell
                    // carries Name as its text and ID as its value, so the chosen IDs can be read
                    // back.
                    sb.Append("<ROW><CELL text='' value='0' tag=''></CELL>");
                    // SecurityElement.Escape turns quotes, ampersands and angle brackets into
                    // entities, so a name such as O'Neil cannot end the single-quoted attribute.
                    sb.Append("<CELL text='" + System.Security.SecurityElement.Escape(row["Name"].ToString()) + "' value='" + System.Security.SecurityElement.Escape(row["ID"].ToString()) + "' tag=''></CELL>");
                    if (type == 1)
                    {
                        sb.Append("<CELL text='" + System.Security.SecurityElement.Escape(row["ActivityName"].ToString()) + "' value='' tag=''></CELL>");
                    }
                    sb.Append("</ROW>");
                }
                sb.Append("</ROWGROUP><FUNCGROUP></FUNCGROUP></DATA>");
                this.kdxGrid.DataXml = sb.ToString();
            }
        }
	}
}
