/*
 * Adds a parameter-binding schema for a statistical target: a name, an organisation unit code and,
 * for some targets, an employment-status filter. On the first request, Page_Load reads Target_ID
 * and targetName from the query, stores them in properties backed by view state and fills in the
 * form. initIsEdit fills the status list and enables or disables it according to the target's
 * code. Submit_Click saves a ParameterBindSchema from the form fields and marks IsRefresh, then
 * either clears the form for another entry or closes the window.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem;
using Kingdee.ERP.HRMS.BusinessFacade.OrgStructureDataControl;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.HRStaticTarget;
using Kingdee.ERP.HRMS.BusinessFacade.WKFManage;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.Model;
using Kingdee.ERP.HRMS.BusinessFacade.DataBaseManage;

namespace HrWebUIV92.WebSalary
{
	/// <summary>
	/// WebSalaryAddParamSetting 的摘要说明。
	/// </summary>
	public class WebSalaryAddParamSetting : KDBasePage
	{
        #region 变量
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgSure;
        protected System.Web.UI.WebControls.TextBox txtTargetName;
        protected System.Web.UI.WebControls.TextBox txtUnit;
		protected System.Web.UI.WebControls.DropDownList ddlInPositionType;
		protected System.Web.UI.WebControls.CheckBox rbt_isConAdd;
		protected System.Web.UI.WebControls.TextBox txtSchemaName;
		protected System.Web.UI.WebControls.LinkButton lbSure;
		/// <summary>
		/// Hidden field holding the organisation unit code, which Submit_Click saves as the
		/// ORG_UNIT parameter.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtUnitCode;
        /// <summary>
        /// Submit_Click reads the target ID from this hidden field rather than from the Target_ID
        /// property.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtTargetID;
        protected Literal ltscript;
        #endregion

        #region 属性
        /// <summary>
        /// 查询范围
        /// </summary>
        protected string RangesCode
        {
            get
            {
                if (ViewState["RangesCode"] == null)
                {
                    return string.Empty;
                }
                else
                {
                    return ViewState["RangesCode"].ToString();
                }
            }
            set
            {
                ViewState["RangesCode"] = value;
            }
        }


        /// <summary>
        /// 指标ID
        /// </summary>
        public Guid Target_ID
        {
            // The Guid stored in view state is parsed back from its string form; Guid.Empty is
            // returned when nothing has been stored.
            get
            {
                if (ViewState["Target_ID"] != null)
                    return new Guid(ViewState["Target_ID"].ToString());
                else
                    return Guid.Empty;
            }
            set
            {
                ViewState["Target_ID"] = value;
            }
        }


        /// <summary>
        /// 指标名称
        /// </summary>
        public String TargetName
        {
            get
            {
                // Null and empty stored values both come back as string.Empty.
                if (ViewState["targetName"] != null && ViewState["targetName"].ToString() != "")
                {
                    return ViewState["targetName"].ToString();
                }
                else
                {
                    return string.Empty;
                }

            }
            set
            {
                ViewState["targetName"] = value;
            }
        }
        /// <summary>
        /// 指标种类是否被修改
        /// </summary>
        protected String IsRefresh
        {
            get
            {
                // Defaults to the text "false"; Submit_Click sets it to "true" after a save.
                if (ViewState["IsRefresh"] != null)
                {
                    return ViewState["IsRefresh"].ToString();
                }
                else
                {
                    return "false";
                }
            }
            set
            {
                ViewState["IsRefresh"] = value;
            }
        }

        #endregion

        #region 页面操作

        private void Page_Load(object sender, System.EventArgs e)
		{    
            PrepareResources(typeof(WebSalaryAddParamSetting));
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
			{
                // The form is filled in only when Target_ID is present and not empty. targetName
                // must come with it, because a missing value makes its ToString call throw.
                if (Request["Target_ID"] != null && Request["Target_ID"] != String.Empty)
				{
                    //当前页面为表单设置的添加

                    Target_ID = new Guid(Request["Target_ID"].ToString());
                    TargetName = Request["targetName"].ToString();
                    rbt_isConAdd.Text = HRResource.GetResource("是否连续添加", "009019028099");
                    RangesCode = "KD01";
                    // initIsEdit needs Target_ID to be set first, because it loads the Target by
                    // that ID.
                    initIsEdit();
                    string targetName = "";
                    string targetID = "";
                    targetName = TargetName;
                    targetID = this.Target_ID.ToString();
                    // The schema name defaults to the target name, which stays visible but
                    // disabled; the unit text box is disabled and its hidden code cleared.
                    txtSchemaName.Text = targetName;
                    txtTargetName.Text = targetName;
                    txtTargetName.Enabled = false;
                    txtUnitCode.Value = "";
                    txtUnit.Enabled = false;
                    txtTargetID.Value = targetID;
                }
            }
        }
        #endregion

        #region 其他私有函数

        /// <summary>
        /// 初始化控件
        /// </summary>
        private void initIsEdit()
        {
            // Items are cleared first, so repeated calls do not duplicate the three options.
            ddlInPositionType.Items.Clear();

            //生成在职状态下拉列表
            ddlInPositionType.Items.Add(new ListItem(HRResource.GetResource("全部", "009019028109"), "0"));
            ddlInPositionType.Items.Add(new ListItem(HRResource.GetResource("在编", "009019029076"), "1"));
            ddlInPositionType.Items.Add(new ListItem(HRResource.GetResource("不在编", "009019029077"), "2"));
            Target t = new Target(Target_ID);
            // Codes in the first group enable the list, codes in the second group disable it, and
            // any other code leaves Enabled as it was.
            switch (t.Code)
            {
                #region 凡跟用工形式有关的，都置灰
                //在职类
                case "HR_TARGET_RedployInPersons"://当前重调入人数
                case "HR_TARGET_ThisMonthDimissionPersons":
                case "HR_TARGET_NetIncreaseDecreasePersons":
                case "HR_TARGET_RedployOutPersons":
                case "HR_TARGET_DimissionRate":
                case "HR_TARGET_InnerRedpolyPersons":
                case "HR_TARGET_NewInnerRate":
                case "HR_TARGET_CurrentTotalPersons":
                case "HR_TARGET_LastMonthTotalPersons":
                case "HR_TARGET_ThisMonthInPositionPersons":

                    ddlInPositionType.Enabled = true;
                    break;
                //非在职类
                case "HR_TARGET_AverageTrainFee":
                case "HR_TARGET_AverageWorkTime":
                case "HR_TARGET_AverageServiceTime":
                case "HR_TARGET_AverageAge":
                case "HR_TARGET_AverageTrainClassHours":
                case "HR_TARGET_AverageTrainPersonTime":

                    ddlInPositionType.Enabled = false;
                    break;
                #endregion
                default:

                    break;

            }
        }
        #endregion


        #region 参数赋值

        private void Submit_Click(object sender, System.EventArgs e)
        {
            string Schema_name = this.txtSchemaName.Text;
            int Is_In_Position = ddlInPositionType.SelectedIndex;
            string ORG_UNIT = this.txtUnitCode.Value;
            ParameterBindSchema paraSchema = new ParameterBindSchema();
            paraSchema.SchemaName = Schema_name;
            // The target ID comes from the hidden field, so an empty or malformed value makes the
            // Guid constructor throw before anything is saved.
            paraSchema.Target_ID = new Guid(txtTargetID.Value);
            paraSchema.SetParameter("ORG_UNIT", ORG_UNIT);
            // The status parameter is written only when the list is enabled; for example, picking
            // the second option stores "1". When the list is disabled, In_Position_Type is not
            // set.
            if (ddlInPositionType.Enabled)
            {
                paraSchema.SetParameter("In_Position_Type", ddlInPositionType.SelectedIndex.ToString());
            }
            paraSchema.Save();
            // IsRefresh records in view state that at least one schema has been saved while this
            // page stayed open.
            IsRefresh = "true";
            
            // In continuous-add mode the window stays open and only the fields for each schema are
            // cleared, so the target name and hidden target ID carry over to the next entry.
            if (this.rbt_isConAdd.Checked)
            {
                this.txtUnit.Text = "";
                this.txtUnitCode.Value = "";
                this.txtSchemaName.Text = "";
                this.ddlInPositionType.SelectedIndex = 0;
            }
            else
            {
                // Sets the PageReturnValue script variable to true and closes the window.
                ltscript.Text = "PageReturnValue=true;window.close();";
            }
        }




		#endregion

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
			this.lbSure.Click += new System.EventHandler(this.Submit_Click);

			this.imgBtnCancel.Text = HRResource.GetResource("取消", "009019027595");
			this.imgSure.Text = HRResource.GetResource("确定", "009019027594");
		}
		#endregion
	}
}
