/*
 * Wraps one stored formula row and exposes its ID, name, content, type, referenced-object XML and
 * description as read-only properties. Only code inside the assembly can create instances, and the
 * static methods here build them from tables returned by FormulaDBInfo. Writes go through
 * FormulaDBUpdate. Update and Drop use the Id held in the cached row. The row is never reloaded,
 * so an instance keeps its values as they were when it was read. Copy chains GetFormula, Insert
 * and UpdateDesc to duplicate a formula under its own name or under a numbered copy name.
 */
using System;
using System.Collections;
using System.Data;

using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.LibraryDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.Library
{
    /// <summary>
    /// 公式对象
    /// </summary>
    public class Formula
    {
        /// <summary>
        /// Snapshot of the formula record; it is not refreshed after Update, so the properties keep
        /// showing the values from when the row was read.
        /// </summary>
        private DataRow _rowCache;

        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="dataRow">行记录集</param>
        internal Formula(DataRow dataRow)
        {
            if (dataRow == null)
            {
                throw new ArgumentNullException();
            }

            _rowCache = dataRow;
        }

        public Guid Id
        {
            get
            {
                return DbUtils.GetGuidValue(_rowCache["ID"]);
            }
        }

        /// <summary>
        /// 公式名称
        /// </summary>
        public string Name
        {
            get
            {
                return DbUtils.GetStringValue(_rowCache["Name"]);
            }
        }

        /// <summary>
        /// 公式内容
        /// </summary>
        public string Content
        {
            get
            {
                return DbUtils.GetStringValue(_rowCache["Content"]);
            }
        }

        /// <summary>
        /// 公式类型
        /// </summary>
        public FormulaType Type
        {
            get
            {
                // The stored integer is cast straight to the enum; C# does not check the cast, so
                // a number with no named member still comes back without error.
                return (FormulaType)(DbUtils.GetInt32Value(_rowCache["Type"]));
            }
        }

        /// <summary>
        /// 公式的引用对象列表xml
        /// </summary>
        public string RefObjectXml
        {
            get
            {
                return DbUtils.GetStringValue(_rowCache["FRefObjectNameIDXml"]);
            }
        }
        /// <summary>
        /// 公式描述
        /// </summary>
        public string Desc
        {
            get
            {
                return DbUtils.GetStringValue(_rowCache["FDesc"]);
            }
        }
        /// <summary>
        /// 读取指定公式
        /// </summary>
        /// <param name="id">主键</param>
        /// <returns>公式对象</returns>
        public static Formula GetFormula(Guid id)
        {
            FormulaDBInfo info = new FormulaDBInfo();
            DataTable dt = info.GetFormula(id);
            // When no row matches, this returns null, so callers such as Copy get null for an
            // unknown id.
            if (dt.Rows.Count > 0)
            {
                return new Formula(dt.Rows[0]);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 公式对象列表
        /// </summary>
        /// <returns>对象列表</returns>
        public static ArrayList List()
        {
            FormulaDBInfo info = new FormulaDBInfo();
            DataTable dt = info.List();
            ArrayList al = new ArrayList();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // One Formula per row, in the order FormulaDBInfo.List returns them.
                al.Add(new Formula(dt.Rows[i]));
            }
            return al;
        }

        /// <summary>
        /// 指定类型的公式对象列表
        /// </summary>
        /// <returns>对象列表</returns>
        public static ArrayList List(int type)
        {
            FormulaDBInfo info = new FormulaDBInfo();
            // The type is passed as an int, matching the integer that Type casts back to
            // FormulaType.
            DataTable dt = info.List(type);
            ArrayList al = new ArrayList();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                al.Add(new Formula(dt.Rows[i]));
            }
            return al;
        }

        /// <summary>
        /// 插入运算公式
        /// </summary>
        /// <param name="name">公式名称</param>
        /// <param name="content">运算公式内容</param>
        /// <param name="type">运算公式的类型</param>
        /// <param name="refObjectXml">公式的引用对象列表xml</param>
        /// <returns>运算公式ID</returns>
        public static Guid Insert(string name, string content, FormulaType type, string refObjectXml)
        {
            FormulaDBUpdate update = new FormulaDBUpdate();
            // The enum is stored as its integer value; the returned Guid is the one
            // FormulaDBUpdate.Insert reports for the new row.
            return update.Insert(name, content, (int)type, refObjectXml);
        }

        /// <summary>
        /// 更新运算公式
        /// </summary>
        /// <param name="name">公式名称</param>
        /// <param name="content">公式内容</param>
        /// <param name="refObjectXml">公式的引用对象列表xml</param>
        public void Update(string name, string content, string refObjectXml)
        {
            FormulaDBUpdate update = new FormulaDBUpdate();
            // Only the name, content and reference XML change here; the type stays the same, and
            // the description is changed through UpdateDesc.
            update.Update(Id, name, content, refObjectXml);
        }

        /// <summary>
        /// 删除
        /// </summary>
        public void Drop()
        {
            FormulaDBUpdate update = new FormulaDBUpdate();
            // Same data-layer call as the static Delete, taking the key from the cached row.
            update.Drop(Id);
        }

        /// <summary>
        /// 根据ID删除
        /// </summary>
        /// <param name="id">主键</param>
        public static void Delete(Guid id)
        {
            FormulaDBUpdate update = new FormulaDBUpdate();
            update.Drop(id);
        }

        /// <summary>
        /// 指定公式名称是否存在
        /// </summary>
        /// <param name="name">名称</param>
        /// <returns>是否</returns>
        public static bool IsExist(string name)
        {
            FormulaDBInfo info = new FormulaDBInfo();
            return info.IsExist(name);
        }

        /// <summary>
        /// Same check as the one-argument overload, with the type also passed to
        /// FormulaDBInfo.IsExist.
        /// </summary>
        public static bool IsExist(string name, int type)
        {
            FormulaDBInfo info = new FormulaDBInfo();
            return info.IsExist(name, type);
        }

        /// <summary>
        /// 复制公式
        /// </summary>
        public static Guid Copy(Guid id, bool useNewName)
        {
            Formula formula = GetFormula(id);
            //如果指定使用新名称，名称为"(复制" + 序号 + ")" + 公式名称
            string name = formula.Name;
            if (useNewName)
            {
                FormulaDBInfo info = new FormulaDBInfo();
                // With the localized copy label L and CountOfCopy("Salary") returning 2, a formula
                // named Salary becomes "(L3)Salary".
                name = string.Format("({0}{1}){2}"
                    , Kingdee.ERP.HRMS.Common.HRResource.GetResource("复制", "009019027704") , (info.CountOfCopy(formula.Name) + 1).ToString(), formula.Name);
            }
            // Insert takes no description, so the description is copied in a second step below.
            Guid retID = Formula.Insert(
                 name,
                formula.Content,
                formula.Type,
                formula.RefObjectXml);
            // The new Guid is turned into a string because UpdateDesc takes the id as text and
            // parses it back.
            Formula.UpdateDesc(retID.ToString(), formula.Desc);
            return retID;

        }
        public static void UpdateDesc(string id, string desc)
        {
            FormulaDBUpdate formula = new FormulaDBUpdate();
            // new Guid throws FormatException when id is not valid Guid text.
            formula.UpdateDesc(new Guid(id), desc);
        }
    }
}
