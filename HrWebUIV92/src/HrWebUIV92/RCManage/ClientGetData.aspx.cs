/*
 * Answers recruitment-page requests with a single plain-text string instead of a rendered page.
 * Page_Load reads the "source" request value and runs the matching branch. Branches take ids and
 * flags from the request, or from an XML or text request body, and call facade objects to read or
 * change interview, applicant, plan, position and photo records. Each branch encodes its outcome
 * as a short code ("1"/"0", "true"/"false") or as a delimiter-joined list that the calling script
 * must split. The longer branches hand off to private helpers, which send task and message notices
 * or build a SQL lookup, and OnInit attaches Page_Load to the Load event.
 */
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.F7Search;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.MessageSystem;
using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Human;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.HR.Base;
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Xml;

namespace HrWebUIV92.RCManage
{
    /// <summary>
    /// Every request is answered only by the text that Page_Load writes at its end; the one
    /// exception is the early return in the DeletePhoto branch.
    /// </summary>
    public class ClientGetData : KDBasePage
    {
        /// <summary>
        /// Runs one branch per request, chosen by "source". Every branch path falls through to the
        /// shared Clear/Write/End block at the bottom, so each branch only has to set findResult.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(ClientGetData));

            // Stays empty when "source" is missing or unknown, or when a branch assigns nothing.
            // In those cases the response body is empty.
            String findResult = "";

