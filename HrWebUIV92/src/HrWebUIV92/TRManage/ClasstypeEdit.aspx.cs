/*
 * Adds or edits one training course category in a parent/child tree. On first load, the `parentid`
 * query value decides the parent shown and the suggested code. A child gets its parent's code plus
 * ".", and a top-level entry gets `TrainClassType.GetMaxCode()`. With an `id` query value the
 * existing record is loaded and replaces those defaults. The prefilled code is kept in ViewState
 * under `parentCode`, so "continue adding" can restore it after each save. Saving writes the
 * fields through `TrainClassType.Save`, then either resets the form for the next entry or closes
 * the window. Errors are shown in the status label.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS;
using Kingdee.ERP.HRMS.Web.UI;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Security;
using Kingdee.ERP.HRMS.Common;
namespace HrWebUIV92.TRManage
{
	/// <summary>
	/// ClasstypeEdit 的摘要说明。
	/// </summary>
	public class TrainClassTypeEdit : KDBasePage
	{
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtn2;
		protected System.Web.UI.WebControls.TextBox txtName;
		protected System.Web.UI.WebControls.TextBox txtComment;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdRefresh;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnOk;
		protected System.Web.UI.WebControls.Label lblStatus;
		protected System.Web.UI.WebControls.TextBox txtParent;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdParent;
		protected System.Web.UI.WebControls.CheckBox cbxContinueAdd;
		protected System.Web.UI.WebControls.TextBox txtCode;
		protected System.Web.UI.WebControls.Literal ltScript;

        protected System.Web.UI.WebControls.RequiredFieldValidator rfvName;
        protected System.Web.UI.WebControls.RequiredFieldValidator rfvCode;


		#region Web窗体设计器生成的代码
		

		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		protected override void OnInit(EventArgs e)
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
			this.imgBtnOk.Click += new System.EventHandler(this.imgBtnOk_Click);
			this.Load += new System.EventHandler(this.Page_Load);
            this.imgBtn2.Text = HRResource.GetResource("取消", "009039044262");
            this.imgBtnOk.Text = HRResource.GetResource("确定", "009039044261");
		}
		#endregion
		/// <summary>
		/// Records without a real parent are stored under this root ID; it is compared in upper
		/// case.
		/// </summary>
		const String _rootId="3CA034F3-B99A-4A4D-99E9-9B9B352B6CD7"; //根节点ID
		protected string Id;
		private void Page_Load(object sender, System.EventArgs e)
		{
			this.PrepareResources(typeof(TrainClassTypeEdit));
			this.cbxContinueAdd.Text=HRResource.GetResource("连续添加","009039044254");
			// Read on every request, so a postback still knows whether it is editing (id present)
			// or adding.
			Id=Request["id"];
			if(!IsPostBack)
			{
                this.rfvCode.ErrorMessage = HRResource.GetResource("必填项", "009039045422");
                this.rfvName.ErrorMessage = HRResource.GetResource("必填项", "009039045422");
				//根据父级的值来获取父级单位名称 //若为添加同级或下级分类,则所属分类显示为父级节点名称
				String parentId = Request["parentid"];
				// A real parent id means a new child category. For example, parent code "001"
				// prefills "001." for the user to complete. If the lookup fails, "001" is used
				// instead.
				if(parentId != null && parentId != "00000000-0000-0000-0000-000000000000")
				{
                    //设置隐藏控件的父ID值
					this.hdParent.Value = parentId;
					this.txtParent.Text=Request["parenttext"];
                    //设置编码
                    try
                    {
                        TrainClassType parent = new TrainClassType(new Guid(parentId));
                        txtCode.Text = parent.Code + ".";
                    }
                    catch 
                    {
                        txtCode.Text = "001";
                    }

				}
				// A parent equal to `Guid.Empty` means a top-level category, so the next code
				// comes from `GetMaxCode`.
				if(parentId == "00000000-0000-0000-0000-000000000000")
				{
					this.txtParent.Text=HRResource.GetResource("培训课程类别","009039044405");
                    try
                    {
                        txtCode.Text = TrainClassType.GetMaxCode();
                    }
                    catch
                    {
                        txtCode.Text = "001";
                    }
				}
				
				// Edit mode runs last, so it overrides any parent or code prefilled above.
				if(Id != null)
				{
					TrainClassType ldr = new TrainClassType(new Guid(Id));
					if(ldr != null)
					{
						this.txtName.Text=ldr.Name;
						this.txtCode.Text=ldr.Code;
						this.txtComment.Text=ldr.Description;
						this.hdParent.Value=ldr.ParentID.ToString();
						// `Guid.ToString()` gives lower case, so the value is upper-cased before
						// comparing it with the upper-case root constant.
						if(this.hdParent.Value.ToUpper()==_rootId)
						{
							this.txtParent.Text=HRResource.GetResource("培训课程类别","009039044405");
						}
						else
						{
							TrainClassType ldrPar=new TrainClassType(ldr.ParentID);
							this.txtParent.Text=ldrPar.Name;
						}
						// Continue-add is hidden while editing, so the continue branch below only
						// ever applies to new records.
						this.cbxContinueAdd.Visible=false;
					}
				}
				// Saved after every branch, so it holds whichever code was finally prefilled.
				this.ViewState["parentCode"]=this.txtCode.Text;
			}
		}
		private void imgBtnOk_Click(object sender, System.EventArgs e)
		{
			try
			{
				TrainClassType tp;
				// An existing record is reloaded so unchanged properties are kept. A new one gets
				// a fresh ID and creation time.
				if(Id != null)
				{
					tp=new TrainClassType(new Guid(Id));
				}
				else
				{
					tp=new TrainClassType();
					tp.ID=System.Guid.NewGuid();
					tp.CreateDate=DateTime.Now;
				}
				// No parent, or `Guid.Empty`, maps to the root, so every saved category has a
				// parent.
				if(hdParent.Value == "" || hdParent.Value == Guid.Empty.ToString())
				{
					tp.ParentID=new Guid(_rootId);
				}
				else
				{
					tp.ParentID=new Guid(hdParent.Value);
				}
				tp.Name=this.txtName.Text;
				tp.Code=this.txtCode.Text;
				tp.Description=this.txtComment.Text;
				tp.Save();
				// Set after every successful save to mark that the tree has changed.
				this.hdRefresh.Value="1";
				if(cbxContinueAdd.Checked==true)
				{
					this.lblStatus.ForeColor=System.Drawing.Color.Green;
					this.lblStatus.Text=HRResource.GetResource("保存成功！","009039045418");
					this.txtName.Text="";
					this.txtComment.Text="";
					// The code is reset to the stored prefix. For top-level entries it is
					// recalculated, because the previous maximum has just been used.
					if(this.ViewState["parentCode"]!=null)
					{
						txtCode.Text=this.ViewState["parentCode"].ToString();
						if(Request["parentid"]=="00000000-0000-0000-0000-000000000000")
						{
                            try
                            {
                                txtCode.Text = TrainClassType.GetMaxCode();
                            }
                            catch
                            {
                                txtCode.Text = "001";
                            }

						}
					}
				}
				else
				{
					// Without continue-add, a successful save closes the window.
					this.ltScript.Text="window.close();";
				}
			}
			catch(Exception ex)
			{
				// Any failure, whether in loading, parsing or saving, shows its message in red and
				// keeps the form as it was.
				lblStatus.ForeColor=System.Drawing.Color.Red;
				lblStatus.Text=ex.Message;
			}
		}
	}
}
