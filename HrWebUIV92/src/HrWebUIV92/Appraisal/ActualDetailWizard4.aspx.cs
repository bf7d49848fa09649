/*
 * Shows the final result of a performance actual-completion import. When the session holds the
 * list of rows that could not be saved, it loads the imported table from the session, or from the
 * document store by id. It then writes a summary of succeeded and failed row counts, followed by
 * one entry per problem row. Afterwards it clears the import state from the session and drops the
 * stored document, so a reload does not repeat the report.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.WeBFrameWork.Utility;

using System.Collections.Generic;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem;
using Kingdee.ERP.HRMS.Web.Utils;
using Kingdee.HR.Base;
using System.Text;
using Kingdee.ERP.HRMS.Common;
using Triplet = System.Web.UI.Triplet;
namespace HrWebUIV92.Appraisal
{
    /// <summary>
    /// 绩效实际完成向导.
    /// </summary>
    public class ActualDetailWizard4 : KDBasePage
    {
        protected System.Web.UI.WebControls.TextBox txtStatus;
        protected System.Web.UI.HtmlControls.HtmlGenericControl message;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton ImageNext;


        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(ActualDetailWizard4));
            if (!IsPostBack)
            {
                // The summary is built only on the first request and only when the import left a
                // `NotValidToSave` list.
                if (this.Session["NotValidToSave"] != null)
                {
                    DataTable dt = (DataTable)this.Session["UploadFile"];
                    Guid tableId = (Guid)this.Session["UploadFileId"];
                    if (dt == null)
                    {
                        // Falls back to the stored document when the table itself is no longer in
                        // the session.
                        dt = DocumentLoader.LoadFromID(tableId);
                    }

                    if (dt == null)
                    {
                        message.InnerHtml = HRResource.GetResource("当前会话中没有要导入的信息", "009036040916");
                        return;
                    }

                    // Each Triplet holds `rowNo|flag` in `First` and the failure reason in
                    // `Third`.
                    ArrayList notValidToSaveRowIndex = (ArrayList)this.Session["NotValidToSave"];

                    // `{0}` receives the successful row count and `{1}` the failed row count.
                    string statusText = HRResource.GetResource("绩效实际完成情况信息导入完成。", "009036040920") + "\r\n"
                            + HRResource.GetResource("导入统计结果:导入成功", "009036040921") + " {0} " + HRResource.GetResource("行, 导入失败", "009036040922") + " {1} " + HRResource.GetResource("行", "009036040918") + "\r\n";

                    int NotValidRows = 0;

                    StringBuilder sb = new StringBuilder();
                    if (notValidToSaveRowIndex.Count > 0)
                    {
                        foreach (Triplet t in notValidToSaveRowIndex)
                        {
                            sb.Append(HRResource.GetResource("导入失败记录：", "009036040917"));
                            sb.Append(System.Environment.NewLine);
                            sb.Append(HRResource.GetResource("行", "009036040918") + " ");
                            string NotValidRow = (string)t.First;
                            string[] NotValidRows1 = NotValidRow.Split('|');
                            sb.Append(NotValidRows1[0]);
                            // Flag `1` marks a partly imported row, which is listed but still
                            // counted as successful. Flag `0` counts as a failure. For example, 10
                            // rows with entries `3|0` and `5|1` report 9 succeeded and 1 failed,
                            // and list both rows.
                            if (NotValidRows1[1] == "1") // 1表示部分导入失败，0表示完全导入失败
                            {
                                sb.Append(" " + HRResource.GetResource("部分未能导入。原因：", "009036040923"));
                            }
                            else
                            {
                                sb.Append(" " + HRResource.GetResource("未能导入。原因：", "009036040919"));

                                NotValidRows++;
                            }
                            sb.Append(t.Third);
                            sb.Append(System.Environment.NewLine);
                        }
                    }
                    int oKRows = dt.Rows.Count - NotValidRows;
                    this.txtStatus.Text = string.Format(statusText, oKRows, NotValidRows) + sb.ToString();
                    // The id and the error list are removed and the stored document is dropped.
                    // `Session["UploadFile"]` is left in place.
                    this.Session.Remove("UploadFileId");
                    this.Session.Remove("NotValidToSave");
                    DocumentLoader.Drop(tableId);
                }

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
        #endregion
        #region Web 窗体设计器生成的代码
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
            ImageNext.Text = HRResource.GetResource("完成", "009036040915");
        }
        #endregion


    }
}
