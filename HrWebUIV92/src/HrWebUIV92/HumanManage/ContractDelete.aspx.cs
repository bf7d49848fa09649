/*
 * Confirms and performs deletion of one or more employee contracts in a dialog. On first load the
 * comma-separated IDs from the "ItemsID" query value are kept in a hidden field so they survive
 * postbacks. The advanced button lists each contract's serial number. The confirm button logs and
 * drops each contract in turn, then emits script that closes the window with a true result.
 */
namespace HrWebUIV92.HumanManage
{
    using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
    using Kingdee.ERP.HRMS.Common;
    using Kingdee.ERP.HRMS.WebControls;
    using Kingdee.ERP.HRMS.WebUI;
    using Kingdee.ERP.Web.UI.WebControls;
    using Kingdee.HR.Base;
    using Kingdee.K3.HR.Common.Log;
    using System;
    using System.Runtime.InteropServices;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    public class ContractDelete : KDBasePage
    {
        protected KDErpButton imgBtnSure;
        protected KDErpButton imgHightLevel;
        private string m_itemIDs = string.Empty;
        protected HtmlInputHidden hdContractIDs;
        protected Literal ltDeleteItemInfo;
        protected Literal ltscript;
        protected Literal ltTitle;

        private void imgBtnSure_Click(object sender, EventArgs e)
        {
            WebUtils.AssertExist(this.hdContractIDs.Value, HRResource.GetResource("参数ItemsID不应该为空!", "009019030984"));
            // Empty entries from leading, trailing or doubled commas are skipped.
            string[] contractIds = this.hdContractIDs.Value.Split(new char[] { ',' });
            for (int i = 0; i < contractIds.Length; i++)
            {
                if (contractIds[i].Trim() != string.Empty)
                {
                    // The Guid is parsed outside the try block. A malformed ID throws out of the
                    // handler, contracts earlier in the list have already been dropped, and the
                    // window stays open.
                    Guid id = new Guid(contractIds[i]);

                    try
                    {

                        // Only the lookup and logging are guarded, so a failure there is logged as
                        // a warning and the contract is still dropped.
                        Contract ct = Contract.GetInstance(id);

                        if (ct != null && !string.IsNullOrEmpty(ct.SerialNo))
                        {
                            //记日志,因为在删除前需要记下合同编号
                            LogProxy.Info("HRC00035",
                                 string.Format(
                                 HRResource.GetResource(
                                 "删除合同：{0}({1})，合同编号：{2}","009019054782"),
                                 ct.Employee.Name, ct.Employee.Code, ct.SerialNo
                                 ));
                        }
                    }
                    catch (Exception err)
                    {
                        Kingdee.K3.HR.Common.Log.LogProxy.Warn(err.Message, err);
                    }
                    // Drop runs for every non-blank ID, whether or not the contract was found or
                    // logged.
                    Contract.Drop(id);
                }
            }
            // The close script is emitted only after every ID has been processed.
            this.WindowClose();
        }

        /// <summary>
        /// 高级按钮点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void imgHightLevel_Click(object sender, EventArgs e)
        {
            //判空
            WebUtils.AssertExist(this.hdContractIDs.Value, HRResource.GetResource("参数ItemsID不应该为空!", "009019030984"));
            //合同ID信息，字符串形式。
            string[] contractIds = this.hdContractIDs.Value.Split(new char[] { ',' }); //转换成数组
            Contract ct;
            this.ltDeleteItemInfo.Text = string.Empty;
            //循环显示每一个合同信息
            for (int i = 0; i < contractIds.Length; i++)
            {
                if (contractIds[i].Trim() != string.Empty)
                {
                    ct = Contract.GetInstance(new Guid(contractIds[i]));//按照合同id获取合同信息
                    if (ct != null)
                    {
                        // Numbers come from the position in the raw list, blanks included, so
                        // "a,,b" is listed as 1 and 3. Serial numbers are HTML-encoded before they
                        // go into the literal.
                        this.ltDeleteItemInfo.Text = this.ltDeleteItemInfo.Text +
                            (i + 1) + " : " + this.Server.HtmlEncode(ct.SerialNo) + "<br>";
                    }
                }
            }
        }

        private void InitializeComponent()
        {
            this.imgBtnSure.Click += new EventHandler(imgBtnSure_Click);
            this.imgHightLevel.Click += new EventHandler(imgHightLevel_Click);
            this.Load += new EventHandler(Page_Load);
            this.imgHightLevel.Text = HRResource.GetResource("高级&gt;&gt;", "009019028400");
            this.imgBtnSure.Text = HRResource.GetResource("确定", "009019027594");
        }

        private void Page_Load(object sender, EventArgs e)
        {
            base.PrepareResources(typeof(ContractDelete));
            if (!this.IsPostBack)
            {
                this.ltTitle.Text = HRResource.GetResource("确定要删除下列员工合同吗?","009019031089");
                // The hidden field keeps the IDs across postbacks; both button handlers require it
                // to be non-empty.
                this.hdContractIDs.Value = Request["ItemsID"];
            }
        }

        protected override void OnInit(EventArgs e)
        {
            this.InitializeComponent();
            base.OnInit(e);
        }

        private void WindowClose()
        {
            // Sets the dialog's return flag to true and closes the window.
            this.ltscript.Text = "m_dictReturn = true;window.close();";
        }

    }
}
