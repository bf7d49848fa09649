/*
 * Lists staffing requests that the user's permission ranges allow, and applies, submits or deletes
 * them. Grid binds go through KDGrid1_GetDataSource, which splits the hidden hdCondition value and
 * passes both parts to GetDatasource. Update applies one selected request to its position:
 * UpdatePos changes the headcount, and DeletePosition removes the position for merge requests. The
 * request is then marked as updated. Submit depends on the service's IsUseWorkflow setting. Either
 * every selected request is approved at once, or each eligible one starts a workflow process
 * through SendNotice. The Get* helpers turn request fields into display text.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.RCManage
{
    public class ReqPositionHandleList : Kingdee.HR.Base.KDBasePage
    {
        protected Kingdee.Web.UI.WebControls.KDGrid KDGrid1;
        protected System.Web.UI.WebControls.LinkButton LbQuery;
        protected System.Web.UI.WebControls.LinkButton LbUpdate;
        protected System.Web.UI.WebControls.LinkButton LbSubmit;
        protected System.Web.UI.WebControls.LinkButton LbDelete;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSelectIds;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdCondition;
        /// <summary>
        /// Set once on first load: "1" when IsUseWorkflow is 1 or 2, otherwise "0". This is the
        /// same test LbSubmit_Click repeats on the server.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdUseWorkFlow;
        /// <summary>
        /// Comma-joined permission range codes. They are rebuilt on every successful GetDatasource
        /// call.
        /// </summary>
        protected string rangeCodes;
        protected string Condition;
        protected HRMSUIV92.UserControls.framebase MyBanner1;

        #region KDGrid1 GetDataSource
        /// <summary>
        /// An empty filter becomes "|" so the split always yields two elements. "" gives ("", ""),
        /// and "abc|x" gives condition "abc" and sort "x".
        /// </summary>
        private void KDGrid1_GetDataSource(object sender, System.EventArgs e)
        {
            string filter = hdCondition.Value;
            if (filter == "") filter = "|";
            string[] reqConditions = filter.Split('|');
            KDGrid1.Columns[1].HeaderText = HRResource.GetResource("申请名称", "009039044983");
            KDGrid1.Columns[2].HeaderText = HRResource.GetResource("申请职位", "009039047497");
            KDGrid1.Columns[3].HeaderText = HRResource.GetResource("申请部门", "009039047500");
            KDGrid1.Columns[4].HeaderText = HRResource.GetResource("生效时间", "009039047576");
            KDGrid1.Columns[5].HeaderText = HRResource.GetResource("规划性质", "009039046917");
            KDGrid1.Columns[6].HeaderText = HRResource.GetResource("审批状态", "009039046844");
            KDGrid1.Columns[7].HeaderText = HRResource.GetResource("更新状态", "009039046919");
            KDGrid1.DataSource = GetDatasource(reqConditions[0], reqConditions[1]);
            KDGrid1.DataKeyField = "ID";
        }
        #endregion

        #region Page_Load
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(ReqPositionHandleList));
            MyBanner1.text = HRResource.GetResource("用工申请处理", "009039047575");
            if (!IsPostBack)
            {
                try
                {
                    Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.LoginLib.CheckDog("zp");
                }
                catch (Exception ext)
                {
                    RedirectErrorPage(this, ext);
                    return;
                }
                // Each pair is an attribute name followed by a data field name, registered on the
                // grid. This happens only on the first request.
                KDGrid1.RequireGenerateAttributes.Add("itemUpdateStatus","UpdateStatus");
                KDGrid1.RequireGenerateAttributes.Add("itemApproveStatus", "ApproveStatus");
                KDGrid1.RequireGenerateAttributes.Add("itemReqType", "ReqType");
                KDGrid1.RequireGenerateAttributes.Add("itemEnableDate", "EnableDate");
                KDGrid1.RequireGenerateAttributes.Add("appId", "AppId");
                KDGrid1.RequireGenerateAttributes.Add("itemIsPricipalPos", "IsPricipalPos");

                // IsUseWorkflow values 1 and 2 both count as workflow enabled. Any other value
                // means requests are approved directly.
                Kingdee.ERP.HRMS.Human.Service ser = Kingdee.ERP.HRMS.Human.ServiceFactory.Instance.GetService(new Guid("2260C7D0-9A6B-4905-A277-31DCAC29E4E1"));
                if (ser.IsUseWorkflow == 1 || ser.IsUseWorkflow == 2)
                {
                    hdUseWorkFlow.Value = "1";
                }
                else
                {
                    hdUseWorkFlow.Value = "0";
                }

                // The query key here is lowercase "condition". As with the field itself, it is
                // read only on the first request, so postback binds see null and run the real
                // query.
                this.Condition = Request["condition"];
                KDGrid1.DataBind();
            }
        }
        #endregion

        #region customer
        /// <summary>
        /// The returned rows are limited to the ranges the current user holds under this permission
        /// id. The same array is also flattened into rangeCodes. Any failure, including in the
        /// permission lookup, is caught and returns null, so the grid is then bound to null.
        /// </summary>
        protected System.Data.DataTable GetDatasource(string condition, string sort)
        {
            if (this.Condition == "initial")
            {
                return new System.Data.DataTable();//<====避免页面第一个不属于自己部门的记录,所有的记录都无法编辑,因为页面无法加载.
            }
            try
            {
                Guid permissionID = new Guid("4faec2bd-845b-4cfa-a585-58c36a8d14fe");
                string[] range = Kingdee.ERP.HRMS.WebUI.WebUtils.GetUserPermissionRanges(permissionID);
                // The join puts a comma only between items. For example, {"A","B","C"} becomes
                // "A,B,C", and an empty range array leaves an empty string.
                string tmprangeCodes = string.Empty;
                //整理成以 , 号为分隔符的字符串以便在分页时作控件状态保存
                foreach (string rangecode in range)
                {
                    if (tmprangeCodes != string.Empty)
                        tmprangeCodes += ",";
                    tmprangeCodes += rangecode;
                }
                rangeCodes = tmprangeCodes;
                return Kingdee.ERP.HRMS.BusinessFacade.RCSystem.ReqPosition.GetReqPositionDT(range, condition, sort);
            }
            catch
            {
                return null;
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
        
        private void InitializeComponent()
        {    
            this.KDGrid1.GetDataSource += new EventHandler(this.KDGrid1_GetDataSource);
            this.LbQuery.Click += new System.EventHandler(this.LbQuery_Click);
            this.LbUpdate.Click += new System.EventHandler(this.LbUpdate_Click);
            this.LbSubmit.Click += new System.EventHandler(this.LbSubmit_Click);
            this.LbDelete.Click += new System.EventHandler(this.LbDelete_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        #region reqPosition list KDdataGrid
        /// <summary>
        /// 获得申请部门name
        /// </summary>
        /// <param name="unit"></param>
        /// <returns></returns>
        protected string GetDeptName(Kingdee.ERP.HRMS.BusinessFacade.RCSystem.ReqPosition unit)
        {
            return unit.ApplyOrg;
        }

        /// <summary>
        /// 获得申请职位
        /// </summary>
        /// <param name="unit"></param>
        /// <returns></returns>
        protected string GetPosName(Kingdee.ERP.HRMS.BusinessFacade.RCSystem.ReqPosition unit)
        {
            // An empty PositionID means the request is not tied to an existing position, so the
            // name typed on the request is shown. Otherwise the linked position's current name is
            // used.
            if (unit.PositionID == Guid.Empty)
            {
                return unit.PositionName;
            }
            else
            {
                return unit.ApplyPosition.Name;
            }
        }

        /// <summary>
        /// 获得申请人数
        /// </summary>
        /// <param name="unit"></param>
        /// <returns></returns>
        protected string GetNumber(Kingdee.ERP.HRMS.BusinessFacade.RCSystem.ReqPosition unit)
        {
            // Builds signed count text by request type. Types 0 and 2 show the count as is, type 1
            // negates it, and type 3 shows "--". Type 4 shows three slash-separated counts, and
            // type 5 shows the same three counts each negated. For example, type 5 with counts 3,
            // 2 and 1 gives "-3/-2/-1". Any other type gives an empty string.
            int type = unit.ReqType;
            string strNumber = unit.ReqNumber.ToString();
            string number = "";
            switch (type)
            {
                case 0:     //增用
                case 2:     //增编
                    number = strNumber;
                    break;
                case 1:     //减用
                    number = "-" + strNumber;
                    break;
                case 3:     //并编
                    number = "--";
                    break;
                case 4:
                    number = unit.ReqNumber.ToString() + "/" + unit.ReqEmpNumber.ToString() + "/" + unit.ReqTempEmpNumber.ToString();
                    break;
                case 5:
                    number = "-" + unit.ReqNumber.ToString() + "/-" + unit.ReqEmpNumber.ToString() + "/-" + unit.ReqTempEmpNumber.ToString();
                    break;
            }
            return number;
        }

        /// <summary>
        /// 获得用工要件类型
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        protected string GetRequirementType(object type)
        {
            // The bound value must be integer text, because int.Parse throws on anything else.
            return CodeConvert.GetRequirementType(int.Parse(type.ToString()));
        }

        /// <summary>
        /// 获得生效日期
        /// </summary>
        /// <param name="unit"></param>
        /// <returns></returns>
        protected string GetEnableDate(Kingdee.ERP.HRMS.BusinessFacade.RCSystem.ReqPosition unit)
        {
            return CodeConvert.GetFormatDateTime(unit.EnableDate, 0);
        }

        /// <summary>
        /// 获得审批状态
        /// </summary>
        /// <param name="unit"></param>
        /// <returns></returns>
        protected string GetConfirmStatus(Kingdee.ERP.HRMS.BusinessFacade.RCSystem.ReqPosition unit)
        {
            return CodeConvert.GetTempReuqireConfirmStatus(unit.ApproveStatus);
        }

        /// <summary>
        /// 更新状态
        /// </summary>
        /// <param name="status"></param>
        /// <returns></returns>
        protected string GetStatus(object status)
        {
            // Only 0 and 1 are mapped; any other integer gives an empty string. LbUpdate_Click
            // sets 1 after a request has been applied.
            int state = int.Parse(status.ToString());
            string statusString = "";
            switch (state)
            {
                case 0:
                    statusString = HRResource.GetResource("未更新", "009039046900");
                    break;
                case 1:
                    statusString = HRResource.GetResource("已更新", "009039046901");
                    break;
            }
            return statusString;
        }
        #endregion

        #region private void LbQuery_Click
        private void LbQuery_Click(object sender, System.EventArgs e)
        {
            KDGrid1.DataBind();
        }
        #endregion

        #region private void LbUpdate_Click
        /// <summary>
        /// hdSelectIds must hold exactly one Guid here. A list or an empty value throws, and the
        /// error shows in the catch below. Nothing is applied in that case.
        /// </summary>
        private void LbUpdate_Click(object sender, System.EventArgs e)
        {
            string msg = HRResource.GetResource("更新成功！", "009039046920");
            bool update = true;
            try
            {
                Kingdee.ERP.HRMS.BusinessFacade.RCSystem.ReqPosition unit = new Kingdee.ERP.HRMS.BusinessFacade.RCSystem.ReqPosition(new Guid(hdSelectIds.Value));
                // Types 0 and 1 always change the headcount, and type 3 removes the position.
                // Types 4 and 5 change the headcount only when ReqNumber is positive. Type 2, and
                // any other type, touches no position but is still marked updated.
                switch (unit.ReqType)
                {
                    case 0:
                    case 1:
                        UpdatePos(unit);
                        break;
                    case 3:
                        if (!DeletePosition(unit))
                        {
                            update = false;
                        }
                        break;
                    case 4:
                    case 5:
                        if (unit.ReqNumber > 0)
                        {
                            UpdatePos(unit);
                        }
                        break;
                }
                // The request is marked updated only when DeletePosition did not refuse. A refusal
                // has already registered its own warning and leaves UpdateStatus unchanged, so the
                // request can be retried.
                if (update)
                {
                    unit.UpdateStatus = 1;
                    unit.Save();
                }
                KDGrid1.DataBind();
            }
            catch (Exception ex)
            {
                // Any failure from the position change or the save ends up here. The exception
                // text is shown as the message detail, and the grid is not rebound.
                msg = ex.Message;
                Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(),
                     Kingdee.ERP.HRMS.SystemFrameworks.ShowMessage.ShowMsg("warn", "", HRResource.GetResource("更新完成！", "009039047552"), msg));
            }
        }

        #region private bool DeletePosition(Kingdee.ERP.HRMS.BusinessFacade.RCSystem.ReqPosition unit)
        /// <summary>
        /// 删除职位，在职位的所有级联职位中都没有人员
        /// </summary>
        /// <param name="unit"></param>
        /// <returns></returns>
        private bool DeletePosition(Kingdee.ERP.HRMS.BusinessFacade.RCSystem.ReqPosition unit)
        {
            // Checks run in a fixed order, and the first failing check registers a warning and
            // returns false with nothing changed. The order is: a sole unit-principal position,
            // people assigned to the position, people in workflow on it, and then the same two
            // people checks for each entry in SubPositions. Only when every check passes does
            // QuashWithSub run.
            Guid posID = unit.PositionID;
            Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position pos = new Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position(posID);

            // A unit-principal position with a principal count below 2 is the last one of its
            // kind, so it is kept.
            if (pos.IsOrgUnitPrincipal && Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position.GetInUnitPrincipalCount(posID) < 2)
            {
                string strWarningMsg = HRResource.GetResource("当组织单元负责人职位只有一个时就不能再删除了！", "009039046924");
                Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), Kingdee.ERP.HRMS.SystemFrameworks.ShowMessage.ShowMsg("warn", "", strWarningMsg, strWarningMsg));
                return false;
            }

            if (pos.Owners.Count > 0)
            {
                string msg = HRResource.GetResource("职位", "009039045290") + pos.Name + HRResource.GetResource("已分配人员，不能删除！", "009039046923");
                Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), Kingdee.ERP.HRMS.SystemFrameworks.ShowMessage.ShowMsg("warn", "", msg, msg));
                return false;
            }

            if (pos.isExistEmployeeInWorkflow)
            {
                string msg = HRResource.GetResource("职位", "009039045290") + pos.Name + HRResource.GetResource("有职员处在流程中，不能删除！", "009039046925");
                Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), Kingdee.ERP.HRMS.SystemFrameworks.ShowMessage.ShowMsg("warn", "", msg, msg));
                return false;
            }

            Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.PositionCollection subPositions = pos.SubPositions;
            foreach (Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position temp in subPositions)
            {
                if (temp.Owners.Count > 0)
                {
                    string msg = HRResource.GetResource("职位", "009039045290") + temp.Name + HRResource.GetResource("的下级职位已分配人员，不能删除！", "009039046921");
                    Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), Kingdee.ERP.HRMS.SystemFrameworks.ShowMessage.ShowMsg("warn", "", HRResource.GetResource("缩岗处理失败！", "009039047553"), msg));
                    return false;
                }
                if (temp.isExistEmployeeInWorkflow)
                {
                    string msg = HRResource.GetResource("职位", "009039045290") + temp.Name + HRResource.GetResource("有职员处在流程中，不能删除！", "009039046925");
                    Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), Kingdee.ERP.HRMS.SystemFrameworks.ShowMessage.ShowMsg("warn", "", msg, msg));
                    return false;
                }
            }
            pos.QuashWithSub();
            return true;
        }
        #endregion

        #region private void UpdatePos(Kingdee.ERP.HRMS.BusinessFacade.RCSystem.ReqPosition unit)
        /// <summary>
        /// Applies a request's count change to the position and records history only if the count
        /// actually changed. Increase types add ReqNumber. Decrease types subtract it only when
        /// enough free places remain, and otherwise the position is left unchanged without any
        /// message.
        /// </summary>
        private void UpdatePos(Kingdee.ERP.HRMS.BusinessFacade.RCSystem.ReqPosition unit)
        {
            Guid posID = unit.PositionID;
            Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position pos = new Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position(posID);
            
            int oldNumber = 0;      // 老的拟定名额
            int pNumber = pos.Number;
            // History defaults to today. It moves to the request's enable date only when the
            // position has a description created on or before that date.
            DateTime historyTime = DateTime.Now.Date;
            bool isUpdatePosNumber = false;

            DateTime reqEnableTime = unit.EnableDate;
            
            //在职位说明书创建之后做的调整
            if (pos.Description != null)
            {
                if (pos.Description.CreateTime.Date <= reqEnableTime.Date)
                {
                    //只有当编制申请的生效时间大于等于职位说明创建时间，写入历史用
                    //编制生效时间为历史最新时间
                    historyTime = reqEnableTime;
                }
            }

            if (unit.ReqType == 0 || unit.ReqType == 4)//增
            {
                // Despite its name, oldNumber holds the new count. For example, a position with
                // Number 5 and ReqNumber 2 gets 7.
                oldNumber = pNumber + unit.ReqNumber;
                Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position.UpdateNumber(posID, oldNumber, reqEnableTime);
                isUpdatePosNumber = true;
            }

            if (unit.ReqType == 1 || unit.ReqType == 5)//减
            {
                // Principal positions count all Owners against the cut. For example, with Number
                // 5, 4 owners and ReqNumber 2, the free places are 5 - 4 = 1, which is less than
                // 2, so nothing changes.
                if (pos.IsOrgUnitPrincipal)
                {//组织负责人职位，拟定名额，当前不能减到为员工数以下
                    if (pos.Number - pos.Owners.Count >= unit.ReqNumber)
                    {
                        oldNumber = pNumber - unit.ReqNumber;
                        Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position.UpdateNumber(posID, oldNumber, reqEnableTime);
                        isUpdatePosNumber = true;
                    }
                }
                else
                {//其他职位，拟定名额不能减到比有效员工数少
                    // Other positions count only InNumberOwners. For example, with Number 5, 2
                    // such owners and ReqNumber 3, the free places are 3, which is enough, so the
                    // count becomes 2.
                    if (pos.Number - pos.InNumberOwners.Count >= unit.ReqNumber)
                    {
                        oldNumber = pNumber - unit.ReqNumber;
                        Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position.UpdateNumber(posID, oldNumber, reqEnableTime);
                        isUpdatePosNumber = true;
                    }
                }
            }

            if (isUpdatePosNumber)
            {
                // 写历史
                Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.PositionSettingHistory his = new Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.PositionSettingHistory();
                // The record stores the count before (pNumber) and after (oldNumber) the change,
                // dated historyTime.
                his.SetPosSetttingHistory(posID, pNumber, oldNumber, historyTime);
            }

        }
        #endregion
        #endregion

        #region private void LbSubmit_Click
        private void LbSubmit_Click(object sender, System.EventArgs e)
        {
            // The selection is comma-separated, and empty entries, such as those from a trailing
            // comma, are skipped in both branches.
            string[] selectIds = hdSelectIds.Value.Split(',');
            Kingdee.ERP.HRMS.Human.Service ser = Kingdee.ERP.HRMS.Human.ServiceFactory.Instance.GetService(new Guid("2260C7D0-9A6B-4905-A277-31DCAC29E4E1"));
            if (ser.IsUseWorkflow != 1 && ser.IsUseWorkflow != 2)//不使用工作流
            {
                // Without workflow, every selected request is set to approval status 2 and saved,
                // whatever its current status.
                foreach (string temp in selectIds)
                {
                    if (temp == "") continue;
                    Kingdee.ERP.HRMS.BusinessFacade.RCSystem.ReqPosition req = new Kingdee.ERP.HRMS.BusinessFacade.RCSystem.ReqPosition(new Guid(temp));
                    req.ApproveStatus = 2;
                    req.Save();
                }
                KDGrid1.DataBind();
                Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(),
                    Kingdee.ERP.HRMS.SystemFrameworks.ShowMessage.ShowMsg("warn", "", HRResource.GetResource("所有提交的申请生效！", "009039047554"), ""));
            }
            else//使用工作流
            {
                Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User user = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(Kingdee.ERP.HRMS.WebUI.WebUtils.GetCurrentUserName());

                // With workflow, the current user's Owner must have a process under this service,
                // or nothing is submitted.
                if (!Kingdee.ERP.HRMS.Human.ServiceFactory.Instance.ExistProcess(ser, user.Owner))
                {
                    string strMsg = HRResource.GetResource("您不是临时用工申请审批流程的拥有者，不能提交审批!", "009039047507");
                    Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(),
                                Kingdee.ERP.HRMS.SystemFrameworks.ShowMessage.ShowMsg("warn", "", HRResource.GetResource("未能提交审批", "009039045327"), strMsg));
                    return;
                }

                string retStr = "", queName = "", deptName = "";
                string errorMsg = "";
                string title = HRResource.GetResource("提示信息", "009039044808");
                #region 提交流程
                foreach (string sel in selectIds)
                {
                    if (sel != "")
                    {
                        Kingdee.ERP.HRMS.BusinessFacade.RCSystem.ReqPosition req = new Kingdee.ERP.HRMS.BusinessFacade.RCSystem.ReqPosition(new Guid(sel));
                        if (req != null)
                        {
                            // Only requests with approval status 0 or 3 are submitted. Others are
                            // skipped without any entry in the summary message.
                            if (req.ApproveStatus == 0 || req.ApproveStatus == 3)
                            {
                                // Type 2 requests have no existing position, so the typed name is
                                // used. All other types load the position to get its name.
                                if (req.ReqType == 2)
                                {
                                    queName = req.PositionName;
                                }
                                else
                                {
                                    Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position pos = new Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position(req.PositionID);
                                    queName = pos.Name;
                                }
                                deptName = req.ApplyOrg;

                                retStr = this.SendNotice(req, queName, req.ID, deptName);

                                // An empty return means the process started, so the request moves
                                // to status 1. Any failure keeps its status, adds the error to the
                                // summary, and switches the dialog title to the warning text.
                                if (retStr == "")
                                {
                                    errorMsg += "\n\r" + HRResource.GetResource("提交 ", "009039044628") + "'" + queName + "'" + HRResource.GetResource(" 成功;", "009039047347");
                                    req.ApproveStatus = 1;
                                    req.Save();
                                }
                                else
                                {
                                    errorMsg += "\n\r" + HRResource.GetResource("提交 ", "009039044628") + "'" + queName + "'" + HRResource.GetResource(" 失败：", "009039047348") + retStr;
                                    title = HRResource.GetResource("警告信息", "009039047509");
                                }
                            }
                        }
                    }
                }
                KDGrid1.DataBind();
                Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(),
                    Kingdee.ERP.HRMS.SystemFrameworks.ShowMessage.ShowMsg("warn", title, HRResource.GetResource("提交完成！", "009039045212"), errorMsg));
                #endregion
            }
        }
        #endregion

        #region SendNotice
        /// <summary>
        /// Starts one workflow process for the request. It returns "" on success or the exception
        /// message on failure, which the caller uses to tell the two apart. The third argument
        /// receives req.ID and is used as the id in the link to ReqPositionEdit.aspx in view mode
        /// 2.
        /// </summary>
        private string SendNotice(Kingdee.ERP.HRMS.BusinessFacade.RCSystem.ReqPosition ra, string Content, Guid deptPositionId, string deptName)
        {
            Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User user = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(Kingdee.ERP.HRMS.WebUI.WebUtils.GetCurrentUserName());
            string title = HRResource.GetResource("请审批", "009039045456") + deptName + HRResource.GetResource("临时职位--", "009039047510") + Content + HRResource.GetResource(" 的申请！", "009039047555");
            try
            {
                string link = "RCManage/ReqPositionEdit.aspx?view=2&id=" + deptPositionId;
                // This uses the same service id as the IsUseWorkflow lookup, so the process
                // started belongs to that service.
                Kingdee.Erp.Base.Workflow.ProcessManage.StartProcess("2260C7D0-9A6B-4905-A277-31DCAC29E4E1", user.Owner, ra, link, title);
            }
            catch (Exception exp)
            {
                return exp.Message;
            }
            return "";
        }
        #endregion

        #region private void LbDelete_Click 删除
        /// <summary>
        /// The raw hdSelectIds value, which may hold several comma-separated ids, is passed to
        /// Deletes. Errors show their message and stack trace. The grid rebinds in every case.
        /// </summary>
        private void LbDelete_Click(object sender, System.EventArgs e)
        {
            try
            {
                Kingdee.ERP.HRMS.BusinessFacade.RCSystem.ReqPosition.Deletes(hdSelectIds.Value);
            }
            catch (Exception exp)
            {
                Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(),
                    Kingdee.ERP.HRMS.SystemFrameworks.ShowMessage.ShowMsg("warn", "", exp.Message, exp.StackTrace));
            }
            KDGrid1.DataBind();
        }
        #endregion
        #endregion
    }
}
