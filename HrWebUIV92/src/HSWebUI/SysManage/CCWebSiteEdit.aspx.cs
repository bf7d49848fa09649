/*
 * Runs a popup form that adds or edits one CCWebSite record, which holds a code, name, link,
 * account and remark. On the first request it copies mode and webID from the query string into
 * ViewState. In edit mode it also loads the record, fills the fields and keeps the loaded code in
 * hdOldCode. The detect button calls a web service under the entered link to fill the account
 * list. The save button validates the fields, checks that the code is unique, saves, and writes an
 * alert script into ltscript.
 */
namespace HSWebUI.SysManage
{
	using System;
	using System.Data;
	using System.Web.UI.WebControls;
	using Kingdee.ERP.HRMS.BusinessFacade;
	using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
	using Kingdee.ERP.HRMS.Common;
	using Kingdee.ERP.HRMS.SystemFrameworks;
	using Kingdee.ERP.Web.UI.WebControls;
	using Kingdee.HR.Base;
	
	/// <summary>
	///		CCWebSiteEdit 的摘要说明。
	/// </summary>
	public class CCWebSiteEdit : KDBasePage
	{
		protected KDErpButton imgBtnCancel;
		protected KDErpButton imgBtnSure;
		protected KDErpButton imgBtnSelect;
		protected System.Web.UI.WebControls.TextBox txtCode;
		protected System.Web.UI.WebControls.TextBox txtGroup;
		protected System.Web.UI.WebControls.TextBox txtLink;
		protected System.Web.UI.WebControls.TextBox txtDescription;		
		/// <summary>
		/// Text is the account name and value is the account code; the list is filled by the detect
		/// button or, in edit mode, with the record's single current account.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList dropDownKnot;		
		/// <summary>
		/// Holds client script for the response; Page_Load clears it on every request so an alert
		/// set earlier is not emitted again from view state.
		/// </summary>
		protected System.Web.UI.WebControls.Literal ltscript;
		protected System.Web.UI.WebControls.LinkButton lbSelect;
		/// <summary>
		/// Holds the code loaded in edit mode, so the save handler can tell whether the user
		/// changed it.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdOldCode;		

		#region Web Event

		private void Page_Load(object sender, System.EventArgs e)
		{
			PrepareResources( typeof( CCWebSiteEdit ) );
			this.ltscript.Text = "";

			if(!IsPostBack)
			{
				// The value returned by LogStart is handed back to LogEnd when loading finishes.
				int FL = Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.K3Log.LogStart(this);	
				// 是修改还是新增操作
				ViewState["mode"] = Request.QueryString["mode"].Trim();
				ViewState["webID"] = Request.QueryString["webID"].Trim();				

				//修改操作时 填充数据
				if((string)ViewState["mode"] == "edit")
				{					
                    // webID must parse as a Guid here; the fields below are filled from the stored
                    // record, and hdOldCode gets its code.
                    CCWebSite website = new CCWebSite(new Guid(ViewState["webID"].ToString()));

					this.txtCode.Text = website.Code;
					this.txtGroup.Text = website.Name;
					this.txtLink.Text = website.URL;					
					// Adding only the stored account lets an edit be saved without running account
					// detection, because SelectedItem is then non-null.
					ListItem li = new ListItem(website.AccountName, website.AccountCode);
					this.dropDownKnot.Items.Add(li);
					this.txtDescription.Text = website.Remark;

                    //存放旧的编码，方便做比较
                    this.hdOldCode.Value = website.Code;
				}

				Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.K3Log.LogEnd(FL,0);	

			}
		}

