/*
 * Handles a form that creates a named level with a description through SpecialLevel.Create. The
 * confirm click checks the lengths, attempts the create, and reports each outcome as a script
 * alert written to ltscript. With continuous add ticked, it clears the form and stays open;
 * otherwise it closes the window with m_dictReturn set. Resources are prepared in OnInit, before
 * the designer wiring and the base initialization.
 */
using System;

using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Common;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Web.UI.CusWebControl;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;

namespace HrWebUIV92.OrganizationalManage
{
    /// <summary>
    /// 职级管理 创建级别的页面
    /// </summary>
    public class CreatePositionTitleLevel : KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtn2;
        protected System.Web.UI.WebControls.TextBox txtName;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidatorName;
        protected System.Web.UI.WebControls.CheckBox cbxContinueAdd;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        protected System.Web.UI.WebControls.TextBox txtDescription;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected string m_dictReturn = "";
        /// <summary>
        /// Kept in view state so it lasts across postbacks. It reads as "false" until set, and is
        /// set to "true" after a save in continuous-add mode.
        /// </summary>
        protected string IsRefresh
        {
            get
            {
                if (this.ViewState["IsRefresh"] != null)
                {
                    return this.ViewState["IsRefresh"].ToString();
                }
                return "false";
            }
            set
            {
                this.ViewState["IsRefresh"] = value;
            }

        }

        #region Web 窗体设计器生成的代码
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            base.PrepareResources(Type.GetType("HrWebUIV92.OrganizationalManage.CreatePositionTitleLevel"));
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

        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            RequiredFieldValidatorName.Text = HRResource.GetResource("名称不可以为空！", "009019029626");
            if (!IsPostBack)
            {
                this.ltscript.Text = "";
                this.cbxContinueAdd.Text = HRResource.GetResource("连续添加", "009019027590");
            }
        }

        private void imgBtnSure_Click(object sender, System.EventArgs e)
        {
            string name = this.txtName.Text;
            string description = this.txtDescription.Text;

            // A 20-character name passes and a 21-character one is rejected. A 49-character
            // description passes, but a 50-character one is rejected because that test uses >=.
            if (name.Length > 20)
            {
                ltscript.Text = "alert('" + HRResource.GetResource("级别名称字数不能超过20个！", "009019029628") + "');";
                return;
            }
            if (description.Length >= 50)
            {
                ltscript.Text = "alert('" + HRResource.GetResource("级别描述字数不能超过50个！", "009019029629") + "');";
                return;
            }

            // A false result is reported as the name already existing, and nothing else is done.
            bool created = SpecialLevel.Create(name, description);
            if (!created)
            {
                ltscript.Text = "alert('" + HRResource.GetResource("该级别名称已经存在，添加失败！", "009019029630") + "');";
                return;
            }

            // In continuous-add mode both boxes are cleared for the next entry and IsRefresh is
            // set to "true". Otherwise the window closes with m_dictReturn set.
            if (this.cbxContinueAdd.Checked)
            {
                this.txtName.Text = "";
                this.txtDescription.Text = "";

                ltscript.Text = "alert('" + HRResource.GetResource("保存成功！", "009019028271") + "');";
                IsRefresh = "true";
            }
            else
                Window_Close();
        }

        /// <summary>
        /// Emits script that sets m_dictReturn to true and then closes the browser window.
        /// </summary>
        private void Window_Close()
        {
            ltscript.Text = "m_dictReturn=true;window.close();";
        }
    }
}
