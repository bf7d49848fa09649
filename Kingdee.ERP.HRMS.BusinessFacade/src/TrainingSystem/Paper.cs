/*
 * Represents a training exam paper or assessment form as a thin handle around its Guid. The
 * private constructor is reached only through GetPaper, which returns null for Guid.Empty. Every
 * property reads or writes through a fresh PaperDBInfo or PaperDBUpdate object on each access, so
 * nothing is cached, and derived values such as Quantity, TotalPoint and PaperType set off further
 * queries through the properties they use. Static methods list, create, copy and check names by
 * company code, with separate variants for papers and assessment forms, while instance methods
 * delete the paper or ask whether it has been used.
 */
using System;

using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.DataAccess.TrainingSystemDB;
using static Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Framework;

namespace Kingdee.ERP.HRMS.BusinessFacade.TrainingSystem
{
    /// <summary>
    /// 试卷类
    /// </summary>
    public class Paper
    {
        // 成员变量
        private Guid m_id;

        /// <summary>
        /// 保护构造器，禁止外部构造或继承本类。
        /// </summary>
        private Paper(Guid id)
        {
            // The id is the only state and is never changed after construction, so an instance
            // always refers to the same record.
            this.m_id = id;
        }

        // 属性
        public Guid ID
        {
            get
            {
                return m_id;
            }
        }

        /// <summary>
        /// 取得此试卷的题目集合
        /// </summary>
        public QuestionCollection Questions
        {
            get
            {
                // A new query runs on every read, so two reads can differ if the questions change
                // in between; callers that iterate more than once should keep the returned
                // collection.
                QuestionDBInfo obj = new QuestionDBInfo();
                return new QuestionCollection(obj.GetQuestionList(m_id));
            }
        }

        /// <summary>
        /// 取得试题数量
        /// </summary>
        public int Quantity
        {
            get
            {
                // Builds the whole question collection only to count it, so each read costs one
                // question-list query.
                return this.Questions.Count;
            }
        }

        /// <summary>
        /// 取得总分
        /// </summary>
        public int TotalPoint
        {
            get
            {
                // Sums Point over one fresh read of Questions: for questions worth 5, 10 and 15
                // the loop goes 0+5=5, 5+10=15, 15+15=30. An empty paper yields 0.
                int i = 0;
                foreach (Question qst in this.Questions)
                {
                    i = i + qst.Point;
                }
                return i;
            }
        }

        /// <summary>
        /// 取得或设置试卷名称
        /// </summary>
        public string Name
        {
            get
            {
                // Getter and setter both go straight to the data layer by m_id; assigning Name
                // writes at once, with no separate save step.
                PaperDBInfo obj = new PaperDBInfo();
                return obj.GetName(this.m_id);
            }
            set
            {
                PaperDBUpdate obj = new PaperDBUpdate();
                obj.SetName(this.m_id, value);
            }
        }

        /// <summary>
        /// 取得登录时间
        /// </summary>
        public DateTime LogTime
        {
            get
            {
                PaperDBInfo obj = new PaperDBInfo();
                return obj.GetLogTime(this.m_id);
            }
        }

        /// <summary>
        /// 取得登录公司的Code
        /// </summary>
        public string CompanyCode
        {
            get
            {
                PaperDBInfo obj = new PaperDBInfo();
                return obj.GetCompanyCode(this.m_id);
            }
        }

        public string FromCompany
        {
            get
            {
                // Starts empty so that a paper with no source company code reports an empty name
                // instead of looking up an organizational unit.
                string name = "";
                PaperDBInfo obj = new PaperDBInfo();
                string FromCode = obj.GetFromCompanyCode(this.m_id);
                if (FromCode == string.Empty || FromCode == "")
                {
                }
                else
                {
                    // The source company is resolved within the unit tree identified by
                    // BaseFramework.ID, and its display name is returned.
                    OrganizationalUnit company = OrganizationalUnit.GetOrganizationalUnit(BaseFramework.ID, FromCode);
                    name = company.Name;
                }
                return name;
            }
            
        }

        /// <summary>
        /// 取得类型
        /// </summary>
        public int Types
        {
            get
            {
                PaperDBInfo obj = new PaperDBInfo();
                return obj.GetTypes(this.m_id);
            }
        }

        /// <summary>
        /// 取得登录公司的Code
        /// </summary>
        public string CompanyCodeForCheck
        {
            get
            {
                PaperDBInfo obj = new PaperDBInfo();
                // Reads the company code through the assessment-form query, kept apart from
                // CompanyCode above.
                return obj.GetCompanyCodeForCheck(this.m_id);
            }
        }

        /// <summary>
        /// 取得试卷类型
        /// </summary>
        public Int16 PaperType
        {
            get
            {
                // A null company code also takes this branch, because null != "" is true, so only
                // an exactly empty code gives 1. Each read issues a CompanyCode query.
                if (this.CompanyCode != "")
                {
                    return 0;
                }
                else
                {
                    return (Int16)1;
                }
            }
        }

        // 静态方法
        /// <summary>
        /// 获取指定ID的试卷
        /// </summary>
        public static Paper GetPaper(Guid id)
        {
            // Guid.Empty is the only rejected id. Any other value is wrapped without checking that
            // a paper exists, so a bad id shows up only when a property queries the data layer.
            if (id == Guid.Empty) return null;
            return new Paper(id);
        }

