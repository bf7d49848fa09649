/*
 * Validates a formula posted as XML and replies with a short code string. Page_Load builds an
 * Operator from the request body with GetOperator and asks CheckFormula for a syntax result. Only
 * when that result is "1" and the formula type is 0, 1, 2, 65 or 70 does it run CheckItem, which
 * tests the items on the left and right side of the formula. Replies are "1" for success,
 * "0!position!message" for a syntax error, "-1!message" for an exception and "-11!message" for a
 * broken item rule.
 */
using System;
using System.Xml;
using System.Collections;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.FMSystem;

using Kingdee.GARTEDOR;
using Kingdee.ERP.HRMS.BusinessFacade.SAR; 

namespace HrWebUIV92.FormulaManage
{
    using Operator = Kingdee.GARTEDOR.Operator;
    /// <summary>
    /// FormulaData 的摘要说明。
    /// </summary>
    public class FormulaData : Kingdee.HR.Base.KDBasePage
    {
        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            PrepareResources(typeof(FormulaData));
            // Only flag "formula" triggers a check; any other flag leaves responseText empty, so
            // the reply body is empty.
            string flag = Request["flag"];
            string formulatype = "";
            if (Request["formulatype"] != null)
                formulatype = Request["formulatype"];
            // The body is parsed before the flag is looked at, so every request must carry an XML
            // body.
            Operator op = GetOperator();
            string responseText = "";
            string i = flag;
            if (i != null && i == "formula")
            {
                responseText = CheckFormula(op);
            }
            // Only a clean syntax pass reaches the item rules, so a "-11" reply never hides a
            // syntax error.
            if (responseText.Trim() == "1")
            {
                string strItemText = "";
                if (formulatype == "0" || formulatype == "1" || formulatype == "2" || formulatype == "70" || formulatype == "65")
                    strItemText = CheckItem(formulatype, op, flag);
                // An empty string from CheckItem means every item passed, so the "1" reply stands.
                if (strItemText.Length > 0)
                {
                    responseText = strItemText;
                }

            }


            // Clear drops anything rendered so far and End stops the page, so the reply holds
            // nothing but the code string.
            Response.Clear();
            Response.Write(responseText);
            Response.End();
        }


        /// <summary>
        /// Walks every item of the parsed formula and stops at the first one that breaks the rule
        /// for its side, returning "-11!" plus a localized message, or "" when all items pass. Left
        /// items are checked only for types 65 and 70, where they must be under leftroot. Right
        /// items must not be one of the fixed IDs in CheckAppraisalRightItem for types 0, 1 and 2,
        /// and must not be under leftroot for 65 and 70.
        /// </summary>
        private string CheckItem(string formulatype, Operator op, string flag)
        {
            string strItemText = "";
            string checkProjectProhibited = HRResource.GetResource("设置错误，左值项目不能包含右值项目！", "009039047925");
            string checkItemProhibited = HRResource.GetResource("设置错误，右值项目不能包含左值项目！", "009039047924");

            foreach (DictionaryEntry ds in op)
            {
                // Each entry's value is cast to Item, and the item's Name serves as its identifier
                // in the checks below.
                Item item = (Item)ds.Value;
                string ItemID = item.Name;
                if (item.LValue)
                {
                    if (formulatype == "70" || formulatype == "65")
                    {
                        if (CheckAttendanceInsuranceLeftItem(ItemID) == false)
                        {
                            strItemText = "-11!" + checkProjectProhibited;
                            break;
                        }
                    }
                    // Left items never reach the right-side checks below.
                    continue;
                }

                if (formulatype == "0" || formulatype == "1" || formulatype == "2") //rs
                {
                    if (CheckAppraisalRightItem(ItemID) == false)
                    {
                        strItemText = "-11!" + checkItemProhibited;
                        break;
                    }
                }

                // 考勤保险，右值项目不能包含左值项目
                if (formulatype == "70" || formulatype == "65")
                {
                    if (CheckAttendanceInsuranceLeftItem(ItemID) == true)
                    {
                        strItemText = "-11!" + checkItemProhibited;
                        break;
                    }
                }
            }
            return strItemText; ;
        }


        /// <summary>
        /// Case-insensitive substring test: "LeftRoot.A" and "x.leftroot" both count, "root" alone
        /// does not.
        /// </summary>
        private bool CheckAttendanceInsuranceLeftItem(string itemString)
        {
            if (itemString.ToLower().IndexOf("leftroot") == -1)
                return false;
            return true;
        }

        /// <summary>
        /// Returns false when the item ID matches one of three fixed IDs, ignoring case; every
        /// other item is allowed.
        /// </summary>
        private bool CheckAppraisalRightItem(string itemString)
        {
            if ("B9B20928-5B0C-4A95-8AA6-3C1EDFDE6D18" == itemString.ToUpper())
                return false;
            if ("02E2BBA7-27A5-477C-A7F5-5BE5D2E4238D" == itemString.ToUpper())
                return false;
            if ("06A9F0A0-D24B-41A8-B0C6-73340D3EE692" == itemString.ToUpper())
                return false;
            return true;
        }

        /// <summary>
        /// Reads the whole request body as XML and uses the root element's text as the formula. It
        /// undoes three escapes: "|n" becomes a line feed, "|r" a carriage return and "@" a plus
        /// sign. For example, "a@b|n" becomes "a+b" followed by a newline.
        /// </summary>
        private Operator GetOperator()
        {
            XmlDocument xd = new XmlDocument();
            // With no resolver, external entities or DTDs referenced by the posted XML are not
            // fetched.
            xd.XmlResolver = null;
            xd.Load(Request.InputStream);
            string formula = xd.DocumentElement.InnerText;
            formula = formula.Replace("|n", "\n");
            formula = formula.Replace("|r", "\r");
            formula = formula.Replace("@", "+");
            Operator op = new Operator();
            op.Formula = formula;
            return op;
        }

        /// <summary>
        /// Maps the syntax check onto the reply codes; an exception from the checker becomes "-1!"
        /// with its message instead of failing the request.
        /// </summary>
        private string CheckFormula(Operator op)
        {
            string result = "";
            try
            {
                if (op.SyntaxCheck())
                {
                    result = "1";
                }
                else
                {
                    // Position and message are joined with "!" so the client can split the reply
                    // on that character.
                    result = "0!" + op.ErrorPos + "!" + op.SyntaxError.Message;
                }
            }
            catch (Exception ex)
            {
                result = "-1!" + ex.Message;
            }
            return result;
        }

        #region Web Form Designer generated code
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
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

    }
}
