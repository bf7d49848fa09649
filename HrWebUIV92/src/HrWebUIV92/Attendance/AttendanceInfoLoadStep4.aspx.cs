/*
 * Shows the final result of an attendance import. On the first load, and only if the session has a
 * list of rows that failed to save, it gets the imported table from the session or reloads it by
 * its file id. It then writes a success and failure count into the status box, followed by one
 * line per failed row. Afterwards it clears the file id and the failure list from the session and
 * drops the stored document. Postbacks leave the page untouched.
 */
namespace HrWebUIV92.Attendance
{
    using System;
    using System.Collections;
    using System.Data;
    using System.Text;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem;
    using Kingdee.ERP.HRMS.Common;
    using Kingdee.ERP.Web.UI.WebControls;
    using Kingdee.HR.Base;
    using Microsoft.Web.UI.WebControls;
    using Triplet = System.Web.UI.Triplet;

    /// <summary>
    ///		AttendanceInfoLoadStep4 的摘要说明。
    /// </summary>
    public class AttendanceInfoLoadStep4 : KDBasePage
    {
        #region 服务器控件
        /// <summary>
        /// Read-only summary target; Page_Load replaces its whole text with the counts and the
        /// per-row failure details.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtStatus;
        protected KDErpButton imgFinish;
        /// <summary>
        /// Only written when no imported table can be found for the stored file id.
        /// </summary>
        protected HtmlGenericControl message;
        #endregion

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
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
            this.Load += new System.EventHandler(this.Page_Load);
            this.imgFinish.Text = HRResource.GetResource("完成", "009019032853");//完成
        }
        #endregion

        private void Page_Load(object sender, System.EventArgs e)
        {
            // Resources are prepared before any HRResource lookup below, on every request.
            base.PrepareResources(typeof(AttendanceInfoLoadStep4));
            if(!this.IsPostBack)
            {
                // "NotValidToSave" acts as the flag that an import step just ran; without it the
                // page shows nothing.
                if( Session["NotValidToSave"]!=null )
                {
                    //友好提示消息
                    DataTable dt = (DataTable)Session["UploadFile"];
                    // The id is read before the null check because it is needed both to reload the
                    // table and to drop the document at the end.
                    Guid fileid = (Guid)Session["UploadFileId"];
                    if(dt==null)
                    {
                        // The session copy of the table takes priority; the loader is only used
                        // when that copy is gone.
                        dt = DocumentLoader.LoadFromID(fileid);
                    }
                    if (dt == null)
                    {
                        message.InnerHtml = HRResource.GetResource("当前会话中没有要导入的考勤信息", "009019032849"); //当前会话中没有要导入的考勤信息
                        // Returning here skips the session cleanup below, so the file id and
                        // failure list stay in the session.
                        return;
                    }
                    
                    ArrayList errlist = (ArrayList)Session["NotValidToSave"];
                    String str = HRResource.GetResource("考勤信息导入完成!导入统计结果:导入成功 {0} 行, 导入失败 {1} 行", "009019032852");//考勤信息导入完成!导入统计结果:导入成功
                    // Successes are total rows minus failures: 100 rows with 3 entries in errlist
                    // gives "97" and "3".
                    txtStatus.Text = String.Format(str,(dt.Rows.Count-errlist.Count),errlist.Count);
                    if (errlist.Count>0)
                    {
                        StringBuilder sb = new StringBuilder(txtStatus.Text);
                        // Each entry is a Triplet whose First holds the row reference and whose
                        // Third holds the failure reason; Second is not shown.
                        foreach (Triplet pair in errlist)
                        {
                            sb.Append(HRResource.GetResource("导入失败记录：", "009019032850"));//导入失败记录
                            sb.Append(System.Environment.NewLine );
                            sb.Append(HRResource.GetResource("行", "009019031316"));//行
                            sb.Append(pair.First);
                            sb.Append(HRResource.GetResource("未能导入。原因：", "009019032851"));//未能导入。原因：
                            sb.Append(pair.Third);
                            sb.Append(System.Environment.NewLine ); 
                        }
                        txtStatus.Text = sb.ToString();
                    }
                    // Only the id and the failure list are removed here; the "UploadFile" table is
                    // left in the session.
                    Session.Remove("UploadFileId");
                    Session.Remove("NotValidToSave");
                    DocumentLoader.Drop(fileid);
                }
            }
        }
    }
}
