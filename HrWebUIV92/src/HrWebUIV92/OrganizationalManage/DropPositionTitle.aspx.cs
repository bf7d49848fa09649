/*
 * Confirmation dialog for deleting the professional titles whose IDs arrive in the comma-separated
 * DeleteItemsID parameter. The first load lists their names, HTML-encoded, in ltDeleteItemInfo.
 * Confirming deletes each title and collects the names of those whose delete returns false. If any
 * failed, it redirects to the error page with that list; otherwise it writes script that closes
 * the window.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.Web.UI.WebControls;
using Kingdee.HR.Base;

using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HistorySystem;
using Kingdee.ERP.HRMS.WebControls;
using Kingdee.ERP.HRMS;
using Kingdee.ERP.HRMS.Human;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.Web.UI.WebControls;


namespace HrWebUIV92.OrganizationalManage
{
    public class DropPositionTitle : KDBasePage
    {
        #region 控件定义

        protected KDErpButton imgHightLevel;
        protected KDErpButton imgBtnSure;
        protected System.Web.UI.WebControls.Literal ltDeleteItemInfo;

        protected System.Web.UI.WebControls.Literal ltscript;

        #endregion

        #region Web 窗体设计器生成的代码

        protected override void OnInit(EventArgs e)
        {
            //用来读取资源文件的时候区分资源文件类
            PrepareResources(Type.GetType("HrWebUIV92.OrganizationalManage.DropPositionTitle"));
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

            imgHightLevel.Text = HRResource.GetResource("高级>>", "009019028938");
            imgBtnSure.Text = HRResource.GetResource("确定", "009019027594");
        }
        #endregion

        #region 通用事件

        private void Page_Load(object sender, System.EventArgs e)
        {
            if (!this.IsPostBack)
            {
                if (this.Request.Params["DeleteItemsID"] != null && this.Request.Params["DeleteItemsID"] != "")
                {
                    string strDeletedIDs = this.Request.Params["DeleteItemsID"];
                    // Splitting "id1,id2," gives three pieces; the empty last one is skipped.
                    // Every other piece must parse as a GUID.
                    string[] ids = strDeletedIDs.Split(',');
                    foreach (string id in ids)
                    {
                        if (id != null && id != "" && id != string.Empty)
                        {

                            Guid SpID = new Guid(id);
                            Speciality Sp = new Speciality(SpID);

                            // A comma goes before every name except the first, giving A,B,C.
                            if (ltDeleteItemInfo.Text != "")
                            {
                                ltDeleteItemInfo.Text += ",";
                            }
                            ltDeleteItemInfo.Text += Server.HtmlEncode(Sp.Name);
                        }
                    }


                }
            }
        }

        #endregion
        #region 窗口级事件

        private void imgBtnSure_Click(object sender, System.EventArgs e)
        {
            string strDeletedIDs;
            strDeletedIDs = this.Request.Params["DeleteItemsID"];
            string[] ids;
            string unsuccessSp = "";
            ids = strDeletedIDs.Split(',');
            foreach (string id in ids)
            {
                if (id != null && id != string.Empty)
                {
                    Guid SpID = new Guid(id);
                    Speciality Sp = new Speciality(SpID);

                    // A false result leaves the title in place. The first failure starts the
                    // message with its localized prefix, and later names are appended after
                    // commas.
                    bool result = Sp.delete();
                    if (result == false)
                    {
                        if (unsuccessSp == "")
                            unsuccessSp = HRResource.GetResource("未成功删除的职称：", "009019029738") + Sp.Name;
                        else
                            unsuccessSp += "," + Sp.Name;
                    }
                }
            }

            // Response.Redirect ends the response, so WindowClose is reached only when every title
            // was deleted.
            if (unsuccessSp != "")
            {
                Response.Redirect("../ErrHandle/HumanSystemError.aspx?ErrMsg=" + Server.HtmlEncode(HRResource.GetResource("删除职称提示", "009019029739")) + "~" + Server.HtmlEncode(unsuccessSp) + HRResource.GetResource("未成功删除原因：这些职称被引用过，请先删除引用！", "009019029740"));
            }

            WindowClose();
        }
        #endregion

        /// <summary>
        /// 删除完成后 关闭窗口.
        /// </summary>
        private void WindowClose()
        {
            // m_dictReturn = true tells the opener that the deletion ran before the window closes.
            ltscript.Text = "m_dictReturn = true;window.close();";
        }
    }
}
