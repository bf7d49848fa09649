/*
 * Shows and edits the appraisal guide text of one appraisal period, and manages the files attached
 * to that guide. Page_Load reads periodId from the query string on every request, keeps it in view
 * state and loads the Period into _period, which the save handler uses. On the first request it
 * fills the text box and hidden field from that period and applies the layout chosen by flag. The
 * attachment grid always lists PubAttachmentFile rows of type "AppGuideAttachment" whose source is
 * this period. Upload, delete and the grid's data source all key on PeriodId, and both upload and
 * delete rebind the grid after a change.
 */
namespace HR_APPWeb.Appraisal
{
    using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
    using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
    using Kingdee.ERP.HRMS.BusinessFacade.SystemManager;
    using Kingdee.ERP.HRMS.Common;
    using Kingdee.HR.Base;
    using Kingdee.Web.UI.WebControls;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.Configuration;
    using HRMSUIV92.UserControls;
    using Kingdee.ERP.HRMS.Web.Utils;

    public class AppraiseGuide : KDBasePage
    {
        protected framebase MyBanner1;
        protected KDGrid dgItemList;
        protected Label lblStatus;

        protected HtmlInputHidden selectedids;

        protected HtmlInputHidden guideData;
        /// <summary>
        /// Height split between the guide text and the attachment area. It stays 60/40 unless flag
        /// is "0" on first load, which changes it to 80/20.
        /// </summary>
        protected string ContentHeight = "60%";
        protected string AttachHeight = "40%";
        /// <summary>
        /// Stored in view state as a Guid and read back by parsing its string form, so it survives
        /// postbacks. It returns Guid.Empty until a periodId has been read, and the attachment
        /// query then uses the empty Guid's string.
        /// </summary>
        public System.Guid PeriodId
        {

            get
            {
                if (this.ViewState["periodId"] != null)
                {
                    return new System.Guid(this.ViewState["periodId"].ToString());
                }
                else
                {
                    return System.Guid.Empty;
                }
            }
            set
            {

                this.ViewState["periodId"] = value;
            }
        }

        /// <summary>
        /// Set on first load: "none" when flag is "0", "online" when flag is "1". It stays empty
        /// for any other or missing flag and is kept in view state.
        /// </summary>
        public string IsVisual
        {

            get
            {
                if (this.ViewState["isVisual"] != null)
                {
                    return this.ViewState["isVisual"].ToString();
                }
                else
                {
                    return string.Empty ;
                }
            }
            set
            {

                this.ViewState["isVisual"] = value;
            }
        }

        protected LinkButton lbnUpload;
        protected LinkButton lbnDelete;
        protected LinkButton lbnSave;
        protected HtmlInputFile UploadedFile;
        protected Panel container;
        protected TextBox txtSummarize;
        protected Literal ltscript;
        /// <summary>
        /// Not kept in view state. It is reloaded in Page_Load on every request, but only when
        /// periodId is present and non-empty.
        /// </summary>
        Kingdee.ERP.HRMS.BusinessFacade.Appraisal.Period _period;

        /// <summary>
        /// Replaces the headers of columns 1 to 4 with localized text while column 0 keeps its
        /// markup header, so the column order in the grid markup must match these indexes.
        /// </summary>
        private void InitialGrid()
        {
            ((System.Web.UI.WebControls.DataGrid)(this.dgItemList)).Columns[1].HeaderText = HRResource.GetResource("管理", "009036041439");
            ((System.Web.UI.WebControls.DataGrid)(this.dgItemList)).Columns[2].HeaderText = HRResource.GetResource("文件名", "009036041440");
            ((System.Web.UI.WebControls.DataGrid)(this.dgItemList)).Columns[3].HeaderText = HRResource.GetResource("大小(KB)", "009036041441");
            ((System.Web.UI.WebControls.DataGrid)(this.dgItemList)).Columns[4].HeaderText = HRResource.GetResource("上传时间", "009036041442");
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(AppraiseGuide));
            MyBanner1.text = HRResource.GetResource("评价指南", "009036041453"); ;
            // Cleared on every request so that an alert script or status set by an earlier handler
            // is shown only once.
            ltscript.Text  = "";
            lblStatus.Text  = "";
            // Parsed on postbacks too, because _period is a plain field and is lost between
            // requests.
            if (this.Request.QueryString["periodId"] != "" && this.Request.QueryString["periodId"] != null)
            {
                PeriodId = new Guid(this.Request.QueryString["periodId"]);
                _period = Kingdee.ERP.HRMS.BusinessFacade.Appraisal.Period.GetPeriod(PeriodId);
            }
            if (!IsPostBack)
            {
                guideData.Value = _period.AppriaseGuide;
                txtSummarize.Text = _period.AppriaseGuide;

                // flag "0" gives a read-only view with the 80/20 height split. flag "1" only sets
                // IsVisual, and any other value leaves the text editable with the default heights.
                if (this.Request.QueryString["flag"] != "" && this.Request.QueryString["flag"] != null)
                {
                    if (this.Request.QueryString["flag"] == "0")
                    {
                        IsVisual = "none";

                        txtSummarize.ReadOnly = true;
                        ContentHeight = "80%";
                        AttachHeight = "20%";

                    }
                    else if (this.Request.QueryString["flag"] == "1")
                    {
                        IsVisual = "online";
                    }
                }
                InitialGrid();
                dgItemList.RegisteRequireGenerateAttribute("fileName", "FFileName");
            }
            // Rebinds on every request. The rows come from GetDataSource, which
            // InitializeComponent wires to the grid's GetDataSource event.
            dgItemList.DataBind();
        }

