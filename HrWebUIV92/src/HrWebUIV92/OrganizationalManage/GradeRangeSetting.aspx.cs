/*
 * A dialog that sets an upper bound for grades. The confirm link compares the entered number with
 * the number of grades listed for the unit in the query string. It creates the grade only when
 * that number is larger. Otherwise it shows a warning and the dialog stays open. After a
 * successful create it writes a closing script into the literal.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.SystemFrameworks.SecurityManager.HRSecurityManager.OrganizationStructure;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.SystemFrameworks;

namespace HrWebUIV92.OrganizationalManage
{
	/// <summary>
	/// GradeRangeSetting 的摘要说明。
	/// </summary>
	public class GradeRangeSetting : Kingdee.HR.Base.KDBasePage
	{
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;
		protected System.Web.UI.WebControls.TextBox txtGradeStop;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgSure;
		protected System.Web.UI.WebControls.RangeValidator RangeValidator1;
		protected System.Web.UI.WebControls.Literal ltscript;
		protected System.Web.UI.WebControls.LinkButton lbSure;

		private void Page_Load(object sender, System.EventArgs e)
		{		   
			this.PrepareResources(typeof(GradeRangeSetting));
			imgSure.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009019027594");
			imgBtnCancel.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消", "009019027595");

		}
		#region Web 窗体设计器生成的代码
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
			lbSure.Click += new System.EventHandler(this.lbSure_Click);
			this.Load += new System.EventHandler(this.Page_Load);
			imgBtnCancel.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消", "009019027595");
			imgSure.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009019027594");
		}
		#endregion

		/// <summary>
		/// The handler has no error handling of its own. int.Parse throws on text that is not a
		/// whole number, and new Guid throws when unitid, or a non-empty GradeSystemID, is not a
		/// GUID. An empty or absent GradeSystemID passes Guid.Empty to Grade.Create.
		/// </summary>
		private void lbSure_Click(object sender, System.EventArgs e)
		{
			//若是修改则GradeSystemID不为空
			//所需ID

			Guid gradesysid=Guid.Empty;
			if (Request["GradeSystemID"]!=null && Request["GradeSystemID"].ToString()!=string.Empty )
			{
				gradesysid=new Guid(Request["GradeSystemID"]);
			}

			int cou = int.Parse(txtGradeStop.Text);

			// The check is strictly greater than the grade count. With 5 grades listed, entering 5
			// shows the warning and entering 6 creates.
			if( Grade.List(true,new Guid(Request.QueryString["unitid"])).Count < cou)
				Grade.Create(Guid.Empty, "", cou, gradesysid);
			else
			{
				Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg(
					"warn", 
					Kingdee.ERP.HRMS.Common.HRResource.GetResource("职等范围必须大于现有职等的最大值！", "009019029815"),
					Kingdee.ERP.HRMS.Common.HRResource.GetResource("职等范围必须大于现有职等的最大值！", "009019029815")
					));
				return;
			}

			Window_Close();

		}


		private void Window_Close()
		{

			// The close script is emitted through the literal, so it runs only after this postback
			// renders. m_dictReturn is set to true before the window closes.
			ltscript.Text = "m_dictReturn=true;window.close();";

		}
	}
}
