/*
 * Lists work proxy records in a KDGrid and lets users delete them or switch them between enabled
 * and disabled. Every request first works out whether the user is an administrator and stores a
 * range-code string in ViewState. An action query parameter then triggers OnCommend, which changes
 * records and rebinds the grid. The grid pulls its rows through dgItemList_GetDataSource, which
 * rebuilds column headers, trims columns to the client's selection and restricts
 * non-administrators to their own records. Static web methods let client script pre-check a set of
 * ids and get back a sorted JSON result per record.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Services;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Kingdee.Web.UI.WebControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.KDHRWebControls;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Base.Workflow;
using System.Web.Script.Serialization;

namespace Kingdee.Erp.Base.Workflow.workflow
{
    /// <summary>
    /// 工作代理
    /// </summary>
    public class WfProxyList : KDBasePage
    {
        protected KDGrid dgItemList;
        /// <summary>
        /// Set from the condition query value before each bind. The value "init" makes the data
        /// source handler return without loading rows; on a plain postback con stays null and data
        /// loads.
        /// </summary>
        protected string con;
        /// <summary>
        /// Holds the last table bound to the grid; it is assigned only in dgItemList_GetDataSource.
        /// </summary>
        private DataTable _dtSource;
        protected SysManagerType AdminType;
        protected HtmlForm Form1;
        protected ScriptManager scriptManager;
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected HtmlInputHidden hdSelect;
        protected HtmlInputHidden hdWhere;
        protected HtmlInputHidden hdWhereAdvance;
        protected HtmlInputHidden hdSort;
        protected HtmlInputHidden hdSelectedIds;
        protected Button lbQuery;

        /// <summary>
        /// 是管理员
        /// </summary>
        protected bool IsAdmin { get { return AdminType != SysManagerType.M_CANNOT; } }

        /// <summary>
        /// Kept in ViewState so it survives postbacks. It reads as empty until assigned, and
        /// Page_Load reassigns it on every request.
        /// </summary>
        protected string PrincipalRangesCode
        {
            get
            {
                if (ViewState["PrincipalRangesCode"] == null)
                {
                    return string.Empty;
                }
                return ViewState["PrincipalRangesCode"].ToString();
            }
            set
            {
                ViewState["PrincipalRangesCode"] = value;
            }
        }

        /// <summary>
        /// 加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Zero-count versions of the enable and disable completion messages, exposed to the
            // markup.
            noEnabledMsg = string.Format(HRResource.GetResource("启用完成！本次共启用{0}条审批代理项目！", "009001058581"),"0");
            noDisabledMsg = string.Format(HRResource.GetResource("停用完成！本次共停用{0}条审批代理项目！", "009001058582"),"0");
            

            //判断当前登录人是否是管理员
            String userFID = HttpContext.Current.User.Identity.Name;
            // Any admin type other than M_CANNOT counts as administrator through IsAdmin.
            AdminType = SysManager.GetAdminType(userFID);
            if (!IsAdmin)
            {
                // Non-administrators get the permission codes for a fixed permission id, joined
                // with commas. Administrators get their own range code from SysManager.
                PrincipalRangesCode = GetRangeCodesString(WebUtils.GetPermissionCode(new Guid("B77D6B9C-9060-4b15-B7E0-4BA866471058")));
            }
            else
            {
                PrincipalRangesCode = SysManager.GetRangeCode(userFID);
            }

            // Runs on postbacks too. On a first-load request carrying an action, the grid is bound
            // once in OnCommend and again in the block below.
            if (!string.IsNullOrEmpty(Request["action"]))
            {
                action = Request["action"];
                try
                {
                    OnCommend(action);
                }
                catch (Exception ex)
                {
                    // Any failure in the command, including an unparsable status or id, shows a
                    // notice page with the exception text instead of propagating.
                    ShowMsg(HRResource.GetResource("操作失败", "009001024648"), ex.Message);
                }
            }


            if (!IsPostBack)
            {
                InitialGrid();

                // con must be set before DataBind, because the data source handler reads it during
                // the bind.
                con = Request["condition"];
                dgItemList.ShowSearchTextBox = true;
                dgItemList.AutoSort = true;
                dgItemList.DataBind();
            }
        }

        /// <summary>
        /// Rebinds with the current hidden filter fields. con is not set on this path, so it stays
        /// null and rows are loaded.
        /// </summary>
        protected void lbQuery_Click(object sender, EventArgs e)
        {
            dgItemList.DataBind();
        }

        [WebMethod]
        public static string CheckDelete(string strIDs)
        {
            return CheckMethod(checkMethodEnum.del, strIDs);
        }
        [WebMethod]
        public static string CheckChangeToEnable(string strIDs)
        {
            return CheckMethod(checkMethodEnum.enable, strIDs);
        }
        [WebMethod]
        public static string CheckChangeToDisable(string strIDs)
        {
            return CheckMethod(checkMethodEnum.disable, strIDs);
        }
        /// <summary>
        /// Loads the proxies for the comma-separated ids and asks each whether the requested
        /// operation is allowed. Returns a JSON array of id, result, message and order, sorted by
        /// order. For delete and enable, statuses map to 0, 1000, 2000 and 3000 for not enabled,
        /// disabled, enabled and failed. Enable adds 1 when allowed, so an enableable disabled
        /// record gets 1001 and sorts after a blocked one at 1000. Disable uses 0 to 3 with enabled
        /// first.
        /// </summary>
        private static string CheckMethod(checkMethodEnum methodEnum, string strIDs)
        {
            Proxy proxy = new Proxy();
            List<ProxyInfo> proxyInfoList = proxy.GetProxyInfos(strIDs);
            List<PageMessage> pageMessageList = new List<PageMessage>();

            PageMessage pageInfo;
            string tempMessage;
            foreach (ProxyInfo proxyInfo in proxyInfoList)
            {
                pageInfo = new PageMessage();
                pageInfo.id = proxyInfo.ID;
                tempMessage = string.Empty;
                switch (methodEnum)
                {
                    case checkMethodEnum.del:
                        pageInfo.result = proxyInfo.CheckedDelete(out tempMessage);
                        switch (proxyInfo.Status)
                        {
                            case ProxyStatus.NotEnable: pageInfo.order = 0; break;// 未启用
                            case ProxyStatus.Disabled: pageInfo.order = 1000; break;//停用
                            case ProxyStatus.Enabled: pageInfo.order = 2000; break;//已启用
                            case ProxyStatus.Failure: pageInfo.order = 3000; break;//已失效
                        }
                        break;
                    case checkMethodEnum.enable:
                        pageInfo.result = proxyInfo.CheckedChangeToEnable(out tempMessage);
                        switch (proxyInfo.Status)
                        {
                            case ProxyStatus.NotEnable: pageInfo.order = 0; break;
                            case ProxyStatus.Disabled: pageInfo.order = 1000; break;
                            case ProxyStatus.Enabled: pageInfo.order = 2000; break;
                            case ProxyStatus.Failure: pageInfo.order = 3000; break;
                        }
                        if (pageInfo.result)
                        {
                            pageInfo.order = pageInfo.order + 1;
                        }
                        break;
                    case checkMethodEnum.disable:
                        pageInfo.result = proxyInfo.CheckedChangeToDisable(out tempMessage);
                        switch (proxyInfo.Status)
                        {
                            case ProxyStatus.Enabled: pageInfo.order = 0; break;
                            case ProxyStatus.NotEnable: pageInfo.order = 1; break;
                            case ProxyStatus.Disabled: pageInfo.order = 2; break;
                            case ProxyStatus.Failure: pageInfo.order = 3; break;
                        }
                        break;
                }
                pageInfo.message = tempMessage;
                pageMessageList.Add(pageInfo);
            }

            // List.Sort is not a stable sort, so records with equal order may come back in any
            // relative order.
            pageMessageList.Sort(ProxyInfo_Sort_Comparer);
            return new JavaScriptSerializer().Serialize(pageMessageList);
        }
        /// <summary>
        /// 比较排序
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        private static int ProxyInfo_Sort_Comparer(PageMessage x, PageMessage y)
        {
            // Orders ascending by order only; records with the same value compare as equal.
            return x.order.CompareTo(y.order);
        }



        /// <summary>
        /// Splits on commas, trims each entry and skips blank ones, so "id1, ,id2" yields two
        /// Guids. A malformed entry makes the Guid constructor throw a FormatException.
        /// </summary>
        private static Guid[] ConvertStringIDListToGuidList(String strIDs)
        {
            string[] idArr = strIDs.Split(',');
            List<Guid> lstID = new List<Guid>();
            foreach (string id in idArr)
            {
                if (!string.IsNullOrEmpty(id.Trim()))
                    lstID.Add(new Guid(id.Trim()));
            }
            return lstID.ToArray();
        }

        /// <summary>
        /// Requires the id query value; without it the method returns before touching data or
        /// rebinding.
        /// </summary>
        private void OnCommend(string cmd)
        {
            string strIDs = Request["id"];
            if (string.IsNullOrEmpty(strIDs))
            {
                return;
            }
            Proxy proxy = new Proxy();
            if (cmd == "delete")
            {
                proxy.Delete(ConvertStringIDListToGuidList(strIDs));
                string strScript = string.Format("alert('{0}');", HRResource.GetResource("刪除成功！", "009036039872"));
                // A fresh Guid key each time keeps this script from being dropped as a duplicate
                // of an earlier registration.
                Page.ClientScript.RegisterStartupScript(this.GetType(), Guid.NewGuid().ToString(), strScript, true);
            }
            else if (cmd == "updatestatus")
            {
                // The status query value is parsed as a ProxyStatus name or number for the update
                // and for each comparison. Statuses other than Enabled and Disabled update the
                // records but show no alert.
                int changedCount = proxy.UpdateProxyStatus((ProxyStatus)Enum.Parse(typeof(ProxyStatus), Request["status"]), ConvertStringIDListToGuidList(strIDs));
                if (ProxyStatus.Enabled == (ProxyStatus)Enum.Parse(typeof(ProxyStatus), Request["status"]))
                {
                    string enabledMsg = string.Format(HRResource.GetResource("启用完成！本次共启用{0}条审批代理项目！", "009001058581"), changedCount.ToString());
                    Page.ClientScript.RegisterStartupScript(this.GetType(), Guid.NewGuid().ToString(), string.Format("alert('{0}');", enabledMsg), true);
                }
                else if (ProxyStatus.Disabled == (ProxyStatus)Enum.Parse(typeof(ProxyStatus), Request["status"]))
                {
                    string enabledMsg = string.Format(HRResource.GetResource("停用完成！本次共停用{0}条审批代理项目！", "009001058582"), changedCount.ToString());
                    Page.ClientScript.RegisterStartupScript(this.GetType(), Guid.NewGuid().ToString(), string.Format("alert('{0}');", enabledMsg), true);
                }
            }

            // Rebinds after the change so the grid reflects the updated records.
            con = Request["condition"];
            dgItemList.ShowSearchTextBox = true;
            dgItemList.AutoSort = true;
            dgItemList.DataBind();
        }

        /// <summary>
        /// Shows the shared notice page under the proxy settings title, with msg as the headline
        /// and advanced as the detail.
        /// </summary>
        private void ShowMsg(string msg, string advanced)
        {
            base.ShowMsg("../Public/", "notice", HRResource.GetResource("工作代理设置", "009001058518"), msg, advanced);
        }

        private string action = "";
        protected string noEnabledMsg = "";
        protected string noDisabledMsg = "";
        /// <summary>
        /// 初始化Grid
        /// </summary>
        private void InitialGrid()
        {
            // Headers and sort expressions are set by column index, so columns 1 to 12 in the
            // markup must stay in this order. Column 0 is left unchanged.
            MyBanner1.text = HRResource.GetResource("审批代理项目", "009001058572");
            this.dgItemList.Columns[1].HeaderText = HRResource.GetResource("状态", "009001058508");
            this.dgItemList.Columns[1].SortExpression = "FStatus";
            this.dgItemList.Columns[2].HeaderText = HRResource.GetResource("代理人职员代码", "009001058509");
            this.dgItemList.Columns[2].SortExpression = "FAgentCode";
            this.dgItemList.Columns[3].HeaderText = HRResource.GetResource("代理人", "009001058510");
            this.dgItemList.Columns[3].SortExpression = "FAgent";
            this.dgItemList.Columns[4].HeaderText = HRResource.GetResource("代理人职位", "009001058511");
            this.dgItemList.Columns[4].SortExpression = "FAgentPositionFullName";
            this.dgItemList.Columns[5].HeaderText = HRResource.GetResource("被代理人职员代码", "009001058512");
            this.dgItemList.Columns[5].SortExpression = "FPrincipalCode";
            this.dgItemList.Columns[6].HeaderText = HRResource.GetResource("被代理人", "009001058513");
            this.dgItemList.Columns[6].SortExpression = "FPrincipal";
            this.dgItemList.Columns[7].HeaderText = HRResource.GetResource("被代理人职位", "009001058514");
            this.dgItemList.Columns[7].SortExpression = "FPrincipalPositionFullName";
            this.dgItemList.Columns[8].HeaderText = HRResource.GetResource("生效日期", "009001058478");
            this.dgItemList.Columns[8].SortExpression = "FStartDate";
            this.dgItemList.Columns[9].HeaderText = HRResource.GetResource("失效日期", "009001058479");
            this.dgItemList.Columns[9].SortExpression = "FEndDate";
            this.dgItemList.Columns[10].HeaderText = HRResource.GetResource("申请日期", "009001058515");
            this.dgItemList.Columns[10].SortExpression = "FCreateDate";
            this.dgItemList.Columns[11].HeaderText = HRResource.GetResource("申请用户", "009001058516");
            this.dgItemList.Columns[11].SortExpression = "FAccount";
            this.dgItemList.Columns[12].HeaderText = HRResource.GetResource("备注", "009001058517");
            this.dgItemList.Columns[12].SortExpression = "FNote";
        }

        /// <summary>
        /// Applies the column choice in hdSelect, a comma-separated list of items like "expr as
        /// 'Header'". All columns except the first are hidden. Each selected header is matched
        /// case-insensitively against columns 1 onward, and the match is appended visible at the
        /// end in selection order. The twelve original columns are then removed, leaving column 0
        /// plus the selection.
        /// </summary>
        private void HideGridColumns()
        {
            string currentSelectedColumns = hdSelect.Value.ToString();
            string[] newColumnsList = currentSelectedColumns.Split(',');
            // An empty hdSelect skips the whole method, so all columns stay as InitialGrid set
            // them.
            if (!String.IsNullOrEmpty(hdSelect.Value.ToString()) && newColumnsList.Length > 0)
            {
                for (int i = 0; i < dgItemList.Columns.Count; i++)
                {
                    if (i == 0)
                    {
                        dgItemList.Columns[i].ItemStyle.Width = new Unit("1%");
                        continue;
                    }
                    dgItemList.Columns[i].Visible = false;
                }
                for (int j = 0; j < newColumnsList.Length; j++)
                {
                    // The item is lower-cased before the replace, so " AS " also splits. An item
                    // without " as " has no second part, and reading newValsArr[1] throws.
                    string newColumsVal = newColumnsList[j].ToLower().Replace(" as ", "*");
                    string[] newValsArr = newColumsVal.Split('*');
                    string checkedCol = newValsArr[1].Replace("'", "");
                    // The count is captured before any appending, so columns added in this pass
                    // are not searched again.
                    int dgColumnsCols = dgItemList.Columns.Count;
                    for (int k = 1; k < dgColumnsCols; k++)
                    {
                        if (dgItemList.Columns[k].HeaderText.ToLower() == checkedCol.ToLower())
                        {
                            dgItemList.Columns.AddAt(dgColumnsCols, dgItemList.Columns[k]);
                            dgItemList.Columns[dgColumnsCols].HeaderText = dgItemList.Columns[k].HeaderText;
                            dgItemList.Columns[dgColumnsCols].Visible = true;
                            break;
                        }
                    }
                }

                // Removing index 1 twelve times drops exactly the original columns 1 to 12,
                // because the appended entries sit after them.
                for (int z = 1; z < 13; z++)
                {
                    dgItemList.Columns.RemoveAt(1);
                }
            }
        }

        /// <summary>
        /// Called by the grid whenever it needs rows. It packs the hidden selection, sort, advanced
        /// filter, range codes and where clause into the dictionary that Proxy queries with.
        /// </summary>
        protected void dgItemList_GetDataSource(object sender, EventArgs e)
        {
            KDGrid dg = (KDGrid)sender;
            Proxy proxy = new Proxy();
            
            //查询条件
            Dictionary<string, Object> dicWhere = new Dictionary<string, object>();
            string strWhere = hdWhere.Value;
            dicWhere.Add("select", hdSelect.Value);
            dicWhere.Add("sort", hdSort.Value);
            dicWhere.Add("advance", hdWhereAdvance.Value);

            //系统管理员权限
            dicWhere.Add("PrincipalRangesCode", this.PrincipalRangesCode);

            dicWhere.Add("where", strWhere);

            DataTable dtRecord = null;

            // When con is "init" the grid gets neither a data source nor a key field.
            if (con == "init")
            {
                return;
            }

            InitialGrid();
            HideGridColumns();
            // Administrators query with the posted where clause and range codes. Other users are
            // limited to records whose principal is their own owner id, with any posted where
            // clause ANDed on.
            if (IsAdmin)
            {
                dtRecord = proxy.GetProxyList(dicWhere);
            }
            else
            {
                string newWhere = string.Format("FPrincipalID='{0}' ",WebUtils.CurrentUser.Owner.ID);
                newWhere += string.IsNullOrEmpty(hdWhere.Value) ? "" : " AND " + hdWhere.Value;
                dicWhere["where"] = newWhere;
                dtRecord = proxy.GetProxyInfo(dicWhere);
            }
            
            //搜索文本框
            string strKeyWord = "";
            if (dg.SearchKeyword == "")
                strKeyWord = "";
            else
                strKeyWord = dg.SearchKeyword;
            // Single quotes are doubled before the keyword goes into the LIKE conditions; for
            // example, O'Neil becomes O''Neil.
            strKeyWord = strKeyWord.Replace("'", "''");

            // A non-empty keyword becomes an OR chain of LIKE tests over nine text columns; an
            // empty keyword stays empty.
            strKeyWord = strKeyWord == "" ? "" : "FAgentCode like'%" + strKeyWord + "%' or FStatusName like'%" + strKeyWord + "%'" +
                " or FAgent like'%" + strKeyWord + "%' or FAgentPositionFullName like'%" + strKeyWord + "%'" +
                " or FPrincipalCode like'%" + strKeyWord + "%' or FPrincipal like'%" + strKeyWord + "%'" +
                " or FPrincipalPositionFullName like'%" + strKeyWord + "%' or FAccount like'%" + strKeyWord + "%' or FNote like'%" + strKeyWord + "%'";

            // The built condition is written back to SearchKeyword only when rows were found;
            // otherwise SearchKeyword is cleared.
            if (dtRecord != null && dtRecord.Rows.Count > 0)
            {
                dg.SearchKeyword = strKeyWord;
            }
            else
            {
                dg.SearchKeyword = "";
            }

            if (dtRecord != null)
            {
                try
                {
                    dg.DataSource = dtRecord;
                    _dtSource = dtRecord;
                }
                catch (System.Exception)
                {
                    throw new Exception("dgItemList_GetDataSource is error!");
                }

            }
            // FID is the key the grid reports for selected rows. It is set even when no table was
            // loaded.
            dg.DataKeyField = "FID";
        }

        /// <summary>
        /// Joins the codes with commas, so { "A", "B", "C" } gives "A,B,C" and an empty array gives
        /// "".
        /// </summary>
        private string GetRangeCodesString(string[] rangeCodes)
        {
            string joinedCodes = string.Empty;
            for (int i = 0; i < rangeCodes.Length; i++)
            {
                if (i != 0)
                {
                    joinedCodes += ",";
                }
                joinedCodes += rangeCodes[i];
            }
            return joinedCodes;
        }

        #region Properties

        private enum checkMethodEnum { del,enable,disable}
        #endregion
    }
}
