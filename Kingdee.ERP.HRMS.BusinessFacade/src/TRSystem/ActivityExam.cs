using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.TRSystemDB;
namespace Kingdee.ERP.HRMS.BusinessFacade.TRSystem
{
    ///<summary>
    ///培训活动考试：活动的某一课程发出的一份试卷（考生见 ExamClass.ActivityExamID）.
    ///</summary>
    public class ActivityExam
    {
        private System.Guid _id;
        private System.Guid _activityid;
        private System.Guid _classid;
        private System.Guid _exampaperid;
        private System.DateTime _createdate;
        private System.DateTime _enddate;

        #region 属性
        public System.Guid ID { get { return _id; } set { _id = value; } }
        /// <summary>培训活动</summary>
        public System.Guid ActivityID { get { return _activityid; } set { _activityid = value; } }
        /// <summary>培训课程</summary>
        public System.Guid ClassID { get { return _classid; } set { _classid = value; } }
        /// <summary>试卷</summary>
        public System.Guid ExamPaperID { get { return _exampaperid; } set { _exampaperid = value; } }
        /// <summary>创建日期</summary>
        public System.DateTime CreateDate { get { return _createdate; } set { _createdate = value; } }
        /// <summary>截至日期</summary>
        public System.DateTime EndDate { get { return _enddate; } set { _enddate = value; } }
        #endregion

        /// <summary>
        /// 新增当前对象.
        /// </summary>
        public void Save()
        {
            DataTable table = ((BaseDB)ActivityExamDB.Instance).EmptyTable;
            DataRow row = table.NewRow();
            row["ID"] = DbUtils.GetNullValue(ID);
            row["ActivityID"] = DbUtils.GetNullValue(ActivityID);
            row["ClassID"] = DbUtils.GetNullValue(ClassID);
            row["ExamPaperID"] = DbUtils.GetNullValue(ExamPaperID);
            row["CreateDate"] = DbUtils.GetNullValue(CreateDate);
            row["EndDate"] = DbUtils.GetNullValue(EndDate);
            table.Rows.Add(row);
            ((BaseDB)ActivityExamDB.Instance).Save(table);
        }

        /// <summary>
        /// 管理范围内的考试列表：ID, ActivityID, ClassID, PaperID, ActivityName, ClassName, PaperName, EndDate, CreateDate.
        /// </summary>
        public static DataTable GetActivityExamList(string[] unitCodes, string condition, string sort)
        {
            return ActivityExamDB.GetActivityExamList(unitCodes, condition, sort);
        }

        /// <summary>
        /// 活动的该课程是否已发过考试.
        /// </summary>
        public static bool IsHasExam(Guid activityId, Guid classId)
        {
            return ActivityExamDB.IsHasExam(activityId, classId);
        }
    }
}
