/*
 * Lists the position requirements that belong to the requirement record whose id arrives in the
 * "rqid" query value, shown in a grid with localized headers. On first load the id is copied into
 * a hidden field so postbacks keep it. The grid's data source handler reads that id, together with
 * a "filter|sort" pair from the Condition hidden field, to fetch the rows. The query link rebinds
 * the grid with whatever Condition holds at that moment. The protected Get methods each turn one
 * ReqPosition into the display text for a column.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.Common;
using Kingdee.Message;

using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.XMLWebControls;
namespace HrWebUIV92.RCManage
{
	public class RequirementSum : KDBasePage
	{
        protected Kingdee.Web.UI.WebControls.KDGrid KDGrid1;
        protected System.Web.UI.HtmlControls.HtmlInputHidden unitid;
        protected System.Web.UI.HtmlControls.HtmlInputHidden selectedids;
        protected System.Web.UI.HtmlControls.HtmlInputHidden rqid;
        protected System.Web.UI.WebControls.LinkButton lbQuery;
        protected System.Web.UI.HtmlControls.HtmlInputHidden Condition;
        protected HRMSUIV92.UserControls.framebase MyBanner1;

		/// <summary>
		/// Builds the grid's rows on each bind. The Condition hidden field is split on '|' into a
		/// filter part and a sort part, the column headers are localized, and the rows come from
		/// dgItemList_GetDatasource, keyed by "ID".
		/// </summary>
		private void KDGrid1_GetDataSource(object sender, System.EventArgs e)
		{
            string hdcondition = Condition.Value;
            // An empty Condition becomes "|" so that Split yields two empty strings; without this,
            // Split returns one element and con[1] would throw.
            if (hdcondition == "") hdcondition = "|";
            string[] con = hdcondition.Split('|');

            //申请职位|人数|申请部门|生效时间|规划性质|申请状态

            this.KDGrid1.Columns[1].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("申请职位", "009039047497");
            this.KDGrid1.Columns[2].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("人数", "009039046915");
            this.KDGrid1.Columns[3].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("申请部门", "009039047500");
            this.KDGrid1.Columns[4].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("生效时间", "009039047480");
            this.KDGrid1.Columns[5].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("规划性质", "009039046917");
            this.KDGrid1.Columns[6].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("申请状态", "009039047640");

            this.KDGrid1.DataSource = dgItemList_GetDatasource(con[0], con[1]);
            this.KDGrid1.DataKeyField = "ID";
		}
		private void Page_Load(object sender, System.EventArgs e)
		{
            this.PrepareResources(typeof(RequirementSum), true);
            this.MyBanner1.text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("需求汇总", "009039047639");
			if(! this.IsPostBack)
			{
                // Stored in a hidden field because Request["rqid"] is read only here; every later
                // bind, including those on postback, gets the id from rqid.Value.
                this.rqid.Value = Request["rqid"];

                this.KDGrid1.RequireGenerateAttributes.Add("itemApproveStatus", "ApproveStatus");
                // The grid is bound here only on first load; later rebinds come from the query
                // link.
                this.KDGrid1.DataBind();
			}

		}

        protected System.Collections.ICollection dgItemList_GetDatasource(string condition, string sort)
        {
            // Throws a FormatException when rqid is empty or not a GUID; parsing and reprinting
            // also hands the facade the standard hyphenated form.
            System.Guid id = new System.Guid(this.rqid.Value);
            return ReqPosition.GetRelatedByNotice2(id.ToString(), condition, sort);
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
            this.KDGrid1.GetDataSource += new System.EventHandler(this.KDGrid1_GetDataSource);
            this.Load += new System.EventHandler(this.Page_Load);
            this.lbQuery.Click += new System.EventHandler(this.lbQuery_Click);

		}
		#endregion

        protected string GetCompanyName(ReqPosition reqp)
        {
            string result = "--";
            // Guid.Empty means no unit is set, so "--" is shown instead of looking up an
            // organizational unit.
            if (reqp.UnitID.ToString() != "00000000-0000-0000-0000-000000000000")
            {
                result = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.OrganizationalUnit.GetOrganizationalUnit(reqp.UnitID).Name;
            }
            return result;
        }

        protected string GetPosName(ReqPosition reqp)
        {
            string name = "";
            name = reqp.PositionName;
            // When the requirement carries no position name of its own, the name is read from the
            // Position loaded by PositionID.
            if (name == null || name == string.Empty)
            {
                Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position post = new Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position(reqp.PositionID);
                name = post.Name;
            }
            return name;
        }

        protected string GetEnableDate(ReqPosition reqp)
        {
            return reqp.EnableDate.ToShortDateString();
        }

        protected string GetReqType(ReqPosition reqp)
        {
            string s = CodeConvert.GetRequirementType(reqp.ReqType);
            return s;
        }

        protected string GetStatus(ReqPosition reqp)
        {
            // Any nonzero UpdateStatus counts as imported into the plan; only zero gives the
            // not-imported text.
            if (reqp.UpdateStatus != 0)
            {
                return Kingdee.ERP.HRMS.Common.HRResource.GetResource("已导入规划", "009039047648");
            }
            else
            {
                return Kingdee.ERP.HRMS.Common.HRResource.GetResource("未导入规划", "009039047647");
            }
        }

        protected string GetNumber(ReqPosition unit)
        {
            int type = unit.ReqType;
            string n = unit.ReqNumber.ToString();
            string eltStr = "";
            // Example: with ReqNumber 3, ReqEmpNumber 2 and ReqTempEmpNumber 1, types 0 and 2 give
            // "3", type 1 gives "-3", type 3 gives "--", type 4 gives "3/2/1" and type 5 gives
            // "-3/-2/-1"; any other type gives an empty string.
            switch (type)
            {
                case 0:
                    eltStr = n;
                    break;
                case 1:
                    eltStr = "-" + n;
                    break;
                case 2:
                    eltStr = n;
                    break;
                case 3:
                    eltStr = "--";
                    break;
                case 4:
                    eltStr = unit.ReqNumber.ToString() + "/" + unit.ReqEmpNumber.ToString() + "/" + unit.ReqTempEmpNumber.ToString();
                    break;
                case 5:
                    eltStr = "-" + unit.ReqNumber.ToString() + "/-" + unit.ReqEmpNumber.ToString() + "/-" + unit.ReqTempEmpNumber.ToString();
                    break;
                default:
                    break;
            }
            return eltStr;
        }

        private void lbQuery_Click(object sender, System.EventArgs e)
        {
            // Rebinding rereads Condition, so the grid reflects its current filter and sort.
            this.KDGrid1.DataBind();
        }


	}
}
