using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HistorySystem;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Data;
using Kingdee.K3.HR.Common.Log;

namespace HrWebUIV92.SysSetting
{
    public class EmployeeTableInfoMultiEdit : Kingdee.HR.Base.KDBasePage
    {
        public string tagName = "";
        #region 属性
        protected int Count
        {
            get
            {
                if (this.ViewState["Count"] == null)
                    return 0;

                return (int)ViewState["Count"];
            }
            set
            {
                ViewState["Count"] = value;
            }
        }
        protected string RangesCode
        {
            get
            {
                if (this.ViewState["RangesCode"] == null)
                    return string.Empty;

                return this.ViewState["RangesCode"].ToString();
            }

            set
            {
                this.ViewState["RangesCode"] = value;
            }
        }
        protected string OwnerName
        {
            get
            {
                if (this.ViewState["OwnerName"] == null)
                    return string.Empty;

                return this.ViewState["OwnerName"].ToString();
            }

            set
            {
                this.ViewState["OwnerName"] = value;
            }
        }
        protected string OwnerID
        {
            get
            {
                if (this.ViewState["OwnerID"] == null)
                    return string.Empty;

                return this.ViewState["OwnerID"].ToString();
            }

            set
            {
                this.ViewState["OwnerID"] = value;
            }
        }

        protected bool IsPartTime
        {
            get
            {
                if (this.ViewState["IsPartTime"] == null)
                    return false;
                return bool.Parse(this.ViewState["IsPartTime"].ToString());
            }
            set
            {
                this.ViewState["IsPartTime"] = value;
            }
        }

        protected bool IsPosTypeProperty
        {
            get
            {
                if (this.ViewState["IsPosTypeProperty"] == null)
                    return false;
                return bool.Parse(this.ViewState["IsPosTypeProperty"].ToString());
            }
            set
            {
                this.ViewState["IsPosTypeProperty"] = value;
            }
        }

        /// <summary>
        /// 兼职编辑 - RowId - 兼职记录ID
        /// </summary>
        protected Guid RowId
        {
            get
            {
                if (this.ViewState["RowId"] != null && this.ViewState["RowId"].ToString() != string.Empty)
                {
                    return new Guid(this.ViewState["RowId"].ToString());
                }
                return Guid.Empty;
            }
            set
            {
                this.ViewState["RowId"] = value;
            }
        }

        protected bool IsFromOutOfPosition
        {
            get
            {
                if (this.ViewState["IsFromOutOfPosition"] != null && this.ViewState["IsFromOutOfPosition"].ToString() != string.Empty)
                {
                    return bool.Parse(this.ViewState["IsFromOutOfPosition"].ToString());
                }
                return false;
            }
            set
            {
                this.ViewState["IsFromOutOfPosition"] = value;
            }
        }
        #endregion

        public EmployeeTableInfoMultiEdit()
        {
            Page.Init += new EventHandler(Page_Init);
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(EmployeeTableInfoMultiEdit));
            this.continueflag.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("连续添加", "009019027590"); //连续添加
            this.tableid = new Guid(Request.QueryString["TableID"]);
            if (Page.Request["IsFromOutOfPosition"] != null && Page.Request["IsFromOutOfPosition"].ToString() != string.Empty && Page.Request["IsFromOutOfPosition"].ToString().ToLower().Trim() == "true")
            {
                IsFromOutOfPosition = true;
            }
            else
            {
                IsFromOutOfPosition = false;
            }
            if (Request["ApplicantID"] != null && Request["ApplicantID"].ToString() != string.Empty)
            {
                this.singletoninput.OID = new Guid(Request.QueryString["ApplicantID"]);
                this.singletoninput.TableID = tableid;
                this.singletoninput.keyItemName = "ApplicantID";
                this.singletoninput.itemType = 4;
            }
            else
            {
                this.singletoninput.TableID = tableid;
                this.singletoninput.keyItemName = "EM_ID";
                this.singletoninput.itemType = 1;
                this.singletoninput.OID = new Guid(Request.QueryString["EmployeeID"]);
                this.emid = new Guid(Request.QueryString["EmployeeID"]);
            }