        /// <summary>
        /// 判定时试卷名称是否重复
        /// </summary>
        /// <param name="name"></param>
        /// <param name="code"></param>
        /// <returns></returns>
        public static Guid HasName(string name, string code)
        {
            PaperDBInfo obj = new PaperDBInfo();
            // The result is whatever Guid the data layer reports for this name within the company
            // code; this method does not interpret it, and callers decide how to read Guid.Empty
            // or another id.
            return obj.HasName(name, code);
        }


        /// <summary>
        /// 判定时试卷名称是否重复:这里加上 类型Types
        /// </summary>
        /// <param name="name"></param>
        /// <param name="code"></param>
        /// <param name="types"></param>
        /// <returns></returns>
        public static Guid HasName(string name, string code, int types)
        {
            PaperDBInfo obj = new PaperDBInfo();
            // Same check narrowed by types, matching the typed AddPaper and GetPaperList
            // overloads.
            return obj.HasName(name, code, types);
        }

        /// <summary>
        /// 判定时考核表名称是否重复
        /// </summary>
        /// <param name="name"></param>
        /// <param name="code"></param>
        /// <returns></returns>
        public static Guid HasNameForCheck(string name,string code)
        {

            PaperDBInfo obj = new PaperDBInfo();
            // Checks assessment-form names through their own query, separate from the paper-name
            // check in HasName.
            return obj.HasNameForCheck(name, code);
        }

        /// <summary>
        /// 获取试卷列表
        /// </summary>
        public static PaperCollection GetPaperList(string code)
        {
            PaperDBInfo obj = new PaperDBInfo();
            // Wraps the data layer's list for the company code in a PaperCollection.
            return new PaperCollection(obj.GetPaperList(code));
        }

        /// <summary>
        /// 这里加上 类型Types
        /// </summary>
        /// <param name="code"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public static PaperCollection GetPaperList(string code,int type)
        {
            PaperDBInfo obj = new PaperDBInfo();
            return new PaperCollection(obj.GetPaperList(code,type));
        }

        /// <summary>
        /// 获取考核表列表
        /// </summary>
        public static PaperCollection GetCheckList(string code)
        {
            PaperDBInfo obj = new PaperDBInfo();
            return new PaperCollection(obj.GetCheckList(code));
        }

        /// <summary>
        /// 增加考核表
        /// </summary>
        public static Guid AddPaperForCheck(string name, string code)
        {
            PaperDBUpdate obj = new PaperDBUpdate();
            // Returns the new form's id from the data layer rather than a Paper; pass it to
            // GetPaper to work with it.
            return obj.AddPaperForCheck(name, code);
        }

        /// <summary>
        /// 增加考核表，复制标准考核表
        /// </summary>
        public static Guid CopyPaperForCheck(string name, string code,int types,string fromcode)
        {
            PaperDBUpdate obj = new PaperDBUpdate();
            // Creation and copying from the source given by fromcode happen in one data-layer
            // call; name, code and types are passed on unchanged.
            return obj.CopyPaperForCheck(name, code, types, fromcode);
        }

        /// <summary>
        /// 增加试卷
        /// </summary>
        public static Guid AddPaper( string name, string code)
        {
            PaperDBUpdate obj = new PaperDBUpdate();
            // Unlike RequirementInform.AddInform, the new id is returned raw, not wrapped;
            // GetPaper would turn Guid.Empty into null.
            return obj.AddPaper(name, code);
        }

        /// <summary>
        /// 增加试卷
        /// </summary>
        public static Guid AddPaper(string name, string code ,int type)
        {
            PaperDBUpdate obj = new PaperDBUpdate();
            return obj.AddPaper(name, code,type);
        }

        /// <summary>
        /// 增加的同时复制类型
        /// </summary>
        /// <param name="name"></param>
        /// <param name="code"></param>
        /// <param name="types"></param>
        /// <returns></returns>
        public static Guid CopyPaper(string name, string code, int types,string fromcode)
        {
            PaperDBUpdate obj = new PaperDBUpdate();
            return obj.CopyPaper(name, code, types,fromcode);
        }

        /// <summary>
        /// 删除试卷及其所有的题目和题目选项
        /// </summary>
        public void DeletePaper()
        {
            PaperDBUpdate obj = new PaperDBUpdate();
            // Deletion is delegated by id. The object keeps m_id afterwards, so any later property
            // read goes to the data layer with the id of a deleted paper.
            obj.DeletePaper(m_id);
        }


        /// <summary>
        /// 判定试卷是否已经用于考试
        /// </summary>
        public bool HasUsed_Paper()
        {
            PaperDBInfo obj = new PaperDBInfo();
            // Papers and assessment forms have separate usage checks; use the one that matches how
            // the record was created.
            return obj.HasUsed_Paper(this.m_id);
        }

        /// <summary>
        /// 判定考核表是否已经用于考核
        /// </summary>
        public bool HasUsed_Check()
        {
            PaperDBInfo obj = new PaperDBInfo();
            return obj.HasUsed_Check(this.m_id);
        }
   }
}
