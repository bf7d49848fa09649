/*
 * Two recruitment pages. RecruitActivityList shows the activities of one recruitment plan, whose
 * id it reads from the PlanID query string on every bind. It lets the user delete an activity,
 * start it, or filter the list by the posted hdCondition value. It also exposes the plan's
 * approval status, an undealt-message flag and an attachment flag to the page markup.
 * InterviewPenScoreInput builds an editable grid from comma-separated ids, names, positions and
 * scores in the request; on OK it reads the edited grid XML back, saves the scores by id and
 * closes the window through a script literal.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
using Kingdee.ERP.HRMS.Human;
using Kingdee.ERP.HRMS.BusinessFacade.MessageSystem;
using Kingdee.Erp.Base.Workflow.Model;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.Erp.Base.Workflow.Client;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.Erp.Base.Workflow;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;

namespace HrWebUIV92.RCManage
{
	/// <summary>
	/// RecruitActivityList 的摘要说明。
	/// </summary>
	public class RecruitActivityList : KDBasePage
	{
        protected Kingdee.Web.UI.WebControls.KDGrid KDGrid1;
        protected System.Web.UI.WebControls.LinkButton lbnDelete;
        protected System.Web.UI.WebControls.LinkButton lbnQuery;
        protected System.Web.UI.WebControls.LinkButton lbnStart;
        
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdPlanId;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdPlanApproveStatus;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdActivityId;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdCondition;
        protected String View;
        protected String ViewBill;
        /// <summary>
        /// 1 when the plan has attachments and 0 when it has none; it is only computed in view mode
        /// (view=1 with no viewbill) and otherwise keeps its default of 0.
        /// </summary>
        protected int display;
        protected  HRMSUIV92.UserControls.framebase MyBanner1;

 

		private void KDGrid1_GetDataSource(object sender, System.EventArgs e)
		{
        
            Kingdee.Web.UI.WebControls.KDGrid grid;
            // The grid that raised the event is taken from sender; columns 1 to 5 get localized
            // headers.
            grid = ((Kingdee.Web.UI.WebControls.KDGrid)(sender));

            grid.Columns[1].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("活动名称", "009039044394");
            grid.Columns[2].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("招聘对象", "009039047187");
            grid.Columns[3].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("开始时间", "009039044398");
            grid.Columns[4].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("结束时间", "009039044399");
            grid.Columns[5].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("活动状态", "009039047197");
            grid.DataSource = dgItemList_GetDatasource(this.hdCondition.Value);
            grid.DataKeyField = "ID";
		}
		private void  Page_Load(object sender, System.EventArgs e)
		{
            base.PrepareResources(typeof (RecruitActivityList));
            MyBanner1.text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("招聘活动管理", "009039047196");
            this.View = Request["view"];
            this.ViewBill = Request["viewbill"];
            if(!Page.IsPostBack)
            {
                // PlanID must be a Guid in the query string; a missing or malformed value throws
                // on the first request.
                hdPlanId.Value = Request.QueryString["PlanID"];
                Guid tempPlanId = new Guid(hdPlanId.Value);
                RecruitPlan tempRecruitPlan =new RecruitPlan(tempPlanId);
                // The plan's approval status is written to a hidden field on the first request
                // only.
                hdPlanApproveStatus.Value = tempRecruitPlan.ApproveStatus.ToString(); 
                
                // Registers the pairs itemStatus to RunStatus and itemName to Name with the grid's
                // RequireGenerateAttributes.
                this.KDGrid1.RequireGenerateAttributes.Add("itemStatus","RunStatus");
                this.KDGrid1.RequireGenerateAttributes.Add("itemName","Name");
                
                this.KDGrid1.DataBind();
            }

            // When the page is opened with a msgid, MsgStatus becomes '0' if that message is not
            // yet dealt with; otherwise it stays empty.
            if (Request["msgid"] != null)
            {
                Message msg = new Message(new Guid(Request["msgid"]));
                if (msg != null && msg.IsDeal != true)
                {
                    this.MsgStatus = "0";
                }
            }
            
            // Attachments are looked up under the RecruitPlan source type for the id in hdPlanId,
            // which on postbacks is the posted hidden value.
            if (View == "1" && ViewBill == null)
            {
                string refName = "RecruitPlan";
                DataTable dt = Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.PubAttachmentFile.GetListBySourceId(refName, hdPlanId.Value);
                if (dt.Rows.Count != 0)
                {
                    display = 1;
                }
                else if (dt.Rows.Count == 0)
                {
                    display = 0;
                }
            } 
		}


		#region Web 窗体设计器生成的代码

		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            this.KDGrid1.GetDataSource += new System.EventHandler(this.KDGrid1_GetDataSource);
            this.lbnDelete.Click += new System.EventHandler(this.lbnDelete_Click);
            this.lbnQuery.Click += new System.EventHandler(this.lbnQuery_Click);
            this.lbnStart.Click += new System.EventHandler(this.lbnStart_Click);
            this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

        /// <summary>
        /// 根据条件查询招聘活动列表
        /// </summary>
        /// <param name="conditions">查询条件</param>
        protected DataTable dgItemList_GetDatasource(string conditions)
        {
            // The plan id is read again from the query string on every bind and written back to
            // hdPlanId.
            hdPlanId.Value = Request.QueryString["PlanID"];
            Guid planId = new Guid(hdPlanId.Value);

            // A null or empty condition uses the unfiltered overload; any other value is passed
            // through as the filter.
            if (conditions == null || conditions == string.Empty)
            {
                return RecruitActivity.GetItemList(planId);
            }
            else
            {
                return RecruitActivity.GetItemList(planId, conditions);
            }
        }


        private void lbnDelete_Click(object sender, System.EventArgs e)
        {
           
            // hdActivityId must hold the selected activity's Guid; the grid is rebound after the
            // delete.
            RecruitActivity delactivity = new RecruitActivity(new Guid(this.hdActivityId.Value));
            delactivity.Delete();

            this.KDGrid1.DataBind();
        }

        private void lbnQuery_Click(object sender, System.EventArgs e)
        {
            this.KDGrid1.DataBind();
        }

        private void lbnStart_Click(object sender, System.EventArgs e)
        {
            RecruitActivity activity = new RecruitActivity(new Guid(this.hdActivityId.Value));
            // Starting sets RunStatus to 1 and saves; GetRunStatus turns the stored code into
            // display text through CodeConvert.
            activity.RunStatus = 1;
            activity.Save();
            this.KDGrid1.DataBind();
        }
        protected string GetRunStatus(int sta)
        {
            return CodeConvert.GetActivityStatus(sta);
        }

        /// <summary>
        /// Stays empty unless Page_Load finds an undealt message.
        /// </summary>
        protected string MsgStatus="";
        protected string GetTarget(string tid)
        {
            return CodeConvert.GetRecruitTarget(tid);
        }
	}
}


namespace HrWebUIV92.RCManage
{
    public class InterviewPenScoreInput : KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgCancel;
        protected Kingdee.ERP.Web.UI.WebControls.KDXGrid KDXGrid1;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnOK;
        
        
        protected System.Web.UI.HtmlControls.HtmlInputHidden hids;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hscores;
        protected System.Web.UI.WebControls.Literal ltscript;

        private void Page_Load(object sender, EventArgs e)
        {
            base.PrepareResources(typeof (InterviewPenScoreInput));
              
            // The grid is built from the query only on the first request; on a postback its edited
            // DataXml comes back from the client.
            if (!IsPostBack)
            {
              Bind_XGrid1();
            }
        }

        #region Web 窗体设计器生成的代码

        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(Page_Load);
            btnOK.Click += new System.EventHandler(btnOK_Click);
            this.imgCancel.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消", "009039044262");
            this.btnOK.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009039044261");
        }
        #endregion

      
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Each ROW under DATA/ROWGROUP carries the candidate id as the value of cell 0 and
                // the edited score as the text of cell 3, matching the layout Bind_XGrid1 writes.
                string strXml = KDXGrid1.DataXml;	//获取编辑数据
                System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
                xmlDoc.LoadXml(strXml);
                System.Xml.XmlNode rootNode = xmlDoc.SelectSingleNode("DATA/ROWGROUP");
                System.Xml.XmlNodeList dataNodes = rootNode.ChildNodes;
                System.Xml.XmlNodeList cs;
                string id = "";
                string sc = "";
                foreach (System.Xml.XmlNode dataNode in dataNodes)
                {
                    cs = dataNode.ChildNodes;
                    // ids and scores are joined with commas and then split again, so the two
                    // arrays line up by index; rows (a, '85') and (b, '') give 'a,b' and '85,0'.
                    if (id != "")
                    {
                        id += ",";
                    }
                    if (sc != "")
                    {
                        sc += ",";
                    }
                    id += cs[0].Attributes["value"].Value;
                    // An empty score is saved as 0; a score of 10 or more characters throws, the
                    // catch below shows it as a warning, and nothing is saved.
                    if (cs[3].Attributes["text"].Value != "")
                    {
                        if (cs[3].Attributes["text"].Value.Length < 10)
                        {
                            sc += cs[3].Attributes["text"].Value;
                        }
                        else
                        {
                            throw new Exception(Kingdee.ERP.HRMS.Common.HRResource.GetResource("笔试成绩输入过长,请重新输入!", "009039057890"));
                        }
                    }
                    else
                    {
                        sc += "0";
                    }
                }
                string[] idArray = id.Split(',');
                string[] scoreArray = sc.Split(',');
                InterView.SavePenScore(idArray, scoreArray);
                // The window closes only after SavePenScore returns without an error.
                closewindow();

            }
            catch (Exception ex)
            {
                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), Kingdee.ERP.HRMS.SystemFrameworks.ShowMessage.ShowMsg("warn", "", Kingdee.ERP.HRMS.Common.HRResource.GetResource("操作失败", "009039044860"), ex.Message));
            }
        }

        /// <summary>
        /// 关闭当前页面
        /// </summary>
        private void closewindow()
        {
            // The script also sets pagereturnvalue to true before closing.
            this.ltscript.Text = "pagereturnvalue=true;window.close();";	//关闭当前窗体
        }
        /// <summary>
        /// 把需要修改的内容绑在编辑模式列表控件中
        /// </summary>
        private void Bind_XGrid1()
        {
            // ids, names, positions and scores are parallel comma-separated lists; the loop runs
            // over the ids, so each other list needs at least as many entries, and a missing
            // parameter throws on Split.
            string ids = Request["ids"];
            string names = Request["names"];
            string positions = Request["positions"];
            string scores = Request["scores"];
            string[] id = ids.Split(',');
            string[] name = names.Split(',');
            string[] position = positions.Split(',');
            string[] score = scores.Split(',');
            string DataXml;
            DataXml = @"<DATA>
				<ROWGROUP>
					@@rows
   				</ROWGROUP>
				<FUNCGROUP>		
				</FUNCGROUP>
			</DATA>
			";
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            for (int i = 0; i < id.Length; i++)
            {
                // Each value is XML-escaped before it goes into a single-quoted attribute; cell 0
                // shows the 1-based row number as text and keeps the id as its value.
                sb.Append("<ROW><CELL text='" + (i + 1).ToString() + "' value='" + System.Security.SecurityElement.Escape(id[i]) + "' tag=''></CELL>");
                sb.Append("<CELL text='" + System.Security.SecurityElement.Escape(name[i]) + "' value='' tag=''></CELL>");
                sb.Append("<CELL text='" + System.Security.SecurityElement.Escape(position[i]) + "' value='' tag=''></CELL>");
                sb.Append("<CELL text='" + System.Security.SecurityElement.Escape(score[i]) + "' value='' tag=''></CELL>");
                sb.Append("</ROW>");
            }
            // The built rows replace the @@rows marker in the template.
            DataXml = DataXml.Replace("@@rows", sb.ToString());
            // The four column captions follow the cell order written above: number, name,
            // position, score.
            this.KDXGrid1.Headers[0].Columns[0].Caption = Kingdee.ERP.HRMS.Common.HRResource.GetResource("序号", "009039045601");
            this.KDXGrid1.Headers[0].Columns[1].Caption = Kingdee.ERP.HRMS.Common.HRResource.GetResource("姓名", "009039044436");
            this.KDXGrid1.Headers[0].Columns[2].Caption = Kingdee.ERP.HRMS.Common.HRResource.GetResource("应聘职位", "009039046242");
            this.KDXGrid1.Headers[0].Columns[3].Caption = Kingdee.ERP.HRMS.Common.HRResource.GetResource("笔试成绩", "009039047037");
            this.KDXGrid1.DataXml = DataXml;
        }
    }
}
