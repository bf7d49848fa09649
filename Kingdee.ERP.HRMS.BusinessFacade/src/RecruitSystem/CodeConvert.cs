/*
 * Turns numeric status codes from recruitment objects into Chinese display labels, and formats
 * dates for display. Each converter is a switch over a fixed set of codes and returns an empty
 * string for any code it does not list. None of them throws on an unknown value. Some take a whole
 * InterView or Applicant and read one property, while others take the raw integer or the
 * ActivityStatus enum. All the working members are static.
 */
using System;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.Web.Utils;
namespace Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem
{
    public class CodeConvert
    {
        public CodeConvert()
        { }

        /// <summary>
        /// Labels ConfirmStatus codes 0 to 6. For example, 2 gives 已确定 and 7 gives an empty string.
        /// IV is read directly, so a null argument throws NullReferenceException.
        /// </summary>
        public static string GetConfirmStatus(InterView IV)
        {
            string returnValue = "";

            switch (IV.ConfirmStatus)
            {
                case 0:
                    returnValue = "未确定";
                    break;
                case 1:
                    returnValue = "已通知";
                    break;
                case 2:
                    returnValue = "已确定";
                    break;
                case 3:
                    returnValue = "有变更";
                    break;
                case 4:
                    returnValue = "不面试";
                    break;
                case 5:
                    returnValue = "已安排";
                    break;
                case 6:
                    returnValue = "审批中";
                    break;

            }

            return returnValue;

        }
        /// <summary>
        /// Only codes 0, 1 and 2 have labels. Callers must use the method name exactly as spelled,
        /// Satus included.
        /// </summary>
        public static string GetInterViewSatus(InterView IV)
        {
            string returnValue = "";
            switch (IV.InterViewStatus)
            {
                case 0:
                    returnValue = "未开始";
                    break;
                case 1:
                    returnValue = "进行中";
                    break;
                case 2:
                    returnValue = "已关闭";
                    break;
            }

            return returnValue;
        }

        /// <summary>
        /// Takes the code itself rather than an object. In this switch, code 0 returns 审批中, and any
        /// value outside 0 to 3 returns an empty string.
        /// </summary>
        public static string GetInterViewResult(int Result)
        {
            //录用情况(0:未定;1:推荐成功,录用;2:推荐不成功,不录用;3:推荐其他部门)';
            string returnValue = "";
            switch (Result)
            {
                case 0:
                    returnValue = "审批中";
                    break;
                case 1:
                    returnValue = "录用";
                    break;
                case 2:
                    returnValue = "不录用";
                    break;
                case 3:
                    returnValue = "推荐其他部门";
                    break;
            }
            return returnValue;
        }


        /// <summary>
        /// A value exactly equal to the 1900-1-1 date parsed below returns the placeholder －－. Any
        /// other value is formatted: tp 0 gives year, month and day, and any other tp adds 24-hour
        /// hours and minutes. For example, a time of 14:07 ends in 14时07分.
        /// </summary>
        public static string GetFormatDateTime(DateTime dt, int tp)
        {
            string returnValue = "－－";
           


            // The equality check includes the time of day, so 1900-1-1 at any time after midnight
            // is formatted normally. DateTime.Parse runs on every call and uses the current
            // culture.
            if (!DateTime.Parse("1900-1-1").Equals(dt))
            {
                if (tp == 0)
                {
                    returnValue = dt.ToString("yyyy年MM月dd日");
                }
                else
                {
                    returnValue = dt.ToString("yyyy年MM月dd日HH时mm分");
                }
            }

            return returnValue;

        }
        /// <summary>
        /// 转换应聘人员来源
        /// </summary>
        /// <param name="app"></param>
        /// <returns></returns>
        public static string GetComeFrom(Applicant app)
        {
            //0:外部应聘(网络);1:外部应聘(非网络);2:内部应聘;3:推荐人员
            string returnValue = "";
            // app is read directly, so a null argument throws. Codes outside 0 to 3 return an
            // empty string.
            switch (app.ComeFrom)
            {
                case 0:
                    returnValue = "外部应聘（网络）";
                    break;
                case 1:
                    returnValue = "外部应聘（非网络）";
                    break;
                case 2:
                    returnValue = "内部应聘";
                    break;
                case 3:
                    returnValue = "推荐人员";
                    break;
            }
            return returnValue;
        }

        /// <summary>
        /// 转换面试活动状态
        /// </summary>
        /// <param name="act"></param>
        /// <returns></returns>
        public static string GetActivityStatusName(ActivityStatus act)
        {
            string returnValue = "";
            // Switches on the enum members. Any ActivityStatus value without a case, including one
            // cast from an unlisted integer, returns an empty string.
            switch (act)
            {
                case ActivityStatus.NoStart:
                    returnValue = "未开始";
                    break;
                case ActivityStatus.Process:
                    returnValue = "进行中";
                    break;
                case ActivityStatus.Finish:
                    returnValue = "已结束";
                    break;
            }
            return returnValue;
        }

        /// <summary>
        /// 转换计划状态
        /// </summary>
        /// <param name="status"></param>
        /// <returns></returns>
        public static string GetPlanStatusName(int status)
        {
            string returnValue = "";
            // Codes 0 to 5. Label 审批中 is also what GetConfirmStatus gives for 6 and
            // GetInterViewResult gives for 0, so a label alone does not tell which code produced
            // it.
            switch (status)
            {
                case 0: returnValue = "未提交"; break;
                case 1: returnValue = "审批中"; break;
                case 2: returnValue = "已通过"; break;
                case 3: returnValue = "未通过"; break;
                case 4: returnValue = "总结中"; break;
                case 5: returnValue = "已完成"; break;
            }
            return returnValue;
        }
        /// <summary>
        /// 转换职位发布状态
        /// </summary>
        /// <param name="status"></param>
        /// <returns></returns>
        public static  string GetRecruitUnitStatus(int status)
        {
            string returnValue = "";
            // Codes 0 to 3. Code 3 shares the label 已关闭 with interview status 2.
            switch (status)
            {
                case 0: returnValue = "未生效"; break;
                case 1: returnValue = "未发布"; break;
                case 2: returnValue = "已发布"; break;
                case 3: returnValue = "已关闭"; break;
            }      
            return returnValue;
        }
        public static string GetRequirementType(int mytype)
        {
            string returnValue = "";
            // Six requirement types, codes 0 to 5. Any other code yields an empty string.
            switch (mytype)
            {
                case 0: returnValue = "扩编";break;
                case 1: returnValue = "缩编";break;
                case 2: returnValue = "增岗";break;
                case 3: returnValue = "缩岗";break;
                case 4: returnValue = "增员";break;
                case 5: returnValue = "减员";break;
            }
            return returnValue;
        }
        public static string GetTempReuqireConfirmStatus(int status)
        {
            string returnValue = "";
            // Gives the same labels as GetPlanStatusName for codes 0 to 3, but codes 4 and 5
            // return an empty string here.
            switch (status)
            {
                case 0: returnValue = "未提交";break;
                case 1: returnValue = "审批中";break;
                case 2: returnValue = "已通过";break;
                case 3: returnValue = "未通过";break;
            }
            return returnValue;
        }
    }

}
