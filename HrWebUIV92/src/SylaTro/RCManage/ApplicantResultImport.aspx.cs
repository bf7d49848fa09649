/*
 * Imports applicants and their interview results from an uploaded Excel sheet. btnOk_Click, wired
 * to lbRefresh, checks that the upload is present, ends in .xls and is at most 4 MB, and that a
 * sheet name is given. It loads that sheet into a DataTable with ExcelLoader and runs ImportData
 * through RunInTransaction. ImportData walks each row: it resolves position, diploma, channel and
 * hire status, then creates an applicant or finds one by unique code. It next creates or updates
 * the InterView for that applicant and position and saves one InterViewProcess per filled
 * nine-column block. Row failures are gathered into a log and reported with success counts through
 * ltscript or a client script block.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
using Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;

namespace SylaTro.RCManage
{
    /// <summary>

    /// 应聘人结果导入
    /// </summary>
    public class ApplicantResultImport : KDBasePage
    {
        /// <summary>
        /// Name of the worksheet handed to ExcelLoader; an empty value stops the import.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtSheetName;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.HtmlControls.HtmlInputFile uploadFile;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;
        protected System.Web.UI.WebControls.LinkButton lbSure;
        /// <summary>
        /// Clicking this link runs btnOk_Click, which starts the import.
        /// </summary>
        protected System.Web.UI.WebControls.LinkButton lbRefresh;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // Only loads resources; all the import work happens on the lbRefresh click.
            PrepareResources(typeof(ApplicantResultImport));
        }

        protected override void OnInit(EventArgs e)
        {
            // Handlers are attached here, before base.OnInit, so Load and the click event are
            // wired before they can fire.
            InitializeComponent();
            base.OnInit(e);
        }
        /// <summary>

        /// 设置按钮上的值 
        /// </summary>
        private void InitializeComponent()
        {
            lbRefresh.Click += new System.EventHandler(this.btnOk_Click);    
            this.Load += new System.EventHandler(this.Page_Load);            
            imgBtnSure.Text = HRResource.GetResource("确定", "009039044261");
            imgBtnCancel.Text = HRResource.GetResource("取消", "009039044262");
        }

        /// <summary>
        /// Checks the upload, then reads the named sheet into a DataTable and imports it through
        /// RunInTransaction. Any exception that escapes the import ends up
        /// as a single alert.
        /// </summary>
        private void btnOk_Click(object sender, System.EventArgs e)
        {
            //上传文件为空
            if (uploadFile.PostedFile == null || uploadFile.PostedFile.ContentLength <= 0)
            {
                // A ContentLength of 0 also catches a file that was chosen but is empty.
                ltscript.Text = "alert('" + HRResource.GetResource("导入的文件不能空！", "009039046441") + "');";
                return;
            }

            //工作表名称
            if (txtSheetName.Text == string.Empty)
            {
                ltscript.Text = "alert('" + HRResource.GetResource("工作表名称不能为空！", "009039045791") + "');";
                return;
            }
           
            //导入的文件类型不对
            if (!uploadFile.PostedFile.FileName.ToLower().EndsWith(".xls"))
            {
                // Only the .xls extension passes, compared case-insensitively, so a .xlsx file is
                // refused.
                ltscript.Text = "alert('" + HRResource.GetResource("导入的文件格式必须是Excel！", "009039045788") + "');";
                return;
            }

            //文件大小不能超过4M
            if (uploadFile.PostedFile.ContentLength > 4194304)
            {
                // The limit 4194304 is 4 × 1024 × 1024 bytes; the test is >, so a file of exactly
                // 4 MB is accepted.
                ltscript.Text = "alert('" + HRResource.GetResource("导入的文件大小不能超过4M！", "009039046655") + "');";
                return;
            }

            try
            {
                // The named sheet is read straight from the upload stream; the file is not saved
                // first.
                DocumentLoader dataLoad = new ExcelLoader(uploadFile.PostedFile.InputStream, txtSheetName.Text);
                DataTable dt = dataLoad.Load();

                RunInTransaction rit = new RunInTransaction();

                // ImportData takes a params array, so the table travels as its first element and
                // is cast back there.
                rit.Run(ImportData, new object[] { dt });                
            }
            catch (Exception ex)
            {
                // The exception text is escaped before it goes inside the single-quoted alert.
                ltscript.Text = "alert('" + this.EscapeString(ex.Message) + "');";
            }

        }

        private void ImportData(params object[] list)
        {
            // Cleared first; the branches below either replace it with an alert or append the
            // refresh flag.
            ltscript.Text = "";

            // The DataTable built in btnOk_Click arrives as list[0].
            DataTable tab = (DataTable)list[0];
            //应聘人条数
            int appCount = tab.Rows.Count;
            //应聘人条数
            if (appCount > 0)
            {
                //日志文件
                string logInfo = "";
              
                //日志文件
                string msgInfo = "";

                //记录总条数
                int nRecordCount = 0;

                //成功记录条数
                int nSuccessCount = 0;

                // Sheet layout: columns 0 to 9 hold fixed applicant fields, then come zero or more
                // nine-column interview blocks, then one hire-status column and 20 trailing
                // personal fields.
                int nColCount = tab.Columns.Count;

                //竖线出现的下标
                //----------------------
                int fixStartCol = 10;
                // fixEndCol counts the trailing fields read from nColIndex to nColIndex + 19, and
                // linecolCount is the width of one interview block.
                int fixEndCol = 20;
                int linecolCount = 9;
                //----------------------

                if ((nColCount - fixStartCol - fixEndCol - 1) % linecolCount != 0)
                {
                    // Reached when the columns left for interview blocks are not a multiple of 9:
                    // 50 columns leave 50 − 10 − 20 − 1 = 19, which fails, while 49 columns leave
                    // 18, which is two blocks.
                    ltscript.Text = "alert('" + HRResource.GetResource("导入文件的工作表数据不是标准格式，请在最新模板的基础上填入数据，然后再导入！", "009039046671") + "');";
                    return;
                }
                    
                bool bSuccess = false;
                Guid appId;
                //循环
                foreach (DataRow dr in tab.Rows)
                {
                    // Reset per row so that no outcome or applicant ID from the previous row
                    // carries over.
                    bSuccess = false;
                    appId = Guid.Empty;
                    //记录总条数
                    nRecordCount += 1;
                    ///1.
                    string funiquenumber = dr[1].ToString().Trim();
                    ///2.
                    string appname = dr[2].ToString().Trim();
                    // Name and position are required; a missing one is logged with the 1-based row
                    // count and the row is skipped without counting.
                    if (appname == "")
                    {
                        logInfo += string.Format(HRResource.GetResource("第{0}行的应聘人姓名为空，该行记录导入失败！", "009039046656"), nRecordCount.ToString()) + "\r\n";
                        continue;
                    }
                    ///3.
                    string fpositionname = dr[3].ToString().Trim();
                    if (fpositionname == "")
                    {
                        logInfo += string.Format(HRResource.GetResource("第{0}行的应聘职位为空，该行记录导入失败！", "009039046657"), nRecordCount.ToString()) + "\r\n";
                        continue;
                    }
                    ///4.
                    string unitname = dr[4].ToString().Trim();                 
                    //检查获取职位id
                    Guid posId;
                    // GetPosId leaves posId as Guid.Empty when neither the internal nor the
                    // external lookup finds the position under that unit.
                    GetPosId(fpositionname,unitname, out posId);
                    if (posId == Guid.Empty)
                    {
                        logInfo += string.Format(HRResource.GetResource("第{0}行的应聘职位不存在，该行记录导入失败！", "009039046663"), nRecordCount.ToString()) + "\r\n";
                        continue;
                    }
                    ///5.
                    string sex_p = dr[5].ToString().Trim();
                    ///6.
                    string age = dr[6].ToString().Trim();
                    ///7.
                    string mainDiplomaName = dr[7].ToString().Trim();
                    //最高学历的检查
                    int nMainDiplomaId = Applicant.GetMainDiplomaId(mainDiplomaName);
                    // An empty diploma is allowed; a non-empty one must map to a nonzero ID.
                    if (mainDiplomaName != "" && nMainDiplomaId == 0)
                    {
                        logInfo += string.Format(HRResource.GetResource("第{0}行的最高学历输入错误，该行记录导入失败！", "009039046675"), nRecordCount.ToString()) + "\r\n";
                        continue;
                    }
                    ///8.
                    string channelName = dr[8].ToString().Trim();                   
                    string channelId;
                    string channelTypeId;
                    // Both out values stay "" for an empty or unmatched name, so only a non-empty
                    // name with no match is an error.
                    getChannelIdAndTypeIdByChannelName(channelName,out channelId,out channelTypeId);
                    if (channelName != "" && channelId == "")
                    {
                        logInfo += string.Format(HRResource.GetResource("第{0}行的招聘渠道输入错误，该行记录导入失败！", "009039046674"), nRecordCount.ToString()) + "\r\n";
                        continue;
                    }
                    ///9.
                    string lltodate = dr[9].ToString().Trim();
                   
                    //应聘状态
                    int nColIndexHireStatus = nColCount - fixEndCol - 1;
                    // Hire status sits just before the trailing block; with 49 columns its index
                    // is 49 − 20 − 1 = 28, and the trailing fields run from 29 to 48.
                    string appStatus = dr[nColIndexHireStatus].ToString().Trim();
                    int hireStatus = GetHireStatus(appStatus);
                    // 20 is the value GetHireStatus returns when the text holds none of the known
                    // status keywords.
                    if (hireStatus == 20)
                    {
                        logInfo += string.Format(HRResource.GetResource("第{0}行的录用情况输入错误，该行记录导入失败！", "009039046665"), nRecordCount.ToString()) + "\r\n";
                        continue;
                    }              


                    //从列名“证件号码”开始的

                    int nColIndex = nColCount - fixEndCol;
                    //证件号码
                    string idcard = dr[nColIndex].ToString().Trim();
                    //体重
                    string fweight = dr[nColIndex + 1].ToString().Trim();
                    //身高
                    string fstature = dr[nColIndex + 2].ToString().Trim();
                    //手机
                    string mobile = dr[nColIndex + 3].ToString().Trim();
                    //公司电话
                    string companytel = dr[nColIndex + 4].ToString().Trim();
                    //家庭电话
                    string hometel = dr[nColIndex + 5].ToString().Trim();
                    //地址
                    string address = dr[nColIndex + 6].ToString().Trim();
                    //邮箱
                    string email = dr[nColIndex + 7].ToString().Trim();
                    //现居住地
                    string fnowabode = dr[nColIndex + 8].ToString().Trim();
                    //籍贯
                    string jiguan = dr[nColIndex + 9].ToString().Trim();
                    //出生地
                    string chushengdi = dr[nColIndex + 10].ToString().Trim();
                    //邮编
                    string postcode = dr[nColIndex + 11].ToString().Trim();
                    //连续工龄
                    string continuworktime = dr[nColIndex + 12].ToString().Trim();
                    //档案所在地
                    string ffileplace = dr[nColIndex + 13].ToString().Trim();
                    //职业类别
                    string zhiyeleibie = dr[nColIndex + 14].ToString().Trim();
                    //当前行业
                    string currenttrade = dr[nColIndex + 15].ToString().Trim();
                    //应聘原因
                    string fapplyreason = dr[nColIndex + 16].ToString().Trim();
                    //特长
                    string fmerit = dr[nColIndex + 17].ToString().Trim();
                    //爱好
                    string fhobby = dr[nColIndex + 18].ToString().Trim();
                    //其他应聘职位
                    string fotherapplypos = dr[nColIndex + 19].ToString().Trim();

                    /*如果编码没有重复，新增人员数据，然后设置“面试状态”
                    否若编号已存在则更新人员的“面试状态”。*/
                    if (funiquenumber.Trim() == "" || !Applicant.IsExistUniqueCode(funiquenumber))
                    {
                        //简历收集日期不合法
                        if (lltodate != "" && checkDateTime(lltodate) == "")
                        {
                            // The collection date is checked only for a new applicant;
                            // checkDateTime returns "" when the text does not convert, and the row
                            // is then skipped before anything is created.
                            logInfo += string.Format(HRResource.GetResource("第{0}行的简历收集时间不合法，该行记录导入失败！", "009039046664"), nRecordCount.ToString()) + "\r\n";
                            continue;
                        }

                        // creatapp fills most applicant fields; the collection date and top
                        // diploma are written afterwards, and only when the sheet gives them.
                        appId = creatapp(appname, funiquenumber, fpositionname, fotherapplypos, idcard, age, sex_p, fweight, fstature, mobile, companytel, hometel, address, email, fnowabode, jiguan, chushengdi, postcode, continuworktime, ffileplace, zhiyeleibie, currenttrade, fapplyreason, fmerit, fhobby, unitname, channelId, channelTypeId);
                        //填报时间
                        if (lltodate != "")
                            Applicant.UpdateConnectDate(appId, DateTime.Parse(lltodate));
                        //最高学历
                        if (mainDiplomaName != "")
                            Applicant.UpdateMainDiplomaId(appId, nMainDiplomaId);

                        // A newly created applicant counts as a success even without interview
                        // blocks; an applicant found by unique code counts only after its blocks
                        // are processed without error.
                        bSuccess = true;
                    }
                    else
                    {
                        //更新该应聘人的“招聘过程”                       
                        appId = Applicant.GetApplicantId(funiquenumber);
                    }

                    // A second IsExistUniqueCode check picks the application. A code not found
                    // gives a new InterView. Otherwise it is the applicant's existing one for this
                    // position, or a new one when the applicant has not applied for it.
                    Guid iviewID;
                    //应聘申请信息中没有包含指定的应聘工作说明                    
                    if (Applicant.IsExistUniqueCode(funiquenumber) == false)
                    {
                        //生成应聘申请主表
                        iviewID = Guid.NewGuid();
                        // The new application links the applicant to the resolved position,
                        // stamped with the current time and the imported hire status.
                        InterView interView = new InterView();
                        interView.ID = iviewID;
                        interView.ApplicantID = appId;
                        interView.PositionID = posId;
                        interView.ApplicantDate = DateTime.Now;
                        interView.Status = hireStatus;
                        interView.Save();
                    }
                    else
                    {
                        //存在人员和职位的申请信息
                        if (RecruitPosition.IsHasPosition(appId.ToString(), posId.ToString()))
                        {
                            //应聘申请信息包含指定的应聘工作说明、
                            //查找应聘的信息
                            iviewID = InterView.GetInterViewId(appId, posId);
                            // The existing application keeps its ID; only its status is replaced
                            // by the imported one.
                            InterView interView = new InterView(iviewID);
                            //设置面试状态
                            interView.Status = hireStatus;
                            // After the status is saved, all process rows of this application are
                            // deleted, so the imported blocks replace the old ones rather than add
                            // to them.
                            interView.Save();

                            //删除相关的面试流程明细表
                            InterViewProcess.DeleteAllInterViewProcess(iviewID);
                        }
                        else
                        {
                            // Same creation as the first branch, for a known applicant applying
                            // for a position not yet on file.
                            iviewID = Guid.NewGuid();
                            InterView interView = new InterView();

                            interView.ID = iviewID;
                            interView.ApplicantID = appId;
                            interView.PositionID = posId;
                            interView.ApplicantDate = DateTime.Now;
                            interView.Status = hireStatus;
                            interView.Save();

                        }
                    }

                    //判断提交的面试流程信息是否合法                    
                    int totalCnt = (nColCount - fixStartCol - fixEndCol - 1) / linecolCount;
                    // totalCnt is the number of interview blocks; 49 columns give (49 − 10 − 20 −
                    // 1) / 9 = 2.
                    if (totalCnt > 0)
                    {
                        // Set to true when a block fails; true means the row must not count as a
                        // success.
                        bool bFormatOk = false;
                        //列数据有效
                        for (int i = 1; i <= totalCnt; i++)
                        {
                            // Block i starts at column 10 + 9 × (i − 1), so block 1 covers columns
                            // 10 to 18 and block 2 covers 19 to 27.
                            int beginSubCol = (i - 1) * linecolCount + fixStartCol;
                            ///1.
                            string datecontent = dr[beginSubCol].ToString().Trim();
                            ///2.
                            string interviewer = dr[beginSubCol + 1].ToString().Trim();
                            ///3.
                            string empUnitName = dr[beginSubCol + 2].ToString().Trim();
                            ///4.
                            string empPostName = dr[beginSubCol + 3].ToString().Trim();
                            ///5.
                            string score = dr[beginSubCol + 4].ToString().Trim();
                            ///6.
                            string scorerate = dr[beginSubCol + 5].ToString().Trim();
                            ///7
                            string gradestr = dr[beginSubCol + 6].ToString().Trim();
                            ///8.
                            string remark = dr[beginSubCol + 7].ToString().Trim();
                            ///9.
                            string resultstr = dr[beginSubCol + 8].ToString().Trim();

                            // A block missing its interviewer, unit or post ends the scan quietly:
                            // earlier blocks stay saved and the row is not marked as failed.
                            if(interviewer.Trim()=="" || empUnitName.Trim()=="" ||empPostName.Trim()=="")
                                break;

                            //面试人,面试时间自动插入到招聘过程表
                            //明细表
                            InterViewProcess process = new InterViewProcess();
                            //主键id
                            process.ID = System.Guid.NewGuid();
                            //主表id
                            process.InterviewID = iviewID;
                            //序号，从1开始，依次
                            process.Sequence = i;
                            //面试时间
                            if(checkDateTime(datecontent)!="")
                                process.InterviewDate = System.DateTime.Parse(datecontent);                            

                            Guid  intvwPsId;                            
                            //获取员工的id
                            intvwPsId = Employee.GetEmpId(empUnitName,empPostName, interviewer);
                            // The interviewer must be an employee found by unit, post and name; if
                            // not, the row is logged and later blocks are skipped, but blocks
                            // saved earlier remain.
                            if (intvwPsId == System.Guid.Empty)
                            {
                                logInfo += string.Format(HRResource.GetResource("第{0}行的面试人[{1}]在组织单元[{2}]，职位[{3}]下不存在，该行的面试过程信息导入失败！", "009039046666"), nRecordCount.ToString(), interviewer, empUnitName, empPostName) + "\r\n";
                                bFormatOk = true;
                                break;
                            }

                            process.Interviewer = intvwPsId;
                            //分数
                            decimal decScore;
                            // Score and score rate are optional; a non-empty value that does not
                            // parse as decimal fails the block the same way.
                            if (score.Trim() != "")
                            {
                                if (!System.Decimal.TryParse(score.Trim(), out decScore))
                                {
                                    logInfo += string.Format("第{0}行的面试分数输入错误，该行的面试过程信息导入失败！", nRecordCount.ToString()) + "\r\n";
                                    bFormatOk = true;
                                    break;
                                }
                                process.Score = decScore;
                            }

                            //面试得分
                            decimal decScoreRate;
                            if (scorerate.Trim() != "")
                            {
                                if (!System.Decimal.TryParse(scorerate.Trim(), out decScoreRate))
                                {
                                    logInfo += string.Format("第{0}行的面试得分输入错误，该行的面试过程信息导入失败！", nRecordCount.ToString()) + "\r\n";
                                    bFormatOk = true;
                                    break;
                                }
                                process.InterviewScore = decScoreRate;
                            }

                            //等级
                            if (gradestr.Trim() != "")
                            {
                                // An unknown grade name yields Guid.Empty; the logged message
                                // gives the block number i as the interviewer's position.
                                Guid gradeid = InterViewProcess.GetGradeID(gradestr);
                                if (gradeid == System.Guid.Empty)
                                {
                                    logInfo += string.Format(HRResource.GetResource("第{0}行的面试人{1}的评价等级输入错误，该行的面试过程信息导入失败！", "009039046667"), nRecordCount.ToString(), i.ToString()) + "\r\n";
                                    bFormatOk = true;
                                    break;
                                }
                                process.GradeID = gradeid;
                            }
                            //评语
                            process.Remark = remark;

                            //录用情况
                            process.StatusString = resultstr;
                            //保存
                            process.Save();
                        }

                        // A failed block keeps the row out of the success count, even when a new
                        // applicant was already created for it.
                        if (bFormatOk)
                        {
                            //本条记录不成功
                            continue;
                        }
                        else if(!bSuccess)
                        {
                            // An existing applicant becomes a success once all its blocks are
                            // processed without a failure.
                            bSuccess = true;
                        }
                        
                    }

                    // With totalCnt 0, a row for an existing applicant is neither counted nor
                    // logged.
                    if(bSuccess)
                        nSuccessCount++;
                }

                //成功
                if (logInfo == "")
                {
                    // With an empty log, the counts can still differ when existing applicants had
                    // no interview blocks; that case shows a warning whose detail, msgInfo, stays
                    // empty.
                    if (nSuccessCount == appCount)
                    {
                        //全部成功
                        ltscript.Text = "alert('" + string.Format(HRResource.GetResource("导入数据成功，共导入{0}条数据！", "009039046658"), nSuccessCount.ToString()) + "');";

                    }
                    else
                    {
                        //条数不匹配，应该是有的记录没有入库(无标签、没有员工编号)
                        this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", "", string.Format(HRResource.GetResource("导入数据完成，成功导入{0}条数据，有{1}条数据未成功导入！", "009039046659"), nSuccessCount, appCount - nSuccessCount), msgInfo));

                    }
                }
                else
                {
                    //导入部分
                    this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", "", string.Format(HRResource.GetResource("导入数据完成，成功导入{0}条数据，有{1}条数据未成功导入！", "009039046659"), nSuccessCount, appCount - nSuccessCount), logInfo));
                }

                //刷新
                if (nSuccessCount > 0)
                {
                    // Appended after any alert, setting pagereturnvalue whenever at least one row
                    // was imported, including partial imports.
                    ltscript.Text += "pagereturnvalue='true';";
                }
            }
            else
            {
                //没有数据
                ltscript.Text = "alert('" + HRResource.GetResource("导入文件没有数据！", "009039045832") + "');";
            }

        }

        //新增应聘人信息
        private Guid creatapp(string appname, string number, string fpositionname,string fotherapplypos, string idcard, string age, string sex_p, string fweight, string fstature, string mobile, string companytel, string hometel, string address, string email, string fnowabode, string jiguan, string chushengdi, string postcode, string continuworktime, string ffileplace, string zhiyeleibie, string currenttrade, string fapplyreason, string fmerit, string fhobby, string unitFullName_p, string channelid, string channeltypeid)
        {
            // Sex becomes 0 for an empty value or the male resource text and 1 for the female
            // text; any other text stays 0.
            int fsex = 0;
            if (sex_p == "" || sex_p == HRResource.GetResource("男", "009039046603"))
            {
                fsex = 0;
            }
            if (sex_p == HRResource.GetResource("女", "009039046604"))
            {
                fsex = 1;
            }
            // Empty defaults for applicant fields the sheet does not supply; they hold their
            // places in the positional paramList.
            string fuseeffectiveness1 = "";
            string fuseeffectiveness2 = "";
            string fuseeffectiveness3 = "";
            string fsortlancode = "";
            string fsortcomputercode = "";
            string fmartialtime = "";
            string favocationcode = "";
            string fmajorcode = "";
            int fsalary_p = 0;
            string fworkstartdate = "";
            string recruitpolicycode = "";
            string foddname = "";
            string fsortsavecode = "";
            string emergencycontact = "";
            string famount = "";
            int nWorkTime = 0;
            // A non-numeric continuous-service value becomes 0: "5" stays "5", while "abc" becomes
            // "0".
            try
            {
                if (continuworktime != "")
                    nWorkTime = int.Parse(continuworktime);
            }
            catch
            {
            }
            continuworktime = nWorkTime.ToString();
            string fsortsavecode1 = "";
            string fsortpschoolcode = "";
            string fsortmschoolcode = "";
            string fsortspecialcode = "";
            string fshowcase = "";
            string fotherpso = "";
            string specialinfo = "";
            string fdatasource = "";
            string wishing = "";
            string leagual = "";
            string fdbposition = "";
            string fnowworkarea = "";
            string frecruitdate = "";
            string evaluation = "";
            string fstarttodate_d = "";
            string fstarttodate_l = "";
            // paramList is positional, so its order must match what Applicant.AddApplicant reads.
            // Age, height and weight become "0" when they do not parse, and empty dates pass
            // through checkDateTime as "".
            object[] paramList =  { appname, idcard, mobile, address, email, fsex, fuseeffectiveness1, fuseeffectiveness2, fuseeffectiveness3, fsortlancode, fsortcomputercode, emergencycontact, fmartialtime, favocationcode, channelid, fworkstartdate, jiguan, chushengdi, postcode, recruitpolicycode, foddname, fsortsavecode, zhiyeleibie, famount, continuworktime, currenttrade, fsortspecialcode, companytel, hometel, GetIntType(age), fsortsavecode1, fsortpschoolcode, fsortmschoolcode, fshowcase, fotherpso, "", specialinfo, fmajorcode, "", number, wishing, fdatasource, channeltypeid, leagual, fdbposition, fnowworkarea, fnowabode, GetDecimalType(fstature), GetDecimalType(fweight), checkDateTime(frecruitdate), ffileplace, fmerit, fhobby, fapplyreason, evaluation, 0, fotherapplypos, checkDateTime(fstarttodate_d), checkDateTime(fstarttodate_l), fpositionname };
            // The salary argument is always 0 for imported applicants.
            Guid appid = Applicant.AddApplicant(paramList, fsalary_p);
            return appid;
        }

        /// <summary>
        /// 根据职位名称、部门名称获取职位Id
        /// </summary>
        /// <param name="positionName"></param>
        /// <param name="unitFullName"></param>
        /// <returns></returns>
        private void GetPosId(string positionName, string unitFullName, out Guid positionId)
        {
            // Starts as Guid.Empty. The internal lookup reads the ID from column 1, and the
            // external lookup, which reads column 0, runs only when the internal one returns no
            // rows.
            positionId = Guid.Empty;
            //内部员工中职位的id
            DataTable dataT = Applicant.GetPosId(positionName, unitFullName);
            // An internal row with an empty ID still blocks the external lookup, so the result
            // stays Guid.Empty.
            if (dataT.Rows.Count > 0)
            {
                if (dataT.Rows[0][1].ToString() != "")
                {
                    positionId = new Guid(dataT.Rows[0][1].ToString());
                }
            }
            else
            {
                //外部员工中职位的id
                dataT = Applicant.GetPosIdOut(positionName, unitFullName);
                if (dataT.Rows.Count > 0 && dataT.Rows[0][0].ToString() != "")
                {
                    positionId = new Guid(dataT.Rows[0][0].ToString());
                }
            }
        }

        /// <summary>
        /// 获取录用情况
        /// </summary>
        /// <param name="status"></param>
        /// <returns></returns>
        private int GetHireStatus(string status)
        {
            // Keywords are tested as substrings in a fixed order, so text containing several of
            // them takes the first one listed here.
            if (status.IndexOf(HRResource.GetResource("候选", "009039046668")) >= 0)
            {
                return (int)EmployItems.ApplicantState.Candidate;
            }
            else if (status.IndexOf(HRResource.GetResource("不参加", "009039046669")) >= 0)
            {
                return (int)EmployItems.ApplicantState.notJoin;
            }
            else if (status.IndexOf(HRResource.GetResource("未通过", "009039044494")) >= 0)
            {
                return (int)EmployItems.ApplicantState.Failure;
            }
            else if (status.IndexOf(HRResource.GetResource("可录用", "009039046672")) >= 0)
            {
                return (int)EmployItems.ApplicantState.DoEmploy;
            }
            else if (status.IndexOf(HRResource.GetResource("后备", "009039046673")) >= 0)
            {
                return (int)EmployItems.ApplicantState.Reserve;
            }
            // No keyword matched; ImportData treats 20 as an invalid hire status and skips the
            // row.
            return 20;            

        }

        /// <summary>
        /// 根据渠道名称获取渠道的id和类型的id
        /// </summary>
        /// <param name="channelName"></param>
        /// <returns></returns>
        private void getChannelIdAndTypeIdByChannelName(string channelName,out string channelId,out string channelTypeId)
        {
            // Both outputs default to "", which is what ImportData tests to detect a channel with
            // no match.
            channelId = "";
            channelTypeId = "";
            if (channelName != "")
            {
                //查询出渠道
                DataTable dataT = RecruitChannel.GetChannelIdAndTypeIdByChannelName(channelName);
                // Only the first matching row is used; column 0 holds the channel ID and column 1
                // its type ID.
                if (dataT.Rows.Count > 0)
                {
                    //渠道id
                    channelId = dataT.Rows[0][0].ToString();
                    //渠道分类id
                    channelTypeId = dataT.Rows[0][1].ToString();
                }
            }
        }

        /// <summary>
        /// 检查日期格式
        /// </summary>
        /// <param name="strDt"></param>
        /// <returns></returns>
        private string checkDateTime(string strDt)
        {
            string s;
            try
            {
                // The input is returned unchanged when Convert.ToDateTime accepts it, otherwise
                // ""; an empty string fails conversion and so returns "".
                DateTime dt = System.Convert.ToDateTime(strDt);
                s = strDt;
            }
            catch
            {
                s = "";
            }
            return s;
        }

        private string GetIntType(string strVal)
        {

            // Parses the text and returns the integer as text, or "0" when it fails: "25" gives
            // "25" and "abc" gives "0".
            string s = "0";
            try
            {
                int intS = int.Parse(strVal);
                s = intS.ToString();
            }
            catch
            {
            }
            return s;

        }

        private string GetDecimalType(string strVal)
        {

            // Same pattern for decimals: "170.5" gives "170.5", and an empty or non-numeric value
            // gives "0".
            string s = "0";

            try
            {
                decimal decS = decimal.Parse(strVal);
                s = decS.ToString();
            }
            catch
            {
            }
            return s;
        }

    }
}
