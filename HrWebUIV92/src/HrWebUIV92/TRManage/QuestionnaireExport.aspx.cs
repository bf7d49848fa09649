/*
 * Shows statistics for one questionnaire instance: a grid of average feedback scores per survey
 * angle, and an HRPrint listing of per-question statistics. On the first load the instance id is
 * taken from the qiid query value, or looked up from activityid plus classid, and stored in the
 * hidden qiid field. Both data methods read that field and return an empty table when it is blank.
 * When there are no question statistics, the page writes a script that alerts and closes the
 * window, then ends the response. Any other failure is shown as a warning that carries the stack
 * trace.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.KDHRWebControls;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.WebControls;

namespace HrWebUIV92.TRManage
{
	public class QuestionnaireExport : Kingdee.HR.Base.KDBasePage
    {
        protected HRPrint QuestionItemList;
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected KDGrid kdPointList;
        /// <summary>
        /// Carries the instance id across postbacks; kdPointList_DataSource and GetDataSource read
        /// only this field, not the query string.
        /// </summary>
        protected HtmlInputHidden qiid;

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
            this.kdPointList.GetDataSource += new System.EventHandler(this.kdPointList_GetDataSource);
            this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

        private void InitialGrid()
        {
            this.kdPointList.Columns[1].HeaderText = HRResource.GetResource("调查角度", "009039044791");
            this.kdPointList.Columns[2].HeaderText = HRResource.GetResource("反馈平均分", "009039044789");

            kdPointList.ShowKDGridFooter = false;
            
        }

        private void Init_HRPrint()
        {
            DataTable itemCategorySource = GetDataSource();
            this.QuestionItemList.DataSource = itemCategorySource;

            // This also covers an unresolved id, since GetDataSource then returns an empty table
            // with no rows. Response.End stops the rest of the page.
            if (itemCategorySource.Rows.Count < 1)
            {
                string strAlert = "<script>alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("选定的培训活动无培训调查记录，无法查看！", "009039044797") + "'); window.close();</script>";
                Response.Write(strAlert);
                Response.End();
            }

            //列名（题目内容）及列宽
            string header = "";
            string columnName = "";
            string width = "";
            // Builds pipe-separated header and width strings, with width set to 16 per character
            // of the column name. For columns "Q1" and "Score", header is "Q1|Score|" and width is
            // "32|80|".
            for (int i = 0; i < itemCategorySource.Columns.Count; i++)
            {
                columnName = itemCategorySource.Columns[i].ColumnName;
                header += columnName;
                header += "|";
                width += (columnName.Length * 16).ToString();
                width += "|";
            }


            this.QuestionItemList.ShowOrder = false;
            this.QuestionItemList.Tag = HRResource.GetResource("题目统计：", "009039044794");
            // HeaderText keeps the trailing pipe, while FieldText and ItemWidthText get it trimmed
            // below.
            this.QuestionItemList.HeaderText = header;
            // Guards Substring against a table with no columns; otherwise the last '|' is cut off,
            // so "Q1|Score|" becomes "Q1|Score".
            if (header.Length < 1)
            {
                this.QuestionItemList.FieldText = "";
            }
            else
            {
                this.QuestionItemList.FieldText = header.Substring(0, (header.Length - 1));
            }
            if (width.Length < 1)
            {
                this.QuestionItemList.ItemWidthText = "";
            }
            else
            {
                this.QuestionItemList.ItemWidthText = width.Substring(0, (width.Length - 1));
            }

        }

        private DataTable GetDataSource()
        {
            if (qiid.Value == null || qiid.Value == string.Empty)
            {
                return new DataTable();
            }

            return QuestionnaireInstance.GetQuestionItemStatList(qiid.Value);
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(QuestionnaireExport));
            MyBanner1.text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("问卷项目统计", "009039044787");

            if (!IsPostBack)
            {
                InitialGrid();

                try
                {
                    // An explicit qiid takes precedence; the activity lookup runs only when qiid
                    // is missing or empty.
                    if (Request["qiid"] != null && Request["qiid"] != string.Empty)
                    {
                        qiid.Value = Request["qiid"];
                    }
                    else if (Request["activityid"] != null && Request["classid"] != null)
                    {
                        // new Guid throws on malformed ids, and the catch below reports that.
                        // Guid.Empty from the lookup leaves qiid blank, which leads to the
                        // alert-and-close path.
                        Guid questiID = Kingdee.ERP.HRMS.BusinessFacade.TRSystem.ActivityQuestionnaire.GetActivityQuestionnaireID(new Guid(Request["activityid"].ToString()), new Guid(Request["classid"].ToString()));
                        if (questiID != Guid.Empty)
                        {
                            qiid.Value = questiID.ToString();
                        }
                    }

                    // DataBind raises kdPointList_GetDataSource, so qiid.Value must be set before
                    // this line.
                    this.kdPointList.DataBind();
                    Init_HRPrint();
                }
                catch (System.Exception err)
                {
                    // The warning includes err.StackTrace, not err.Message.
                    this.Page.RegisterClientScriptBlock(System.Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", "", HRResource.GetResource("操作失败！", "009039044790"), err.StackTrace));
                }
            }
        }

        private void kdPointList_GetDataSource(object sender, System.EventArgs e)
        {
            this.kdPointList.DataSource = kdPointList_DataSource();
            // Declares the "QuestionPointID" column as the grid row key.
            this.kdPointList.DataKeyField = "QuestionPointID";
        }

        protected DataTable kdPointList_DataSource()
        {
            if (qiid.Value == null || qiid.Value == string.Empty)
            {
                return new DataTable();
            }

            return QuestionnaireInstance.GetQuestPointAvgScore(qiid.Value);
        }

	}
}
