/*
 * Lets a user choose an importance level (essentiality) for each KPI of one group in an appraisal
 * period and turns those choices into KPI weights. Page_Load reads the period from the query
 * string, and on the first request Bind_XGrid fills KDXGrid1 with one XML row per KPI plus a
 * dropdown whose options come from the period's solution. On submit the grid's DataXml is parsed
 * back, and the handlers read cells by position, so they depend on the cell order Bind_XGrid
 * writes. lbSureNew_Click, the handler attached to lbSure, passes the rows to
 * PeriodKPI.SetKpiWeight. lbSure_Click instead splits a category weight among KPIs in proportion
 * to their essentiality values and saves the result through Update.
 */
namespace HrWebUIV92.Appraisal
{
    using System;
    using System.Collections;
    using System.Data;
    using System.Text;
    using System.Web;
    using System.Web.UI.WebControls;
    using System.Xml;
    using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
    using Kingdee.ERP.HRMS.Common;
    using Kingdee.ERP.HRMS.SystemFrameworks;
    using Kingdee.ERP.HRMS.Xml;
    using Kingdee.ERP.Web.UI.WebControls;
    using Kingdee.HR.Base;
    using Kingdee.ERP.HRMS.WebUI;

	public class PeriodKPIUpdateEssentiality :KDBasePage
	{
		public PeriodKPIUpdateEssentiality()
		{
		}

		protected KDErpButton imgBtnSure;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;
        protected Kingdee.ERP.Web.UI.WebControls.KDXGrid KDXGrid1;
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.WebControls.LinkButton lbSure;

		/// <summary>
		/// Stored in ViewState so postbacks keep the period; reads as Guid.Empty until a periodId
		/// has been parsed.
		/// </summary>
		protected System.Guid PeriodID
		{
			get
			{
				if(ViewState["PeriodID"] !=null)
				{
					return (System.Guid)ViewState["PeriodID"];
				}
				else
				{
					return System.Guid.Empty;
				}
			}
			set 
			{
				ViewState["PeriodID"] =value;
			}
		}

		/// <summary>
		/// Read from the request on every access rather than cached; an absent or empty value gives
		/// Guid.Empty, and a malformed one makes the Guid constructor throw.
		/// </summary>
		protected System.Guid GroupID
		{
			get
			{
				if (Request["groupid"]!=null && Request["groupid"].Length>0)
				{
					return new Guid(Request["groupid"]);
                }
                else
                {
					return System.Guid.Empty;
                }
			}
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
            PrepareResources(typeof(PeriodKPIUpdateEssentiality));

            // Runs on every request, so PeriodID is refreshed from the query string on postbacks
            // too; a non-GUID value throws here.
            if (Request.QueryString["periodId"] != null && Request.QueryString["periodId"] != "")
            {
                PeriodID = new Guid(Request.QueryString["periodId"]);
            }
            else
            {
                this.ltscript.Text = "alert('" + HRResource.GetResource("周期periodId不能为空！", "009036043140") + "');window.close();";
            }
            this.ltscript.Text = "";

			// The grid and the category list are bound only once; on postbacks KDXGrid1 keeps its
			// DataXml, which the submit handlers then parse.
			if (!IsPostBack)
			{
				this.Bind_XGrid();
				dgItemList.Columns[1].HeaderText=HRResource.GetResource("类型名称","009036041998");
                dgItemList.Columns[2].HeaderText = HRResource.GetResource("权重", "009036039574");
				this.dgItemList.DataBind();				
			}

		}

