/*
 * Manages folders of custom rules, stored as HR_Base_Item rows whose dotted FNumber codes form a
 * tree. It also manages the owners allowed to see each folder, in MS_Previse_TypeOwner, and the
 * links from items to rules, in HR_Base_ItemRef. All work is SQL run through DbUtils with
 * positional ? markers, so each parameter array must follow the order of its markers. Creating and
 * deleting a folder run through JobTransaction with a delegate that unpacks its object[] arguments
 * by position. Deleting removes the rules under the folder's number first, then its owner rows,
 * then the item itself.
 */
using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.Common.Schedule;
namespace Kingdee.ERP.HRMS.BusinessFacade.MessageSystem 
{
	/// <summary>
	/// Holds no fields. Instances exist so that DoCreateFolder and DoDeleteFolder can be bound as
	/// transaction delegates, and to call the public instance methods.
	/// </summary>
	public class PresiveCustomRuleType
	{
        /// <summary>
        /// 员工指标规则目录操作集合
        /// </summary>
        public static DataTable GetRuleTypeList(Guid fitemClassid,Guid emid)
        {
            // The innermost query collects the ids of items owned by the employee directly, by any
            // of the employee's non-deleted positions, by those positions' jobs, or by any unit
            // whose code is a prefix of the position's unit code. It counts only positions in
            // units with statusid 1. Those items are narrowed to the given class. The outer join
            // then returns every item of that class whose number equals a matched number or
            // extends it after a dot: owning 01 yields 01, 01.02 and 01.02.03, but not 010.
            string sql = @"
							  select distinct hbi.* from HR_Base_Item hbi
								join (
								select hi.* from HR_Base_Item hi
								join HR_Base_ItemClass  on HR_Base_ItemClass.FItemClassID=hi.FItemClassID 
								join 
								(
								select distinct mto.itemid
                                from org_position_employee ope 
								join org_position op on op.id=ope.positionid and op.isdelete=0
								left join org_job oj on oj.id=op.jobid  and oj.isdelete=0 
								left join org_unit ou on ou.id=op.unitid 
								left join org_unit ou1 on ou.code like ou1.code + '%'
								left join MS_Previse_TypeOwner mto on (mto.OwnerID = ope.EMID) or (mto.OwnerID = op.id) or(mto.OwnerID = oj.id)  or(mto.OwnerID = ou1.ID)
								where   ou.statusid=1 And ope.emid = ?) mto on hi.fitemid=mto.itemid				
								Where HR_Base_ItemClass.FItemClassid = ? )  b 
								on hbi.FItemClassid = ? and (hbi.fnumber = b.fnumber or hbi.Fnumber like b.fnumber + '.%')
								ORDER BY hbi.fNumber ASC
							";

            // The ? markers are filled in order: first the employee id, then the item class twice.
            // This array must keep that order.
            IDbDataParameter[] parms ={
                                         DbUtils.MakeGuidInParam("",emid),
                                         DbUtils.MakeGuidInParam("FItemClassid", fitemClassid),
                                         DbUtils.MakeGuidInParam("", fitemClassid)
                                     };

            DataTable table;
            // RunSelectCommand fills the table through the out parameter, and the table is
            // returned as it is.
            DbUtils.RunSelectCommand(sql, out table, parms);

            return table;
        }

		public static DataTable GetRuleTypeByItemId(Guid itemId)
		{
			// Reads the name, number and remark columns of a single item id.
			string sql = @"select FName,FNumber,FRemark from HR_Base_Item
                            where FItemID = ? ";

			IDbDataParameter[] parms ={
										DbUtils.MakeGuidInParam("FItemID",itemId)
									 };

			DataTable table;
			DbUtils.RunSelectCommand(sql, out table,parms);

			return table;
		}

