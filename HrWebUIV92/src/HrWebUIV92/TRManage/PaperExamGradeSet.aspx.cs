/*
 * Edits the score grades for one paper instance, where each grade has an upper and lower score
 * bound shown in an XML-driven grid. On first load Page_Load stores the instance ID in a hidden
 * field and shows the paper's name, total and average score. InitKDXGrid then fills the grid from
 * the grades already saved for that instance or, when none exist, from the list of grade codes
 * with blank bounds. On OK, SetPaperScoreGrade reads the grid's XML back into three parallel lists
 * and saves them, run through RunInTransaction. The window then closes through a script in
 * ltscript, or an error message is shown.
 */
using System;
using System.Xml;
using System.Data;
using Kingdee.HR.Base;
using System.Collections;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;


namespace HrWebUIV92.TRManage
{
	/// <summary>
	/// 培训工作管理
	/// </summary>
	public class PaperExamGradeSet : KDBasePage
	{
		#region 查询方法
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgCancel;
		protected Kingdee.ERP.Web.UI.WebControls.KDXGrid KDXGrid1;
		protected System.Web.UI.WebControls.TextBox papername;
		protected System.Web.UI.WebControls.TextBox paperscore;
		protected System.Web.UI.WebControls.TextBox paperavgscore;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnOK;
		/// <summary>
		/// Holds the paper instance ID across postbacks; InitKDXGrid and SetPaperScoreGrade both
		/// parse it as a Guid.
		/// </summary>
		protected HtmlInputHidden pid;
		protected Literal ltscript;
		/// <summary>
		/// Copy of the paper's total score, sent to the browser in a hidden input.
		/// </summary>
		protected HtmlInputHidden pscore;
		protected HRMSUIV92.UserControls.framebase MyBanner1;
		
		#region 表头
		private void InitialXGrid()
		{
			// Column order is grade, upper bound, lower bound, matching the three cells per row
			// built in InitKDXGrid and read back in SetPaperScoreGrade.
			this.KDXGrid1.Headers[0].Columns[0].Caption = HRResource.GetResource("等级","009039044660");
			this.KDXGrid1.Headers[0].Columns[1].Caption = HRResource.GetResource("上限分数","009039044676");
			this.KDXGrid1.Headers[0].Columns[2].Caption = HRResource.GetResource("下限分数","009039044677");
		}

		#endregion
		#region 查询
        
		private void Page_Load(object sender, System.EventArgs e)
		{
			PrepareResources(typeof(PaperExamGradeSet));
			MyBanner1.text = HRResource.GetResource("考试等级设置","009039044673");
			// 在此处放置用户代码以初始化页面
			if (!IsPostBack)
			{	
				this.InitialXGrid();
				// Must be set before InitKDXGrid reads it; paperinstanceid and paperid must both
				// be present valid GUIDs, or the parsing on the following lines throws.
				this.pid.Value = Request["paperinstanceid"];
                Guid paperinstanceid = new Guid(Request["paperinstanceid"].ToString());
                string paperid = Request["paperid"];
				Paper p = new Paper(new Guid(paperid));
				this.InitKDXGrid();
				papername.Text = p.Name.ToString();
				paperscore.Text = p.TotalScore.ToString();
				this.pscore.Value= p.TotalScore.ToString();
                // "F" gives fixed-point text with the current culture's default number of
                // decimals, two in many cultures, so 78.5 shows as "78.50".
                paperavgscore.Text = OnLineExam.GetPaperAverScore(paperinstanceid).ToString("F");
	        }
		}
		#endregion
		#region 数据来源

