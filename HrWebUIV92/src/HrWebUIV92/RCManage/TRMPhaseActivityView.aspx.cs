/*
 * Shows a read-only recruitment history for the applicant named by the required ApplicantID query
 * value. Page_Load loads the applicant on every request. On the first request it shows the
 * applicant's name and calls Init_Table. Init_Table adds two rows to tbList for each position
 * phase: a header with the position and phase type, and a full-width row holding the table from
 * BuildPhaseActivity. That nested table groups the phase's activities under phase-type headings.
 * Each activity shows evaluator details, remark and conclusion.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.HR.Base;
using Kingdee.ERP.Web.UI.WebControls;

namespace HrWebUIV92.RCManage
{
	/// <summary>
	/// TRMPhaseActivityView 的摘要说明。
	/// </summary>
	public class TRMPhaseActivityView : KDBasePage
    {	
        /// <summary>
        /// Rows are added in code, and Table rows are not saved in view state, so any postback that
        /// needs them has to build them again.
        /// </summary>
        protected System.Web.UI.WebControls.Table tbList;
        protected System.Web.UI.WebControls.TextBox txtApplicantName;

		/// <summary>
		/// Loaded in Page_Load on every request before any table building reads it.
		/// </summary>
		protected Applicant CurrentApplicant;
		private void Page_Load(object sender, System.EventArgs e)
		{

			this.PrepareResources(typeof(TRMPhaseActivityView),true);

			// A missing or empty ApplicantID throws at once; a value that is not a Guid throws
			// FormatException on the next line.
			if (Request["ApplicantID"]==null || Request["ApplicantID"]==string.Empty)
				throw new Exception("ApplicantID is null");

			CurrentApplicant =Applicant.GetApplicant(new Guid(Request["ApplicantID"]));

			// 在此处放置用户代码以初始化页面
			if(!IsPostBack)
			{
				txtApplicantName.Text = CurrentApplicant.Name;
				Init_Table();
			}

		}

		private void Init_Table()
		{
			// Clearing first means the table holds only the rows built for this applicant's
			// phases.
			ArrayList positionphaselist = PositionPhase.GetList(CurrentApplicant);
			tbList.Rows.Clear();
			foreach (PositionPhase item in positionphaselist)
			{
				TableRow tr = new TableRow();
				tr.Height = new Unit("30px");
				
				TableCell name = new TableCell();
				name.Width = new Unit("200px");
				// An empty PositionID shows only the indented label; otherwise the HTML-encoded
				// position name follows it, or nothing if the lookup returns null.
				if (item.PositionID == System.Guid.Empty)
				{
					name.Text = "&nbsp;&nbsp;" + HRResource.GetResource("当前应聘职位:", "009039047705");
				}
				else
				{
					Position ps = Position.GetPosition(item.PositionID);
					name.Text = HRResource.GetResource("当前应聘职位:", "009039047705") + (ps == null ? "" : HttpUtility.HtmlEncode(ps.Name));
				}
				tr.Cells.Add(name);

				TableCell ptype ;
				
				ptype = new TableCell();
				PhaseType phase = PhaseType.GetPhaseType(item.PhaseTypeID);
				// If the phase type is not found, only the label is shown, with no name after it.
				if (phase==null)
				{
					ptype.Text = HRResource.GetResource("当前所属招聘阶段:", "009039047706");
				}
				else
				{
					ptype.Text = HRResource.GetResource("当前所属招聘阶段:", "009039047706")+HttpUtility.HtmlEncode(phase.Name);
				}

				tr.Cells.Add(ptype);
				tbList.Rows.Add(tr);

				TableRow activityRow = new TableRow();
				TableCell tc = new TableCell();
				// The colspan of 2 matches the header row's two cells, so the activity table spans
				// the full width.
				tc.Attributes.Add("colspan", "2");
				tc.Attributes.Add("vAlign","Top");
				Table PositionPhaseList = BuildPhaseActivity(item);
				tc.Controls.Add(PositionPhaseList);
				activityRow.Cells.Add(tc);
				tbList.Rows.Add(activityRow);
			}

		}

		/// <summary>
		/// 根据职位阶段构造行为
		/// </summary>
		/// <param name="item"></param>
		/// <returns></returns>
		private Table BuildPhaseActivity(PositionPhase item)
		{
			// Returns a bordered, full-width table; an empty activity list yields a table with no
			// rows.
			Table table = new Table();		//行为表
			table.Attributes.Add("border","0");
			table.Attributes.Add("bgcolor","#F9F9F2");
			table.Attributes.Add("cellpadding","0");
			table.Attributes.Add("cellspacing","0");
			table.Style.Add("BORDER-LEFT","#827E72 1px solid");
			table.Style.Add("BORDER-RIGHT","#827E72 1px solid");
			table.Style.Add("BORDER-BOTTOM","#827E72 1px solid");
			table.Style.Add("BORDER-TOP","#827E72 1px solid");
			table.Style.Add("PADDING-LEFT","4");
			table.Style.Add("PADDING-BOTTOM","2");
			table.Style.Add("PADDING-TOP","4");
			table.Style.Add("PADDING-RIGHT","4");
			table.Width = new Unit("100%");
			ArrayList phaseactivityList = PhaseActivity.GetList(item);

			if (phaseactivityList.Count > 0)
			{
				// -1 is a starting value that differs from the first activity's PhaseTypeID, so
				// the first activity always gets a heading. A new heading follows each change from
				// the previous activity. The grouping therefore depends on list order: types
				// 1,1,2,1 give three headings.
				int iPhaseTypeID=-1;
				foreach (PhaseActivity activity in phaseactivityList)
				{
					if (activity.PhaseTypeID != iPhaseTypeID)
					{
						iPhaseTypeID = activity.PhaseTypeID;
						TableRow row_t = new TableRow();
						row_t.Height = new Unit("21px");
						row_t.Style.Add("BORDER-BOTTOM","#827E72 1px solid");
						row_t.Style.Add("BACKGROUND-COLOR","#ABBDCF");
						TableCell cell_t = new TableCell();
						// The colspan of 3 matches the three cells of each activity row:
						// evaluator, remark and conclusion.
						cell_t.Attributes.Add("colspan", "3");
						cell_t.Text = "&nbsp;" + HRResource.GetResource("招聘阶段:", "009039047707") + HttpUtility.HtmlEncode(PhaseType.GetPhaseType(iPhaseTypeID).Name);
						row_t.Controls.Add(cell_t);
						table.Rows.Add(row_t);
					}
					
					// Each activity becomes one row of three fieldset cells with fixed widths of
					// 200, 330 and 150 pixels.
					TableRow row = new TableRow();
					row.Height = new Unit("19px");

					TableCell actorCell = new TableCell();
					HtmlGenericControl actorFieldSet = new HtmlGenericControl("FIELDSET");
                    actorFieldSet.Style.Add("width", "200px");
                    actorFieldSet.Style.Add("height", "100px");
					
					HtmlGenericControl actorLegend = new HtmlGenericControl("LEGEND");
					actorLegend.InnerHtml = "<font color='#201B72'>"+HRResource.GetResource("评价人", "009039044782")+"</font>";
					
					// Inner table of label and value pairs: evaluator position, evaluator name,
					// evaluation date and recorder name.
					Table actorTable = new Table();
					actorTable.Width = new Unit("200px");
					actorTable.Height = new Unit("100px");
					TableRow row1 = new TableRow();
					row1.Height = new Unit("19px");
					TableCell cell = new TableCell();

					cell.Text = HRResource.GetResource("评价人职位:", "009039047708");
					row1.Controls.Add(cell);
					
					TableCell cell1_1 = new TableCell();
					// Free-text values are HTML-encoded before going into cell text, so markup in
					// the data shows as text.
					cell1_1.Text =  HttpUtility.HtmlEncode(activity.ActorPosition);;

					row1.Controls.Add(cell1_1);
					actorTable.Rows.Add(row1);

					TableRow row2 = new TableRow();
					row2.Height = new Unit("19px");
					TableCell cell2 = new TableCell();
					cell2.Text = HRResource.GetResource("评价人姓名:", "009039047709");
					row2.Controls.Add(cell2);
					
					TableCell cell2_1 = new TableCell();
					cell2_1.Text =  HttpUtility.HtmlEncode(activity.ActorName);
					row2.Controls.Add(cell2_1);
					actorTable.Rows.Add(row2);

					TableRow row3 = new TableRow();
					row3.Height = new Unit("19px");
					TableCell cell3 = new TableCell();
	
					cell3.Text = HRResource.GetResource("评价日期:", "009039047710") ;
					row3.Controls.Add(cell3);
					
					TableCell cell3_1 = new TableCell();

					// When a date is present, it is shown with the server culture's short date
					// pattern.
					if (activity.HappenDate == System.DateTime.MinValue)   //系统给默认值,数据库的值为空。
						cell3_1.Text = "";
					else
						cell3_1.Text    =  activity.HappenDate.ToShortDateString();  //只显示日期
					row3.Controls.Add(cell3_1);
					actorTable.Rows.Add(row3);

					TableRow row4 = new TableRow();
					row4.Height = new Unit("19px");
					TableCell cell4 = new TableCell();
					cell4.Text = HRResource.GetResource("记录人姓名:", "009039047711");
					row4.Controls.Add(cell4);
					
					TableCell cell4_1 = new TableCell();
					cell4_1.Text =  HttpUtility.HtmlEncode(activity.RecorderName);
					row4.Controls.Add(cell4_1);
					actorTable.Rows.Add(row4);

					actorFieldSet.Controls.Add(actorLegend);
					actorFieldSet.Controls.Add(actorTable);
					actorCell.Controls.Add(actorFieldSet);
					row.Cells.Add(actorCell);

					TableCell remarkCell = new TableCell();
					HtmlGenericControl remarkFieldSet = new HtmlGenericControl("FIELDSET");
					remarkFieldSet.Style.Add("width", "330px");
					remarkFieldSet.Style.Add("height", "100px");
					
					HtmlGenericControl remarkLegend = new HtmlGenericControl("LEGEND");
					remarkLegend.InnerHtml = "<font color='#201B72'>"+HRResource.GetResource("评语/交流记录", "009039047692")+"</font>";
				
					TextBox remarkBox = new TextBox();
					// The remark goes in a read-only multi-line TextBox. The TextBox encodes its
					// own text when rendering, so no HtmlEncode call is made here.
					remarkBox.Text =  activity.Remark;

                    remarkBox.CssClass = "textAreaTemp";
                    remarkBox.BorderStyle = BorderStyle.None;
                    remarkBox.TextMode = TextBoxMode.MultiLine;

					remarkBox.Width = new Unit("330px");
					remarkBox.Height = new Unit("100px");
					remarkBox.ReadOnly = true;

					remarkFieldSet.Controls.Add(remarkLegend);
					remarkFieldSet.Controls.Add(remarkBox);
					remarkCell.Controls.Add(remarkFieldSet);
					row.Cells.Add(remarkCell);

					TableCell conclusionCell = new TableCell();
					HtmlGenericControl conclusionFieldSet = new HtmlGenericControl("FIELDSET");
					conclusionFieldSet.Style.Add("width", "150px");
					conclusionFieldSet.Style.Add("height", "100px");
					
					HtmlGenericControl conclusionLegend = new HtmlGenericControl("LEGEND");
					conclusionLegend.InnerHtml = "<font color='#201B72'>"+HRResource.GetResource("结论", "009039047662")+"</font>";

					// A conclusion that is not found shows an empty box instead of failing.
					TRMConclusion trm =Kingdee.ERP.HRMS.BusinessFacade.RCSystem.TRMConclusion.GetTRMConclusion(activity.ConclusionID);
					TextBox conclusionBox = new TextBox();
					
					if (trm != null)
					{
						conclusionBox.Text =  trm.Name;
					}
					else
					{
						conclusionBox.Text = "";
					}
 
                    conclusionBox.CssClass = "textAreaTemp";
                    conclusionBox.BorderStyle = BorderStyle.None;
                    conclusionBox.TextMode = TextBoxMode.MultiLine;
					conclusionBox.Width = new Unit("150px");
					conclusionBox.Height = new Unit("100px");
					conclusionBox.ReadOnly = true;
					
					conclusionFieldSet.Controls.Add(conclusionLegend);
					conclusionFieldSet.Controls.Add(conclusionBox);
					conclusionCell.Controls.Add(conclusionFieldSet);
					row.Cells.Add(conclusionCell);

					table.Rows.Add(row);
				}
			}

			return table;
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs before base.OnInit, so the Load handler is attached before
			// the page's load stage.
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
