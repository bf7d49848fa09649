/*
 * Frames the 360-degree evaluation view for one person or organizational unit. On first load the
 * survey employee comes either directly from ItemID, or from EmployeeId plus PeriodId; for
 * ExamType 1 the employee id is replaced by the OrgUnitID of the unit looked up by Id. When no
 * survey employee is found, the page writes an alert-and-close script and stops. Otherwise it
 * stores the survey employee id and an HTML-encoded name and position banner in ViewState, then
 * builds the tab strip. ExamType "0" gets the personal tab set and any other value gets the unit
 * set. Each set adds fixed tabs, then one tab per custom survey type row in the session language.
 */
using System;

using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.Security;
using System.EnterpriseServices;

using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.Web.Utils;
using Kingdee.ERP.HRMS.Common;
using Kingdee.HR.Base;

namespace HrWebUIV92.Appraisal
{
    /// <summary>
    /// ProcessControl_QIndividual_Frame 的摘要说明。
    /// </summary>
    public class ProcessControl_QIndividual_Frame : KDBasePage
    {
        #region protectedメバ
        protected Kingdee.ERP.Web.UI.WebControls.KDTabStrip KDTabStrip1;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdStutas;
        protected System.Web.UI.HtmlControls.HtmlInputHidden itemid;
        protected System.Web.UI.WebControls.Literal ltscript;
        /// <summary>
        /// Refreshed from ViewState at the end of Page_Load, so the banner markup is available to
        /// the page on postbacks as well as on first load.
        /// </summary>
        protected String personMessage;
        #endregion
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(ProcessControl_QIndividual_Frame));          
            if(!IsPostBack)
            {
                // The raw query-string text is stored, and InitKDTabStrip later compares it with
                // the string "0".
                this.ViewState["ExamType"] = Request.QueryString["ExamType"];
                int iExamType = 0;
                // ExamType must be present and numeric, or the conversion throws.
                iExamType = Convert.ToInt32(Request.QueryString["ExamType"].ToString());
                hdStutas.Value = Request["status"];
                string sEmployeeId = "";
                string sPeriodId = "";
                SurveyEmployee SurveyEmp;
                // A non-empty ItemID takes precedence, and the EmployeeId and PeriodId values are
                // then not read.
                if ((Request["ItemID"] != null) && (Request["ItemID"] != ""))
                {
                    SurveyEmp = SurveyEmployee.GetSurveyEmployee(new Guid(Request["ItemID"]), iExamType);
                }
                else
                {
                    sEmployeeId = Request["EmployeeId"].ToString();
                    sPeriodId = Request["PeriodId"].ToString();
                    if (iExamType == 1)
                    {
                        // For unit evaluations the employee id is overwritten with the unit's
                        // OrgUnitID. This requires the lookup to return at least one row, and only
                        // the first row is used.
                        DataTable dt = SurveyEmployee.GetSurveyUnit(new Guid(Request["Id"]));
                        sEmployeeId = dt.Rows[0]["OrgUnitID"].ToString();
                    }
                    SurveyEmp = SurveyEmployee.GetSurveyEmployee(new Guid(sEmployeeId), new Guid(sPeriodId), iExamType);
                }
                if (SurveyEmp == null)
                {
                    if (iExamType == 1)
                    {
                        // The message text depends on ExamType. The script sets m_dictReturn to
                        // null and closes the window, and the method returns before the tab strip
                        // is built.
                        ltscript.Text = "alert('" + HRResource.GetResource("该组织单元没有参加360度考核，不能进行此操作！", "009036043295") + "');m_dictReturn=null;window.close();return;";
                    }
                    else
                    {
                        ltscript.Text = "alert('" + HRResource.GetResource("该员工没有参加360度考核，不能进行此操作！", "009036043296") + "');m_dictReturn=null;window.close();return;";
                    }
                    return;                    
                }
                itemid.Value = SurveyEmp.Id.ToString();
                // Both values are HTML-encoded because they are concatenated into markup. The
                // position appears both as text and inside a title attribute.
                string EmployeeName = HttpUtility.HtmlEncode(SurveyEmp.EmployeeName);
                string EmployeePosition = HttpUtility.HtmlEncode(SurveyEmp.EmployeePosition);
                // The banner is built once and cached in ViewState, so postbacks reuse it without
                // another lookup.
                this.ViewState["pMsg"] = "<font color=blue><b>" + EmployeeName + "</b></font>(<span title=\"" + EmployeePosition + "\">" + EmployeePosition + "</span>)";
                InitKDTabStrip();
            }
            personMessage = this.ViewState["pMsg"].ToString();
        }
        #region 初始化KDTabStrip全局目标体系

        private void InitKDTabStrip()
        {
            KDTabStrip1.HiddenMoreIcon = false;
            KDTabStrip1.NumTabShow = 5;
            // Only the exact stored string "0" selects the personal tab set. Every other value
            // builds the unit tab set.
            if (this.ViewState["ExamType"].ToString()=="0")//个人
            {
                BuildSurveyType();
            }
            else//组织单元
            {
                BuildUnitSurveyType();
            }
        }
        #endregion
        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该呼叫是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }
        
        /// <summary>
        ///		设计器支持所需的方法 - 不要使用代码编辑器修改
        ///		此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {    
            this.Load += new System.EventHandler(this.Page_Load);
            this.KDTabStrip1.SelectedIndexChange += new System.EventHandler(this.KDTabStrip1_SelectedIndexChange);
        }
        #endregion

        private void KDTabStrip1_SelectedIndexChange(object sender, System.EventArgs e)
        {
           
        }

      

        #region 名词解释
          /// <summary>
          /// The tab added at position k is addressed afterwards as Items[2k+1]. For example,
          /// AddItem(3, ...) is followed by Items[7]. Each tab's ID holds a fixed code, and its
          /// ToolTip repeats its caption.
          /// </summary>
          private void BuildUnitSurveyType()
           {
               KDTabStrip1.AddItem(0, HRResource.GetResource("提交情况", "009036043294"));
               KDTabStrip1.Items[1].ID = "-1";
               KDTabStrip1.Items[1].ToolTip = HRResource.GetResource("提交情况", "009036043294");
               KDTabStrip1.AddItem(1, HRResource.GetResource("间接上级", "009036041246"));
               KDTabStrip1.Items[3].ID = "5";
               KDTabStrip1.Items[3].ToolTip = HRResource.GetResource("间接上级", "009036041246");
               KDTabStrip1.AddItem(2, HRResource.GetResource("直接上级", "009036041247"));
               KDTabStrip1.Items[5].ID = "1";
               KDTabStrip1.Items[5].ToolTip = HRResource.GetResource("直接上级", "009036041247");
               KDTabStrip1.AddItem(3, HRResource.GetResource("部门负责人", "009036041248"));
               KDTabStrip1.Items[7].ID = "7";
               KDTabStrip1.Items[7].ToolTip = HRResource.GetResource("部门负责人", "009036041248");
               KDTabStrip1.AddItem(4, HRResource.GetResource("同级评价", "009036041249"));
               KDTabStrip1.Items[9].ID = "2";
               KDTabStrip1.Items[9].ToolTip = HRResource.GetResource("同级评价", "009036041249");
               KDTabStrip1.AddItem(5, HRResource.GetResource("直接下级", "009036041250"));
               KDTabStrip1.Items[11].ID = "3";
               KDTabStrip1.Items[11].ToolTip = HRResource.GetResource("直接下级", "009036041250");
               KDTabStrip1.AddItem(6, HRResource.GetResource("所有下级", "009036041251"));
               KDTabStrip1.Items[13].ID = "6";
               KDTabStrip1.Items[13].ToolTip = HRResource.GetResource("所有下级", "009036041251");
               //++++++++++++++++++++自定义名词++++++++++++++++++++++++
               DataTable dtSurveyType = SurveyType.GetCurrentSurveyType();
               //选择顶级的子类名词
               DataRow[] rows = dtSurveyType.Select("fparentid=4", "ID ASC");
               // The session must hold CurrentLanguage. After lowercasing, "zh-cht" picks
               // DESCRIPTION_CHT, "en" picks DESCRIPTION_EN, and any other value falls back to
               // DESCRIPTION.
               string curLanguage = this.Session["CurrentLanguage"].ToString().ToLower();
               int j=0;
               for (int i = 0; i < rows.Length; i++)
               {
                   // Positions 0 to 6 hold the fixed unit tabs, so custom rows start at 7. The
                   // first row (i = 0) therefore gives j = 7 and Items[15].
                   j = i + 7;
                   if (curLanguage == "zh-cht")
                   {
                       KDTabStrip1.AddItem(j, rows[i]["DESCRIPTION_CHT"].ToString());
                       // The custom tab's ID is the survey type row's ID, and its caption also
                       // serves as its tooltip.
                       KDTabStrip1.Items[2 * j + 1].ID = rows[i]["ID"].ToString();
                       KDTabStrip1.Items[2 * j + 1].ToolTip = rows[i]["DESCRIPTION_CHT"].ToString();
                   }
                   else if(curLanguage=="en")
                   {
                       KDTabStrip1.AddItem(j, rows[i]["DESCRIPTION_EN"].ToString());
                       KDTabStrip1.Items[2 * j + 1].ID = rows[i]["ID"].ToString();
                       KDTabStrip1.Items[2 * j + 1].ToolTip = rows[i]["DESCRIPTION_EN"].ToString();
                   }
                   else
                   {
                       KDTabStrip1.AddItem(j, rows[i]["DESCRIPTION"].ToString());
                       KDTabStrip1.Items[2 * j + 1].ID = rows[i]["ID"].ToString();
                       KDTabStrip1.Items[2 * j + 1].ToolTip = rows[i]["DESCRIPTION"].ToString();
                   }
               }
           }
       #region 名词解释
       /// <summary>
       /// Matches the unit builder but adds the "本人" tab at position 7 with ID "8", addressed as
       /// Items[15], so the personal set has eight fixed tabs.
       /// </summary>
       private void BuildSurveyType()
       {
           KDTabStrip1.AddItem(0, HRResource.GetResource("提交情况", "009036043294"));
           KDTabStrip1.Items[1].ID = "-1";
           KDTabStrip1.Items[1].ToolTip = HRResource.GetResource("提交情况", "009036043294");
           KDTabStrip1.AddItem(1, HRResource.GetResource("间接上级", "009036041246"));
           KDTabStrip1.Items[3].ID = "5";
           KDTabStrip1.Items[3].ToolTip = HRResource.GetResource("间接上级", "009036041246");
           KDTabStrip1.AddItem(2, HRResource.GetResource("直接上级", "009036041247"));
           KDTabStrip1.Items[5].ID = "1";
           KDTabStrip1.Items[5].ToolTip = HRResource.GetResource("直接上级", "009036041247");
           KDTabStrip1.AddItem(3, HRResource.GetResource("部门负责人", "009036041248"));
           KDTabStrip1.Items[7].ID = "7";
           KDTabStrip1.Items[7].ToolTip = HRResource.GetResource("部门负责人", "009036041248");
           KDTabStrip1.AddItem(4, HRResource.GetResource("同级评价", "009036041249"));
           KDTabStrip1.Items[9].ID = "2";
           KDTabStrip1.Items[9].ToolTip = HRResource.GetResource("同级评价", "009036041249");
           KDTabStrip1.AddItem(5, HRResource.GetResource("直接下级", "009036041250"));
           KDTabStrip1.Items[11].ID = "3";
           KDTabStrip1.Items[11].ToolTip = HRResource.GetResource("直接下级", "009036041250");
           KDTabStrip1.AddItem(6, HRResource.GetResource("所有下级", "009036041251"));
           KDTabStrip1.Items[13].ID = "6";
           KDTabStrip1.Items[13].ToolTip = HRResource.GetResource("所有下级", "009036041251");
           KDTabStrip1.AddItem(7, HRResource.GetResource("本人", "009036040742"));
           KDTabStrip1.Items[15].ID = "8";
           KDTabStrip1.Items[15].ToolTip = HRResource.GetResource("本人", "009036040742");
           //++++++++++++++++++++自定义名词++++++++++++++++++++++++
           DataTable dtSurveyType = SurveyType.GetCurrentSurveyType();
           //选择顶级的子类名词
           DataRow[] rows = dtSurveyType.Select("fparentid=4", "ID ASC");
           // Language selection follows the same rule as in the unit builder, and the session
           // value must be present.
           string curLanguage = this.Session["CurrentLanguage"].ToString().ToLower();
           int j=0;
           for (int i = 0; i < rows.Length; i++)
           {
               // Custom rows start at 8 here because position 7 is taken by the extra fixed tab.
               // The first row gives j = 8 and Items[17].
               j = i + 8;
               if (curLanguage == "zh-cht")
               {
                   KDTabStrip1.AddItem(j, rows[i]["DESCRIPTION_CHT"].ToString());
                   KDTabStrip1.Items[2 * j + 1].ID = rows[i]["ID"].ToString();
                   KDTabStrip1.Items[2 * j + 1].ToolTip = rows[i]["DESCRIPTION_CHT"].ToString();
               }
               else if (curLanguage == "en")
               {
                   KDTabStrip1.AddItem(j, rows[i]["DESCRIPTION_EN"].ToString());
                   KDTabStrip1.Items[2 * j + 1].ID = rows[i]["ID"].ToString();
                   KDTabStrip1.Items[2 * j + 1].ToolTip = rows[i]["DESCRIPTION_EN"].ToString();
               }
               else
               {
                   KDTabStrip1.AddItem(j, rows[i]["DESCRIPTION"].ToString());
                   KDTabStrip1.Items[2 * j + 1].ID = rows[i]["ID"].ToString();
                   KDTabStrip1.Items[2 * j + 1].ToolTip = rows[i]["DESCRIPTION"].ToString();
               }
           }
       }
       #endregion 名词解释
        #endregion 名词解释


    }
}
