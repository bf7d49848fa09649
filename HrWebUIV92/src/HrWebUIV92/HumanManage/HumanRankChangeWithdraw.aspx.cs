/*
 * Grid page that accumulates rank-change records for employees across postbacks so they can be
 * withdrawn. Every request computes a permission range string and rebuilds the grid. The hidden
 * field hdEmpIds carries newly picked employee ids, and hdDelEmpIds carries the ids to remove. The
 * accumulated table lives in view state. On each round the page drops the removed employees, adds
 * only rows for employees not already present, clears both hidden fields and binds the grid.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.HistorySystem;
using Kingdee.ERP.HRMS.Base.Workflow;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Common.Provider;
using Kingdee.HR.Base;

namespace HrWebUIV92.HumanManage
{
	///<summary>
	///功能描述：职级调整撤消
	///创建时间： 2004-5-12
	///</summary>
	public class HumanRankChangeWithdraw : KDBasePage
	{
        protected Kingdee.Web.UI.WebControls.KDSpread KDSpread1;
        protected System.Web.UI.WebControls.LinkButton lbSelect;
        //刷新后的职员ID
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdEmpIds;
        //需要删除的职员ID
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdDelEmpIds;	
    
    
        /// <summary>
        /// This is filled on every load from the permission id below and exposed to the page as a
        /// protected member.
        /// </summary>
        protected string RangesCode;

        /// <summary>
        /// The table is held in view state so the grid content survives postbacks; it stays null
        /// until the first request stores it.
        /// </summary>
        protected System.Data.DataTable dtRankChangeInfo
        {
            get
            {
                if(this.ViewState["dtRankChangeInfo"] == null)
                {
                    return null;
                }
                else
                {
                    return (System.Data.DataTable)this.ViewState["dtRankChangeInfo"];
                }
            }
            set
            {
                this.ViewState["dtRankChangeInfo"] = value;
            }
        }

        /// <summary>
        /// 页面功能:初始化界面
        /// 开始时间:2004-12-03
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(HumanRankChangeWithdraw));
            string sMarkMonth_MR = "47fa1078-5dfd-47af-b993-c0369a2af630"; //职级调整撤消的权限ID
            this.RangesCode = WebUtils.GetPermissionCodeString(new Guid(sMarkMonth_MR));

            // This runs on postbacks too, and the merge below relies on it to pick up each new
            // batch of ids.
            this.InitSpread();
        }

        private void InitSpread()
        {
            this.KDSpread1.ShowSerialColumn = true;
            this.KDSpread1.AllowSort = true;
            KDSpread1.ShowColHeaders = true;
            KDSpread1.AllowRowMove = false;

            KDSpread1.ExtentX = 10;
            KDSpread1.ExtentY = 60;
            KDSpread1.RowHeight = 12;
            KDSpread1.Width = "100%";
            KDSpread1.Height = "100%";
            KDSpread1.CtrlID = "KDSpread1";
            
            string columnsTitle = HRResource.GetResource("ID|EM_ID|FISVALIDSTATUS_NUM|状态|职员代码|姓名|组织单元|职位|变动前职级|变动后职级|申请日期|生效日期|变动类型|撤消原因", "009019054372");

            string bindingFiledName = "ID|EM_ID|FISVALIDSTATUS_NUM|Fisvalidstatus|Code|Name|unitName|positionName|FOldJobLevelName|FNewJobLevelName|FApplicationDate|FValidDate|FRankChangeTypeName|UndoReason";
            string cellTypes = "ID|EM_ID|FISVALIDSTATUS_NUM|Fisvalidstatus|Code|Name|unitName|positionName|FOldJobLevelName|FNewJobLevelName|FApplicationDate=Date|FValidDate=Date|FRankChangeTypeName|UndoReason";
            // The first three columns have width 0, so ID, EM_ID and the numeric status are bound
            // but not shown.
            string columnsWidth = "0|0|0|6|9|9|10|9|9|9|9|9|9|30";
            KDSpread1.HeaderText = columnsTitle;
            KDSpread1.FieldText = bindingFiledName;
            KDSpread1.CellTypes = cellTypes;
            KDSpread1.ColsWidth = columnsWidth;

            // An empty field splits into a single empty string, not an empty array.
            string[] empIDs = this.hdEmpIds.Value.Split(',');

            System.Data.DataTable table = RankChangeHandler.GetRankChangeInfo(empIDs);

            // On the first request the fetched table is stored as it is.
            if(this.dtRankChangeInfo == null)
            {
                this.dtRankChangeInfo = table;
            }
            else
            {
                if(hdDelEmpIds.Value.Length > 0)
                {
                    System.Text.StringBuilder sb = new System.Text.StringBuilder();

                    string[] deleteEmpIDs = hdDelEmpIds.Value.Split(',');
                    
                    for(int i = 0 ; i < deleteEmpIDs.Length ; i++)
                    {
                        // A delete id is excluded only when the newly fetched batch has no row for
                        // it. For the ids "A,B" with B in the new batch, the filter becomes "EM_ID
                        // <> 'A'", so B is kept.
                        DataRow[] rows = table.Select("EM_ID = '" + deleteEmpIDs[i] + "'");

                        if(rows.Length <= 0)
                        {
                            if(sb.Length > 0)
                            {
                                sb.Append(" AND ");
                            }
                            sb.Append("EM_ID <> '");
                            sb.Append(deleteEmpIDs[i]);
                            sb.Append("'");
                        }
                    }

                    // If every delete id reappears in the new batch, the filter is empty and
                    // Select returns all rows, sorted by unit, position and code.
                    System.Data.DataRow[] rows1 = dtRankChangeInfo.Select(sb.ToString(), "unitName,positionName,Code");

                    DataSet dsRank1 = new DataSet();
                    // Merging an empty row array creates no table, so the else-branch Clone keeps
                    // the schema with zero rows.
                    dsRank1.Merge(rows1);           
                    if (dsRank1.Tables.Count==0)
                    {
                        dtRankChangeInfo = dtRankChangeInfo.Clone();
                    }
                    else
                    {
                        dtRankChangeInfo = dsRank1.Tables[0];
                    }
                    
                    // The field is cleared so the same removal is not applied on the next
                    // postback.
                    hdDelEmpIds.Value = "";
                }

                if(dtRankChangeInfo.Rows.Count > 0)
                {
                    // Rows in the new batch whose employee is already listed are removed. The i--
                    // steps back because RemoveAt shifts the later rows down one index.
                    for(int i = 0 ; i < table.Rows.Count ; i++)
                    {
                        DataRow[] rows = dtRankChangeInfo.Select("EM_ID = '" + table.Rows[i]["EM_ID"].ToString() + "'", "unitName,positionName,Code");

                        if(rows.Length > 0)
                        {
                            table.Rows.RemoveAt(i);
                            i--;
                        }                        
                    }
                }

                // Merge is called through the owning DataSet, so a table without one is first
                // added to a new set.
                if (dtRankChangeInfo.DataSet == null)
                {
               
                    DataSet ds = new DataSet();
                    ds.Tables.Add(dtRankChangeInfo);
                }
                // Only rows for employees not yet listed remain in table at this point, so the
                // merge appends just those.
                dtRankChangeInfo.DataSet.Merge(table);

            }
            // The field is cleared so the next postback does not fetch the same batch again.
            this.hdEmpIds.Value = "";

            KDSpread1.DataSource = this.dtRankChangeInfo; 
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
            this.Load += new System.EventHandler(this.Page_Load);
            lbSelect.Click += new System.EventHandler(this.lbSelect_Click);	
        }
        #endregion

        /// <summary>
        /// The handler is empty; the postback it raises is enough, because Page_Load rebuilds the
        /// grid from the hidden fields.
        /// </summary>
        private void lbSelect_Click(object sender, System.EventArgs e)
        {	
        }
	}
}
