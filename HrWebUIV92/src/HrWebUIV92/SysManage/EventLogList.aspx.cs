/*
 * Lists event-log entries in a KDGrid, optionally filtered by a SearchOption request parameter,
 * and lets the user clear the whole log. The constructor hooks Page_Init, so InitializeComponent
 * attaches the handlers during Init. Each time the grid asks for data, dgItemList_GetDataSource
 * inserts a template column at index 1 and GetDatasource fetches the rows. The template's icon and
 * label are bound per row from the EntryType value.
 */
namespace HrWebUIV92.SysManage 
{
	using System;
	using System.ComponentModel;
	using System.Data;
	using System.Drawing;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Kingdee.ERP.HRMS.KDHRWebControls;
	using Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem;
	using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
	using Kingdee.HR.Base;
	using Kingdee.ERP.HRMS.Common;
	using Kingdee.Web.UI.WebControls;


	/// <summary>网站更新日志列表
	/// </summary>	
	public class EventLogList : KDBasePage
	{
		protected KDGrid dgItemList;
		protected LinkButton lbClear;

		public EventLogList()
		{
			// Page here is this instance. Hooking Init from the constructor takes the place of an
			// OnInit override.
			this.Page.Init += new System.EventHandler(this.Page_Init);
		}

		#region Page_Load 页面加载
		/// <summary>页面加载事件
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面

			if (!IsPostBack) 
			{
				//默认可排序
				dgItemList.AutoSort = true;
				// Binding only on first load leaves later refreshes to lbClear_Click.
				dgItemList.DataBind();
			}
		}
		#endregion

		#region WebForm Designer generated code
		/// <summary>
		/// 动态增加列（图标、名称）
		/// </summary>
		/// <param name="ctrl"></param>
		private void BuildTemplateTypeColumn(System.Web.UI.Control ctrl)
		{
			// The image is added before the link, so each row's icon appears to the left of its
			// label.
			HyperLink hplType = new HyperLink();
			hplType.ID = "hpltype";
			hplType.DataBinding += new System.EventHandler(this.DataBind__hpltype);

            System.Web.UI.WebControls.Image imgtype = new System.Web.UI.WebControls.Image();
			imgtype.ID = "imgtype";
			imgtype.DataBinding+=new System.EventHandler(this.DataBind__imgtype);

            System.Web.UI.IParserAccessor acc = ctrl as System.Web.UI.IParserAccessor;
			acc.AddParsedSubObject (imgtype);
			acc.AddParsedSubObject (hplType);
		}
		
		/// <summary>图标</summary>
		public void DataBind__imgtype(object sender, System.EventArgs e) 
		{
            System.Web.UI.WebControls.Image image;
			System.Data.DataRowView DataItem;
			DataGridItem TemplateContainer;
            EventLogEntryType _type;
            image = (System.Web.UI.WebControls.Image)sender;
			TemplateContainer = (DataGridItem)image.NamingContainer;
			DataItem = ((DataRowView)TemplateContainer.DataItem);
			// The EntryType value must unbox to the enum. Its name picks the image; for example,
			// Error gives ../images/Error.gif.
			_type = (EventLogEntryType)(DataItem["EntryType"]);
			image.ImageUrl = "../images/" + _type.ToString() + ".gif";
		}

		/// <summary>名称</summary>
		public void DataBind__hpltype(object sender, System.EventArgs e) 
		{
			HyperLink hpl;
			System.Data.DataRowView DataItem;
			DataGridItem TemplateContainer;
            EventLogEntryType _type;
			hpl = (HyperLink)sender;
			TemplateContainer = (DataGridItem)hpl.NamingContainer;
			DataItem = ((DataRowView)TemplateContainer.DataItem);

			_type = (EventLogEntryType)(DataItem["EntryType"]);
            // Error, Information and Warning get fixed Chinese labels. Any other type shows its
            // enum name.
            switch (_type)
            {
                case EventLogEntryType.Error :
                    hpl.Text="错误";
                    break;
                case EventLogEntryType.Information:
                    hpl.Text = "信息";
                    break;
                case EventLogEntryType.Warning :
                    hpl.Text = "警告";
                    break;
                default :
                    hpl.Text = _type.ToString();
                    break;
            }
		}

		/// <summary>
		/// 转义查询条件中的单引号
		/// </summary>
		private static string EscapeSql(string value)
		{
			// Doubling single quotes keeps the value inside a SQL string literal. Null becomes "",
			// which the filters treat as "not given".
			return value == null ? "" : value.Replace("'", "''");
		}
		