		private void Bind_XGrid()
		{
		    // @@rows is replaced by the ROW elements built below; FUNCGROUP stays empty.
		    string strDataXML = @"<DATA>
				<ROWGROUP>
					@@rows
   				</ROWGROUP>
				<FUNCGROUP>		
				</FUNCGROUP>
			</DATA>
			";
		    Solution S = Period.GetPeriod(PeriodID).Solution;
		    DataTable dt = Kingdee.ERP.HRMS.BusinessFacade.Appraisal.Essentiality.List(S.EssentialityGroupId);
		    EssentialityCollection essList = new EssentialityCollection(dt);
		    string essnamestr = "";
		    string essIdstr = "";
		    // Names and ids are written in the same order, so the n-th label matches the n-th id.
		    foreach (Essentiality ess in essList)
		    {
		        if (essnamestr != "")
		        {
		            essnamestr += "|,";
		        }
		        essnamestr += ess.Name + "(" + ess.Value + ")";
		        if (essIdstr != "")
		            essIdstr += "|,";
		        essIdstr += ess.ID;
		    }

		    // Example: levels A with value 3 and B with value 1, and ids g1 and g2, give
		    // "A(3)|,B(1)$,g1|,g2", meaning labels before "$," and ids after it, each joined by
		    // "|,".
		    string header = essnamestr + "$," + essIdstr;

		    // 处理Header
		    {
			    this.KDXGrid1.Headers[0].Columns.Add( new Kingdee.ERP.Web.UI.WebControls.HeaderColumn(HRResource.GetResource("指标编号","009036043143"), ColumnType.label, "", "", "width:15%", "width:15%"));
			    this.KDXGrid1.Headers[0].Columns.Add( new Kingdee.ERP.Web.UI.WebControls.HeaderColumn(HRResource.GetResource("考核目标类型","009036043144"), ColumnType.text, "", "", "width:15%", "width:15%"));
			    this.KDXGrid1.Headers[0].Columns.Add( new Kingdee.ERP.Web.UI.WebControls.HeaderColumn(HRResource.GetResource("指标内容","009036042001"), ColumnType.text, "", "", "width:45%", "width:45%"));
			    // Only this fourth column is a dropdown; its option string is the header built
			    // above.
			    this.KDXGrid1.Headers[0].Columns.Add( new Kingdee.ERP.Web.UI.WebControls.HeaderColumn(HRResource.GetResource("重要性等级","009036042657"), ColumnType.dropdownlist, header, "", "width:25%", "width:25%"));
		    }
			
		    ArrayList list = PeriodKPI.GetListInGroup(GroupID);
		    StringBuilder gridRows = new StringBuilder();
		    {
			    for (int i = 0; i < list.Count; i++)
			    {
			        PeriodKPI item = (PeriodKPI)list[i];
			        string code = item.Code;
			        string categoryName = item.CategoryFullName;
			        string content = item.Content;
			        // Cell layout read back by the handlers: cell 0 carries the KPI id in tag,
			        // cell 1 the KPI category id in value and the period category id in tag, and
			        // cell 3 the essentiality id in value and its numeric value in tag.
			        gridRows.Append("<ROW><CELL text='" + XmlUtils.ConvertXmlTag(code) + "' value='" + item.TargetId + "' tag='" + item.ID + "'></CELL>");
			        PeriodKPICategory category = PeriodKPICategory.GetPeriodKPICategory(item.PeriodKPICategoryId);
			        gridRows.Append("<CELL text='" + XmlUtils.ConvertXmlTag(categoryName) + "' value='" +
			             category.KPICategoryID + "' tag='" + category.ID + "'></CELL>");
			        gridRows.Append("<CELL text='" + XmlUtils.ConvertXmlTag(content) + "' value='' tag=''></CELL>");
			        Essentiality ess = item.Essentiality;
			        string essName = "";
			        string essValue = "";
			        string essId = "";
			        if (ess != null)
			        {
			            essName = ess.Name + "(" + ess.Value + ")";
			            essId = ess.ID.ToString();
			            essValue = ess.Value.ToString();
			        }
			        // A KPI without an essentiality gets empty text, value and tag in this cell.
			        gridRows.Append("<CELL text='" + essName + "' value='" + essId + "' tag='" + essValue + "'></CELL>");
			        gridRows.Append("</ROW>");
			    }
			    strDataXML = strDataXML.Replace("@@rows", gridRows.ToString());
			    this.KDXGrid1.DataXml = strDataXML;
		    }
		}

		protected ArrayList GetDatasource()
		{
			return PeriodKPICategory.ListInGroup(GroupID);
		}

		private void dgItemList_GetDataSource(object sender, System.EventArgs e)
		{
			dgItemList.DataSource = GetDatasource();
			dgItemList.DataKeyField="ID";
		}


		protected string GetKPICategoryName(Guid id)
		{
			KPICategory category = KPICategory.GetKPICategory(id);
			return category.FullName;
		}


		/// <summary>
		/// -1 marks a weight that was not set and shows as an empty string; any other value gets a
		/// percent sign, so 25 becomes "25%".
		/// </summary>
		protected string Transfer(decimal weight)
		{
			string ret;
			if(weight==-1) ret ="";
			else ret =Convert.ToString(weight)+"%";

			return ret;
		}

