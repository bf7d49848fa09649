/*
 * Dialog page that adds a skill category to the position system of the organizational unit named
 * by the unitid query parameter. When the link button is clicked, it resolves the unit's position
 * system key and rejects a name already present there. Otherwise it creates the category and
 * writes script into lbscript. That script either closes the window or, when continuous adding is
 * checked, clears the field and keeps the dialog open.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.WebUI;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HistorySystem;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.WebControls;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.Web.UI.WebControls;

namespace HrWebUIV92.OrganizationalManage
{
    public class CreateSkillCategory : KDBasePage
    {
        private System.Guid m_unitid; // 组织单元编码

        protected KDErpButton btn_sure_1;
        protected KDErpButton btn_cancel_1;
        protected System.Web.UI.WebControls.TextBox txtSkillName;
        protected System.Web.UI.WebControls.Literal lbscript;
        protected System.Web.UI.WebControls.TextBox txtGradeName;
        protected System.Web.UI.WebControls.LinkButton LinkButton1;
        protected System.Web.UI.WebControls.CheckBox inputRepeat;
        protected System.Web.UI.WebControls.Label message;

        #region 事件
        public CreateSkillCategory()
        {
            // Init is hooked in the constructor, so InitializeComponent runs from Page_Init and
            // wires Load and the click handler before either fires.
            this.Page.Init += new EventHandler(Page_Init);
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            //用来读取资源文件的时候区分资源文件类
            PrepareResources(typeof(CreateSkillCategory));
            inputRepeat.Text = HRResource.GetResource("连续添加", "009019027590");

            // Read on every request, postbacks included, because the click handler relies on it. A
            // missing or malformed unitid makes the Guid constructor throw.
            m_unitid = new Guid(Request.QueryString["unitid"]);
        }
        private void Page_Init(object sender, System.EventArgs e)
        {
            InitializeComponent();
        }
        #endregion

        #region Web 窗体设计器生成的代码
        
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.LinkButton1.Click += new System.EventHandler(this.LinkButton1_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            btn_sure_1.Text = HRResource.GetResource("确定", "009019027594");
            btn_cancel_1.Text = HRResource.GetResource("取消", "009019027595");
        }
        #endregion

        #region 窗口级事件

        private void LinkButton1_Click(object sender, System.EventArgs e)
        {
            Guid guidPositionSystem;
            string strSkillName = txtSkillName.Text;

            OrganizationalUnit unit = OrganizationalUnit.GetOrganizationalUnit(m_unitid);
            // A unit that is not a business group is cast to Company, so any other kind of unit
            // fails the cast.
            if (unit.Category == OrganizationalUnitCategory.BusinessGroup)
            {

                BusinessGroup bg = (BusinessGroup)unit;
                guidPositionSystem = bg.PositionSystemKey;
            }
            else
            {
                Company com = (Company)unit;
                guidPositionSystem = com.PositionSystemKey;

            }
            SkillCategoryCollection scLists = SkillCategory.List(guidPositionSystem);
            // The name comparison is exact and case-sensitive. On a duplicate, the user is
            // redirected to the error page with the title and the reason joined by a tilde.
            foreach (SkillCategory sc in scLists)
            {
                if (sc.Name == strSkillName)
                {
                    string temp = Server.UrlEncode(HRResource.GetResource("新增技能类型出错！", "009019029645"));
                    string temp1 = Server.UrlEncode(HRResource.GetResource("该技能类型已经存在！", "009019029644"));
                    string url = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + temp + "~" + temp1;
                    Response.Redirect(url);
                    return;
                }
            }

            try
            {
                SkillCategory.Create(guidPositionSystem, strSkillName);
            }
            catch (Exception exception)
            {
                string temp = Server.UrlEncode(HRResource.GetResource("新增技能类型出错！", "009019029645"));
                string temp1 = Server.UrlEncode(exception.Message);
                string url = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + temp + "~" + temp1;
                // A creation failure redirects with the exception message as the reason.
                Response.Redirect(url);
            }

            // m_dictReturn=true tells the opener that something was saved. Without continuous
            // adding, the window also closes.
            if (!inputRepeat.Checked)
            {
                lbscript.Text = "m_dictReturn=true;window.close();";
                return;
            }
            // Continuous mode clears the name and shows a success message so the next category can
            // be typed in the same dialog.
            txtSkillName.Text = "";            message.Text = HRResource.GetResource("保存成功！", "009019028271");
            lbscript.Text = "m_dictReturn=true;";
        }




        #endregion
    }
}
