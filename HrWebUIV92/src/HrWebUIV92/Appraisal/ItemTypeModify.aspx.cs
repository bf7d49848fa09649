/*
 * An edit dialog for an existing appraisal item type. Page_Load loads the type named by the typeId
 * query value on every request; on the first load it fills the form with the code shown read-only.
 * It refuses a missing or empty id with an alert and closes. Saving checks that a changed code and
 * a changed name are unique, writes the fields back and calls Save. On success it closes the
 * dialog with m_dictReturn set; on failure it redirects to the shared error page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;


using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.SystemFrameworks.BusinessEntities;
using Kingdee.ERP.HRMS.BusinessFacade.BaseData;
using Kingdee.ERP.HRMS.BusinessFacade.SecuritySystem;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.Personnel;

namespace HrWebUIV92.Appraisal
{
    public class ItemTypeModify : Kingdee.HR.Base.KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_sure_1;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_cancel_1;
        protected System.Web.UI.WebControls.TextBox txtName;
        protected System.Web.UI.WebControls.CheckBox cbxContinueAdd;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.WebControls.TextBox txtCode;
        protected System.Web.UI.WebControls.TextBox txtComment;
        protected System.Web.UI.WebControls.LinkButton lknSave;

        /// <summary>
        /// Loaded in every Page_Load, so lknSave_Click, which ASP.NET raises after Load, works on a
        /// freshly read instance.
        /// </summary>
        ItemType _itemType;

        /// <summary>
        /// Returns the string "false" until a value is stored in ViewState.
        /// </summary>
        protected string IsRefresh
        {
            set
            {
                this.ViewState["IsRefresh"] = value;
            }
            get
            {
                if (this.ViewState["IsRefresh"] != null)
                {
                    return this.ViewState["IsRefresh"].ToString();
                }
                return "false";
            }
        }
        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(HrWebUIV92.Appraisal.ItemTypeModify));
            ltscript.Text = "";
            // A missing typeId or the all-zero Guid is treated as the root node: the dialog alerts
            // and closes, and the return skips filling the form.
            if (Request.QueryString["typeId"] != null && Request.QueryString["typeId"] != Guid.Empty.ToString())
            {
                Guid typeId = new Guid(Request.QueryString["typeId"]);
                _itemType = ItemType.GetItemType(typeId);
            }
            else
            {
                ltscript.Text = "alert('" + HRResource.GetResource(" 不能选择根结点!","009036042234") + "');window.close();";
                return;
            }

            if (!IsPostBack)
            {
                // The code is displayed but cannot be edited; the initial values are written only
                // on the first load, so postbacks keep what the user typed.
                txtCode.Enabled = false;
                txtCode.Text = _itemType.Code;
                txtName.Text = _itemType.Name;
                txtComment.Text = _itemType.Description;
            }
        }

        #region   初始化控件resource资源
        /// <summary>
        /// 重写OnInit
        /// </summary>
        /// <param name="e"></param>
        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }
        /// <summary>
        /// Runs from OnInit, so the button captions are set before Page_Load and on every request.
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
            this.lknSave.Click += new System.EventHandler(this.lknSave_Click);
            btn_sure_1.Text = HRResource.GetResource("确定","009036039732");
            btn_cancel_1.Text = HRResource.GetResource("取消","009036039579");

        }
        #endregion

        int _level;
        private void lknSave_Click(object sender, System.EventArgs e)
        {
            try
            {
                string sCode = txtCode.Text;
                int index = sCode.LastIndexOf('.', sCode.Length - 1);
                // The uniqueness test runs only when the code differs from the stored one, so
                // saving an unchanged code does not collide with the type itself.
                if (sCode != _itemType.Code && ItemType.IsExistItemType(sCode))
                {
                    ltscript.Text = "alert('" + HRResource.GetResource(" 该编码已经存在! ","009036041824") + "')";
                    return;
                }
                string sName = txtName.Text;
                // A name must be unique only among children of the same parent, and only a changed
                // name is checked.
                if (sName != _itemType.Name )
                {
                    if (ItemType.IsExistName(_itemType.ParentId, sName))
                    {
                        ltscript.Text = "alert('" + HRResource.GetResource("同一父类别下的所有子类别中已经存在同名的子类别，请修改名称！" ,"009036042236")+ "')";
                        return;
                    }
                }

                string[] levels = sCode.Split('.');
                _level = levels.Length;

                // The edited values are copied onto the loaded instance, then Save persists them;
                // any exception goes to the catch below.
                _itemType.Name = txtName.Text;
                _itemType.Code = txtCode.Text;
                _itemType.Description = txtComment.Text;
                _itemType.Save();
            }
            catch (Exception exc)
            {

                // Both parts are URL-encoded and joined with "~". For example, a failure message
                // "X" produces ErrMsg=<encoded title>~X.
                string errmsg = this.Server.UrlEncode(HRResource.GetResource("修改项目类别失败！","009036042235"));
                string errdetail = this.Server.UrlEncode(exc.Message);
                string url = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + errmsg + "~" + errdetail;
                this.Response.Redirect(url);
                return;
            }
            // Reached only when no validation alert returned early and Save did not throw.
            Window_Close();
        }

        private void Window_Close()
        {
            // m_dictReturn = true tells the opener that the item type changed before this dialog
            // closes.
            ltscript.Text = "m_dictReturn=true;window.close();";
        }
    }
}
