/*
 * Backs an advanced filter page with three checkboxes for employee status: in position, dimissed
 * and retired. The labels are localized on every request. On the first request the checked states
 * come from the saved schema's StatMode text; if there is no schema, or the text doesn't have
 * exactly three parts, only "in position" is ticked.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.Common;

using Kingdee.ERP.HRMS.WebUI;
using Kingdee.HR.Base;
using HRMSUIV92.UserControls;
namespace Kingdee.HR_SLWeb.SLSystem
{
    public class SLHisRptAdvance : KDBasePage
    {
        protected System.Web.UI.WebControls.CheckBox ckbInPosition;
        protected System.Web.UI.WebControls.CheckBox ckbDimission;
        protected System.Web.UI.WebControls.CheckBox ckbRetire;

        #region HRMS生成代码


        //初始化页面
        private void Page_Load(object sender, EventArgs e)
        {
            //添加ResourceManager
            base.PrepareResources(typeof(SLHisRptAdvance));
            
            // The labels are set outside the IsPostBack check, so they are filled on every
            // request, including postbacks.
            this.ckbInPosition.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("在职","009024037497");
            this.ckbDimission.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("离职","009024037498");
            this.ckbRetire.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("离退休","009024037499");
            if (!IsPostBack)
            {
                if (Request["SchemaId"] != null && Request["SchemaId"] != "")
                {
                    // A SchemaId that isn't GUID-formatted makes the Guid constructor throw here.
                    Kingdee.ERP.HRMS.BusinessFacade.ReportSystem.ISchema schema = SchemaFactory.Instance.CreateSchema(new Guid(Request["SchemaId"]));
                    SchemaContentParser p = new SchemaContentParser(schema.Content, false);
                    string strStatMode = p.StatMode.InnerText;
                    string[] strStatModeArr=strStatMode.Split(new char[] {'~'});

                    // The text is read only when it splits into exactly three parts; any other
                    // count falls back to the same defaults used when no schema is given.
                    if(strStatModeArr.Length==3)
                    {
                        // Boolean.Parse accepts "true" or "false" in any letter case; any other
                        // text throws a FormatException that isn't caught. For example,
                        // "true~False~TRUE" ticks in position and retired and leaves dimissed
                        // unticked.
                        if (Boolean.Parse(strStatModeArr[0]) == true)
                        {
                            this.ckbInPosition.Checked = true;
                        }
                        else
                        {
                            this.ckbInPosition.Checked = false;
                        }
                        if (Boolean.Parse(strStatModeArr[1]) == true)
                        {
                            this.ckbDimission.Checked = true;
                        }
                        else
                        {
                            this.ckbDimission.Checked = false;
                        }
                        if (Boolean.Parse(strStatModeArr[2]) == true)
                        {
                            this.ckbRetire.Checked = true;
                        }
                        else
                        {
                            this.ckbRetire.Checked = false;
                        }
                    }
                    else
                    {//补充联动时的情况

                        this.ckbInPosition.Checked = true;
                        this.ckbDimission.Checked = false;
                        this.ckbRetire.Checked = false;                    
                    }
                }
                else
                {
                    // This is the default when no SchemaId is passed: only employees in position
                    // are ticked.
                    this.ckbInPosition.Checked = true;
                    this.ckbDimission.Checked = false;
                    this.ckbRetire.Checked = false;
                }
            }
        }


        //HRMS 生成的代码		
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
        #endregion
    }
}
