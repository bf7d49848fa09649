/*
 * Sends a hiring notice about chosen applicants to chosen recipients through the internal message
 * system. The comma-separated ItemsID value names the applicants; GetDatasource loads those inside
 * the user's permitted unit ranges, binds them to the grid and writes a subject fragment and
 * message body into two hidden fields. Candidate recipients are REC_TRM_Jury rows of FType 2,
 * listed by user ID in hireAssigner. The arrow buttons move them to SelectedAssigner, and the add
 * and delete handlers change jury rows and then rebuild the list. lbSure sends one message per
 * selected recipient.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
using Kingdee.ERP.HRMS.BusinessEntity.RCSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UnitedData;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.SystemSetting;
using Kingdee.ERP.HRMS.BusinessEntity.SalarySystem;
using Kingdee.ERP.HRMS.Human;
using System.Data.OleDb;
using DataAccess;
using Kingdee.ERP.HRMS.Data.DataBuilder;

namespace HrWebUIV92.RCManage
{
    /// <summary>
    /// HireNoticeToOthers 的摘要说明。
    /// </summary>
    public class HireNoticeToOthers : Kingdee.HR.Base.KDBasePage
    {
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
        protected System.Web.UI.WebControls.Literal ltscript;

        protected System.Web.UI.WebControls.ListBox hireAssigner;
        protected System.Web.UI.WebControls.ImageButton imgBtnRight;
        protected System.Web.UI.WebControls.ImageButton imgBtnLeft;
        protected System.Web.UI.WebControls.ListBox SelectedAssigner;
        protected System.Web.UI.WebControls.TextBox txtMessBody;
        protected System.Web.UI.WebControls.ImageButton imgBtnDelEmployee;
        protected System.Web.UI.WebControls.LinkButton lbAddEmployee;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSelectedEmloyee;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdMessTitle;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdMessBody;

        /// <summary>
        /// Raw ItemsID value, a comma-separated list of applicant IDs, set on every request before
        /// any event handler runs.
        /// </summary>
        protected string itemid;
        /// <summary>
        /// Both are filled by GetDatasource: hirenames holds at most six comma-joined names plus a
        /// count suffix, and hiremessbody one text block per applicant.
        /// </summary>
        protected string hirenames;
        protected string hiremessbody;


        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;
        protected System.Web.UI.WebControls.LinkButton lbSure;


        /// <summary>
        /// Called only on the first request; ImageUrl is kept in view state across postbacks.
        /// </summary>
        private void InitialServerImg()
        {
            imgBtnDelEmployee.ImageUrl = "../" + base.ImagePackURL + "/btn_delete_a1.gif";
            imgBtnRight.ImageUrl = "../" + base.ImagePackURL + "/btn_right_1.gif";
            imgBtnLeft.ImageUrl = "../" + base.ImagePackURL + "/btn_left_1.gif";
        }
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(HireNoticeToOthers), true);

            // Cleared on every request so the alert script written by lbSure_Click is sent only in
            // the response to that click and not replayed on later postbacks.
            ltscript.Text = "";

            // A missing or empty ItemsID aborts every request, postbacks included, with a plain
            // exception.
            if (Request["ItemsID"] == null || Request["ItemsID"] == string.Empty)
            {
                throw new Exception("the selectedIds is null");
            }

            itemid = Request["ItemsID"];
            if (!IsPostBack)
            {
                InitialServerImg();
                txtMessBody.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("您好，现有下列人员已经确认要录用入职，请做好有关准备。", "009039046778");
                dgItemList.ShowKDGridFooter = false;
                dgItemList.RegisteRequireGenerateAttribute("persontype", "IdentityTypeCode");
                dgItemList.DataBind();
                Init_HireAssigner();
                // hdMessBody.Value is written only by GetDatasource, so the applicant list is
                // appended to the greeting only if the grid binding above has run it; the four
                // spaces indent the first line.
                txtMessBody.Text = "    " + txtMessBody.Text + hdMessBody.Value;
            }
        }

        /// <summary>
        /// Rebuilds hireAssigner, leaving out users already in SelectedAssigner. Each user ID is
        /// quoted with embedded quotes doubled, so selected IDs u1 and u2 give 'u1','u2' for the
        /// NOT IN clause; with nothing selected no exclusion is added.
        /// </summary>
        protected void Init_HireAssigner()
        {
            string exceptIDs = string.Empty;
            for (int i = 0; i < SelectedAssigner.Items.Count; i++)
            {
                if (exceptIDs != string.Empty)
                {
                    exceptIDs = exceptIDs + ",";
                }

                exceptIDs = exceptIDs + "'" + SelectedAssigner.Items[i].Value.Replace("'", "''") + "'";
            }

            DataTable dt ;
            // Candidates are FType 2 jury rows whose employee has Status 1, a user account, a
            // primary position that is not deleted, and a unit with StatusID 1; anyone failing one
            // of these never appears.
            string strSql = @"SELECT A.EM_ID,U.ID AS UserID,B.Name,D.Name As PName,E.Name As UName 
                                FROM REC_TRM_Jury A
							        INNER JOIN HM_Employees B ON A.EM_ID = B.EM_ID AND B.Status = 1
                                    INNER JOIN HRMS_Users U ON U.FEmpID = B.EM_ID
							        INNER JOIN Org_Position_Employee C ON B.EM_ID = C.EmID AND C.IsPrimary = 1
							        INNER JOIN ORG_Position D ON C.PositionID = D.ID AND D.IsDelete = 0
							        INNER JOIN ORG_Unit E ON D.UnitID = E.ID AND E.StatusID = 1
						        WHERE A.FType = 2";
            if (exceptIDs != string.Empty)
            {
                strSql = strSql + " AND U.ID NOT IN(" + exceptIDs + ")";
            }
            Kingdee.ERP.HRMS.Data.DbUtils.RunSelectCommand(strSql, out dt);
            // Cleared before refilling so repeated calls after add, delete or first load do not
            // duplicate entries.
            hireAssigner.Items.Clear();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow dr = dt.Rows[i];
                // Each entry reads Name(unit, separator resource, position) and its value is the
                // user ID, not the employee ID; imgBtnDelEmployee_Click and lbSure_Click rely on
                // that.
                string itemText = dr["Name"].ToString() + "(" + dr["UName"].ToString() + Kingdee.ERP.HRMS.Common.HRResource.GetResource("—", "009039046776") + dr["PName"].ToString() + ")";
                hireAssigner.Items.Add(new ListItem(itemText, dr["UserID"].ToString()));
            }
        }

        /// <summary>
        /// Loads the applicants named in itemid that have status 9 or 10 and lie in the user's
        /// permitted unit ranges for the given function, ordered by unit code, then position code.
        /// </summary>
        protected DataTable GetDatasource()
        {
            Guid functionId = new Guid("3f636713-ee3a-4c27-9a26-aaf350d65ea2");
            string[] targetRanges = WebUtils.GetUserPermissionRanges(functionId);
            // Turns the comma list into a quoted IN list: a,b becomes 'a','b'. Embedded single
            // quotes are doubled before the commas are replaced.
            string applicantIDs = "'" + itemid.ToString().Replace("'", "''").Replace(",", "','") + "'";

            string strSql = "";
            string authorCondition = string.Empty;

            // Range codes become unit-code prefix tests joined by OR. Ranges 01 and 0203 give and
            // (A.UnitCode like '01%' or A.UnitCode like '0203%' ); with no ranges the condition
            // stays empty and no unit restriction applies.
            for (int i = 0; i < targetRanges.Length; i++)
            {
                if (i == 0)
                {
                    authorCondition = authorCondition + " and (A.UnitCode like '" + targetRanges[i] + "%' ";
                }
                else
                {
                    authorCondition = authorCondition + " or A.UnitCode like '" + targetRanges[i] + "%' ";
                }
            }
            if (targetRanges.Length > 0)
            {
                authorCondition += ") ";
            }

            DataTable dt;
            strSql = @"SELECT 
						A.ApplicantID,A.IdentityTypeCode,A.Applicantname,B.ApplicantName,A.PositionName,A.UnitFullName,A.ToPositionDate,B.UniqueNumber,
						Contact = B.HomeTel+'  '+B.Mobile+'  '+B.OfficeTel+'  '+B.Email,Tel=B.HomeTel+'  '+B.Mobile+'  '+B.OfficeTel,B.Email
						FROM V_RECReport_Type0 A LEFT JOIN REC_BaseInfo B ON A.ApplicantID = B.ApplicantID 
						WHERE (A.Status = '9' OR A.Status = '10')"
            + authorCondition
            + " AND A.ApplicantID in(" + applicantIDs + ") ORDER by A.UnitCode,A.PositionCode";

            Kingdee.ERP.HRMS.Data.DbUtils.RunSelectCommand(strSql, out dt);
            #region 被录用人员名单
            hirenames = "";
            hiremessbody = "";
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                if (i < 6)
                {
                    if (hirenames != "")
                    {
                        hirenames += ",";
                    }
                    hirenames += dt.Rows[i]["ApplicantName"].ToString();
                }
                hiremessbody += "\n\n" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("被录用人员名单：", "009039046781") + "\n―――――――――――――――――――――";
                hiremessbody += "\n" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("姓名：", "009039046782") + dt.Rows[i]["ApplicantName"];
                hiremessbody += "\n" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("入职部门：", "009039046783") + dt.Rows[i]["UnitFullName"];
                hiremessbody += "\n" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("入职职位：", "009039046784") + dt.Rows[i]["PositionName"];
                // Removing the " 0:00:00" suffix shows only the date when the value's string form
                // ends that way; other times pass through unchanged.
                hiremessbody += "\n" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("预计到职日期：", "009039046785") + dt.Rows[i]["ToPositionDate"].ToString().Replace(" 0:00:00", "");
                hiremessbody += "\n" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("联系电话：", "009039046762") + dt.Rows[i]["Tel"];
                hiremessbody += "\n" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("E-mail：", "009039046786") + dt.Rows[i]["Email"] + "\r\n";
            }
            // With more than six rows, resource text and the total count in parentheses follow the
            // six names, so eight applicants show six names and then 8.
            if (dt.Rows.Count > 6)
            {
                hirenames = hirenames + Kingdee.ERP.HRMS.Common.HRResource.GetResource("等", "009039045655") + "(" + dt.Rows.Count + Kingdee.ERP.HRMS.Common.HRResource.GetResource("人", "009039045008") + ")";
            }

            // Hidden inputs carry the title fragment and body to the browser and back, so
            // lbSure_Click can read the title on a postback without rerunning the query.
            hdMessTitle.Value = hirenames;
            hdMessBody.Value = hiremessbody;

            #endregion
            return dt;
        }

        /// <summary>
        /// Headers of columns 1 to 5 get localized text, then the grid is given GetDatasource's
        /// table with ApplicantID as the row key. Each call also refreshes hirenames and the two
        /// hidden fields.
        /// </summary>
        private void dgItemList_GetDataSource(object sender, System.EventArgs e)
        {
            Kingdee.Web.UI.WebControls.KDGrid dg = (Kingdee.Web.UI.WebControls.KDGrid)sender;

            (dg as System.Web.UI.WebControls.DataGrid).Columns[1].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("姓名", "009039044436");
            (dg as System.Web.UI.WebControls.DataGrid).Columns[2].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("入职职位", "009039046770");
            (dg as System.Web.UI.WebControls.DataGrid).Columns[3].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("入职部位", "009039046771");
            (dg as System.Web.UI.WebControls.DataGrid).Columns[4].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("入职时间", "009039046772");
            (dg as System.Web.UI.WebControls.DataGrid).Columns[5].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("联系方式", "009039045494");


            dg.DataSource = this.GetDatasource();
            dg.DataKeyField = "ApplicantID";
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

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
            this.imgBtnRight.Click += new System.Web.UI.ImageClickEventHandler(this.imgBtnRight_Click);
            this.imgBtnLeft.Click += new System.Web.UI.ImageClickEventHandler(this.imgBtnLeft_Click);
            this.imgBtnDelEmployee.Click += new System.Web.UI.ImageClickEventHandler(this.imgBtnDelEmployee_Click);
            this.lbAddEmployee.Click += new System.EventHandler(this.lbAddEmployee_Click);
            this.lbSure.Click += new System.EventHandler(this.lbSure_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            this.imgBtnSure.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009039044261");
            this.imgBtnCancel.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消", "009039044262");
        }
        #endregion

        /// <summary>
        /// Sends the same subject and body to every user in SelectedAssigner, from the current
        /// user. The subject appends hdMessTitle in parentheses; the body is the edited text box
        /// with newlines turned into &lt;br&gt; for HTML display.
        /// </summary>
        private void lbSure_Click(object sender, System.EventArgs e)
        {
            // Each SelectedAssigner value is a user ID stored by Init_HireAssigner and is parsed
            // as a GUID; a value that is not one throws before any later message is sent.
            Guid senderGuid = new Guid(base.ConnectionInfo.UserID);
            string messSubject = "";
            if (SelectedAssigner.Items.Count > 0)
            {
                for (int i = 0; i < SelectedAssigner.Items.Count; i++)
                {
                    Guid receiverGuid = new Guid(SelectedAssigner.Items[i].Value);
                    messSubject = Kingdee.ERP.HRMS.Common.HRResource.GetResource("新录用人员通知", "009039046779") + "(" + hdMessTitle.Value + ")";
                    string messBody = this.txtMessBody.Text.Replace("\n", "<br>");
                    Kingdee.ERP.HRMS.BusinessFacade.MessageSystem.Message.SendHaveBodyMessageForSingle(receiverGuid, senderGuid, messSubject, messBody);
                }
                // On success the script alerts, sets pageReturnValue to true and closes the
                // window; with no recipients the alert asks for one and the window stays open.
                ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource(" 操作成功！", "009039046777") + "');pageReturnValue=true;window.close();";
            }
            else
            {
                ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("指定人为空，请选择要发送的指定人！", "009039046780") + "');pageReturnValue=true;";
            }

        }

        /// <summary>
        /// Walks backwards so removing an item does not shift the indexes still to be visited; the
        /// same ListItem is moved, keeping its text and value.
        /// </summary>
        private void imgBtnRight_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            for (int i = hireAssigner.Items.Count - 1; i >= 0; i--)
            {
                if (hireAssigner.Items[i].Selected)
                {
                    SelectedAssigner.Items.Add(hireAssigner.Items[i]);
                    hireAssigner.Items.Remove(hireAssigner.Items[i]);
                }
            }
        }

        /// <summary>
        /// Mirror of imgBtnRight_Click, moving selected recipients back to the candidate list.
        /// </summary>
        private void imgBtnLeft_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            for (int i = SelectedAssigner.Items.Count - 1; i >= 0; i--)
            {
                if (SelectedAssigner.Items[i].Selected)
                {
                    hireAssigner.Items.Add(SelectedAssigner.Items[i]);
                    SelectedAssigner.Items.Remove(SelectedAssigner.Items[i]);
                }
            }
        }

        /// <summary>
        /// Removes the selected candidates from the FType 2 jury list, returning at once when
        /// nothing is selected.
        /// </summary>
        private void imgBtnDelEmployee_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            if (hireAssigner.SelectedIndex < 0 || hireAssigner.Items.Count <= 0)
            {
                return;
            }

            string strSql = "";
            string userString = "";
            bool first = false;
            for (int i = 0; i < hireAssigner.Items.Count; i++)
            {
                if (hireAssigner.Items[i].Selected == true)
                {
                    if (!first)
                    {
                        first = true;
                    }
                    else
                    {
                        userString += ",";
                    }
                    userString += "'" + hireAssigner.Items[i].Value.Replace("'", "''") + "'";
                }
            }

            // List values are user IDs, but REC_TRM_Jury stores employee IDs, so the selected user
            // IDs are first mapped to HRMS_Users.FEmpID.
            strSql = string.Format(@"SELECT U.FEmpID 
                                        FROM HRMS_Users U 
                                            LEFT JOIN REC_TRM_Jury B ON U.ID = B.EM_ID 
                                        WHERE U.ID IN ({0})", userString);
            DataTable dt;
            Kingdee.ERP.HRMS.Data.DbUtils.RunSelectCommand(strSql, out dt);
            userString = "";
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                if (dt.Rows.Count > 0)
                {
                    if (userString != "")
                    {
                        userString += ",";
                    }
                    userString += "'" + dt.Rows[i][0].ToString().Replace("'", "''") + "'";
                }
            }
            // Only FType 2 rows for the mapped employee IDs are deleted; the reload afterwards
            // removes those people from the list.
            strSql = "Delete REC_TRM_Jury Where FType = 2 AND EM_ID IN(" + userString + ")";
            Kingdee.ERP.HRMS.Data.DbUtils.RunCommand(strSql);
            Init_HireAssigner();
        }

        /// <summary>
        /// hdSelectedEmloyee holds employee IDs chosen on the client, separated by commas; an empty
        /// value ends the handler.
        /// </summary>
        private void lbAddEmployee_Click(object sender, System.EventArgs e)
        {
            if (hdSelectedEmloyee.Value == null || hdSelectedEmloyee.Value == string.Empty)
            {
                return;
            }

            string[] employeeIDs = hdSelectedEmloyee.Value.Split(',');

            for (int i = 0; i < employeeIDs.Length; i++)
            {
                string employeeID = employeeIDs[i].Replace("'", "''");
                // An ID is inserted only when it has no FType 2 row yet, so adding someone twice
                // leaves a single jury row.
                string strSql = "Select count(*) From REC_TRM_Jury Where EM_ID = '" + employeeID + "' AND FType =2";
                object juryCount = Kingdee.ERP.HRMS.Data.DbUtils.RunScalarCommand(strSql);
                if (Kingdee.ERP.HRMS.Data.DbUtils.GetInt32Value(juryCount, 0) <= 0)
                {
                    strSql = "Insert Into REC_TRM_Jury(EM_ID,FType) Values('" + employeeID + "',2)";
                    Kingdee.ERP.HRMS.Data.DbUtils.RunCommand(strSql);
                }
            }
            // New jury members appear only if they also meet the employee, user and position
            // conditions of Init_HireAssigner.
            Init_HireAssigner();
        }
    }
}
