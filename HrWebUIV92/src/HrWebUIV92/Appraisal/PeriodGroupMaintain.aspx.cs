//EAS.HRMS.RELEASE.20081031.TD100152.33
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.Appraisal
{
    //EAS.HRMS.RELEASE.20081031.TD100152.33
    public class PeriodGroupMaintain : Kingdee.HR.Base.KDBasePage
    {

        #region private
        /// <summary>
        /// Read through the Request indexer, so the value may come from the query string or the
        /// posted form. Absent and empty both give "", so callers test Length instead of null.
        /// </summary>
        protected string PeriodId
        {
            get
            {
                if (Request["periodid"] != null && Request["periodid"].Length > 0)
                {
                    return Request["periodid"];
                }
                else
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// A non-empty value means an existing group is being edited; "" means a new group is being
        /// created. IniPage and imgOk_Click both branch on this.
        /// </summary>
        protected string GroupId
        {
            get
            {
                if (Request["groupid"] != null && Request["groupid"].Length > 0)
                {
                    return Request["groupid"];
                }
                else
                {
                    return "";
                }
            }
        }
        #endregion

        #region 初始页面数据
        //EAS.HRMS.RELEASE.20081031.TD100152.33
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgOk;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgCancel;

        protected Literal ltscript;
        protected TextBox txtGroupName;
        protected TextBox txtRemark;
        protected Label lblType;
        protected RequiredFieldValidator RequiredFieldValidator1;
        /// <summary>
        /// The validator message and the field values are set only on the first request, so posted
        /// edits are not overwritten on postback.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            PrepareResources(typeof(PeriodGroupMaintain),true);
            //EAS.HRMS.RELEASE.20081031.TD100557.33
            if (!Page.IsPostBack)
            {
                RequiredFieldValidator1.ErrorMessage = HRResource.GetResource("分组名字不能为空！", "009036043013");
                IniPage();
            }
        }

        //EAS.HRMS.RELEASE.20081031.TD100152.33
        /// <summary>
        /// 初始化职位的分组信息和分组信息的名称
        /// </summary>
        private void IniPage()
        {
            // When editing, this loads the group and fills the name and remark. A group with
            // DefaultFlag 1 gets a disabled name box and hdIsDefault set to "1", which imgOk_Click
            // writes back as DefaultFlag. A new group only gets the position-level label.
            if (GroupId.Length > 0)
            {
                PeriodKPICategoryGroup model = PeriodKPICategoryGroup.GetPeriodKPICategoryGroup(
                    new Guid(GroupId));
                this.txtGroupName.Text = model.Name;
                if (model.DefaultFlag == 1)
                {
                    this.txtGroupName.Enabled = false;
                    lblType.Text = HRResource.GetResource("默认分组", "009036043012");
                    hdIsDefault.Value = "1";
                }
                else
                {
                    lblType.Text = HRResource.GetResource("职位级评价分组", "009036043016");
                }
                this.txtRemark.Text = model.Remark;
            }
            else
            {
                lblType.Text = HRResource.GetResource("职位级评价分组", "009036043016");
            }
        }
        #endregion

        #region 更新数据库
        //EAS.HRMS.RELEASE.20081031.TD100152.33
        private void imgOk_Click(object sender, System.EventArgs e)
        {
            // Nothing is saved without a period ID. gGrpId stays Guid.Empty for a new group and is
            // passed to the duplicate-name check together with the trimmed name.
            if (PeriodId.Length > 0)
            {
                Guid gGrpId = Guid.Empty;
                if (GroupId.Length > 0)
                {
                    gGrpId = new Guid(GroupId);
                }

                //检查给评价分组的名字是否重复
                if (PeriodKPICategoryGroup.IsHasGroupName(new Guid(PeriodId), gGrpId,
                    this.txtGroupName.Text.Trim()))
                {
                    // On a duplicate name, an alert script is returned and the method stops, so
                    // the dialog stays open and nothing is written.
                    ltscript.Text = "alert('" + HRResource.GetResource("评价对象分组名称已经存在！", "009036043017") + "');";
                    return;
                }

                // The model is built fresh from the form fields. ID is set only when editing,
                // which decides between Update and Insert. int.Parse needs hdIsDefault to hold an
                // integer.
                PeriodKPICategoryGroup model = new PeriodKPICategoryGroup();

                model.PeriodId = new Guid(PeriodId);
                model.Name = this.txtGroupName.Text.Trim();
                model.DefaultFlag = int.Parse(this.hdIsDefault.Value);
                model.Remark = this.txtRemark.Text.Trim();

                if (GroupId.Length > 0)//修改
                {
                    model.ID = new Guid(GroupId);
                    model.Update();
                }
                else//新建
                {
                    model.Insert();
                }

                // After a save, the script sets rtnValue to true and closes the window.
                ltscript.Text = "rtnValue=true;window.close();";
            }
        }
        #endregion

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// Wires the handlers and button captions before base.OnInit.
        /// </summary>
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
            //EAS.HRMS.RELEASE.20081031.TD100152.33
            this.Load += new System.EventHandler(this.Page_Load);
            this.imgOk.Click += new System.EventHandler(this.imgOk_Click);

            //大陆化
            imgOk.Text = HRResource.GetResource("确定", "009036039732");
            imgCancel.Text = HRResource.GetResource("取消", "009036039579");
        }
        #endregion
        /// <summary>
        /// Carries the default-group flag from IniPage to imgOk_Click across the postback.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdIsDefault;
    }
}
