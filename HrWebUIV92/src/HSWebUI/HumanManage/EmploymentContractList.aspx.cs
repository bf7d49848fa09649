/*
 * Lists employment contracts for a set of employee IDs posted to the page on its first load, shown
 * in a KDGrid that can be sorted and searched. The IDs are kept in ViewState so postbacks reuse
 * them. When the grid asks for data, the contracts are fetched again for those IDs, filtered by
 * the grid's search keyword and ordered by the stored sort pair or a default order. Column headers
 * and button texts are localised on every request.
 */
namespace HSWebUI.HumanManage
{
    using System;
    using System.Data;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using Kingdee.Web.UI.WebControls;
    using Kingdee.HR.Base;
    using Kingdee.ERP.HRMS.WebUI;
    using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
    using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
    using Kingdee.ERP.Web.UI;
    using Kingdee.ERP.HRMS.Common;
    using Pair = System.Web.UI.Pair;

    /// <summary>
    /// EmploymentContractList 的摘要说明。
    /// </summary>
    public class EmploymentContractList :  KDBasePage
    {
      protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
      protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
      protected System.Web.UI.WebControls.Label lblBarName;
      protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;

      /// <summary>
      /// Holds the comma-separated employee IDs read from the form on the first request. ViewState
      /// carries them across postbacks, so later requests never read the form again.
      /// </summary>
      private string EemployeeIDs
      {
        get
        {
          // A missing value reads as empty. Split(',') on that gives one empty ID.
          if (this.ViewState["EemployeeIDs"] == null) return string.Empty;
          else return this.ViewState["EemployeeIDs"].ToString();
        }
        set { this.ViewState["EemployeeIDs"] = value; }
      }
      private void Page_Load(object sender, System.EventArgs e)
      {
        #region 多语言处理
        PrepareResources(typeof(EmploymentContractList));
        // Runs on every request, including postbacks, so the localised texts are set each time.
        this.InitControls();
        #endregion
        if (!this.IsPostBack)
        {
          //获取页面传入的参数值
          EemployeeIDs = Request.Form["hdParam"];

          // Rows are supplied by dgItemList_GetDataSource, which InitializeComponent attaches to
          // the grid.
          this.dgItemList.AutoSort = true;
          this.dgItemList.ShowSearchTextBox = true;
          this.dgItemList.DataBind();
        }
      }
      private void InitControls()
      {
        lblBarName.Text = HRResource.GetResource("查询结果","009019028490");
        // These indexes are tied to the column order in the markup. Column 0 is left unlabelled.
        dgItemList.Columns[1].HeaderText = HRResource.GetResource("职员代码", "009019028259");
        dgItemList.Columns[2].HeaderText = HRResource.GetResource("姓名", "009019027766");
        dgItemList.Columns[3].HeaderText = HRResource.GetResource("所属公司/部门", "009019031777");
        dgItemList.Columns[4].HeaderText = HRResource.GetResource("职位", "009019031778");
        dgItemList.Columns[5].HeaderText = HRResource.GetResource("合同编号", "009019031779");
        dgItemList.Columns[6].HeaderText = HRResource.GetResource("劳动合同", "009019031780");
        dgItemList.Columns[7].HeaderText = HRResource.GetResource("劳动合同到期日", "009019031781");
        imgBtnSure.Text = HRResource.GetResource("确定", "009019027757");
        imgBtnCancel.Text = HRResource.GetResource("取消", "009019027756");
      }

        private DataTable GetDataSource()
        {
            string sortExpress = string.Empty;
            Pair orderPair = (Pair)ViewState["dgSortExpress"];
            // Brackets, * and % in the keyword are wrapped in brackets so LIKE treats them
            // literally. For example, 50% becomes 50[%].
            string keyword = dgItemList.SearchKeyword;
            // Quotes are removed, not escaped, because the keyword goes inside a '...' literal in
            // a DataTable.Select filter.
            keyword = System.Text.RegularExpressions.Regex.Replace(keyword.Replace("'", ""), @"[\[\]*%]", "[$0]");
            string empIDs=EemployeeIDs;
            
            // Contracts are reloaded on every call, and nothing is cached between grid requests.
            DataTable dt = Contract.GetEmployeeEmploymentContracts(empIDs.Split(','));
            // Copying the selected rows into a clone gives a table in the sorted, filtered order,
            // which is what the grid binds to.
            DataTable dtNew = dt.Clone();
            // With no pair under dgSortExpress, the default unit, position and name order is used.
            // Otherwise First and Second are joined, so FEmpName and DESC give "FEmpName DESC".
            if (orderPair == null)
                sortExpress = "FUnitName,FPositionName,FEmpName";
            else
                sortExpress = (string)orderPair.First + " " + (string)orderPair.Second;

            DataRow[] drs;
            // The keyword is matched as a substring of the employee name, employee code, serial
            // number or contract name. Any one match keeps the row.
            if (keyword != "")
            {
                drs = dt.Select(string.Format("FEmpName LIKE '%{0}%' OR  FEmpCode  LIKE '%{0}%' OR FSerialNo LIKE '%{0}%' OR FContractName LIKE '%{0}%'", keyword), sortExpress);
            }
            else
            {
                // An empty filter selects every row and only applies the sort.
                drs = dt.Select("", sortExpress);
            }
            foreach (DataRow dr in drs)
            {
                // Rows.Add with an ItemArray creates new rows, because a DataRow cannot belong to
                // two tables.
                dtNew.Rows.Add(dr.ItemArray);
            }
            return dtNew;
        }
      #region Web 窗体设计器生成的代码
      /// <summary>
      /// InitializeComponent attaches the Load and grid handlers before base.OnInit runs.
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
          this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
          this.Load += new System.EventHandler(this.Page_Load);
			}
      #endregion

     
      #region dgItemList事件
      /// <summary>
      /// 得到下列表的数据
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void dgItemList_GetDataSource(object sender, System.EventArgs e)
      {
          // The cast requires the sender to be a KDGrid, as dgItemList is.
          KDGrid dg = (KDGrid)sender;
        dg.DataSource = GetDataSource();
        // FEmpID is used as the row key.
        dg.DataKeyField = "FEmpID";
      }

      #endregion
      
	}
}
