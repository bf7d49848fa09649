/*
 * Lists the positions in one rights group, chosen by the ItemID request parameter, and adds
 * positions picked on the client. Positions to add arrive comma-separated in hdMemberList, and
 * lbAddMember_Click saves them through RightGroup.SetPositions. Two special groups each refuse
 * positions already in the other and report those names through hdTitle, hdAdvanceMsg and a script
 * call. Added positions are then looked up for their unit and name, one log entry is written per
 * position, and the grid is rebound.
 */
namespace HrWebUIV92.SysManage
{
    using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
    using Kingdee.ERP.HRMS.Common;
    using Kingdee.ERP.HRMS.Data;
    using Kingdee.HR.Base;
    using Kingdee.Web.UI.WebControls;
    using System;
    using System.Collections;
    using System.Data;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using Kingdee.ERP.HRMS.WebControls.Expressions.FunctionObject;
    using Kingdee.ERP.HRMS.WebControls.Expressions;

    /// <summary>
    ///	UserGroupMemberList 的摘要说明。
    /// </summary>
    public class UserGroupMemberList : KDBasePage
    {
        protected KDGrid dgItemList;
        protected LinkButton lbAddMember;
        protected HtmlInputHidden hdMemberList;
        protected HtmlInputHidden hdTitle;
        protected HtmlInputHidden hdAdvanceMsg;
        /// <summary>
        /// Set as a side effect of GetDatasource, so it stays empty until the grid has been bound
        /// on this request.
        /// </summary>
        protected string m_userGroupName = "";
        protected Literal ltscript;

        public UserGroupMemberList()
        {
            Page.Init += new System.EventHandler(this.Page_Init);
        }
        
        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(UserGroupMemberList));
            
            // 列表多语言
            this.dgItemList.Columns[1].HeaderText = HRResource.GetResource("职位名称", "009019029003");

