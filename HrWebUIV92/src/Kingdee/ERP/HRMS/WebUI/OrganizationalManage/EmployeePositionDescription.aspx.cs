/*
 * Shows a position description for one employee. Employee details come from the "emid" query value
 * and position details from "psid". The page also shows the number of people under the same
 * superior and the skills the description requires. Every value is read and bound on every
 * request, and both query values must be valid GUIDs or the Guid constructor throws.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.Entities;

namespace Kingdee.ERP.HRMS.WebUI.OrganizationalManage
{
	/// <summary>
	/// 员工岗位职责界面
	/// </summary>
	public class EmployeePositionDescription : KDBasePage
	{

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
		}
		#endregion

		protected System.Web.UI.WebControls.Label lbEmName;
		protected System.Web.UI.WebControls.Label lbUpPosition;		
		protected System.Web.UI.WebControls.Label lbUp;		
		protected System.Web.UI.WebControls.Label lbCreateDate;				
		protected System.Web.UI.WebControls.Label lbPurpose;		
		protected System.Web.UI.WebControls.Label lbEmSex;		
		protected System.Web.UI.WebControls.Label lbEmAge;		
		protected System.Web.UI.WebControls.Label lbEmGrade;		
		protected System.Web.UI.WebControls.Label lbSubcnt;		
		protected System.Web.UI.WebControls.Label lbEmPosition;	
		protected System.Web.UI.WebControls.Label lbJob;		
		protected System.Web.UI.WebControls.Label lbDesc;		
		protected System.Web.UI.WebControls.Label lbResponsibility;		
		protected System.Web.UI.WebControls.Repeater rtSkills;
		/// <summary>
		/// Set from the employee's skills on each load. The repeater is bound to the position's
		/// required skills, not to this collection.
		/// </summary>
		protected SkillCollection m_ess;
		protected int m_cnt;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			base.PrepareResources(typeof(EmployeePositionDescription));

			Guid m_emid=new Guid(Request.QueryString["emid"]);
			Guid m_psid=new Guid(Request.QueryString["psid"]);

			EmployeeWorkInfo em = new EmployeeWorkInfo(m_emid);

			this.m_ess=em.Skills;

			Position ps=new Position(m_psid);

			this.lbCreateDate.Text = ps.Description.CreateTime.ToShortDateString();
			this.lbDesc.Text =  ps.Description.Description;
			this.lbEmAge.Text =  em.Age.ToString();

			// Without a job level, lbEmGrade keeps the text from the markup.
			if (em.JobLevel!=null)
			{
				this.lbEmGrade.Text = em.JobLevel.Name;
			}			
			this.lbEmName.Text =  em.Name;
			this.lbEmPosition.Text =  ps.Name;
			this.lbEmSex.Text =  CodeConverter.GetSexType(em.Sex);
			this.lbJob.Text =  ps.Job.Name;
			this.lbPurpose.Text = ps.Description.Purpose;
			this.lbResponsibility.Text = ps.Description.Responsibility;
			int cnt=0;
			// Sums the owners of every position directly under the superior, this one included.
			// With two such positions holding 3 and 1 people, the label shows 4; with no superior
			// it shows 0.
			if (ps.HigherUp!=null)
			{
				for (int i = 0;i<ps.HigherUp.NextPositions.Count;i++)
				{
					cnt += ps.HigherUp.NextPositions[i].Owners.Count;
				}
			}
			this.lbSubcnt.Text = cnt.ToString();

			if(ps.HigherUp!=null)
			{
				if (ps.HigherUp.Owners.Count>0)
				{
				   // Only the first owner of the superior position is shown. When that position
				   // has no owners, a non-breaking space is written instead.
				   this.lbUp.Text = ps.HigherUp.Owners[0].Name;				
				}
				else
				{
					this.lbUp.Text = "&nbsp;";
				}				
				this.lbUpPosition.Text = ps.HigherUp.Name;				
			}
			else
			{
				// With no superior, lbUp is left unset and only the position label gets the
				// placeholder.
				this.lbUpPosition.Text = "&nbsp;";			
			}

			//all skill

			SkillCollection sk = ps.Description.Skills;
			// Binds the skill list from the position's description, not the employee's.
			this.rtSkills.DataSource =sk;
			rtSkills.DataBind();


		}	
	}
}
