/*
 * Sends a training-requirement notice to chosen departments and employees from a dialog. Hidden
 * fields hdUnit and hdEmp carry picker results as "id*name" entries separated by "|". The add
 * buttons turn those entries into ListBox items, skipping duplicates, and the delete buttons
 * remove selected items. On confirm, Send runs through RunInTransaction: it messages each
 * department principal and each chosen employee once, saving a NoticeProcess record per recipient.
 * It then marks the notice sent, or throws when nobody was reached, and that message shows in
 * lblStatus.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.MessageSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.WebUI;

namespace HrWebUIV92.TRManage
{
    /// <summary>
    /// 发送培训通知
    /// </summary>
    public class SendTrainNotice : KDBasePage
    {

        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtn2;
        protected System.Web.UI.WebControls.ListBox lbDeptSelected;
        protected System.Web.UI.WebControls.LinkButton lbDeptDel;
        protected System.Web.UI.WebControls.LinkButton lbEmpDel;
        protected System.Web.UI.WebControls.LinkButton lbEmpAdd;
        protected System.Web.UI.WebControls.LinkButton lbUnitAdd;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdEmp;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdUnit;
        protected System.Web.UI.WebControls.Label lblStatus;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnOk;

        protected System.Web.UI.WebControls.ListBox lbEmpSelected;
        protected System.Web.UI.WebControls.Literal ltScript;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdRefresh;
        /// <summary>
        /// Read from the request on every load, postbacks included.
        /// </summary>
        protected string Code;
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(SendTrainNotice));
            Code = this.Request["Code"];
            if (!IsPostBack)
            {
                //设置默认值
                this.lbDeptDel.Text = HRResource.GetResource("删除", "009039044337");
                this.lbDeptDel.ForeColor = System.Drawing.Color.Red;
                this.lbDeptDel.Font.Size = new System.Web.UI.WebControls.FontUnit(12);


                this.lbEmpDel.Text = HRResource.GetResource("删除", "009039044337");
                this.lbEmpDel.ForeColor = System.Drawing.Color.Red;
                this.lbEmpDel.Font.Size = new System.Web.UI.WebControls.FontUnit(12);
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
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        { 
            this.lbDeptDel.Click += new System.EventHandler(this.lbDeptDel_Click);
            this.lbEmpDel.Click += new System.EventHandler(this.lbEmpDel_Click);
            this.imgBtnOk.Click += new System.EventHandler(this.imgBtnOk_Click);
            this.lbEmpAdd.Click += new System.EventHandler(this.lbEmpAdd_Click);
            this.lbUnitAdd.Click += new System.EventHandler(this.lbUnitAdd_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            this.imgBtn2.Text = HRResource.GetResource("取消", "009039044262");
            this.imgBtnOk.Text = HRResource.GetResource("确定", "009039044261");
        }
        #endregion

        /// <summary>
        /// 增加接收人员
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lbEmpAdd_Click(object sender, System.EventArgs e)
        {
            string []strs;
            string []vals;
            System.Web.UI.WebControls.ListItem item;
            // "id1*A|id2*B|" splits into "id1*A", "id2*B" and an empty last entry that is skipped;
            // each entry becomes an item whose text follows the '*' and whose value precedes it.
            string value= hdEmp.Value;
            if(value!="")
            {
                strs=value.Split('|');
                foreach(string s in strs)
                {
                    if(s!="")
                    {
                        vals=s.Split('*');
                        // Entries without exactly one '*' are ignored.
                        if(vals.Length==2)
                        {
                            item=new ListItem(vals[1],vals[0]);
                            // ListItem equality compares both text and value, so an entry with the
                            // same ID but different text is added again.
                            if(!lbEmpSelected.Items.Contains(item))
                            {
                                lbEmpSelected.Items.Add(item);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 增加接收部门
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lbUnitAdd_Click(object sender, System.EventArgs e)
        {
            string []strs;
            string []vals;
            System.Web.UI.WebControls.ListItem item;
            // Same "id*name|" format and duplicate rule as the employee list, filling the
            // department list instead.
            string value= hdUnit.Value;
            if(value!="")
            {
                strs=value.Split('|');
                foreach(string s in strs)
                {
                    if (s != "")
                    {
                        vals = s.Split('*');
                        if (vals.Length == 2)
                        {
                            item = new ListItem(vals[1], vals[0]);
                            if (!lbDeptSelected.Items.Contains(item))
                            {
                                lbDeptSelected.Items.Add(item);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 删除接收部门
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lbDeptDel_Click(object sender, System.EventArgs e)
        {
            // Walking from the end means RemoveAt never shifts an item not yet checked; with 3
            // items the indexes visited are 2, 1 and 0.
            for(int i=this.lbDeptSelected.Items.Count;i>0;i--)
            {
                if(this.lbDeptSelected.Items[i-1].Selected)
                {
                    lbDeptSelected.Items.RemoveAt(i-1);
                }
            }
        }

        /// <summary>
        /// 删除接收人员
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lbEmpDel_Click(object sender, System.EventArgs e)
        {
            for(int i=this.lbEmpSelected.Items.Count;i>0;i--)
            {
                if(this.lbEmpSelected.Items[i-1].Selected)
                {
                    lbEmpSelected.Items.RemoveAt(i-1);
                }
            }
        }

        private void imgBtnOk_Click(object sender, System.EventArgs e)
        {
            try
            {
                Kingdee.ERP.HRMS.Common.RunInTransaction Runner= new Kingdee.ERP.HRMS.Common.RunInTransaction();
                Kingdee.ERP.HRMS.Common.RunInTransactionDelegate del = new Kingdee.ERP.HRMS.Common.RunInTransactionDelegate(this.Send);
                Runner.Run(del);
                // Set only after Send returns without an exception; the script then closes the
                // window.
                hdRefresh.Value = "1";
                ltScript.Text = "window.close();";
            }
            catch (Exception ex)
            {
                lblStatus.ForeColor = System.Drawing.Color.Red;
                lblStatus.Text = ex.Message;
            }
        }

        private void Send()
        {
            // The current user is passed as the sender of every task message.
            Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User localUser = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(WebUtils.GetCurrentUserName());
            // The "notice" query value must be a GUID string.
            Guid id = new Guid(Request["notice"]);
            TrainNotice notice = new TrainNotice(id);
            string content = HRResource.GetResource("培训需求征集通知：", "009039044920") + notice.Content;
            // The task message links to the requirement list filtered by this notice.
            string url = @"TRManage/TrainRequirementList.aspx?noticeid=" + id.ToString();
            bool send = false;
            // One NoticeProcess object is reused; each recipient gets a fresh ID and reassigned
            // fields before Save.
            NoticeProcess np = new NoticeProcess();
            // Keyed by employee ID, so a person who heads several chosen departments, or is also
            // picked directly, gets one message.
            Hashtable htEmpSended = new Hashtable();//存储单个发送的员工
            foreach (ListItem li in this.lbDeptSelected.Items)
            {
                OrganizationalUnit ou = OrganizationalUnit.GetOrganizationalUnit(new Guid(li.Value));
                Employee emp = ou.Principal;
                // Departments without a principal, or whose principal has an empty ID, are skipped
                // without error.
                if (emp != null && emp.ID != Guid.Empty && !htEmpSended.ContainsKey(emp.ID))
                { 
                    // The new ID is created before the message is sent, so the message and the
                    // saved record share it.
                    np.ID = Guid.NewGuid();
                    Kingdee.ERP.HRMS.BusinessFacade.MessageSystem.Message.SendTaskForSingle(emp.userID, localUser.ID, content, content, url, np.ID);
                    np.NoticeID = id;
                    np.OrgUnitID = ou.ID;
                    np.DutyEmployee = emp.ID;
                    np.Status = NoticeProcess.NoticeStatuses.Assign;
                    np.Save();
                    send = true;

                    htEmpSended.Add(emp.ID,emp.ID);
                }
            }

            foreach (ListItem li in this.lbEmpSelected.Items)
            {
                Employee emp = new Employee(new Guid(li.Value));
                if (emp != null && !htEmpSended.ContainsKey(emp.ID))
                {
                    np.ID = Guid.NewGuid();
                    Kingdee.ERP.HRMS.BusinessFacade.MessageSystem.Message.SendTaskForSingle(emp.userID, localUser.ID, content, content, url, np.ID);
                    np.NoticeID = id;
                    // For direct picks the record's unit is the employee's own organizational
                    // unit, whereas department sends record the chosen unit.
                    np.OrgUnitID = emp.OrganizationalUnit.ID;
                    np.DutyEmployee = emp.ID;
                    np.Status = NoticeProcess.NoticeStatuses.Assign;
                    np.Save();
                    send = true;

                    htEmpSended.Add(emp.ID, emp.ID);
                }
            }

            // The notice status changes only if at least one message went out; otherwise the
            // exception ends Send and reaches imgBtnOk_Click.
            if (send)
            {
                TrainNotice.UpdateNoticeStatus(id.ToString(), TrainNotice.NoticeStatus.Send);
            }
            else
            {
                throw new Exception(HRResource.GetResource("没有选定部门和指定人，或者选定的部门没有负责人，发送失败！", "009039044921"));
            }
        }

    }
}
