/*
 * Confirmation dialog that deletes an item type. The first request rejects a missing, empty or
 * Guid.Empty typeId, stores the id in ViewState through ItemTypeID and shows the type name. On
 * confirm, imgBtnSure_Click redirects to the error page if the type still has child types or
 * items. Otherwise it deletes the type and closes the window with m_dictReturn set; a failed
 * delete also goes to the error page.
 */
namespace HrWebUIV92.Appraisal
{
    using System;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using System.Data.SqlClient;
    using Kingdee.HR.Base;    
    using Kingdee.ERP.Web.UI.WebControls;
    using Kingdee.ERP.HRMS.Common;
    using Kingdee.ERP.HRMS.BusinessFacade.Query;
    using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
    using Kingdee.ERP.HRMS.BusinessFacade.Training;
    using Kingdee.ERP.HRMS.BusinessFacade.Security;
    using Kingdee.ERP.HRMS.BusinessFacade.Recruitment;
    using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
    
    public class ItemTypeDrop : KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgHightLevel;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;

        protected System.Web.UI.WebControls.Literal ltDeleteItemInfo;
        protected System.Web.UI.WebControls.Literal ltscript;
        
        /// <summary>
        /// Loaded only on the first request, to show the name; postbacks work from ItemTypeID
        /// alone.
        /// </summary>
        protected ItemType _itemType;

        /// <summary>
        /// Parsed back from ViewState, so the value must have been set on the first request.
        /// </summary>
        protected Guid ItemTypeID
        {
            get { return new Guid(this.ViewState["ItemTypeID"].ToString()); }
            set { this.ViewState["ItemTypeID"] = value; }
        }


        private void Page_Load(object sender, EventArgs e)
        {
            PrepareResources(typeof(ItemTypeDrop));
            if (!IsPostBack)
            {
                // A missing, empty or Guid.Empty id all mean the root node.
                if ((Request.Params["typeId"] == null) || (Request.Params["typeId"] == "") || (Request.Params["typeId"] == Guid.Empty.ToString()))
                {
                    ltscript.Text = "alert('" + HRResource.GetResource("不能选择根结点！", "009036042231") + "');window.close();";
                    return;
                }
                ItemTypeID = new Guid(Request.Params["typeId"]);
                _itemType = ItemType.GetItemType(ItemTypeID);
                // The name is HTML-encoded before it is written into the literal.
                ltDeleteItemInfo.Text = Server.HtmlEncode(_itemType.Name);
            }
        }

        #region Web 窗体设计器生成的代码
        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
            imgBtnSure.Click += new System.EventHandler(imgBtnSure_Click);

            imgHightLevel.Text = HRResource.GetResource("高级>>", "009036040625");
            imgBtnSure.Text = HRResource.GetResource("确定", "009036039732");
        }
        #endregion

        private void imgBtnSure_Click(object sender, EventArgs e)
        {
            // Child types are checked before items; each case sends a two-part message, joined by
            // "~", to the error page.
            if (ItemType.IsExistChildType(ItemTypeID))
            {
                Response.Redirect("../ErrHandle/HumanSystemError.aspx?ErrMsg=" +
                    Server.HtmlEncode(HRResource.GetResource("请先删除该项目类别下的子类别！", "009036042226"))
                    + "~" +
                    Server.HtmlDecode(HRResource.GetResource("请先删除该项目类别下的子类型，再删除该项目类别！", "009036042227"))
                    );
                return;
            }

            if (ItemType.IsExistItem(ItemTypeID))
            {
                Response.Redirect("../ErrHandle/HumanSystemError.aspx?ErrMsg=" +
                    Server.HtmlEncode(HRResource.GetResource("请先删除该项目类别下的项目！", "009036042228"))
                    + "~" +
                    Server.HtmlDecode(HRResource.GetResource("请先删除该项目类别下的项目，再删除该项目类别！", "009036042229"))
                 );
              
                return;
            }
            
            try
            {
                // Delete runs on a new ItemType built from the id, not on _itemType, which is null
                // on postbacks.
                ItemType itemType = new ItemType(ItemTypeID);
                itemType.Delete();
            }
            catch (Exception ex)
            {
                // The message and the exception text are URL-encoded before being joined with "~"
                // into the ErrMsg query value.
                string errormsg = Server.UrlEncode(HRResource.GetResource("项目类别删除失败！", "009036042230"));
                string error = Server.UrlEncode(ex.Message);
                string url = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + errormsg + "~" + error;
                Response.Redirect(url);
                return;
            }
            // Emits script that sets m_dictReturn to true and closes the window.
            WindowClose();
        }

        private void WindowClose()
        {
            ltscript.Text = "m_dictReturn =true; window.close();";
        }
    }
}
