/*
 * Reorders one organizational unit among its siblings in the same framework. Five checkboxes and
 * two step boxes pick the move; each checkbox handler clears the other four, and GetMoveType maps
 * the combination to a number from 1 to 8. imgBtnSure_Click loads the unit from the unitid query
 * parameter, reads its level's rows and rejects moves past either end. It then reorders through
 * ChangeOrderCode, one call per adjacent swap, planning longer moves from the single table read at
 * the start. Success closes the window through script in ltscript, and rejections write an alert.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;

namespace Kingdee.ERP.HRMS.WebUI.OrganizationalManage
{
    /// <summary>
    /// Summary description for ChooseTeamMoveType.
    /// </summary>
    public class ChooseTeamMoveType : KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_cancel_1;
        protected System.Web.UI.WebControls.CheckBox cbxMovePrev;
        protected System.Web.UI.WebControls.CheckBox cbxMoveNext;
        protected System.Web.UI.WebControls.CheckBox cbxMoveTop;
        protected System.Web.UI.WebControls.CheckBox cbxMoveBottom;
        protected System.Web.UI.WebControls.TextBox txtPrevStep;
        protected System.Web.UI.WebControls.TextBox txtNextStep;
        protected System.Web.UI.WebControls.CheckBox cbxMoveStep;
        protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
        protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator2;
        protected System.Web.UI.WebControls.Literal ltscript;

        #region Web Form Designer generated code
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.cbxMoveStep.CheckedChanged += new System.EventHandler(this.cbxMoveStep_CheckedChanged);
            this.cbxMovePrev.CheckedChanged += new System.EventHandler(this.cbxMovePrev_CheckedChanged);
            this.cbxMoveNext.CheckedChanged += new System.EventHandler(this.cbxMoveNext_CheckedChanged);
            this.cbxMoveTop.CheckedChanged += new System.EventHandler(this.cbxMoveTop_CheckedChanged);
            this.cbxMoveBottom.CheckedChanged += new System.EventHandler(this.cbxMoveBottom_CheckedChanged);
            this.imgBtnSure.Click += new System.EventHandler(this.imgBtnSure_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            this.btn_cancel_1.Text = HRResource.GetResource("取消", "009019027595");
            this.imgBtnSure.Text = HRResource.GetResource("确定", "009019027594");
        }
        #endregion

        /// <summary>
        /// Filled from the current unit at the start of each confirm click; each request gets a new
        /// page instance, so these carry nothing between postbacks.
        /// </summary>
        private System.Guid m_unitid;
        private int m_orderCodeLength;
        private string m_code = null;
        private string m_orderCode = null;
        /// <summary>
        /// Alert script built for the latest rejection and written straight to the response.
        /// </summary>
        private string m_warnMsg;

        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;

        /// <summary>
        /// Move type from GetMoveType: 1 step box only, 2 up one, 3 down one, 4 to top, 5 to
        /// bottom, 6 up by txtPrevStep, 7 down by txtNextStep, 8 any other combination.
        /// </summary>
        private int m_type;

        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(ChooseTeamMoveType));

            // Both validators share the integer-input message, and it is set on every request,
            // postbacks included.
            this.RegularExpressionValidator1.ErrorMessage = HRResource.GetResource("输入有误，须为整数！", "009019029483");
            this.RegularExpressionValidator2.ErrorMessage = HRResource.GetResource("输入有误，须为整数！", "009019029483");
        }

        private void imgBtnSure_Click(object sender, System.EventArgs e)
        {
            System.Data.DataTable myDataTable;
            int i, k;
            int currentIndex = 0;
            // The Guid constructor throws when unitid is missing or malformed, before anything is
            // changed.
            m_unitid = new System.Guid(Request.QueryString["unitid"]);
            OrganizationalUnit currentUnit = OrganizationalUnit.GetOrganizationalUnit(m_unitid);
            m_orderCodeLength = currentUnit.OrderCode.Length;
            m_orderCode = currentUnit.OrderCode;
            m_code = currentUnit.Code;
            System.Guid frameworkID = currentUnit.Framework.ID;
            System.String CurrentCode = currentUnit.Code;
            System.String DestOrderCode = "";
            System.String DestCode = "";
            System.String MoveCode;
            System.String MoveOrderCode;
            m_type = GetMoveType();
            if (m_type == 1)
            {
                // Type 1 hands the unit to MoveOrganizationalUnit.aspx with msg set to
                // "<unitid>~0" instead of reordering here.
                string sURL = "MoveOrganizationalUnit.aspx?msg=" + m_unitid + "~0";
                Response.Redirect(sURL);
                return;
            }
            if (m_type == 8)
            {
                m_warnMsg = "<script>alert(\"" + HRResource.GetResource("您的选择有误，请重新选择！", "009019029484") + "\");</script>";
                Response.Write(m_warnMsg);
                return;
            }
            // A step of "0" in either box means nothing to do: the window closes without any call
            // to ChangeOrderCode.
            if (this.txtNextStep.Text == "0" || this.txtPrevStep.Text == "0")
            {
                WindowClose();
                return;
            }
            // The code treats the row order of this table as the display order, and every index
            // below refers to it.
            myDataTable = OrganizationalUnit.GetLevelNodeRecord(frameworkID, CurrentCode);
            if (myDataTable.Rows.Count <= 1)
            {
                m_warnMsg = "<script>alert(\"" + HRResource.GetResource("同级只有一个节点，不能平级移动！", "009019029490") + "\");</script>";
                Response.Write(m_warnMsg);
                return;
            }
            // Finds the current unit's position by matching its Code.
            for (i = 0; i < myDataTable.Rows.Count; i++)
            {
                if (myDataTable.Rows[i]["Code"].ToString() == CurrentCode)
                {
                    currentIndex = i;
                    break;
                }
            }
            // End checks: types 2 and 4 stop at index 0, and types 3 and 5 stop at the last index,
            // each with its own message.
            if (currentIndex == 0 && m_type == 2)
            {
                m_warnMsg = "<script>alert(\"" + HRResource.GetResource("该节点在最顶端，不能上移！", "009019029469") + "\");</script>";
                Response.Write(m_warnMsg);
                return;
            }
            if (currentIndex == 0 && m_type == 4)
            {
                m_warnMsg = "<script>alert(\"" + HRResource.GetResource("该节点已经在最顶端！", "009019029470") + "\");</script>";
                Response.Write(m_warnMsg);
                return;
            }
            if (currentIndex == myDataTable.Rows.Count - 1 && m_type == 3)
            {
                m_warnMsg = "<script>alert(\"" + HRResource.GetResource("该节点在最底端，不能下移！", "009019029471") + "\");</script>";
                Response.Write(m_warnMsg);
                return;
            }
            if (currentIndex == myDataTable.Rows.Count - 1 && m_type == 5)
            {
                m_warnMsg = "<script>alert(\"" + HRResource.GetResource("该节点已经在最底端！", "009019029468") + "\");</script>";
                Response.Write(m_warnMsg);
                return;
            }
            switch (m_type)
            {
                case 2://上移
                    // A one-step move is a single ChangeOrderCode call pairing the unit with the
                    // row above; type 3 does the same with the row below.
                    k = currentIndex - 1;
                    DestOrderCode = myDataTable.Rows[k]["OrderCode"].ToString();
                    DestCode = myDataTable.Rows[k]["Code"].ToString();
                    OrganizationalUnit.ChangeOrderCode(frameworkID, m_code, m_orderCode,
                        DestCode, DestOrderCode);
                    WindowClose();
                    break;
                case 3://下移
                    k = currentIndex + 1;
                    DestOrderCode = myDataTable.Rows[k]["OrderCode"].ToString();
                    DestCode = myDataTable.Rows[k]["Code"].ToString();
                    OrganizationalUnit.ChangeOrderCode(frameworkID, m_code, m_orderCode,
                        DestCode, DestOrderCode);
                    WindowClose();
                    break;
                case 4://移动到最顶端
                    k = 0;
                    // Repeated adjacent calls walk the unit upward. The table is not read again,
                    // so step m takes the unit's order code from row currentIndex-m, the slot
                    // reached on the previous step, while its Code stays that of row currentIndex.
                    // Example: currentIndex 3 gives three calls against rows 2, 1 and 0, using the
                    // order codes of rows 3, 2 and 1.
                    for (int m = 0; m < currentIndex - k; m++)
                    {
                        DestOrderCode = myDataTable.Rows[currentIndex - m - 1]["OrderCode"].ToString();
                        DestCode = myDataTable.Rows[currentIndex - m - 1]["Code"].ToString();
                        MoveCode = myDataTable.Rows[currentIndex]["Code"].ToString();
                        MoveOrderCode = myDataTable.Rows[currentIndex - m]["OrderCode"].ToString();
                        OrganizationalUnit.ChangeOrderCode(frameworkID, MoveCode, MoveOrderCode,
                            DestCode, DestOrderCode);
                    }
                    WindowClose();
                    break;
                case 5://移动到最底端
                    k = myDataTable.Rows.Count - 1;
                    // Mirror of the move to the top: with 5 rows and currentIndex 1, k is 4, and
                    // three calls pair the order codes of rows 1, 2 and 3 with rows 2, 3 and 4.
                    for (int m = 0; m < k - currentIndex; m++)
                    {
                        DestOrderCode = myDataTable.Rows[currentIndex + m + 1]["OrderCode"].ToString();
                        DestCode = myDataTable.Rows[currentIndex + m + 1]["Code"].ToString();
                        MoveCode = myDataTable.Rows[currentIndex]["Code"].ToString();
                        MoveOrderCode = myDataTable.Rows[currentIndex + m]["OrderCode"].ToString();
                        OrganizationalUnit.ChangeOrderCode(frameworkID, MoveCode, MoveOrderCode,
                            DestCode, DestOrderCode);
                    }
                    WindowClose();
                    break;
                case 6:
                    {
                        // Example: currentIndex 2 and a step of 3 give k = -1, so only the alert
                        // is written; a step of 2 runs two calls, against rows 1 and 0.
                        int upLevel = int.Parse(this.txtPrevStep.Text);
                        k = currentIndex - upLevel;
                        if (k < 0)
                        {
                            m_warnMsg = "<script>alert(\"" + HRResource.GetResource("目前该节点不能上移", "009019029465") + this.txtPrevStep.Text
                                + HRResource.GetResource("级！", "009019029466") + "\");</script>";
                            Response.Write(m_warnMsg);
                        }
                        else
                        {
                            for (int m = 0; m < int.Parse(this.txtPrevStep.Text); m++)
                            {
                                DestOrderCode = myDataTable.Rows[currentIndex - m - 1]["OrderCode"].ToString();
                                DestCode = myDataTable.Rows[currentIndex - m - 1]["Code"].ToString();
                                MoveCode = myDataTable.Rows[currentIndex]["Code"].ToString();
                                MoveOrderCode = myDataTable.Rows[currentIndex - m]["OrderCode"].ToString();
                                OrganizationalUnit.ChangeOrderCode(frameworkID, MoveCode, MoveOrderCode,
                                    DestCode, DestOrderCode);
                            }
                            WindowClose();
                        }
                    }
                    break;
                case 7:
                    {
                        // Example: 4 rows, currentIndex 1 and a step of 3 give k = 4, past the
                        // last index 3, so only the alert is written; a step of 2 runs calls
                        // against rows 2 and 3.
                        int downLevel = int.Parse(this.txtNextStep.Text);
                        k = currentIndex + downLevel;
                        if (k > myDataTable.Rows.Count - 1)
                        {
                            m_warnMsg = "<script>alert(\"" + HRResource.GetResource("目前该节点不能下移", "009019029467") + this.txtNextStep.Text
                                + HRResource.GetResource("级！", "009019029466") + "\");</script>";
                            Response.Write(m_warnMsg);
                        }
                        else
                        {
                            for (int m = 0; m < int.Parse(this.txtNextStep.Text); m++)
                            {
                                DestOrderCode = myDataTable.Rows[currentIndex + m + 1]["OrderCode"].ToString();
                                DestCode = myDataTable.Rows[currentIndex + m + 1]["Code"].ToString();
                                MoveCode = myDataTable.Rows[currentIndex]["Code"].ToString();
                                MoveOrderCode = myDataTable.Rows[currentIndex + m]["OrderCode"].ToString();
                                OrganizationalUnit.ChangeOrderCode(frameworkID, MoveCode, MoveOrderCode,
                                    DestCode, DestOrderCode);
                            }
                            WindowClose();
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        private int GetMoveType()
        {
            // Each branch needs exactly one selection with everything else off: either one
            // checkbox with both text boxes empty, or no checkbox with exactly one text box
            // filled. Any other mix, including nothing chosen, falls through to 8.
            if (this.cbxMoveStep.Checked == true && this.cbxMoveBottom.Checked == false &&
                this.cbxMoveNext.Checked == false && this.cbxMovePrev.Checked == false &&
                this.cbxMoveTop.Checked == false && this.txtNextStep.Text == "" && this.txtPrevStep.Text == "")
            {
                // Type 1 writes this alert, and the click handler then redirects.
                m_warnMsg = "<script>alert(\"" + HRResource.GetResource("本功能稍后提供！", "009019029491") + "\");</script>";
                Response.Write(m_warnMsg);
                return 1;
            }
            else if (this.cbxMoveStep.Checked == false && this.cbxMoveBottom.Checked == false &&
                this.cbxMoveNext.Checked == false && this.cbxMovePrev.Checked == true &&
                this.cbxMoveTop.Checked == false && this.txtNextStep.Text == "" && this.txtPrevStep.Text == "")
                return 2;
            else if (this.cbxMoveStep.Checked == false && this.cbxMoveBottom.Checked == false &&
               this.cbxMoveNext.Checked == true && this.cbxMovePrev.Checked == false &&
               this.cbxMoveTop.Checked == false && this.txtNextStep.Text == "" && this.txtPrevStep.Text == "")
                return 3;
            else if (this.cbxMoveStep.Checked == false && this.cbxMoveBottom.Checked == false &&
               this.cbxMoveNext.Checked == false && this.cbxMovePrev.Checked == false &&
               this.cbxMoveTop.Checked == true && this.txtNextStep.Text == "" && this.txtPrevStep.Text == "")
                return 4;
            else if (this.cbxMoveStep.Checked == false && this.cbxMoveBottom.Checked == true &&
               this.cbxMoveNext.Checked == false && this.cbxMovePrev.Checked == false &&
               this.cbxMoveTop.Checked == false && this.txtNextStep.Text == "" && this.txtPrevStep.Text == "")
                return 5;
            else if (this.cbxMoveStep.Checked == false && this.cbxMoveBottom.Checked == false &&
               this.cbxMoveNext.Checked == false && this.cbxMovePrev.Checked == false &&
               this.cbxMoveTop.Checked == false && this.txtNextStep.Text == "" && this.txtPrevStep.Text != "")
                return 6;
            else if (this.cbxMoveStep.Checked == false && this.cbxMoveBottom.Checked == false &&
               this.cbxMoveNext.Checked == false && this.cbxMovePrev.Checked == false &&
               this.cbxMoveTop.Checked == false && this.txtNextStep.Text != "" && this.txtPrevStep.Text == "")
                return 7;
            return 8;
        }

        /// <summary>
        /// 关闭窗口
        /// </summary>
        private void WindowClose()
        {
            // Sets m_dictReturn to true and closes the dialog; called after a completed move, or
            // when a step of 0 asks for none.
            ltscript.Text = "m_dictReturn = true;window.close();";
        }
        /// <summary>
        /// Together the five handlers keep at most one checkbox checked after a postback. They
        /// leave the text boxes alone, so a checked box with a step entered still makes GetMoveType
        /// return 8.
        /// </summary>
        private void cbxMoveStep_CheckedChanged(object sender, System.EventArgs e)
        {
            this.cbxMovePrev.Checked = false;
            this.cbxMoveNext.Checked = false;
            this.cbxMoveBottom.Checked = false;
            this.cbxMoveTop.Checked = false;
        }

        private void cbxMovePrev_CheckedChanged(object sender, System.EventArgs e)
        {
            this.cbxMoveStep.Checked = false;
            this.cbxMoveNext.Checked = false;
            this.cbxMoveBottom.Checked = false;
            this.cbxMoveTop.Checked = false;
        }

        private void cbxMoveNext_CheckedChanged(object sender, System.EventArgs e)
        {
            this.cbxMoveStep.Checked = false;
            this.cbxMovePrev.Checked = false;
            this.cbxMoveBottom.Checked = false;
            this.cbxMoveTop.Checked = false;
        }

        private void cbxMoveTop_CheckedChanged(object sender, System.EventArgs e)
        {
            this.cbxMoveStep.Checked = false;
            this.cbxMovePrev.Checked = false;
            this.cbxMoveNext.Checked = false;
            this.cbxMoveBottom.Checked = false;
        }

        private void cbxMoveBottom_CheckedChanged(object sender, System.EventArgs e)
        {
            this.cbxMoveStep.Checked = false;
            this.cbxMovePrev.Checked = false;
            this.cbxMoveNext.Checked = false;
            this.cbxMoveTop.Checked = false;
        }
    }
}
