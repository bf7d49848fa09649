/*
 * Shows a spreadsheet-style grid for batch-editing the employee training records named by the
 * noteids query parameter, and writes the edits back. On the first load, Init_Spread sets the
 * columns, cell types and combo-box option lists and binds the rows from
 * EmpTrainNote.GetEmpTrainBatchNote. On save, the grid's changed rows arrive as XML in a hidden
 * field. DoSave, run through RunInTransaction, turns each changed row into one UPDATE statement
 * and updates the linked exam pass flag through ExamClass. It then sends all the statements as one
 * command. The grid is afterwards rebuilt from the database and a script reports success.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;

using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.BDSystem;
using Kingdee.HR.Base;

namespace HrWebUIV92.TRManage
{
	public class EmpTrainNoteBatchEdit : KDBasePage
	{
        protected Kingdee.Web.UI.WebControls.KDSpread KDSpread1;
        protected System.Web.UI.WebControls.Literal ltScript;
        protected System.Web.UI.WebControls.LinkButton lbnSave;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdChangeXML;

        /// <summary>
        /// 页面装载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(EmpTrainNoteBatchEdit));
            // The literal is cleared on every request so that a success script written by one save
            // does not run again on the next postback.
            ltScript.Text = "";
            if (!IsPostBack)
            {
                Init_Spread();
            }
        }

        #region Override Method
        override protected void OnInit(EventArgs e)
        {
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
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
            this.lbnSave.Click += new System.EventHandler(this.lbnSave_Click);
        }
        #endregion
        #region 初始化控件
        /// <summary>
        /// 初始化表格
        /// </summary>
        void Init_Spread()
        {
            //初始化表头
            KDSpread1.ExtentX = 1;
            KDSpread1.ExtentY = 28;
            //设置页面是从右面开始计算页面大小
            KDSpread1.Width = "100%";
            KDSpread1.Height = "100%";
            KDSpread1.ShowSerialColumn = true;
            KDSpread1.AllowSort = true;
            KDSpread1.ShowColHeaders = true;
            KDSpread1.CtrlID = "KDSpread1";

            // HeaderText, FieldText, CellTypes and ColsWidth are pipe lists matched by position,
            // so a column added to one must be added at the same place in all four. Columns of
            // width 0, such as ID, EmployeeID, ClassID and ExamClassID, stay in the row data that
            // DoSave reads but take up no space.
            DataTable dt = this.GetDataSources();
            //设置表格显示的字段
            KDSpread1.HeaderText = HRResource.GetResource("ID|EmployeeID|姓名|ClassID|课程编码|课程名称|课时|记录状态|ChannelID|渠道名称|渠道类型|TeacherID|讲师编码|讲师姓名|培训类型ID|培训类型|课程性质ID|课程性质|ExamClassID|培训考试|考试分数|考分等级|是否通过|培训地点|开始日期|开始时间|结束日期|结束时间|是否请假|是否有证书|是否有合同|能力评价|备注|填写日期|课程类别编码|课程类别名称|活动名称|活动状态|培训内容|培训目的|员工类别|入司日期|入职日期|职务|职务类型|职位|所属组织单元",
                                            "009039044474");
            //字段的文本显示
            KDSpread1.FieldText = "ID|EmployeeID|EmployeeName|ClassID|ClassCode|ClassName|ClassHours|NoteStatus|ChannelID|ChannelName|ChannelTypeName|TeacherID|TeacherCode|TeacherName|BaseTrainClassID|BaseTrainClassName|BaseTypeID|BaseTypeName|ExamClassID|ExamPaperName|ExamMark|ExamMarkGrade|IsPass|TrainPlace|FinalStartDate|FinalStartTime|FinalEndDate|FinalEndTime|TrainAttendence|HasCertificate|HasContract|AbilityAppraisal|Remark|WDate|ClassTypeCode|ClassTypeName|ActivityName|ActivityStatus|ClassContent|ClassAim|EmpType|EnterDate|InPositiondate|JobName|JobCategotyName|PositionName|UnitName";
            //该单元格的类型
            KDSpread1.CellTypes = "ID|EmployeeID|EmployeeName|ClassID|ClassCode|ClassName|ClassHours=Number|NoteStatus=ComboBox|ChannelID|ChannelName|ChannelTypeName|TeacherID|TeacherCode|TeacherName|BaseTrainClassID|BaseTrainClassName|BaseTypeID|BaseTypeName|ExamClassID|ExamPaperName|ExamMark=Number|ExamMarkGrade=ComboBox|IsPass=ComboBox|TrainPlace|FinalStartDate=Date|FinalStartTime=Time|FinalEndDate=Date|FinalEndTime=Time|TrainAttendence=ComboBox|HasCertificate=ComboBox|HasContract=ComboBox|AbilityAppraisal|Remark|WDate=Date|ClassTypeCode|ClassTypeName|ActivityName|ActivityStatus=int|ClassContent|ClassAim|EmpType|EnterDate=Date|InPositiondate=Date|JobName|JobCategotyName|PositionName|UnitName";
            //该列的默认宽度
            KDSpread1.ColsWidth = "0|0|10|0|10|10|10|10|0|10|10|0|10|10|0|12|0|10|0|10|10|10|10|10|10|10|10|10|10|10|10|10|10|10|10|10|20|10|10|20|10|10|10|10|10|10|30";

            // Each entry has the form Field=xml, and entries are joined by '^'. Every field named
            // here is a ComboBox cell type above. The option values chosen here are the raw values
            // DoSave reads later: 0/1 for the yes/no columns, 0–2 for NoteStatus, and -1/0/1 for
            // IsPass.
            KDSpread1.ComboBoxDataSource_Str = "ExamMarkGrade=" + this.GetExamMarkGradeDataXML()
                    + "^HasCertificate=" + this.GetBoolDDLXML()
                    + "^HasContract=" + this.GetBoolDDLXML()
                    + "^TrainAttendence=" + this.GetBoolDDLXML()
                    + "^IsPass=" + this.GetIsPassDDLXML()
                    + "^NoteStatus=" + this.GetNoteStatusDDLXML();
            // The data source is assigned only after the layout and option lists have been set.
            KDSpread1.DataSource = dt;
        }


        /// <summary>
        /// 获取考分等级数据xml
        /// </summary>
        /// <returns></returns>
        private string GetExamMarkGradeDataXML()
        {
            DataTable dtGrade = OnLineExam.GetScoreGradeCode();
            // The list starts with a blank-named option of value -1 so that a grade can be left
            // unset. After it comes one option per grade row, with Description as the shown name
            // and Code as the stored value.
            string cb = "<SPComboBox><Items><Name></Name><Value>-1</Value></Items>";
            foreach (DataRow dr in dtGrade.Rows)
            {
                cb += "<Items><Name>" + dr["Description"].ToString() + "</Name><Value>" + dr["Code"].ToString() + "</Value></Items>";
            }
            cb += "</SPComboBox>";
            return cb;
        }

        /// <summary>
        /// 获取是否的数据源列表的XML
        /// </summary>
        /// <returns></returns>
        private string GetBoolDDLXML()
        {
            string strCB = "";

            // Yes/no lists offer only 0 (no) and 1 (yes), with no blank option. This matters
            // because DoSave passes these columns straight to SqlNumber.
            strCB = "<SPComboBox><Items><Name>" + HRResource.GetResource("否", "009039044468") + "</Name><Value>0</Value></Items><Items><Name>" + HRResource.GetResource("是", "009039044467") + "</Name><Value>1</Value></Items></SPComboBox>";

            return strCB;
        }

        /// <summary>
        /// 获取 记录状态 的数据源列表的XML
        /// </summary>
        /// <returns></returns>
        private string GetNoteStatusDDLXML()
        {
            string strCB = "";

            // Record status options are 0 not started, 1 in progress and 2 finished, stored in
            // NoteStatus.
            strCB = "<SPComboBox><Items><Name>" + HRResource.GetResource("未开始", "009039044471") + "</Name><Value>0</Value></Items><Items><Name>" + HRResource.GetResource("进行中", "009039044472") + "</Name><Value>1</Value></Items><Items><Name>" + HRResource.GetResource("已完成", "009039044473") + "</Name><Value>2</Value></Items></SPComboBox>";
            return strCB;
        }

        /// <summary>
        /// 获取 是否通过培训考试 的数据源列表的XML
        /// </summary>
        /// <returns></returns>
        private string GetIsPassDDLXML()
        {
            string strCB = "";

            // The blank option here carries -1. DoSave treats only an empty cell as unset, so -1
            // is written to FIsPass and to ExamClass like any other value.
            strCB = "<SPComboBox><Items><Name></Name><Value>-1</Value></Items><Items><Name>" + HRResource.GetResource("未通过", "009039044470") + "</Name><Value>0</Value></Items><Items><Name>" + HRResource.GetResource("通过", "009039044469") + "</Name><Value>1</Value></Items></SPComboBox>";

            return strCB;
        }

        /// <summary>
        /// 获取需要编辑的数据源
        /// </summary>
        /// <returns></returns>
        private DataTable GetDataSources()
        {
            // The noteids value is passed on unchanged; which rows appear and in what order is
            // decided by GetEmpTrainBatchNote.
            string strNoteIDs = Request["noteids"];
            return EmpTrainNote.GetEmpTrainBatchNote(strNoteIDs);
        }
        #endregion

        #region 保存
        private void lbnSave_Click(object sender, System.EventArgs e)
        {
            try
            {
                // DoSave is run through RunInTransaction rather than called directly. If it
                // throws, the grid reload and the success script below are skipped and the catch
                // shows the message.
                RunInTransaction fire = new RunInTransaction();
                RunInTransactionDelegate work = null;
                work = new RunInTransactionDelegate(DoSave);
                fire.Run(work);
                // The grid is rebuilt from the database so it shows the stored values and starts
                // from an empty change set.
                Init_Spread();


                ltScript.Text = "pageReturnValue = 'saved';alert('" + HRResource.GetResource("保存成功!", "009039044465") + "');";
            }
            catch (Exception ex)
            {

                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), Kingdee.ERP.HRMS.SystemFrameworks.ShowMessage.ShowMsg("warn", HRResource.GetResource("操作失败!", "009039044466"), ex.Message));

            }
        }

        /// <summary>
        /// Returns true when DateTime.Parse accepts the text in the current culture; any exception
        /// gives false.
        /// </summary>
        private bool CheckDateTime(string dateTime)
        {
            try
            {
                DateTime.Parse(dateTime);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 转换为SQL数值文本
        /// </summary>
        private static string SqlNumber(object value)
        {
            // Parses the trimmed text with the Number style in the invariant culture, so "
            // 1,234.50 " becomes "1234.50". Empty or non-numeric text, including a DBNull cell,
            // throws a FormatException carrying the raw text.
            decimal number;
            if (!decimal.TryParse(value.ToString().Trim(), System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out number))
            {
                throw new FormatException(value.ToString());
            }
            return number.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 转换为SQL字符串文本
        /// </summary>
        private static string SqlText(object value)
        {
            // Doubles every single quote so the text can sit inside a quoted SQL literal; for
            // example, it's becomes it''s.
            return value.ToString().Replace("'", "''");
        }

        private void DoSave()
        {
            // An empty change XML means nothing was edited, so no SQL runs and no ExamClass is
            // touched.
            if (hdChangeXML.Value.Trim() != "")
            {
                System.Xml.XmlDocument xmlParser = new System.Xml.XmlDocument();
                // With no resolver, the parser fetches no external DTDs or entities while loading
                // the posted XML.
                xmlParser.XmlResolver = null;
                xmlParser.LoadXml(hdChangeXML.Value);//初始化解析器
                // The rows of this table are read below by the grid's FieldText names, such as
                // ClassHours and IsPass.
                DataTable ChangedDT = KDSpread.GetDataTableByChangedXmlDoc(xmlParser);


                String strSQL = "";
                System.Text.StringBuilder strSQL2 = new System.Text.StringBuilder();

                foreach (DataRow dr in ChangedDT.Rows)
                {
                    //2007-7-12 更新培训课程--使用语句拼sql方式。。
                    strSQL2.Append("UPDATE HR_TR_EmpTrainNote SET ");
                    // ClassHours, NoteStatus, ExamMark, HasCertificate, HasContract and
                    // TrainAttendence always go through SqlNumber. An empty value in any of them
                    // throws, and no UPDATE runs, because the batch is executed only after the
                    // loop.
                    strSQL2.Append(" ClassHours=" + SqlNumber(dr["ClassHours"]));
                    strSQL2.Append(", NoteStatus=" + SqlNumber(dr["NoteStatus"]));
                    // The optional ids are written only when non-empty; an empty cell leaves the
                    // stored column as it was.
                    if (dr["ChannelID"].ToString() != "")
                    {
                        strSQL2.Append(", ChannelID='" + SqlText(dr["ChannelID"]) + "'");
                    }
                    if (dr["TeacherID"].ToString() != "")
                    {
                        strSQL2.Append(", TeacherID='" + SqlText(dr["TeacherID"]) + "'");
                    }
                    if (dr["BaseTrainClassID"].ToString() != "")
                    {
                        strSQL2.Append(", BaseTrainClassID='" + SqlText(dr["BaseTrainClassID"]) + "'");
                    }
                    if (dr["BaseTypeID"].ToString() != "")
                    {
                        strSQL2.Append(", BaseTypeID='" + SqlText(dr["BaseTypeID"]) + "'");
                    }
                    // Free-text columns are quoted inline the same way SqlText does it. Grid names
                    // differ from table columns here: ExamMark goes to ExamPoint and ExamMarkGrade
                    // goes to ExamCode.
                    strSQL2.Append(", ExamPaperName='" + dr["ExamPaperName"].ToString().Replace("'", "''") + "'");
                    strSQL2.Append(", ExamPoint=" + SqlNumber(dr["ExamMark"]));

                    if (dr["ExamMarkGrade"].ToString() != "")
                    {
                        strSQL2.Append(", ExamCode='" + SqlText(dr["ExamMarkGrade"]) + "'");
                    }
                    if (dr["IsPass"].ToString() != "")
                    {
                        strSQL2.Append(", FIsPass=" + SqlNumber(dr["IsPass"]));
                    }
                    // The date and time cells are joined with a space, so date D and time T are
                    // written as 'D T' to StartDate, and likewise to EndDate.
                    strSQL2.Append(", StartDate='" + SqlText(dr["FinalStartDate"]) + " " + SqlText(dr["FinalStartTime"]) + "'");
                    strSQL2.Append(", EndDate='" + SqlText(dr["FinalEndDate"]) + " " + SqlText(dr["FinalEndTime"]) + "'");
                    strSQL2.Append(", AbilityAppraisal='" + dr["AbilityAppraisal"].ToString().Replace("'", "''") + "'");
                    strSQL2.Append(", FIsClassHasCertificate=" + SqlNumber(dr["HasCertificate"]));
                    strSQL2.Append(", FIsClassHasContract=" + SqlNumber(dr["HasContract"]));
                    strSQL2.Append(", HasAttended=" + SqlNumber(dr["TrainAttendence"]));
                    strSQL2.Append(", TrainPlace='" + dr["TrainPlace"].ToString().Replace("'", "''") + "'");
                    strSQL2.Append(", Remark='" + dr["Remark"].ToString().Replace("'", "''") + "'");
                    // A WDate equal to this sentinel text counts as empty, and WriteDate is then
                    // left unchanged.
                    if (dr["WDate"].ToString() != "1900-01-01")//不为空的时候才更新时间
                    {
                        strSQL2.Append(", WriteDate='" + SqlText(dr["WDate"]) + "'");
                    }
                    //更新主键
                    strSQL2.Append(" WHERE ID ='" + SqlText(dr["ID"]) + "'");

                    // Each statement ends with a newline, so the builder holds one UPDATE per
                    // changed row, and all of them are sent in a single RunCommand.
                    strSQL2.Append("\n");

                    //更新是否通过考试
                    if (dr["ExamClassID"] != null && dr["ExamClassID"].ToString() != "" && dr["IsPass"].ToString().Trim() != "")
                    {
                        int isPass = int.Parse(dr["IsPass"].ToString().Trim());
                        ExamClass ec = new ExamClass(new Guid(dr["ExamClassID"].ToString()));
                        ec.IsPass = isPass;
                        ec.Save();
                    }
                }

                // The batch text is assembled only after every row has been processed, including
                // its ExamClass save.
                strSQL = strSQL2.ToString();
                //使用一句SQL批量更新
                DbUtils.RunCommand(strSQL);
            }
        }
        #endregion
    }
}
