/*
 * Chooses the ParseRule subclass for a history relation from its history type and operation type,
 * and passes the relation, its details and the employee ID to the chosen rule's constructor.
 */
using System;

namespace Kingdee.ERP.HRMS.BusinessFacade.HistorySystem
{
	/// <summary>
	/// ParseRuleFactory 的摘要说明。
	/// </summary>
	public class ParseRuleFactory
	{
        public const string POSITIONPROPERTYTYPE="3AD9FB26-A873-4977-A07B-B6CEA7470052";   //岗位属性ID
		public ParseRuleFactory()
		{
		}

		public static ParseRule CreateRule(HistoryRelation historyRelation,HistoryRelationDetailCollection historyRelationDetailCollection,Guid emID)
		{
			ParseRule _ParseRule =null;

            Guid _TypeID = historyRelation.HisTypeID;
            // Guid.ToString gives lower-case hex, so ToUpper is needed to match the upper-case
            // constant.
            switch (_TypeID.ToString().ToUpper())
            {
                case POSITIONPROPERTYTYPE:
                    // For the position property type, 0 makes a position-property insert rule and
                    // 1 an update rule; any other value leaves the result null.
                    switch(historyRelation.OperType)
                    {
                        case 0:
			                _ParseRule=new ParseRuleInsertPositionProperty(historyRelation,historyRelationDetailCollection,emID);
			                break;
                        case 1:
                            _ParseRule=new ParseRuleUpdate(historyRelation,historyRelationDetailCollection,emID);
                            break;
                    }
                    break;
                default:
                    switch(historyRelation.OperType)
                    {
                        case 0:
                            _ParseRule=new ParseRuleInsert(historyRelation,historyRelationDetailCollection,emID);
                            break;
                        case 1:
                            _ParseRule=new ParseRuleUpdate(historyRelation,historyRelationDetailCollection,emID);
                            break;
                        default:
                            // For every other history type, operation types other than 0 and 1
                            // throw.
                            throw new System.Exception("sorry,operationtype is error!");
                    }
                    break;
            }

			return _ParseRule;
		}
	}
}
