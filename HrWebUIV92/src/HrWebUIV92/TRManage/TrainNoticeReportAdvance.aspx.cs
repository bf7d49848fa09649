/*
 * Restores a saved filter scheme into the advanced query form of a training report. On the first
 * request, it picks a permission GUID by the advance parameter, running LoginLib.CheckDog only
 * when advance is function. It keeps the code from WebUtils.GetPermissionCode in ViewState through
 * RangesCode. When a SchemaId is given, it loads that FilterSchema and splits its HighLevels
 * string on tildes into fixed positions. Each non-empty position holds a display text and an id
 * part separated by a semicolon, copied into a visible text box and its hidden id field. Postbacks
 * do nothing beyond resource setup.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.ERP.HRMS.BusinessFacade.SystemManager;
using Kingdee.ERP.HRMS.BusinessFacade.AppSystem;
using System.Data.SqlClient;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Web.Utils;
using Kingdee.ERP.HRMS.WebControls;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.HR.Base;

namespace HrWebUIV92.TRManage
{
	/// <summary>
	/// TrainNoteReportAdvance 的摘要说明。
	/// </summary>
    public class TrainNoteReportAdvance : KDBasePage
    {
        /// <summary>
        /// Each visible text box is paired with a hidden field holding the ids behind it, and the
        /// restore code fills both from one semicolon-separated scheme entry.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtUnitName;
        protected System.Web.UI.WebControls.TextBox txtPositionName;
        protected System.Web.UI.WebControls.TextBox txtEmployeeName;
        protected System.Web.UI.WebControls.TextBox txtTrainActivity;
        protected System.Web.UI.WebControls.TextBox txtTrainClass;
        protected System.Web.UI.WebControls.TextBox txtCourseCategory;
        protected System.Web.UI.WebControls.TextBox txtClassType;
        protected System.Web.UI.WebControls.TextBox txtTrainType;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdClassTypeId;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdTrainTypeId;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdStartDate;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdStopDate;
        /// <summary>
        /// Holds the range type read from position 0 of the scheme. Its value (unit, position or
        /// employee) decides which of the three range entries is restored.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdradio;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdUnitIds;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdPositionIds;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdEmployeeIds;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdActivityIds;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdClassIds;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdClassCategoryId;

        /// <summary>
        /// Returns an empty string until a value is stored. The value lives in ViewState, so it
        /// persists across postbacks of this page.
        /// </summary>
        protected string RangesCode
        {
            get
            {
                if (this.ViewState["RangesCode"] == null)
                {
                    return String.Empty;
                }

                return this.ViewState["RangesCode"].ToString();
            }
            set
            {
                this.ViewState["RangesCode"] = value;
            }
        }

		private void Page_Load(object sender, System.EventArgs e)
		{

            // 在此处放置初始化页面的用户代码
            PrepareResources(typeof(TrainNoteReportAdvance));

            if(!IsPostBack)
            {
                Guid permGuid;
                // Only the function variant runs the check. Both variants end with a one-element
                // GUID array passed to GetPermissionCode.
                if (Request["advance"] == "function")
                {
                    #region 验证Dog
                    permGuid = new Guid("2c607b54-391a-414c-aeac-6cc3202501ff");//培训报表:培训项目查询
                    try
                    {
                        Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.LoginLib.CheckDog("px");  //狗验证
                    }
                    catch (Exception ex)
                    {
                        RedirectErrorPage(this, ex);
                        return;
                    }
                    #endregion
                }
                else
                {
                    permGuid = new Guid("87caf59a-4cf7-4408-8bc4-18c593cb077a");//培训报表:培训项目查询
                }

                Guid[] arrGuid = new Guid[]{
                                    permGuid
                               };
                this.RangesCode = WebUtils.GetPermissionCode(arrGuid);

                if (Request["SchemaId"] != null && Request["SchemaId"] != "")
                {
                    // new Guid throws if SchemaId is not a valid GUID string, so the parameter
                    // must be a well-formed id or absent.
                    FilterSchema filterSchema = new FilterSchema(new Guid(Request["SchemaId"]));
                    string HighLevels = filterSchema.HighLevels;

                    // Positions are 0 range type, 1 unit, 2 position, 3 employee, 4 activity, 5
                    // class, 6 course category, 7 start and stop, 8 class type, 9 train type. All
                    // ten must be present, since each is indexed directly.
                    string[] arrCondition = HighLevels.Split('~');

                    //查询方案存的范围类型
                    hdradio.Value = arrCondition[0];
                    // Only the range matching the type is restored. For example, HighLevels
                    // position~~P;9~~~~~~~ sets the radio value to position, txtPositionName to P
                    // and hdPositionIds to 9. The unit and employee entries are ignored even if
                    // filled.
                    if (arrCondition[0] == "unit")
                    {
                        if (arrCondition[1] != "")
                        {
                            // Each entry must contain a semicolon, with the text before it and the
                            // ids after it; anything after a second semicolon is dropped.
                            string[] arrConditionUnit = arrCondition[1].Split(';');
                            this.txtUnitName.Text = arrConditionUnit[0];
                            this.hdUnitIds.Value = arrConditionUnit[1];
                        }
                    }
                    else if (arrCondition[0] == "position")
                    {
                        if (arrCondition[2] != "")
                        {
                            string[] arrConditionPosition = arrCondition[2].Split(';');
                            this.txtPositionName.Text = arrConditionPosition[0];
                            this.hdPositionIds.Value = arrConditionPosition[1];
                        }
                    }
                    else if (arrCondition[0] == "employee")
                    {
                        if (arrCondition[3] != "")
                        {
                            string[] arrConditionEmployee = arrCondition[3].Split(';');
                            this.txtEmployeeName.Text = arrConditionEmployee[0];
                            this.hdEmployeeIds.Value = arrConditionEmployee[1];
                        }
                    }

                    // Positions 4 to 9 are restored whatever the range type is, each only when
                    // non-empty.
                    if (arrCondition[4] != "")
                    {
                        string[] arrConditionActivity = arrCondition[4].Split(';');
                        this.txtTrainActivity.Text = arrConditionActivity[0];
                        this.hdActivityIds.Value = arrConditionActivity[1];
                    }
                    
                    if (arrCondition[5] != "")
                    {
                        string[] arrConditionClass = arrCondition[5].Split(';');
                        this.txtTrainClass.Text = arrConditionClass[0];
                        this.hdClassIds.Value = arrConditionClass[1];
                    }

                    if (arrCondition[6] != "")
                    {
                        string[] arrConditionCategory = arrCondition[6].Split(';');
                        this.txtCourseCategory.Text = arrConditionCategory[0];
                        this.hdClassCategoryId.Value = arrConditionCategory[1];
                    }

                    if (arrCondition[7] != "")
                    {
                        // Here the two parts are the start and stop values, both kept only in
                        // hidden fields with no text box.
                        string[] arrConditionDate = arrCondition[7].Split(';');
                        this.hdStartDate.Value = arrConditionDate[0];
                        this.hdStopDate.Value = arrConditionDate[1];
                    }


                    if (arrCondition[8] != "")
                    {
                        string[] arrConditionClshType = arrCondition[8].Split(';');
                        this.txtClassType.Text = arrConditionClshType[0];
                        this.hdClassTypeId.Value = arrConditionClshType[1];
                    }


                    if (arrCondition[9] != "")
                    {
                        string[] arrConditionTrainType = arrCondition[9].Split(';');
                        this.txtTrainType.Text = arrConditionTrainType[0];
                        this.hdTrainTypeId.Value = arrConditionTrainType[1];
                    }          
                }
            }
        }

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
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
    }
}
