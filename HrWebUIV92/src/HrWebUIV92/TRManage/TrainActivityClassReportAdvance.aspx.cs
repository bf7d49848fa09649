/*
 * Fills the advanced filter form of an activity and class report from a saved filter schema. Only
 * the first request does this work. It runs the CheckDog check and goes to the error page if that
 * throws. It stores the permission code for a fixed page id in view state through RangesCode. When
 * SchemaId is given, it splits the schema's HighLevels string at '~' into positional parts and
 * copies them into the text boxes and hidden fields. Postbacks keep whatever the controls posted.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Resources;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;

namespace HrWebUIV92.TRManage
{
    public class TrainActivityClassReportAdvance : KDBasePage
    {
        protected TextBox txtTrainActivity;
        protected TextBox txtTrainClass;
        protected TextBox txtClassType;
        protected TextBox txtTrainType;
        protected HtmlInputHidden hdClassTypeId;
        protected HtmlInputHidden hdTrainTypeId;
        protected HtmlInputHidden hdradio;
        protected HtmlInputHidden hdActivityIds;
        protected HtmlInputHidden hdClassIds;

        #region 权限区间

        /// <summary>
        /// Kept in view state so that the code read on the first request survives postbacks; it
        /// reads as an empty string until it is set.
        /// </summary>
        protected string RangesCode    //保存当前操作权限
        {
            get
            {
                if (ViewState["RangesCode"] == null)
                {
                    return String.Empty;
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
        #endregion
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(TrainActivityClassReportAdvance));
            if (!IsPostBack)
            {
                try
                {
                    SystemManager.LoginLib.CheckDog("cx");
                }
                catch (Exception ex)
                {
                    RedirectErrorPage(this, ex);
                    return;
                }
                Guid[] appointedPageID = new Guid[1];
                appointedPageID[0] = new Guid("87caf59a-4cf7-4408-8bc4-18c593cb077a");   
                RangesCode = WebUtils.GetPermissionCode(appointedPageID);

                if (Request["SchemaId"] != null && Request["SchemaId"] != "")
                {
                    FilterSchema schema = new FilterSchema(new Guid(Request["SchemaId"]));
                    string highlevel = schema.HighLevels;
                    // The parts are positional: [0] mode ('activity' or 'class'), [1] activity
                    // selection, [2] class selection, [3] class type, [4] train type, each
                    // selection written 'text;ids'. For example 'class~~Java;g1~Internal;g2~'
                    // splits into five parts: it puts Java and g1 in the class fields, Internal
                    // and g2 in the class type fields, and skips the empty train type. At least
                    // five parts are needed, since [3] and [4] are read in every mode.
                    string[] highLevelParts = highlevel.Split('~');
                    hdradio.Value = highLevelParts[0];

                    if (highLevelParts[0] == "activity")
                    {
                        hdradio.Value = "activity";
                        string[] activityParts = highLevelParts[1].Split(';');
                        // Without a ';' there is no id list, so both fields are cleared rather
                        // than half filled.
                        if (activityParts.Length > 1)
                        {
                            txtTrainActivity.Text = activityParts[0];
                            hdActivityIds.Value = activityParts[1];
                        }
                        else
                        {
                            txtTrainActivity.Text = "";
                            hdActivityIds.Value = "";
                        }
                    }

                    else if(highLevelParts[0] == "class")
                    {
                        hdradio.Value = "class";
                        if (highLevelParts[2] != "")
                        {
                            string[] cClass = highLevelParts[2].Split(';');
                            
                            if (cClass.Length > 1)
                            {
                                txtTrainClass.Text = cClass[0];
                                hdClassIds.Value = cClass[1];
                              }
                            else
                            {
                                txtTrainClass.Text ="";
                                hdClassIds.Value ="";
                              }
                        }
                    }
                    // Unlike the selections above, these two parts are split with no length check,
                    // so a non-empty part must contain a ';' before ClassTypes[1] or trainTypes[1]
                    // can be read.
                    if (highLevelParts[3] != "")
                    {
                        string[] ClassTypes = highLevelParts[3].Split(';');
                        txtClassType.Text = ClassTypes[0];
                        hdClassTypeId.Value = ClassTypes[1];
                    }
                    if (highLevelParts[4] != "")
                    {
                        string[] trainTypes = highLevelParts[4].Split(';');
                        txtTrainType.Text = trainTypes[0];
                        hdTrainTypeId.Value = trainTypes[1];
                    }
                   
                }
            }
         }
      

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN:该调用是 ASP.NET Web 窗体设计器所必需的。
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
