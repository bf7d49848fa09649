/*
 * Routes attendance workflow calls to data-access classes, picking the class by an integer bill
 * type: 1 goes to WfATSHolidayDB, 2 to WfATSTripsDB, 4 to WfATSEmpAttendDB, and every other value,
 * 3 included, to WfATSOverTimesDB. Both status updates and sub-bill id updates use this same
 * mapping. Batch status, completion checks, message binding and assignment lookups go straight to
 * ATSWfInfoDB with no type switch. Each ATSWfInfoDB call builds a fresh instance, so no state
 * carries from one call to the next.
 */
using System;
using System.Data;
using System.Collections;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.DataAccess.ATSSystemDB;
using Kingdee.ERP.HRMS.Data;
namespace Kingdee.ERP.HRMS.BusinessFacade.ATSSystem
{
    /// <summary>
    /// 考勤工作流
    /// </summary>
    public class ATSFlowObjBF
    {
        private Guid subBillID;
        private string wfObjectName;

        public ATSFlowObjBF()
        {
        }

        /// <summary>
        /// Reads and writes subBillID. The methods below take their ids as parameters, so setting
        /// this property does not change what they act on.
        /// </summary>
        public Guid ID
        {
            get{ return subBillID; }
            set{ this.subBillID = value; }
        }

        /// <summary>
        /// 设置业务对象名称
        /// </summary>
        public string ObjectName
        {
            get{ return wfObjectName; }
            set{ wfObjectName = value; }
        }

        public void SetStatus(int i)
        {
        }

        /// <summary>
        /// 保存面板
        /// </summary>
        public static string Save(Hashtable parameters)
        {
            return null;
        }

        /// <summary>
        /// 设置业务单据的状态状态
        /// </summary>
        /// <param name="infoID">后台关系表id</param>
        /// <param name="billID">业务id</param>
        /// <param name="sheetStatus">状态</param>
        /// <param name="type">业务类型</param>
        public void SetBillStatus(int infoID, Guid billID, int sheetStatus, int type)
        {
            // Uses the same dispatch as the overload below but is also keyed by infoID. For
            // example, type 3 or 0 reaches WfATSOverTimesDB, because only 1, 2 and 4 are tested.
            if (type == 1)
                WfATSHolidayDB.SetBillStatus(infoID, billID, sheetStatus);
            else if (type == 2)
                WfATSTripsDB.SetBillStatus(infoID, billID, sheetStatus);
            else if (type == 4)
                WfATSEmpAttendDB.SetBillStatus(infoID, billID, sheetStatus);
            else
                WfATSOverTimesDB.SetBillStatus(infoID, billID, sheetStatus);
        }

        /// <summary>
        /// 设置业务单据的状态状态
        /// </summary>
        /// <param name="subBillID">业务id</param>
        /// <param name="sheetStatus">状态</param>
        /// <param name="type">业务类型</param>
        public void SetBillStatus(Guid subBillID, int sheetStatus, int type)
        {
            // An unrecognized type updates overtime bills, so a new bill kind needs its own case
            // before it is sent here.
            switch (type)
            {
                case 1://假单
                    WfATSHolidayDB.SetBillStatus(subBillID, sheetStatus);
                    break;
                case 2://差旅
                    WfATSTripsDB.SetBillStatus(subBillID, sheetStatus);
                    break;
                case 4://考勤异议单
                    WfATSEmpAttendDB.SetBillStatus(subBillID, sheetStatus);
                    break;
                default://加班
                    WfATSOverTimesDB.SetBillStatus(subBillID, sheetStatus);
                    break;
            }
        }

        /// <summary>
        /// Takes no bill type: the batch status goes to ATSWfInfoDB for billID whatever the bill
        /// kind.
        /// </summary>
        public void SetBatchBillStatus(Guid billID, int billStatus)
        {
            ATSWfInfoDB.SetBatchBillStatus(billID, billStatus);
        }

