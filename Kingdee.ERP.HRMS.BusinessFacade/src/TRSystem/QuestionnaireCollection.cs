/*
 * Holds Questionnaire objects in an ArrayList and exposes them through ICollection, a typed
 * indexer, and typed Add and Remove. The IDataReader and DataTable constructors take a Guid from
 * column 0 of every record and build each Questionnaire by ID. That costs one database query per
 * record and throws if an ID has no row. The reader is closed once all records are read, while the
 * DataTable is left as it was.
 */
using System;
using System.Collections;
using System.Data;
using System.Collections.Generic;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.TRSystemDB;
using Kingdee.ERP.HRMS.SystemFrameworks;

namespace Kingdee.ERP.HRMS.BusinessFacade.TRSystem
{
    // 问卷集合
    public class QuestionnaireCollection : ICollection
    {
        private ArrayList _arrayList;
        //根据数据DataReader对象创建类实例
        public QuestionnaireCollection(IDataReader datareader)
        {
            // A null source throws at once instead of giving an empty collection.
            if (datareader == null)
            {
                throw new ArgumentNullException("datareader");
            }

            _arrayList = new ArrayList();
            while (datareader.Read())
            {
                // GetGuid(0) requires the first column of every record to be a Guid.
                Guid id = datareader.GetGuid(0);
                Add(new Questionnaire(id));
            }
            // The collection closes the reader itself, so callers must not read from it
            // afterwards.
            datareader.Close();
        }

        // 创建一个空的问卷集合类的实例
        public QuestionnaireCollection()
        {
            _arrayList = new ArrayList();
        }

        // 构造函数
        // <param name="dataTable"></param>
        public QuestionnaireCollection(DataTable dataTable)
        {
            if (dataTable == null)
            {
                throw new ArgumentNullException("dataTable");
            }

            _arrayList = new ArrayList(dataTable.Rows.Count);
            Guid id;
            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                // The cast throws for a DBNull or non-Guid first column; a table with no rows
                // gives an empty collection.
                id = (Guid)dataTable.Rows[i][0];
                Add(new Questionnaire(id));
            }    
        }


        //-------------------------------------------------------------------
        #region ICollection 成员

        public int Count
        {
            get 
            {
                return _arrayList.Count;
            }
        }

        public bool IsSynchronized
        {
            get
            {
                return _arrayList.IsSynchronized;
            }
        }

        public object SyncRoot
        {
            get
            {
                return _arrayList.SyncRoot;
            }
        }

        public void CopyTo(Array array, int index)
        {
            _arrayList.CopyTo( array , index );
        }

        #endregion	//End -- ICollection 成员

        // 返回特定对象的以 IEnumerator 开头的枚举数。
        public System.Collections.IEnumerator GetEnumerator()
        {
            return _arrayList.GetEnumerator() ;
        }

        /// <summary>
        /// 问卷实体
        /// </summary>
        public Questionnaire this[int index]
        {
            get
            {
                // The cast holds for items added through Add, which only accepts Questionnaire.
                return (Questionnaire)_arrayList[index];
            }
        }

        // 在集合末尾添加一个对象
        public int Add(Questionnaire item)
        {
            return _arrayList.Add( item );
        }

        // 移除特定索引处的集合中的元素
        public void RemoveAt(int index)
        {
            _arrayList.RemoveAt( index );
        }

        // 从集合中移除第一个出现的特定对象
        public void Remove(Questionnaire item)
        {
            // Questionnaire does not override Equals, so only the very same instance is removed,
            // and only its first occurrence.
            _arrayList.Remove( item );
        }
    }
}
