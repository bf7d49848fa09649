/*
 * Prepares the advanced range form for a contract-invalidation report. On first load it calls
 * LoginLib.CheckDog("rs"); if that throws, it passes the exception to RedirectErrorPage and stops.
 * Otherwise it fills the service-time and comparison dropdowns with defaults, sets the end date to
 * today, and derives RangesCode from a fixed permission Guid. When a SchemaId is in the request,
 * the saved filter schema overrides those defaults. RangesCode and PermissionString live in
 * ViewState, so they survive postbacks without being recomputed.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.WebUI.UserControls;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.Common;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;

namespace HrWebUIV92.HumanManage
{
	/// <summary>
	/// WorkContractForInvalidationReport_Advance 的摘要说明。
	/// </summary>
	public class WorkContractForInvalidationReport_Advance : Kingdee.HR.Base.KDBasePage
	{
		protected System.Web.UI.WebControls.TextBox txtUnitName;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdUnitId;
		protected System.Web.UI.WebControls.TextBox txtEmpType;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdEmpType;
		protected System.Web.UI.WebControls.TextBox txtContractName;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdContractId;
		protected System.Web.UI.WebControls.TextBox txtEmpName;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdEmployeeId;

		protected System.Web.UI.HtmlControls.HtmlInputHidden hdEndDate;

		protected Kingdee.ERP.Web.UI.WebControls.KDDropDownList kddlServiceTime;
		protected Kingdee.ERP.Web.UI.WebControls.KDDropDownList kddlTimeCompare;
		protected Kingdee.ERP.Web.UI.WebControls.KDUpDown kudTimeValue;

		/// <summary>
		/// Returns an empty string until the first load stores the code from
		/// WebUtils.GetPermissionCode.
		/// </summary>
		protected string RangesCode
		{
			get
			{
				if(this.ViewState["RangesCode"]==null)
				{
					return string.Empty;
				}
				else
				{
					return this.ViewState["RangesCode"].ToString();
				}
			}
			set
			{
				this.ViewState["RangesCode"]=value;
			}
		}

		/// <summary>
		/// Stored as a Guid and parsed back from its string form on every read. Returns Guid.Empty
		/// when nothing is stored.
		/// </summary>
		protected System.Guid PermissionString
		{
			get
			{
				if(this.ViewState["PermissionString"] != null)
				{
					return new Guid(this.ViewState["PermissionString"].ToString());
				}
				else
				{
					return Guid.Empty;
				}

			}
			set
			{
				this.ViewState["PermissionString"]=value;
			}
		}

		private void Page_Load(object sender, System.EventArgs e)
		{		
			base.PrepareResources(typeof(WorkContractForInvalidationReport_Advance));
			
			if(!IsPostBack)
			{
				//权限控制
				PermissionString=new Guid("6D1E422D-4D00-4920-8DC1-5E41A9402BD7");
                try
                {
                    // Only the first request runs this check; postbacks skip it.
                    LoginLib.CheckDog("rs");
                }
                catch(Exception ex)
                {
                    RedirectErrorPage(this, ex);
                    return ;
                }
				
				//初始化数据
				kddlServiceTime.Items.Add(" ","-1");
				kddlServiceTime.Items.Add(HRResource.GetResource("集团服务年限", "009019031262"),"0");
				kddlServiceTime.Items.Add(HRResource.GetResource("公司服务年限", "009019031263"),"1");
				kddlServiceTime.Items.Add(HRResource.GetResource("部门服务年限", "009019031264"),"2");
				// Index 1 is the first real option after the blank, so the service type defaults
				// to value "0".
				kddlServiceTime.SelectedIndex=1;
				//所有参数
				kddlTimeCompare.Items.Add(" ","-1" );
				kddlTimeCompare.Items.Add("=","0");
				kddlTimeCompare.Items.Add("<","1" );
				kddlTimeCompare.Items.Add(">","2" );
				kddlTimeCompare.Items.Add("<=","3" );
				kddlTimeCompare.Items.Add(">=","4" );
				kddlTimeCompare.Items.Add("<>","5" );
				// Index 4 is "<=", with value "3". Together with the time value of 10 below, the
				// default condition reads "group service years <= 10".
				kddlTimeCompare.SelectedIndex=4;
				kudTimeValue.Value=10;

				// Formatted with the current culture; a saved schema can replace it with its
				// stored date text.
				this.hdEndDate.Value=System.DateTime.Now.ToShortDateString();

				Guid[] rangesIDs ={PermissionString};
				RangesCode=WebUtils.GetPermissionCode(rangesIDs);

				//高级范围初始化
				if(Request["SchemaId"]!=null && Request["SchemaId"]!="")
				{
					//编辑情况
					FilterSchema filterSchema = new FilterSchema(new Guid(Request["SchemaId"]));
					string highLevels = filterSchema.HighLevels;
					// HighLevels holds '~'-separated parts: 0 contract, 1 employee type, 2 unit
					// and 3 employee, each as "name,id"; 4 end date; 5 service type; 6 comparison;
					// 7 number. For example, "C1,g1~~~~~0~4~5" sets contract C1/g1 and service
					// "0", ">=", 5, and keeps today's date. The string needs at least six parts,
					// and eight when part 5 is non-empty, or the indexing throws.
					string[] highLevelParts=highLevels.Split(new char[]{'~'});
					//条件
					if(highLevelParts[0]!="")
					{
						// Each "name,id" pair is split on the first comma, so a name that itself
						// contains a comma would leave part of the name in filter[1].
						string[] filter=highLevelParts[0].Split(new char[]{','});
						txtContractName.Text = filter[0];
						hdContractId.Value=filter[1];
					}
					if(highLevelParts[1]!="")
					{
						string[] filter=highLevelParts[1].Split(new char[]{','});
						txtEmpType.Text = filter[0];
						hdEmpType.Value=filter[1];
					}
					if(highLevelParts[2]!="")
					{
						string[] filter=highLevelParts[2].Split(new char[]{','});
						txtUnitName.Text = filter[0];
						hdUnitId.Value=filter[1];
					}
					if(highLevelParts[3]!="")
					{
						string[] filter=highLevelParts[3].Split(new char[]{','});
						txtEmpName.Text = filter[0];
						hdEmployeeId.Value=filter[1];
					}
					//日期
					if(highLevelParts[4]!="")
					{
						this.hdEndDate.Value=highLevelParts[4];
					}
					//服务时间
					if(highLevelParts[5]!="")
					{
						this.kddlServiceTime.Value=highLevelParts[5];
						this.kddlTimeCompare.Value=highLevelParts[6];
						// int.Parse throws if the stored number is not an integer.
						this.kudTimeValue.Value=int.Parse(highLevelParts[7]);
					}
					

				}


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
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