        public void UpDateSubBillID(int infoID, Guid subBillID, int type)
        {
            // Keep this mapping in step with SetBillStatus, so that the sub-bill id and the status
            // of one bill go to the same table class.
            if (type == 1)
                WfATSHolidayDB.UpDateSubBillID(infoID, subBillID);
            else if (type == 2)
                WfATSTripsDB.UpDateSubBillID(infoID, subBillID);
            else if (type == 4)
                WfATSEmpAttendDB.UpDateSubBillID(infoID, subBillID);
            else
                WfATSOverTimesDB.UpDateSubBillID(infoID, subBillID);
        }

        /// <summary>
        /// 更新业务单据
        /// </summary>
        /// <param name="billID"></param>
        /// <param name="status"></param>
        /// <param name="type"></param>
        public void UpdateBillInfo(Guid billID, int status, int type)
        {
            switch (type)
            {
                case 2:
                    WfATSTripsBF bfWfTrips = new WfATSTripsBF();
                    break;
                case 1:
                case 3:
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// 更新上级单据
        /// </summary>
        /// <param name="subBillID"></param>
        /// <param name="type"></param>
        public void UpdateDetailBalance(Guid subBillID, int type)
        {
            // Only trip bills (type 2) do work here, by passing subBillID to
            // WfATSTripsBF.UpdateTripBalance. Type 1 and all other values return with no change.
            switch (type)
            {
                case 2:
                    //出差变更
                    WfATSTripsBF bfWfTrips = new WfATSTripsBF();
                    bfWfTrips.UpdateTripBalance(subBillID);
                    break;
                case 1:
                    //请假变更
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// 检查审批是否完成
        /// </summary>
        /// <param name="procInst"></param>
        /// <param name="userID"></param>
        /// <returns></returns>
        public string ChkFlowCompleted(Guid procInst, Guid userID)
        {
            // Returns the string that ATSWfInfoDB gives for this process instance and user.
            ATSWfInfoDB atdb = new ATSWfInfoDB();
            return atdb.ChkFlowCompleted(procInst, userID);
        }

        /// <summary>
        /// 获取批量审批单据列表
        /// </summary>
        /// <param name="billID"></param>
        /// <param name="serviceType"></param>
        /// <returns></returns>
        public DataTable GetBatchBillList(string billID, string serviceType)
        {
            ATSWfInfoDB atdb = new ATSWfInfoDB();
            return atdb.GetBatchBillList(billID, serviceType);
        }

        /// <summary>
        /// 绑定消息与业务数据
        /// </summary>
        /// <param name="msgID"></param>
        /// <param name="subBillID"></param>
        public void BindBizDataToMsg(Guid msgID, Guid subBillID)
        {
            // Records a link between msgID and subBillID through ATSWfInfoDB.
            ATSWfInfoDB atdb = new ATSWfInfoDB();
             atdb.BindBizDataToMsg(msgID, subBillID);
        }

        /// <summary>
        /// 根据消息ID，获取工作任务列表
        /// </summary>
        /// <param name="msgID"></param>
        /// <returns></returns>
        public DataTable GetAssignmentsByMsgID(Guid msgID)
        {
            ATSWfInfoDB atdb = new ATSWfInfoDB();
            return  atdb.GetAssignmentsByMsgID(msgID);
        }

        /// <summary>
        /// The delete and its check both take the same id and serviceType pair and pass them on
        /// unchanged. The object result is whatever ATSWfInfoDB returns.
        /// </summary>
        public object DeleteBizDataFromMsg(int id, string serviceType)
        {
            ATSWfInfoDB atdb = new ATSWfInfoDB();
            return atdb.DeleteBizDataFromMsg(id, serviceType);
        }

        public bool CanDeleteBizData(int id, string serviceType)
        {
            ATSWfInfoDB atdb = new ATSWfInfoDB();
            return atdb.CanDeleteBizData(id, serviceType);
        }

        /// <summary>
        /// Sets subBillID on the assignment named by the string assignmentID, through ATSWfInfoDB.
        /// </summary>
        public void UpdateSubBillIDForAssignment(Guid subBillID, string assignmentID)
        {
            ATSWfInfoDB atdb = new ATSWfInfoDB();
            atdb.UpdateSubBillIDForAssignment(subBillID, assignmentID);
        }
    }
}