        public void DoDeleteDetails(string strOldItemNumber)
        {
            // Collects into #tempDel the ids of MS_Previse rules linked to the item with this
            // number or to any dotted descendant. HR_Base_ItemRef.FRefid, with its curly braces
            // removed, is compared against the text of MS_Previse_Custom.id, and each custom row
            // leads to its rule through RuleID.
            string sqlDelete = @"Select ms.ID INTO #tempDel from HR_Base_ItemRef hf
                                        join HR_Base_Item hi on hf.FItemID = hi.FItemID 
										Inner Join MS_Previse_Custom msc On  convert (nvarchar(200),msc.id)=replace(replace(hf.FRefid,'{',''),'}','') 
										Inner Join MS_Previse ms On ms.id = msc.ruleid
									Where 
                                    (hi.Fnumber = ? or hi.Fnumber like ? + '.%' ) 
                            ";

            // Every following delete joins on #tempDel, so all of them act on the rule ids
            // gathered once by the first statement.
            sqlDelete += @"Delete  MS_Previse_Unit 
                            From #tempDel 
                            where #tempDel.ID = MS_Previse_Unit.PreviseID 
                                ";

            sqlDelete += @"Delete  MS_Previse_Recipients
                            From #tempDel 
                            where  #tempDel.ID = PreviseID 
                                ";

            sqlDelete += @"Delete  MS_Previse_certificateClass
                            From #tempDel 
                            where #tempDel.ID = PreviseID 
                                ";

            sqlDelete += @"Delete  MS_Previse
                            From #tempDel
                            where #tempDel.ID = MS_Previse.ID 
                                ";

            sqlDelete += @"Delete  MS_Previse_RetireAge 
                            From #tempDel 
                            where #tempDel.ID = PreviseID
                                ";

            // Owner rows are reached through MS_Previse_Custom, so this delete must run before the
            // MS_Previse_Custom rows are removed below.
            sqlDelete += @"Delete MS_Previse_Owner
							From #tempDel 
							Inner Join MS_Previse_Custom On MS_Previse_Custom.RuleID = #tempDel.ID
                            where MS_Previse_Owner.CustomRuleID = MS_Previse_Custom.ID
								";

            sqlDelete += @"Delete MS_Previse_Custom
							From #tempDel 
                            where #tempDel.ID = RuleID
								";

			sqlDelete += @"Delete MS_Previse_OwnerUnitCode
						From #tempDel 
                        where #tempDel.ID = PreviseID
							";

            // Dropping the temp table lets a later call in the same session create #tempDel again
            // with SELECT INTO.
            sqlDelete += @"drop table #tempDel";

            // The same number is passed twice: once for the exact match and once for the number
            // plus '.%' prefix. For 01, this reaches 01 and 01.x but not 010.
            IDbDataParameter[] parms = {
                                           DbUtils.MakeNVarCharInParam("FNumber", strOldItemNumber, 255),
                                           DbUtils.MakeNVarCharInParam("FNumber", strOldItemNumber, 255)
                                       };
            // The whole batch runs as one command. DoDeleteFolder calls it inside the
            // folder-delete transaction.
            DbUtils.RunCommand(sqlDelete, parms);
        }

        public static void RefItem(string itemNumber ,string refID)
        {
            // Clears any existing link for refID first, so the call replaces the old link instead
            // of adding to it.
            string sqlDeleteRef = @"Delete From  HR_Base_ItemRef
                           Where FRefID = ?
                        ";

            IDbDataParameter[] parmsDeleteRef = {
                                                DbUtils.MakeNVarCharInParam("FNumber", refID,50)
												};
            DbUtils.RunCommand(sqlDeleteRef, parmsDeleteRef);

			// An empty item number only unlinks. Otherwise the insert links refID to every
			// HR_Base_Item row whose FNumber matches, which may be none.
			if (itemNumber != "")
			{
				string sqlInsert = @"Insert into HR_Base_ItemRef(FItemID,FRefID)
                        Select FItemID, ? From HR_Base_Item
                            Where FNumber = ? ";

				// The order follows the SQL: refID fills the selected value and itemNumber fills
				// the WHERE clause.
				IDbDataParameter[] parms = {
									   DbUtils.MakeNVarCharInParam("FNumber", refID,50),
									   DbUtils.MakeNVarCharInParam("FNumber", itemNumber,50)
								   };
				DbUtils.RunCommand(sqlInsert, parms);
			}
        }

        public static void DeleteRefItem(string refID)
        {
            // Same delete as the first step of RefItem, without linking again afterwards.
            string sqlDeleteRef = @"Delete from  HR_Base_ItemRef
                           Where FRefID = ? 
                        ";

            IDbDataParameter[] parmsDeleteRef = {
                                                DbUtils.MakeNVarCharInParam("FNumber", refID,50)
                                           };
            DbUtils.RunCommand(sqlDeleteRef, parmsDeleteRef);
        }

