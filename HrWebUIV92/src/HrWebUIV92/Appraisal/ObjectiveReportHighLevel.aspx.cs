/*
 * Restores the advanced filter of an objective report from a saved filter schema. On first load it
 * stores the user's permission range code in ViewState. When a SchemaId is passed, it splits the
 * schema's HighLevels text on '~' to fill the unit, period and gather-period boxes and the hidden
 * radio choice. Later postbacks keep only what ViewState and the form already carry.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.SystemFrameworks;

namespace HrWebUIV92.Appraisal
{
	public class ObjectiveReportHighLevel : Kingdee.HR.Base.KDBasePage
    {
        protected System.Web.UI.WebControls.TextBox txtPeriodName;
        protected System.Web.UI.WebControls.TextBox txtGatherPeriodName;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdPeriodId;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdGatherPeriodId;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdradio;
        protected System.Web.UI.WebControls.TextBox txtUnitName;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdunitid;

        /// <summary>
        /// Permission range code kept across postbacks; returns an empty string when nothing has
        /// been stored.
        /// </summary>
        protected string RangesCode
        {
            get
            {
                if (this.ViewState["RangesCode"] == null)
                {
                    return string.Empty;
                }
                else
                {
                    return this.ViewState["RangesCode"].ToString();
                }
            }
            set
            {
                this.ViewState["RangesCode"] = value;
            }
        }

		private void Page_Load(object sender, System.EventArgs e)
		{
            //绑定资源
            #region 绑定资源
            PrepareResources(typeof(ObjectiveReportHighLevel));
            #endregion

            if (!IsPostBack)
            {
                Guid[] AccessPolicy = new Guid[] { new Guid("3d183818-b506-4b70-b468-344b07e0a730") };//绩效考核业务类别
                RangesCode = WebUtils.GetPermissionCode(AccessPolicy);

                // A missing and an empty SchemaId both skip restoring, leaving every filter box
                // blank.
                if (Request["SchemaId"] != null && Request["SchemaId"]!="")
                {
                    Kingdee.ERP.HRMS.BusinessFacade.ReportSystem.FilterSchema filterSchema = new Kingdee.ERP.HRMS.BusinessFacade.ReportSystem.FilterSchema(new Guid(Request["SchemaId"]));
                    string highLevelText = filterSchema.HighLevels;

                    if (highLevelText != null && highLevelText != "")
                    {
                        string[] highLevels;
                        string[] highLevels1;

                        // Fields are used by position: index 2 is "unit name,unit id", index 3 a
                        // period name, index 4 its id, and the optional index 5 the radio choice.
                        // For example "a~b~U1,id1~P1~id2~gatherperiod" fills the unit boxes with
                        // U1 and id1, and both the period and gather-period boxes with P1 and id2.
                        highLevels = highLevelText.Split('~');

                        if (highLevels[2] != "")
                        {
                            highLevels1 = highLevels[2].ToString().Split(',');
                            txtUnitName.Text = highLevels1[0];
                            hdunitid.Value = highLevels1[1];
                        }
                        // The period name at index 3 is copied only when its id at index 4 is
                        // present.
                        if (highLevels[4] != "")
                        {
                            txtPeriodName.Text = highLevels[3];
                            hdPeriodId.Value = highLevels[4];
                        }

                        // Texts with five fields or fewer default the radio to "solution".
                        if (highLevels.Length > 5)
                        {
                            hdradio.Value = highLevels[5];

                            // When the saved choice is gatherperiod, the same name and id also
                            // fill the gather-period boxes.
                            if (highLevels[5] == "gatherperiod" && highLevels[4]!="")
                            {
                                txtGatherPeriodName.Text = highLevels[3];
                                hdGatherPeriodId.Value = highLevels[4];
                            }
                        }
                        else
                        {
                            hdradio.Value = "solution";
                        }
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
