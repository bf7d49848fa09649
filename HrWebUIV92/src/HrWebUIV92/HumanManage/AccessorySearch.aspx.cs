/*
 * Serves a search dialog for accessories and returns its criteria to the script as
 * pageReturnValue. Page_Load fills the category list once. lbSure_Click collects the name,
 * category and creation date whose checkboxes are ticked. In Accessory mode the result is the
 * three values joined by ~; otherwise it is only the trimmed name text.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.BusinessFacade.CommonSystem;
using Kingdee.ERP.HRMS.SLStandardSystem;
using Kingdee.ERP.HRMS.SLStandardSystem.EnumDefine;
using Kingdee.ERP.HRMS.Common;
using Common = Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.HumanManage
{
    public class AccessorySearch : Kingdee.HR.Base.KDBasePage
    {
        #region 自动生成代码
        override protected void OnInit(EventArgs e)
        {
            //
            // 设计器支持所需的方法 - 不要使用代码编辑器修改
            // 此方法的内容。
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.lbSure.Click += new EventHandler(lbSure_Click);
            this.Load += new System.EventHandler(this.Page_Load);

            //begin resource
            btnOK.Text = Common.HRResource.GetResource("确定", "009019027594");
            imgCancel.Text = Common.HRResource.GetResource("取消", "009019027595");
            //end resource
        }
        #endregion

        #region 控件初始化
        protected System.Web.UI.WebControls.Literal lterrmsg;
        protected System.Web.UI.WebControls.Literal lbscript;
        protected System.Web.UI.WebControls.TextBox accessoryName;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdCategoryID;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdParentID;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdCreateDate;
        protected System.Web.UI.HtmlControls.HtmlInputText SuccessMsg;
        protected CheckBox accName;
        protected CheckBox cat;
        protected CheckBox date;
        protected DropDownList categories;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnOK;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgCancel;
        protected System.Web.UI.WebControls.LinkButton lbSure;
        #endregion

        #region PageLoad事件
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(AccessorySearch));
            if (!IsPostBack)
            {
                //温馨提示：如果想查询两边有a和s字符，中间可以是任意字符的文件名，通过“a%s”就可以查出
                accessoryName.ToolTip = HRResource.GetResource("温馨提示：如果想查询两边有a和s字符，中间可以是任意字符的文件名，通过“a%s”就可以查出", "009019031043");
                // Binding happens only on the first request; view state keeps the items across
                // postbacks, and the list starts disabled on the server side.
                Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.AccessoryCategoryCollection cata = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.AccessoryCategory.List();
                this.categories.DataValueField = "ID";
                this.categories.DataTextField = "Name";
                this.categories.DataSource = cata;
                this.categories.DataBind();
                categories.Enabled = false;
            }
        }
        #endregion


        #region 确定按钮
        private void lbSure_Click(object sender, System.EventArgs e)
        {
            string _accessoryName = ""; //附件名
            string _category = "";  //附件类别
            string _date = "";      //创建日期
            if (this.accName.Checked)
            {
                // Tildes are removed from the name so that ~ stays an unambiguous separator
                // between the three fields.
                _accessoryName = this.accessoryName.Text.Trim().Replace("~", "");
            }
            if (this.cat.Checked)
            {
                // A selected item in the category list is required when this box is ticked.
                _category = this.categories.SelectedItem.Value;
            }
            if (this.date.Checked)
            {
                _date = this.hdCreateDate.Value;
            }
            // 格式 名称~类别~时间
            string strName = "";
            // Unticked fields leave empty slots, so the positions stay fixed. Example: name ticked
            // with "a%s", category ticked with ID g and date unticked give "a%s~g~".
            if (this.Request["mode"] != null && this.Request["mode"] == "Accessory")
            {
                strName = _accessoryName + "~" + _category + "~" + _date;

            }
            else
            {
                // Outside Accessory mode the checkboxes are ignored and any tildes in the name are
                // kept.
                strName = accessoryName.Text.Trim();
            }
            // JavaScriptStringEncode escapes quotes and backslashes so the value fits inside the
            // single-quoted script literal.
            this.lbscript.Text = "pageReturnValue='" + System.Web.HttpUtility.JavaScriptStringEncode(strName) + "';window.close();";
        }
        #endregion

    }
}
