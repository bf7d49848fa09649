/*
 * Shows the ranges granted to a position for one right. Every request, postbacks included, must
 * carry PositionID and RightID in the query string; otherwise the page throws. Each load stores
 * both ids in view state, re-reads DefaultRangeStatus from Right.IsEnableDefaultRange and sets the
 * grid headers. The first load also builds the heading text in ViewState["pMsg"], which is copied
 * to personMessage on every load. The grid's rows come from dgItemList_GetDatasource through the
 * GetDataSource handler, and the choice depends on Request["Type"]: "0" gives all ranges, "3"
 * gives CC user ranges, and any other value gives an empty table. lbAddMember saves the
 * comma-separated ids posted in hdMemberList.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Microsoft.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.Web.UI.WebControls;
using System.Web.UI.Design;
using HrWebUIV92.CommonPages;
using Kingdee.ERP.HRMS.Web.Utils;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.HR.Base;
namespace HrWebUIV92.SysManage
{
    public class PositionRangeView : KDBasePage
    {
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
        /// <summary>
        /// The stored Guid is re-parsed from its string form. Reads before it is set return
        /// Guid.Empty.
        /// </summary>
        protected Guid PositionID
        {
            get
            {
                if (ViewState["PositionID"] == null)
                {
                    return Guid.Empty;
                }
                else
                {
                    return new Guid(ViewState["PositionID"].ToString());
                }
            }
            set
            {
                ViewState["PositionID"] = value;
            }
        }
        protected Guid RightID
        {
            get
            {
                if (ViewState["RightID"] == null)
                {
                    return Guid.Empty;
                }
                else
                {
                    return new Guid(ViewState["RightID"].ToString());
                }
            }
            set
            {
                ViewState["RightID"] = value;
            }
        }
        /// <summary>
        /// The fallback "1" applies only if this is read before Page_Load assigns it. Page_Load
        /// assigns it on every request before the grid binds.
        /// </summary>
        protected string DefaultRangeStatus
        {
            get
            {
                if (ViewState["DefaultRangeStatus"] == null)
                {
                    return "1";
                }

                return ViewState["DefaultRangeStatus"].ToString();
            }
            set
            {
                ViewState["DefaultRangeStatus"] = value;
            }
        }
        protected System.Web.UI.WebControls.LinkButton lbAddMember;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdMemberList;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdRightID;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSelectedIds;
        /// <summary>
        /// Holds the heading HTML; it is refreshed from ViewState["pMsg"] at the end of every
        /// Page_Load.
        /// </summary>
        protected string personMessage;

        #region 事件处理
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(PositionRangeView));
            // The ids are read on every request, not just the first. A postback goes to the same
            // URL, so the query string is still present.
            if (Request.QueryString["PositionID"] != null && Request.QueryString["PositionID"] != String.Empty)
            {
                PositionID = new Guid(Request.QueryString["PositionID"]);
            }
            else
            {
                throw new Exception(HRResource.GetResource("PositionID 为空！", "009019028338"));
            }
            if (Request.QueryString["RightID"] != null && Request.QueryString["RightID"] != String.Empty)
            {
                RightID = new Guid(Request.QueryString["RightID"]);
            }
            else
            {
                throw new Exception(HRResource.GetResource("RightID 为空！", "009019028339"));
            }

            // Re-read on every request so the grid reflects the stored setting. lbAddMember_Click
            // runs after this and may change it to "1" before it rebinds.
            if (Right.IsEnableDefaultRange(PositionID, RightID))
            {
                DefaultRangeStatus = "1";
            }
            else
            {
                DefaultRangeStatus = "0";
            }


            // Headers are set on every request, before any binding, using the resource text for
            // the current culture.
            IniGrid();

            if (!IsPostBack)
            {
                Right theRight = new Right(RightID);
                string rightName = "";
                // Culture "zh-cht" uses Name_CHT and "en" uses Name_EN. Every other culture falls
                // back to Name.
                if (Resources.Culture.Name.ToLower() == "zh-cht")
                {
                    rightName = theRight.Name_CHT;
                }
                else if (Resources.Culture.Name.ToLower() == "en")
                {
                    rightName = theRight.Name_EN;
                }
                else
                {
                    rightName = theRight.Name;
                }
                ViewState["pMsg"] = "<font color=blue><b>" + rightName + "</b></font>";
                // Request["Type"] looks the key up in the query string, form, cookies and server
                // variables. Only type "0" appends the position's full name in parentheses.
                if (Request["Type"] == "0")
                {
                    Position position = Position.GetPosition(PositionID);
                    ViewState["pMsg"] = ViewState["pMsg"] + "(" + position.FullName + ")";
                }
                if (ViewState["pMsg"].ToString().Length > 66)
                {
                    ViewState["pMsg"] = ViewState["pMsg"].ToString().Substring(0, 66) + ViewState["pMsg"].ToString().Substring(66);
                }
                // The grid gets its rows from the GetDataSource handler wired in
                // InitializeComponent.
                dgItemList.DataBind();
            }
            personMessage = ViewState["pMsg"].ToString();
        }

        #endregion

        #region 方法处理
        #region Grid处理
        private void IniGrid()
        {
            this.dgItemList.Columns[1].HeaderText = HRResource.GetResource("权限范围", "009019027890");
            this.dgItemList.Columns[2].HeaderText = HRResource.GetResource("授权形式", "009019028428");
        }
        #endregion

        #region 数据源
        /// <summary>
        /// Builds the grid rows and also fills hdSelectedIds with the ids of the rows that count as
        /// already chosen.
        /// </summary>
        protected System.Data.DataTable dgItemList_GetDatasource()
        {
            DataTable theDataTable;
            if (Request["Type"] == "0")
            {
                theDataTable = Right.GetRangesOfAll(PositionID, RightID);
                // Rows whose Mode equals the localized default-range label are left out of
                // theDataRowList. Only rows granted in other modes count as selected.
                string strFilter = "Mode <> '" + HRResource.GetResource("默认范围 ", "009019028430") + "'";
                DataRow[] theDataRowList = theDataTable.Select(strFilter);
                // The field is reset before appending, so ids from an earlier bind do not build
                // up. Each id is followed by a comma; two rows A and B give "A,B,".
                this.hdSelectedIds.Value = "";
                foreach (DataRow theDataRow in theDataRowList)
                {
                    this.hdSelectedIds.Value += theDataRow["ID"].ToString() + ",";
                }

                // When the default range is off ("0"), a copy holding only the non-default rows is
                // returned. Clone copies the schema but no rows, so each row is copied column by
                // column.
                if (DefaultRangeStatus == "0")
                {
                    DataTable theDataTable2 = theDataTable.Clone();
                    int iColumnCount = theDataTable2.Columns.Count;
                    string strColumn = "";
                    foreach (DataRow theDataRow in theDataRowList)
                    {
                        DataRow theDataRow2 = theDataTable2.NewRow();
                        for (int i = 0; i < iColumnCount; i++)
                        {
                            strColumn = theDataTable2.Columns[i].ColumnName;
                            theDataRow2[strColumn] = theDataRow[strColumn].ToString();
                        }
                        theDataTable2.Rows.Add(theDataRow2);
                    }
                    return theDataTable2;
                }
                else
                {
                    string lang = Resources.Culture.Name.ToLower();
                    foreach (DataRow theDataRow in theDataTable.Rows)
                    {
                        theDataRow["Mode"] = theDataRow["Mode"].ToString();
                    }
                    return theDataTable;
                }
            }
            else if (Request["Type"] == "3")
            {
                // For type "3", every returned row's id is listed as selected, with no filter.
                theDataTable = Right.GetCCUserRangesOfAll(PositionID, RightID);
                this.hdSelectedIds.Value = "";
                foreach (DataRow theDataRow in theDataTable.Rows)
                {
                    this.hdSelectedIds.Value += theDataRow["ID"].ToString() + ",";
                }
                return theDataTable;
            }
            else
            {
                // A table with no columns and no rows, so the grid shows nothing.
                return new DataTable();
            }
        }
        #endregion


        #endregion


        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }

        #region 代码隐藏生成的代码
        private void InitializeComponent()
        {
            this.dgItemList.GetDataSource += new System.EventHandler(this.GetDataSource);
            this.lbAddMember.Click += new System.EventHandler(this.lbAddMember_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        /// <summary>
        /// Supplies the grid's rows and sets "ID" as the key field, a column that the type "0" and
        /// "3" tables are read by above.
        /// </summary>
        private void GetDataSource(object sender, EventArgs e)
        {
            KDGrid dgList = (KDGrid)sender;
            dgList.DataSource = this.dgItemList_GetDatasource();
            dgList.DataKeyField = "ID";
        }

        /// <summary>
        /// hdMemberList holds the chosen ids as comma-separated text. They replace the position's
        /// ranges for this right through Right.SetRanges.
        /// </summary>
        private void lbAddMember_Click(object sender, System.EventArgs e)
        {
            string strWebMenuIds = hdMemberList.Value;
            // Example: "a,b" splits into ["a","b"]. An empty string splits into a single empty
            // element, [""].
            string[] strWebMenuIdList = strWebMenuIds.Split(',');
            Right.SetRanges(PositionID.ToString(), RightID.ToString(), strWebMenuIdList);
            // That single empty element means no members were chosen. The default range is then
            // turned back on, both in storage and in view state, before the rebind.
            if (strWebMenuIdList.Length == 1 && strWebMenuIdList[0].Length == 0)
            {
                Right.SetDefaultRangeStatus(PositionID, RightID, "1");
                DefaultRangeStatus = "1";
            }
            // The rebind makes the grid and hdSelectedIds reflect the ranges just saved.
            dgItemList.DataBind();
        }
    }
    #endregion
}
