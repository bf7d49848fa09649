/*
 * Prepares the filter dialog for the personal appraisal score report. On first load it verifies
 * access, storing the permission id and the user's range codes in ViewState. It then refills the
 * filter controls from a saved schema named by SchemaId. The saved HighLevels string holds
 * '~'-separated segments for period, unit, performer and appraisal objective. Names go into text
 * boxes and ids into hidden fields.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Kingdee.ERP;
using Kingdee.ERP.HRMS;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.SystemManage;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;

namespace HrWebUIV92.Appraisal
{
    public class AppraisalScorePersonalReport_Select : Kingdee.HR.Base.KDBasePage
    {
        /// <summary>
        /// Empty string until VerifyPermission stores the range codes.
        /// </summary>
        protected string RangesCode
        {
            get
            {
                if ( this.ViewState[ "RangesCode" ] == null )
                {
                    return string.Empty;
                }
                else
                {
                    return this.ViewState[ "RangesCode" ].ToString();
                }
            }
            set
            {
                this.ViewState[ "RangesCode" ] = value;
            }
        }

        protected Guid PermissionString
        {
            // Stored as a Guid and read back through its string form; Guid.Empty when absent.
            get
            {
                if ( this.ViewState[ "PermissionString" ] != null )
                {
                    return new Guid( this.ViewState[ "PermissionString" ].ToString() );
                }
                else
                {
                    return Guid.Empty;
                }
            }
            set
            {
                this.ViewState[ "PermissionString" ] = value;
            }
        }
        private void Page_Load( object sender, System.EventArgs e )
        {
            PrepareResources(typeof(AppraisalScorePersonalReport_Select));

            if ( !IsPostBack )
            {
                // Permission is verified before the schema is restored into the controls.
                VerifyPermission();
                RestoreFilterSchema();
            }
        }

        private void VerifyPermission()
        {
            // The permission id is stored first so ValidatePermission and GetPermissionCode both
            // read the same value.
            PermissionString = new Guid( "3d183818-b506-4b70-b468-344b07e0a730" );
            // If CheckDog with "jx" throws, the page redirects to the error page and returns
            // without checking the permission.
            try
            {
                Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.LoginLib.CheckDog( "jx" );
            }
            catch ( Exception ex )
            {
                RedirectErrorPage( this, ex );
                return;
            }

            ValidatePermission( PermissionString );
            // Range codes for this single permission are kept in ViewState for later requests.
            RangesCode = WebUtils.GetPermissionCode( new Guid[] { PermissionString } );
        }

        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }
        
        protected System.Web.UI.WebControls.TextBox txtUnitName;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdUnitID;
        protected System.Web.UI.WebControls.TextBox txtPeriodName;
        protected System.Web.UI.WebControls.TextBox txtPerformerName;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdPeriodID;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdPerformerID;
        protected System.Web.UI.WebControls.TextBox txtAppraisalObjectiveName;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdAppraisalObjective;
        
        /// <summary>
        ///	设计器支持所需的方法 -
        ///	不要使用代码编辑器修改这个初始化函数的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);



        }

        /// <summary>
        /// 恢复查询方案.
        /// </summary>
        private void RestoreFilterSchema()
        {
            // Nothing is restored without a SchemaId; a value that is not a Guid throws.
            if (Request["SchemaId"] != null&&Request["SchemaId"]!="")
            {
                //取得保存的方案
                FilterSchema Schema = new FilterSchema(new Guid(Request["SchemaId"]));
                string HighLevels = Schema.HighLevels;

                string[] SplitConditions;
                // There must be at least four segments, or indexing throws. For example,
                // "P1,p-id~Unit,u1;u2~~o-id" fills the period name and id and the unit name with
                // the whole "u1;u2" id list. It skips the empty performer segment and keeps "o-id"
                // as the objective.
                string[] SplitCondition = HighLevels.Split('~');

                if (SplitCondition[0] != "")
                {
                    // A non-empty segment without a comma throws on index 1; the same holds for
                    // the unit and performer segments below.
                    SplitConditions = SplitCondition[0].Split(',');
                    txtPeriodName.Text = SplitConditions[0].ToString();
                    hdPeriodID.Value = SplitConditions[1].ToString();
                }
                if (SplitCondition[1] != "")
                {
                    SplitConditions = SplitCondition[1].Split(',');
                    txtUnitName.Text = SplitConditions[0].ToString();
                    hdUnitID.Value = SplitConditions[1].ToString();
                }
                if (SplitCondition[2] != "")
                {
                    SplitConditions = SplitCondition[2].Split(',');
                    txtPerformerName.Text = SplitConditions[0].ToString();
                    hdPerformerID.Value = SplitConditions[1].ToString();
                }
                if (SplitCondition[3] != "")
                {
                    // The objective segment is stored whole, without splitting on commas.
                    hdAppraisalObjective.Value = SplitCondition[3].ToString();
                }
            }
        }
    }
}
