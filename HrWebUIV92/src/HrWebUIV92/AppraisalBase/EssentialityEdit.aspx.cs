/*
 * Add and edit dialog for an essentiality grade within a group. A non-empty essentialityId in the
 * query string means edit mode: first load fills the fields and hides the continuous-add box. Save
 * creates a new item with a fresh id or loads the existing one, rejects a duplicate name, copies
 * the fields, enforces a 500-character description and saves. It then sets hdRefresh so the parent
 * can reload. Continuous mode clears the fields for the next entry; otherwise the window closes.
 * Any exception shows a failure status and the message.
 */
using System;
using System.Drawing;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.SystemFrameworks;

namespace HrWebUIV92.AppraisalBase
{
	public class EssentialityEdit : Kingdee.HR.Base.KDBasePage {
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_sure_1;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_cancel_1;

		protected System.Web.UI.WebControls.LinkButton lbnSave;
		protected System.Web.UI.WebControls.Label lbStatus=null;  
		protected System.Web.UI.WebControls.CheckBox chkContinous;
		protected System.Web.UI.WebControls.TextBox txtOrderIndex;
		protected System.Web.UI.WebControls.DropDownList ddlDefault;
		protected System.Web.UI.WebControls.TextBox txtName;

		protected System.Web.UI.HtmlControls.HtmlForm EssentialityGroupEdit;
		/// <summary>
		/// 刷新页面的标志，用于保存操作成功后，刷新父页面的DataGrid
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdRefresh;
		protected System.Web.UI.WebControls.TextBox txtValue;
		protected System.Web.UI.WebControls.TextBox txtDescription;
		protected System.Web.UI.WebControls.Literal ltScript;

		private void Page_Load(object sender, System.EventArgs e)
		{
            this.PrepareResources(typeof(HrWebUIV92.AppraisalBase.EssentialityEdit));
            if (!IsPostBack) 
			{
                chkContinous.Text = HRResource.GetResource("连续添加","009036039699");
			}
		
			// Cleared on every request so an earlier success or failure message does not linger.
			lbStatus.Text="";

			// 如果是浏览页面
			if(!Page.IsPostBack && (Request.QueryString["essentialityId"]!=null && Request.QueryString["essentialityId"].ToString()!= string.Empty))
			{
				Guid essentialityId = new Guid(Request.QueryString["essentialityId"].ToString());

				Essentiality item = new Essentiality( essentialityId );
			
				txtName.Text = item.Name ;
				txtOrderIndex.Text = item.Code ;

				txtValue.Text = item.Value.ToString() ;
				txtDescription.Text = item.Description ;
                chkContinous.Visible=false;
            }
		}

		protected override void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			// "保存"事件
			lbnSave.Click += new System.EventHandler(this.lbnSave_Click);
			this.Load += new System.EventHandler(this.Page_Load);
			btn_sure_1.Text = HRResource.GetResource("确定","009036039732");
			btn_cancel_1.Text = HRResource.GetResource("取消","009036039579");

		}

		private void lbnSave_Click(object sender, System.EventArgs e)
		{
			try
			{// 如果是新建页面
			
				Essentiality item ;
				// The mode is decided from the query string on each postback, not from ViewState.
				if(Request.QueryString["essentialityId"]==null || Request.QueryString["essentialityId"].ToString()== string.Empty)
				{
					// Any existing item with the trimmed name blocks creation.
					if(Essentiality.Exist("Name", txtName.Text.Trim()))
					{
						Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), 
							 ShowMessage.ShowMsg("warn", HRResource.GetResource("等级名称已经存在!","009036040632"), ""));
						return;
					}
				
					item = new Essentiality();
					item.ID = Guid.NewGuid();
				}
				else		// 如果是编辑进来的，则类对象必须根据相应的等级ID取得
				{
					item = new Essentiality(new Guid(Request.QueryString["essentialityId"]));
					// While editing, an existing name is accepted only when it is this item's own
					// current name.
					if(Essentiality.Exist("Name",txtName.Text.Trim()) && item.Name!=txtName.Text.Trim() )
					{
						Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), 
							 ShowMessage.ShowMsg("warn", HRResource.GetResource("等级名称已经存在!","009036040632"), ""));
						return;
					}
				}

				item.Name = txtName.Text;				
				item.Code = txtOrderIndex.Text.Trim();

				// 等级组ID，隐形
				item.GroupId = new Guid(Request.QueryString["groupId"]);

				item.Description = txtDescription.Text.Trim();
				
				// Checked after trimming; e.g. 501 characters throws, so nothing is saved and the
				// catch shows the message.
				if(item.Description.Length>500)
				{
					throw new Exception(HRResource.GetResource("现等级说明的字符数：","009036040669") + " " + txtDescription.Text.Length + " " +HRResource.GetResource("个，等级说明的字符数不能大于500个！","009036040670"));
				}
				// An empty or non-numeric value throws in Convert.ToInt32 and is reported as a
				// failed save.
				item.Value =Convert.ToInt32( txtValue.Text.Trim());

				// 保存
				item.Save();

				// Set on every successful save, whether the dialog stays open or closes.
				hdRefresh.Value = "1";

				if(chkContinous.Checked)
				{
					lbStatus.ForeColor=Color.Green;
					lbStatus.Text = HRResource.GetResource("保存成功！","009036040633");
                    // Clears the inputs so the next grade can be entered; the new-item mode is
                    // kept because the query string is unchanged.
                    txtName.Text = "";
                    txtOrderIndex.Text = "";
                    txtValue.Text = "";
                    txtDescription.Text = "";
				}
				else
				{
				    ltScript.Text = "window.close();";
				}
			}
				// 如果保存失败，则提示原因
			catch(Exception ex)
			{
				// Every failure, whether a validation throw or a save error, ends here with a red
				// status and a warning carrying the message.
				lbStatus.ForeColor=Color.Red;
				lbStatus.Text = HRResource.GetResource("保存失败！","009036039880");
				Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), 
					ShowMessage.ShowMsg("warn", HRResource.GetResource("保存失败！","009036039880"), ex.Message));
			}
		}
	}
}
