/*
 * Inserts a person's position property history row as that person's only default row.
 */
namespace Kingdee.ERP.HRMS.BusinessFacade.HistorySystem
{    
	using System;    
	using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;    
	using Kingdee.ERP.HRMS.DataAccess.BaseSystemDB;    
	using System.Text;    
	/// <summary>    
	/// 解析并执行单条规则（职位属性,插入） 
	/// </summary>    
	public class ParseRuleInsertPositionProperty : ParseRuleInsert
	{        
        #region Fields
        //这里没有额外的属性        
        #endregion
        #region Construct               
        ///<summary>
        ///ParseRuleInsertPositionProperty
        ///</summary>
        public ParseRuleInsertPositionProperty(HistoryRelation historyRelation,HistoryRelationDetailCollection historyRelationDetailCollection,Guid emID) : base(historyRelation,historyRelationDetailCollection,emID)        
        {   
        }
        #endregion

        #region 重置版本函数	
        override protected void InitOtherFieldValue()
        {
            // Each insert gets a new Guid as its ID, is marked as the default with flag 1, and
            // records the relation's business type as FRecordSource.
            nameValueCollection.Add("ID",System.Guid.NewGuid().ToString());
            nameValueCollection.Add("IsDefaultSingletonValue","1");
            nameValueCollection.Add("FRecordSource",_historyRelation.BusiTypeID.ToString());
        }

        /// <summary>
        /// 将该人员职位属性表中的默认数据置为无效（IsDefaultSingletonValue 由1变成0，插入的则设为1）
        /// </summary>
        override protected void UpdateBeforeInsert(String goalTableName)
        {
            // Runs at once, while the insert text is still being built: every row of this person
            // with flag 1 drops to 0, so once the caller executes the insert, the new row is the
            // only default. If the insert never runs, the person is left with no default row.
            StringBuilder checkSB = new StringBuilder();
            checkSB.Append("update ");
            checkSB.Append(goalTableName);
            checkSB.Append(" set IsDefaultSingletonValue = 0 ");
            checkSB.Append(" where em_id='");

            checkSB.Append(_emID.ToString());
            //仅设置默认为1的数据
            checkSB.Append("' and IsDefaultSingletonValue =1");

            ExcuteSQLDB.ExcuteSQL(checkSB.ToString());
        }     
        #endregion
	}
}