            if (Request["RowId"] != null && Request["RowId"].ToString() != string.Empty)
            {
                RowId = new Guid(Request["RowId"].ToString());
                // 编辑时隐藏掉连续编辑选项 
                HideContinueFlag();
            }
            singletoninput.FirstColWidth = "121px";

            if (Request["AccessoryID"] != null && Request["AccessoryID"] != string.Empty)
            {
                singletoninput.AccessoryID = new Guid(Request["AccessoryID"]);
                HideContinueFlag();
            }

            string permissionString;
            string SourceType;
            string[] ranges = null;

            switch (tableid.ToString().ToUpper())
            {
                case "0597D86F-4EBF-475D-9E99-B210BBADF0D2":    // 非专职职位处理对话框

                    SourceType = Page.Request.Params["SourceType"];
                    permissionString = this.getPermissionString(SourceType);
                    ranges = WebUtils.GetUserPermissionRanges(new Guid(permissionString));

                    singletoninput.F7Type = "position";
                    singletoninput.F7Parameter = "";
                    singletoninput.F7ParShowText = "";

                    IsPartTime = true;
                    break;
                case "44FA8026-BA52-4C08-8B8B-BFBD559720D6":    // 兼职类型表
                    SourceType = Page.Request.Params["SourceType"];
                    permissionString = this.getPermissionString(SourceType);
                    ranges = WebUtils.GetUserPermissionRanges(new Guid(permissionString));

                    IsPosTypeProperty = true;
                    break;
                case "7A1B34EE-E4F8-4947-91D1-311CCA244A98":    // 证件类型表
                    permissionString = "D6388136-CC5E-43D9-B5A2-393FF0D2D10C";
                    ranges = WebUtils.GetUserPermissionRanges(new Guid(permissionString));

                    singletoninput.F7Type = "HM_EM_CertificateClass";
                    singletoninput.F7Parameter = "";
                    singletoninput.F7ParShowText = "FName";

                    IsPartTime = false;
                    break;
                case "AD248BA8-2428-435C-A966-DDA67B3CEF11":
                    if (Page.Request["Args"] != null && Page.Request["Args"].ToString() != string.Empty && Page.Request["Args"].ToString().ToLower().Trim() == "true")    // CEO继任编辑页面
                    {
                        permissionString = "1D03ACAE-C2D5-4D4A-B3ED-00AE1E72402C";
                        IsFromOutOfPosition = false;
                    }
                    else
                    {
                        permissionString = "31C1E18F-021B-45DF-AE0B-DB9D612139A6";
                    }
                    ranges = WebUtils.GetUserPermissionRanges(new Guid(permissionString));

                    IsPosTypeProperty = false;
                    break;
                case "E013AE15-5ED6-404E-A862-FF1E9230434F":    // 出职编辑常用职员页面
                    SourceType = Page.Request.Params["SourceType"];
                    permissionString = this.getPermissionString(SourceType);
                    ranges = WebUtils.GetUserPermissionRanges(new Guid(permissionString));

                    singletoninput.F7Type = "employee";
                    singletoninput.F7Parameter = "";
                    singletoninput.F7ParShowText = "";

                    IsPartTime = false;
                    break;
                default:
                    break;
            }

            if (ranges != null && ranges.Length > 0)
            {
                string rc = string.Empty;
                foreach (string s in ranges)
                {
                    if (rc != string.Empty)
                    {
                        rc += ",";
                    }
                    rc += s;
                }
                this.RangesCode = rc;
            }
            else
            {
                this.RangesCode = "";
            }
            this.singletoninput.F7Range = RangesCode;

            this.hdSalarySyn.Value = "";
            if (Session["EmpTableMultiEditSalarySyn"] != null && Session["EmpTableMultiEditSalarySyn"].ToString() != string.Empty)
            {
                this.hdSalarySyn.Value = Session["EmpTableMultiEditSalarySyn"].ToString();
                Session["EmpTableMultiEditSalarySyn"] = null;
            }
        }

        private void HideContinueFlag()
        {
            continueflag.Checked = false;
            continueflag.Visible = false;
        }

