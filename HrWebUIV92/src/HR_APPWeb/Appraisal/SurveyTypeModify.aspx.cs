/*
 * Builds a grid of survey categories on the first request. Page_Load calls Init_Spread once;
 * Init_Spread sets up the KDSpread control's columns and then gives it the table built by
 * GetDataTable. GetDataTable copies only the categories whose ID lies strictly between 8 and 19
 * from the current survey type data into a new five-column table. It replaces each category's name
 * with a numbered localized label.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;

using Kingdee.ERP.HRMS.BusinessFacade.MyFavorites;
using Kingdee.ERP.HRMS.Common.Data;
using Kingdee.ERP.HRMS.Util;

namespace HR_APPWeb.Appraisal
{
	/// <summary>
	/// SurveyTypeModify 的摘要说明。
	/// </summary>
    public class SurveyTypeModify : Kingdee.HR.Base.KDBasePage
	{
		protected Kingdee.Web.UI.WebControls.KDSpread KDSpread1;

		private void Page_Load(object sender, System.EventArgs e)
		{
            this.PrepareResources(typeof(SurveyTypeModify));//准备资源

			if (!IsPostBack)
			{
				Init_Spread();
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
			Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// 初始化并填充Spread
		/// </summary>
		private void Init_Spread()
		{
			this.KDSpread1.ExtentX = 0;
			this.KDSpread1.ExtentY = 0;
			this.KDSpread1.Width = "100%";
			this.KDSpread1.Height = "100%";
			this.KDSpread1.ShowSerialColumn = true;
			this.KDSpread1.AllowSort = false;
			this.KDSpread1.ShowColHeaders = true;
			this.KDSpread1.AllowRowMove = false;
			this.KDSpread1.CtrlID = "KDSpread1";

			// The four pipe-delimited strings describe the same columns position by position:
			// header, bound field, cell type and width. They must list the columns in the same
			// order and with the same count, five here.
			string headerText = "";
			string fieldText  = "";
			string cellTypes  = "";
			string colWidths  = "";
			headerText = "ID|" + HRResource.GetResource("名称", "009036039618") + "|" + HRResource.GetResource("简体别名", "009036040802") + "|" + HRResource.GetResource("繁体别名", "009036040803") + "|" + HRResource.GetResource("英文别名", "009036040804");
			fieldText  = "ID|Name|Description|Description_Cht|Description_EN";
			cellTypes  = "ID|Name|Description|Description_Cht|Description_EN";
			// The ID column gets width 0 while the four text columns get 20 each, so each row
			// carries its key without the key taking display width.
			colWidths  = "0|20|20|20|20";

			this.KDSpread1.HeaderText = headerText;
			this.KDSpread1.FieldText = fieldText;
			this.KDSpread1.CellTypes = cellTypes;
			this.KDSpread1.ColsWidth = colWidths;

			this.KDSpread1.DataSource = GetDataTable();
		}

		/// <summary>
		/// 获取所有测评分类的数据
		/// </summary>
		/// <returns></returns>
		private DataTable GetDataTable()
		{
			// These column names must match the FieldText list in Init_Spread; renaming one here
			// requires renaming it there as well.
			DataTable dt  = new DataTable();
			// 定义数据结构
			dt.Columns.Add(new DataColumn("ID", typeof(string)));
			dt.Columns.Add(new DataColumn("Name", typeof(string)));
			dt.Columns.Add(new DataColumn("Description", typeof(string)));
			dt.Columns.Add(new DataColumn("Description_Cht", typeof(string)));
			dt.Columns.Add(new DataColumn("Description_EN", typeof(string)));

			//获得当前测评分类
			DataTable stDt = Kingdee.ERP.HRMS.BusinessFacade.Appraisal.SurveyType.GetCurrentSurveyType();
			
			// 筛选出指定人测评的数据行
			DataRow[] drs = stDt.Select("ID > 8 AND ID < 19");
			// The filter is strict at both ends, so IDs 8 and 19 are left out. The count numbers
			// the copied rows from 1 in the order Select returns them, independent of their IDs.
			// With three matching rows, the names become the localized label followed by 1, 2 and
			// 3.
			int count = 0;
			foreach (DataRow dr in drs)
			{
				count++;

				DataRow row = dt.NewRow();
				// The values are copied as strings; a DBNull source value becomes an empty string
				// through ToString.
				row["ID"]			 = dr["ID"].ToString();
				row["Name"]			 = HRResource.GetResource("指定人", "009036040805") + count.ToString();
				row["Description"]	 = dr["Description"].ToString();
				row["Description_Cht"]= dr["Description_Cht"].ToString();
				row["Description_EN"]= dr["Description_EN"].ToString();
				dt.Rows.Add(row);
			}

			// An empty table comes back when no category falls in the range.
			return dt;
		}


	}
}
