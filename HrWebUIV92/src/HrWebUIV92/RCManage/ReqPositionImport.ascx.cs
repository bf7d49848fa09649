/*
 * Lists staffing demand by position in a printable ledger and lets the user import chosen
 * positions into a recruitment activity. The ledger rows come from the schema session picked by
 * the Type parameter, whose condition text gives the unit list and a show-all flag. The activity
 * ID is kept in a hidden field on first load, and the import click reads it with the client-filled
 * position list. Each position not yet in the activity becomes a new recruitment position record.
 */
using System;
using System.Data;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using HRResource = Kingdee.ERP.HRMS.Common.HRResource;
using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.KDHRWebControls;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.HR.Base;

namespace HrWebUIV92.RCManage
{
    public class ReqPositionImport : KDBasePage
    {
        protected HRPrint myLedger;
        protected System.Web.UI.WebControls.LinkButton lbnImport;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdPositionIds;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdActivityId;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdCanImport;
        protected HRMSUIV92.UserControls.framebase MyBanner1;

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(ReqPositionImport), true);
            this.MyBanner1.text = HRResource.GetResource("用工需求状况", "009039047584");
			
            if (!IsPostBack)
            {   
                //获取活动对象ID
                if (Request.Params["ActivityID"] == null)
                {
                    // Without an ActivityID the flag is 0 and no activity ID is stored, while the
                    // import click needs that field to hold a GUID.
                    this.hdCanImport.Value = "0";
                }
                else
                {
                    this.hdCanImport.Value = "1";
                    this.hdActivityId.Value = Request.Params["ActivityID"];
                }
            }
            // Runs on every request, postbacks included, so the ledger is rebound before any click
            // handler runs.
            IniPrint();
        }
		
        private void IniPrint()
        {
            HRPrint gridPrint = this.myLedger;
            DataTable dt = this.dgItemList_GetDatasource();
            gridPrint.DataSource = dt;	
            string headerText = "";
            string fieldText = "";
            //配置dg－statement的文本
            string tmpstr = "";
            bool isEn = false;
            if (this.CultureName.ToLower() == "en")
            {
                isEn = true;
            }
            for (int i = 0;i<dt.Columns.Count ;i++)
            {
                tmpstr = dt.Columns[i].ColumnName;
                // Each column name is followed by '|', so for columns A and B the header text is
                // "A|B|" with a trailing separator.
                headerText += tmpstr;
                headerText += "|";
                if (isEn)
                {
                    fieldText += (tmpstr.Length*10).ToString();
                }
                else
                {
                    fieldText += (tmpstr.Length*20).ToString();
                }
                fieldText += "|";
            }
            
            gridPrint.HideColsCount = 1;
            gridPrint.ShowOrder = true;
            gridPrint.Tag = HRResource.GetResource("用工需求状况", "009039047584");
            gridPrint.HeaderText = headerText;
            // Field text reuses the header names without the trailing '|', giving "A|B" in that
            // example, so each ledger field is looked up by its column name.
            gridPrint.FieldText = headerText.Substring(0, headerText.Length - 1);
            gridPrint.ItemWidthText = "200|200|120|80|80|100|80";
        }

        protected DataTable dgItemList_GetDatasource()
        {
            // Request["Type"] selects which stored schema session supplies the query conditions.
            SchemaSession sessions = SchemaSessionFactory.Instance.GetSchemaSession(Request["Type"]);
            System.Xml.XmlDocument schemaXml = sessions.SchemaContent;
            if (schemaXml == null)
            {
                throw new Exception("Session['SchemaContent'] is null!");
            }
            SchemaContentParser scriptSchemaContent_ConditionArrayMiscParser = new SchemaContentParser(schemaXml, false);
            // The Advance node holds '|'-separated parts: part 0 is a comma-separated unit list
            // and part 2 the show-all flag, while part 1 is not read. For "u1,u2|x|0" the units
            // are u1 and u2 and isShowAll is false.
            string sql = scriptSchemaContent_ConditionArrayMiscParser.Advance.InnerText;
            string[] temp = sql.Split('|');
            string[] position = temp[0].Split(',');		  //组织单元
            string fisson = temp[2];
            bool isShowAll = true; 
            // Only a trimmed "0" turns show-all off; any other value, empty included, leaves it
            // on.
            if (fisson.Trim() == "0")
            {
                isShowAll = false;					
            }
            DataTable dt =RecruitPosition.GetReqPositionList(position,isShowAll);
            return dt;
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器 
        /// 修改此方法的内容。
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }
		
        private void InitializeComponent()
        {    
            this.lbnImport.Click += new System.EventHandler(this.lbnImport_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        private void lbnImport_Click(object sender, EventArgs e)
        {
            // The activity ID must parse as a GUID; this parse and the lookup below run before the
            // try block.
            Guid activityId = new Guid(this.hdActivityId.Value);
            DataTable dt = RecruitPosition.GetItemList(activityId);
            string PositionIDs = this.hdPositionIds.Value;
            // Entries are "positionId|reqNumber"; for example "<guid>|3" imports that position
            // with a required number of 3.
            string[] ids = PositionIDs.Split(',');
            try
            {
                foreach (string s in ids)
                {
                    string[] tids = s.Split('|');
                    string tempId = tids[0];
                    bool alreadyImported = false;
                    // IDs are compared case-insensitively with positions the activity already
                    // holds; dt is read once before the loop, so it does not include positions
                    // imported by earlier entries of the same submission.
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        if (tempId.ToLower() == dt.Rows[i]["PositionID"].ToString().ToLower())
                        {
                            alreadyImported = true;
                            break;
                        }
                    }
                    if (!alreadyImported)
                    {
                        // Any parse or save failure ends the loop, and the catch shows that
                        // exception's message instead of the success notice.
                        this.Import(activityId, new Guid(tids[0]), Int32.Parse(tids[1]), Guid.Empty);
                    }
                }
                Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("notice", HRResource.GetResource("职位导入成功！", "009039047589"), HRResource.GetResource("所选职位已经成功导入招聘活动","009039047590")));
               
            }
            catch (Exception ex)
            {
                Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", "", ex.Message, ex.StackTrace));
            }
        }
        private void Import(Guid activityId,Guid positionId,int reqNumber,Guid rcPositionId)
        {
            Position pos = new Position(positionId);
            RecruitPosition recruitPosition;
            // Empty means create a new record with a fresh ID; the only call here passes
            // Guid.Empty.
            if (rcPositionId == Guid.Empty)
            {
                recruitPosition = new RecruitPosition();
                recruitPosition.ID = Guid.NewGuid();

            }
            else
            {
                recruitPosition = new RecruitPosition(rcPositionId);
            }
            recruitPosition.ActivityID = activityId;
            recruitPosition.UnitID = pos.OrgUnitID;
            recruitPosition.PositionID = positionId;
            recruitPosition.ValidDate = DateTime.Now.AddMonths(1);
            recruitPosition.PositionDesc = pos.Description.Description;
            recruitPosition.PositionDuty = pos.Description.Responsibility;
            recruitPosition.AnnouceStatus = 1;
            recruitPosition.ReqNumber = reqNumber;
            recruitPosition.ReqTempNumber = 0; //计划外用工 默认增加为 0
            recruitPosition.CreateDate = DateTime.Now;
            recruitPosition.Save();
        }
        #endregion
    }
}