		/// <summary>
		/// Reads every grid row into a table of KPI id, period category id and chosen essentiality
		/// id, passes it to PeriodKPI.SetKpiWeight, and then makes a second pass over the same
		/// rows.
		/// </summary>
		private void lbSureNew_Click(object sender, System.EventArgs e)
		{
		    string dataXml = this.KDXGrid1.DataXml;
		    XmlDocument doc = new XmlDocument();
		    doc.LoadXml(dataXml);
		    XmlNodeList rows = doc.GetElementsByTagName("ROW");
		    DataTable dt;
		    GetKPIDataTable(out dt);
		    foreach (XmlElement row in rows)
		    {
		        XmlNodeList nodes = row.ChildNodes;
		        string kpiId = nodes[0].Attributes["tag"].Value;
		        string categoryId = nodes[1].Attributes["tag"].Value;
		        string essId = nodes[3].Attributes["value"].Value;
		        AddRefRow(dt, kpiId, categoryId, essId);
		    }
		    // Guid.Empty is passed as the second argument; the weight calculation for this path
		    // happens inside PeriodKPI.SetKpiWeight.
		    PeriodKPI.SetKpiWeight(dt, Guid.Empty);

		    // Each row's first-cell text and the KPI id from its tag are handed to
		    // PeriodKPI.Update.
		    foreach (XmlElement row in rows)
		    {
		        XmlNodeList nodes = row.ChildNodes;
		        string strWeight = nodes[0].Attributes["text"].Value;
		        Guid id = new Guid(nodes[0].Attributes["tag"].Value);
		        PeriodKPI.Update(id, strWeight);
		    }
			this.ltscript.Text = "alert('" + HRResource.GetResource("权重设置成功！", "009036043146") + "'); pageReturnValue=true; window.close();";
		}

	    /// <summary>
	    /// Values are stored as the strings read from the XML; no conversion or checking is done
	    /// here.
	    /// </summary>
	    private static void AddRefRow(DataTable dtKpi, string kpiId, string categoryId,string essId)
	    {
	        DataRow row = dtKpi.NewRow();
	        row["ID"] = kpiId;
	        row["PeriodKPICategoryID"] = categoryId;
	        row["EssentialityId"] = essId;
	        dtKpi.Rows.Add(row);
	    }

		/// <summary>
		/// No primary key is set, so duplicate KPI ids would be kept as separate rows.
		/// </summary>
		private void GetKPIDataTable(out DataTable dt)
		{
			dt = new DataTable("data");
			DataColumn dcKPIId = new DataColumn("ID",Type.GetType("System.String"));
			DataColumn dcCategoryId = new DataColumn("PeriodKPICategoryID",Type.GetType("System.String"));
		    DataColumn dcEssId = new DataColumn("EssentialityId", Type.GetType("System.String"));
			dt.Columns.Add(dcKPIId);
			dt.Columns.Add(dcCategoryId);
            dt.Columns.Add(dcEssId);
		}