        /// <summary>
        /// 创建该目录
        /// </summary>
        /// <param name="name">目录名称</param>
        /// <param name="number">代码</param>
        /// <param name="remark">描述</param>
        /// <param name="fItemClassID">目录方案</param>
        /// <param name="ownerID">拥有者</param>
        /// <returns></returns>
        public static string CreateFolder(string name
            , string number
            , string remark
            , Guid fItemClassID
			, Guid ownerID
			,string ownerType)
        {
            // An instance is needed only because the delegate points at the private instance
            // method DoCreateFolder.
            PresiveCustomRuleType rule=new PresiveCustomRuleType();
            RunInTransactionWithParamsReturnString dc = new RunInTransactionWithParamsReturnString(rule.DoCreateFolder);
            JobTransaction jt = new JobTransaction();
            // Arguments travel as a params object[], and DoCreateFolder reads them by positions 0
            // to 5. This order must stay in step with it.
            return jt.RunInTransaction(dc, name, number, remark, fItemClassID,ownerID,ownerType);
        }

		
        /// <summary>
        /// 首先要生成一个新目录，事后再要给该目录添加记录时，不能采用新的方式获取fItemID，采用传ID方式传进。
        /// </summary>
        private string DoCreateFolder(params object[] list)
        {
            //先生成这个目录
            string name = list[0].ToString();
            string number = list[1].ToString();
            string remark = list[2].ToString();
            // Guids arrive boxed and are rebuilt from their string form.
            Guid fItemClassID = new Guid(list[3].ToString());
            Guid ownerID = new Guid(list[4].ToString());
            string ownerType = list[5].ToString();
            // The owner is added only if this string parses as a Guid. If the parse or the owner
            // insert throws, the exception is swallowed and the same string is returned, so
            // callers have to inspect it.
            string result=HRBaseItem.CreateItem(name, number, remark, fItemClassID);
            try
            {
                //添加成功，加其拥有者
                Guid fItemID = new Guid(result);
                this.InsertOwnerID(fItemID, ownerID, ownerType);
            }
            catch
            {
                //已经有这样的代码，失败了
                return result;
            }
            
            return result;
        }

        /// <summary>
        /// 更新该目录。
        /// </summary>
        /// <param name="itemID">记录主键</param>
        /// <param name="name">名称</param>
        /// <param name="number">代码</param>
        /// <param name="remark">描述</param>
        /// <returns></returns>
        public static string UpdateFolder(Guid itemID
            , string name
            , string number
            , string remark)
        {
            // Updates name, number and remark directly through HRBaseItem, outside JobTransaction.
            // Owner rows are not touched.
            HRBaseItem updateItem=new HRBaseItem(itemID);
            return updateItem.UpdateItem(name,number, remark);
        }

        /// <summary>
        /// 删除该目录。
        /// </summary>
        /// <param name="itemID">记录主键</param>
        /// <returns></returns>
        public static string DeleteFolder(Guid itemID)
        {
            PresiveCustomRuleType rule = new PresiveCustomRuleType();
            RunInTransactionWithParamsReturnString dc = new RunInTransactionWithParamsReturnString(rule.DoDeleteFolder);
            JobTransaction jt = new JobTransaction();
            // Runs DoDeleteFolder inside a JobTransaction, with the item id as its only argument.
            return jt.RunInTransaction(dc, itemID);
        }
        private string DoDeleteFolder(params object[] list)
        {
            Guid itemID = new Guid(list[0].ToString());
            HRBaseItem item=new HRBaseItem(itemID);
            // The number is read before anything is deleted, because DoDeleteDetails finds rules
            // by this number and its dotted descendants.
            string itemNumber = item.FNumber;
            this.DoDeleteDetails(itemNumber);
            // Removes the owner rows of this item id, then deletes the item and returns
            // DeleteItem's result string.
            this.DeleteOwnerID(itemID);
            return item.DeleteItem();
        }

        public void AddOwner(Guid fItemID,Guid ownerID,string ownerType)
        {
            // Public entry to the owner insert, which skips a row that already exists. Unlike
            // CreateFolder, it runs outside JobTransaction.
            this.InsertOwnerID(fItemID, ownerID, ownerType);
        }

		public static void DelOwner(string rowIds)
		{
			string sqlDelete = string.Empty;

			// For "a,b,c" this builds three ? markers and three parameters, so the SQL reads in
			// (?,?,?) and the ids never enter the SQL text. Ids are not trimmed, so a space after
			// a comma stays part of the value.
			string[] ids = rowIds.Split(',');
			string[] marks = new string[ids.Length];
			IDbDataParameter[] parms = new IDbDataParameter[ids.Length];
			for (int i = 0; i < ids.Length; i++)
			{
				marks[i] = "?";
				parms[i] = DbUtils.MakeNVarCharInParam("ID", ids[i], 50);
			}

			sqlDelete = @"
						Delete From MS_Previse_TypeOwner where ID in (" + string.Join(",", marks) + ")";

			DbUtils.RunCommand(sqlDelete, parms);
		}

