/*
 * A filter panel that selects employees by status through four check boxes, with an optional
 * look-back span made of a number and a unit (days, months or years). Its state travels as the
 * comma-separated string "onPosition,resignation,retirement,outPosition,span,unitIndex", which
 * GetAdvanceTabValue writes and SetAdvanceTabValue reads. GetAdvanceSQL turns that same string
 * into a WHERE fragment on HM_Employees. Unchecking every box clears the span through the shared
 * CheckedChanged handler, and CheckData rejects a span when no status is chosen.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Kingdee.K3.Controls;
using Kingdee.K3.Core.MFC.Permission;
using System.Linq;
using Kingdee.K3.HR.ClientCommon.ReportCase;
using Kingdee.K3.HR.Common;

namespace Kingdee.K3.HR.ClientCommon.UserControls
{
    using Kingdee.K3.HR.Common.Resource;
    using Environment = Kingdee.K3.HR.Common.Environment;

    public partial class EmployeeAdvanceFilter : DevExpress.XtraEditors.XtraUserControl, IAdvanceTab
    {
        public EmployeeAdvanceFilter()
        {
            InitializeComponent();
        }

        /// <summary>
        /// True when none of the four status boxes is checked; both CheckData and the checkbox
        /// handler rely on it.
        /// </summary>
        private bool IsSelectNOPositionType()
        {
            return !chkOnPosition.Checked && !chkOutPosition.Checked && !chkRetirement.Checked && !chkResignation.Checked;
        }

        #region IAdvanceTab 成员

        public void SetAdvanceTabValue(string strAdvanceTabValue, bool isDefaultCase)
        {
            try
            {
                // Fields are read in the fixed order written by GetAdvanceTabValue. For example,
                // "1,0,0,0,30,1" checks only on-position, sets the span to 30 and selects unit
                // index 1. A string with too few fields throws, and the outer catch keeps whatever
                // was set before the failure.
                string[] strArray_Value = strAdvanceTabValue.Split(',');
                int ipos = 0;
                // Any value other than "1" unchecks the box.
                chkOnPosition.Checked = strArray_Value[ipos++].Equals("1");
                chkResignation.Checked = strArray_Value[ipos++].Equals("1");
                chkRetirement.Checked = strArray_Value[ipos++].Equals("1");
                chkOutPosition.Checked = strArray_Value[ipos++].Equals("1");
                txtTimeSpan.Text = strArray_Value[ipos++];
                try
                {
                    // A missing or non-numeric unit falls back to index 0.
                    cmbTimeUnit.SelectedIndex = Convert.ToInt32(strArray_Value[ipos++]);
                }
                catch
                {
                    cmbTimeUnit.SelectedIndex = 0;
                }
            }
            catch { }
        }

        public string GetAdvanceTabValue()
        {
            StringBuilder sb = new StringBuilder();
            string field = chkOnPosition.Checked ? "1," : "0,";
            sb.Append(field);
            field = chkResignation.Checked ? "1," : "0,";
            sb.Append(field);
            field = chkRetirement.Checked ? "1," : "0,";
            sb.Append(field);
            field = chkOutPosition.Checked ? "1," : "0,";
            sb.Append(field);
            try
            {
                // Parsing and re-printing normalises the text, so " 030 " is stored as "30". Text
                // that is not an integer becomes an empty field, giving for example "1,0,0,0,,0".
                field = Convert.ToInt32(txtTimeSpan.Text.Trim()).ToString();
            }
            catch
            {
                field = string.Empty;
            }
            sb.Append(field + ",");
            sb.Append(cmbTimeUnit.SelectedIndex);
            return sb.ToString();
        }

        /// <summary>
        /// 检查输入数据的有效性
        /// </summary>
        /// <returns>错误返回错误信息,正确返回string.empty</returns>
        public string CheckData()
        {
            string rpid = string.Empty;
            // Returns an empty string when the input is valid. A span with no status selected is
            // rejected, because GetAdvanceSQL applies the span only per status.
            if (txtTimeSpan.Text.Trim().Length > 0 && IsSelectNOPositionType())
            {
                rpid = ResManager.LoadKDString("时间范围不为空，请选择对应的一个或多个职员类型!", "005034015224", SubSystemType.HR);
                txtTimeSpan.Focus();
            }
            return rpid;
        }

        public string GetAdvanceTabData()
        {
            return GetAdvanceTabValue();
        }

        #endregion

        /// <summary>
        /// Clears every editor in the table, which also fires the checkbox handler and empties the
        /// span, then restores the defaults: first unit and on-position checked.
        /// </summary>
        public void Reset()
        {
            foreach (Control cc in tlpSetting.Controls)
            {
                if (cc is DevExpress.XtraEditors.CheckEdit)
                {
                    (cc as DevExpress.XtraEditors.CheckEdit).Checked = false;
                }
                else if (cc is DevExpress.XtraEditors.BaseEdit)
                {
                    (cc as DevExpress.XtraEditors.BaseEdit).EditValue = null;
                }
            }
            cmbTimeUnit.SelectedIndex = 0;
            chkOnPosition.Checked = true;
        }

        /// <summary>
        /// 获取人员高级筛选对应SQL
        /// </summary>
        /// <param name="advanceString"></param>
        /// <returns></returns>
        public static string GetAdvanceSQL(string advanceString)
        {
            // Builds the WHERE fragment from a GetAdvanceTabValue string. For example,
            // "1,1,0,0,30,0" gives " 1 = 2  OR  HM_Employees.Status = 1  OR ( HM_Employees.Status
            // = 2 and HM_Employees.DimissionTime >= '<server date minus 30 days>' )".
            string stringWhere = string.Empty;
            try
            {
                string[] strArray_Value = advanceString.Split(',');

                string rtn = string.Empty;
                // The cutoff counts back from the server's date at midnight, not from the client
                // clock.
                DateTime thattime = KDDateTime.ServerDateTime.Date;
                string dt = "1900-01-10 ";
                int index;
                try
                {
                    // An empty or non-numeric span or unit throws here and sets index to -1, so
                    // every status clause is then built without a date condition.
                    index = Convert.ToInt32(strArray_Value[4]);
                    int timeIndex = Convert.ToInt32(strArray_Value[5]);
                    // A negative span skips the date shift. An unknown unit index leaves the
                    // cutoff at today.
                    if (index >= 0)
                    {
                        switch (timeIndex)
                        {
                            case 0:     // 天
                                thattime = thattime.AddDays(-1 * index);
                                break;
                            case 1:     // 月
                                thattime = thattime.AddMonths(-1 * index);
                                break;
                            case 2:     // 年
                                thattime = thattime.AddYears(-1 * index);
                                break;
                        }

                        // The cutoff is clamped to the environment's date bounds. A shift too
                        // large for DateTime throws before this point and ends in the catch with
                        // index -1.
                        if (thattime < Environment.MINDATE)
                        {
                            thattime = Environment.MINDATE;
                        }

                        if (thattime > Environment.MAXDATE)
                        {
                            thattime = Environment.MAXDATE;
                        }

                        dt = DateTimeUtil.ToDateTimeString(thattime);
                    }
                }
                catch
                {
                    index = -1;
                }

                // Status 1 never gets a date condition. Statuses 2, 3 and 4 each compare their own
                // date column with the cutoff.
                if (strArray_Value[0].Equals("1"))
                {
                    rtn = " HM_Employees.Status = 1 ";
                    stringWhere += " OR " + rtn;
                }
                if (strArray_Value[1].Equals("1"))
                {
                    rtn = " HM_Employees.Status = 2 ";
                    if (index >= 0)
                    {
                        // The cutoff is inserted as a quoted string literal in the SQL text.
                        rtn = string.Format("( {0} and HM_Employees.DimissionTime >= '{1}' )", rtn, dt);
                    }
                    stringWhere += " OR " + rtn;
                }

                if (strArray_Value[2].Equals("1"))
                {
                    rtn = " HM_Employees.Status = 3 ";
                    if (index >= 0)
                    {
                        rtn = string.Format("( {0} and HM_Employees.RetirementDate >= '{1}' )", rtn, dt);
                    }
                    stringWhere += " OR " + rtn;
                }
                if (strArray_Value[3].Equals("1"))
                {
                    rtn = " HM_Employees.Status = 4 ";
                    if (index >= 0)
                    {
                        rtn = string.Format("( {0} and HM_Employees.FUnPostDate >= '{1}' )", rtn, dt);
                    }
                    stringWhere += " OR " + rtn;
                }
                // The leading " 1 = 2 " lets every clause start with OR without changing the
                // result. When no box is checked, " 1 = 1 " matches every employee.
                if (stringWhere.Length == 0)
                {
                    stringWhere = " 1 = 1 ";
                }
                else
                {
                    stringWhere = " 1 = 2 " + stringWhere;
                }
            }
            catch
            {
                // Any other failure, such as fewer than four fields, also yields a condition that
                // matches every employee.
                stringWhere = "  1 = 1  ";
            }

            return stringWhere;
        }

        /// <summary>
        /// Shared by all four status boxes: once none is checked, the span is cleared so that
        /// CheckData has nothing to reject.
        /// </summary>
        private void chkinPosition_CheckedChanged(object sender, EventArgs e)
        {
            if (IsSelectNOPositionType())
            {
                txtTimeSpan.Text = string.Empty;
            }
        }
    }
}
