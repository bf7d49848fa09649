/*
 * Shows and edits the level-conversion rows of one ranking solution. On the first request,
 * Page_Load reads sortid from the query string, lays out the KDSpread columns, fills the spread
 * from SortParameterSetting through GetDataSources, and loads the two adjust values into text
 * boxes. Postbacks repeat none of these steps.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.WebUI;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;
using HrWebUIV92.Appraisal;


namespace HrWebUIV92.Appraisal
{
	/// <summary>
	/// Summary description for SortSettingEdit.
	/// </summary>
	public class SortSettingEdit : KDBasePage
	{
		
        protected System.Web.UI.WebControls.Literal ltscript;
        protected Kingdee.Web.UI.WebControls.KDSpread KDSpread1;
        /// <summary>
        /// Set only on the first request. GetDataSources reads it, so it must be assigned before
        /// the spread's DataSource is filled.
        /// </summary>
        protected System.Guid sortid;
        protected System.Web.UI.WebControls.TextBox txtBigAdjust;
        protected System.Web.UI.WebControls.TextBox txtSmallAdjust;
        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            this.PrepareResources(typeof(SortSettingEdit));
            if (!IsPostBack)
            {
                // Without a sortid query value the page uses Guid.Empty, so the settings query
                // runs with an empty id.
                if (Request.QueryString["sortid"] != null)
                {
                    this.sortid = new Guid(Request.QueryString["sortid"]);
                }
                else
                {
                    this.sortid = Guid.Empty;
                }
                 
                KDSpread1.ExtentX = 10;
                KDSpread1.ExtentY = 30;
                KDSpread1.Width = "625";
                KDSpread1.Height = "150";
                KDSpread1.ShowSerialColumn = true;
                KDSpread1.AllowSort = true;
                KDSpread1.ShowColHeaders = true;
                KDSpread1.AllowRowMove = true;
                KDSpread1.CtrlID = "KDSpread1";
                // HeaderText, FieldText, CellTypes and ColsWidth are '|'-separated lists matched
                // by position, so all four must keep six entries in the same order. "=Float" and
                // "=Int" set the cell type for those columns.
                KDSpread1.HeaderText = "ID|SortID|" + HRResource.GetResource("等级百分比(%)", "009036044092") + "|" + HRResource.GetResource("转换为绩效等级", "009036044093") + "|" + HRResource.GetResource("样本数", "009036044094") + "|" + HRResource.GetResource("排序顺序", "009036044095") + "";
                KDSpread1.FieldText = "FID|FSortID|FLevelPercent|FLevelName|FStyleNumber|FSortNo";
                KDSpread1.CellTypes = "FID|FSortID|FLevelPercent=Float|FLevelName|FStyleNumber=Int|FSortNo=Int";
                // A width of 0 hides the FID and FSortID columns while keeping their values in
                // each row.
                KDSpread1.ColsWidth = "0|0|20|20|10|10";
                KDSpread1.DataSource = this.GetDataSources();

                string bigAdjust, smallAdjust;
                // Receives the raw query string text rather than the parsed sortid, so a missing
                // parameter arrives here as null.
                this.GetAdjustParam(Request.QueryString["sortid"], out bigAdjust, out smallAdjust);
                this.txtBigAdjust.Text = bigAdjust;
                this.txtSmallAdjust.Text = smallAdjust;
                
            }
        }

        /// <summary>
        /// Reads the settings for the current sortid, which Page_Load assigns just before using
        /// this result as the spread's data.
        /// </summary>
        public DataTable GetDataSources()
        {
            return SortParameterSetting.GetSettingBySortId(sortid);
        }

        /// <summary>
        /// Passes both adjust values straight through from SortParameterSetting via out parameters.
        /// </summary>
        private void GetAdjustParam(string sortID, out string bigAdjust, out string smallAdjust)
        {
            SortParameterSetting.GetAdjustParam(sortID, out bigAdjust, out smallAdjust);
        }
        

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// Handlers are attached in InitializeComponent before base.OnInit, so Page_Load is wired
		/// ahead of the Load event.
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
            this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
