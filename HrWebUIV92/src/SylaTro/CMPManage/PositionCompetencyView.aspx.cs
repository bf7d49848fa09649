/*
 * Shows which organisation units and positions have been assigned one competency, with that
 * competency's details above the grid. The grid pulls its rows through its GetDataSource event.
 * The handler builds SQL from a report schema chosen by the Type request value and narrows it to
 * the competency and unit codes carried in the schema's advance text. It also stores the
 * competency id in m_selectCompetency, which GetCompetencyDataSource later reads to load the
 * header fields, so the grid's data fetch has to come first. The header values are kept in view
 * state and survive postbacks.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using System.Xml;
using System.Text;
using Kingdee.ERP.HRMS.Data;

namespace SylaTro.CMPManage
{
	/// <summary>
	///		PositionCompetecyView 的摘要说明。
	/// </summary>
	public class PositionCompetencyView : Kingdee.HR.Base.KDBasePage
	{
		protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
        protected HRMSUIV92.UserControls.framebase MyBanner1;
       

        /// <summary>
        /// Set only in GetDataSource, from the third '~'-separated part of the schema's advance
        /// text, and null until then.
        /// </summary>
        protected string m_selectCompetency;

		#region 页面事件控制
		private void Page_Load(object sender, System.EventArgs e)
		{
            PrepareResources(typeof(PositionCompetencyView));
            this.MyBanner1.text = HRResource.GetResource("职位素质要求分配结果", "009039048239");
			// 在此处放置用户代码以初始化页面
			if (!this.IsPostBack)
			{
				InitialGrid();
                this.dgItemList.DataBind();

                // Relies on m_selectCompetency having been set during the grid's data fetch. If it
                // was not, EscapeSqlValue turns the null id into an empty string and the query
                // looks for CompetencyID=''.
                DataTable dt = GetCompetencyDataSource();
                string competencydscr="";
                // Joins every level row as Level(Description); for example, levels 1 and 2
                // described as basic and advanced give "1(basic);2(advanced);".
                for(int i=0;i<dt.Rows.Count;i++)
                         {
                            competencydscr=competencydscr+dt.Rows[i]["Level"].ToString();
                            competencydscr=competencydscr+"("+dt.Rows[i]["LevelDescription"].ToString()+");";
                         } 
                // Category, code and content come from the first row only, since the query returns
                // rows of a single competency; with no rows the view-state values are left as they
                // were.
                if(dt.Rows.Count>0)
                {
                  CategoryName=dt.Rows[0]["CategoryName"].ToString();
                  CompetencyCode=dt.Rows[0]["CompetencyCode"].ToString();
                  CompetencyContent=dt.Rows[0]["CompetencyContent"].ToString();
                  LevelAndDescriptions=competencydscr;
                }
				
			}
		}
		#endregion

		#region 自定义方法
		/// <summary>
		/// 设置DataGrid列标题
		/// </summary>
		private void InitialGrid()
		{
			// Column 0 keeps the header from its markup, and the grid needs at least five columns.
			this.dgItemList.Columns[1].HeaderText = HRResource.GetResource("组织单元", "009039048235"); 
			this.dgItemList.Columns[2].HeaderText = HRResource.GetResource("职位", "009039044392");
			this.dgItemList.Columns[3].HeaderText = HRResource.GetResource("素质指标级别", "009039048087"); 
			this.dgItemList.Columns[4].HeaderText = HRResource.GetResource("重要性", "009039048236");
		}

		/// <summary>
		/// 转义SQL字符串中的单引号
		/// </summary>
		private static string EscapeSqlValue(string value)
		{
			// Doubles each single quote so the value stays inside its quoted literal, for example
			// O'Neil becomes O''Neil; null becomes an empty string.
			if (value == null)
			{
				return string.Empty;
			}
			return value.Replace("'", "''");
		}

		/// <summary>
		/// 获取DataGrid显示的数据
		/// </summary>
		private DataTable GetDataSource()
		{
			SchemaSession schemaSession = SchemaSessionFactory.Instance.GetSchemaSession(Request["Type"]);

			XmlDocument xmlDoc = schemaSession.SchemaContent;
			SchemaContentParser xmlParser = new SchemaContentParser(xmlDoc,true);
			string sql = "SELECT * " + xmlParser.Sql;
            bool hasWhere = (sql.IndexOf("WHERE") != -1);
            bool hasOrder = (sql.IndexOf("ORDER") != -1);
			// The advance text needs at least three '~'-separated parts or para[2] throws. Part 0
			// is a comma list of unit codes, and part 1 is not read here.
			string paraAdrance = xmlParser.Advance.InnerText;
			string[] para = paraAdrance.Split('~');
			m_selectCompetency =para[2];
			string sql_CompetencyID = "HR_V_PositonCompetencyResultView.CompetencyID='" + EscapeSqlValue(m_selectCompetency) + "'";
			string sql_UnitCode = "";
			string strTemp = para[0];
			if ("" != strTemp) 
			{
				// Empty items from stray commas are skipped, so codes "01,,02" give (UnitCode='01'
				// OR UnitCode='02'), joined to the competency test with AND.
				string[] hopeArea = strTemp.Split(',');
				foreach (string unitCode in hopeArea) 
				{
					if ("" != unitCode) 
					{
						if ("" != sql_UnitCode) 
						{
							sql_UnitCode += " OR ";
						}
						sql_UnitCode += "HR_V_PositonCompetencyResultView.UnitCode='" + EscapeSqlValue(unitCode) + "'";
					}
				}
			}

			string sqlTemp;
			if ("" == sql_UnitCode) 
			{
				sqlTemp = sql_CompetencyID;
			}
			else 
			{
				sql_UnitCode = "(" + sql_UnitCode + ")";
				sqlTemp = sql_CompetencyID + " AND " + sql_UnitCode;
			}
			// When the schema SQL already has a WHERE, the new test goes right after the first
			// "WHERE " and ends in " AND ", so it is combined with the existing condition.
			// Otherwise a WHERE clause is added before ORDER BY, or at the end. The text search is
			// case-sensitive.
			if (hasWhere)
			{
				sqlTemp += " AND ";
				sql = sql.Insert(sql.IndexOf("WHERE") + 6,sqlTemp);
			}
			else
			{
				sqlTemp = " WHERE " + sqlTemp + " ";
				if (!hasOrder)
				{
					sql = sql.Insert(sql.Length ,sqlTemp);
				}
				else
				{
					sql = sql.Insert(sql.IndexOf("ORDER BY") ,sqlTemp);
				}
			}

			// Any query error returns null, so the grid gets no data source.
			try
			{
				DataTable dt = null;
			    DbUtils.RunSelectCommand(sql, out dt);
				return dt;
			}
			catch
			{
				return null;
			}
		}

		private void dgItemList_GetDataSource(object sender, EventArgs e)
		{
			Kingdee.Web.UI.WebControls.KDGrid DataGrid = (Kingdee.Web.UI.WebControls.KDGrid)sender;
			DataGrid.DataSource = GetDataSource();
			// CompetencyID becomes the grid's key column for its rows.
			DataGrid.DataKeyField = "CompetencyID";
		}

		private DataTable GetCompetencyDataSource()
		{
            string sql;            
            string CompetencyId=GetSelectCompetency();
            sql = "SELECT * FROM HR_V_CompetencyInfo WHERE CompetencyID='" + EscapeSqlValue(CompetencyId) + "'";
            
            try
            {
                DataTable dt = null;
                DbUtils.RunSelectCommand(sql, out dt);
                return dt;
            }
            catch
            {
                return null;
            }
		}
		#endregion

		#region 属性
        // 大类名称
        protected string CategoryName
        {
            get
            {
                // Each of these properties returns an empty string until a value is stored. It
                // keeps the value in view state, so the value is present again after a postback.
                if (this.ViewState["CategoryName"] == null)
                {
                    return string.Empty;
                }
                else
                {
                    return this.ViewState["CategoryName"].ToString();
                }
            }
            set
            {
                this.ViewState["CategoryName"] = value;
            }
        }

        protected string CompetencyCode
        {
            get
            {
                if (this.ViewState["CompetencyCode"] == null)
                {
                    return string.Empty;
                }
                else
                {
                    return this.ViewState["CompetencyCode"].ToString();
                }
            }
            set
            {
                this.ViewState["CompetencyCode"] = value;
            }
        }

        protected string CompetencyContent
        {
            get
            {
                if (this.ViewState["CompetencyContent"] == null)
                {
                    return string.Empty;
                }
                else
                {
                    return this.ViewState["CompetencyContent"].ToString();
                }
            }
            set
            {
                this.ViewState["CompetencyContent"] = value;
            }
        }

        protected string LevelAndDescriptions
        {
            get
            {
                if (this.ViewState["LevelAndDescriptions"] == null)
                {
                    return string.Empty;
                }
                else
                {
                    return this.ViewState["LevelAndDescriptions"].ToString();
                }
            }
            set
            {
                this.ViewState["LevelAndDescriptions"] = value;
            }
        }

		// 获取被查看的素质ID
		private string GetSelectCompetency()
		{
			return m_selectCompetency;
		}

		/// <summary>
		/// Builds a WHERE clause from filter nodes. Each node adds its left text, table.column,
		/// comparison, value, right text and link word. The last node's link is written too, so the
		/// nodes must supply their own bracketing and connectors. No nodes gives an empty string.
		/// </summary>
		private string MakeWhereSql(XmlNodeList nodes)
		{
			StringBuilder sb = new StringBuilder();
			if(nodes.Count == 0)
			{
				return sb.ToString();
			}
			sb.Append(" WHERE (");
			for(int i = 0;i<nodes.Count;i++)
			{
				sb.Append(nodes[i].Attributes["left"].Value);
				sb.Append(nodes[i].Attributes["tableName"].Value);
				sb.Append(".");
				sb.Append(nodes[i].Attributes["sysName"].Value);
				sb.Append(" "+ nodes[i].Attributes["compare"].Value + " ");
				sb.Append(nodes[i].Attributes["value"].Value);
				sb.Append(nodes[i].Attributes["right"].Value);
				sb.Append(" "+ nodes[i].Attributes["link"].Value + " ");
			}

			sb.Append(")");
			sb.Append("\n");
			return sb.ToString();
		}

		/// <summary>
		/// Lists table.column with its sort direction for each node, separated by commas after
		/// ORDER BY; two nodes could give " ORDER BY T.A ASC,T.B DESC". No nodes gives an empty
		/// string.
		/// </summary>
		private string MakeOrderSql(XmlNodeList nodes)
		{
			StringBuilder sb = new StringBuilder();
			if(nodes.Count == 0)
			{
				return sb.ToString();
			}
			sb.Append(" ORDER BY ");

			for(int i = 0;i<nodes.Count;i++)
			{
				if(i!=0)
				{
					sb.Append(",");
				}
				sb.Append(nodes[i].Attributes["tableName"].Value);
				sb.Append(".");
				sb.Append(nodes[i].Attributes["sysName"].Value);
				sb.Append(" ");
				sb.Append(nodes[i].Attributes["sort"].Value);
			}
			return sb.ToString();
		}
		#endregion

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit, so the Load and GetDataSource handlers are
		/// attached before the grid can ask for data.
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
			this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);

		}
		#endregion
	}
}
