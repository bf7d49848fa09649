/*
 * Filter page for an organisation-unit appraisal result report. On the first request it picks one
 * of two permission GUIDs from the parent query value and stores it, with the permission code
 * derived from it, in view state so both survive postbacks. When a saved report schema is named,
 * it also pre-fills the unit range and actor fields from that schema's stat mode text.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.Common;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;

namespace HrWebUIV92.Appraisal
{
 public class AppraisalResultOrgUnitReport_Static:KDBasePage
    {
        /// <summary>
        /// 保存权限SQLString
        /// </summary>
        protected string RangesCode
        {
            get
            {
                object storedCodes = ViewState["RangesCode"];
                if (storedCodes == null)
                {
                    return string.Empty;
                }
                else
                {
                    return storedCodes.ToString();
                }
            }
            set
            {
                ViewState["RangesCode"] = value;
            }
        }
 

        /// <summary>
        /// 报表使用的权限类型
        /// </summary>
        protected Guid PermissionString
        {
            get
            {
                // The Guid is stored as it is and read back through ToString and the Guid
                // constructor; Guid.Empty means nothing has been set yet.
                if (ViewState["PermissionString"] != null)
                {
                    return new Guid(ViewState["PermissionString"].ToString());
                }
                return Guid.Empty;
            }
            set
            {
                ViewState["PermissionString"] = value;
            }
        }
       
        protected System.Web.UI.WebControls.TextBox txtUnitRangeName;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdUnitRangeId;
        protected System.Web.UI.WebControls.TextBox txtActor;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdActorId;
        
        private void Page_Load(object sender, EventArgs e)
        {
            this.PrepareResources(typeof(AppraisalResultOrgUnitReport_Static));
            
            if (!IsPostBack)
            {
                /*
                   参数：parent决定权限类型id（绩效结果统计表）||或者（评价结果统计总表）
                */
                if (Request["parent"] != null && Request["parent"].Length>0 && Request["parent"]=="appraisal")
                {
                    // Only a parent value of exactly "appraisal" selects this GUID; an absent or
                    // different value selects the other one.
                    PermissionString = new Guid("CBD97169-B16F-446D-B16B-DC711F9E8F53");
                }
                else
                {
                    PermissionString = new Guid("BCCB4126-C827-4CEC-8EE2-A0751DB35874");
                }
                
                Guid[] ranges = new Guid[] { PermissionString };
                // The code is derived from that single GUID and kept in view state for later
                // postbacks.
                this.RangesCode = WebUtils.GetPermissionCode(ranges);

                //如果有报表方案，则显示默认值
                if (Request["SchemaId"] != null && Request["SchemaId"] != "")
                {
                    FilterSchema schema = new FilterSchema(new Guid(Request["SchemaId"]));
                    SchemaContentParser parser = new SchemaContentParser(schema.Content, false);
                    string strStatMode = parser.StatMode.InnerText.Trim();
                    // StatMode text has the form unit~actor, with each part written as name,id;
                    // for "U,u1~A,a1" the unit box gets U and its hidden field u1, and the actor
                    // box gets A and its hidden field a1.
                    string[] statMode = strStatMode.Split('~'); //职位范围~职员
                    // An empty part leaves that field pair at its default, and a text without '~'
                    // has no second part, so statMode[1] throws IndexOutOfRangeException.
                    if (statMode[0] != "")
                    {
                        // A non-empty part must contain a comma, or unit[1] is out of range.
                        string[] unit = statMode[0].Split(',');//名称,ID 格式
                        txtUnitRangeName.Text = unit[0];
                        hdUnitRangeId.Value = unit[1];
                    }
                    if (statMode[1] != "")
                    {
                        string[] actor = statMode[1].Split(',');//名称,ID 格式
                        txtActor.Text = actor[0];
                        hdActorId.Value = actor[1];
                    }
                }
            }
        }
 
        #region Web 窗体设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        /// <param name="e"></param>
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }
		
        private void InitializeComponent()
        {    
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
}
}