        private string getPermissionString(string strSourceType)
        {
            string permissionString = string.Empty;
            switch (strSourceType.Trim())
            {
                case "inposition":
                    permissionString = "D6388136-CC5E-43D9-B5A2-393FF0D2D10C";
                    break;
                case "dimission":
                    permissionString = "736FC811-3103-4A42-9392-4A7205DA60A6";
                    break;
                case "retire":
                    permissionString = "4B4EF567-B65B-4C24-8AD9-D8755DC05558";
                    break;
                case "notofpost":
                    permissionString = "36428A67-FB66-418D-8BC4-69BBC3DF0A63";
                    break;
                case "successor":
                    permissionString = "31C1E18F-021B-45DF-AE0B-DB9D612139A6";
                    break;
                case "ceosuccessor":
                    permissionString = "1D03ACAE-C2D5-4D4A-B3ED-00AE1E72402C";
                    break;
                default:
                    permissionString = "D6388136-CC5E-43D9-B5A2-393FF0D2D10C";  //inposition
                    break;
            }
            return permissionString;

        }

        #region Web 窗体设计器生成的代码
        private void Page_Init(object sender, EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.lbsave.Click += new System.EventHandler(this.lbsave_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            this.btn_sure_1.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009019027594");
            this.btn_cancel_1.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消", "009019027595");
        }
        #endregion
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_sure_1;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_cancel_1;
        protected LinkButton lbsave;
        protected Kingdee.ERP.HRMS.WebControls.OrganizationalSingletonInputControl singletoninput;
        protected CheckBox continueflag;
        protected Label SuccessMsg;
        protected Literal ltscript;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdBeginDate;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdPositionId;
        protected Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.EmployeeWorkInfo partTimeInfo;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdOldBeginDate;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdIsPositionSetting;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdIsUnitCount;
        protected HtmlInputHidden hdSalarySyn;
        protected Guid tableid;
        protected Guid emid;
        protected HtmlInputHidden jobGradeID;
        protected bool showContinueflag = false;

        #region 事件处理
        private void lbsave_Click(object sender, System.EventArgs e)
        {
            string message = string.Empty;
            try
            {
                if (tableid == new Guid("0597D86F-4EBF-475D-9E99-B210BBADF0D2"))
                {
                    Kingdee.ERP.HRMS.Common.RunInTransaction runInTransaction = new Kingdee.ERP.HRMS.Common.RunInTransaction();
                    Kingdee.ERP.HRMS.Common.RunInTransactionDelegate runInS = new Kingdee.ERP.HRMS.Common.RunInTransactionDelegate(DoSave);
                    runInTransaction.Run(runInS);
                    runInTransaction.Dispose();

                    Guid EmId = new Guid(Request["EmployeeID"]);
                    Employee Emp = Employee.GetEmployee(EmId);
                    LogProxy.Info("HRC00007", string.Format(Kingdee.ERP.HRMS.Common.HRResource.GetResource("修改职员：{0}({1})", "009019054752"), Emp.Name, Emp.Code));
                }
                else
                {
                    singletoninput.Save();

                    if (!string.IsNullOrEmpty(Request["EmployeeID"]))
                    {
                        Guid EmId = new Guid(Request["EmployeeID"]);
                        Employee Emp = Employee.GetEmployee(EmId);

                        if (tableid == new Guid("ad248ba8-2428-435c-a966-dda67b3cef11")) // 后备人才保存操作
                        {
                            int operateType = 0;    // 新增操作
                            if (Request["RowId"] != null && Request["RowId"].ToString() != string.Empty)
                            {
                                operateType = 1;    // 编辑操作
                            }

                            string positionId = ""; // 后备人才 - 继任职位
                            try
                            {
                                positionId = ((HtmlInputHidden)singletoninput.TbInfo.Rows[1].Cells[1].Controls[0]).Value;
                            }
                            catch (Exception ex)
                            {
                                LogProxy.Warn(ex.Message, ex);
                            }

                            string posName = "";
                            if (!string.IsNullOrEmpty(positionId))
                            {
                                Position pos = Position.GetPosition(new Guid(positionId));
                                posName = pos.FullName;
                            }

                            if (operateType == 0)
                            {
                                LogProxy.Info("HRC00010", string.Format(Kingdee.ERP.HRMS.Common.HRResource.GetResource("新增后备人才：{0}({1}),接替职位：{2}", "009019054755"), Emp.Name, Emp.Code, posName));
                            }
                            else if (operateType == 1)
                            {
                                LogProxy.Info("HRC00010", string.Format(Kingdee.ERP.HRMS.Common.HRResource.GetResource("修改后备人才：{0}({1}),接替职位：{2}", "009019054756"), Emp.Name, Emp.Code, posName));
                            }
                        }
                        else
                        {
                            LogProxy.Info("HRC00007", string.Format(Kingdee.ERP.HRMS.Common.HRResource.GetResource("修改职员：{0}({1})", "009019054752"), Emp.Name, Emp.Code));
                        }
                    }
                }
                if (!string.IsNullOrEmpty(Request["EmployeeID"]))
                {
                    Employee.CreatePaSyncJobForModify(new Guid(Request["EmployeeID"]), DateTime.Now);
                }
                if (continueflag.Checked == false)
                {
                    ltscript.Text = "m_dictReturn ='true';window.close();";
                }
                else
                {
                    SuccessMsg.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("保存成功！", "009019027592");//保存成功！
                    ltscript.Text = string.Format("alert('{0}');", Kingdee.ERP.HRMS.Common.HRResource.GetResource("保存成功！", "009019027592"));
                }
                Count++;
            }
            catch (Exception ex)
            {
                string mesage = Server.UrlEncode(Kingdee.ERP.HRMS.Common.HRResource.GetResource("保存失败！", "009019027593"));
                string expMesage = Server.UrlEncode(ex.Message);
                string url = "../ErrHandle/HumanSystemError.aspx?" + "ErrMsg=" + mesage + "~" + expMesage;
                Server.Transfer(url);
                if (Count > 0)
                {
                    ltscript.Text = "m_dictReturn=true;";
                }
            }
        }

        private void DoSave()
        {
            string workID = "";
            string posId, oldPosId;
            posId = oldPosId = hdPositionId.Value;
            string newGradeId = jobGradeID.Value;


            int operateType = 0;    // 新增操作
            if (Request["RowId"] != null && Request["RowId"].ToString() != string.Empty)
            {
                workID = Request["RowId"].ToString();
                operateType = 1;    // 编辑操作
            }

            if (operateType == 1)
            {
                DataTable dtEvent = EmployeeWorkInfo.GetPartTimeInfoByID(workID);
                oldPosId = dtEvent.Rows[0]["PositionID"].ToString();
            }

            EmployeeWorkInfo wInfo = new EmployeeWorkInfo(emid);
            wInfo.DropPartTimePosition(workID);

            singletoninput.Save();

            if (newGradeId != "" || newGradeId != string.Empty)
            {
                wInfo.UpdateJobGrade(new Guid(newGradeId), new Guid(posId), emid);
            }
            else
            {
                wInfo.UpdateJobGrade(Guid.Empty, new Guid(posId), emid);
            }


            int isUnitCount = 0;
            if (hdIsUnitCount.Value != string.Empty)
            {
                isUnitCount = int.Parse(hdIsUnitCount.Value);
            }
            int isPositionSetting = 0;
            if (hdIsPositionSetting.Value != string.Empty)
            {
                isPositionSetting = int.Parse(hdIsPositionSetting.Value);
            }
            wInfo.AddPartTimePosition(new Guid(posId), isPositionSetting, isUnitCount);
            if (operateType == 0)
            {
                EmployeeWorkInfo.SaveInPositionHistionry(emid.ToString(), workID, posId, operateType, "");
            }//老职位实际结束时间改为这次的开始时间
            else
            {
                EmployeeWorkInfo.SaveInPositionHistionry(emid.ToString(), workID, oldPosId, operateType, "");
            }

            if (hdOldBeginDate.Value != hdBeginDate.Value)
            {
                Position pos = new Position(new Guid(hdPositionId.Value));
                Employee emp = new Employee(emid);
                EmployeeRecorder recorder = new EmployeeRecorder();
                recorder.OperatorID = WebUtils.CurrentUser.ID;
                recorder.StartPartTime(emp, pos, DateTime.Parse(hdBeginDate.Value));
                recorder.Record();
            }
        }


        #endregion
    }

}