		//计算最后的权重信息
		private void lbSure_Click(object sender, System.EventArgs e)
		{
		    // For each KPI not yet handled, gathers the set of KPIs that share its weight budget,
		    // then splits that budget among them in proportion to their essentiality values. All
		    // results go into one id-keyed table and are saved together at the end, and any
		    // exception leads to the error redirect.
		    string dataXml = KDXGrid1.DataXml;
		    XmlDocument doc = new XmlDocument();
		    doc.LoadXml(dataXml);
		    XmlNodeList rows = doc.GetElementsByTagName("ROW");
		    try
		    {
		        DataTable dt = MakeNamesTable();
		        foreach (XmlElement row in rows)
		        {
		            XmlNodeList nodes = row.ChildNodes;
		            Guid id = new Guid(nodes[0].Attributes["tag"].Value);
		            // Every KPI in a gathered set gets its row when the first member is processed,
		            // so later members are skipped here.
		            DataRow[] res = dt.Select("id='" + id + "'");
		            if (res.Length > 0)
		            {
		                continue;
		            }
		            PeriodKPI kpi = PeriodKPI.GetPeriodKPI(id);
		            PeriodKPICategory pkpic = PeriodKPICategory.GetPeriodKPICategory(kpi.PeriodKPICategoryId);//当前节点类型
		            int curCate = 0;
		            int cateCount = 0;
		            // Holds triples of KPI id, essentiality value and essentiality id, in the
		            // order they are later dequeued.
		            Queue queue = new Queue(300);
		            decimal rejustWeight = 0;
		            // pkpic.Weight!=-1 说明存在m级指标是手工设置值，需要对关联级别调整权重
		            if (pkpic.Weight != -1)
		            {
		                // Manual case: the whole category weight is the budget, shared by every
		                // grid row whose cell 1 value is this category's KPI category id.
		                rejustWeight = pkpic.Weight;
		                foreach (XmlElement element in rows)
		                {
		                    XmlNodeList inners = element.ChildNodes;
		                    Guid pid = new Guid(inners[0].Attributes["tag"].Value);
		                    // An empty cell 3 value, meaning no essentiality chosen, makes this
		                    // Guid constructor throw.
		                    Guid essId = new Guid(inners[3].Attributes["value"].Value);
		                    Essentiality ess = new Essentiality(essId);
		                    int essValue = ess.Value;
		                    Guid ppkic = new Guid(inners[1].Attributes["value"].Value);
		                    if (ppkic == pkpic.KPICategoryID)
		                    {
		                        curCate += Convert.ToInt32(essValue);
		                        cateCount++;
		                        queue.Enqueue(pid);
		                        queue.Enqueue(essValue);
		                        queue.Enqueue(essId);
		                    }
		                }
		            }
		            else //需要调整 m级指标 本身的权重 m不等于0
		            {
		                // Automatic case: the budget is the parent category's weight minus the
		                // manual weights of its child categories in this period, shared by the
		                // sibling KPIs whose own period category still has weight -1.
		                decimal KpiManulWeight = 0;
		                //根据类型找到考核方案里的记录
		                Guid parentPeriodKPICategoryId = PeriodKPICategory.GetId(pkpic.GroupID,
		                    pkpic.KPICategory.ParentId);
		                PeriodKPICategory periodKpiCategory = PeriodKPICategory.GetPeriodKPICategory(
		                    parentPeriodKPICategoryId);
		                ArrayList kpicateList = KPICategory.GetChildKPICategory(periodKpiCategory.KPICategoryID);
		                ArrayList periodKpiCategoryList = PeriodKPICategory.List(PeriodID);
		                for (int i = 0; i < kpicateList.Count; i++)
		                {
		                    KPICategory kpiCategory = (KPICategory) kpicateList[i];
		                    for (int j = 0; j < periodKpiCategoryList.Count; j++)
		                    {
		                        PeriodKPICategory pperiodKpiCategory = (PeriodKPICategory) periodKpiCategoryList[j];
		                        if (pperiodKpiCategory.KPICategoryID == kpiCategory.ID && pperiodKpiCategory.Weight != -1)
		                        {
		                            KpiManulWeight += pperiodKpiCategory.Weight;
		                        }
		                    }
		                }
		                // Example: a parent weight of 60 and one sibling category set manually to
		                // 20 leave a budget of 40 for the unset siblings.
		                rejustWeight = periodKpiCategory.Weight - KpiManulWeight;

		                foreach (XmlElement element in rows)
		                {
		                    XmlNodeList inners = element.ChildNodes;
		                    Guid pid = new Guid(inners[0].Attributes["tag"].Value);
		                    Guid essId = new Guid(inners[3].Attributes["value"].Value);

		                    Essentiality ess = new Essentiality(essId);
		                    int essValue = ess.Value;
		                    Guid ppkic = new Guid(inners[1].Attributes["value"].Value);
		                    KPICategory categoryKpi = KPICategory.GetKPICategory(ppkic);
		                    PeriodKPI kpiPeriod = PeriodKPI.GetPeriodKPI(pid);
		                    PeriodKPICategory periodKpiCategoryKpi =
		                        PeriodKPICategory.GetPeriodKPICategory(kpiPeriod.PeriodKPICategoryId);
		                    if (periodKpiCategoryKpi.Weight == -1 && categoryKpi.ParentId == pkpic.KPICategory.ParentId)
		                    {
		                        curCate += Convert.ToInt32(essValue);
		                        cateCount++;
		                        queue.Enqueue(pid);
		                        queue.Enqueue(essValue);
		                        queue.Enqueue(essId);
		                    }
		                }
		            }

		            // A lone KPI takes the entire budget; in the manual case rejustWeight already
		            // equals pkpic.Weight, so both branches write the same amount.
		            if (cateCount == 1)
		            {
		                DataRow drNew = dt.NewRow();
		                drNew["id"] = id;
		                if (pkpic.Weight == -1)
		                {
		                    drNew["weight"] = rejustWeight.ToString("0.00");
		                }
		                else
		                {
		                    drNew["weight"] = pkpic.Weight.ToString("0.00");
		                }
		                // DataRow lookup by name ignores case, so "essentialityId" fills the
		                // EssentialityId column.
		                drNew["essentialityId"] = new Guid(nodes[3].Attributes["value"].Value);
		                dt.Rows.Add(drNew);
		            }
		            else
		            {
		                decimal totalWeight = 0;//前面的已分配的指标权重
		                decimal curKpiWeight=0;
		                // Each KPI except the last gets its rounded share, and the last gets the
		                // remainder, so the shares always add up to the budget. Example: a budget
		                // of 100 with three equal values gives 33.33, 33.33 and 33.34. An empty
		                // queue adds no rows.
		                while (queue.Count >= 3)
		                {
		                    if (queue.Count == 3)
		                    {
		                        curKpiWeight = rejustWeight - totalWeight;
		                        DataRow drNew = dt.NewRow();
		                        drNew["id"] = (Guid) queue.Dequeue();
		                        queue.Dequeue();
		                        drNew["weight"] = curKpiWeight.ToString("0.00");
		                        drNew["essentialityId"] = (Guid) queue.Dequeue();
		                        dt.Rows.Add(drNew);
		                    }
		                    else
		                    {
		                        Guid pid = (Guid) queue.Dequeue();
		                        int essValue = (int) queue.Dequeue();
		                        // If every collected essentiality value is 0, curCate is 0 and
		                        // this decimal division throws, which ends in the error redirect
		                        // below.
		                        curKpiWeight = Math.Round((essValue/(decimal) curCate)*rejustWeight, 2);
		                        DataRow drNew = dt.NewRow();
		                        drNew["id"] = pid;
		                        drNew["weight"] = curKpiWeight.ToString("0.00");
		                        drNew["essentialityId"] = (Guid) queue.Dequeue();
		                        dt.Rows.Add(drNew);
		                        totalWeight += curKpiWeight;
		                    }
		                }
		            }
		        }
		        // Nothing is saved until every row has been computed; a duplicate id raises a
		        // constraint error when the row is added and also ends in the catch.
		        Update(dt);
		    }
		    catch (Exception ex)
		    {
		        // Both the fixed message and the exception text are URL-encoded and joined with
		        // "~" into a single ErrMsg parameter.
		        string msg = Server.UrlEncode(HRResource.GetResource("权重设置失败！", "009036043145"));
		        string msg2 = Server.UrlEncode(ex.Message);
		    
		        string url = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + msg + "~" + msg2;
		        Response.Redirect(url);
		        return;
		    }
		    this.ltscript.Text = "alert('" + HRResource.GetResource("权重设置成功！", "009036043146") + "'); pageReturnValue=true; window.close();";
        }