		public static DataTable GetOwner(Guid itemID)
		{
            // Four branches, one per OwnerType, each build a readable owner path. An employee
            // gives the unit, position and employee name through the primary position. A position
            // gives the unit and position. A job gives the unit, job category and job through a
            // business group or company sharing the position system key. A unit gives its full
            // name. Owners whose target row is missing, deleted or inactive drop out of the inner
            // joins.
            string sql = @"select A.id AS ID,A.OwnerID As OwnerID, A.OwnerType As OwnerType,e.FullName+'/'+d.Name+'/'+b.Name as Owner 
								From MS_Previse_TypeOwner A
								inner join  HM_Employees b ON a.OwnerId = b.EM_ID
								INNER JOIN  ORG_Position_Employee c ON c.EmID = b.EM_ID AND c.IsPrimary = '1'
								INNER JOIN  ORG_Position d ON d.ID = c.PositionID  
								INNER JOIN  ORG_Unit e ON d.UnitID = e.ID AND e.StatusID = 1
									where A.OwnerType = 'employee' and A.ItemID = ?
								union
							select A.id AS ID,A.OwnerID As OwnerID, A.OwnerType As OwnerType,ou.FullName+'/'+d.Name as Owner 
								from MS_Previse_TypeOwner A
								INNER JOIN  ORG_Position d ON d.ID = a.OwnerId and d.IsDelete = 0
								inner join org_unit ou on ou.id = d.unitid 
									where A.OwnerType = 'position' and A.ItemID = ?
								union
							select A.id AS ID,A.OwnerID As OwnerID, A.OwnerType As OwnerType,f.name+'/'+jc.name+'/'+ d.Name as Owner 
								from MS_Previse_TypeOwner A 
								INNER JOIN  ORG_Job d ON a.OwnerId = d.ID AND d.IsDelete = '0' 
								inner join  ORG_JobCategory jc on  d.jobcategoryid = jc.id and jc.isdelete = '0'
                                inner join  (select unitid,positionsytemkey as positionsystemkey from ORG_BusinessGroup
											 union
											 select unitid,positionsystemkey from ORG_Company) e on jc.positionsystemkey = e.positionsystemkey
                                inner join  org_unit f on e.unitid = f.id and f.statusid = 1
									where A.OwnerType = 'job'  and A.ItemID = ?
								union
							select A.id AS ID,A.OwnerID As OwnerID, A.OwnerType As OwnerType,d.FullName as Owner 
								from MS_Previse_TypeOwner A 
								INNER JOIN  ORG_Unit d ON a.OwnerId = d.ID AND  d.StatusID = 1 
									where A.OwnerType = 'orgunit'  and A.ItemID = ? ";

			DataTable table = null;

			// One item id for each ? marker, one for each of the four branches.
			IDbDataParameter[] parms ={
										DbUtils.MakeGuidInParam("",itemID),
										DbUtils.MakeGuidInParam("",itemID),
										DbUtils.MakeGuidInParam("",itemID),
										DbUtils.MakeGuidInParam("",itemID)
										};

			// Runs with Isolation.DirtyRead, unlike the other queries here, which pass no
			// isolation.
			DbUtils.RunSelectCommand(sql, Isolation.DirtyRead, out table, parms);

			return table;
		}
        /// <summary>
        /// 给该节点插入拥有者。
        /// </summary>
        /// <param name="fItemID">目录ID</param>
        /// <param name="ownerID">哪块组织对该目录有访问权限<br>可以是它的下级</br></param>
        private void InsertOwnerID(Guid fItemID,Guid ownerID,string ownerType)
        {
			string sql = string.Empty;

			// The IF NOT EXISTS check skips the insert when the same item, owner and type are
			// already linked, so repeated calls leave a single row.
			sql = @"IF NOT EXISTS (SELECT 1 FROM MS_Previse_TypeOwner WHERE ItemID = ? AND OwnerID = ? AND OwnerType = ?)
                Insert Into MS_Previse_TypeOwner(ID,ItemID,OwnerID,OwnerType)
							Values(?,?,?,?)";
            // Seven values for seven markers: three for the existence check, then a fresh Guid and
            // the same three values for the insert.
            IDbDataParameter[] parms ={
                                         DbUtils.MakeGuidInParam("ItemID", fItemID), DbUtils.MakeGuidInParam("OwnerID", ownerID),
                                         DbUtils.MakeNVarCharInParam("OwnerType", ownerType,50), 
                                         DbUtils.MakeGuidInParam("ID", Guid.NewGuid()), 
				                         DbUtils.MakeGuidInParam("ItemID", fItemID), 
			                             DbUtils.MakeGuidInParam("OwnerID", ownerID), 
				                         DbUtils.MakeNVarCharInParam("OwnerType", ownerType,50)
									  };
            DbUtils.RunCommand(sql, parms);
        }

        /// <summary>
        /// 删除节点的权限拥有者。
        /// </summary>
        private void DeleteOwnerID(Guid fItemID)
        {
			string sql = string.Empty;

			// Removes every owner row of the item, whatever its owner type.
			sql = @"
						Delete From MS_Previse_TypeOwner where ItemID = ?
						";
            IDbDataParameter[] parms ={DbUtils.MakeGuidInParam("", fItemID)};
            DbUtils.RunCommand(sql, parms);
        }
	}
}
