/*
 * Edits the name and description of one SpecialLevel record in a dialog. The record ID comes from
 * the "id" query string on every request and is kept in view state. The first load fills the text
 * boxes from the record. The confirm button reloads the record, applies the edits, validates them
 * and saves, then closes the window through script in ltscript.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.OrganizationalManage
{
	/// <summary>
	/// ModifyPositionTitleLevel 的摘要说明。
	/// </summary>
	public class ModifyPositionTitleLevel : Kingdee.HR.Base.KDBasePage
	{
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtn2;
		protected System.Web.UI.WebControls.TextBox txtName;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidatorName;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
		protected System.Web.UI.WebControls.TextBox txtDescription;
		protected System.Web.UI.WebControls.Literal ltscript;

		#region Web 窗体设计器生成的代码
        /// <summary>
        /// 页面加载事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Page_Load ( object sender, EventArgs e )
        {
            base.PrepareResources(typeof(ModifyPositionTitleLevel));
            this.RequiredFieldValidatorName.Text = HRResource.GetResource("名称不可以为空！", "009019029626");
            // Checked on postbacks too, so a request without a non-empty id throws before any
            // handler runs.
            if ( ( Request.QueryString [ "id" ] != null ) && ( Request.QueryString [ "id" ] != "" ) )
			{
				this.ViewState [ "id" ] = Request.QueryString [ "id" ];
			}
            else
            {
                throw new Exception(HRResource.GetResource("职称的id为空！", "009019030123"));
            }

			if ( !this.IsPostBack )
			{

                // Throws when the stored id is not in GUID format.
                Guid id = new Guid(this.ViewState["id"].ToString());
                SpecialLevel specialLevel = new SpecialLevel(id);
                this.txtName.Text = specialLevel.Name;
                this.txtDescription.Text = specialLevel.Description;                  
			}
		}

        /// <summary>
        /// OnInit 事件
        /// </summary>
        /// <param name="e"></param>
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
            this.imgBtnSure.Click += new System.EventHandler(this.imgBtnSure_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            this.imgBtn2.Text = HRResource.GetResource("取消", "009019027595");
            this.imgBtnSure.Text = HRResource.GetResource("确定", "009019027594");
        }
		#endregion

        /// <summary>
        /// 确定修改
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void imgBtnSure_Click ( object sender, EventArgs e )
        {
           
            // The record is loaded again from the ID on each click; it is not kept between
            // requests.
            Guid id = new Guid(this.ViewState["id"].ToString());
            SpecialLevel specialLevel = new SpecialLevel(id);
            specialLevel.Name = txtName.Text;
            specialLevel.Description=txtDescription.Text;

            // Descriptions of 50 characters or more are rejected, so 49 is the longest accepted.
            // The edits already assigned above are not saved, because Update is never reached.
            if (this.txtDescription.Text.Length >= 50)
            {
                ltscript.Text = "alert('" + HRResource.GetResource("描述字数不能超过50个！", "009019030130") + "');";
                return;
            }
            //如果更新失败，就已经有相同的名称了
            if (!specialLevel.Update())
            {
                // Leaves the dialog open so the user can enter another name.
                ltscript.Text = "alert('"+ HRResource.GetResource("该职称名称已存在，请重新输入！","009019030131")+"');";
                return;
                
            }

          
            this.Window_Close();
        }
        
        private void Window_Close()
        {
            // Only reached after a successful Update; sets the client variable m_dictReturn to
            // true, then closes the window.
            ltscript.Text = "m_dictReturn=true;window.close();";
        }
	}
}
