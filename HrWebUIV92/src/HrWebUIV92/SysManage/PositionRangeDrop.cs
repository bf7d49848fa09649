/*
 * Confirms and then carries out the deletion of one or more organisational-unit ranges from a
 * position's right. On the first request Page_Load reads DeleteItemsID, PositionID and RightID
 * from the request and keeps them in view state through the properties below. It also lists the
 * unit names in ltDeleteItemInfo. The confirm button then deletes each range, writes log entries
 * and closes the window.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;

namespace HrWebUIV92.SysManage
{
    public class PositionRangeDrop : Kingdee.HR.Base.KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgHightLevel;
        protected System.Web.UI.WebControls.Literal ltDeleteItemInfo;
        protected System.Web.UI.WebControls.Literal ltQueryInfo;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        protected System.Web.UI.WebControls.Literal ltscript;

        /// <summary>
        /// Comma-separated GUIDs of the ranges to delete, kept in view state so they survive the
        /// confirm postback; an empty string when never set.
        /// </summary>
        protected string DeleteItemsID
        {
            get
            {
                if (this.ViewState["DeleteItemsID"]!=null)
                    return this.ViewState["DeleteItemsID"].ToString();
                else
                    return "";
            }
            set
            {
                this.ViewState["DeleteItemsID"] = value;
            }
        }

        /// <summary>
        /// Stored in view state as a Guid and parsed back from its string form, or Guid.Empty when
        /// unset. RightID works the same way.
        /// </summary>
        protected Guid PositionID
        {
            get
            {
                if (this.ViewState["PositionID"] == null)
                {
                    return Guid.Empty;
                }
                else
                {
                    return new Guid(this.ViewState["PositionID"].ToString());
                }
            }
            set
            {
                this.ViewState["PositionID"] = value;
            }
        }

        protected Guid RightID
        {
            get
            {
                if (this.ViewState["RightID"] == null)
                {
                    return Guid.Empty;
                }
                else
                {
                    return new Guid(this.ViewState["RightID"].ToString());
                }
            }
            set
            {
                this.ViewState["RightID"] = value;
            }
        }
       
        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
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
            this.imgBtnSure.Click += new System.EventHandler(this.imgBtnSure_Click);
            this.Load += new System.EventHandler(this.Page_Load);  
            imgHightLevel.Text = HRResource.GetResource("高级&gt;&gt;", "009019028400");
            imgBtnSure.Text = HRResource.GetResource("确定", "009019027594");
        }
        #endregion

        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(PositionRangeDrop));
            if (!IsPostBack)
            {
                ltQueryInfo.Text = HRResource.GetResource("你真的要删除职位权限范围吗？", "009019028423");

                // DeleteItemsID may come from any request collection, while PositionID and RightID
                // must be in the query string. A missing value throws, and a value that is not a
                // GUID makes the Guid constructor throw.
                if ((Request.Params["DeleteItemsID"] != null) && (Request.Params["DeleteItemsID"] != string.Empty))
                {
                    DeleteItemsID = Request.Params["DeleteItemsID"];
                }
                else
                {
                    throw new Exception(HRResource.GetResource("DeleteItemsID 为空！", "009019028394"));
                }

                if ((Request.QueryString["PositionID"] != null) && (Request.QueryString["PositionID"] != string.Empty))
                {
                    PositionID = new Guid(Request.QueryString["PositionID"]);
                }
                else
                {
                    throw new Exception(HRResource.GetResource("PositionID 为空！", "009019028338"));
                }
                if ((Request.QueryString["RightID"] != null) && (Request.QueryString["RightID"] != string.Empty))
                {
                    RightID = new Guid(Request.QueryString["RightID"]);
                }
                else
                {
                    throw new Exception(HRResource.GetResource("RightID 为空！", "009019028339"));
                }

                // Builds a comma-separated list of unit names; for example, two IDs give
                // "NameA,NameB". Each entry is parsed as a GUID.
                string[] itemList = DeleteItemsID.Split(',');
                foreach (string item in itemList)
                {
                    if (ltDeleteItemInfo.Text != "")
                        ltDeleteItemInfo.Text += ",";
                    ltDeleteItemInfo.Text += OrganizationalUnit.GetOrganizationalUnit(new Guid(item)).Name;
                }

            }
        }

        private void imgBtnSure_Click(object sender, System.EventArgs e)
        {
            //记日志
            LogApp ourApp = new LogApp(LogType.SystemLog);
            // The log records the signed-in user's identity name as a warning entry in the system
            // log.
            ourApp.UserAccount = System.Web.HttpContext.Current.User.Identity.Name;
            ourApp.MessageType = EventLogEntryType.Warning;
            ourApp.Source = HRResource.GetResource("职位权限管理－范围管理－删除", "009019028424");
            string[] itemList = DeleteItemsID.Split(',');
            // Each ID gives one DeleteRightRange call and one log entry. Every entry carries the
            // full name list built on the first request, which the literal keeps across the
            // postback; for example, two IDs give two entries, each naming both units.
            foreach (string item in itemList)
            {
                Right.DeleteRightRange(PositionID, RightID, new Guid(item));

                //写日志
                ourApp.Message = HRResource.GetResource("在职位权限管理中删除权限范围：", "009019028425") + ltDeleteItemInfo.Text;
                ourApp.WriteEventLog();
            }
            WindowClose();
        }

        /// <summary>
        /// Sets m_dictReturn and closes the window when the script runs.
        /// </summary>
        private void WindowClose()
        {
            ltscript.Text = "m_dictReturn = true;window.close();";
        }
    }
}
