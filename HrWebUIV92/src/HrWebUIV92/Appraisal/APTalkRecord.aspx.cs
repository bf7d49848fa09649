/*
 * Shows and saves the appraisal talk record of one appraisee for one gather period. On first load,
 * InitPage reads the appraisee and period ids from the query string and lets only the appraisee, a
 * participant in that period, or a viewer who lists the appraisee among their performers go on. It
 * then loads any stored record into private strings, loads the configured items, and builds the
 * title, employee, record and last-save rows into tbTalkRecord. Each text area or sign input it
 * renders is noted in ElementList, kept in ViewState. On save, only fields found in ElementList
 * are copied from the posted hidden inputs, into a new record or the stored one, and the page is
 * then rebuilt.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;

namespace HrWebUIV92.Appraisal
{
	/// <summary>
	/// Keeps its ids in ViewState so they survive from the first render to the save postback, when
	/// InitPage has not run again.
	/// </summary>
	public class APTalkRecord : KDBasePage
	{
        public APTalkRecord()
        {
        }
        /// <summary>
        /// Returns Guid.Empty until InitPage parses the id from the query string, so later code
        /// never sees null.
        /// </summary>
        protected Guid GatherPeriodId
        {
            get
            {
                if (this.ViewState["GatherPeriodId"] != null)
                    return (Guid)this.ViewState["GatherPeriodId"];
                return Guid.Empty;
            }
            set { this.ViewState["GatherPeriodId"] = value; }
        }

        /// <summary>
        /// Set from the query string by InitPage and reset to Guid.Empty when the access check
        /// fails. Save uses it as the record's owner and to decide which signature the user may
        /// write.
        /// </summary>
        protected Guid PerformerId
        {
            get
            {
                if (this.ViewState["PerformerId"] != null)
                    return (Guid)this.ViewState["PerformerId"];
                return Guid.Empty;
            }
            set { this.ViewState["PerformerId"] = value; }
        }

        /// <summary>
        /// Guid.Empty means no record is stored yet, and lbnSave_Click then inserts rather than
        /// updates. GetTalkingRecordInfo sets it when a record is found.
        /// </summary>
        protected Guid TalkingRecordID
        {
            get
            {
                if (this.ViewState["TalkingRecordID"] != null)
                    return (Guid)this.ViewState["TalkingRecordID"];
                return Guid.Empty;
            }
            set { this.ViewState["TalkingRecordID"] = value; }
        }

        protected System.Web.UI.WebControls.Literal ltscript;
		protected System.Web.UI.HtmlControls.HtmlTable tbTalkRecord;
        /// <summary>
        /// These strings hold the stored record's values for the request that builds the page. They
        /// stay empty when no record exists, so the text areas, inputs and date cells render blank.
        /// </summary>
        private string _shortcoming = "";
        private string _measure = "";
        private string _support = "";
        private string _remark = "";
        private string _selfSign = "";
        private string _seniorSign = "";
        private string _lastSaveInfo = "";
        private string _selfSignDate = "";
        private string _seniorSignDate = "";

        /// <summary>
        /// These hidden inputs carry posted values back to the server. The insert and update
        /// methods read them, but only for fields whose marker is in ElementList.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSelfSign;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSeniorSign;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdshortComing;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdMeasure;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSupport;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdRemark;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdEmployeeCode;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdEmployeeJob;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSuperiorPosition;

        #region 人员配置项


        /// <summary>
        /// Each marker is used twice: as the client id of a rendered text area, input or date cell,
        /// and as the key stored in ElementList to show that the field was on the page.
        /// </summary>
        private const string _markShortComing = "txrshortComing";
        private const string _markMeasure = "txrMeasure";
        private const string _markSupport = "txrSupport";
        private const string _markRemark = "txrRemark";
        private const string _markSelfSign = "txrSelfSign";
        private const string _markSelfSignDate = "tdSelfSignDate";
        private const string _markSeniorSignDate = "tdSeniorSignDate";
        private const string _markSeniorSign = "txrSeniorSign";

        /// <summary>
        /// Cell ids for the employee part, chosen by GetCellIdByItemData from a configured item's
        /// id and also collected into MartEmployeeInfos.
        /// </summary>
        protected const string MarkEmployeeName = "tdEmployeeName";
        protected const string MarkEmployeeCode = "tdEmployeeCode";
        protected const string MarkEmployeeDepartment = "tdEmployeeDepartment";
        protected const string MarkEmployeePosition = "tdEmployeePosition";

        protected const string MarkEmployeeJob = "tdEmployeeJob";
        protected const string MarkSuperiorName = "tdSuperiorName";
        protected const string MarkSuperiorPosition = "tdSuperiorPosition";

        #endregion

        protected System.Web.UI.WebControls.LinkButton lbnSave;
		protected APConfigureItemTalkRecordCollection ItemTalkRecordCollection;

        #region ElementList
        /// <summary>
        /// The getter hands back a fresh, unstored list when ViewState holds none, so items added
        /// to it would be lost. InitPage therefore stores a new list first. Later Add calls then
        /// change the list that ViewState keeps, and save reads that list on postback.
        /// </summary>
        private System.Collections.ArrayList ElementList
        {
            get
            {
                if (this.ViewState["ElementList"] != null)
                    return (System.Collections.ArrayList)this.ViewState["ElementList"];
                return new ArrayList();
            }
            set
            {
                this.ViewState["ElementList"] = value;
            }
        }
        #endregion


        #region Page_Load
        /// <summary>
        /// Resources are prepared on every request. The table is built only on the first request
        /// here; on postback the save handler rebuilds it by calling InitPage.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
		{
			this.PrepareResources( typeof( APTalkRecord ) );
			//如果是初次打开此页
			if (!IsPostBack)
			{
				InitPage(); 
			}
		}
		#endregion


        #region OnInit
        /// <summary>
        /// InitializeComponent must run before base.OnInit so that the Load and save Click handlers
        /// are attached before those events fire.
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
		///		设计器支持所需的方法 - 不要使用代码编辑器 
		///		修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.Load += new System.EventHandler(this.Page_Load);
			this.lbnSave.Click += new System.EventHandler(this.lbnSave_Click);
		}
		#endregion


        #region InitPage

        /// <summary>
        /// Validates the input, checks access, fills the hidden employee fields, and then builds
        /// the page. It is also called again after each save.
        /// </summary>
        private void InitPage()
        {
            string performerId = Request["performerId"];
            string gatherperiodid = Request["gatherperiodid"];

            // With either id missing, the page shows a message and closes itself before any Guid
            // parsing is tried.
            if ((performerId == null) || ("" == performerId) || (gatherperiodid == null) || ("" == gatherperiodid))
            {
                this.ltscript.Text = "alert('" + HRResource.GetResource("缺少被考核对象或周期信息，加载数据失败！", "009036041068") + "');window.close();";
                return;
            }

            // new Guid throws a FormatException on a malformed id. That exception is not caught
            // here, but when InitPage is called from lbnSave_Click it falls into that handler's
            // catch.
            this.PerformerId = new Guid(performerId);

            this.GatherPeriodId = new Guid(gatherperiodid);

            //只有被考核人本人、其考核人（阶段组内各考核流程评分节点的参与人）和直接主管（个人绩效总结列出的被考核人）可以查看和修改
            Guid loginId = new Guid(this.EmployeeID);
            // Access rule: the user passes if they are the appraisee, a participant in the period,
            // or if the appraisee's EID turns up in the rows GetEmpPerformer returns for the user.
            // All three must fail for the page to close.
            bool isAppraiser = ObjectiveActivityInsts.IsParticipantInGather(PerformerId, GatherPeriodId, loginId);
            if (PerformerId != loginId && !isAppraiser && Objective.GetEmpPerformer(this.EmployeeID).Select("EID = '" + PerformerId.ToString() + "'").Length == 0)
            {
                this.PerformerId = Guid.Empty;//不留他人的ID，保存时不会写到他人名下
                this.ltscript.Text = "alert('" + HRResource.GetResource("对不起，您不能进行此项操作！（原因可能是没有此项权限或范围）", "009039047174") + "');window.close();";
                return;
            }

            Employee employee = new Employee(PerformerId);
            hdEmployeeCode.Value = employee.Code;

            // Takes the job name from the appraisee's primary position. The superior field is set
            // only when that position has a higher-up, and stays empty otherwise.
            Position jobPos = employee.PrimaryPosition;
            hdEmployeeJob.Value = jobPos.JobName;

            Position higherPos = jobPos.HigherUp;
            if (higherPos != null)
                hdSuperiorPosition.Value = higherPos.Name;

            // Starts a new, stored ElementList before any row is built, so each render records
            // only the fields it actually shows.
            this.ElementList = new ArrayList();

            // Order matters here. The record is loaded first, because the Create*Row methods read
            // the private strings. The configured items come next, because every part filters
            // ItemTalkRecordCollection. The four Init*Part calls then fix the order of rows in
            // tbTalkRecord.
            this.GetTalkingRecordInfo();

            this.GetItemConfigureInfo();

            this.InitTitlePart();

            this.InitEmployeePart();

            this.InitRecordPart();

            this.InitLastSaveInfoPart();
        }
        #endregion


        #region GetItemConfigureInfo

		private void  GetItemConfigureInfo()
		{
            // Loads the configured item set for this page from a fixed configuration id. The
            // title, employee, record and confirm parts each filter it by their own group id.
            this.ItemTalkRecordCollection = APConfigureItemTalkRecordCollection.GetItemCollection(new Guid("CCF767B0-13FE-4D9F-8992-FA08F4652748"),false);
		
		}
		#endregion


        #region InitTitlePart

        /// <summary>
        /// No title row is added when the configuration has no title item.
        /// </summary>
        private void InitTitlePart()
        {
            HtmlTableRow dataRow = CreateTitlePartRow();
            if (dataRow != null)
                this.tbTalkRecord.Rows.Add(dataRow);
        }
        #endregion


        #region InitEmployeePart

        /// <summary>
        /// The employee row is skipped when the employee group has no items.
        /// </summary>
        private void InitEmployeePart()
        {
            HtmlTableRow dataRow = CreateEmployeePartRow();
            if (dataRow != null)
                this.tbTalkRecord.Rows.Add(dataRow);
        }

		#endregion

        #region InitRecordPart

        /// <summary>
        /// The record row is skipped when the record group is empty. In that case the confirm row,
        /// which is nested inside it, is not shown either.
        /// </summary>
        private void InitRecordPart()
        {
            HtmlTableRow dataRow = CreateRecordPartRow();
            if (dataRow != null)
                this.tbTalkRecord.Rows.Add(dataRow);
        }
        #endregion


        #region InitLastSaveInfoPart
        /// <summary>
        /// Added unconditionally, since CreateLastSaveInfoPartRow never returns null.
        /// </summary>
        private void InitLastSaveInfoPart()
        {


            HtmlTableRow dataRow = CreateLastSaveInfoPartRow();
            this.tbTalkRecord.Rows.Add(dataRow);
        }
        #endregion


        #region CreateTitlePartRow

        /// <summary>
        /// Wraps the title item's name in a one-cell, centred, bold table inside a single outer
        /// cell.
        /// </summary>
        private HtmlTableRow CreateTitlePartRow()
        {
            APConfigureItemTalkRecord titleItem = GetTitleItemInstance();
            if (titleItem == null)
                return null;

            HtmlTableRow dataRow = new HtmlTableRow();

            HtmlTableCell dataCell = new HtmlTableCell();
            HtmlTable dataTable = new HtmlTable();

            HtmlTableRow nameRow = new HtmlTableRow();
            HtmlTableCell nameCell = new HtmlTableCell();

            dataTable.CellPadding = 0;
            dataTable.CellSpacing = 0;
            dataTable.Align = "center";
            dataTable.Width = "100%";
            dataTable.Border = 0;

            dataRow.Cells.Add(dataCell);
            dataCell.Controls.Add(dataTable);
            dataTable.Rows.Add(nameRow);
            nameRow.Cells.Add(nameCell);

            nameRow.Height = "40px";
            nameCell.Width = "100%";
            nameCell.Align = "center";
            nameCell.Style.Add("FONT-SIZE", "14");
            nameCell.Style.Add("FONT-WEIGHT", "bold");
            nameCell.InnerHtml = titleItem.DefinedName;

            return dataRow;
        }
        #endregion


        #region CreateEmployeePartRow

        /// <summary>
        /// Lays the employee group's items out three to a row in a borderless nested table. Each
        /// cell gets the item's name followed by ": " and an id taken from GetCellIdByItemData.
        /// This method puts no value into the cell.
        /// </summary>
        private HtmlTableRow CreateEmployeePartRow()
        {

            APConfigureItemTalkRecordCollection employeePartCollection = this.ItemTalkRecordCollection.FiltrateItemCollection(new Guid("1E00DC1C-CF93-47C8-9485-9C3CEDF6E9DC"));
            if (employeePartCollection.Count == 0)
                return null;

            int size = employeePartCollection.Count;

            // Rounds up so that a partial last row still gets created. For example, 7 items give
            // ceil(7/3) = 3 rows.
            int rowCount = (int)Math.Ceiling((double)size / (double)3);

            HtmlTableRow dataRow = new HtmlTableRow();

            HtmlTableCell dataCell = new HtmlTableCell();


            HtmlTableRow[] rows = new HtmlTableRow[rowCount];

            HtmlTableCell[] cell = new HtmlTableCell[size];

            HtmlTable dataTable = new HtmlTable();
            dataTable.CellPadding = 0;
            dataTable.CellSpacing = 0;
            dataTable.Align = "center";
            dataTable.Width = "100%";
            dataTable.Border = 0;

            dataRow.Cells.Add(dataCell);
            dataCell.Controls.Add(dataTable);

            for (int i = 0; i < rows.Length; i++)
            {
                rows[i] = new HtmlTableRow();
            }

            for (int i = 0; i < size; i++)
            {
                // Integer division puts items 0 to 2 in row 0, 3 to 5 in row 1, and so on. With 7
                // items, item 6 is alone in row 2.
                int rowIndex = i / 3;
                cell[i] = new HtmlTableCell();
                rows[rowIndex].Cells.Add(cell[i]);
                cell[i].Width = "30%";
                cell[i].Align = "left";
                // Besides returning the id, this call appends it to MartEmployeeInfos, so the
                // order of those ids follows the configured item order.
                string id = this.GetCellIdByItemData(employeePartCollection[i].Id.ToString());
                cell[i].ID = id;
                cell[i].InnerHtml = employeePartCollection[i].DefinedName + ": ";
                dataTable.Rows.Add(rows[rowIndex]);

            }

            return dataRow;

        }
        #endregion


        #region CreateRecordPartRow

        /// <summary>
        /// Builds one 85px row per item in the record group. The first cell holds the label at 14%
        /// width, and the second holds a text area prefilled with the stored value. The confirm row
        /// is then appended to the same bordered table.
        /// </summary>
        private HtmlTableRow CreateRecordPartRow()
        {
            APConfigureItemTalkRecordCollection talkRecordCollection = this.ItemTalkRecordCollection.FiltrateItemCollection(new Guid("BE24B833-4BDA-4D75-934D-4C910BF4C116"));
            if (talkRecordCollection.Count == 0)
                return null;

            int size = talkRecordCollection.Count;


            HtmlTableRow dataRow = new HtmlTableRow();

            HtmlTableCell dataCell = new HtmlTableCell();


            HtmlTableRow[] rows = new HtmlTableRow[size];

            HtmlTableCell[] cell = new HtmlTableCell[2];

            HtmlTable dataTable = new HtmlTable();
            dataTable.Width = "100%";
            dataTable.CellPadding = 0;
            dataTable.CellSpacing = 0;
            dataTable.Align = "center";
            dataTable.Border = 1;
            dataTable.Style.Add("BORDER-LEFT-COLOR", "#bfbfbf");
            dataTable.Style.Add("BORDER-BOTTOM-COLOR", "#bfbfbf");
            dataTable.Style.Add("BORDER-TOP-COLOR", "#bfbfbf");
            dataTable.Style.Add("BORDER-RIGHT-COLOR", "#bfbfbf");

            dataRow.Cells.Add(dataCell);
            dataCell.Controls.Add(dataTable);

            for (int i = 0; i < rows.Length; i++)
            {
                rows[i] = new HtmlTableRow();
                dataTable.Rows.Add(rows[i]);
                for (int j = 0; j < cell.Length; j++)
                {
                    cell[j] = new HtmlTableCell();
                    rows[i].Cells.Add(cell[j]);
                    rows[i].Height = "85px";
                    if (j == 0)
                    {
                        cell[j].Width = "14%";
                        cell[j].InnerHtml = talkRecordCollection[i].DefinedName;
                    }
                    else if (j == 1)
                    {
                        string markName = "";
                        string html = "";
                        // The item id is upper-cased so it can match the upper-case literals. An
                        // unknown id leaves markName and html empty, which gives a text area with
                        // an empty id and an empty string in ElementList.
                        switch (talkRecordCollection[i].Id.ToString().ToUpper())
                        {
                            case "521F14CF-5156-43CF-AAE5-0DA0462F1423":
                                //缺点
                                markName = _markShortComing;
                                html = _shortcoming;
                                break;
                            case "0803A5E7-8E1C-41DD-8A61-85025E4F2ABD":
                                //措施
                                markName = _markMeasure;
                                html = _measure;
                                break;
                            case "86E2EAFB-71E1-42A8-AFC0-4A7636B9DD5A":
                                //帮助
                                markName = _markSupport;
                                html = _support;
                                break;
                            case "E85F972E-EAD3-4C52-81E4-DD9D38428EB8":
                                //备注
                                markName = _markRemark;
                                html = _remark;
                                break;
                            default:
                                break;
                        }
                        // Recording the marker here is what lets the insert and update methods
                        // copy the matching hidden field on save.
                        ElementList.Add(markName);
                        // The stored text is HTML-encoded so that saved markup or a closing tag
                        // cannot break out of the text area.
                        cell[j].InnerHtml = "<textarea id=\"" + markName + "\" style=\"WIDTH:100%; HEIGHT:100%\" class=\"textArea\" row=5>" + HttpUtility.HtmlEncode(html) + "</textarea>";
                    }
                    cell[j].Align = "left";
                }
            }

            HtmlTableRow confirmRow = this.CreateConfirmPartRow();
            if (confirmRow != null)
                dataTable.Rows.Add(confirmRow);

            return dataRow;



        }
        #endregion


        #region CreateConfirmPartRow

        /// <summary>
        /// Builds a single row holding up to two signature groups. Each group has a label cell, a
        /// text input, and a date cell.
        /// </summary>
        private HtmlTableRow CreateConfirmPartRow()
        {
            APConfigureItemTalkRecordCollection talkRecordCollection = this.ItemTalkRecordCollection.FiltrateItemCollection(new Guid("A3441D3B-1B7B-4A8A-A5F0-C27DD780CC49"));
            if (talkRecordCollection.Count == 0)
                return null;

            HtmlTableRow dataRow = new HtmlTableRow();

            HtmlTableCell dataCell = new HtmlTableCell();

            HtmlTableRow[] rows = new HtmlTableRow[1];

            // There are three cells per item, capped at two items. For example, 2 items give 6
            // cells, and 3 items still give 6 cells, so a third item is not rendered.
            HtmlTableCell[] cell = new HtmlTableCell[Math.Min(talkRecordCollection.Count, 2) * 3];

            HtmlTable dataTable = new HtmlTable();
            dataTable.CellPadding = 0;
            dataTable.CellSpacing = 0;
            dataTable.Align = "center";
            dataTable.Width = "100%";
            dataTable.Border = 0;

            dataRow.Cells.Add(dataCell);
            dataCell.Controls.Add(dataTable);
            dataCell.ColSpan = 3;

            for (int i = 0; i < rows.Length; i++)
            {
                rows[i] = new HtmlTableRow();
                dataTable.Rows.Add(rows[i]);
                rows[i].Height = "23px";
                for (int j = 0; j < cell.Length; j++)
                {
                    cell[j] = new HtmlTableCell();
                    rows[i].Cells.Add(cell[j]);

                    // Cell j belongs to item j / 3, and j % 3 picks its kind. For example, j = 4
                    // is item 1's input, and j = 5 is item 1's date cell.
                    int cIndex = j / 3;
                    if (j % 3 == 0)
                    {
                        cell[j].InnerHtml = talkRecordCollection[cIndex].DefinedName;
                        cell[j].Width = "10%";
                    }
                    else if (j % 3 == 1)
                    {
                        HtmlInputText text = new HtmlInputText();
                        text.Style.Add("width", "100%");
                        text.Style.Add("height", "90%");
                        text.Attributes.Add("class", "textarea");
                        string tagName = "";
                        string html = "";
                        bool isReadOnly = false;
                        switch (talkRecordCollection[cIndex].Id.ToString().ToUpper())
                        {
                            case "871945C6-CE9C-4252-9994-9B6B7855F288":
                                //被考核人签字
                                tagName = _markSelfSign;
                                html = _selfSign;

                                // The appraisee's signature can be edited only by the appraisee.
                                // The ids are compared as upper-case strings because EmployeeID is
                                // a string.
                                if (PerformerId.ToString().ToUpper() != this.EmployeeID.ToUpper())
                                    isReadOnly = true;

                                break;
                            case "65F57457-279D-4D94-AD93-4FB7691C7F2F":
                                //考核人签字
                                tagName = _markSeniorSign;
                                html = _seniorSign;
                                // The appraiser's signature is read-only for the appraisee. This
                                // matches the save methods, which write SeniorSign only when the
                                // user is not the appraisee.
                                if (PerformerId.ToString().ToUpper() == this.EmployeeID.ToUpper())
                                    isReadOnly = true;
                                break;
                            default:
                                break;
                        }
                        text.ID = tagName;
                        if (isReadOnly)
                            text.Attributes.Add("readOnly", "true");
                        // Both sign inputs are noted even when read-only. Save still skips the
                        // signature that the user's role may not write.
                        this.ElementList.Add(tagName);
                        text.Value = html;
                        cell[j].Controls.Add(text);
                        cell[j].Width = "20%";
                    }
                    else if (j % 3 == 2)
                    {
                        string tagName = "";
                        string html = "";
                        switch (talkRecordCollection[cIndex].Id.ToString().ToUpper())
                        {
                            case "871945C6-CE9C-4252-9994-9B6B7855F288":
                                tagName = _markSelfSignDate;
                                html = _selfSignDate;
                                break;
                            case "65F57457-279D-4D94-AD93-4FB7691C7F2F":
                                tagName = _markSeniorSignDate;
                                html = _seniorSignDate;
                                break;
                            default:
                                break;
                        }
                        // The date cell is addressed by its marker id. It shows the stored short
                        // date, or nothing when no date is stored.
                        cell[j].ID = tagName;
                        cell[j].InnerHtml = html;
                        cell[j].Width = "20%";
                    }

                    cell[j].Align = "left";
                }
            }

            return dataRow;
        }
        #endregion


        #region CreateLastSaveInfoPartRow
        /// <summary>
        /// Right-aligned line with the label, the last modifier's name, a tab, and the modified
        /// date. It shows only the label when no record exists.
        /// </summary>
        private HtmlTableRow CreateLastSaveInfoPartRow()
        {
            HtmlTableRow dataRow = new HtmlTableRow();

            HtmlTableCell dataCell = new HtmlTableCell();
            HtmlTable dataTable = new HtmlTable();

            HtmlTableRow infoRow = new HtmlTableRow();
            HtmlTableCell infoCell = new HtmlTableCell();

            dataTable.CellPadding = 0;
            dataTable.CellSpacing = 0;
            dataTable.Align = "center";
            dataTable.Width = "100%";
            dataTable.Border = 0;

            dataRow.Cells.Add(dataCell);
            dataCell.Controls.Add(dataTable);
            dataTable.Rows.Add(infoRow);
            infoRow.Cells.Add(infoCell);

            infoCell.Width = "100%";
            infoCell.Align = "right";
            // The saved name and date are HTML-encoded before being put into the cell's markup.
            infoCell.InnerHtml = HRResource.GetJSResource("上次保存时间：", "009036040950") + HttpUtility.HtmlEncode(this._lastSaveInfo);

            return dataRow;
        }
        #endregion


        #region GetTitleItemInstance
        /// <summary>
        /// Looks up the title item by its fixed id. The caller treats a null result as having no
        /// title.
        /// </summary>
        private APConfigureItemTalkRecord GetTitleItemInstance()
        {
            APConfigureItemTalkRecord titlemodel = APConfigureItemTalkRecord.GetItemInstance(this.ItemTalkRecordCollection, new Guid("AFCD8ECB-5DAA-4AC9-AA65-A9BC90110758"));

            return titlemodel;
        }
        #endregion


        #region GetCellIdByItemData
        /// <summary>
        /// Maps a configured employee item id, compared in upper case, to its cell id, with "" for
        /// unknown ids. It also adds the result to the pipe-separated MartEmployeeInfos list.
        /// </summary>
        private string GetCellIdByItemData(string configureItemId)
        {
            string id = "";
            switch (configureItemId.ToUpper())
            {
                case "C07012F0-994A-48DB-84C6-1769740FCFEA":
                    id = MarkEmployeeName;
                    break;
                case "8A89BCB0-FBF8-4B2D-BE11-2FB83353394D":
                    id = MarkEmployeeCode;
                    break;
                case "F5AA3B47-419E-40CF-B469-FD4588F2B648":
                    id = MarkEmployeeDepartment;
                    break;
                case "5341B499-9064-4F8C-B00E-B7EF91684A3C":
                    id = MarkEmployeePosition;
                    break;
                case "AA34A79F-2235-43F1-A0C9-FE1835A5E10A":
                    id = MarkEmployeeJob;
                    break;
                case "CED3C041-1587-4054-8633-1CE56DD8521E":
                    id = MarkSuperiorName;
                    break;
                case "D3CD0544-C27A-4B9C-829A-83636A8FE8B2":
                    id = MarkSuperiorPosition;
                    break;
                default:
                    id = "";
                    break;
            }
            // The separator goes in only between entries. For example, Name and then Code give
            // "tdEmployeeName|tdEmployeeCode", while Name and then an unknown id give
            // "tdEmployeeName|".
            if (MartEmployeeInfos.Length != 0)
            {
                MartEmployeeInfos += "|";
            }
            MartEmployeeInfos += id;
            return id;
        }
        /// <summary>
        /// Protected, so the page markup can reach it. It is filled only while
        /// CreateEmployeePartRow runs.
        /// </summary>
        protected string MartEmployeeInfos = "";
        #endregion


        #region InitTalkRecord

        private void InitTalkRecord()
        {
        }
        #endregion


        #region 谈话记录

        #region GetTalkingRecordInfo
        /// <summary>
        /// Reads the stored record for the current appraisee and period into the private strings
        /// and sets TalkingRecordID. With no record, every field keeps its previous value.
        /// </summary>
        private void GetTalkingRecordInfo()
        {
            TalkingRecord tk = TalkingRecord.GetTalkingRecord(PerformerId, GatherPeriodId);
            if (tk != null)
            {
                this.TalkingRecordID = tk.ID;

                this._shortcoming = tk.Shortcoming;
                this._measure = tk.Measure;
                this._support = tk.Support;
                this._remark = tk.Remark;
                this._selfSign = tk.SelfSign;

                // DateTime.MinValue marks "not signed" and is shown as an empty string. The save
                // methods write MinValue when a signature is cleared.
                if (DateTime.MinValue != tk.SelfSignDate)
                    this._selfSignDate = tk.SelfSignDate.ToShortDateString();
                else
                    this._selfSignDate = "";

                this._seniorSign = tk.SeniorSign;

                if (DateTime.MinValue != tk.SeniorSignDate)
                    this._seniorSignDate = tk.SeniorSignDate.ToShortDateString();
                else
                    this._seniorSignDate = "";


                Guid last = tk.Modifier;
                Employee lastEmployee = new Employee(last);

                string name = lastEmployee.Name;

                // Name and date are joined with a tab character. This is the text
                // CreateLastSaveInfoPartRow shows.
                this._lastSaveInfo = name + '\t' + tk.ModifiedTime.ToShortDateString();
            }

        }
        #endregion

        #region InsertTalkingValues

        /// <summary>
        /// Creates a new record with a fresh id for the current appraisee and period. Only the
        /// fields listed in ElementList are filled from the hidden inputs; the others keep whatever
        /// a new TalkingRecord holds.
        /// </summary>
        private void InsertTalkingValues()
        {
            bool isExistElement;
            string signText;
            Guid employeeID;
            bool isSelfSign = false;
            TalkingRecord tk = new TalkingRecord();
            tk.ID = Guid.NewGuid();

            tk.PerformerID = this.PerformerId;
            tk.GatherPeriodId = this.GatherPeriodId;

            employeeID = new Guid(this.EmployeeID);
            // The user signs as the appraisee when their id matches PerformerId, and otherwise as
            // the appraiser. Only the signature for that role is written.
            if (this.PerformerId == employeeID)
                isSelfSign = true;

            isExistElement = IsExistSelfSignElement();
            if (isExistElement)
            {
                if (isSelfSign)
                {
                    signText = hdSelfSign.Value.Trim();

                    // A blank signature, after trimming, clears the date to MinValue. Any text
                    // stamps the current time as the sign date.
                    if (signText.Length == 0)
                        tk.SelfSignDate = DateTime.MinValue;
                    else
                        tk.SelfSignDate = DateTime.Now;

                    tk.SelfSign = signText;
                }
            }

            isExistElement = IsExistSeniorSignElement();
            if (isExistElement && !isSelfSign)
            {
                signText = hdSeniorSign.Value.Trim();

                if (signText.Length == 0)
                    tk.SeniorSignDate = DateTime.MinValue;
                else
                    tk.SeniorSignDate = DateTime.Now;

                tk.SeniorSign = signText;
            }
            isExistElement = IsExistShortcomingElement();
            if (isExistElement)
                tk.Shortcoming = this.hdshortComing.Value;

            isExistElement = IsExistMeasureElement();
            if (isExistElement)
                tk.Measure = this.hdMeasure.Value;

            isExistElement = IsExistSupportElement();
            if (isExistElement)
                tk.Support = this.hdSupport.Value;

            isExistElement = IsExistRemarkElement();
            if (isExistElement)
                tk.Remark = this.hdRemark.Value;

            // The modifier and time are set on every save. GetTalkingRecordInfo later shows them
            // as the last-save info.
            tk.Modifier = employeeID;
            tk.ModifiedTime = DateTime.Now;

            tk.Save();

        }
        #endregion

        #region UpdateTalkingValues

        /// <summary>
        /// Same field rules as InsertTalkingValues, but applied to the record loaded by
        /// TalkingRecordID. Fields not on the page, and the signature of the other role, keep their
        /// stored values.
        /// </summary>
        private void UpdateTalkingValues()
        {
            bool isExistElement;
            string signText;
            Guid employeeID;

            bool isSelfSign = false;
            TalkingRecord tk = new TalkingRecord(this.TalkingRecordID);

            employeeID = new Guid(this.EmployeeID);
            if (this.PerformerId == employeeID)
                isSelfSign = true;

            isExistElement = IsExistSelfSignElement();
            if (isExistElement)
            {
                if (isSelfSign)
                {
                    signText = hdSelfSign.Value.Trim();

                    if (signText.Length == 0)
                        tk.SelfSignDate = DateTime.MinValue;
                    else
                        tk.SelfSignDate = DateTime.Now;

                    tk.SelfSign = signText;
                }

            }

            isExistElement = IsExistSeniorSignElement();
            if (isExistElement && !isSelfSign)
            {
                signText = this.hdSeniorSign.Value.Trim();

                if (signText.Length == 0)
                    tk.SeniorSignDate = DateTime.MinValue;
                else
                    tk.SeniorSignDate = DateTime.Now;

                tk.SeniorSign = signText;
            }

            isExistElement = IsExistShortcomingElement();
            if (isExistElement)
                tk.Shortcoming = this.hdshortComing.Value;

            isExistElement = IsExistMeasureElement();
            if (isExistElement)
                tk.Measure = this.hdMeasure.Value;

            isExistElement = IsExistSupportElement();
            if (isExistElement)
                tk.Support = this.hdSupport.Value;
            isExistElement = IsExistRemarkElement();
            if (isExistElement)
                tk.Remark = this.hdRemark.Value;

            tk.Modifier = employeeID;
            tk.ModifiedTime = DateTime.Now;

            tk.Save();

        }
        #endregion

        #region IsExistShortcomingElement
        /// <summary>
        /// These checks say whether a field was rendered, and so whether its hidden input should be
        /// saved. They read the ElementList restored from ViewState on postback.
        /// </summary>
        private bool IsExistShortcomingElement()
        {
            return this.ElementList.Contains(_markShortComing);

        }
        #endregion

        #region IsExistMeasureElement
        private bool IsExistMeasureElement()
        {
            return this.ElementList.Contains(_markMeasure);
        }
        #endregion

        #region IsExistSupportElement
        private bool IsExistSupportElement()
        {
            return this.ElementList.Contains(_markSupport);
        }
        #endregion

        #region IsExistRemarkElement
        private bool IsExistRemarkElement()
        {
            return this.ElementList.Contains(_markRemark);
        }
        #endregion

        #region IsExistSelfSignElement
        private bool IsExistSelfSignElement()
        {
            return this.ElementList.Contains(_markSelfSign);
        }
        #endregion

        #region IsExistSeniorSignElement
        private bool IsExistSeniorSignElement()
        {
            return this.ElementList.Contains(_markSeniorSign);
        }
        #endregion

        #endregion


        #region lbnSave_Click
        /// <summary>
        /// Inserts when no record id is known, and updates otherwise. It then rebuilds the page
        /// through InitPage, which runs the access check again and reloads the record.
        /// </summary>
        private void lbnSave_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (Guid.Empty == this.TalkingRecordID)
                {
                    this.InsertTalkingValues();
                }
                else
                {
                    this.UpdateTalkingValues();
                }

                this.ltscript.Text = "pageReturnValue='saved';";
                // The rebuild calls GetTalkingRecordInfo. If that finds the record just inserted,
                // TalkingRecordID is set, and a second save becomes an update.
                this.InitPage();
                this.ltscript.Text = string.Format("alert('{0}');parent.f_setBottomDisable(1,false);", HRResource.GetResource("保存成功!", "009036041608"));

            }

            catch (Exception ex)
            {
                // Any exception from saving or rebuilding is shown as a failure alert with its
                // message. The parent page's bottom control is re-enabled just as on success.
                this.ltscript.Text = "alert('" + HRResource.GetResource("保存失败！", "009036040604") + "(" + ex.Message + " )');parent.f_setBottomDisable(1,false);";
            }

        }
        #endregion

    }
}