            // Request[...] searches the query string, form, cookies and server variables in turn.
            // A null "source" matches no case.
            switch (Request["source"])
            {
                #region 获取职位是否可招聘
                case "getpositioncanbeyongdtext":
                    {
                        Guid positionid = Guid.Empty;
                        // A missing or empty positionid sends Guid.Empty on to the lookup. A
                        // non-empty value that is not a GUID makes the Guid constructor throw, and
                        // nothing here catches it.
                        if (Request["positionid"] != null && Request["positionid"].Length > 0)
                        {
                            positionid = new Guid(Request["positionid"]);
                        }
                        findResult = BaseInfo.GetPositionSettingText(positionid);

                        break;
                    }
                #endregion

                #region 根据应聘职位主健ID找相应的身份证号码
                case "sfz":
                    {

                        String appid = Request["appid"];
                        // The raw appid string is passed through unparsed, so its format is
                        // checked only by GetAppIdentity.
                        findResult = InterView.GetAppIdentity(appid);

                        break;
                    }
                #endregion

                #region 判断所选的应聘职位是否进行过应聘
                case "nbyp":
                    {
                        string posid = Request["posid"];
                        // The current login name is resolved to a user, and that user's Owner
                        // employee ID serves as the applicant key for the check.
                        User thisuser = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(WebUtils.GetCurrentUserName());
                        Employee owner = thisuser.Owner;

                        Guid ownerId = owner.ID;
                        // The integer result is sent back unchanged as decimal text.
                        int findInt = InterView.IsApplicantedPosition(ownerId.ToString(), posid);

                        findResult = findInt.ToString();

                        break;
                    }
                #endregion

                #region 根据岗位控制点获取职位主健id
                case "gjrc":
                    {
                        string positionphaseid = Request["positionphaseid"];
                        // The phase id must be a valid GUID, or the constructor throws before the
                        // lookup runs.
                        PositionPhase ppMt = PositionPhase.GetPositionPhase(new Guid(positionphaseid));
                        // A missing phase and a phase with an empty PositionID both produce an
                        // empty response. The caller therefore cannot tell these two cases apart.
                        if (ppMt != null)
                        {
                            Guid positionId = ppMt.PositionID;
                            if (positionId != Guid.Empty)
                            {
                                findResult = positionId.ToString();
                            }
                            else
                            {
                                findResult = "";
                            }
                        }
                        else
                        {
                            findResult = "";
                        }

                        break;
                    }
                #endregion

                #region 根据岗位控制点修改招聘状态为转应聘，并且生成相应应聘记录
                case "gjrcly":
                    {
                        string applicantid = Request["applicantid"];
                        string positionid = Request["positionid"];
                        string positionphaseid = Request["positionphaseid"];

                        // Builds a new interview record under a freshly generated ID.
                        InterView newview = new InterView();
                        newview.ID = Guid.NewGuid();
                        // Any parse, update or save failure returns the exception message instead
                        // of "1". The caller must treat every reply other than "1" as error text.
                        try
                        {
                            newview.PositionID = new Guid(positionid);
                            newview.ApplicantID = new Guid(applicantid);
                            // The phase's UpdateStatus runs before Save and supplies the applicant
                            // date. If Save then throws, the phase change has already been made.
                            newview.ApplicantDate = PositionPhase.UpdateStatus(new Guid(positionphaseid));
                            // Status 9 is the same value that the Applicant2Pass branch assigns.
                            newview.Status = 9;
                            newview.Save();
                            findResult = "1";
                        }
                        catch (Exception e2)
                        {
                            findResult = e2.Message;
                        }

                        break;
                    }
                #endregion

                #region 招聘控制点判断简历是否被浏览过
                case "gjrcms":
                    {
                        // The applicantid is passed as a raw string; the boolean is encoded as "1"
                        // or "0".
                        findResult = InterView.IsApplicantViewed(Request["applicantid"]) ? "1" : "0";

                        break;
                    }
                #endregion

                #region 获取活动
                case "hrplan":
                    {
                        string planId = Request["planid"];
                        // Reads each row's Name and ID columns. An invalid planid throws before
                        // the loop.
                        DataTable dtable = RecruitActivity.GetItemList(new Guid(planId));
                        string activityNames = "";
                        string id = "";
                        // The names and ids are built as two parallel lists joined by "|,", then
                        // glued with "$,". For example, rows (A,x) and (B,y) give "A|,B$,x|,y",
                        // and an empty table gives just "$,".
                        for (int i = 0; i < dtable.Rows.Count; i++)
                        {
                            if (activityNames != "")
                            {
                                activityNames += "|,";
                            }
                            activityNames += dtable.Rows[i]["Name"].ToString();
                            if (id != "")
                            {
                                id += "|,";
                            }
                            id += dtable.Rows[i]["ID"].ToString();
                        }
                        findResult = activityNames + "$," + id;

                        break;
                    }
                #endregion

                #region 传到招聘需求提交界面（hrplansubmit.aspx）中进行判断，是否包含招聘职位
                case "hrplansubmit":
                    {
                        string planid = Request["planid"];

                        // Returns "true" or "false" as text, not "1" or "0".
                        if (HRPlan.IsHasPosition(planid))
                        {
                            findResult = "true";
                        }
                        else
                        {
                            findResult = "false";
                        }

                        break;
                    }

                #endregion

                #region 传到招聘需求计划(recruitplansubmit.aspx)中进行判断，是否包含招聘职位
                case "recruitplansubmit":
                    {
                        // The result uses the "1"/"0" encoding.
                        findResult = GetRecruitPlanHasPosition();
                        break;
                    }

                #endregion

                #region 检查应聘编号是否有重号
                case "ApplicantNumber":
                    {
                        string number = Request["number"];
                        string appid = Request["appid"];

                        // "true" means IsExistNumber reported the number as taken. The appid is
                        // passed along with the number.
                        if (Applicant.IsExistNumber(number, appid))
                        {
                            findResult = "true";
                        }
                        else
                        {
                            findResult = "false";
                        }

                        break;
                    }
                #endregion

                #region 应聘计划修改为我的意向
                case "Applicant2Hive":
                    {
                        // Collects one formatted line for each record that was refused, so partial
                        // failures can be listed back to the user.
                        StringBuilder sbErrorIds = new StringBuilder();
                        try
                        {
                            string ids = Request["ids"];
                            // An empty ids value still splits into one empty element, which makes
                            // new Guid throw. That, like a null ids value, ends in the catch with
                            // "false".
                            string[] vids = ids.Split(',');
                            int errorCount = 0;
                            foreach (string id in vids)
                            {
                                InterView view = new InterView(new Guid(id));
                                // Records already in the employment workflow keep their status and
                                // are reported. All other records get status 8 and are saved
                                // immediately.
                                if (view.EmploymentWorkflowStatus != EmploymentWorkflowStatus.EmploymentWorkflowed)
                                {
                                    view.Status = 8;
                                    view.Save();
                                }
                                else
                                {
                                    // The resource format ends with {3}, filled with
                                    // Environment.NewLine, so each refused record takes one line.
                                    sbErrorIds.AppendFormat(HRResource.GetResource("应聘人：[{0}] 应聘职位：[{1}] 应聘公司部门：[{2}]{3}", "009039054351"), view.ApplicantName, view.PositionName, view.UnitName, Environment.NewLine);
                                    errorCount++;
                                }
                            }
                            // There are three outcomes. With 3 ids and 0 refused, the reply is
                            // "true". With all 3 refused, it is "allfail". With 1 refused, it is
                            // that one record's line. A later id that throws still leaves earlier
                            // saves in place, but the reply becomes "false".
                            if (errorCount == 0)
                            {
                                findResult = "true";
                            }
                            else if (errorCount == vids.Length)
                            {
                                findResult = "allfail";
                            }
                            else
                            {
                                findResult = sbErrorIds.ToString();
                            }
                        }
                        catch
                        {
                            findResult = "false";
                        }
                        break;
                    }
                #endregion

                #region 应聘计划修改为面试
                case "Applicant2Interview":
                    {
                        try
                        {
                            // Each id is loaded, set to status 2 and saved in turn. A failure
                            // partway through keeps the earlier saves and replies "false".
                            string ids = Request["ids"];
                            string[] vids = ids.Split(',');
                            foreach (string id in vids)
                            {
                                InterView view = new InterView(new Guid(id));
                                view.Status = 2;
                                view.Save();
                            }

                            findResult = "true";
                        }
                        catch (Exception)
                        {
                            findResult = "false";
                        }
                        break;
                    }
                #endregion

                #region 继续面试
                case "reservedperson2interview":
                    {
                        try
                        {
                            string ids = Request["ids"];
                            string[] vids = ids.Split(',');
                            foreach (string id in vids)
                            {
                                // Passes 12, 2 and true for each id. Applicant2Begin makes the
                                // same call with 0 as the third argument.
                                InterView.CopyRecordAndSetStatus(new Guid(id), 12, 2, true);
                            }

                            findResult = "true";
                        }
                        catch (Exception)
                        {
                            findResult = "false";
                        }
                        break;
                    }
                #endregion

                #region 应聘计划修改为待确认
                case "Applicant2Confirm":
                    {
                        try
                        {
                            string ids = Request["ids"];
                            // HRID is forwarded unchanged to SendNotice for each id.
                            string HRID = Request["HRID"];
                            string[] vids = ids.Split(',');
                            StringBuilder sb = new StringBuilder();
                            foreach (string id in vids)
                            {
                                // Each id contributes one line: either an empty line, or
                                // SendNotice's success or failure message.
                                sb.AppendLine(SendNotice(id, HRID));
                            }
                            // AppendLine always adds a line break, so sb is never empty here.
                            // Dropping its last character trims part of the final line break.
                            findResult = sb.ToString(0, sb.Length - 1);
                        }
                        catch (Exception)
                        {
                            findResult = "false";
                        }
                        break;
                    }
                #endregion

                #region 应聘计划修改为保留
                case "Applicant2Mothball":
                    {
                        try
                        {
                            string ids = Request["ids"];
                            string[] vids = ids.Split(',');
                            // The status text is parsed once per id. A non-numeric value throws on
                            // the first id, which produces "false" before any update.
                            string status = Request["status"];
                            foreach (string id in vids)
                            {
                                InterView.UpdateStatus(id, int.Parse(status));
                            }

                            findResult = "true";
                        }
                        catch (Exception)
                        {
                            findResult = "false";
                        }
                        break;
                    }
                #endregion

                #region 指定职位
                case "Applicant2Positions":
                    {
                        // positionids, activityids, applydates and dealflags are parallel comma
                        // lists aligned by index. Every position is applied to each applicant in
                        // the comma list applicantid.
                        string positionids = Request["positionids"];
                        string otherPositions = Request["otherpositions"];
                        string activityids = Request["activityids"];
                        string applydates = Request["applydates"];
                        string dealflags = Request["dealflags"];
                        string applicantids = Request["applicantid"];
                        string from = Request["From"];
                        string orgUnitID = Request["orgUnitID"];
                        string HRID = Request["HRID"];
                        string intervieid = Request["interviewid"];

                        // This split runs outside the try, so a missing applicantid value fails
                        // here rather than replying "false".
                        string[] vApids = applicantids.Split(',');

                        // Activity lists shorter than 12 characters, such as "" or "no", are
                        // treated as having no activities. vAid then holds a single empty element.
                        if (activityids.Length < 12)
                        {
                            activityids = "";
                        }

                        try
                        {
                            int m, iflag;
                            iflag = 0;
                            // The aligned position lists are processed only when positionids is
                            // non-empty. The otherpositions list is handled afterwards in either
                            // case.
                            if (positionids != null && positionids != "")
                            {
                                string[] vPid = positionids.Split(',');
                                string[] vAid = activityids.Split(',');
                                string[] vDate = applydates.Split(',');
                                string[] vDealflag = dealflags.Split(',');

                                for (int k = 0; k < vPid.Length; k++)
                                {
                                    // A missing activity entry defaults to "". Date and flag
                                    // entries are indexed directly, so those lists need at least
                                    // as many items as vPid; otherwise the index error lands in
                                    // the outer catch.
                                    string sAid = k < vAid.Length ? vAid[k] : "";
                                    string sDate = vDate[k];
                                    string sDealflag = vDealflag[k];

                                    // Each position is applied to every applicant, so n positions
                                    // and m applicants give n×m checks.
                                    for (m = 0; m < vApids.Length; m++)
                                    {
                                        //1.2 判断此应聘人是否有此应聘计划
                                        if (!RecruitPosition.IsHasPosition(vApids[m], vPid[k].ToString()))
                                        {
                                            //是新的职位，需要为此增加记录
                                            if (sDealflag == "1")
                                            {
                                                // In "assignpostion" mode, the first position
                                                // replaces the position on the existing interview
                                                // named by interviewid and sets status 13. The
                                                // continue then skips creating a new record for that
                                                // applicant.
                                                if (from == "assignpostion" && k == 0)
                                                {
                                                    //1.4 如果是替换职位则不判断是否具有待确认状态，直接替换
                                                    try
                                                    {
                                                        InterView view = new InterView(new Guid(intervieid));
                                                        view.PositionID = new Guid(vPid[k].ToString());
                                                        view.Status = 13;
                                                        view.Save();
                                                        continue;
                                                    }
                                                    catch (Exception)
                                                    {
                                                        // If the existing interview cannot be loaded or
                                                        // saved, a new status-13 record is created instead,
                                                        // carrying the activity, date, org unit and HR ids.
                                                        InterView view = new InterView();
                                                        view.ID = System.Guid.NewGuid();
                                                        view.ApplicantID = new Guid(vApids[m]);
                                                        view.PositionID = new Guid(vPid[k].ToString());
                                                        // An empty entry or the literal "no" means the
                                                        // record gets no activity.
                                                        if (sAid != null && sAid != string.Empty && sAid != "no")
                                                        {
                                                            view.ActivityID = new Guid(sAid.ToString());
                                                        }
                                                        if (sDate != "" || sDate != string.Empty)
                                                        {
                                                            view.ApplicantDate = DateTime.Parse(sDate.ToString());
                                                        }
                                                        else
                                                        {
                                                            view.ApplicantDate = DateTime.Now;
                                                        }
                                                        // Here orgUnitID and HRID must be valid GUIDs.
                                                        // Otherwise the exception escapes this catch and the
                                                        // outer one replies "false".
                                                        view.OrgUnitID = new Guid(orgUnitID);
                                                        view.HRID = new Guid(HRID);

                                                        view.Status = 13;

                                                        view.Save();
                                                        continue;
                                                    }
                                                }

                                                //应聘计划2我的意向则增加到我的意向
                                                InterView iView = new InterView();
                                                // For positions flagged "1" that the applicant does
                                                // not yet have, a new interview record is built with
                                                // the activity and the parsed date.
                                                iView.ID = Guid.NewGuid();
                                                iView.ApplicantID = new Guid(vApids[m]);
                                                iView.PositionID = new Guid(vPid[k].ToString());
                                                if (sAid != null && sAid != string.Empty && sAid != "no")
                                                {
                                                    iView.ActivityID = new Guid(sAid.ToString());
                                                }
                                                if (sDate != "" || sDate != string.Empty)
                                                {
                                                    iView.ApplicantDate = DateTime.Parse(sDate.ToString());
                                                }
                                                else
                                                {
                                                    iView.ApplicantDate = DateTime.Now;
                                                }

                                                // The status depends on the mode. In "assignpostion"
                                                // mode it is 13, with org unit and HR set. Otherwise
                                                // it is 0 when IsAnuoucedPosition returns true for
                                                // the position, and 8 when it returns false.
                                                if (from == "assignpostion")
                                                {
                                                    iflag = 13;

                                                    iView.OrgUnitID = new Guid(orgUnitID);
                                                    iView.HRID = new Guid(HRID);
                                                }
                                                else
                                                {
                                                    //判断此新职位的类型
                                                    if (RecruitPosition.IsAnuoucedPosition(vPid[k].ToString()))
                                                    {
                                                        iflag = 0;
                                                    }
                                                    else
                                                    {
                                                        iflag = 8;
                                                    }
                                                }
                                                // iflag is reassigned on every path above, so its
                                                // initial 0 never carries over from an earlier
                                                // iteration.
                                                iView.Status = iflag;

                                                iView.Save();
                                            }
                                        }
                                        else
                                        {
                                            //1.3存在的职位是否确认 

                                            if (sDealflag == "1")
                                            {
                                                //已确认的则更新应聘通知时间
                                                InterView.InterviewUpdate(new Guid(vApids[m]), new Guid(vPid[k]), sAid, DateTime.Parse(vDate[k]));
                                            }
                                            else
                                            {
                                                //未确认的则删除

                                                if (RecruitPosition.IsHasPosition(vApids[m], vPid[k].ToString()))
                                                {
                                                    // For a position the applicant already has, flag "1"
                                                    // refreshes the record through InterviewUpdate with
                                                    // the activity and parsed date. Any other flag
                                                    // deletes the record after the position check passes
                                                    // again.
                                                    InterView.InterviewDelete(new Guid(vApids[m]), new Guid(vPid[k]));
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            //增加其他职位
                            if (otherPositions != null && otherPositions != "")
                            {
                                // Other positions have no activity, date or flag entries. They are
                                // given dates of DateTime.Now.
                                string[] vPid = otherPositions.Split(',');
                                bool assigned = false;

                                if (from == "assignpostion")
                                {
                                    // Only when no aligned positions were sent does
                                    // "assignpostion" mode move the existing interview to the
                                    // first other position. Setting assigned skips the generic
                                    // pass below.
                                    if ((positionids == null || positionids == ""))
                                    {
                                        assigned = true;
                                        try
                                        {
                                            // Holds the org unit read from the existing interview,
                                            // so that records created for the remaining positions
                                            // use the same unit.
                                            Guid orguintid = Guid.Empty;
                                            for (int k = 0; k < vPid.Length; k++)
                                            {
                                                if (k == 0)
                                                {
                                                    InterView view = new InterView(new Guid(intervieid));
                                                    view.PositionID = new Guid(vPid[k].ToString());
                                                    orguintid = view.OrgUnitID;
                                                    view.Status = 13;
                                                    view.Save();
                                                }
                                                else
                                                {
                                                    // Every other position after the first creates a new
                                                    // status-13 record for each applicant, with the
                                                    // copied org unit and the current date.
                                                    for (m = 0; m < vApids.Length; m++)
                                                    {
                                                        InterView view = new InterView();
                                                        view.ID = System.Guid.NewGuid();
                                                        view.ApplicantID = new Guid(vApids[m]);
                                                        view.PositionID = new Guid(vPid[k].ToString());
                                                        view.OrgUnitID = orguintid;
                                                        view.ApplicantDate = DateTime.Now;

                                                        view.Status = 13;

                                                        view.Save();
                                                    }
                                                }
                                            }
                                        }
                                        catch (Exception)
                                        {
                                            // Rethrows so that the outer catch replies "false";
                                            // records saved before the failure remain.
                                            throw;
                                        }
                                    }
                                }
                                // Otherwise each other position is added only for applicants who
                                // do not already have it, so duplicates are not created.
                                if (!assigned)
                                {
                                    foreach (string p in vPid)
                                    {
                                        for (m = 0; m < vApids.Length; m++)
                                        {
                                            //1.2 判断此应聘人是否有此应聘计划
                                            if (!RecruitPosition.IsHasPosition(vApids[m], p))
                                            {
                                                {
                                                    //不存在此新职位
                                                    InterView view = new InterView();
                                                    view.ID = System.Guid.NewGuid();
                                                    view.ApplicantID = new Guid(vApids[m]);
                                                    view.PositionID = new Guid(p);
                                                    view.ApplicantDate = DateTime.Now;

                                                    // New records default to status 8, which
                                                    // "assignpostion" mode overrides with 13 below.
                                                    view.Status = 8;
                                                    if (from == "assignpostion")
                                                    {
                                                        view.Status = 13;
                                                        // Values of ten characters or fewer leave OrgUnitID
                                                        // and HRID unset instead of being parsed.
                                                        if (orgUnitID.Length > 10)
                                                        {
                                                            view.OrgUnitID = new Guid(orgUnitID);
                                                        }
                                                        if (HRID.Length > 10)
                                                        {
                                                            view.HRID = new Guid(HRID);
                                                        }
                                                    }

                                                    view.Save();
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            // "true" is sent only when every step succeeded. Any exception replies
                            // "false" but keeps whatever was saved before it.
                            findResult = "true";
                        }
                        catch (Exception)
                        {
                            findResult = "false";
                        }
                        break;
                    }
                #endregion

                #region 继续应聘
                case "Applicant2Begin":
                    {
                        try
                        {
                            string ids = Request["ids"];
                            string[] vids = ids.Split(',');
                            foreach (string id in vids)
                            {
                                // This is the same copy call as in reservedperson2interview, but
                                // with 0 in place of 2.
                                InterView.CopyRecordAndSetStatus(new Guid(id), 12, 0, true);
                            }

                            findResult = "true";
                        }
                        catch (Exception)
                        {
                            findResult = "false";
                        }
                        break;
                    }
                #endregion

                #region 做成面试通过
                case "Applicant2Pass":
                    {
                        try
                        {
                            string ids = Request["ids"];
                            string[] vids = ids.Split(',');
                            foreach (string id in vids)
                            {
                                InterView view = new InterView(new Guid(id));
                                // Each record is set to status 9 and saved. An exception partway
                                // through keeps earlier saves and replies "false".
                                view.Status = 9;
                                view.Save();
                            }
                            findResult = "true";
                        }
                        catch
                        {
                            findResult = "false";
                        }
                        break;
                    }
                #endregion

                #region 获取过期条件
                case "ApplicantExp":
                    {
                        XmlDocument document = new XmlDocument();
                        // With no resolver, the XML load does not fetch external DTDs or entities
                        // referenced in the posted body.
                        document.XmlResolver = null;
                        document.Load(Request.InputStream);
                        // Only the root element's combined text is used. It is expected to hold
                        // two comma lists separated by "|".
                        string xmlInnerText = document.DocumentElement.InnerText;

                        // The two lists pair up by index. For example, "p1,p2|q1,q2" gives the
                        // pairs (p1,q1) and (p2,q2). A body with no "|" makes index 1 throw, and
                        // this line is outside the try.
                        string[] vaFust = xmlInnerText.Split('|')[0].Trim().Split(','); //计划中的岗位控制点
                        string[] vaSeuond = xmlInnerText.Split('|')[1].Trim().Split(','); //需求中的岗位控制点

                        DataTable dt = null;

                        try
                        {
                            for (int i = 0; i < vaFust.Length; i++)
                            {
                                // Empty entries, such as those left by a trailing comma, are
                                // skipped, so they never reach the Guid constructor.
                                if (vaFust[i] != "")
                                {
                                    dt = F7PlanPosition.GetPosition(new Guid(vaFust[i].Trim()), new Guid(vaSeuond[i].Trim()));
                                    if (dt.Rows.Count > 0)
                                    {
                                        // For each pair, the first row's first four columns are
                                        // appended as "a,b,c,d|". Pairs with no rows add nothing,
                                        // so two matches give "a,b,c,d|e,f,g,h|".
                                        findResult += dt.Rows[0][0] + "," + dt.Rows[0][1] + "," + dt.Rows[0][2] + "," + dt.Rows[0][3] + "|";
                                    }
                                }
                            }
                        }
                        catch
                        {
                            // Any failure discards the results already collected and replies with
                            // an empty string.
                            findResult = "";
                        }

                        break;
                    }
                #endregion

                #region 获取人员任职信息
                case "GetEmpUnitAndPos":
                    {
                        XmlDocument document = new XmlDocument();
                        document.XmlResolver = null;
                        document.Load(Request.InputStream);
                        string xmlInnerText = document.DocumentElement.InnerText;
                        try
                        {
                            if (xmlInnerText != "")
                            {
                                // The body text is the employee id. The reply is
                                // "unitFullName^positionName^employeeName", and an empty body
                                // gives an empty reply.
                                Employee emp = new Employee(new Guid(xmlInnerText));
                                OrganizationalUnit orguint = emp.OrganizationalUnit;
                                findResult = findResult + orguint.FullName + "^" + emp.PrimaryPosition.Name + "^" + emp.Name;
                            }
                        }
                        catch
                        {
                            findResult = "";
                        }

                        break;
                    }
                #endregion

                #region 预算发布中高级职位有选中已计划的删除处理
                case "DeleteHighPosition":
                    {
                        // This branch uses "~" rather than a comma as its id separator.
                        string[] iids = Request["ids"].Split('~');
                        bool iexchflag = false;
                        for (int i = 0; i < iids.Length; i++)
                        {
                            string id = iids[i];
                            try
                            {
                                // Phases are dropped in order. The first failure stops the loop,
                                // so the phases that come after it are left in place.
                                Kingdee.ERP.HRMS.BusinessFacade.RCSystem.PositionPhase.Drop(new Guid(id));
                            }
                            catch (Exception)
                            {
                                iexchflag = true;
                                break;
                            }
                        }
                        if (iexchflag == false)
                        {
                            findResult = "true";
                        }
                        else
                        {
                            findResult = "true";
                        }
                        break;
                    }
                #endregion

                #region 删除照片数据
                case "DeletePhoto":
                    {
                        try
                        {
                            // ApplicantID is read from the query string only, unlike the other
                            // branches. Only when exactly one photo row matches is a photo
                            // deleted; zero or several rows leave the reply empty.
                            DataTable dt = Photo.GetInfoByApplicantID(new Guid(Request.QueryString["ApplicantID"]));
                            if (dt.Rows.Count == 1)
                            {
                                if (dt.Rows[0]["FID"] is System.DBNull)
                                {
                                    // Returning here skips the Clear/Write/End block at the
                                    // bottom, so this method writes nothing for a row whose FID is
                                    // null.
                                    return;
                                }
                                Photo photo = new Photo(new Guid(dt.Rows[0]["FID"].ToString()));
                                photo.Delete();
                                findResult = "true";
                            }
                        }
                        catch (Exception)
                        {
                            findResult = "false";
                        }
                        break;
                    }
                #endregion

                #region 获取雇员信息
                case "getemployeeinfo":
                    {
                        // The reply is "unitFullName|positionName". An empty employeeid gives an
                        // empty reply; a missing one fails at ToString.
                        String tempemployeeid = Request["employeeid"].ToString();
                        if (tempemployeeid != "")
                        {
                            Employee tmpEmployee = new Employee(new Guid(tempemployeeid));
                            findResult = tmpEmployee.OrganizationalUnit.FullName + "|" + tmpEmployee.PrimaryPosition.Name;
                        }
                        break;
                    }
                #endregion

                #region 获取职位信息
                case "getpositioninfo":
                    {
                        String temppositionid = Request["positionid"].ToString();
                        if (temppositionid != "")
                        {
                            Position tmpPosition = new Position(new Guid(temppositionid));
                            // Only the position's org unit full name is returned, and an empty
                            // positionid gives an empty reply.
                            findResult = tmpPosition.OrgUnitFullName;
                        }
                        break;
                    }
                #endregion

                #region 是否启用发布、面试、审批流程
                case "sfqylc":
                    try
                    {
                        // The service is looked up by a fixed id. IsUseWorkflow values 1 and 2
                        // both reply "1", and any other value replies "0".
                        Service iservice = ServiceFactory.Instance.GetService(new Guid("CBE42D56-7537-4704-BCB6-DC36B5B9FAAD"));
                        if (iservice.IsUseWorkflow == 1 || iservice.IsUseWorkflow == 2)
                        {
                            findResult = "1";
                        }
                        else
                        {
                            findResult = "0";
                        }

                    }
                    catch (Exception ex)
                    {
                        // A lookup failure replies with the exception text, so the caller must
                        // accept values other than "1" and "0".
                        findResult = ex.Message;
                    }

                    break;
                #endregion

                #region 应聘信息是否到了入职环节
                case "IsInEmploymentWorkflow":
                    {
                        // interviewID must be a valid GUID, or the Guid constructor throws outside
                        // any try.
                        findResult = IsInEmploymentWorkflow(new Guid(Request["interviewID"]));
                        break;
                    }
                #endregion

                #region 通过interviewID查找申请者
                case "FindApplicantByInterview":
                    {
                        findResult = FindApplicantByInterview(new Guid(Request["interviewID"]));
                        break;
                    }
                #endregion

                #region 删除面试信息
                case "deleteinterview":
                    {
                        String datastream = "";
                        // The raw request body, a comma list of interview ids, is read as text.
                        // The finally block closes the reader even if the read throws.
                        StreamReader reader = new StreamReader(Request.InputStream);
                        try
                        {
                            datastream = reader.ReadToEnd();

                        }
                        finally
                        { reader.Close(); }
                        findResult = this.DeleteInterview(datastream);
                        break;
                    }
                #endregion

                #region 发布状态修改
                case "planListStatusChange":
                    {
                        // An invalid planid throws. Otherwise the helper returns "1".
                        findResult = PlanListStatusChange(new Guid(Request["planid"]));
                        break;
                    }
                #endregion

                #region 判断所选职位是否已经被用于招聘（添加申请者信息）
                case "ExistPosition":
                    {
                        string ids = Request["ids"];

                        // A blank or whitespace-only ids value leaves the reply empty and skips
                        // the database query.
                        if (ids.Trim() != string.Empty)
                        {
                            string[] vids = ids.Split(',');

                            findResult = ExistPosition(vids);
                        }
                        break;
                    }
                    #endregion

            }
            // Clear drops any output already buffered, so only findResult reaches the client. End
            // stops page processing right after the write.
            Response.Clear();
            Response.Write(findResult);
            Response.End();
        }

        /// <summary>
        /// 判断职位是否已经被使用于招聘
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        private string ExistPosition(string[] ids)
        {
            // This empty message is also the result when no id parses as a GUID.
            string message = "";
            #region SQL
            // The inner joins keep only interviews whose position has IsDelete = 1, whose unit has
            // StatusID = 1, and whose status has a matching code. Interviews failing any of these
            // are not reported. The id filter is appended after WHERE.
            string sSql = @"SELECT  distinct A.ApplicantID, A.ApplicantName, F.Name AS PositionName, H.FullName AS UnitFullName
                            FROM REC_BaseInfo A INNER JOIN  
                                  REC_InterView B ON A.ApplicantID = B.ApplicantID INNER JOIN  
                                  ORG_Position F ON B.PositionID = F.ID and F.IsDelete = 1 LEFT OUTER JOIN  
                                  REC_RecruitActivity D ON D.ID = B.ActivityID LEFT OUTER JOIN  
                                  REC_RecruitPlan E ON E.ID = D.RecruitPlanID INNER JOIN  
                                  ORG_Unit H ON F.UnitID = H.ID AND H.StatusID = 1 LEFT OUTER JOIN  
                                  REC_Code_Diploma I ON A.MainDiplomaID = I.Code LEFT OUTER JOIN  
                                  ORG_Job J ON F.JobID = J.ID LEFT OUTER JOIN  
                                  ORG_JobCategory K ON J.JobCategoryID = K.ID LEFT OUTER JOIN  
                                  HM_EM_WorkInfo M ON A.ApplicantID = M.EM_ID LEFT OUTER JOIN  
                                  REC_RecruitChannel N ON N.ID = A.ChannelID INNER JOIN  
                                  REC_Code_InterviewStatus P ON B.Status = P.Code 
                            WHERE ";
            #endregion

            string sIds = "";
            foreach (string id in ids)
            {
                Guid parsedId;
                // Only ids that parse as GUIDs are used. They are written back in the Guid's own
                // string form, so the id filter contains nothing but formatted GUID text.
                if (Guid.TryParse(id, out parsedId))
                {
                    sIds += "B.ID='" + parsedId.ToString() + "' or ";
                }
            }
            if (sIds.Length == 0)
            {
                return message;
            }
            // Removes the last " or ". For example, ids x and y give "B.ID='x' or B.ID='y'".
            sIds = sIds.Substring(0, sIds.LastIndexOf(" or "));
            sSql += sIds;

            DataTable dt;
            // Reads with ReadUncommitted isolation, so rows from uncommitted transactions can
            // appear in the result.
            DbUtils.RunSelectCommand(sSql, Isolation.ReadUncommitted, out dt);

            foreach (DataRow dr in dt.Rows)
            {
                // Each row becomes "name  position  unit," with two-space separators. The final
                // comma is trimmed just below.
                message += dr["ApplicantName"] + "  " + dr["PositionName"] + "  " + dr["UnitFullName"] + ",";
            }

            if (message.Length > 0)
            {
                message = message.Substring(0, message.Length - 1);
            }

            return message;
        }

        /// <summary>
        /// 发布状态修改
        /// </summary>
        /// <param name="planID"></param>
        /// <returns></returns>
        private string PlanListStatusChange(Guid planID)
        {
            HRPlan hrplan = new HRPlan(planID);
            HRPlanPositionCollection hrplanposcoll = new HRPlanPositionCollection(planID);
            // A plan with no positions still replies "1", so the caller sees the same result
            // either way.
            if (hrplanposcoll.Count == 0)
            {
                return "1";
            }
            foreach (HRPlanPosition hpp in hrplanposcoll)
            {
                // Only positions with ApproveStatus 0 are moved to 1 and saved; positions with
                // other values are left unchanged.
                if (hpp.ApproveStatus == 0)
                {
                    hpp.ApproveStatus = 1;
                    hpp.Save();
                }
            }
            return "1";
        }

        /// <summary>
        /// 判断现有的招聘计划中是否包含招聘职位
        /// </summary>
        /// <returns></returns>
        private string GetRecruitPlanHasPosition()
        {

            string selectValue = Request["PlanID"];

            // Reads "PlanID" from the request and replies "1" or "0".
            bool result = RecruitPlan.IsExistRecruitPosition(selectValue);

            if (result)
            {
                return "1";
            }
            return "0";

        }


        /// <summary>
        /// Takes the raw comma list of ids from the request body. It replies "flag$ids", where flag
        /// is "1" when NotDisplayInterView reports more than zero, and ids is the text it returns.
        /// For example, "1$a,b" or "0$" for an empty body.
        /// </summary>
        private string DeleteInterview(string arg)
        {
            int result = 0;
            string ids = "";
            if (arg.Length > 0)
            {
                result = InterView.NotDisplayInterView(arg.Split(','), out ids);
            }
            return string.Format("{0}${1}", result > 0 ? "1" : "0", ids);
        }

        /// <summary>
        /// 查找申请者的ID和身份证件类型
        /// </summary>
        /// <param name="interviewID"></param>
        /// <returns></returns>
        private string FindApplicantByInterview(Guid interviewID)
        {
            InterView interview = new Kingdee.ERP.HRMS.BusinessFacade.RCSystem.InterView(interviewID);
            if (interview != null)
            {
                // The reply is "applicantId|identityTypeCode".
                return interview.ApplicantID.ToString() + "|" + interview.IdentityTypeCode.ToString();
            }
            return string.Empty;
        }


        /// <summary>
        /// 判断面试信息是否已进入入职流程
        /// </summary>
        /// <param name="interviewID"></param>
        /// <returns></returns>
        private string IsInEmploymentWorkflow(Guid interviewID)
        {
            InterView interview = new Kingdee.ERP.HRMS.BusinessFacade.RCSystem.InterView(interviewID);
            // The result is "1" only for EmploymentWorkflowed, and "0" for any other workflow
            // status.
            if (interview.EmploymentWorkflowStatus == EmploymentWorkflowStatus.EmploymentWorkflowed)
            {
                return "1";
            }
            return "0";
        }

        /// <summary>
        /// 发送待办通知
        /// </summary>
        /// <param name="id"></param>
        /// <param name="HRID"></param>
        /// <returns></returns>
        private string SendNotice(string id, string HRID)
        {
            // An empty id, such as one left by a trailing comma in the ids list, yields an empty
            // line in the combined reply.
            if (id == "")
            {
                return "";
            }
            Kingdee.ERP.HRMS.BusinessFacade.RCSystem.InterView interview = new Kingdee.ERP.HRMS.BusinessFacade.RCSystem.InterView(new Guid(id));
            if (interview == null)
            {
                return "";
            }

            // The task goes to the principal of the department taken from the interview's UnitId.
            Employee principal = new Department(interview.UnitId).Principal;
            User curUser = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(WebUtils.GetCurrentUserName());
            // The title names the applicant and position, and is used as both the task subject and
            // its text.
            string strTitle = string.Format(HRResource.GetResource("请审批[{0}]的应聘材料,应聘职位：{1}", "009039054061"), interview.ApplicantName, interview.PositionName);

            // With no principal, the interview is left unchanged and a failure line naming the
            // unit is returned.
            if (principal.ID != System.Guid.Empty)
            {
                User user = principal.User;
                // The task links to the department confirmation page for this interview, with the
                // action name set.
                string url = @"../RCManage/DepartmentConfirm.aspx?viewid=" + interview.ID.ToString();
                url += "&fromAction=DeptConfirmTask";

                // The task is sent only when both the principal's user and the current user
                // resolve to non-empty ids. The status and HR updates below still happen
                // otherwise.
                if (user.ID != System.Guid.Empty && curUser.ID != System.Guid.Empty)
                {
                    Message.SendTaskForSingle(user.ID, curUser.ID, strTitle, strTitle, url, interview.ID);
                }

                Guid viewid = interview.ID;
                // Status 1 is set as soon as a principal exists, whether or not the task was sent.
                InterView.UpdateStatus(viewid.ToString(), 1);
                string fuid;
                // An HRID shorter than 10 characters falls back to the current user. A longer
                // value is treated as an employee id and mapped to that employee's user id.
                if (HRID.Length < 10)
                {
                    User thisuser = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(WebUtils.GetCurrentUserName());
                    fuid = thisuser.ID.ToString();
                }
                else
                {
                    Guid userid = InterViewProcess.GetUserIdByEmID(new Guid(HRID));
                    fuid = userid.ToString();
                }
                // The HR id must be stored before sendNoticeToHR runs, because that method reloads
                // the interview and sends the message to its stored HRID.
                InterView.UpdateHRID(interview.ID.ToString(), fuid);
                sendNoticeToHR(interview.ID);
            }
            else
            {
                return string.Format(HRResource.GetResource("[{0}]没有负责人，提交[{1}]的应聘职位[{2}]失败！", "009039054062"), interview.UnitName, interview.ApplicantName, interview.PositionName);
            }

            // Returns the success line once the status and HR updates are done.
            return string.Format(HRResource.GetResource("提交[{0}]的应聘职位[{1}]给[{2}]成功！", "009039054063"), interview.ApplicantName, interview.PositionName, interview.UnitName);
        }

        /// <summary>
        /// 通知招聘专员，他已经被指定为该应聘者应聘职位的负责人
        /// </summary>
        /// <param name="viewID"></param>
        private void sendNoticeToHR(Guid viewID)
        {
            // Reloads the interview so that it picks up the HRID just written by UpdateHRID.
            InterView view = new InterView(viewID);
            string strTitle = HRResource.GetResource("您已经被指定为{0}应聘{1}的招聘负责人！", "009039046690");
            strTitle = string.Format(strTitle, view.ApplicantName, view.PositionName);
            string strText = HRResource.GetResource("<br>请留意！", "009039046691");
            // The message is sent from the system user rather than the current user, addressed to
            // the HRID stored on the interview.
            Message.SendMessageForSingle(view.HRID, Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.SystemUser.ID, strTitle, strText);
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// Calls InitializeComponent, which attaches Page_Load to the Load event, then runs the
        /// base initialisation.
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
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
    }
}