		/// <summary>
		/// The id column is the primary key, which makes the skip check in lbSure_Click and
		/// duplicate detection work. Update reads the columns by position, so their order here
		/// matters.
		/// </summary>
		private DataTable MakeNamesTable()
		{
			DataTable dataTable = new DataTable("Names");         
			DataColumn column;  
			column = new DataColumn();
			column.DataType = Type.GetType("System.String");
			column.ColumnName = "id";
			dataTable.Columns.Add(column);

			column = new DataColumn();
			column.DataType = Type.GetType("System.String");
			column.ColumnName = "weight";
			dataTable.Columns.Add(column);

            column = new DataColumn();
            column.DataType = Type.GetType("System.String");
            column.ColumnName = "EssentialityId";
            dataTable.Columns.Add(column);

			DataColumn[] PrimaryKeyColumns = new DataColumn[1];
			PrimaryKeyColumns[0] = dataTable.Columns["id"];
			dataTable.PrimaryKey = PrimaryKeyColumns;
			return dataTable;
		}

		private void Update(DataTable dt)
		{
		    // Columns are read as 0 = KPI id, 1 = weight and 2 = essentiality id, and each is
		    // parsed back from its stored string.
		    foreach (DataRow row in dt.Rows)
		    {
		        PeriodKPI.Update(new Guid(row[0].ToString()), Convert.ToDecimal(row[1].ToString()), new Guid(row[2].ToString()));
		    }
		}

		/// <summary>
		/// InitializeComponent attaches lbSure's click to lbSureNew_Click and sets the button
		/// captions from resources before the base page's init runs.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.lbSure.Click += new System.EventHandler(this.lbSureNew_Click);
			this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
			this.Load += new System.EventHandler(this.Page_Load);
            this.imgBtnSure.Text = HRResource.GetResource("确定", "009036039732");
            this.imgBtnCancel.Text = HRResource.GetResource("取消", "009036039579");
		}
	}
}
