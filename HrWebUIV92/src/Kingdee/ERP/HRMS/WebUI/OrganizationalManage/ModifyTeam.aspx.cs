/*
 * Edits a team's name, principal, task and schedule URLs, description and a date. Page_Load parses
 * unitid on every request, because the save handler needs m_unitid and it is not kept across
 * postbacks; it fills the form from the Team only on the first load and stores the principal's ID
 * in hdemid. The save handler requires a principal and rejects a new name already used by a unit
 * under the team's higher unit. It then calls Team.Update and redirects to TeamSetting.aspx. Every
 * rejection or failure is reported by a MsgWindow script placed in the initm literal.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.CommonModule;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;

namespace Kingdee.ERP.HRMS.WebUI.OrganizationalManage
{
	public class ModifyTeam : Kingdee.HR.Base.KDBasePage
	{
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_cancel_1;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdemid;
        protected System.Web.UI.WebControls.TextBox txtTeamtname;
        protected System.Web.UI.WebControls.TextBox txtPrincipal;
        protected System.Web.UI.WebControls.TextBox txtTask;
        protected System.Web.UI.WebControls.TextBox txtSchedule;
        protected System.Web.UI.WebControls.TextBox txtDesc;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        protected System.Web.UI.WebControls.Literal initm;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected Guid m_unitid;
        protected HtmlInputHidden hdDate;
		protected HRMSUIV92.UserControls.framebase MyBanner1;
        #region Web窗体设计器生成的代码
        /// <summary>
        /// Page_Init is attached here so InitializeComponent wires the save and load handlers
        /// before those events are raised.
        /// </summary>
        public ModifyTeam()
		{
			Page.Init += new System.EventHandler(Page_Init);
		}

		#endregion
        #region 事件处理程序
        #region Load事件处理程序
        private void Page_Load(object sender, System.EventArgs e)
		{
            base.PrepareResources(typeof(ModifyTeam));
			MyBanner1.text = HRResource.GetResource("团队属性", "009019030138");
            this.RequiredFieldValidator1.Text = HRResource.GetResource("名称不能为空！", "009019029577");
            // A missing or non-Guid unitid throws here, on postbacks as well.
            m_unitid = new Guid(Request.QueryString["unitid"]);
            if (!IsPostBack)
            {
                Team team = new Team(m_unitid);
                txtTeamtname.Text = team.Name;
                txtDesc.Text = team.Description;
                txtTask.Text = team.TaskUrl;
                // The textbox shows only the principal's name; the ID that gets saved comes from
                // hdemid.
                txtPrincipal.Text = team.Principal.Name;
                txtSchedule.Text = team.ScheduleUrl;
                Guid id;
                id = team.Principal.ID;
                // A team without a principal leaves hdemid empty, which blocks saving until one is
                // set.
                if (id == Guid.Empty)
                {
                    hdemid.Value = "";
                }
                else
                {
                    hdemid.Value = id.ToString();
                }
            }
		}

        #region Page_Init
        private void Page_Init(object sender, System.EventArgs e)
        {
            //
            // Required for Designer support
            //
            InitializeComponent();
        }
        #endregion
        #endregion

        #region 编辑团队到数据库中
        /// <summary>
        /// 编辑更新团队
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void imgBtnSure_Click(object sender, System.EventArgs e)
        {

            // All form values are read first. hdDate must hold text that DateTime.Parse accepts;
            // it is parsed before any check and outside the try block, so a bad value throws here
            // instead of showing the error dialog.
            string teamname = txtTeamtname.Text;
            string desc = txtDesc.Text;
            string task = txtTask.Text;
            string schedule = txtSchedule.Text;
            DateTime datetime = DateTime.Parse(hdDate.Value);
            string errmsg;
            Guid empcardid;
            string errmsg1;
            string errmsg2;
            // An empty principal ID stops the save with a two-part error; the parts are
            // URL-encoded and joined by '~' in ErrMsg.
            if (hdemid.Value == "")
            {
                errmsg = Server.UrlEncode(HRResource.GetResource("修改团队信息失败！", "009019030145"));
                errmsg1 = Server.UrlEncode(HRResource.GetResource("负责人不能为空！", "009019030144"));
                string url;
                url = "../DialogBox.aspx?DialogURL=ErrHandle/HumanSystemError.aspx?ErrMsg=" + errmsg + "~" + errmsg1;
                initm.Text = "MsgWindow(\"" + url + "\",'" + HRResource.GetResource("操作出错", "009019030148") + "');";
                return;
            }
            empcardid = new Guid(hdemid.Value);
            //更新团队信息

            Team team = new Team(m_unitid);
            // The sibling check runs only when the name changed, so saving under the same name
            // never collides with the team itself.
            if (teamname != team.Name)
            {
                OrganizationalUnit parentunit = team.HigherUp;

                // A team with no higher unit skips the name check entirely.
                if (parentunit != null)
                {

                    foreach (OrganizationalUnit tunit in parentunit.NextUnits)
                    {
                        // Exact, case-sensitive match against every unit directly under the higher
                        // unit.
                        if (tunit.Name == teamname)
                        {
                            errmsg = Server.UrlEncode(HRResource.GetResource("修改团队信息失败！", "009019030145"));
                            errmsg1 = Server.UrlEncode(HRResource.GetResource("该团队在下级中存在，不能修改！", "009019030146"));
                            errmsg2 = "../DialogBox.aspx?DialogURL=ErrHandle/HumanSystemError.aspx?ErrMsg=" + errmsg + "~" + errmsg1;
                            initm.Text = "MsgWindow(\"" + errmsg2 + "\",'" + HRResource.GetResource("操作出错", "009019030148") + "');";
                            return;

                        }
                    }
                }
            }

            try
            {
                team.Update(teamname, empcardid, task, schedule, desc, datetime);
                // Success sends the browser to the settings page for this team's ID, the same ID
                // that came in as unitid.
                Response.Redirect("TeamSetting.aspx?unitid=" + team.ID.ToString());
            }
            catch (Exception error)
            {
                errmsg = Server.UrlEncode(HRResource.GetResource("更改团队信息失败！", "009019030147"));
                // The exception message becomes the second part of the error text.
                string errmsg3 = Server.UrlEncode(error.Message);
                string url;
                url = "../DialogBox.aspx?DialogURL=ErrHandle/HumanSystemError.aspx?ErrMsg=" + errmsg + "~" + errmsg3;
                initm.Text = "MsgWindow(\"" + url + "\",'" + HRResource.GetResource("操作出错", "009019030148") + "');";
                return;
            }
        }
        #endregion

        
        #endregion

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {    
            this.imgBtnSure.Click += new System.EventHandler(this.imgBtnSure_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            this.btn_cancel_1.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消", "009019027595");
            this.imgBtnSure.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009019027594");
        }

        #endregion
    }
}
