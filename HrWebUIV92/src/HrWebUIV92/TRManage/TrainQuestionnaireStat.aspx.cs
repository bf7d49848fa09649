/*
 * Lets an employee fill in a training note linked to a message. On first load it reads the note
 * ID, the message ID and actname from the query string, shows the class name and any existing note
 * text, and sets the log time. Save writes the note text and log time back, and Submit does the
 * same and then marks the message as handled. Once the message is handled, both buttons are
 * hidden; the IDs stay in hidden fields so the button handlers can reload the records on postback.
 */
namespace HrWebUIV92.TRManage
{
    using Kingdee.HR.Base;
    using Kingdee.ERP.HRMS.BusinessFacade.MessageSystem;
    using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
    using Kingdee.ERP.HRMS.Common;
    using Kingdee.ERP.HRMS.SystemFrameworks;
    using System;
    using System.Web;
    using System.Web.UI.HtmlControls;
    using Kingdee.ERP.Web.UI.WebControls;

    public class TrainQuestionnaireStat : Kingdee.HR.Base.KDBasePage
    {
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected System.Web.UI.WebControls.TextBox txtName;
        protected System.Web.UI.WebControls.TextBox txtFill;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdlogTime;
        protected KDErpButton imgBtnSubmit;
        protected KDErpButton imgBtnSave;
        protected HtmlInputHidden hdtrainNoteID;
        protected HtmlInputHidden msgid;
        protected HtmlInputHidden hdlogdate;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected string actname;

        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(TrainQuestionnaireStat));

            MyBanner1.text = HRResource.GetResource("培训心得填写", "009039046034");
            if (!IsPostBack)
            {

                try
                {
                    hdtrainNoteID.Value = Request["trainnoteid"];
                    actname = Request["actname"];
                    msgid.Value = Request["MsgID"];
                    // A missing or malformed MsgID or trainnoteid makes the Guid constructor
                    // throw, and the catch then shows the error instead of a filled form.
                    Message msg = new Message(new Guid(msgid.Value));
                    EmpTrainNote ent = new EmpTrainNote(new Guid(hdtrainNoteID.Value));
                    TrainClass tcClass = new TrainClass(ent.ClassID);
                    txtName.Text = tcClass.Name;
                    txtFill.Text = ent.Note;
                    // When the stored log date formats as exactly this text, today's date is used
                    // instead; the comparison depends on the server culture's date format.
                    if (ent.NoteLogDate.ToString() == "0001-1-1 0:00:00")
                    {
                        hdlogTime.Value = DateTime.Today.ToString();
                    }
                    else
                    {
                        hdlogTime.Value = ent.NoteLogDate.ToString();
                    }
                    // A message that has already been handled leaves the form read-only by hiding
                    // both buttons.
                    if (msg.IsDeal == true)
                    {
                        imgBtnSave.Visible = false;
                        imgBtnSubmit.Visible = false;
                    }
                }
                catch (Exception ex)
                {
                    this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", "", HRResource.GetResource("保存失败！", "009039045986"), ex.Message));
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
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
            this.imgBtnSubmit.Click += new System.EventHandler(this.imgBtnSubmit_Click);
            this.imgBtnSave.Click += new System.EventHandler(this.imgBtnSave_Click);
            this.imgBtnSubmit.Text = HRResource.GetResource("提交", "009039044628");
            this.imgBtnSave.Text = HRResource.GetResource("保存", "009039044538");
        }
        #endregion

        private void imgBtnSubmit_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The note is saved before the message is marked handled; if either step throws,
                // the failure is shown and the success script is not set.
                save();
                Deal();
            }
            catch (Exception ex)
            {
                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", "", HRResource.GetResource("提交失败!", "009039046038"), ex.Message));
                return;
            }

            ltscript.Text = "alert('" + HRResource.GetResource("提交成功!", "009039044763") + "');window.close();";
        }

        private void imgBtnSave_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Saving does not change the message's handled state, so the note can still be
                // submitted later.
                save();
            }
            catch (Exception ex)
            {
                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", "", HRResource.GetResource("保存失败！", "009039045986"), ex.Message));
                return;
            }

            ltscript.Text = "alert('" + HRResource.GetResource("保存成功!", "009039044465") + "');window.close();";
        }

        private void save()
        {
            EmpTrainNote ent = new EmpTrainNote(new Guid(hdtrainNoteID.Value));
            ent.Note = txtFill.Text;
            // hdlogTime must parse under the server culture, because the load step wrote it with
            // DateTime.ToString.
            ent.NoteLogDate = DateTime.Parse(hdlogTime.Value);
            ent.Save();
        }

        private void Deal()
        {
            // Marks the message named in the hidden field as handled, which hides the buttons the
            // next time the page is opened.
            Message.UpdateDealStatus(new Guid(msgid.Value));
        }
    }
}
