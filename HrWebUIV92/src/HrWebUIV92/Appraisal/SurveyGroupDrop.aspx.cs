/*
 * Confirms and deletes one or more evaluation groups named in the comma-separated selectedIds
 * request parameter. The first load picks the warning text by ExamType, lists the selected group
 * names and remembers which selected group is the default. The confirm button's postback deletes
 * every selected group except the default. It reports to the opener through m_dictReturn whether
 * any id was skipped.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.SystemManager;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.Appraisal
{
    // {D43DAA76-746E-4030-A31F-562195519F1D}
    public class SurveyGroupDrop : Kingdee.HR.Base.KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgHightLevel;
        protected System.Web.UI.WebControls.Literal ltDeleteItemInfo;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.WebControls.Literal ltPrompt;
        /// <summary>
        /// Hidden input, so the default group id found on first load is posted back and is
        /// available to imgBtnSure_Click.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden defaultGroup;

        #region 页面事件
        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            this.PrepareResources(typeof(SurveyGroupDrop));

            if (!IsPostBack)
            {
                // ExamType must be present: a missing parameter puts null in ViewState, and the
                // ToString call below throws. The value "1" picks the wording about evaluated
                // organizational units; any other value picks the wording about evaluated people.
                this.ViewState["ExamType"] = Request.Params["ExamType"];
                string promptStr = "";
                if (this.ViewState["ExamType"].ToString() == "1")
                {
                    promptStr = Kingdee.ERP.HRMS.Common.HRResource.GetResource("你真的要删除选择的评价分组吗？ 设置在该考核方案内的所有被评价组织单元的评价方式将会被删除！", "009036044217");
                }
                else
                {
                    promptStr = Kingdee.ERP.HRMS.Common.HRResource.GetResource("你真的要删除选择的评价分组吗？ 设置在该考核方案内的所有被评价人的评价方式将会被删除！", "009036044214");
                }
                this.ltPrompt.Text = promptStr;

                this.FirstDelete = true;
                string selectedIds = Request.Params["selectedIds"];
                string[] ids = selectedIds.Split(',');
                SurveyGroup sg = null;
                // Ids that do not resolve to a group are skipped silently when the name list is
                // built.
                foreach (string id in ids)
                {
                    if (id != string.Empty)
                    {

                        sg = SurveyGroup.GetSurveyGroup(new Guid(id));
                        if (sg != null)
                        {
                            //获取默认分组
                            if (sg.DefaultFlag == 1)
                            {
                                // If several selected groups have DefaultFlag 1, the last one
                                // wins, and only that one is protected from deletion later.
                                this.defaultGroup.Value = id;
                            }
                            if (this.ltDeleteItemInfo.Text != "")
                            {
                                this.ltDeleteItemInfo.Text += ",";
                            }
                            // Names are HTML-encoded before going into the Literal and are joined
                            // with commas.
                            this.ltDeleteItemInfo.Text += HttpUtility.HtmlEncode(sg.Name);
                        }
                    }
                    else
                        throw new Exception("TODO");
                }
            }
        }

        #endregion

        protected bool FirstDelete
        {
            get
            {
                return ViewState["FirstDelete"] != null
                    && bool.Parse(ViewState["FirstDelete"].ToString());
            }
            set
            {
                ViewState["FirstDelete"] = value;
            }
        }

        #region Web 窗体设计器生成的代码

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
        /// 此方法的内容。.
        /// </summary>
        private void InitializeComponent()
        {
            this.imgBtnSure.Click += new System.EventHandler(this.imgBtnSure_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            this.imgHightLevel.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("高级>>", "009036040625");
            this.imgBtnSure.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009036039732");
        }
        #endregion

        private void imgBtnSure_Click(object sender, System.EventArgs e)
        {
            // The id list is read again from the request, so the postback must carry the same
            // selectedIds as the first load.
            string selectedIds = Request.Params["selectedIds"];/*传递权限集合*/

            string[] ids = selectedIds.Split(',');
            try
            {
                string err="";
                foreach (string id in ids)
                {
                    // The default group and empty entries are skipped, but the loop goes on, so
                    // the other groups are still deleted. Example: "g1,gDef" with gDef as the
                    // default deletes g1 and returns 'err'.
                    if (id != string.Empty && id != this.defaultGroup.Value)
                    {
                        Solution.DeleteSurveyGroup(new Guid(id));
                    }
                    else
                        err = Kingdee.ERP.HRMS.Common.HRResource.GetResource("默认分组不能删除！", "009036043992");
                }
                // Any skipped id turns the result into 'err'; the localized text held in err is
                // not written to the page.
                if (err != "")
                    this.ltscript.Text = "m_dictReturn = 'err';window.close();";
                else
                    this.ltscript.Text = "m_dictReturn = true;window.close();";
            }
            catch (System.Exception err)
            {
                // A failing delete stops the loop; groups deleted before it are not restored here,
                // and the window stays open showing a warning.
                this.Page.RegisterClientScriptBlock(System.Guid.NewGuid().ToString(),
                Kingdee.ERP.HRMS.SystemFrameworks.ShowMessage.ShowMsg("warn",
                Kingdee.ERP.HRMS.Common.HRResource.GetResource("删除失败", "009036044216"), err.Message));
                return;
            }
        }
    }
}
