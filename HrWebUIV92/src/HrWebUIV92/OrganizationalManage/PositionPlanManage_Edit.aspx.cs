/*
 * Serves a dialog that edits one position's thirteen headcount figures and saves them through
 * Position.UpdateSelPositionHRPlan. On the first request Page_Load reads the PositionID query
 * value and runs the principal and approval-status gates. Only if both pass does it call
 * BindPositionData, which loads the stored plan row and locks the months that fall before the
 * position's creation in the planning year. On a save postback lbnSave_Click repeats the gates
 * through GetEditDenyMessage, then relies on the page validators, parses each box with int.Parse,
 * and checks the month-against-annual rule in ValidateInputData before writing. Refusals and
 * results reach the browser as JavaScript alerts, either put in ltscript or written straight into
 * the response for the range rule.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;

using Kingdee.ERP.HRMS.Common;
using Kingdee.HR.Base;

using HRMSUIV92.UserControls;


namespace HrWebUIV92.OrganizationalManage
{
    /// <summary>
    /// Edits one position's headcount plan. M0 is the annual figure and M1 to M12 are the months.
    /// Editing is refused while the plan is under approval or already approved. When the plan model
    /// is "1", only a principal of the position's org unit may edit.
    /// </summary>
    public class PositionPlanManage_Edit : KDBasePage
	{
        #region 控件
        /// <summary>
        /// Banner control whose text is set to the localized page title on every request in
        /// Page_Load.
        /// </summary>
        protected framebase MyBanner1;
        /// <summary>
        /// Save button; InitializeComponent attaches lbnSave_Click to its Click event, which is the
        /// only path in this class that writes the plan.
        /// </summary>
        protected System.Web.UI.WebControls.LinkButton lbnSave;
        /// <summary>
        /// Shows the position name read from the plan row in BindPositionData; the save handler
        /// never reads it back.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtPosition;
        /// <summary>
        /// Hidden field set to "SaveValid" in lbnSave_Click once the input has passed every check;
        /// nothing in this class reads it.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hasSaved;
        /// <summary>
        /// Receives bare JavaScript statements with no script tag, used for the refusal and success
        /// alerts; the range-rule failure instead writes its own script tag through Response.Write.
        /// </summary>
        protected System.Web.UI.WebControls.Literal ltscript;
        /// <summary>
        /// Annual figure that every month value is compared against on save; it is loaded from the
        /// stored plan in every branch except the later-creation branch, where it is forced to "0".
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtM0;
        /// <summary>
        /// Month boxes M1 to M12: each suffix matches the plan row column of the same name and the
        /// argument position after M0 in the UpdateSelPositionHRPlan call.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtM1;
        protected System.Web.UI.WebControls.TextBox txtM2;
        protected System.Web.UI.WebControls.TextBox txtM3;
        protected System.Web.UI.WebControls.TextBox txtM4;
        protected System.Web.UI.WebControls.TextBox txtM5;
        protected System.Web.UI.WebControls.TextBox txtM6;
        protected System.Web.UI.WebControls.TextBox txtM7;
        protected System.Web.UI.WebControls.TextBox txtM8;
        protected System.Web.UI.WebControls.TextBox txtM9;
        protected System.Web.UI.WebControls.TextBox txtM10;
        protected System.Web.UI.WebControls.TextBox txtM11;
        protected System.Web.UI.WebControls.TextBox txtM12;
        /// <summary>
        /// Each validator pair carries the numeric suffix of one M box; Page_Load gives all
        /// thirteen required-field validators one shared message and all thirteen expression
        /// validators another.
        /// </summary>
        protected System.Web.UI.WebControls.RequiredFieldValidator Number_RFV0;
        protected System.Web.UI.WebControls.RegularExpressionValidator Number_REV0;
        protected System.Web.UI.WebControls.RequiredFieldValidator Number_RFV1;
        protected System.Web.UI.WebControls.RegularExpressionValidator Number_REV1;
        protected System.Web.UI.WebControls.RequiredFieldValidator Number_RFV2;
        protected System.Web.UI.WebControls.RegularExpressionValidator Number_REV2;
        protected System.Web.UI.WebControls.RequiredFieldValidator Number_RFV3;
        protected System.Web.UI.WebControls.RegularExpressionValidator Number_REV3;
        protected System.Web.UI.WebControls.RequiredFieldValidator Number_RFV4;
        protected System.Web.UI.WebControls.RegularExpressionValidator Number_REV4;
        protected System.Web.UI.WebControls.RequiredFieldValidator Number_RFV5;
        protected System.Web.UI.WebControls.RegularExpressionValidator Number_REV5;
        protected System.Web.UI.WebControls.RequiredFieldValidator Number_RFV6;
        protected System.Web.UI.WebControls.RegularExpressionValidator Number_REV6;
        protected System.Web.UI.WebControls.RequiredFieldValidator Number_RFV7;
        protected System.Web.UI.WebControls.RegularExpressionValidator Number_REV7;
        protected System.Web.UI.WebControls.RequiredFieldValidator Number_RFV8;
        protected System.Web.UI.WebControls.RegularExpressionValidator Number_REV8;
        protected System.Web.UI.WebControls.RequiredFieldValidator Number_RFV9;
        protected System.Web.UI.WebControls.RegularExpressionValidator Number_REV9;
        protected System.Web.UI.WebControls.RequiredFieldValidator Number_RFV10;
        protected System.Web.UI.WebControls.RegularExpressionValidator Number_REV10;
        protected System.Web.UI.WebControls.RequiredFieldValidator Number_RFV11;
        protected System.Web.UI.WebControls.RegularExpressionValidator Number_REV11;
        protected System.Web.UI.WebControls.RequiredFieldValidator Number_RFV12;
        protected System.Web.UI.WebControls.RegularExpressionValidator Number_REV12;
        #endregion

        /// <summary>
        /// Runs on every request: localized texts are applied each time, while the gates and data
        /// binding happen only on the first request, so a postback goes straight on to the save
        /// handler with the boxes as the user left them.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(PositionPlanManage_Edit));

            #region 动态资源
            // Assigned outside the IsPostBack check, so the title is set again on every postback,
            // including a save or refusal.
            MyBanner1.text = HRResource.GetResource("修改职位编制", "009019030748");
            #region 表格校验属性

            // These messages are assigned on every request, postbacks included, so validators that
            // fail on a postback still show localized text.
            Number_RFV0.ErrorMessage = HRResource.GetResource("必添项！", "009019030761");
            Number_REV0.ErrorMessage = HRResource.GetResource("编制有误！", "009019030759");
            Number_RFV1.ErrorMessage = HRResource.GetResource("必添项！", "009019030761");
            Number_REV1.ErrorMessage = HRResource.GetResource("编制有误！", "009019030759");
            Number_RFV2.ErrorMessage = HRResource.GetResource("必添项！", "009019030761");
            Number_REV2.ErrorMessage = HRResource.GetResource("编制有误！", "009019030759");
            Number_RFV3.ErrorMessage = HRResource.GetResource("必添项！", "009019030761");
            Number_REV3.ErrorMessage = HRResource.GetResource("编制有误！", "009019030759");
            Number_RFV4.ErrorMessage = HRResource.GetResource("必添项！", "009019030761");
            Number_REV4.ErrorMessage = HRResource.GetResource("编制有误！", "009019030759");
            Number_RFV5.ErrorMessage = HRResource.GetResource("必添项！", "009019030761");
            Number_REV5.ErrorMessage = HRResource.GetResource("编制有误！", "009019030759");
            Number_RFV6.ErrorMessage = HRResource.GetResource("必添项！", "009019030761");
            Number_REV6.ErrorMessage = HRResource.GetResource("编制有误！", "009019030759");
            Number_RFV7.ErrorMessage = HRResource.GetResource("必添项！", "009019030761");
            Number_REV7.ErrorMessage = HRResource.GetResource("编制有误！", "009019030759");
            Number_RFV8.ErrorMessage = HRResource.GetResource("必添项！", "009019030761");
            Number_REV8.ErrorMessage = HRResource.GetResource("编制有误！", "009019030759");
            Number_RFV9.ErrorMessage = HRResource.GetResource("必添项！", "009019030761");
            Number_REV9.ErrorMessage = HRResource.GetResource("编制有误！", "009019030759");
            Number_RFV10.ErrorMessage = HRResource.GetResource("必添项！", "009019030761");
            Number_REV10.ErrorMessage = HRResource.GetResource("编制有误！", "009019030759");
            Number_RFV11.ErrorMessage = HRResource.GetResource("必添项！", "009019030761");
            Number_REV11.ErrorMessage = HRResource.GetResource("编制有误！", "009019030759");
            Number_RFV12.ErrorMessage = HRResource.GetResource("必添项！", "009019030761");
            Number_REV12.ErrorMessage = HRResource.GetResource("编制有误！", "009019030759");
            #endregion
            #endregion
            // The access and approval checks run only on the first load. Postbacks depend on
            // GetEditDenyMessage in the save handler.
            if (!Page.IsPostBack)
            {
    
                #region 非majorPlan需要判断一下

                // Read from BaseInfo on each first load; only the exact string "1" turns on the
                // principal check.
                string planmanagemodel =BaseInfo.GetPlanManageModel();
                // The Guid constructor throws when PositionID is missing or not a valid GUID. The
                // page has no other handling for that case.
                Guid positionID = new Guid(Request.QueryString["PositionID"]);
                
                // Fetched before the model test, so GetPosition runs even when the principal check
                // is skipped; only OrgUnitID is used from it.
                Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position position = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position.GetPosition(positionID);
                
              

                #region  职位负责人判断
                
                 
                // Plan model "1" limits editing to principals of the position's org unit. Under
                // any other model this check is skipped.
                if (planmanagemodel == "1")
                {
                    // The identity passed to IsPrincipal is the Owner.ID of the current user.
                    User LoginUser= WebUtils.CurrentUser;
                    if (!PrincipalPosition.IsPrincipal(LoginUser.Owner.ID, position.OrgUnitID))
                    {
                         // The return skips BindPositionData, and the script alerts and then
                         // closes the window. The same applies to both approval-state returns
                         // below.
                         ltscript.Text = "alert('" + HRResource.GetResource(" 您不是该职位所属组织单元的负责人，不能修改！ ", "009019030764") + "');" + "window.close();";
                         return; 
                    }
                }
                #endregion 判断

                // This table is used here only for CheckStatus; BindPositionData issues the same
                // query again for the name and plan values.
                DataTable selpositionplaninfo = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position.GetSelPositionPlanInfo(positionID);
                // Rows[0] throws if the position has no plan row. CheckStatus "1" means under
                // approval, "2" means approved, and any other value allows editing.
                string checkstatus = selpositionplaninfo.Rows[0]["CheckStatus"].ToString();

                if (checkstatus == "1")
                {
                    ltscript.Text = "alert('" + HRResource.GetResource("该职位规划正在审批中，不能修改编制！ ", "009019030765") + "');" + "window.close();";
                    return; 
                }

                if (checkstatus == "2")
                {
                    ltscript.Text =  "alert('" + HRResource.GetResource("该职位规划已经审批通过，不能修改编制！ ", "009019030766") + "');" + "window.close();";
                    return;
                }



                #endregion 

                // Reached only when no gate returned; binding runs once, and on later postbacks
                // the boxes keep the user's entries and their disabled state, so the save reads
                // what is shown.
                BindPositionData(positionID);

            }
        }

        /// <summary>
        /// Fills the form from the stored plan, limited by the position's creation date against the
        /// current planning year. It reads the plan row again, and Rows[0] throws if no row exists.
        /// </summary>
        private void BindPositionData(Guid positionId)
        {
            // Repeats the query made for the status check in Page_Load; row 0 supplies both the
            // name and the thirteen plan values.
            DataTable sel = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position.GetSelPositionPlanInfo(positionId);

            txtPosition.Text = sel.Rows[0]["PositionName"].ToString();

            // Built with the constructor rather than GetPosition; only Description.CreateTime is
            // read from it, and its year and month choose which boxes are loaded and which are
            // locked.
            Position pon = new Position(positionId);

            // With planning year Y, a position created in Y+1 or later takes the all-zero branch,
            // one created in Y takes the month switch, and one created in Y-1 or earlier takes the
            // load-everything branch.
            int year= BaseInfo.GetCurrentYear();

            #region 职位生效比规划年份大，不能编辑了

            // A position created after the planning year has no months in that year. Every box, M0
            // included, is set to "0" and disabled. The return skips loading the stored values,
            // and the name set above still shows.
            if (pon.Description.CreateTime.Year > year)
            {
               
                txtM0.Text="0";
                txtM1.Text="0";
                txtM2.Text="0";
                txtM3.Text="0";
                txtM4.Text="0";
                txtM5.Text="0";
                txtM6.Text="0";
                txtM7.Text="0";
                txtM8.Text="0";
                txtM9.Text="0";
                txtM10.Text="0";
                txtM11.Text="0";
                txtM12.Text="0";
                // A disabled TextBox is not posted back by the browser, but it keeps its Text
                // through ViewState. So these zeros still reach int.Parse on save.
                txtM0.Enabled = false;

                txtM1.Enabled = false;

                txtM2.Enabled = false;

                txtM3.Enabled = false;

                txtM4.Enabled = false;

                txtM5.Enabled = false;

                txtM6.Enabled = false;

                txtM7.Enabled = false;

                txtM8.Enabled = false;

                txtM9.Enabled = false;

                txtM10.Enabled = false;

                txtM11.Enabled = false;

                txtM12.Enabled = false;

                return;

            }
            #endregion
         

            #region 是本年度的
            // Created in the planning year: months before the creation month are fixed at "0" and
            // disabled, and the rest come from the stored plan. For a May creation, M1 to M4 are
            // "0" and locked, while M5 to M12 and M0 are loaded. M0 always comes from the stored
            // plan.
            if (pon.Description.CreateTime.Year == year)
            {
                // Case N loads M0 and MN through M12 from the row, writes "0" into M1 through
                // M(N-1) and disables those boxes; for a March creation M1 and M2 are locked and
                // M3 to M12 are loaded.
                switch (pon.Description.CreateTime.Month)
                {
                        
                    #region 1月份生效
                    // Nothing is locked for a January creation, so this case loads exactly what
                    // the earlier-year branch loads.
                    case 1:
                         
                        txtM0.Text = sel.Rows[0]["M0"].ToString();
                        txtM1.Text = sel.Rows[0]["M1"].ToString();
                        txtM2.Text = sel.Rows[0]["M2"].ToString();
                        txtM3.Text = sel.Rows[0]["M3"].ToString();
                        txtM4.Text = sel.Rows[0]["M4"].ToString();
                        txtM5.Text = sel.Rows[0]["M5"].ToString();
                        txtM6.Text = sel.Rows[0]["M6"].ToString();
                        txtM7.Text = sel.Rows[0]["M7"].ToString();
                        txtM8.Text = sel.Rows[0]["M8"].ToString();
                        txtM9.Text = sel.Rows[0]["M9"].ToString();
                        txtM10.Text = sel.Rows[0]["M10"].ToString();
                        txtM11.Text = sel.Rows[0]["M11"].ToString();
                        txtM12.Text = sel.Rows[0]["M12"].ToString();

                        break;


                    #endregion 现在是 1

                    #region 2月份生效
                    case 2:
                        
                        txtM0.Text = sel.Rows[0]["M0"].ToString();
                        // The stored M1 value is ignored and replaced with "0"; because disabled
                        // boxes keep this text, a save writes 0 over whatever M1 held before, and
                        // the same happens for every zeroed month in the later cases.
                        txtM1.Text = "0";
                        txtM2.Text = sel.Rows[0]["M2"].ToString();
                        txtM3.Text = sel.Rows[0]["M3"].ToString();
                        txtM4.Text = sel.Rows[0]["M4"].ToString();
                        txtM5.Text = sel.Rows[0]["M5"].ToString();
                        txtM6.Text = sel.Rows[0]["M6"].ToString();
                        txtM7.Text = sel.Rows[0]["M7"].ToString();
                        txtM8.Text = sel.Rows[0]["M8"].ToString();
                        txtM9.Text = sel.Rows[0]["M9"].ToString();
                        txtM10.Text = sel.Rows[0]["M10"].ToString();
                        txtM11.Text = sel.Rows[0]["M11"].ToString();
                        txtM12.Text = sel.Rows[0]["M12"].ToString();

                        txtM1.Enabled = false;
                       

                        break;

                    #endregion 

                    #region 3月份生效
                    case 3:
                       
                        txtM0.Text = sel.Rows[0]["M0"].ToString();
                        txtM1.Text = "0";
                        txtM2.Text ="0";
                        txtM3.Text = sel.Rows[0]["M3"].ToString();
                        txtM4.Text = sel.Rows[0]["M4"].ToString();
                        txtM5.Text = sel.Rows[0]["M5"].ToString();
                        txtM6.Text = sel.Rows[0]["M6"].ToString();
                        txtM7.Text = sel.Rows[0]["M7"].ToString();
                        txtM8.Text = sel.Rows[0]["M8"].ToString();
                        txtM9.Text = sel.Rows[0]["M9"].ToString();
                        txtM10.Text = sel.Rows[0]["M10"].ToString();
                        txtM11.Text = sel.Rows[0]["M11"].ToString();
                        txtM12.Text = sel.Rows[0]["M12"].ToString();
                        txtM1.Enabled = false;
                        txtM2.Enabled = false;
                        

                        break;

                    #endregion 

                    #region 4月份份生效
                    case 4:
               
                        txtM0.Text = sel.Rows[0]["M0"].ToString();
                        txtM1.Text = "0";
                        txtM2.Text ="0";
                        txtM3.Text ="0";
                        txtM4.Text = sel.Rows[0]["M4"].ToString();
                        txtM5.Text = sel.Rows[0]["M5"].ToString();
                        txtM6.Text = sel.Rows[0]["M6"].ToString();
                        txtM7.Text = sel.Rows[0]["M7"].ToString();
                        txtM8.Text = sel.Rows[0]["M8"].ToString();
                        txtM9.Text = sel.Rows[0]["M9"].ToString();
                        txtM10.Text = sel.Rows[0]["M10"].ToString();
                        txtM11.Text = sel.Rows[0]["M11"].ToString();
                        txtM12.Text = sel.Rows[0]["M12"].ToString();
                        txtM1.Enabled = false;
                        txtM2.Enabled = false;
                        txtM3.Enabled = false;
                       

                        break;


                    #endregion 

                    #region 5月份生效
                    case 5:
                       
                        txtM0.Text = sel.Rows[0]["M0"].ToString();
                        txtM1.Text = "0";
                        txtM2.Text = "0";
                        txtM3.Text ="0";
                        txtM4.Text = "0";
                        txtM5.Text = sel.Rows[0]["M5"].ToString();
                        txtM6.Text = sel.Rows[0]["M6"].ToString();
                        txtM7.Text = sel.Rows[0]["M7"].ToString();
                        txtM8.Text = sel.Rows[0]["M8"].ToString();
                        txtM9.Text =sel.Rows[0]["M9"].ToString();
                        txtM10.Text = sel.Rows[0]["M10"].ToString();
                        txtM11.Text = sel.Rows[0]["M11"].ToString();
                        txtM12.Text = sel.Rows[0]["M12"].ToString();
                        txtM1.Enabled = false;
                        txtM2.Enabled = false;
                        txtM3.Enabled = false;
                        txtM4.Enabled = false;
                       

                        break;


                    #endregion 

                    #region 6月份生效
                    case 6:
                      
                        txtM0.Text = sel.Rows[0]["M0"].ToString();
                        txtM1.Text = "0";
                        txtM2.Text = "0";
                        txtM3.Text ="0";
                        txtM4.Text = "0";
                        txtM5.Text = "0";
                        txtM6.Text =sel.Rows[0]["M6"].ToString();
                        txtM7.Text = sel.Rows[0]["M7"].ToString();
                        txtM8.Text = sel.Rows[0]["M8"].ToString();
                        txtM9.Text =sel.Rows[0]["M9"].ToString();
                        txtM10.Text = sel.Rows[0]["M10"].ToString();
                        txtM11.Text = sel.Rows[0]["M11"].ToString();
                        txtM12.Text = sel.Rows[0]["M12"].ToString();
                        txtM1.Enabled = false;
                        txtM2.Enabled = false;
                        txtM3.Enabled = false;
                        txtM4.Enabled = false;
                        txtM5.Enabled = false;
                        
                        break;


                    #endregion 

                    #region 7月份生效
                    // July creation: six months are zeroed and locked and six stay open, with M0
                    // still loaded from the row.
                    case 7:
                       
                        txtM0.Text = sel.Rows[0]["M0"].ToString();
                        txtM1.Text = "0";
                        txtM2.Text ="0";
                        txtM3.Text ="0";
                        txtM4.Text = "0";
                        txtM5.Text ="0";
                        txtM6.Text ="0";
                       
                        txtM7.Text =sel.Rows[0]["M7"].ToString();
                        txtM8.Text = sel.Rows[0]["M8"].ToString();
                        txtM9.Text = sel.Rows[0]["M9"].ToString();
                        txtM10.Text = sel.Rows[0]["M10"].ToString();
                        txtM11.Text = sel.Rows[0]["M11"].ToString();
                        txtM12.Text = sel.Rows[0]["M12"].ToString();
                        txtM1.Enabled = false;
                        txtM2.Enabled = false;
                        txtM3.Enabled = false;
                        txtM4.Enabled = false;
                        txtM5.Enabled = false;
                        txtM6.Enabled = false;
                        
                        break;


                    #endregion 

                    #region 8月份生效
                    case 8:
                        
                        txtM0.Text = sel.Rows[0]["M0"].ToString();
                        txtM1.Text = "0";
                        txtM2.Text ="0";
                        txtM3.Text = "0";
                        txtM4.Text = "0";
                        txtM5.Text = "0";
                        txtM6.Text = "0";
                        txtM7.Text = "0";

                        txtM8.Text = sel.Rows[0]["M8"].ToString();
                        txtM9.Text = sel.Rows[0]["M9"].ToString();
                        txtM10.Text = sel.Rows[0]["M10"].ToString();
                        txtM11.Text = sel.Rows[0]["M11"].ToString();
                        txtM12.Text = sel.Rows[0]["M12"].ToString();
                        txtM1.Enabled = false;
                        txtM2.Enabled = false;
                        txtM3.Enabled = false;
                        txtM4.Enabled = false;
                        txtM5.Enabled = false;
                        txtM6.Enabled = false;
                        txtM7.Enabled = false;
                       

                        break;


                    #endregion 

                    #region 9月份生效
                    case 9:
                     
                        txtM0.Text = sel.Rows[0]["M0"].ToString();
                        txtM1.Text = "0";
                        txtM2.Text ="0";
                        txtM3.Text = "0";
                        txtM4.Text = "0";
                        txtM5.Text = "0";
                        txtM6.Text = "0";
                        txtM7.Text = "0";
                        txtM8.Text = "0";

                        txtM9.Text = sel.Rows[0]["M9"].ToString();
                        txtM10.Text = sel.Rows[0]["M10"].ToString();
                        txtM11.Text = sel.Rows[0]["M11"].ToString();
                        txtM12.Text = sel.Rows[0]["M12"].ToString();
                        txtM1.Enabled = false;
                        txtM2.Enabled = false;
                        txtM3.Enabled = false;
                        txtM4.Enabled = false;
                        txtM5.Enabled = false;
                        txtM6.Enabled = false;
                        txtM7.Enabled = false;
                        txtM8.Enabled = false;
                       

                        break;


                    #endregion 

                        #region 10月份生效
                    case 10:
                     
                        txtM0.Text = sel.Rows[0]["M0"].ToString();
                        txtM1.Text = "0";
                        txtM2.Text ="0";
                        txtM3.Text = "0";
                        txtM4.Text = "0";
                        txtM5.Text = "0";
                        txtM6.Text = "0";
                        txtM7.Text = "0";
                        txtM8.Text = "0";
                        txtM9.Text = "0";

                        txtM10.Text = sel.Rows[0]["M10"].ToString();
                        txtM11.Text = sel.Rows[0]["M11"].ToString();
                        txtM12.Text = sel.Rows[0]["M12"].ToString();
                        txtM1.Enabled = false;
                        txtM2.Enabled = false;
                        txtM3.Enabled = false;
                        txtM4.Enabled = false;
                        txtM5.Enabled = false;
                        txtM6.Enabled = false;
                        txtM7.Enabled = false;
                        txtM8.Enabled = false;
                        txtM9.Enabled = false;

                        break;


                    #endregion 

                        #region 11月份份生效
                    case 11:
                         
                        txtM0.Text = sel.Rows[0]["M0"].ToString();
                        txtM1.Text = "0";
                        txtM2.Text ="0";
                        txtM3.Text = "0";
                        txtM4.Text = "0";
                        txtM5.Text = "0";
                        txtM6.Text = "0";
                        txtM7.Text = "0";
                        txtM8.Text = "0";
                        txtM9.Text = "0";
                        txtM10.Text = "0";

                        txtM11.Text = sel.Rows[0]["M11"].ToString();
                        txtM12.Text = sel.Rows[0]["M12"].ToString();
                        txtM1.Enabled = false;
                        txtM2.Enabled = false;
                        txtM3.Enabled = false;
                        txtM4.Enabled = false;
                        txtM5.Enabled = false;
                        txtM6.Enabled = false;
                        txtM7.Enabled = false;
                        txtM8.Enabled = false;
                        txtM9.Enabled = false;
                        txtM10.Enabled = false;

                        break;


                    #endregion 

                        #region 12月份生效
                    // December creation leaves only M12 and M0 editable; the other eleven boxes
                    // are zeroed and disabled.
                    case 12:
                       
                        txtM0.Text = sel.Rows[0]["M0"].ToString();
                        txtM1.Text = "0";
                        txtM2.Text ="0";
                        txtM3.Text = "0";
                        txtM4.Text = "0";
                        txtM5.Text = "0";
                        txtM6.Text = "0";
                        txtM7.Text = "0";
                        txtM8.Text = "0";
                        txtM9.Text = "0";
                        txtM10.Text = "0";
                        txtM11.Text = "0";

                        txtM12.Text = sel.Rows[0]["M12"].ToString();
                        txtM1.Enabled = false;
                        txtM2.Enabled = false;
                        txtM3.Enabled = false;
                        txtM4.Enabled = false;
                        txtM5.Enabled = false;
                        txtM6.Enabled = false;
                        txtM7.Enabled = false;
                        txtM8.Enabled = false;
                        txtM9.Enabled = false;
                        txtM10.Enabled = false;
                        txtM11.Enabled = false;

                        break;


                        #endregion

                    // DateTime.Month is always 1 to 12, so this branch is never taken.
                    default:
                        break;

                }

            }
            else
            {
                #region 年度初始化

                // Created in an earlier year: the whole year is in effect, so every value is
                // loaded and left editable.
                txtM0.Text = sel.Rows[0]["M0"].ToString();
                // This branch sets no Enabled value, so each box keeps whatever enabled state it
                // started with.
                txtM1.Text = sel.Rows[0]["M1"].ToString();
                txtM2.Text = sel.Rows[0]["M2"].ToString();
                txtM3.Text = sel.Rows[0]["M3"].ToString();
                txtM4.Text = sel.Rows[0]["M4"].ToString();
                txtM5.Text = sel.Rows[0]["M5"].ToString();
                txtM6.Text = sel.Rows[0]["M6"].ToString();
                txtM7.Text = sel.Rows[0]["M7"].ToString();
                txtM8.Text = sel.Rows[0]["M8"].ToString();
                txtM9.Text = sel.Rows[0]["M9"].ToString();
                txtM10.Text = sel.Rows[0]["M10"].ToString();
                txtM11.Text = sel.Rows[0]["M11"].ToString();
                txtM12.Text = sel.Rows[0]["M12"].ToString();

                #endregion
            }

            #endregion
        }

        #region 保存
        /// <summary>
        /// Runs on the save postback in this order: permission and status gate, page validators,
        /// parsing, the month-against-annual rule, then the update and success alert; a step that
        /// fails ends the method before the update call.
        /// </summary>
        private void lbnSave_Click(object sender, System.EventArgs e)
        {
            // The string form is passed unchanged to UpdateSelPositionHRPlan; only the gate gets a
            // Guid, and that conversion throws if the query value is missing or malformed.
            string positionID = Request.QueryString["PositionID"];
            // Page_Load checks permission and approval state only on the first request. The save
            // repeats those checks because the state can change while the dialog is open.
            string denyMessage = GetEditDenyMessage(new Guid(positionID));
            if (denyMessage != null)
            {
                // The gate runs before Page.IsValid, so a refused user sees the refusal and the
                // window closes even when the entered numbers are invalid.
                ltscript.Text = "alert('" + denyMessage + "');" + "window.close();";
                return;
            }
            // Returns without saving when any validator failed; their messages were assigned
            // earlier in this same request by Page_Load.
            if (!Page.IsValid)
            {
                return;
            }
            // int.Parse throws on empty text, non-numeric text, or values outside the Int32 range.
            // Each box must hold a whole number by this point.
            int m0 = int.Parse(txtM0.Text);
            int m1 = int.Parse(txtM1.Text);
            int m2 = int.Parse(txtM2.Text);
            int m3 = int.Parse(txtM3.Text);
            int m4 = int.Parse(txtM4.Text);
            int m5 = int.Parse(txtM5.Text);
            int m6 = int.Parse(txtM6.Text);
            int m7 = int.Parse(txtM7.Text);
            int m8 = int.Parse(txtM8.Text);
            int m9 = int.Parse(txtM9.Text);
            int m10 = int.Parse(txtM10.Text);
            int m11 = int.Parse(txtM11.Text);
            int m12 = int.Parse(txtM12.Text);
            // Runs only after all thirteen values have parsed; this rule is the only check here
            // that compares one box with another.
            if (!ValidateInputData(m0, m1, m2, m3, m4, m5, m6, m7, m8, m9, m10, m11, m12))
            {
                // Written straight into the response and followed by a return, so nothing is saved
                // and the dialog stays open for correction.
                string alertstr = "<script>alert('" + HRResource.GetResource("每个月的编制都不得大于年度编制！ ", "009019030767") + "');</script>";
                // Response.Write during the click event puts this script ahead of the rendered
                // page markup.
                Response.Write(alertstr);
                return;
            }
            // Marks the hidden field so client script can see that a save happened. It is set
            // before the update call runs.
            hasSaved.Value = "SaveValid";
            // Arguments follow the order positionID, M0, then M1 to M12; zeros from locked months
            // are saved along with the edited values.
            Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position.UpdateSelPositionHRPlan(positionID, m0, m1, m2, m3, m4, m5, m6, m7, m8, m9, m10, m11, m12);
         
            // Unlike the deny paths, the window is not closed here, so the user stays on the page
            // after saving.
            ltscript.Text = "alert('" + HRResource.GetResource("编制修改成功！ ", "009019030768") + "');";
        }

        /// <summary>
        /// Returns the localized reason editing is refused, or null when it is allowed. The checks
        /// run in the same order as Page_Load: principal check under model "1" first, then approval
        /// state.
        /// </summary>
        private string GetEditDenyMessage(Guid positionID)
        {
            // Read again on every save, so a model change made while the dialog is open takes
            // effect here.
            if (BaseInfo.GetPlanManageModel() == "1")
            {
                // Unlike Page_Load, the position is fetched only when the principal check applies.
                Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position position = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position.GetPosition(positionID);
                User LoginUser = WebUtils.CurrentUser;
                if (!PrincipalPosition.IsPrincipal(LoginUser.Owner.ID, position.OrgUnitID))
                {
                    return HRResource.GetResource(" 您不是该职位所属组织单元的负责人，不能修改！ ", "009019030764");
                }
            }
            // This status read is the last one before UpdateSelPositionHRPlan runs in the same
            // request.
            DataTable selpositionplaninfo = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position.GetSelPositionPlanInfo(positionID);
            // Rows[0] throws if the position has no plan row.
            string checkstatus = selpositionplaninfo.Rows[0]["CheckStatus"].ToString();
            if (checkstatus == "1")
            {
                return HRResource.GetResource("该职位规划正在审批中，不能修改编制！ ", "009019030765");
            }
            if (checkstatus == "2")
            {
                return HRResource.GetResource("该职位规划已经审批通过，不能修改编制！ ", "009019030766");
            }
            // Null means every gate passed; lbnSave_Click treats any non-null string as a refusal
            // and puts it unchanged inside the alert.
            return null;
        }
        //自定义校验规则
        private bool ValidateInputData(int m0, int m1, int m2, int m3, int m4, int m5, int m6, int m7, int m8, int m9, int m10, int m11, int m12)
        {
            // M0 is the annual figure, and no month may exceed it. Equal values pass. With M0 = 5,
            // M7 = 5 is accepted and M7 = 6 is rejected. Months shown as forced zeros always pass
            // while M0 is zero or more.
            if (m0 < m1 || m0 < m2 || m0 < m3 || m0 < m4 || m0 < m5 || m0 < m6 || m0 < m7 || m0 < m8 || m0 < m9 || m0 < m10 || m0 < m11 || m0 < m12)
            {
                // The comparisons are joined with ||, so one month above M0 is enough: M0 = 10
                // with M12 = 11 fails even if every other month is 0.
                return false;
            }
            // Reached when all twelve months are at most M0, for example M0 = 10 with every month
            // between 0 and 10.
            return true;
        }
        #endregion
        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent attaches the Load and Click handlers before base.OnInit, so both are
        /// in place before those events are raised later in the page lifecycle.
        /// </summary>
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
           
            this.lbnSave.Click += new System.EventHandler(this.lbnSave_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
	}
}
