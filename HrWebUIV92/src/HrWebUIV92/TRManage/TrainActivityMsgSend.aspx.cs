/*
 * Edits and sends the receiver list of a training activity message. The first request stores the
 * permission code in view state. From the msgid query value it also records the message id and the
 * SMS setting ('1' or '0') in hidden fields. Every request then binds KDSpread1 to the message's
 * current receivers. lbSave_Click runs do_save through RunInTransaction: it clears all receivers,
 * re-adds one per row of the posted hdRowXML, may send SMS and saves the message. Browser script
 * is written only after that run returns.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Resources;

using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using System.Xml;
using Kingdee.HR.Base;

namespace HrWebUIV92.TRManage
{
    public class TrainActivityMsgSend : KDBasePage
    {
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected KDSpread KDSpread1;
        protected HtmlInputHidden hdMsgId;
        protected HtmlInputHidden hdSendType;
        protected HtmlInputHidden hdRowXML;
        protected HtmlInputHidden hdActionType;
        protected LinkButton lbSave;
        protected Literal ltscript;

        #region 权限区间

        /// <summary>
        /// Same view-state backed permission code as on the other pages; empty string until the
        /// first request sets it.
        /// </summary>
        protected string  _rangCodes   //保存当前操作权限
        {
            get
            {
                if (ViewState["RangesCode"] == null)
                {
                    return String.Empty;
                }
                else
                {
                    return ViewState["RangesCode"].ToString();
                }
            }

            set
            {
                ViewState["RangesCode"] = value;
            }
        }
        #endregion

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(TrainActivityMsgSend));
            this.MyBanner1.text = HRResource.GetResource("信息发送", "009039045284"); 
            if (!Page.IsPostBack)
            {
                Guid appointedPageID = new Guid("290588D3-FB3C-45B4-BF1D-43AD79387CEC");
                _rangCodes = WebUtils.GetPermissionCodeString(appointedPageID);

                #region 获取页面参数
                if (Request["msgid"] != null && Request["msgid"].Length > 0)
                {
                    hdMsgId.Value = Request["msgid"];
                    Guid id = new Guid(hdMsgId.Value);
                    ActivityMsg msg = new ActivityMsg(id);
                    if (msg.SMSFlag==1)
                    {
                        hdSendType.Value = "1";
                    }
                    else
                    {
                        hdSendType.Value = "0";
                    }
                }
                #endregion
            }
            // Runs outside the postback check, so the spread is rebound on every request; it
            // relies on hdMsgId holding a Guid, which only the msgid query value supplies.
            Init_Spread();
        }

        private void Init_Spread()
        {
            KDSpread1.ExtentX = 10;
            KDSpread1.ExtentY = 130;
            KDSpread1.Width = "100%";
            KDSpread1.Height = "100%";
            KDSpread1.ShowSerialColumn = true;
            KDSpread1.AllowSort = true;
            KDSpread1.ShowColHeaders = true;
            KDSpread1.AllowRowMove = false;
            KDSpread1.CtrlID = "KDSpread1";
            // HeaderText, FieldText, CellTypes and ColsWidth are parallel '|'-separated lists and
            // must keep the same order; do_save reads ReceiverID and Type as the third and fourth
            // columns.
            KDSpread1.HeaderText = HRResource.GetResource("接收短信息者类型|接收短信息者|ReceiverID|Type", "009039045283"); 
            KDSpread1.FieldText = "ReceiverType|ReceiverName|ReceiverID|Type";
            KDSpread1.CellTypes = "ReceiverType|ReceiverName|ReceiverID|Type";
            KDSpread1.ColsWidth = "30|43|15|15";
            KDSpread1.DataSource = GetDataSources();
        }

        /// <summary>
        /// 获取接收短信人员数据源
        /// </summary>
        /// <returns></returns>
        public DataTable GetDataSources()
        {
            Guid msgId = new Guid(this.hdMsgId.Value);
            return ActivityMsg.GetSMSReceiverList(msgId);
        }

        /// <summary>
        /// 发送及保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lbSave_Click(object sender, System.EventArgs e)
        {
            try
            {
                RunInTransaction t = new RunInTransaction();
                RunInTransactionDelegate rd = new RunInTransactionDelegate(do_save);
                t.Run(rd);
                // Reached only when the transaction run returned; a plain save writes no script
                // and the page just re-renders.
                if (hdActionType.Value=="send")
                {
                    string sendMsg = HRResource.GetResource("培训信息发布到（我的工作台）-（我的培训）-（培训信息公告）成功！", "009039045295"); 
                    if (hdSendType.Value == "1")
                    {
                        sendMsg += HRResource.GetResource("培训信息发布到手机成功！", "009039045296"); 
                    }
                    ltscript.Text = "m_dictReturn=true;alert('" + sendMsg + "');window.close();";
                }
            }
            catch (Exception ex)
            {
                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(),
                 ShowMessage.ShowMsg("warn", HRResource.GetResource("操作失败", "009039044860"), ex.Message)); 
            }
        }

        private void do_save()
        {
            Guid msgId = new Guid(this.hdMsgId.Value);
            int type = Int32.Parse(this.hdSendType.Value);

            // Receivers are replaced, not merged: the old list is cleared first, so the posted XML
            // must hold the full list.
            ActivityMsg.ClearAllReceiver(msgId);
            ActivityMsg msg = new ActivityMsg(msgId);
            msg.SMSFlag = type;
            if (hdActionType.Value == "send")
            {
                msg.SendFlag = true;
            }

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(hdRowXML.Value.Trim());
       
            // Each row's third and fourth child nodes hold ReceiverID and Type, following the
            // spread's column order. A row whose children are type name, receiver name, a Guid and
            // 2 adds that Guid with type 2.
            XmlNodeList list = doc.SelectNodes("//row");
            if (list.Count > 0)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    XmlNode node = list[i];
                    string id = node.ChildNodes[2].InnerText;
                    int itype = Int32.Parse(node.ChildNodes[3].InnerText);

                    ActivityMsg.AddSMSReceiver(msgId, new Guid(id), itype);
                }
                
                // SMS goes out only when the action is send, SMS is on and there is at least one
                // row; the text is the localized template filled with the subject and content.
                if (hdActionType.Value=="send"&&type==1)
                {
                    string sms = string.Format(HRResource.GetResource("主题：{0}，内容：{1}。", "009039045291"), msg.Subject, msg.Content);
                    ActivityMsg.SendSMS(list, sms);
                }
            }
            
            // Saved after the receivers, inside the same transaction run, so SMSFlag and SendFlag
            // are stored with the new list; Init_Spread then rebinds to it.
            msg.Save();
            Init_Spread();
        }

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN:该调用是 ASP.NET Web 窗体设计器所必需的。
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
            this.lbSave.Click += new System.EventHandler(this.lbSave_Click);
        }
        #endregion
    }
}
