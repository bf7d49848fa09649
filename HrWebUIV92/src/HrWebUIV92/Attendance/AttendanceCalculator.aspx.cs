/*
 * Dialog page for a helper calculator. On first load it fills an operator list, a scope list and a
 * dropdown of operands. The operands are either leave types that have a limit or numeric report
 * columns, depending on the IsVocationCaculator query flag. When there are no operands it
 * registers a warning script that closes the window instead. The save link packs the typed number,
 * the chosen operand value, the operator and the scope into a comma-separated string. It then
 * emits script that hands this back through pageReturnValue and closes the window. ltscript
 * carries that per-request script and is cleared on every load.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem;
using Kingdee.ERP.HRMS.Base.Workflow;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.Common;


namespace HrWebUIV92.Attendance
{
	/// <summary>
	/// Summary description for AttendanceCalculator.
	/// </summary>
	public partial class AttendanceCalculator : Kingdee.HR.Base.KDBasePage
	{

		#region WebControls
		protected System.Web.UI.WebControls.DropDownList drpDisplayItems;
        protected System.Web.UI.WebControls.TextBox txtContent;
        protected System.Web.UI.WebControls.RadioButtonList rd_operator;
        protected System.Web.UI.WebControls.RadioButtonList rd_selected;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.WebControls.LinkButton lbSave;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnOK;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgCancel;
		#endregion WebControls

		/// <summary>
		/// The lists are built only on the first request. On postback, view state restores the
		/// items and selections that lbSave_Click reads.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
            PrepareResources(typeof(AttendanceCalculator));
            ltscript.Text = "";
            if (!this.IsPostBack)
            {
                // Each item shows localized text but carries the operator symbol as its value, and
                // that symbol is what lbSave_Click writes into the returned string. Addition is
                // preselected so an operator is chosen even if the user touches nothing.
                ListItem lt = new ListItem(HRResource.GetResource("相加", "009019032812"), "+");
                lt.Selected = true;
                rd_operator.Items.Add(lt);
                lt = new ListItem(HRResource.GetResource("相减", "009019032813"), "-");
                rd_operator.Items.Add(lt);
                lt = new ListItem(HRResource.GetResource("相乘", "009019032814"), "*");
                rd_operator.Items.Add(lt);
                lt = new ListItem(HRResource.GetResource("相除", "009019032815"), "/");
                rd_operator.Items.Add(lt);
                lt = new ListItem(HRResource.GetResource("等于", "009019032816"), "=");
                rd_operator.Items.Add(lt);

                // The scope values 'all' and 'selected' are passed back verbatim, with 'all'
                // preselected.
                lt = new ListItem(HRResource.GetResource("全部", "009019028109"), "all");
                lt.Selected = true;
                rd_selected.Items.Add(lt);
                lt = new ListItem(HRResource.GetResource("当前范围", "009019032818"), "selected");
                rd_selected.Items.Add(lt);

                // Leave mode. The flag is compared lower-cased and trimmed, so 'True ' also
                // selects it. The return at the end of this block skips the report-field branch
                // below.
                if (Request["IsVocationCaculator"] != null && Request["IsVocationCaculator"].ToString().ToLower().Trim() == "true")
                {
                    //请假管理初始化可以参与计算的item
                    DataRow[] rows = VocationTypeFactory.List().Select("IsLimited<>0");
                    // With no limited leave type there is nothing to calculate with, so the
                    // warning is shown and the dropdown is left unfilled.
                    if (rows.Length <= 0)
                    {
                        showErrorInfo();
                        return;
                    }
                    foreach (DataRow row in rows)
                    {
                        string vid = row["vocationtypeid"].ToString();
                        string vocationName = row["Name"].ToString();
                        // In leave mode the item value is the leave type id, so the returned
                        // string carries an id rather than a field name.
                        lt = new ListItem(vocationName, vid);
                        this.drpDisplayItems.Items.Add(lt);
                    }
                    return;
                }

                AttendanceItemDisplayRecord attendanceItemDisplayRecord = new AttendanceItemDisplayRecord();
                DataTable dt = attendanceItemDisplayRecord.GetItemDisplayList();

                if (dt.Rows.Count <= 0)
                {
                    showErrorInfo();
                    return;
                }

                string dataType, dField, dName;

                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    dataType = dt.Rows[i]["DataType"].ToString();
                    dField = dt.Rows[i]["sys_field_name_"].ToString();
                    dName = dt.Rows[i]["Name"].ToString();

                    // Columns typed uniqueidentifier and the audit, recorder, period and reference
                    // columns named here are never offered. Of the rest, only int, real and
                    // decimal columns are listed, keyed by their system field name. If every row
                    // is filtered out, the dropdown stays empty without the warning, because that
                    // only fires when the table has no rows.
                    if (dataType.ToLower() != "uniqueidentifier" && dField != "AuditDate" && dField != "AuditOperator" && dField != "AuditStatus" && dField != "RecorderID"
                         && dField != "RecorderName" && dField != "periodID" && dField != "IsReference")
                    {
                        if (dataType.ToLower().Trim() == "int" || dataType.ToLower().Trim() == "real" || dataType.ToLower().Trim() == "decimal")
                        {
                            ListItem lt1 = new ListItem(dName, dField);
                            this.drpDisplayItems.Items.Add(lt1);
                        }
                    }
                }
            }
        }

        private void lbSave_Click(object sender, System.EventArgs e)
        {
            string content = "";
            string tmpContent = (string)this.txtContent.Text;
            int iSigned = tmpContent.IndexOf('+');
            if (iSigned > 0 || tmpContent.IndexOf('-') > 0)
            {
                tmpContent = tmpContent.Substring(1);
            }
            // Only the exact text "0" combined with the divide operator is refused. It shows an
            // alert and returns nothing to the opener.
            if (tmpContent == "0" && this.rd_operator.SelectedItem.Value == "/")
            {
                ltscript.Text = "alert('" + HRResource.GetResource(" 不符合运算规则，请重新输入数字！ ", "009019032820") + "');";
                return;
            }
            // The fields are number, operand value, operator and scope, each followed by a comma.
            // For example, typing 5, choosing a field whose value is OT, adding and using all rows
            // gives '5,OT,+,all,'.
            content = content + tmpContent + ",";

            content = content + this.drpDisplayItems.SelectedItem.Value + ",";

            content = content + this.rd_operator.SelectedItem.Value + ",";

            content = content + this.rd_selected.SelectedItem.Value + ",";

            // The string is placed inside single quotes in the emitted script and assigned before
            // window.close runs.
            ltscript.Text = "pageReturnValue='" + content + "';window.close();";
        }

        /// <summary>
        /// A fresh GUID key is used so repeated registrations never collide with a block already
        /// registered under the same key.
        /// </summary>
        private void showErrorInfo()
        {
            Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsgCloseWindow("warn", HRResource.GetResource("初始化辅助计算器失败！", "009019032821"), HRResource.GetResource("报表中没有可供计算的字段！", "009019032822")));
        }

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent must run here so Page_Load and the save handler are attached before
		/// the Load event fires.
		/// </summary>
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
			this.lbSave.Click += new System.EventHandler(this.lbSave_Click);
			this.Load += new System.EventHandler(this.Page_Load);
            this.btnOK.Text = HRResource.GetResource("确定", "009019027594");
            this.imgCancel.Text = HRResource.GetResource("取消", "009019027595");
		}
		#endregion
    }
}
