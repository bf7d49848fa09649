/*
 * Imports applicants from an uploaded Excel worksheet. The click handler validates the upload,
 * loads the named sheet into a DataTable and runs ImportData through a transaction wrapper.
 * ImportData reads each row by fixed column position, rejects rows with a missing name or position
 * or a bad work-time value, and skips codes that already exist. It hands the remaining rows to
 * creatapp, which saves the applicant, resolves the position through GetPosId and links the two
 * through UpdateCommonInterview. creatapp deletes the applicant again when no position is found or
 * linking fails, and results return as client alert or warning scripts.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Resources;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.OrgSystem;
using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;

namespace SylaTro.RCManage
{
    public class ApplicantImport : KDBasePage
    {
        protected System.Web.UI.WebControls.TextBox txtSheetName;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.WebControls.Literal ltmessage;
        protected System.Web.UI.HtmlControls.HtmlInputFile uploadFile;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;
        protected System.Web.UI.WebControls.LinkButton lbSure;

        private void Page_Load(object sender, EventArgs e)
        {
            PrepareResources(typeof(ApplicantImport));
        }

        /// <summary>
        /// Checks run in order and the first failure writes an alert and returns: no file or an
        /// empty one, a blank sheet name, a name not ending in .xls, then a size above 4 * 1024 *
        /// 1024 = 4,194,304 bytes.
        /// </summary>
        private void lbSure_Click(object sender, EventArgs e)
        {
            if (uploadFile.PostedFile == null || uploadFile.PostedFile.ContentLength <= 0)
            {
                ltmessage.Text = "alert('" + HRResource.GetResource("导入的文件不能空！", "009039046441") + "');";
                return;
            }

            if (txtSheetName.Text == string.Empty)
            {
                ltmessage.Text = "alert('" + HRResource.GetResource("工作表名称不能为空！", "009039045791") + "');";
                return;
            }

            // The test ignores case but needs the exact ending, so 'Data.XLS' passes while
            // 'data.xlsx' is rejected.
            if (!uploadFile.PostedFile.FileName.ToLower().EndsWith(".xls"))
            {
                ltmessage.Text = "alert('" + HRResource.GetResource("导入的文件格式必须是Excel！", "009039046442") + "');";
                return;
            }

            if (uploadFile.PostedFile.ContentLength > 4 * 1024 * 1024)
            {
                ltmessage.Text = "alert('" + HRResource.GetResource("导入的文件大小不能超过4M！", "009039046443") + "');";
                return;
            }

            try
            {
                // The sheet name typed by the user picks which worksheet of the uploaded stream
                // becomes the table.
                ExcelLoader objExcel = new ExcelLoader(uploadFile.PostedFile.InputStream, txtSheetName.Text);

                DataTable dt = objExcel.Load();

                RunInTransaction runInTransaction1 = new RunInTransaction();

                RunInTransactionWithParamsDelegate dRunInTransactionWithParamsDelegate = new RunInTransactionWithParamsDelegate(ImportData);

                // ImportData receives the table as the first element of the parameter array. It
                // catches its own exceptions and writes them to ltmessage, so errors while
                // importing rows do not reach the catch below.
                runInTransaction1.Run(dRunInTransactionWithParamsDelegate, new object[] { dt });

                // The return flag is set whenever the transaction call returns, including when
                // some rows failed, because per-row failures are reported through ltmessage rather
                // than thrown.
                this.ltscript.Text = "pagereturnvalue='true';";
            }
            catch (Exception ex)
            {
                // Reached for loader or transaction-wrapper failures; the text is escaped before
                // it goes inside the quoted alert.
                this.ltmessage.Text = "alert('" + this.EscapeString(ex.Message) + "');";
            }
        }

        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            // InitializeComponent attaches the click and Load handlers and sets the button
            // captions before base.OnInit runs.
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.lbSure.Click += new EventHandler(lbSure_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            this.imgBtnSure.Text = HRResource.GetResource("确定", "009039044261");
            this.imgBtnCancel.Text = HRResource.GetResource("取消", "009039044262");
        }

        /// <summary>
        /// 获得Excel中性别代码
        /// </summary>
        /// <param name="sexType">性别</param>
        /// <returns>女：1 默认值：0</returns>
        private int GetSexCode(string sexType)
        {
            // Only the exact value 女 yields 1; every other input, including empty or padded text,
            // yields 0. ImportData trims the cell before it reaches here.
            int iSexType = 0;
            if (sexType == "女")
            {
                iSexType = 1;
            }
            else
            {
                iSexType = 0;
            }

            return iSexType;
        }

        /// <summary>
        /// 查找应聘职位，如果存在返回活动ID、职位ID和申请日期，如果不存在，返回组织外职位ID
        /// </summary>
        public void GetPosId(string fpositionname, string unitFullName, out string posidsIn, out string posidsOut, out string activityids, out string appdate)
        {
            // The outputs start empty so callers can test for "" to see what was found. The
            // in-organisation lookup runs first and only its first row is read: column 0 as
            // activity, 1 as position, 2 as date. The out-of-organisation lookup runs only when
            // the first returns no rows, and then only posidsOut can be set.
            activityids = "";
            posidsIn = "";
            appdate = "";
            posidsOut = "";
            DataTable dt = Applicant.GetPosId(fpositionname, unitFullName);
            if (dt.Rows.Count > 0)
            {
                if (dt.Rows[0][0].ToString() != "")
                {
                    activityids = dt.Rows[0][0].ToString();
                }

                if (dt.Rows[0][1].ToString() != "")
                {
                    posidsIn = dt.Rows[0][1].ToString();
                }

                if (dt.Rows[0][2].ToString() != "")
                {
                    appdate = dt.Rows[0][2].ToString();
                }
            }
            else
            {
                dt = Applicant.GetPosIdOut(fpositionname, unitFullName);
                if (dt.Rows.Count > 0)
                {
                    if (dt.Rows[0][0].ToString() != "")
                    {
                        posidsOut = dt.Rows[0][0].ToString();
                    }
                }
            }
        }

        /// <summary>
        /// 更新应聘人的面试职位
        /// </summary>
        private bool UpdateCommonInterview(string appid, int status, string posidsIn, string posidsOut, string activityids_p, string applydates_p, string delflags_p)
        {
            bool ok = false;
            string applicuntid = appid;
            int i = 0;
            string[] posids;
            string[] activityids;
            string[] applydates;
            string[] delflags;
            InterView iv;
            int ss = status;

            try
            {
                string[] posidsout;

                // The in-organisation IDs are comma-separated, and the activity, date and flag
                // lists are split the same way and read with the same index, so entry i of each
                // list belongs to position i.
                if (posidsIn != "" && posidsIn != string.Empty)
                {
                    posids = posidsIn.Split(',');
                    activityids = activityids_p.Split(',');
                    applydates = applydates_p.Split(',');
                    delflags = delflags_p.Split(',');
                    // With all three lists present, each position is reconciled. If the applicant
                    // has no record for it and its flag is "1", a new interview is saved with the
                    // given status. If a record exists, flag "1" updates it and any other flag
                    // deletes it.
                    if (applydates_p != "" && delflags_p != "" && activityids_p != "")
                    {
                        for (i = 0; i < posids.Length; i++)
                        {
                            if (!RecruitPosition.IsHasPosition(applicuntid, posids[i].ToString()))
                            {
                                if (delflags[i] == "1")
                                {
                                    iv = new InterView();
                                    iv.ID = Guid.NewGuid();
                                    iv.ApplicantID = new Guid(applicuntid);
                                    iv.PositionID = new Guid(posids[i].ToString());
                                    // An empty activity or the value "no" leaves ActivityID unset.
                                    if (activityids[i] != null && activityids[i] != string.Empty && activityids[i] != "no")
                                    {
                                        iv.ActivityID = new Guid(activityids[i].ToString());
                                    }
                                    if (applydates[i] != "" || applydates[i] != string.Empty)
                                    {
                                        iv.ApplicantDate = DateTime.Parse(applydates[i].ToString());
                                    }
                                    else
                                    {
                                        iv.ApplicantDate = System.DateTime.Now;
                                    }
                                    iv.Status = ss;
                                    iv.Save();
                                }
                            }
                            else
                            {
                                if (delflags[i] == "1")
                                {
                                    InterView.InterviewUpdate(new Guid(applicuntid), new Guid(posids[i]), activityids[i], DateTime.Parse(applydates[i]));
                                }
                                else
                                {
                                    InterView.InterviewDelete(new Guid(applicuntid), new Guid(posids[i]));
                                }
                            }
                        }
                    }
                    else
                    {
                        // Without the activity, date and flag lists, each in-organisation position
                        // gets a new interview dated now with status 8, with no check for an
                        // existing record.
                        for (i = 0; i < posids.Length; i++)
                        {
                            iv = new InterView();
                            iv.ID = Guid.NewGuid();
                            iv.ApplicantID = new Guid(applicuntid);
                            iv.PositionID = new Guid(posids[i].ToString());
                            iv.ApplicantDate = System.DateTime.Now;
                            iv.Status = 8;
                            iv.Save();
                        }
                    }
                }

                // Out-of-organisation IDs only add records, and a position the applicant already
                // has is skipped.
                if (posidsOut != "" && posidsOut != string.Empty)
                {
                    posidsout = posidsOut.Split(',');
                    foreach (string param in posidsout)
                    {
                        if (!RecruitPosition.IsHasPosition(applicuntid, param))
                        {
                            iv = new InterView();
                            iv.ID = Guid.NewGuid();
                            iv.ApplicantID = new Guid(applicuntid);
                            iv.PositionID = new Guid(param);
                            iv.ApplicantDate = System.DateTime.Now;
                            iv.Status = 8;
                            iv.Save();
                        }
                    }
                }
                // Any exception, such as a non-GUID ID or an unparsable date, makes the method
                // return false; interviews saved before the failure are not removed here.
                ok = true;
            }
            catch
            {
                ok = false;
            }

            return ok;
        }

        private string getChannelIdbyName(string channelName)
        {
            // An empty name skips the lookup. Otherwise the first cell of the first row is the ID,
            // and no match gives an empty string.
            string channelId = "";

            if (channelName != "")
            {
                DataTable channelInfo = RecruitChannel.GetChannelIdByName(channelName);
                if (channelInfo.Rows.Count > 0)
                {
                    channelId = channelInfo.Rows[0][0].ToString();
                }
            }
            return channelId;
        }

        /// <summary>
        /// 防止日期类型无效
        /// </summary>
        private string checkDateTime(string strDt)
        {
            // Convert.ToDateTime serves only as a test: text that parses is returned unchanged,
            // and anything else becomes an empty string, so '' returns ''.
            string strDtnull = "";
            try
            {
                Convert.ToDateTime(strDt);
                strDtnull = strDt;
                return strDtnull;
            }
            catch
            {
                strDtnull = "";
                return strDtnull;
            }
        }

        private string checkNum(string strNum)
        {
            // Text that parses as an Int32 is returned as written, otherwise "0": '12' stays '12',
            // while '1.5' or '' becomes '0'.
            string strnull = "0";
            try
            {
                Convert.ToInt32(strNum);
                strnull = strNum;
                return strnull;
            }
            catch
            {
                strnull = "0";
                return strnull;
            }
        }

        /// <summary>
        /// 按名称获取行业相似度
        /// </summary>
        private string GetTradeSimilarityIdByNamet(string tradeSimilarityName)
        {
            string tradeSimilarityId = "";

            // An empty name returns an empty ID without a lookup; otherwise the first cell of the
            // first row is used.
            if (tradeSimilarityName != "")
            {
                DataTable tradeSimilarityInfo = CodeClass.GetTradeSimilarityIdByNamet(tradeSimilarityName);
                if (tradeSimilarityInfo.Rows.Count > 0)
                {
                    tradeSimilarityId = tradeSimilarityInfo.Rows[0][0].ToString();
                }
            }

            return tradeSimilarityId;
        }

        /// <summary>
        /// 按名称获取职位相似度
        /// </summary>
        private string GetPositionSimilarityIdByName(string positionSimilarityName)
        {
            string positionSimilarityId = "";

            // Same rule as the trade lookup: an empty name or no match gives an empty string.
            if (positionSimilarityName != "")
            {
                DataTable positionSimilarityInfo = CodeClass.GetPositionSimilarityIdByName(positionSimilarityName);
                if (positionSimilarityInfo.Rows.Count > 0)
                {
                    positionSimilarityId = positionSimilarityInfo.Rows[0][0].ToString();
                }
            }

            return positionSimilarityId;
        }

        /// <summary>
        /// 转换为整数字符串，失败返回0
        /// </summary>
        private string GetIntType(string strVal)
        {
            string retVal = "0";
            try
            {
                // Parsing and reformatting normalises the text, so ' 25 ' becomes '25'. '25.5', ''
                // or null leave the default "0".
                retVal = int.Parse(strVal).ToString();
            }
            catch { }
            return retVal;
        }

        /// <summary>
        /// 转换为小数字符串，失败返回0
        /// </summary>
        private string GetDecimalType(string strVal)
        {
            string retVal = "0";
            try
            {
                // decimal.Parse keeps the written scale, so '1.70' stays '1.70'; text that does
                // not parse leaves "0".
                retVal = decimal.Parse(strVal).ToString();
            }
            catch { }
            return retVal;
        }

        /// <summary>
        /// 添加应聘人
        /// </summary>
        private bool creatapp(string appname, string number, string fpositionname, string fotherapplypos, string idcard, string age, string sex_p, string fweight, string fstature, string mobile, string companytel, string hometel, string address,
            string email, string fnowabode, string jiguan, string chushengdi, string postcode, string continuworktime, string ffileplace,
            string zhiyeleibie, string currenttrade, string fapplyreason, string fmerit, string fhobby, string unitFullName_p)
        {
            bool ok = false;
            try
            {
                // The empty locals below fill slots of the argument array that the sheet does not
                // supply.
                int sextype = GetSexCode(sex_p);
                string maritalstatus = "";
                string politicalstatus = "";
                string homephonecode = "";
                string homephone = "";
                string unitphonecode = "";
                string unitphone = "";
                string mobilephonecode = "";
                string mobilephone = "";
                string fax = "";
                int fstate = 0;
                string fwebpage = "";
                string fskill = "";
                string fgraduateschool = "";
                string healthcondition = "";
                int ftype = 0;
                int worktime = 0;
                // An unparsable work time is swallowed and falls back to 0, so continuworktime
                // always goes on as an integer string.
                try
                {
                    if (continuworktime != "")
                    {
                        worktime = Int32.Parse(continuworktime);
                    }
                }
                catch
                {
                }
                continuworktime = worktime.ToString();
                string unituriastatus = "";
                string trainuriastatus = "";
                string homeuriastatus = "";
                string institution = "";
                string interview = "";
                string picturepath = "";
                string speciality = "";
                string introduction = "";
                string electronicaddress = "";
                string checkresult = "";
                string filepath = "";
                string referralperson = "";
                object[] param;
                string strbirthdate = "";
                string bornplace = "";
                string floworddepartment = "";
                string fstreet = "";
                string availableday = "";
                string promisecontent = "";
                string replydate = "";

                // The array is positional: AddApplicant reads values by their place in it, so
                // inserting or moving an entry shifts every later field. Age passes through
                // GetIntType, stature and weight through GetDecimalType, and the date slots
                // through checkDateTime.
                param = new object[]{appname, idcard, mobile, address, email, sextype, maritalstatus, politicalstatus, homephonecode, homephone,
                                               unitphonecode, mobilephonecode, mobilephone, fax, fwebpage, fgraduateschool, jiguan, chushengdi, postcode,
                                               fskill, speciality, picturepath, zhiyeleibie, healthcondition, continuworktime, currenttrade, electronicaddress, companytel,
                                               hometel, GetIntType(age), institution, unitphone, unituriastatus, homeuriastatus, floworddepartment, "",
                                               referralperson, introduction, "", number, trainuriastatus, interview, filepath, bornplace, checkresult, fstreet, fnowabode,
                                               GetDecimalType(fstature), GetDecimalType(fweight), checkDateTime(strbirthdate), ffileplace, fmerit, fhobby,
                                               fapplyreason, promisecontent, 0, fotherapplypos, checkDateTime(availableday), checkDateTime(replydate), fpositionname };

                Guid resultid = Guid.Empty;
                // The returned ID is what the position lookup, linking, score and cleanup calls
                // below all use; ftype selects the high-type branch only when it is 1.
                resultid = Applicant.AddApplicant(param, ftype);

                string posid, posidsOut, activityids, applydate;
                // "1" is the flag that makes UpdateCommonInterview create or update the record
                // instead of deleting it.
                string fdelkey = "1";
                posid = "";
                posidsOut = "";
                activityids = "";
                applydate = "";

                //查找是否选择了某（些）职位，如果没有添加或编辑该人员，则删除该人员。
                this.GetPosId(fpositionname, unitFullName_p, out posid, out posidsOut, out activityids, out applydate);
                if (applydate != "")
                {
                    // When the date text contains '~', only the part before it is kept, trimmed,
                    // so 'A ~ B' becomes 'A'.
                    applydate = applydate.Split('~')[0].Trim();
                }
                // If neither lookup found a position, the applicant just created is deleted and
                // false is returned, which ImportData reports as a missing position.
                if (posid != "" || posidsOut != "")
                {
                    string[] posidsin = posid.Split(',');
                    if (ftype == 1)
                    {
                        String HighTypeLevel = "";
                        if (HighTypeLevel == "")
                        {
                            HighTypeLevel = "1";
                        }
                        // Out-of-organisation IDs are merged into the list passed on; an
                        // in-organisation string of ten characters or fewer is replaced by them
                        // instead of being joined.
                        if (posidsOut != "")
                        {
                            string allposid = posid;
                            if (allposid.Length > 10)
                            {
                                allposid = allposid + "," + posidsOut;
                            }
                            else
                            {
                                allposid = posidsOut;
                            }
                            posidsin = allposid.Split(',');
                        }
                        Applicant.AddApplicantToHighType(resultid.ToString(), posidsin, Int32.Parse(HighTypeLevel));
                        ok = true;
                    }
                    else
                    {
                        //修改应聘人应聘人--》线性应聘人和应聘职位--》面试职位
                        if (UpdateCommonInterview(resultid.ToString(), fstate, posid, posidsOut, activityids, applydate, fdelkey))
                        {
                            ok = true;
                        }
                        else
                        {
                            // A failed link removes the new applicant, so the import leaves no
                            // applicant without a position record.
                            Applicant.DeleteApplicant(resultid.ToString());
                            ok = false;
                        }
                    }
                }
                else
                {
                    Applicant.DeleteApplicant(resultid.ToString());
                    ok = false;
                }

                //线性应聘人
                string score = "0";
                string remark = "0";
                // A score record is written only after a successful link that has both an
                // in-organisation position and an activity. Both strings are parsed as single
                // GUIDs, and a parse failure is caught below, setting the result to false.
                if (activityids != "" && posid != "" && resultid != Guid.Empty)
                {
                    if (ok)
                    {
                        Guid activityid = new Guid(activityids);
                        Guid oPosid = new Guid(posid);
                        InterView.SaveScore(resultid, activityid, oPosid, score, remark);
                    }
                }
            }
            catch
            {
                // Any exception above returns false, which the caller reports with the
                // missing-position message.
                ok = false;
            }

            return ok;
        }

        private void ImportData(params object[] list)
        {
            // The message literal is cleared first so that only this import's result is shown.
            ltmessage.Text = "";
            try
            {
                // The table is the first element of the array built by the click handler.
                DataTable dtSource = (DataTable)list[0];

                int iCnt = dtSource.Rows.Count;

                if (iCnt > 0)
                {
                    string strErr = "";
                    int i = 0;
                    int j = 0;
                    string strExist = "";

                    foreach (DataRow dr in dtSource.Rows)
                    {
                        #region 初始变量
                        // i is the 1-based count of data rows used in every per-row message; j
                        // counts rows that creatapp imported.
                        i++;//note 行数
                        // Columns are read by position, not by header, so the sheet must follow
                        // the template layout: 1 code, 2 name, 3 position, 4 other position, 6
                        // unit full name, 7 to 27 personal fields. Indexes 0 and 5 are not read.
                        string strNumber = dr[1].ToString().Trim();//note 编码
                        string strName = dr[2].ToString().Trim();//note 姓名
                        #endregion

                        #region 非空判断
                        // Validation failures go into strErr and skip the row; name is checked
                        // before position, so a row missing both reports only the name.
                        if (strName == "")
                        {
                            strErr += HRResource.GetResource("第", "009039045800") + i + HRResource.GetResource("行的应聘人姓名为空，该行记录导入失败！", "009039046444") + "\r\n";
                            continue;
                        }
                        string strFPositionName = dr[3].ToString().Trim();//note 应聘职位名称
                        string strFOtherApplyPos = dr[4].ToString().Trim();//note 兼应职位
                        if (strFPositionName == "")
                        {
                            strErr += HRResource.GetResource("第", "009039045800") + i + HRResource.GetResource("行的应聘职位为空，该行记录导入失败！", "009039046445") + "\r\n";
                            continue;
                        }
                        string unitFullName = dr[6].ToString().Trim();//note 应聘组织单元
                        string strIDCard = dr[7].ToString().Trim();//note 身份证号
                        string strAge = dr[8].ToString().Trim();//note 年龄
                        string strgender = dr[9].ToString().Trim();//note 性别
                        string strFWeight = dr[10].ToString().Trim();//note 体重
                        string strFStature = dr[11].ToString().Trim();//note 身高
                        string strMobile = dr[12].ToString().Trim();//note 手机
                        string strCompanyTel = dr[13].ToString().Trim();//note 公司电话
                        string strHomeTel = dr[14].ToString().Trim();//note 家庭电话
                        string strAddress = dr[15].ToString().Trim();//note 家庭地址
                        string strEmail = dr[16].ToString().Trim();//note 电子邮件
                        string strFNowAbode = dr[17].ToString().Trim();//note 现住地
                        string strJiGuan = dr[18].ToString().Trim();//note 籍贯
                        string strChuShengDi = dr[19].ToString().Trim();//note 出生地
                        string strPostCode = dr[20].ToString().Trim();//note 邮政编码
                        string strContinueWorkTime = dr[21].ToString().Trim();//note 入司前连续工作时间
                        // An empty work time is allowed. Otherwise GetInt's int.MinValue marks
                        // text that is not an integer, so 'abc' and '-3' both reject the row while
                        // '0' and '12' pass.
                        if (strContinueWorkTime.Length > 0)
                        {
                            int tmp = this.GetInt(strContinueWorkTime);
                            if (tmp == int.MinValue || tmp < 0)
                            {
                                strErr += HRResource.GetResource("第", "009039045800") + i + HRResource.GetResource("行的入司前连续工作时间必须为正整数，该行记录导入失败！", "009039046451") + "\r\n";
                                continue;
                            }
                        }
                        string strFFilePlace = dr[22].ToString().Trim();//note 档案所在地
                        string strZhiYeLeiBie = dr[23].ToString().Trim();//note 职位类别
                        string strCurrentTrade = dr[24].ToString().Trim();//note 当前行业
                        string strDuty = dr[25].ToString().Trim();//note 应聘原因
                        string strMerit = dr[26].ToString().Trim();//note 特长
                        string strHobby = dr[27].ToString().Trim();//note 爱好
                        #endregion

                        #region 导入条件值变量
                        // A blank code bypasses the uniqueness check, so rows without a code are
                        // always attempted; an existing code is recorded in strExist without
                        // calling creatapp.
                        if (strNumber.Trim() == "" || !Applicant.IsExistUniqueCode(strNumber))
                        {
                            if (creatapp(strName, strNumber, strFPositionName, strFOtherApplyPos, strIDCard, strAge, strgender, strFWeight, strFStature, strMobile, strCompanyTel, strHomeTel, strAddress,
                            strEmail, strFNowAbode, strJiGuan, strChuShengDi, strPostCode, strContinueWorkTime, strFFilePlace, strZhiYeLeiBie, strCurrentTrade, strDuty,
                            strMerit, strHobby, unitFullName))
                            {
                                j++;
                            }
                            else
                            {
                                // creatapp returns false for any failure, not only a missing
                                // position, and all such rows get this message.
                                strExist += HRResource.GetResource("第", "009039045800") + i + HRResource.GetResource("行的应聘职位不存在，该行导入失败！", "009039046449") + "\r\n";
                            }
                        }
                        else
                        {
                            strExist += HRResource.GetResource("第", "009039045800") + i + HRResource.GetResource("行的应聘人编号已经存在，该行记录导入失败！", "009039046448") + "\r\n";
                        }
                        #endregion
                    }

                    // With no validation errors, the plain success alert appears only when every
                    // row was imported; otherwise a warning lists strExist. When strErr is not
                    // empty, the warning lists only strErr, while the failed count iCnt - j covers
                    // both kinds, so 10 rows with 7 imported report 3.
                    if (strErr == "")
                    {
                        if (j == iCnt)
                        {
                            ltmessage.Text = "alert('" + HRResource.GetResource("导入数据成功，共导入", "009039045830") + j + HRResource.GetResource("条数据！", "009039045831") + "');";
                        }
                        else
                        {
                            this.Page.RegisterClientScriptBlock(System.Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", "", HRResource.GetResource("导入数据完成，成功导入", "009039045833") + j + HRResource.GetResource("条数据，有", "009039046446") + (iCnt - j) + HRResource.GetResource("条数据未成功导入！", "009039046447"), strExist));
                        }
                    }
                    else
                    {
                        this.Page.RegisterClientScriptBlock(System.Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", "", HRResource.GetResource("导入数据完成，成功导入", "009039045833") + j + HRResource.GetResource("条数据，有", "009039046446") + (iCnt - j) + HRResource.GetResource("条数据未成功导入！", "009039046447"), strErr));
                    }
                }
                else
                {
                    // An empty sheet produces a plain alert and nothing is imported.
                    ltmessage.Text = "alert('" + HRResource.GetResource("导入文件没有数据！", "009039045832") + "');";
                }
            }
            catch (Exception ex)
            {
                // Errors are turned into an escaped alert here instead of propagating, so the
                // click handler's catch does not see them.
                ltmessage.Text = "alert('" + this.EscapeString(ex.Message) + "');";
            }
        }

        /// <summary>
        /// 将一个字符串转换成整数。
        /// </summary>
        /// <param name="integ">待转换的字符串</param>
        /// <returns>如果转换失败，则返回int.MinValue</returns>
        private int GetInt(string integ)
        {
            // int.MinValue is the failure value; the text '-2147483648' parses to the same number,
            // and ImportData rejects both as negative.
            try
            {
                return int.Parse(integ);
            }
            catch
            {
                return int.MinValue;
            }
        }
    }
}