		/// <summary>
		/// 数据源
		/// </summary>
		/// <returns></returns>
		protected DataTable GetDatasource()
		{
			DataTable RetDataTable=new DataTable();
			int MaxReturn;
			try
			{
				// If the grid cannot supply MaxReturn, the limit falls back to 500.
				MaxReturn = dgItemList.MaxReturn; 
			}
			catch
			{
				MaxReturn =500;
			}
			if (Request.Params["SearchOption"] == null)
			{
				RetDataTable = EventLogEntry.GetEntryListByDataTable(MaxReturn);
			}
			else  // 查询引擎
			{
				string[] SearchOption;
				string SearchString = "";
				string entryType = Request.Params["SearchOption"];
				// SearchOption needs at least six parts in the order
				// account;limit;to;from;source;types. For example, "adm;100;;;web;1,2" yields
				// (UserAccount like '%adm%')AND (Source like '%web%')AND ((EntryType = 1)OR
				// (EntryType = 2)).
				SearchOption = entryType.Split(';');
				try
				{
					// An empty or non-numeric limit falls back to 500.
					MaxReturn = Int32.Parse(SearchOption[1]);
				}
				catch
				{
					MaxReturn = 500;       
				}
				//根据操作账户查询
				if (SearchOption[0] != "") 
				{
					SearchString = "(UserAccount like '%" + EscapeSql(SearchOption[0]) + "%')";
				}
				//按时间段查询
				if (SearchOption[2] != "") 
				{
					// The end date in part 2 decides whether a time range is applied at all. When
					// it is set, the start date in part 3 is always added as the lower bound.
					if (SearchString != "")
					{
						SearchString = SearchString + "AND (TimeGenerated <= '" + EscapeSql(SearchOption[2]) + "')";
					}
					else
					{
						SearchString = SearchString + "(TimeGenerated <= '" + EscapeSql(SearchOption[2]) + "')";
					}
					SearchString = SearchString + "AND (TimeGenerated >= '" + EscapeSql(SearchOption[3]) + "')";
				}

				//按来源查询
				if (SearchOption[4] != "") 
				{
					if (SearchString != "")
					{
						SearchString = SearchString + "AND (Source like '%" + EscapeSql(SearchOption[4]) + "%')";
					}
					else
					{
						SearchString = SearchString + "(Source like '%" + EscapeSql(SearchOption[4]) + "%')";
					}
				}
				//按日志类型查询
				if (SearchOption[5] != "") 
				{
					string type="";
					string[] SearchType;
					SearchType = SearchOption[5].Split(',');
					for (int i=0;i<SearchType.Length;i++)
					{
						int entryTypeValue;
						// Type codes that are not integers are skipped, so only numbers reach the
						// SQL text.
						if (!int.TryParse(SearchType[i], out entryTypeValue))
						{
							continue;
						}
						if (type != "") 
						{
							type = type + "OR (EntryType = " + entryTypeValue + ")";
						}
						else
						{
							type = type + "(EntryType = " + entryTypeValue + ")";
						}
					}
					// If every type code is skipped, no type clause is added.
					if (type != "")
					{
						if (SearchString != "")
						{
							SearchString = SearchString + "AND (" + type +")";
						}
						else
						{
							SearchString = SearchString + "(" + type +")";
						}
					}
				}
				RetDataTable = EventLogEntry.GetEntryListByDataTable(MaxReturn,SearchString);
			}

			return RetDataTable;

		}

		private void lbClear_Click(object sender, System.EventArgs e)
		{
			EventLogEntry.ClearAll();
			// Rebinding after the clear shows the now-empty list in the same response.
			dgItemList.DataBind();
		}

		private void dgItemList_GetDataSource(object sender, System.EventArgs e)
		{
			KDGrid dg=(KDGrid)sender;

			TemplateColumn tc = new TemplateColumn();
			tc.HeaderText = "类型";
			tc.ItemTemplate = new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(BuildTemplateTypeColumn));

			// The type column goes at index 1, after the grid's first column. It is created again
			// each time the grid requests data.
			dg.Columns.AddAt(1,tc);

			dg.DataSource = GetDatasource();
			// Rows from GetEntryListByDataTable must contain an ID column for this key.
			dg.DataKeyField = "ID";

		}
		#endregion

		#region InitializeComponent
		private void InitializeComponent()
		{    
			this.lbClear.Click += new System.EventHandler(this.lbClear_Click);
			this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

        private void Page_Init(object sender, EventArgs e)
        {
            InitializeComponent();
        }
	}
}
