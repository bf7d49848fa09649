/*
 * Edits the score grade bands for one questionnaire instance, each band holding a name, an upper
 * score and a lower score. The instance comes from the qinstanceid query value. On the first load
 * it fills the read-only summary boxes and renders a KDXGrid from XML: existing grades first, then
 * blank rows up to six. hdAction records whether grades already existed. On OK, SetGrade is run
 * through RunInTransaction; it reads the grid XML back and builds one SQL batch that deletes the
 * old grades (update case only) and inserts each complete numeric row. Success sets script to
 * close the window with a true return value, and failure shows a warning.
 */
using System;
using System.Data;
using System.Globalization;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Xml;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.ERP.HRMS.SystemFrameworks;

namespace HrWebUIV92.TRManage
{
	public class QuestionnaireGradeSet : Kingdee.HR.Base.KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgCancel;
        protected Kingdee.ERP.Web.UI.WebControls.KDXGrid KDXGrid1;
        protected TextBox txtName;
        protected TextBox txtTotalScore;
        protected TextBox txtAvgScore;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnOK;
        protected HtmlInputHidden pid;
        protected System.Web.UI.WebControls.Literal ltscript;
        /// <summary>
        /// "update" or "insert", written in InitKDXGrid and read on postback by SetGrade to decide
        /// whether existing grades are deleted first.
        /// </summary>
        protected HtmlInputHidden hdAction;
        protected HRMSUIV92.UserControls.framebase MyBanner1;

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
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            this.imgCancel.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消","009039044262");
            this.btnOK.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定","009039044261");
		}
		#endregion


        private void InitXGridHeaders()
        {
            KDXGrid1.Headers[0].Columns[0].Caption = HRResource.GetResource("等级", "009039044660");
            KDXGrid1.Headers[0].Columns[1].Caption = HRResource.GetResource("上限分数","009039044676");
            KDXGrid1.Headers[0].Columns[2].Caption = HRResource.GetResource("下限分数","009039044677");

        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(QuestionnaireGradeSet));
            MyBanner1.text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("题目分数等级设置", "009039044821");

            if (!IsPostBack)
            {
                InitXGridHeaders();

                ShowInforText();
                InitKDXGrid();
            }
        }

        private void ShowInforText()
        {
            string qnInstanceId = "";
            // Only a value longer than 12 characters is used here, while InitKDXGrid and SetGrade
            // reject values shorter than 12.
            if (Request["qinstanceid"] != null
                && Request["qinstanceid"].Length > 12)
            {
                qnInstanceId = Request["qinstanceid"];
            }

            if (qnInstanceId.Length > 12)
            {
                // new Guid throws on malformed text, and Page_Load has no catch around it.
                QuestionnaireInstance questionnaire = new QuestionnaireInstance(new Guid(qnInstanceId));
                txtName.Text = questionnaire.Name;
                txtTotalScore.Text = questionnaire.QnTotalScore.ToString();
                txtAvgScore.Text = QuestionnaireInstance.GetAvgScore(qnInstanceId);
            }

        }

        private void InitKDXGrid()
        {
            if (Request["qinstanceid"] == null
                || Request["qinstanceid"].Length < 12)
            {
                return;
            }

            //需要刷新的行数 默认为从现有数据开始，数据不足6行的补满行数
            string gridXml = @"<DATA>
				<ROWGROUP>
					@@rows
   				</ROWGROUP>
				<FUNCGROUP>		
				</FUNCGROUP>
			</DATA>
			";

            // The raw query value is passed through unparsed.
            DataTable gradeTable = QuestionnaireInstance.GetGradeList(Request["qinstanceid"]);

            StringBuilder sb = new StringBuilder();
            if (gradeTable.Rows.Count > 0)
            {                
                // Existing grades mean SetGrade will delete them before inserting the grid rows.
                hdAction.Value = "update";
                for (int i = 0; i < gradeTable.Rows.Count; i++)
                {
                    // Names are escaped for XML attributes. Scores are parsed with float.Parse in
                    // the current culture and written back in the same culture.
                    sb.Append("<ROW><CELL text='" + XmlUtils.ConvertXmlTag(gradeTable.Rows[i]["Name"].ToString())
                        + "' value='" + XmlUtils.ConvertXmlTag(gradeTable.Rows[i]["Name"].ToString())
                        + "' tag=''></CELL>");
                    sb.Append("<CELL text='" + float.Parse(gradeTable.Rows[i]["UpScore"].ToString())
                        + "' value='" + float.Parse(gradeTable.Rows[i]["UpScore"].ToString())
                        + "' tag=''></CELL>");
                    sb.Append("<CELL text='" + float.Parse(gradeTable.Rows[i]["DownScore"].ToString())
                        + "' value='" + float.Parse(gradeTable.Rows[i]["DownScore"].ToString())
                        + "' tag=''></CELL>");
                    sb.Append("</ROW>");
                }
            }
            else {
                hdAction.Value = "insert";
            }
                        
            // Pads the grid to six rows. With 2 grades, 4 blank rows are added; with 6 or more,
            // remainRows is zero or negative, so the loop adds none.
            int remainRows = 6 - gradeTable.Rows.Count;
            for (int i = 0; i < remainRows; i++)
            {
                sb.Append("<ROW><CELL text='' value='' tag=''></CELL>");
                sb.Append("<CELL text='' value='' tag=''></CELL>");
                sb.Append("<CELL text='' value='' tag=''></CELL>");
                sb.Append("</ROW>");
            }
            
            gridXml = gridXml.Replace("@@rows", sb.ToString());

            KDXGrid1.DataXml = gridXml;


        }

        protected void btnOK_Click(object sender, System.EventArgs e)
        {
            try
            {
                // SetGrade is handed to RunInTransaction as a delegate. closewindow runs only if
                // Run did not throw.
                RunInTransaction runSetGrade = new RunInTransaction();
                RunInTransactionDelegate delegateSetGrade = new RunInTransactionDelegate(SetGrade);
                runSetGrade.Run(delegateSetGrade);

                closewindow();
            }
            catch (System.Exception err)
            {
                // Shows err.Message in a warning and leaves the window open.
                this.Page.RegisterClientScriptBlock(System.Guid.NewGuid().ToString(),
                    ShowMessage.ShowMsg("warn", HRResource.GetResource("操作失败!", "009039044445"), err.Message));
            }

        }

        /// <summary>
        /// 设置答题卡等级
        /// </summary>
        protected void SetGrade()
        {
            if (Request["qinstanceid"] == null
                || Request["qinstanceid"].Length < 12)
            {
                return;
            }

            // DataXml on postback holds the grid as edited in the browser, in the same
            // DATA/ROWGROUP/ROW/CELL shape InitKDXGrid produced.
            string gradeXml = KDXGrid1.DataXml;

            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            // With no resolver, LoadXml fetches no external DTDs or entities.
            doc.XmlResolver = null;
            doc.LoadXml(gradeXml);

            // If ROWGROUP is missing, rowGroupNode is null and the next line throws; btnOK_Click
            // catches that.
            System.Xml.XmlNode rowGroupNode = doc.SelectSingleNode("DATA/ROWGROUP");
            System.Xml.XmlNodeList rowNodeList = rowGroupNode.ChildNodes;

            System.Xml.XmlNodeList cellNodeList;
            StringBuilder sb = new StringBuilder();
            string gName;
            string gUpScore;
            string gDownScore;
            double upScore;
            double downScore;

            string qnInstanceId = Request["qinstanceid"];
            Guid qnInstanceGuid;
            // Re-parsing and using the canonical Guid string means only a well-formed Guid is ever
            // put into the SQL text.
            if (!Guid.TryParse(qnInstanceId, out qnInstanceGuid))
            {
                return;
            }
            qnInstanceId = qnInstanceGuid.ToString();

            // The delete is placed first in the same batch as the inserts. If every row is then
            // skipped, the batch still deletes, which clears all grades.
            if (hdAction.Value == "update")
            {
                sb.Append("delete HR_TR_QuestionnaireGradeSet where QnInstanceID='"
                    + qnInstanceId + "';");
            }

            foreach (System.Xml.XmlNode rowNode in rowNodeList)
            {
                cellNodeList = rowNode.ChildNodes;

                //修补姓名输入错误
                gName = cellNodeList[0].Attributes["text"].Value.ToString().Trim();
                // '|' is replaced by '-' in grade names.
                gName = gName.Replace("|", "-");
                gUpScore = cellNodeList[1].Attributes["text"].Value;
                gDownScore = cellNodeList[2].Attributes["text"].Value;

                // Rows with any blank cell or a non-numeric score are skipped silently. Parsing is
                // culture-invariant and allows no thousands separators, so "85.5" is accepted and
                // "85,5" is not.
                if (gName.Length > 0 && gUpScore.Length > 0 && gDownScore.Length > 0
                    && double.TryParse(gUpScore, NumberStyles.Float, CultureInfo.InvariantCulture, out upScore)
                    && double.TryParse(gDownScore, NumberStyles.Float, CultureInfo.InvariantCulture, out downScore))
                {

                    sb.Append(@"insert into HR_TR_QuestionnaireGradeSet (Name,UpScore,DownScore,QnInstanceID) values(");                    
                    // Single quotes are doubled to stay inside the string literal; the N prefix
                    // keeps Unicode names.
                    sb.Append("N'" + gName.Replace("'", "''") + "',");
                    // Invariant formatting always writes '.' as the decimal separator, for example
                    // 85.5.
                    sb.Append(upScore.ToString(CultureInfo.InvariantCulture) + ",");
                    sb.Append(downScore.ToString(CultureInfo.InvariantCulture) + ",");
                    sb.Append("'" + qnInstanceId + "'");
                    sb.Append(");");
                }
            }


            string sqlStr = sb.ToString();
            // An empty batch, meaning an insert case with no valid rows, is not executed.
            if (sqlStr.Length > 3)
            {
                QuestionnaireInstance.ExecuteSQL(sqlStr);

            }

        }

        private void closewindow()
        {
            // Script text for the literal: it sets pagereturnvalue to true and closes the window.
            ltscript.Text = "pagereturnvalue=true;window.close();";
        }

	}
}
