/*
 * Shows the employees returned by Employee.GetK3Employees in a searchable, sortable grid. On the
 * first request, Page_Load sets button captions, grid options and the mapping from grid attributes
 * to data columns, then calls DataBind. dgItemList_GetDataSource fetches the table, sets column
 * headers and sort expressions, and turns the search box text into a row filter. It also makes
 * EM_ID the row key.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.Web.UI.WebControls;

using Kingdee.HR.Base;

namespace HrWebUIV92.HumanManage
{
    public class K3EmployeesList : KDBasePage
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgsure;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton cancel;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdCondition;
        protected System.Web.UI.WebControls.LinkButton lbQuery;

        protected void Page_Load(object sender, EventArgs e)
        {
            //加载多语言资源文件
            base.PrepareResources(typeof(K3EmployeesList));
            if (!Page.IsPostBack)
            {
                // Captions come from the resource table for the current culture and are set only
                // when the page is not posted back.
                imgsure.Text = HRResource.GetResource("确定", "009019027594");
                cancel.Text = HRResource.GetResource("取消", "009019027595");
                InitKDGrid();
                HRResource.GetResource("未被启用为\"HR系统职员\"的K3职员列表", "009019032466");

                #region 字段对应
                // Each pair maps a generated attribute name to a column of the employee table; for
                // example, itemEmpID carries the EM_ID value that is also the grid's data key.
                this.dgItemList.RequireGenerateAttributes.Add("itemEmpID", "EM_ID");
                this.dgItemList.RequireGenerateAttributes.Add("itemCode", "EmpCode");
                this.dgItemList.RequireGenerateAttributes.Add("itemEmpName", "EmpName");
                this.dgItemList.RequireGenerateAttributes.Add("itemPositionID", "PositionID");
                this.dgItemList.RequireGenerateAttributes.Add("itemPositionName", "PositionName");
                this.dgItemList.RequireGenerateAttributes.Add("itemIDCardID", "IDCardID");
                this.dgItemList.RequireGenerateAttributes.Add("itemNumber", "FNumber");
                this.dgItemList.RequireGenerateAttributes.Add("itemAccount", "Account");
                this.dgItemList.RequireGenerateAttributes.Add("itemSex", "Sex");
                this.dgItemList.RequireGenerateAttributes.Add("itemBirthday", "Birthday");
                this.dgItemList.RequireGenerateAttributes.Add("itemEMail", "EMail");
                this.dgItemList.RequireGenerateAttributes.Add("itemMobile", "Mobile");
                #endregion

                this.dgItemList.DataBind();
            }
        }

        /// <summary>
        /// 初始化KDGrid设置
        /// </summary>
        private void InitKDGrid()
        {
            this.dgItemList.AutoSort = true;
            this.dgItemList.ShowSearchTextBox = true;
        }

        /// <summary>
        /// Queries the employee table on each call; when rows come back, columns 1 to 3 become
        /// sortable by FNumber, EmpName and FullName.
        /// </summary>
        protected void dgItemList_GetDataSource(object sender, EventArgs e)
        {
            System.Data.DataTable dt = GetDatasource();
            if (dt != null && dt.Rows.Count > 0)
            {
                this.dgItemList.Columns[1].SortExpression = "FNumber";
                this.dgItemList.Columns[2].SortExpression = "EmpName";
                this.dgItemList.Columns[3].SortExpression = "FullName";
            }

            // Headers are set whether or not rows came back, so an empty grid still shows
            // localized titles.
            this.dgItemList.Columns[1].HeaderText = HRResource.GetResource("代码", "009019031376");
            this.dgItemList.Columns[2].HeaderText = HRResource.GetResource("名称", "009001024346");
            this.dgItemList.Columns[3].HeaderText = HRResource.GetResource("全名称", "009004026885");

            string strSearchKeyWord = "";
            strSearchKeyWord = this.dgItemList.SearchKeyword == "" ? "" : this.dgItemList.SearchKeyword;
            // Doubling single quotes keeps the keyword inside the quoted pattern, so O'Neil
            // becomes O''Neil.
            strSearchKeyWord = strSearchKeyWord.Replace("'", "''");
            // A non-empty keyword such as 01 becomes the filter FNumber like'%01%' or EmpName
            // like'%01%' or FullName like'%01%', and an empty keyword stays empty.
            strSearchKeyWord = (strSearchKeyWord == "") ? "" : "FNumber like'%" + strSearchKeyWord + "%' or EmpName like'%" + strSearchKeyWord + "%' or FullName like'%" + strSearchKeyWord + "%'";

            // The built filter replaces the raw keyword in SearchKeyword only when there are rows;
            // otherwise the keyword is cleared.
            if (dt != null && dt.Rows.Count > 0)
            {
                this.dgItemList.SearchKeyword = strSearchKeyWord;
            }
            else
            {
                this.dgItemList.SearchKeyword = "";
            }

            if (dt != null)
            {
                try
                {
                    // A null table leaves the data source unassigned; any exception from the
                    // assignment is rethrown as a plain Exception with a fixed message.
                    this.dgItemList.DataSource = dt;
                }
                catch (Exception)
                {
                    throw new Exception("dgItemList_GetDataSource is error!");
                }

            }
            // Row keys come from EM_ID, the same column that itemEmpID is mapped to in Page_Load.
            this.dgItemList.DataKeyField = "EM_ID";
        }

        /// <summary>
        /// 获取kdTable
        /// </summary>
        /// <returns></returns>
        protected System.Data.DataTable GetDatasource()
        {
            System.Data.DataTable dt = Employee.GetK3Employees();
            return dt;
        }
    }
}
