using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    /// <summary>
    /// 调查问卷（AP_Questionary）：所属公司、评分范围 PointFrom～PointTo，下设题目（Question，按题号 number）。
    /// 题目权重为百分数，合计不超过 100。
    /// </summary>
    public class Questionary
    {
        #region 字段

        private readonly EntityRow _entity;

        private DataRow Row
        {
            get { return _entity.Row; }
        }

        #endregion

        #region 构造

        private Questionary(EntityRow entity)
        {
            _entity = entity;
        }

        /// <summary>
        /// 按 ID 取问卷；不存在时为 null。
        /// </summary>
        public static Questionary GetQuestionary(Guid id)
        {
            EntityRow entity = EntityRow.Find(QuestionaryDB.Instance, id);
            return entity == null ? null : new Questionary(entity);
        }

        /// <summary>
        /// 新建问卷，返回其 ID。
        /// </summary>
        public static Guid CreateQuestionary(string name, Guid companyId, int pointFrom, int pointTo, DateTime createDate)
        {
            EntityRow entity = EntityRow.New(QuestionaryDB.Instance);
            Guid id = Guid.NewGuid();
            entity.Row["ID"] = id;
            entity.Row["Name"] = name;
            entity.Row["CompanyID"] = companyId;
            entity.Row["PointFrom"] = pointFrom;
            entity.Row["PointTo"] = pointTo;
            entity.Row["CreateDate"] = createDate;
            entity.Save();
            return id;
        }

        #endregion

        #region 属性

        public Guid Id
        {
            get { return DbUtils.GetGuidValue(Row["ID"]); }
        }

        public string Name
        {
            get { return DbUtils.GetStringValue(Row["Name"]); }
        }

        public Guid CompanyID
        {
            get { return DbUtils.GetGuidValue(Row["CompanyID"]); }
        }

        /// <summary>
        /// 所属公司的名称（ORG_Unit）。
        /// </summary>
        public string CompanyName
        {
            get { return QuestionaryDB.GetUnitName(CompanyID); }
        }

        public int PointFrom
        {
            get { return DbUtils.GetInt32Value(Row["PointFrom"], 0); }
        }

        public int PointTo
        {
            get { return DbUtils.GetInt32Value(Row["PointTo"], 0); }
        }

        /// <summary>
        /// 每题的满分（即评分上限 PointTo）。
        /// </summary>
        public int PointType
        {
            get { return PointTo; }
        }

        /// <summary>
        /// 题目（Question 的 ArrayList），按题号。
        /// </summary>
        public ArrayList Items
        {
            get
            {
                ArrayList list = new ArrayList();
                foreach (DataRow row in QuestionDB.GetByQuestionary(Id).Rows)
                {
                    list.Add(Question.GetQuestion(DbUtils.GetGuidValue(row["ID"])));
                }
                return list;
            }
        }

        /// <summary>
        /// 尚可分配的题目权重（100 减去已有题目的权重合计）。
        /// </summary>
        public decimal SpareWeight
        {
            get { return 100m - QuestionDB.GetWeightSum(Id); }
        }

        /// <summary>
        /// 问卷是否已被评价方案使用（被使用的问卷不能再改题目）。
        /// </summary>
        public bool IsReference
        {
            get { return SurveyDB.Instance.Exist("QuestionaryID", Id); }
        }

        #endregion

        #region 方法

        public void Update(string name, string companyId, int pointFrom, int pointTo)
        {
            Row["Name"] = name;
            Row["CompanyID"] = new Guid(companyId);
            Row["PointFrom"] = pointFrom;
            Row["PointTo"] = pointTo;
            _entity.Save();
        }

        /// <summary>
        /// 在题号 number 处加一题（调用者先用 UpdateQuestionNum 空出题号）。
        /// </summary>
        public void AppendItem(int number, string content, string description, decimal weight, int inputType, Guid levelGroupId, Guid levelScoreId)
        {
            EntityRow entity = EntityRow.New(QuestionDB.Instance);
            entity.Row["ID"] = Guid.NewGuid();
            entity.Row["QuestionaryId"] = Id;
            Question.Fill(entity.Row, number, content, description, weight, inputType, levelGroupId, levelScoreId);
            entity.Save();
        }

        /// <summary>
        /// 复制为新问卷（名称、所属公司、分值范围、创建日期为给定值），连同全部题目，返回新问卷的 ID。
        /// </summary>
        public Guid CopyTo(string name, Guid companyId, int pointFrom, int pointTo, DateTime createDate)
        {
            Questionary copy = GetQuestionary(CreateQuestionary(name, companyId, pointFrom, pointTo, createDate));
            foreach (Question item in Items)
            {
                copy.AppendItem(item.Sequence, item.Content, item.Description, item.Weight, item.InputType, item.LevelGroupId, item.LevelScoreId);
            }
            return copy.Id;
        }

        /// <summary>
        /// 题号 number 起的题目后移一位（insert 为真，空出该题号）或前移一位（删除该题号后补齐）。
        /// </summary>
        public void UpdateQuestionNum(int number, bool insert)
        {
            QuestionDB.ShiftNumbers(Id, number, insert ? 1 : -1);
        }

        /// <summary>
        /// 最大题号；没有题目时为 0。
        /// </summary>
        public int GetMaxNum()
        {
            return QuestionDB.GetMaxNumber(Id);
        }

        /// <summary>
        /// 为评价者的评分准备问卷：评分范围 PointFrom、PointTo 取发给该评价者（AP_Survey_EmpCheckMain 的 ID）的问卷。
        /// </summary>
        public void SetQuestionaryForChecker(Guid checkMainId)
        {
            DataTable table = SurveyEmployeeDB.GetCheckMainInfo(checkMainId);
            if (table.Rows.Count == 0)
            {
                return;
            }
            Questionary given = GetQuestionary(DbUtils.GetGuidValue(table.Rows[0]["QuestionaryID"]));
            if (given != null)
            {
                Row["PointFrom"] = given.PointFrom;
                Row["PointTo"] = given.PointTo;
            }
        }

        /// <summary>
        /// 问卷中第 number 题的 ID；没有时为 Guid.Empty。
        /// </summary>
        public static Guid LocationQuestion(Guid questionaryId, int number)
        {
            return QuestionDB.GetIdByNumber(questionaryId, number);
        }

        /// <summary>
        /// 所属公司的编码以 rangeCodes 之一开头的问卷（Questionary 的 ArrayList）。
        /// </summary>
        public static ArrayList List(string[] rangeCodes)
        {
            ArrayList list = new ArrayList();
            foreach (DataRow row in QuestionaryDB.GetInRange(rangeCodes).Rows)
            {
                list.Add(GetQuestionary(DbUtils.GetGuidValue(row["ID"])));
            }
            return list;
        }

        /// <summary>
        /// 问卷树所列的问卷：所属公司在 rangeCodes 内的问卷（同 List）。
        /// </summary>
        public static ArrayList QuestionaryList(string[] rangeCodes)
        {
            return List(rangeCodes);
        }

        /// <summary>
        /// 所属公司在 rangeCodes 内、且为考核周期 periodId 的方案中某调查所用的问卷。
        /// </summary>
        public static ArrayList QuestionaryList(string[] rangeCodes, string periodId)
        {
            ArrayList list = new ArrayList();
            foreach (DataRow row in QuestionaryDB.GetInRangeOfPeriod(rangeCodes, new Guid(periodId)).Rows)
            {
                list.Add(GetQuestionary(DbUtils.GetGuidValue(row["ID"])));
            }
            return list;
        }

        public static bool ExistName(Guid companyId, string name)
        {
            return QuestionaryDB.Instance.Exist(new string[] { "CompanyID", "Name" }, new object[] { companyId, name });
        }

        /// <summary>
        /// 除 id 外是否已有同名问卷。
        /// </summary>
        public static bool ExistName(Guid companyId, string name, string id)
        {
            return QuestionaryDB.ExistName(companyId, name, new Guid(id));
        }

        #endregion
    }

    /// <summary>
    /// 问卷的一道题目（AP_Questions）：题号 number、内容、说明、权重（百分数），
    /// InputType 0 录入分数、1 按等级（LevelGroupId、LevelScoreId 为默认等级）；评价者的逐题得分在 AP_Survey_Score。
    /// </summary>
    public class Question
    {
        #region 字段

        private readonly EntityRow _entity;

        private DataRow Row
        {
            get { return _entity.Row; }
        }

        #endregion

        #region 构造

        private Question(EntityRow entity)
        {
            _entity = entity;
        }

        /// <summary>
        /// 按 ID 取题目；不存在时为 null。
        /// </summary>
        public static Question GetQuestion(Guid id)
        {
            EntityRow entity = EntityRow.Find(QuestionDB.Instance, id);
            return entity == null ? null : new Question(entity);
        }

        #endregion

        #region 属性

        public Guid Id
        {
            get { return DbUtils.GetGuidValue(Row["ID"]); }
        }

        public int Sequence
        {
            get { return DbUtils.GetInt32Value(Row["number"], 0); }
        }

        public string Content
        {
            get { return DbUtils.GetStringValue(Row["Content"]); }
        }

        public string Description
        {
            get { return DbUtils.GetStringValue(Row["Description"]); }
        }

        public decimal Weight
        {
            get { return DbUtils.GetDecimalValue(Row["Weight"], 0); }
        }

        public int InputType
        {
            get { return DbUtils.GetInt32Value(Row["InputType"], 0); }
        }

        public Guid LevelGroupId
        {
            get { return DbUtils.GetGuidValue(Row["LevelGroupId"]); }
        }

        public Guid LevelScoreId
        {
            get { return DbUtils.GetGuidValue(Row["LevelScoreId"]); }
        }

        public Questionary ForQuestionary
        {
            get { return Questionary.GetQuestionary(DbUtils.GetGuidValue(Row["QuestionaryId"])); }
        }

        #endregion

        #region 方法

        public void Update(int number, string content, string description, decimal weight, int inputType, Guid levelGroupId, Guid levelScoreId)
        {
            Fill(Row, number, content, description, weight, inputType, levelGroupId, levelScoreId);
            _entity.Save();
        }

        internal static void Fill(DataRow row, int number, string content, string description, decimal weight, int inputType, Guid levelGroupId, Guid levelScoreId)
        {
            row["number"] = number;
            row["Content"] = content;
            row["Description"] = description;
            row["Weight"] = weight;
            row["InputType"] = inputType;
            row["LevelGroupId"] = levelGroupId == Guid.Empty ? (object)DBNull.Value : levelGroupId;
            row["LevelScoreId"] = levelScoreId == Guid.Empty ? (object)DBNull.Value : levelScoreId;
        }

        public void Delete()
        {
            QuestionDB.Instance.Delete(Id.ToString());
        }

        /// <summary>
        /// 记下评价者（AP_Survey_EmpCheckMain 的 ID）对本题的得分。
        /// </summary>
        public void SetScoreForChecker(Guid checkMainId, decimal score)
        {
            QuestionDB.SetScore(checkMainId, Id, score);
        }

        /// <summary>
        /// 评价者对本题的得分；未评时为 0。
        /// </summary>
        public decimal GetScoreFromChecker(Guid checkMainId)
        {
            return QuestionDB.GetScore(checkMainId, Id);
        }

        /// <summary>
        /// 评价者的逐题得分（QuestionID、Score）。
        /// </summary>
        public static DataTable GetScoreDTFromChecker(Guid checkMainId)
        {
            return QuestionDB.GetScores(checkMainId);
        }

        /// <summary>
        /// 评价者保存过的评价意见；未保存过时为 DBNull 或 null。
        /// </summary>
        public static object GetDescription(string checkMainId)
        {
            return SurveyEmployeeDB.GetCheckMainDescription(new Guid(checkMainId));
        }

        #endregion
    }
}
