/*
 * Lets the user pick which kind of object to reference and works out the relative page address for
 * that kind. On first load, the page fills the dropdown from the "type" and "BusiType" query
 * values and picks a starting page. Later selection changes map the chosen value to another page.
 * A separate check puts an alert script into a literal and reports failure for one case.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.ERP.Web.UI;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.Appraisal
{
    /// <summary>
    /// 引用对象默认页面
    /// </summary>
    public class ReferenceObjectDefault : KDBasePage
    {
        protected KDErpButton btn_confirm;
        protected DropDownList ddlObjectType;
        protected KDErpButton btn_cancel;
        protected Literal ltscript;

        /// <summary>
        /// Set only on first load and on a selection change; on other postbacks it stays null,
        /// because each request gets a new page instance.
        /// </summary>
        protected string _srcPath;
        private void Page_Load(object sender, EventArgs e)
        {           
            base.PrepareResources(typeof(ReferenceObjectDefault));//绑定资源 
            // Cleared on every request so an alert written by CheckConvertResult is sent only
            // once.
            ltscript.Text = "";
            // Dropdown items persist across postbacks through view state, so adding them again
            // here would duplicate them.
            if (!this.IsPostBack)
            {   
                InitObjectTypeList();
            }
        }

      
        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }
        #region Web 窗体设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
            ddlObjectType.SelectedIndexChanged += new EventHandler(ddlObjectType_SelectedIndexChanged);
            btn_confirm.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009036039732");
            btn_cancel.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消", "009036039579");
        }
        #endregion

        /// <summary>
        /// 初始化引用对象类别
        /// </summary>
        private void InitObjectTypeList()
        {
            string strRefType = Request["type"];
            string strBusiType = Request["BusiType"];
            //分值转换结果:type=1排名转换，type=2绩效结果等级转换
            if (strRefType == "1" || strRefType == "2")
            {
                ddlObjectType.Items.Add(new ListItem(Kingdee.ERP.HRMS.Common.HRResource.GetResource("考核方案结果分数", "009036043514"), "2"));
                ddlObjectType.Items.Add(new ListItem(Kingdee.ERP.HRMS.Common.HRResource.GetResource("排名方案结果", "009036043515"), "3"));
                ddlObjectType.Items.Add(new ListItem(Kingdee.ERP.HRMS.Common.HRResource.GetResource("汇总方案分数", "009036043516"), "4"));
                _srcPath = "RefObjectiveScore.aspx?datatype=refresultscore";
                return;
            }
            //业务对象
            if (strBusiType == "ForObject")
            {
                ddlObjectType.Items.Add(new ListItem(Kingdee.ERP.HRMS.Common.HRResource.GetResource("业务完成数据", "009036041627"), "0"));
                ddlObjectType.Items.Add(new ListItem(Kingdee.ERP.HRMS.Common.HRResource.GetResource("考核方案目标分数", "009036043513"), "1"));
                ddlObjectType.Items.Add(new ListItem(Kingdee.ERP.HRMS.Common.HRResource.GetResource("考核方案结果分数", "009036043514"), "2"));
                _srcPath = "RefActualDetail.aspx";
            }
        }

        /// <summary>
        /// 刷新页面
        /// </summary>
        private void ddlObjectType_SelectedIndexChanged(object sender, EventArgs e)
        {
            string strReftype = Request["type"];
            string strObjectType = ddlObjectType.SelectedValue;
            // The cases match the item values added in InitObjectTypeList; any other value leaves
            // _srcPath unchanged.
            switch (strObjectType)
            {
                case "0":
                    _srcPath = "RefActualDetail.aspx";
                    break;
                case "1":
                    _srcPath = "RefObjectiveScore.aspx?datatype=refobject";
                    break;
                case "2":
                    _srcPath = "RefObjectiveScore.aspx?datatype=refresultscore";
                    break;
                case "3":
                    _srcPath = "RefSortSolutionFormula.aspx";
                    break;
                case "4":
                    string collectsolutionid = "";
                    // A missing or empty id gives "RefCollectScore.aspx?collectsolutionid=" with
                    // an empty value. UrlEncode escapes characters such as "&" so the id stays one
                    // parameter.
                    if (Request["collectsolutionid"] != null && Request["collectsolutionid"] != "")
                    {
                        collectsolutionid = Request["collectsolutionid"];
                    }
                    _srcPath = "RefCollectScore.aspx?collectsolutionid=" + HttpUtility.UrlEncode(collectsolutionid);
                    break;
            }
        }

        /// <summary>
        /// 检查绩效结果等级转换，如果该转换对象是直接转换考核方案分数的，则不能进行引用对象；只能通过与排名方案挂钩进行转换
        /// </summary>
        /// <returns></returns>
        private bool CheckConvertResult()
        {
            // Only type 2 is refused; the alert text is written into ltscript and the method
            // returns false.
            if (Request["type"] == "2")
            {
                ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("不能引用该数据，绩效结果等级转换在这里只能引用业务完成数据排名方案分数！", "009036043511") + "');";
                return false;
            }
            return true;
        }     
    }
}
