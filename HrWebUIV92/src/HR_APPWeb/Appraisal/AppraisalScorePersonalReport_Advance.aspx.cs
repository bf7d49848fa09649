/*
 * Shows the advanced personal appraisal score report page. On the first GET with a non-empty
 * SchemaId query value, it loads that report schema, parses its content and copies the first
 * '~'-separated part of its stat-mode text into the hdIsShowTotal hidden field. Postbacks skip
 * this step, so the field keeps whatever value the browser posted back.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.WebControls.OBControls; 
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;

namespace HR_APPWeb.Appraisal
{
    public partial class AppraisalScorePersonalReport_Advance : KDBasePage
    {

        protected HtmlInputHidden hdIsShowTotal;

     
       

        private void Page_Load(object sender, EventArgs e)
        {
            PrepareResources(typeof(AppraisalScorePersonalReport_Advance));
            if(!Page.IsPostBack && this.Request["SchemaId"]!=null && this.Request["SchemaId"]!="")
            {
                ISchema schemainfo = SchemaFactory.Instance.CreateSchema(new Guid(this.Request["SchemaId"]));
                SchemaContentParser schema = new SchemaContentParser(schemainfo.Content, false);
                string STATMODE = schema.StatMode.InnerText.Trim();

                // Split always returns at least one element, so viewSplit[0] is the text before
                // the first '~', or the whole text if there is none. For example, "1~abc" gives
                // "1".
                string[] viewSplit = STATMODE.Split('~');
                if(viewSplit.Length>0)
                    this.hdIsShowTotal.Value=viewSplit[0];
       
            }
        }

        #region Web Form Designer generated code
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            // The handlers are wired in InitializeComponent before base.OnInit runs, so Page_Load
            // is attached before the Load event fires.
            base.OnInit(e);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
    }
}
