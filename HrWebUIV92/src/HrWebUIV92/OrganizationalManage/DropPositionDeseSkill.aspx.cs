/*
 * Code-behind for a dialog that confirms removing skills from a position description. Every
 * request splits the DeleteItemsID parameter into the description id and the skill ids and stores
 * them in ViewState. The first request checks each skill, either listing their names or refusing
 * when one is inherited, and records the outcome in Status. The confirm button removes the listed
 * skills only when Status is not 0, then writes a script that sets m_dictReturn and closes the
 * window.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.HR.Base; 

using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.WebUI;

using Kingdee.ERP.HRMS.SystemsProcess.SystemManager;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.WebControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Business;

namespace HrWebUIV92.OrganizationalManage
{
	/// <summary>
	/// DropPositionDesc 的摘要说明。
	/// </summary>
	public class DropPositionDeseSkill : KDBasePage
	{
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgHightLevel;
        protected System.Web.UI.WebControls.Literal ltDeleteItemInfo;
        protected System.Web.UI.WebControls.Literal ltTitleInfo;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        protected string messgaeTemplate = "<p> {0} </p> {1}";
        private string[] _strs { set { ViewState["DeleteItemsID"] = value; } get { return (string[])ViewState["DeleteItemsID"]; } }
        private Guid m_pdid { get { return (Guid)ViewState["PositionDescID"]; } set { ViewState["PositionDescID"] = value; } }//职位说明书ID
        private int Status { get { return (int)ViewState["OP_Status"]; } set { ViewState["OP_Status"] = value; } }
        /// <summary>
        /// 构造，添加pageInt事件
        /// </summary>
        public DropPositionDeseSkill()
        {
            // InitializeComponent is tied to Page.Init from the constructor, so button texts and
            // the Click and Load handlers are attached before Load runs.
            Page.Init += new EventHandler(Page_Init);
        }

		private void Page_Load(object sender, System.EventArgs e)
		{
            base.PrepareResources(typeof(DropPositionDeseSkill));
			// Example: "G,S1,S2" gives m_pdid = G and _strs = {S1, S2}; a value holding only G
			// gives an empty skill list. The parameter must be present and its first part must
			// parse as a Guid.
			string[] deleteItemIds = (Request.Params["DeleteItemsID"]).Split(',');
			m_pdid = new Guid(deleteItemIds[0]);			 
			int intLength = deleteItemIds.Length - 1;
			string[] strTagID = new string[intLength];
			System.Array.Copy(deleteItemIds, 1, strTagID, 0, intLength);
			_strs = strTagID;
			if (!IsPostBack)
			{
                this.ltTitleInfo.Text = HRResource.GetResource("是否删除所选的技能？","009019029720");
				PositionDescription pd = new PositionDescription(m_pdid);
				SkillCollection sc = pd.Skills;
				string delNames = string.Empty;
				foreach (string s in _strs)
				{
					// Empty entries, such as those left by a trailing comma, are skipped.
					if (s != null && s != "" && s != string.Empty)
					{
						// A skill id not found in this description throws an exception whose
						// message is that id.
						Skill skill = sc[new Guid(s)];	//判断是否为内置胜任素质
						if (skill != null)
						{
							// The first inherited skill ends the check with Status 0, so a later
							// confirm removes nothing even if the other skills were valid.
							if (skill.IsInherits == true)
							{
                                this.ltTitleInfo.Text = HRResource.GetResource("删除操作失败！","009019029721");
                                this.ltDeleteItemInfo.Text = string.Format(messgaeTemplate, HRResource.GetResource("原因：","009019029722"), skill.Name + HRResource.GetResource("是内置技能！","009019029723"));
								Status = 0;
								return;
							}
							else
							{								 
								if(delNames!="")
									delNames += ",";
								delNames += skill.Name;
							}
						}
						else
						{
							throw new System.Exception(s);
						}
					}
				}	
				Status = 1;
                this.ltDeleteItemInfo.Text = string.Format(messgaeTemplate, HRResource.GetResource("你所选的技能名称如下：","009019029724"), delNames);
			}
		}
        
        private void Page_Init(object sender, EventArgs e)
        {
            InitializeComponent();
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {    
            this.imgBtnSure.Click += new System.EventHandler(this.imgBtnSure_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            this.imgHightLevel.Text = HRResource.GetResource("高级>>","009019028938");
            this.imgBtnSure.Text = HRResource.GetResource("确定","009019027594");
        }
        #endregion

        private void imgBtnSure_Click(object sender, System.EventArgs e)
        {
            // Status is 1 only when every listed skill was found and none was inherited.
            if (Status != 0)
            {
                 PositionDescription pd = new PositionDescription(m_pdid);
                foreach (string s in _strs)
                {
                    if (s != null && s != "" && s != string.Empty)
                    {
                        pd.RemoveSkill(new Guid(s));
                    }
                }
            }
            WindowClose();
        }
        private void WindowClose()
        {
            this.ltscript.Text = "m_dictReturn = true;window.close();";
        }
	}
}