        #region control
        /// <summary>
        /// For fileID "X" this returns "../Public/AttachmentFileDownload.aspx?FileID=X", a path
        /// relative to this page's folder.
        /// </summary>
        protected string GetDownLoadUrl(string fileID)
        {
            return string.Format("../Public/AttachmentFileDownload.aspx?FileID={0}", fileID);
        }

        /// <summary>
        /// Builds the raw HTML for the grid's management column. It is a blue underlined link whose
        /// click passes the encodeURI-encoded download URL to the client-side GOTO function,
        /// followed by a non-breaking space.
        /// </summary>
        protected string ShowControl(object fid)
        {
            string control =
                               "<a style=\"COLOR: blue;cursor:hand; TEXT-DECORATION: underline\" onclick=\"javascript:GOTO(encodeURI('" + GetDownLoadUrl(fid.ToString()) + "'))\">"
                               + HRResource.GetResource("下载", "009036041444") + "</a>&nbsp;";
            return control;
        }
        protected DataTable dgItemList_GetDatasource()
        {
            // Filters on type "AppGuideAttachment" and on PeriodId's string form. lbnDelete_Click
            // reuses the result to check which IDs belong to this period.
            DataTable dt = PubAttachmentFile.GetListBySourceId("AppGuideAttachment", PeriodId.ToString());
            return dt;
        }
        private void GetDataSource(object sender, System.EventArgs e)
        {
            dgItemList.DataSource = dgItemList_GetDatasource();
            // FID is the key column, and ContainsAttachment reads the same column.
            dgItemList.DataKeyField = "FID";
                    }

      
        #endregion
        #region  save
        private void lbnSave_Click(object sender, System.EventArgs e)
        {
            // Any exception from UpdateAppraiseGuide is swallowed and reported only through the
            // failure alert. The alert goes into ltscript, which Page_Load clears on the next
            // request.
            try
            {
                _period.UpdateAppraiseGuide(txtSummarize.Text);
                ltscript.Text = "alert('" + HRResource.GetResource("保存成功！", "009036040603") + "');";
            }
            catch
            {
                ltscript.Text = "alert('" + HRResource.GetResource("保存失败！", "009036040604") + "');";
            }
        }

        #endregion

