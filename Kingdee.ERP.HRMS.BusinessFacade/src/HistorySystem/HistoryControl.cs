/*
 * Records history for business operations. Save walks the history relations configured for a
 * business ID and lets a parse rule write each one that is enabled. The Record methods add one row
 * to HR_EmployeeLog or HR_OrganizationLog, and they write only when a log switch row in
 * HR_Pub_LogSetting holds "1"; RecordWithdrawLog writes without checking the switch. All inserts
 * use positional "?" placeholders, so the parameter order has to match the column list.
 */
using System;
using System.Data;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.HistorySystem
{
	public class HistoryControl
	{
        private Guid _sourceDataID;
		private Guid _businessID;
		/// <summary>
		/// The ID of the operator, not of the employee being acted on; it is passed to every parse
		/// rule.
		/// </summary>
		private Guid _emID;

		public readonly static Guid ImportType=new Guid("3EEF3A66-295B-4BB6-8C14-85E397E5F984");
		public readonly static Guid NewEmployeeType=new Guid("294265F7-0EE4-4D96-9D54-335D19A78DAC");
		public readonly static Guid ReJoinType=new Guid("FEA1BDFD-9FE4-4624-8F65-B7358C000355");
        public readonly static Guid GUIImportEmployeeType = new Guid("B0607B84-5BE4-4F5F-9CE8-6F8E49B0BA24");
		
		public readonly static Guid ReEngageType=new Guid("AF0A5CDA-53E4-4B20-A0B5-0137FFBD0001");
		public readonly static Guid UnToInType=new Guid("06EBC56F-6F09-4326-8082-BFA374C5D037");
		public readonly static Guid RedeployType=new Guid("C0C34D45-5FEA-49AB-B369-C9FDFEA0A178");
		public readonly static Guid TransferInType=new Guid("C5AE7813-0DE7-4972-9C23-C06D660AECED");
		public readonly static Guid TransferOutType=new Guid("427FBF52-2449-464A-B90A-908E9898E7F4");
		public readonly static Guid DimissionType=new Guid("F0DF3515-0DA3-41DA-8B9C-B7A5F8481B34");
		public readonly static Guid RetireType=new Guid("5A92C639-5B0F-46E9-A689-450E30EECD02");
		public readonly static Guid InToUnType=new Guid("D65CCAB2-AE13-4A42-8874-ABF64E6732D5");
		public readonly static Guid FireType=new Guid("988FEABD-8073-4271-A60A-793573561DBA");
		public readonly static Guid InDueType=new Guid("E950BD4A-63C1-4DF3-B1D0-012CBC511996");
        public readonly static Guid RankChangeType = new Guid("21D2F1A0-C12B-4E4D-AD29-2A8DF6E47404");
		public readonly static Guid NewOrgUnitType = new Guid("9D582AC2-A19C-485A-807F-D56E82327871");
		public readonly static Guid ModifyOrgUnitType = new Guid("E0ECB2A0-FED3-455D-AC37-7B6747E9E685");
		public readonly static Guid DeleteOrgUnitType = new Guid("9B4AC70D-A60E-440E-958B-35AC80725A94");
		public readonly static Guid CopyOrgUnitType = new Guid("D5601B92-0922-4867-A4B9-6B45860F77F4");
		public readonly static Guid MoveOrgUnitType = new Guid("F07F06AB-C02F-4620-A9B0-3044EEC3143D");
		
		/// <summary>
		///记录当前操作的sourceDataID,businessID,emID（操作者的ID,不是被操作者的ID）
		/// </summary>
        public HistoryControl(Guid businessID,Guid sourceDataID,Guid emID)
		{
            _sourceDataID = sourceDataID;
			_businessID = businessID;
            _emID = emID;
		}

        public HistoryControl()
        { }
		
        /// <summary>
        /// Handles only relations with IsUsed equal to 1 that have at least one detail row, and
        /// saves them one at a time in collection order.
        /// </summary>
        public virtual void Save()
		{
			HistoryRelationCollection historyRelationCollection= HistoryRelation.GetBusinessRelation(_businessID);
			foreach (HistoryRelation historyRelation in historyRelationCollection)
			{
                if (historyRelation.IsUsed==1)
				{
                    HistoryRelationDetailCollection historyRelationDetailCollection = HistoryRelationDetail.GetBusinessRelationDetail(historyRelation.ID);
					if (historyRelationDetailCollection.Count>0)
					{
                        //@id用ID字段的值得替换,若用的是数据库视图，在取值时应加where ID=''
                        historyRelation.BusiWhere = historyRelation.BusiWhere.Replace("@id", _sourceDataID.ToString());
                        // BusiWhere was rewritten just before this, so the rule receives the
                        // filter already bound to the source record.
                        ParseRule parseRule = ParseRuleFactory.CreateRule(historyRelation, historyRelationDetailCollection, _emID);
						parseRule.Save();
					}
				}
			}
		}
       /// <summary>
       /// The log row gets a new FID and the current local time; sIDCard is bound as NVarChar with
       /// length 50.
       /// </summary>
       public void RecordEmp(System.Guid emid, string sIDCard, System.Guid operateType, System.Guid operatorID)
       {
           if (this.IsOperationStartUp())
           {
               System.Guid id = System.Guid.NewGuid();
               string sql = @"
							insert into HR_EmployeeLog(FID,FSourceID,FIDCARD,FOperateType,FoperateTime,Foperator) 
							values(?,?,?,?,?,?)
						";
               DbUtils.RunCommand(sql, DbUtils.MakeGuidInParam("@FID", id),
                                           DbUtils.MakeGuidInParam("@FSourceID", emid),
                                           DbUtils.MakeNVarCharInParam("@FIDCARD", sIDCard, 50),
                                           DbUtils.MakeGuidInParam("@FOperateType", operateType),
                                           DbUtils.MakeDateTimeInParam("@FoperateTime", System.DateTime.Now),
                                           DbUtils.MakeGuidInParam("@Foperator", operatorID));
           }
       }
		/// <summary>
		/// This overload also records the old and target parent units, for operations that change
		/// the parent.
		/// </summary>
		public void RecordOrgunit(System.Guid orgUnitID, System.Guid parentOrgUnitID, System.Guid targetParentOrgUnitID, System.Guid operateType, System.Guid operatorID)
        {
            if (this.IsOperationStartUp())
            {
                System.Guid id = System.Guid.NewGuid();
                string sql = @"
							insert into HR_OrganizationLog(FID,FUnitID,FParentUnitID,FTargetParentUnitID,FoperateType,FoperateTime,Foperator) 
							values(?,?,?,?,?,?,?)
						";
                DbUtils.RunCommand(sql, DbUtils.MakeGuidInParam("@FID", id),
                                            DbUtils.MakeGuidInParam("@FUnitID", orgUnitID),
                                            DbUtils.MakeGuidInParam("@FParentUnitID", parentOrgUnitID),
                                            DbUtils.MakeGuidInParam("@FTargetParentUnitID", targetParentOrgUnitID),
                                            DbUtils.MakeGuidInParam("@FoperateType", operateType),
                                            DbUtils.MakeDateTimeInParam("@FoperateTime", System.DateTime.Now),
                                            DbUtils.MakeGuidInParam("@Foperator", operatorID));
            }
        }

        /// <summary>
        /// For operations on a unit that involve no parent change; the parent columns are left out
        /// of the insert.
        /// </summary>
        public void RecordOrgunit(System.Guid orgUnitID, System.Guid operateType, System.Guid operatorID)
        {
            if (this.IsOperationStartUp())
            {
                System.Guid id = System.Guid.NewGuid();
                string sql = @"
							insert into HR_OrganizationLog(FID,FUnitID,FoperateType,FoperateTime,Foperator) 
							values(?,?,?,?,?)
						";
                DbUtils.RunCommand(sql, DbUtils.MakeGuidInParam("@FID", id),
                                            DbUtils.MakeGuidInParam("@FUnitID", orgUnitID),
                                            DbUtils.MakeGuidInParam("@FoperateType", operateType),
                                            DbUtils.MakeDateTimeInParam("@FoperateTime", System.DateTime.Now),
                                            DbUtils.MakeGuidInParam("@Foperator", operatorID));
            }
        }

        /// <summary>
        /// Runs one query on each call, so every Record call first reads the setting and then
        /// decides whether to write.
        /// </summary>
        private bool IsOperationStartUp()
        {
            DataTable dt;
            DbInfo db = new DbInfo();
   
            string sql = "select FStartup from HR_Pub_LogSetting WHERE FID='6305AD93-728B-466A-A2C3-3CF38B11014C' ";
            db.RunSelectCommand(sql, out dt);
            string startup = "0";
            if (dt.Rows.Count > 0)
            {
                startup = dt.Rows[0]["FStartup"].ToString();
            }
            // A missing row or any value other than "1" turns logging off; for example, FStartup
            // "0" or an empty value writes nothing.
            return startup == "1" ? true : false;
        }

        /// <summary>
        /// 记录撤回操作的日志
        /// </summary>
        /// <param name="recordId"></param>
        /// <param name="operateType"></param>
        /// <param name="reason"></param>
        /// <param name="operatorId"></param>
        public void RecordWithdrawLog(Guid recordId,Guid operateType,string reason,Guid operatorId)
        {
            // Unlike the other Record methods, this one always inserts and leaves out FIDCARD.
            string sql = @"
				INSERT INTO HR_EmployeeLog(FID,FSourceID,FOperateType,FOperateTime,FOperator,FRemark) 
				values(?,?,?,?,?,?)
				";

            // The parameter names are empty, so only their order links each value to its column in
            // the insert.
            IDbDataParameter[] pars = new IDbDataParameter[]{	  
															DbUtils.MakeGuidInParam("", Guid.NewGuid()),
															DbUtils.MakeGuidInParam("", recordId),
															DbUtils.MakeGuidInParam("", operateType),
															DbUtils.MakeDateTimeInParam("", System.DateTime.Now),
															DbUtils.MakeGuidInParam("", operatorId),
															DbUtils.MakeNVarCharInParam("",reason,1000)};
            DbUtils.RunCommand(sql, pars);
        }
	}
}