		private void imgBtnSure_Click(object sender, System.EventArgs e)
		{
			//必填项判断
			if(txtCode.Text == "" || txtGroup.Text == "" || txtLink.Text == "" || dropDownKnot.SelectedItem == null)
			{
				// Code, name, link and a selected account are required; the description may be
				// empty.
				this.ltscript.Text = "alert('" + HRResource.GetResource( "请确认所有必须填项都已经填写！", "009019027852" ) + "');";
				return;
			}

			try{
				string AccountCode = dropDownKnot.SelectedItem.Value;
				string AccountName = dropDownKnot.SelectedItem.Text;				
			
				string fTyep = ViewState["mode"].ToString();
				string fid = ViewState["webID"].ToString();

				//若为修改操作，则修改相应信息
                CCWebSite webStie;

				// Edit mode needs a non-empty webID; otherwise a new record is created.
				if(fid != "" && fid != null && fTyep == "edit")
				{
                    //如果修改了编码， 需要判断新的编码是否存在
                    if ((this.txtCode.Text.Trim() != this.hdOldCode.Value.Trim()) && CCWebSite.IsExistWebCode(this.txtCode.Text.Trim()))
                    {
                        // Uniqueness is tested only when the trimmed code differs from hdOldCode,
                        // so keeping the same code does not collide with the record itself.
                        ltscript.Text = "alert('" + HRResource.GetResource("编码已经存在，请重新输入！", "009019027854") + "');";
                        return;
                    }

                    // Reloading the record keeps any stored values that this form does not
                    // overwrite.
                    webStie = new CCWebSite(new Guid(fid));
				}

				// 保存操作
				else
				{
                    //判断编码是否重复
                    if (CCWebSite.IsExistWebCode(this.txtCode.Text.Trim()))
                    {
                        ltscript.Text = "alert('" + HRResource.GetResource("编码已经存在，请重新输入！", "009019027854") + "');";
                        return;
                    }

                    // A new record gets a fresh Guid before its fields are set.
                    webStie = new CCWebSite();
                    webStie.ID = Guid.NewGuid();
				}

                webStie.Code = this.txtCode.Text.Trim();
                webStie.Name = this.txtGroup.Text.Trim();
                webStie.URL = this.txtLink.Text.Trim();
                webStie.AccountCode = AccountCode.Trim();
                webStie.AccountName = AccountName.Trim();
                webStie.Remark = txtDescription.Text.Trim();

                webStie.Save();

                // On success the alert is followed by setting the client variable m_dictReturn to
                // true and closing the window.
                ltscript.Text = "alert('" + HRResource.GetResource("保存成功！", "009019027814") + "');m_dictReturn = true;window.close();";

			}
			catch(Exception)
			{
                // Any exception thrown during the save also sets m_dictReturn to true and closes
                // the window; only the message differs from success.
                this.ltscript.Text = "alert('" + HRResource.GetResource("保存失败！", "009019027815") + "');m_dictReturn = true;window.close();";
			}
			
		}

		#endregion		
		 
		private void imgBtnSelect_Click(object sender, EventArgs e)
		{
			string url = this.txtLink.Text.Trim();
			// Clearing first means a failed detection leaves no SelectedItem, so saving stays
			// blocked until detection succeeds.
			dropDownKnot.Items.Clear();
				
			try
			{
				// The service path is appended to the trimmed link the user typed.
				object objName = WebServiceUtil.InvokeWebservice(url + "/WebServices/ControlCenterService.asmx", "HrWebService", "ControlCenterService", "GetAccountForUnitUser",null);
				// A result that is not a DataSet, or that has no table, throws and ends in the
				// failure alert.
				System.Data.DataSet dsName = (System.Data.DataSet) objName;
				
				if(dsName.Tables[0].Rows.Count == 0)
				{
					this.ltscript.Text = "alert('" + HRResource.GetResource( "该链接地址上检测不到任何账套，请确认您所输入的链接地址是否正确。", "009019027816" ) + "');";
					return;
				}
				// The ID column becomes each item's value, which the save handler stores as
				// AccountCode.
				dropDownKnot.DataTextField = "NAME";
                dropDownKnot.DataValueField = "ID";
				dropDownKnot.DataSource = dsName.Tables[0];
				dropDownKnot.DataBind();
			}
			catch(Exception)
			{
			    this.ltscript.Text = "alert('" + HRResource.GetResource( "该链接地址上检测账套失败！", "009019027817" ) + "');";
			}
		
		}

		#region Web 窗体设计器生成的代码

		protected override void OnInit(EventArgs e)
		{
			// Handlers and captions are set before base.OnInit, so Page_Load is already attached
			// when Load fires.
			InitializeComponent();
			base.OnInit(e);
		}

		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器 
		/// 修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    

			this.Load += new System.EventHandler(this.Page_Load);
			this.imgBtnSure.Click += new System.EventHandler(this.imgBtnSure_Click);
			this.imgBtnSelect .Click += new System.EventHandler(this.imgBtnSelect_Click);
                      
			this.imgBtnCancel.Text = HRResource.GetResource( "取消", "009019027756" );
			this.imgBtnSure.Text = HRResource.GetResource( "确定", "009019027757" ); 
            this.imgBtnSelect.Text = HRResource.GetResource("检测账套", "009019027818");
        }
		#endregion
	}
}