            // 在此处放置用户代码以初始化页面
            ltscript.Text = "";
            // Sorting is turned on and the grid bound only once. UnitCode is stored in view state
            // from the current user's range code and kept across postbacks.
            if (!IsPostBack)
            {
                dgItemList.AutoSort = true;
                dgItemList.DataBind();

                UnitCode = SysManager.GetRangeCode(HttpContext.Current.User.Identity.Name);
            }
        }

        private void Page_Init(object sender, System.EventArgs e)
        {
            InitializeComponent();
        }

        protected System.Collections.ArrayList GetDatasource()
        {
            //人员权限定位
            string userName = HttpContext.Current.User.Identity.Name;
            string currenUnitCode = SysManager.GetUnitCode(userName);
            RightGroup userGroup;
            // ItemID must be a GUID string; a missing or malformed value makes the Guid
            // constructor throw.
            Guid id = new Guid(Request.Params["ItemID"]);
            userGroup = new RightGroup(id);
            
            // 取得当前选中的权限组的名称
            m_userGroupName = userGroup.Name;
            
            // The list is bound directly, and its items must expose ID, the grid's key field.
            return userGroup.Positions(currenUnitCode);
        }

        private void dgItemList_GetDataSource(object sender, EventArgs e)
        {
            KDGrid dgItemList = (KDGrid) sender;

            dgItemList.DataSource = GetDatasource();
            dgItemList.DataKeyField = "ID";
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
            this.lbAddMember.Click += new System.EventHandler(this.lbAddMember_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }

        #endregion

        /// <summary>
        /// Doubles each single quote so a value stays inside the quoted literal it is pasted into.
        /// Null passes through as null.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        private void lbAddMember_Click(object sender, EventArgs e)
        {
            RightGroup userGroup;
            Guid id = new Guid(Request.Params["ItemID"]);
            userGroup = new RightGroup(id);

            string strMemberList = hdMemberList.Value;

            // String.Split returns at least one element even for an empty value, so Length is at
            // least 1 here.
            string[] positionList = strMemberList.Split(new Char[] { ',' });

            if (positionList.Length > 0)
            {
                string advanceMsg = "";
                ArrayList colPosition = new ArrayList();
                string insertPostitionList = string.Empty;
                
                // The comparison is done in upper case, so the request's GUID text may use either
                // case. Here each position is added on its own, but only if the query finds it is
                // not already a non-deleted position of the group named in the SQL; otherwise its
                // name is collected.
                if (Request["ItemID"].ToUpper() == "C71D69D4-6079-4CA0-AEBE-22E46FCC7A53") //经理人平台用户组
                {
                    for (int i = 0; i < positionList.Length; i++)
                    {
                        string strSql = @"Select A.PositionID,B.Name
								From HRMS_RightGroup_Position A
								Inner Join Org_Position B On A.PositionID = B.ID And B.IsDelete = 0
								Where A.GroupID='0EE12F51-89A0-42BA-BEE1-923FCC8CB999'
								And A.PositionID = '" + EscapeSqlValue(positionList[i]) + "'";

                        DataTable dtTemp;
                        DbUtils.RunSelectCommand(strSql, out dtTemp);
                        string[] singlePosition = new string[1];
                        singlePosition[0] = positionList[i];
                        // No row means the position is not in the other group, so it is saved
                        // through a one-element array.
                        if (dtTemp.Rows.Count <= 0)
                        {
                            userGroup.SetPositions(singlePosition);
                            colPosition.Add(positionList[i]);
                            insertPostitionList += positionList[i] + ",";
                        }
                        else
                        {
                            // Builds a comma-separated list of rejected names without a leading
                            // comma.
                            if (advanceMsg == "")
                            {
                                advanceMsg = dtTemp.Rows[0]["Name"].ToString();
                            }
                            else
                                advanceMsg = advanceMsg + "," + dtTemp.Rows[0]["Name"].ToString();
                        }
                    }
                    // A non-empty list sets the localized title and the names, then writes a call
                    // to f_showMsg() into ltscript so the page shows them.
                    if (advanceMsg != "")
                    {
                        hdTitle.Value = HRResource.GetResource("下列人员已经属于“CEO平台用户组”，不能加入到“经理人平台用户组”！", "009019029004");
                        hdAdvanceMsg.Value = advanceMsg;
                        ltscript.Text = "f_showMsg();";
                    }
                }

                else if (Request["ItemID"].ToUpper() == "0EE12F51-89A0-42BA-BEE1-923FCC8CB999")  //CEO平台用户组
                {
                    // Mirrors the branch above with the two group IDs swapped.
                    for (int i = 0; i < positionList.Length; i++)
                    {
                        string strSql = @"Select A.PositionID,B.Name
								From HRMS_RightGroup_Position A
								Inner Join Org_Position B On A.PositionID = B.ID And B.IsDelete = 0
								Where A.GroupID='C71D69D4-6079-4CA0-AEBE-22E46FCC7A53'
								And A.PositionID = '" + EscapeSqlValue(positionList[i]) + "'";

                        DataTable dtTemp;
                        DbUtils.RunSelectCommand(strSql, out dtTemp);

                        string[] singlePosition = new string[1];
                        singlePosition[0] = positionList[i];
                        if (dtTemp.Rows.Count <= 0)
                        {
                            userGroup.SetPositions(singlePosition);
                            colPosition.Add(positionList[i]);
                            insertPostitionList += positionList[i] + ",";
                        }
                        else
                        {
                            if (advanceMsg == "")
                            {
                                advanceMsg = dtTemp.Rows[0]["Name"].ToString();
                            }
                            else
                                advanceMsg = advanceMsg + "," + dtTemp.Rows[0]["Name"].ToString();
                        }
                    }

                    if (advanceMsg != "")
                    {
                        hdTitle.Value = HRResource.GetResource("下列人员已经属于“经理人平台用户组”，不能加入到“CEO平台用户组”！", "009019029005");
                        hdAdvanceMsg.Value = advanceMsg;
                        ltscript.Text = "f_showMsg();";
                    }
                }
                else
                {
                    // Every other group accepts all submitted positions in one SetPositions call,
                    // with no overlap check.
                    userGroup.SetPositions(positionList);

                    for (int i = 0; i < positionList.Length; i++)
                    {
                        colPosition.Add(positionList[i]);
                        insertPostitionList += positionList[i] + ",";
                    }
                }

                try
                {
                    // insertPostitionList collects added IDs with a trailing comma. It is empty
                    // when every position was rejected, and then no lookup or logging happens.
                    if (!string.IsNullOrEmpty(insertPostitionList))
                    {
                        // Drops the trailing comma, so a,b, becomes a,b; each ID is then quoted
                        // into 'a','b' for the IN list.
                        insertPostitionList = insertPostitionList.Substring(0, insertPostitionList.Length - 1);
                        string[] arrPositionList = insertPostitionList.Split(new Char[] { ',' });
                        string strPositionList = string.Empty;

                        for (int i = 0; i < arrPositionList.Length; i++)
                        {
                            strPositionList += "'" + EscapeSqlValue(arrPositionList[i]) + "',";
                        }

                        strPositionList = strPositionList.Substring(0, strPositionList.Length - 1);

                        // Each row pairs a position ID with the unit full name and position name
                        // joined by a slash, which is the text written to the log.
                        string sql = string.Format(@"SELECT p.Id,u.fullname + '/' + p.name as fullname
                                                   FROM Org_Position p
                                                   INNER JOIN org_unit u on p.unitid = u.id
                                                   WHERE p.Id in ({0})", strPositionList);
                        DataTable dt;

                        DbUtils.RunSelectCommand(sql, out dt);

                        for (int i = 0; i < colPosition.Count; i++)
                        {
                            // The ID is quoted inside a DataTable.Select filter, so doubled quotes
                            // keep it within that literal.
                            DataRow[] dRow = dt.Select(string.Format("Id = '{0}'", EscapeSqlValue(colPosition[i].ToString())));

                            if (dRow != null && dRow.Length > 0)
                            {
                                // One log entry per added position the lookup found; positions
                                // with no matching row produce no entry.
                                Kingdee.K3.HR.Common.Log.LogProxy.Info("HRC00077", string.Format(HRResource.GetResource("增加权限组成员：{0}({1})","009019054786"), userGroup.Name, dRow[0]["fullname"]));
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Lookup or logging failures are only logged as warnings, so positions already
                    // saved stay saved and the grid is still rebound.
                    Kingdee.K3.HR.Common.Log.LogProxy.Warn(ex.Message, ex);
                }
                dgItemList.DataBind();
            }
        }

        protected string UnitCode
        {
            get
            {
                // Null and empty both read as an empty string, so callers never get null.
                if ((this.ViewState["UnitCode"] == null) || this.ViewState["UnitCode"].ToString() == string.Empty)
                    return "";
                else
                    return (this.ViewState["UnitCode"]).ToString();
            }
            set
            {
                this.ViewState["UnitCode"] = value;
            }
        }
    }
}