		private void InitKDXGrid()
		{
			// Template whose @@rows placeholder the branches below replace with ROW elements of
			// three CELL elements each.
			string sDataXML = @"<DATA>
				<ROWGROUP>
					@@rows
   				</ROWGROUP>
				<FUNCGROUP>		
				</FUNCGROUP>
			</DATA>
			";
			// pid holds the paper instance ID, so saved grades are looked up per instance.
			Guid paperid =new Guid(this.pid.Value);
             DataTable dtPaperGrade =OnLineExam.GetPaperGrade(paperid);
            System.Text.StringBuilder sbRows;
            int i;
            // Saved grades take precedence; the fallback branch is used only when this instance
            // has no grade rows yet.
            if (dtPaperGrade.Rows.Count > 0)
            {
                sbRows = new System.Text.StringBuilder();
                for (i = 0; i < dtPaperGrade.Rows.Count; i++)
                {
                    // The first cell shows gradename and carries gradecode as its value;
                    // SetPaperScoreGrade reads that value back as the grade key.
                    sbRows.Append("<ROW><CELL text='" + dtPaperGrade.Rows[i]["gradename"].ToString() + "' value='" + dtPaperGrade.Rows[i]["gradecode"].ToString() + "' tag=''></CELL>");					
                    // Scores pass through float.Parse before being written, so a stored 90.00
                    // appears as 90.
                    sbRows.Append("<CELL text='" + float.Parse(dtPaperGrade.Rows[i]["uscore"].ToString()) + "' value='" + float.Parse(dtPaperGrade.Rows[i]["uscore"].ToString()) + "' tag=''></CELL>");					
                    sbRows.Append("<CELL text='" + float.Parse(dtPaperGrade.Rows[i]["dscore"].ToString()) + "' value='" + float.Parse(dtPaperGrade.Rows[i]["dscore"].ToString()) + "' tag=''></CELL>");
                    sbRows.Append("</ROW>");
                }
                sDataXML = sDataXML.Replace("@@rows", sbRows.ToString());
                KDXGrid1.DataXml = sDataXML;
            }
            else
            {
                DataTable dt = OnLineExam.GetScoreGradeCode();
                System.Text.StringBuilder sbLRows;
                int j;
                sbLRows = new System.Text.StringBuilder();
                for (j = 0; j < dt.Rows.Count; j++)
                {
                    // Each grade code becomes a row with blank bound cells; those must be filled
                    // before saving, since SetPaperScoreGrade parses them as decimals.
                    sbLRows.Append("<ROW><CELL text='" + dt.Rows[j]["Description"].ToString() + "' value='" + dt.Rows[j]["Code"].ToString() + "' tag=''></CELL>");
                    sbLRows.Append("<CELL text='' value='' tag=''></CELL>");
                    sbLRows.Append("<CELL text='' value='' tag=''></CELL>");
                    sbLRows.Append("</ROW>");
                }
                sDataXML = sDataXML.Replace("@@rows", sbLRows.ToString());
                KDXGrid1.DataXml = sDataXML;
            }
		}
		#endregion
		#region 组织Web窗口事件代码
        protected void btnOK_Click(object sender, System.EventArgs e)
        {
            try
            {
                // SetPaperScoreGrade runs as a delegate under RunInTransaction, so both saves it
                // makes go through one Run call; closewindow is reached only if Run returns
                // without throwing.
                RunInTransaction rt = new RunInTransaction();
                RunInTransactionDelegate tdelegate = new RunInTransactionDelegate(this.SetPaperScoreGrade);
                rt.Run(tdelegate);
                this.closewindow();
            }
            catch (Exception ec)
            {
                // Any exception, including a FormatException from an empty or non-numeric score
                // cell, is shown with its message and the window stays open.
                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", HRResource.GetResource("操作失败!", "009039044445"), ec.Message));
            }
        }

        protected void SetPaperScoreGrade()
        {
            // Reads the grid's current DataXml, expected in the DATA/ROWGROUP/ROW/CELL shape that
            // InitKDXGrid builds.
            string sXmlValue = this.KDXGrid1.DataXml;
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(sXmlValue);
            XmlNode rowsGroupNode = doc.SelectSingleNode("DATA/ROWGROUP");
            XmlNodeList cellsNodeList = rowsGroupNode.ChildNodes;
            XmlNodeList RowCells;
            int iRowIndex = 0;
            ArrayList grades = new ArrayList();
            ArrayList uscores = new ArrayList();
            ArrayList dscores = new ArrayList();	
            // The three lists stay index-aligned, so entry i of grades, uscores and dscores all
            // come from row i; bounds are taken from each cell's text attribute, the grade from
            // the first cell's value attribute.
            foreach (XmlNode Row in cellsNodeList)
            {
                RowCells = Row.ChildNodes;
                grades.Add(RowCells[0].Attributes["value"].Value.ToString().Trim());
                uscores.Add(Decimal.Parse(RowCells[1].Attributes["text"].Value));
                dscores.Add(Decimal.Parse(RowCells[2].Attributes["text"].Value));
                iRowIndex++;
            }
            // Both calls receive the same instance ID and the same three lists, in the order
            // uscores, dscores, grades.
            OnLineExam.SetPaperScoreGrade(new Guid(this.pid.Value), uscores, dscores,grades);
            OnLineExam.SetPaperEmpGrade(new Guid(this.pid.Value), uscores,dscores,grades);
        }
		/// <summary>
		///关闭
		/// </summary>
		private void closewindow()
		{
			// Tells the opener the dialog succeeded and closes the window.
			this.ltscript.Text = "pagereturnvalue=true;window.close();";
		}
		#endregion
		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			this.Load += new System.EventHandler(this.Page_Load);
            this.imgCancel.Text = HRResource.GetResource("取消", "009039044262");
            this.btnOK.Text = HRResource.GetResource("确定", "009039044261");
		}
		#endregion
		#endregion

	}
}
