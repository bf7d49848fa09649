/*
 * Manages the questions of one exam paper: it lists the paper's items in a KDGrid and deletes the
 * selected ones. The paper ID comes from the pid query value on the first load and is kept in a
 * hidden input, so postbacks and the grid's data callback can read it. Deleting keeps the paper's
 * totals in step by subtracting each removed item's score and one from the item count, saving the
 * paper, and then deleting the item.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Resources;

using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;
using WorkflowBF.Base;
using HRMSUIV92.UserControls;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;

namespace HrWebUIV92.TRManage
{
	/// <summary>
	/// PaperItemList 的摘要说明。
	/// </summary>
	public class PaperItemList : Kingdee.HR.Base.KDBasePage
	{
		protected HRMSUIV92.UserControls.framebase MyBanner1;
		protected Kingdee.Web.UI.WebControls.KDGrid KDGrid1;
		protected System.Web.UI.HtmlControls.HtmlInputHidden pid;
		protected System.Web.UI.HtmlControls.HtmlInputHidden selectedids;
		protected System.Web.UI.WebControls.LinkButton LinkDelete;
		protected System.Web.UI.HtmlControls.HtmlInputHidden usedstatus;

		private void KDGrid1_GetDataSource(object sender, System.EventArgs e)
		{
			KDGrid1.DataSource = dgItemList_GetDatasource();
			KDGrid1.DataKeyField = "ID";
		}

		private void InitialGrid()
		{
			KDGrid1.Columns[1].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("题目名称","009039044703");//题目名称
			KDGrid1.Columns[2].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("题目序号","009039044702"); //题目序号
            KDGrid1.Columns[3].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("题目分值", "009039044716");
			
		}	
		private void Page_Load(object sender, System.EventArgs e)
		{
			PrepareResources(typeof(PaperItemList));
			this.MyBanner1.text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("试卷题目管理","009039044701");//试卷题目管理

			if (!IsPostBack)
			{				
				InitialGrid();
				this.pid.Value = Request["pid"];
                // Only the value "1" sets the used flag; any other value leaves usedstatus as
                // posted or as set in the markup.
                if (Request["isused"] == "1")
                {
                    this.usedstatus.Value = "used";
                }
				KDGrid1.RegisteRequireGenerateAttribute("itemName","Name");
				KDGrid1.DataBind();  
			}
		}	
		
		/// <summary>
		/// Item rows come from Paper.GetItemList for the Guid parsed from the hidden pid value.
		/// </summary>
		protected ICollection dgItemList_GetDatasource()
		{
			return Kingdee.ERP.HRMS.BusinessFacade.TRSystem.Paper.GetItemList(new Guid(this.pid.Value.ToString()));
		}

		private void LinkDelete_Click(object sender, System.EventArgs e)
		{
            try
            {
                Kingdee.ERP.HRMS.BusinessFacade.TRSystem.PaperItem paperitem;
                Kingdee.ERP.HRMS.BusinessFacade.TRSystem.Paper paper = new Kingdee.ERP.HRMS.BusinessFacade.TRSystem.Paper(new Guid(this.pid.Value.ToString()));
                // The selected IDs are comma-separated and empty entries are skipped, e.g. "a,,b,"
                // deletes a and b.
                string[] ids = this.selectedids.Value.Split(',');
                //删除考题
                foreach (string id in ids)
                {
                    if (id != null && id != string.Empty)
                    {
                        paperitem = new Kingdee.ERP.HRMS.BusinessFacade.TRSystem.PaperItem(new Guid(id));
                        // The same paper object is used for the whole loop, so the totals add up.
                        // With a total of 100, 20 items and selected scores 10 and 5, the saves
                        // write 90/19 and then 85/18.
                        paper.TotalScore = paper.TotalScore - paperitem.Score; //考卷中减去此题分数
                        paper.ItemAmount = paper.ItemAmount - 1; //试卷中题目数量减少一
                        paper.Save();
                        paperitem.Delete();
                    }
                }
            }
            catch (Exception excep)
            {
                // The first exception stops the remaining IDs; earlier saves and deletions stay.
                // The warning script is registered under a fresh Guid key.
                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", Kingdee.ERP.HRMS.Common.HRResource.GetResource("操作失败!", "009039044445"), excep.Message));
            }
			// Rebinds after either outcome, so the grid shows the items that remain.
			KDGrid1.DataBind();
		}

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
			this.KDGrid1.GetDataSource += new System.EventHandler(this.KDGrid1_GetDataSource);
			this.Load += new System.EventHandler(this.Page_Load);
			this.LinkDelete.Click += new System.EventHandler(this.LinkDelete_Click);

		}
		#endregion

	}
}
