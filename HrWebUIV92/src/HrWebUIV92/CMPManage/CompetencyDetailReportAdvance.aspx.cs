/*
 * Builds the first-load state of the advanced filter page for the competency detail report. On the
 * first request it stores the user's permission range code in view state. If a SchemaId query
 * value is given, it also reloads a saved filter schema into the unit, competency, position and
 * employee text boxes and hidden id fields. Its HighLevels string is split on '~'. Segment 0 holds
 * the unit, segment 1 the filter mode, and segments 2 to 4 hold the competency, position and
 * employee choices as "name;ids" parts. Every first-load path ends by filling the match drop-down
 * list once through Init_DDLMatch.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel; using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.HR.Base;
using System.Web.UI.WebControls.WebParts;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.SystemFrameworkAndTool;
using Kingdee.ERP.HRMS.BusinessFacade.CompetencySystem;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;

namespace HrWebUIV92.CMPManage
{
    public class CompetencyDetailReportAdvance : KDBasePage 
    {
        protected System.Web.UI.WebControls.TextBox txtPositionName;
        protected System.Web.UI.WebControls.TextBox txtEmployeeName;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdUnitIds;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdPositionIds;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdEmployeeIds;
        protected System.Web.UI.WebControls.TextBox txtCompetencyName;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdCompetencyId;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdradio;
        protected System.Web.UI.WebControls.DropDownList ddlMatch;
        protected System.Web.UI.WebControls.TextBox txtUnitName;

        /// <summary>
        /// Kept in view state so the permission code computed on the first request stays available
        /// on postbacks; an unset entry reads as an empty string, never null.
        /// </summary>
        protected string RangesCode
        {
            get
            {
                if (this.ViewState["RangesCode"] == null)
                {
                    return string.Empty;
                }
                return this.ViewState["RangesCode"].ToString();
            }
            set
            {
                this.ViewState["RangesCode"] = value;
            }
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(CompetencyDetailReportAdvance));
            base.PrepareResources(typeof(CompetencyDetailReportAdvance));

            // Permission and schema values are loaded only on the first request; on postbacks the
            // controls keep what the user entered.
            if (!IsPostBack)
            {
                // 进行多级权限控制
                Guid[] entitiyIDs = 
                {
                    #region 对应权限ＩＤ2

                    new Guid("f24fd5db-e5e2-43b3-b263-cfa5f802918a")

                    #endregion
                };
                // One permission entity id is passed, and the resulting code is stored through the
                // view-state property above.
                RangesCode = Kingdee.ERP.HRMS.WebUI.WebUtils.GetPermissionCode(entitiyIDs);

                if ((Request["SchemaId"] != null) && (Request["SchemaId"] != ""))
                {
                    FilterSchema fSchema = new FilterSchema(new Guid(Request["SchemaId"]));
                    string strHighLevels = fSchema.HighLevels;
                    // For example, "U;u1~competency~C;c1;m1~~" splits into five segments: "U;u1",
                    // "competency", "C;c1;m1", "" and "". The code below reads indexes up to 4, so
                    // the saved string is expected to carry all five segments even when some are
                    // empty.
                    string[] strconditions = strHighLevels.Split('~');
                    if (strconditions[0] != "")
                    {
                        string[] strContent = strconditions[0].Split(';');
                        // Part 0 is the display name and part 1 the id list kept in the hidden
                        // field; the unit segment is applied whatever the filter mode is.
                        this.txtUnitName.Text = strContent[0];
                        hdUnitIds.Value = strContent[1];
                    }
                    // Segment 1 names which of the three filter modes was saved, and only that
                    // mode's segment is restored.
                    if (strconditions[1] == "competency")
                    {
                        if (strconditions[2] != "")
                        {
                            // The competency segment carries a third part, the saved match id,
                            // which is passed on so that entry is preselected.
                            string[] strContent = strconditions[2].Split(';');
                            this.txtCompetencyName.Text = strContent[0];
                            hdCompetencyId.Value = strContent[1];
                            // The match list is filled here with the saved match; the other
                            // paths fill it with nothing selected.
                            Init_DDLMatch(strContent[2]);

                            // Returning here keeps the fallback call further down from appending
                            // the match items a second time.
                            return;
                        }

                    }
                    else if (strconditions[1] == "position")
                    {
                        if (strconditions[3] != "")
                        {
                            string[] strContent = strconditions[3].Split(';');
                            this.txtPositionName.Text = strContent[0];
                            hdPositionIds.Value = strContent[1];
                            Init_DDLMatch("");
                            return;
                        }
                    }
                    else if (strconditions[1] == "employee" && strconditions[4] != "")
                    {
                        string[] strContent = strconditions[4].Split(';');
                        this.txtEmployeeName.Text = strContent[0];
                        hdEmployeeIds.Value = strContent[1];
                        Init_DDLMatch("");
                        return;
                    }
                    // Reached when the mode is unknown or its segment is empty, so the list is
                    // still filled once with nothing preselected.
                    Init_DDLMatch("");
                }
                else
                {
                    Init_DDLMatch("");
                }

             }
               
        }

        /// <summary>
        /// Fills ddlMatch with an empty first entry and then one entry per competency match, using
        /// the name as text and the id as value. An empty matchId leaves the id as Guid.Empty. A
        /// non-empty one must parse as a Guid, or the constructor throws. Items are appended to the
        /// list, not replaced.
        /// </summary>
        private void Init_DDLMatch(string matchId)
        {
            Guid id = Guid.Empty;
            if(matchId != "")
            {
                id = new Guid(matchId);
            }
            ArrayList list = CompetencyMatch.List();
            // The blank entry comes first so the list can show no match chosen.
            ddlMatch.Items.Add(new ListItem("", ""));
            ListItem item;
            foreach (CompetencyMatch match in list)
            {
                item = new ListItem(match.Name, match.ID.ToString());
                // Only the entry whose id equals the parsed matchId is marked selected.
                if (id == match.ID)
                {
                    item.Selected = true;
                }
                ddlMatch.Items.Add(item);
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
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

    }
}
