/*
 * Creates one new top-level performance indicator under a category taken from the query string. On
 * every request the page rebuilds one labelled text box per custom indicator field and re-reads
 * the category ID. Saving checks that the code is unique and that the content is unique within the
 * category, then checks the custom field lengths. It then stores the indicator together with the
 * custom values. After saving, the dialog either clears itself for another entry or closes.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.Appraisal
{
    /// <summary>
    /// 创建绩效指标
    /// </summary>
    #region 创建绩效指标
    public class KPICreate : Kingdee.HR.Base.KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_sure_1;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_cancel_1;
        protected CheckBox cbxContinueAdd;
        protected Literal ltscript;
        protected TextBox txtStandard;
        protected TextBox txtCode;
        protected TextBox txtContent;
        protected Table table;
        protected LinkButton lknSave;

        #region 属性

        /// <summary>
        /// A string flag, not a bool: "false" until a save in continuous-add mode sets it to
        /// "true".
        /// </summary>
        protected string IsRefresh
        {
            get
            {
                if (ViewState["IsRefresh"] != null)
                {
                    return ViewState["IsRefresh"].ToString();
                }
                else
                {
                    return "false";
                }
            }
            set
            {
                ViewState["IsRefresh"] = value;
            }
        }

        #endregion

        #region System function
        /// <summary>
        /// Not kept in view state; it is re-read from the query string in every Page_Load, so the
        /// save handler on postback depends on the URL still carrying categoryId.
        /// </summary>
        private Guid _categoryId;
        private DataTable dt;
        /// <summary>
        /// Shared scratch reference reused by each loop that looks up a custom field text box.
        /// </summary>
        private TextBox txt;
        /// <summary>
        /// Page init.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(KPICreate));
            cbxContinueAdd.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("连续添加", "009036039699");
            dt = KPI.GetKPIUserFieldDataTable();
            // Page_Load work is wrapped between LogStart and LogEnd, which share this ID.
            int logId = Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.K3Log.LogStart(this);
            ltscript.Text = "";
            // Rebuilt on every request, before any click handler runs, so FindControl can find the
            // text boxes and their posted text on postback.
            FillTable();
            // The literal string "null" marks the root node, where creation is refused; the alert
            // and window close happen in the browser after the page renders.
            if (Request.QueryString["categoryId"] != "null")
            {
                _categoryId = new Guid(Request.QueryString["categoryId"]);
                // A category that has children cannot hold indicators, so the dialog alerts and
                // closes.
                if (KPICategory.IsExistChildCategory(_categoryId))
                {
                    ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("该类型结点上存在子类型，不能新建指标！", "009036042312") + "');" + "window.close();";
                }
            }
            else
            {
                ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("不能在根结点上创建绩效指标！", "009036042313") + "');" + "window.close();";
            }
            Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.K3Log.LogEnd(logId, 0);
        }
        #endregion

        #region 自定义字段
        private void FillTable()
        {
            TableRow row;
            TableCell cell;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                row = new TableRow();
                //显示文本
                cell = new TableCell();
                cell.Text = dt.Rows[i]["Name"].ToString();
                cell.Width = Unit.Pixel(50);
                // Fields with DataLength over 42 get a 50-pixel label cell and a 50-pixel
                // multi-line box; e.g. 42 stays single-line and 43 becomes multi-line.
                if(Convert.ToInt32(dt.Rows[i]["DataLength"].ToString())>42)
                {
                    cell.Height = Unit.Pixel(50);
                }
                cell.HorizontalAlign = HorizontalAlign.Left;
                row.Cells.Add(cell);
                //显示文本框
                cell = new TableCell();
                txt = new TextBox();
                // The ID "txt" plus the field name is the key that CheckUserFieldLength,
                // lknSave_Click and ClearUserFieldText use to find the box again.
                txt.ID = "txt" + dt.Rows[i]["sys_field_name_"].ToString();
                txt.CssClass = "kdtext";
                txt.Width = Unit.Pixel(300);
                if (Convert.ToInt32(dt.Rows[i]["DataLength"].ToString()) > 42)
                {
                    txt.Height = Unit.Pixel(50);
                    txt.TextMode = TextBoxMode.MultiLine;
                }
                cell.Controls.Add(txt);
                row.Cells.Add(cell);
                table.Rows.Add(row);
            }
        }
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
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.lknSave.Click += new System.EventHandler(this.lknSave_Click);
            this.Load += new System.EventHandler(this.Page_Load);

            btn_sure_1.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009036039732");
            btn_cancel_1.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消", "009036039579");
        }
        #endregion

        /// <summary>
        /// 保存新建的绩效指标
        /// </summary>
        private void lknSave_Click(object sender, System.EventArgs e)
        {
            try
            {
                string code = txtCode.Text.Trim();
                // The code must be unique across indicators, while the content only has to be
                // unique within _categoryId.
                if (KPI.IsExistKPI(code))
                {
                    ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("该编码已经存在！", "009036042194") + "');";
                    return;
                }
                //性质不同的指标内容的不能重复
                if (KPI.IsExistKPIContent(_categoryId, txtContent.Text.Trim()))
                {
                    ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("该指标内容已经存在，请重新修改指标内容！", "009036042315") + "');";
                    return;
                }
                // On a too-long value CheckUserFieldLength has already written the alert, so this
                // just stops.
                if (!CheckUserFieldLength())
                {
                    return;
                }
                Hashtable userField = new Hashtable();
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    txt = ((TextBox)FindControl("txt" + dt.Rows[i]["sys_field_name_"].ToString()));
                    // Keyed by field name with the trimmed text; Hashtable.Add throws on a
                    // repeated key, which the catch below turns into the error page.
                    userField.Add(dt.Rows[i]["sys_field_name_"].ToString(), txt.Text.Trim());
                }
                KPI kPI = new KPI();
                kPI.Code = txtCode.Text.Trim();
                kPI.Content = txtContent.Text.Trim();
                kPI.Standard = txtStandard.Text.Trim();
                kPI.CategoryID = _categoryId;
                // Empty parent and level 1 make the new indicator a top-level one within its
                // category.
                kPI.ParentID = Guid.Empty;
                kPI.Level = 1;
                kPI.Store(userField);
            }
            catch (Exception ex)//写当前的异常信息，而不是上一页的异常
            {
                string errMsg = Server.UrlEncode(HRResource.GetResource("新建绩效指标失败！", "009036042314"));
                string eErrMsg = Server.UrlEncode(ex.Message);
                // The failure text and the exception message are each URL-encoded and joined with
                // "~" into one ErrMsg parameter.
                string errMessage = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + errMsg + "~" + eErrMsg;
                Response.Redirect(errMessage);
                return;
            }

            //true:连续添加;false：添加后关闭当前页面
            if (cbxContinueAdd.Checked)//连续添加
            {
                txtCode.Text = "";
                txtContent.Text = "";
                txtStandard.Text = "";
                ClearUserFieldText();
                ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("保存成功！", "009036040995") + "');";
                IsRefresh = "true";
                return;
            }

            Window_Close();//关闭当前页面
        }
        /// <summary>
        ///  判断自定义字段输入是否超长，true:代表没有超长；false代表超长
        /// </summary>
        /// <returns></returns>
        private bool CheckUserFieldLength()
        {
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                txt = ((TextBox)FindControl("txt" + dt.Rows[i]["sys_field_name_"].ToString()));
                // Compares the trimmed length with DataLength, e.g. limit 20 lets 20 characters
                // pass and fails at 21; the first failing field is named in the alert along with
                // its limit.
                if (Convert.ToInt32(dt.Rows[i]["DataLength"].ToString()) < txt.Text.Trim().Length)
                {
                    ltscript.Text = "alert('" + string.Format(HRResource.GetResource("自定义字段[{0}]的长度不能大于{1}", "009036053939"), dt.Rows[i]["Name"].ToString(), dt.Rows[i]["DataLength"].ToString()) + "');";
                    return false;
                }
            }

            return true;
        }

        private void ClearUserFieldText()
        {
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                txt = ((TextBox)FindControl("txt" + dt.Rows[i]["sys_field_name_"].ToString()));
                txt.Text = string.Empty;
            }
        }

        private void Window_Close()
        {
            // Sets m_dictReturn to true and closes the dialog window.
            ltscript.Text = "m_dictReturn=true;window.close();";
        }
    }
    #endregion
}