        #region Upload & Delete
        //上传
        private void lbnUpload_Click(object sender, System.EventArgs e)
        {
            HttpPostedFile file;
            try
            {
                // Any exception while reading PostedFile is reported with the over-4 MB message
                // and ends the handler.
                file = this.UploadedFile.PostedFile;
            }
            catch (Exception)
            {
                lblStatus.ForeColor = System.Drawing.Color.Red;
                lblStatus.Text = HRResource.GetResource("文件大小超过4兆，上传失败！", "009036041446");
                return;
            }

            try
            {
                // A null file shows the "does not exist" message, and a zero-length file shows the
                // size-0 message. Neither case saves anything.
                if (file != null)
                {
                    if (file.ContentLength != 0)
                    {       //限制文件大小

                        // 4194304 bytes is 4 × 1024 × 1024, the 4 MB limit named in the message. A
                        // file of exactly 4194304 bytes is still accepted.
                        if (file.ContentLength > 4194304)
                        {
                            lblStatus.ForeColor = System.Drawing.Color.Red;
                            lblStatus.Text = HRResource.GetResource("文件大小超过4兆，上传失败！", "009036041446");
                            return;
                        }

                        Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.PubAttachmentFile attach = new Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.PubAttachmentFile();
                        attach.ID = System.Guid.NewGuid();

                        attach.FileSize = file.ContentLength;
                        // The buffer is sized to ContentLength and filled from the input stream
                        // with a single Read call.
                        Byte[] posted = new byte[attach.FileSize];
                        file.InputStream.Read(posted, 0, attach.FileSize);
                        attach.Content = posted;
                        attach.ContentType = file.ContentType;
                        string fullFile = file.FileName;
                        // Keeps only the part after the last backslash, so "C:\docs\plan.pdf"
                        // becomes "plan.pdf". Names without a backslash are kept whole.
                        if (fullFile.IndexOf("\\") != -1)
                        {
                            string[] pathParts = fullFile.Split('\\');
                            fullFile = pathParts[pathParts.Length - 1];
                        }

                        // Checked after the path is stripped, so only the bare file name counts
                        // toward the 255-character limit. A rejected file is not saved.
                        if (fullFile.Length > 255)
                        {
                            lblStatus.ForeColor = System.Drawing.Color.Red;
                            lblStatus.Text = HRResource.GetResource("文件名过长，上传失败！", "009036041450");
                            return;
                        }
                        attach.Name = fullFile;
                        attach.FileName = fullFile;
                        attach.UploadDate = System.DateTime.Now;
                        // SourceID and Type are exactly what dgItemList_GetDatasource filters on,
                        // so these two values make the new file appear in this period's list.
                        attach.SourceID = PeriodId;
                        attach.Type = "AppGuideAttachment";
                        attach.Save();
                        lblStatus.ForeColor = System.Drawing.Color.Green;
                        lblStatus.Text = HRResource.GetResource("保存成功！", "009036040603");

                        // Rebinds so that the new row shows in the same response.
                        this.dgItemList.DataBind();
                    }
                    else
                    {
                        lblStatus.ForeColor = System.Drawing.Color.Red;
                        lblStatus.Text = HRResource.GetResource("文件大小为0，上传失败！", "009036041445");
                    }
                }
                else
                {
                    lblStatus.ForeColor = System.Drawing.Color.Red;
                    lblStatus.Text = HRResource.GetResource("文件不存在，请重新选择！", "009036041447");
                }
            }
            catch (Exception ee)
            {
                // Failures while building or saving the attachment show the raw exception message
                // in red instead of localized text.
                lblStatus.ForeColor = System.Drawing.Color.Red;
                lblStatus.Text = ee.Message;
            }
        }

        // 删除
        private void lbnDelete_Click(object sender, System.EventArgs e)
        {
            // selectedids holds the chosen attachment IDs joined by commas. Empty entries are
            // dropped, so "id1,,id2" yields two IDs.
            string checkeds = this.selectedids.Value;
            // Loaded once before the loop, so every ID is checked against the same list of this
            // period's attachments.
            DataTable attachments = dgItemList_GetDatasource();
            foreach (string fid in checkeds.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                // A value that is not a Guid throws FormatException here, and this handler does
                // not catch it.
                System.Guid id = new Guid(fid);
                // IDs that are not attachments of the current period are skipped, so only files
                // listed for PeriodId can be deleted.
                if (!ContainsAttachment(attachments, id))
                {
                    continue;
                }
                Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.PubAttachmentFile attach = new Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.PubAttachmentFile();
                attach.ID = id;
                attach.Delete();
            }
            // Rebinds so that deleted rows disappear in the same response.
            this.dgItemList.DataBind();
        }

        /// <summary>
        /// Scans the rows one by one and compares each parsed FID with id. Rows whose FID is DBNull
        /// are skipped, and an empty table returns false.
        /// </summary>
        private static bool ContainsAttachment(DataTable attachments, System.Guid id)
        {
            foreach (DataRow row in attachments.Rows)
            {
                if (row["FID"] != DBNull.Value && new Guid(row["FID"].ToString()) == id)
                {
                    return true;
                }
            }
            return false;
        }

        #endregion

        #region Web Form Designer generated code
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            // InitializeComponent runs before base.OnInit so that the event handlers are attached
            // before the Load and postback events fire.
            base.OnInit(e);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
            this.dgItemList.GetDataSource += new System.EventHandler(this.GetDataSource);
            this.lbnUpload.Click += new System.EventHandler(this.lbnUpload_Click);
            this.lbnDelete.Click += new System.EventHandler(this.lbnDelete_Click);
            this.lbnSave.Click += new System.EventHandler(this.lbnSave_Click);
        }
        #endregion
    }
}
