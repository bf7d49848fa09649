/*
 * Lists training activities in a searchable, sortable grid, limited to the organizational units
 * the user may see. On every request Page_Load sets the private RightCode from the menu query
 * value. One hard-coded user id gets "KD01"; everyone else gets the permission code for the
 * function id that menu selects. When menu or SelectMode is absent from the query, both RightCode
 * and SelectMode are set empty. dgItemList_GetDataSource returns no rows when RightCode is empty,
 * and otherwise returns activities whose unit code starts with one of the user's permission
 * ranges.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using DataAccessFacade = Kingdee.ERP.HRMS.Data.DbUtils;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.WebUI;

namespace HrWebUIV92.TRManage
{
	/// <summary>
	/// 培训活动
	/// </summary>
	public class TrainActivityTree : KDBasePage
	{
		protected HRMSUIV92.UserControls.framebase MyBanner1;
		protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
        protected System.Web.UI.WebControls.Literal ltscript;

		#region page events

		private void Page_Load(object sender, System.EventArgs e)
		{
            base.PrepareResources(typeof(TrainActivityTree));
			MyBanner1.text = HRResource.GetResource("培训活动", "009039045362");
            ltscript.Text = "";
			// Both query values are required. If either is missing, RightCode stays empty and the
			// grid shows no rows.
			if(Request["menu"] != null && Request["SelectMode"] != null)
			{
				try
				{					
					// Any exception in this block is caught and ignored, which leaves RightCode
					// empty and so also produces an empty grid.
					User myuser = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(WebUtils.GetCurrentUserName());					
					//为超级管理员
					if (myuser.ID.ToString().ToLower() == "A3BD5182-CA00-4584-94F7-7DD54E82B7A6".ToLower())
					{
						this.RightCode = "KD01";
					}
					else
					{												
						// A menu value other than report or record leaves FuncID[0] as Guid.Empty.
						Guid[] FuncID = new Guid[1];                        
						switch(Request["menu"].ToString())
						{
							case "report":	//组织计划
								FuncID[0]=new Guid("87caf59a-4cf7-4408-8bc4-18c593cb077a");
								break;
							case "record":	//活动纪录
								FuncID[0]=new Guid("2c607b54-391a-414c-aeac-6cc3202501ff");
								break;
						}
						this.RightCode = WebUtils.GetPermissionCode(FuncID);						
					}
				}
				catch
				{
				}

				// SelectMode is copied on every request, postbacks included.
				this.SelectMode = Request["SelectMode"].ToString();
			}
			else
			{
				RightCode="";
				SelectMode="";
			}
			// RightCode is already set at this point, so the first DataBind builds the intended
			// query.
			if(!IsPostBack)
			{
                this.InitialGrid();               
                this.dgItemList.DataKeyField = "ID";
                this.dgItemList.AutoSort = true;
                this.dgItemList.ShowSearchTextBox = true;
                dgItemList.DataBind();
			}
        }

        /// <summary>
        /// Column 0 is left untitled. Indexes 1 to 9 must follow the grid's declared columns.
        /// </summary>
        private void InitialGrid()
		{
            this.dgItemList.Columns[1].HeaderText = HRResource.GetResource("活动编码", "009039045264");
            this.dgItemList.Columns[2].HeaderText = HRResource.GetResource("培训活动名称", "009039045363");
            this.dgItemList.Columns[3].HeaderText = HRResource.GetResource("所属组织单元", "009039045367");
            this.dgItemList.Columns[4].HeaderText = HRResource.GetResource("开始时间", "009039044398");
            this.dgItemList.Columns[5].HeaderText = HRResource.GetResource("结束时间", "009039045364");
            this.dgItemList.Columns[6].HeaderText = HRResource.GetResource("状态", "009039044400");
            this.dgItemList.Columns[7].HeaderText = HRResource.GetResource("创建时间", "009039045365");
            this.dgItemList.Columns[8].HeaderText = HRResource.GetResource("审核时间", "009039045366");
            this.dgItemList.Columns[9].HeaderText = HRResource.GetResource("费用", "009039044397");
        }
		#endregion

		/// <summary>
		/// Not kept in view state. The initializer resets it to "" on each request until Page_Load
		/// assigns it, so it must be set before any bind.
		/// </summary>
		private string RightCode = "";

        private void dgItemList_GetDataSource(object sender, System.EventArgs e)
        {
            DataTable dt;
           // With an empty code the same column list is queried with "where 1=2". That returns a
           // table shaped for the grid but with no rows.
           if (RightCode == "")
            {
                // RunStatus 0 to 5 maps to localized labels, and any other value maps to ''. Style
                // 21 truncated to varchar(10) keeps only the yyyy-mm-dd date part.
                String sql = @"select a.ID,a.Code,a.Name,a.StartDate,a.EndDate,b.fullName,
						Status = Case When a.RunStatus=0 Then '" + HRResource.GetResource("未提交", "009039044650") + @"' When a.RunStatus=1 Then '"+ HRResource.GetResource("审批中", "009039045320") + @"' When a.RunStatus=2 Then '" + HRResource.GetResource("审批通过", "009039045321") + @"'  
						When a.RunStatus=3 Then '" + HRResource.GetResource("审批未通过", "009039045322") + @"'  When a.RunStatus=4 Then '" + HRResource.GetResource("活动开始", "009039045323") + @"'  When a.RunStatus=5 Then '" + HRResource.GetResource("活动结束", "009039045324") + @"' Else '' End,
						convert(varchar(10),a.CreateDate,21)as CreateDate,a.Budget,
						convert(varchar(10),a.ApproveDate,21)as ApproveDate
						from HR_TR_TrainActivity a left join org_Unit b on a.UnitID=b.ID where 1=2";
                DataAccessFacade.RunSelectCommand(sql, out dt);
            }
            else
            {            
			    //根据权限码获取用户授权范围
                Guid functionId=Guid.Empty;
                // Repeats the menu-to-function mapping from Page_Load; any other menu value leaves
                // Guid.Empty.
                switch(Request["menu"].ToString())
                {
                    case "report":	//组织计划
                        functionId=new Guid("87caf59a-4cf7-4408-8bc4-18c593cb077a");
                        break;
                    case "record":	//活动纪录
                        functionId=new Guid("2c607b54-391a-414c-aeac-6cc3202501ff");
                        break;
                }
			    string[] AuthorizeArea= WebUtils.GetUserPermissionRanges(functionId);
			    string AuthorizeUnit="";
			    // Joins the ranges into an OR of prefix matches on unit code. For the ranges "01"
			    // and "0203" the finished clause is " ( ( b.Code Like '01%')  OR  ( b.Code Like
			    // '0203%') )".
			    for(int i=0;i<AuthorizeArea.Length;i++)
			    {
				    if(i==0)
				    {
						AuthorizeUnit=" (";
				    }
				    else
				    {
						AuthorizeUnit=AuthorizeUnit+" OR ";
				    }

					AuthorizeUnit=AuthorizeUnit+" ( b.Code Like '"+AuthorizeArea[i]+"%') ";
                }
                // With no ranges no clause was built, so "(1=2)" returns no rows rather than every
                // activity.
                if(AuthorizeUnit!="")
                {
                    AuthorizeUnit +=")";
                }
                else
                {
                    AuthorizeUnit=" (1=2)";
                }
                // The left join keeps activities that have no unit, but those rows have a null
                // b.Code and so fail every range filter.
                string sql = @"select a.ID,a.Code,a.Name,a.StartDate,a.EndDate,b.fullName,
						Status = Case When a.RunStatus=0 Then '" + HRResource.GetResource("未提交", "009039044650") + @"' When a.RunStatus=1 Then '"+ HRResource.GetResource("审批中", "009039045320") + @"' When a.RunStatus=2 Then '" + HRResource.GetResource("审批通过", "009039045321") + @"'  
						When a.RunStatus=3 Then '" + HRResource.GetResource("审批未通过", "009039045322") + @"'  When a.RunStatus=4 Then '" + HRResource.GetResource("活动开始", "009039045323") + @"'  When a.RunStatus=5 Then '" + HRResource.GetResource("活动结束", "009039045324") + @"' Else '' End,
						convert(varchar(10),a.CreateDate,21)as CreateDate,a.Budget,
						convert(varchar(10),a.ApproveDate,21)as ApproveDate
						from HR_TR_TrainActivity a left join org_Unit b on a.UnitID=b.ID where " + AuthorizeUnit +@"order by a.Code";
                DataAccessFacade.RunSelectCommand(sql, out dt);
            }
            // Rewrites the typed keyword into a filter over Code, Name, fullName and Status; for
            // example "ab" becomes "Code like '%ab%' or Name like '%ab%' or …". Doubling single
            // quotes keeps a keyword such as O'Neil inside the literal.
            string keyword = this.dgItemList.SearchKeyword.Replace("'", "''");
            this.dgItemList.SearchKeyword = string.Format("Code like '%{0}%' or Name like '%{0}%' or fullName like '%{0}%' or Status like '%{0}%'", keyword);
            this.dgItemList.DataSource = dt;
            
		}

        /// <summary>
        /// Stored in view state; reads return "" when unset.
        /// </summary>
        protected string SelectMode
        {
            set
            {
                this.ViewState["selectMode"] = value;
            }
            get
            {
                return this.ViewState["selectMode"] == null ? "" : this.ViewState["selectMode"].ToString();
            }
        }
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// Handlers are attached before base.OnInit so that Load and GetDataSource already have
		/// subscribers when those events fire.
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

			this.dgItemList.GetDataSource +=new EventHandler(this.dgItemList_GetDataSource);

            
		
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
