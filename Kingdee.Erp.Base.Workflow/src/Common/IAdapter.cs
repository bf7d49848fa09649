using System;
using Kingdee.BOS.SystemFramework;
using System.Collections;

namespace Kingdee.Erp.Base.Workflow.Common
{
	/// <summary>
	/// IAdapter 适配器接口

	/// </summary>
	public interface IAdapter
	{
		#region 方法调用

		/// <summary>
		/// 执行单据方法的调用
		/// </summary>
		/// <param name="businessInfo">需要调用的单据的相关信息</param>
		/// <returns>方法执行的返回值</returns>
		object[] InvokeBusinessObjMethod(InvokedBussinessObjectInfo businessInfo);

		/// <summary>
		/// 获取单据字段的值
		/// </summary>
		/// <param name="businessInfo">单据信息</param>
		/// <returns>单据字段集的值</returns>
		object[] GetBusinessObjFieldValue(InvokedBussinessObjectInfo businessInfo);

		/// <summary>
		/// 获取单据字段的值
		/// </summary>
		/// <param name="businessInfo">单据信息</param>
		/// <param name="businessObject">单据对象</param>
		/// <returns>单据字段集的值</returns>
		object[] GetBusinessObjFieldValue(InvokedBussinessObjectInfo businessInfo, object businessObject);

        /// <summary>
        /// 获取单据字段的值，并输出表名和主键id
        /// </summary>
        /// <param name="businessInfo">业务对象信息</param>
        /// <param name="bizObjName">业务对象名称</param>
        /// <param name="bizObjId">主键</param>
        /// <param name="tabName">表名</param>
        /// <param name="primaryId">主键</param>
        /// <returns>返回的值</returns>
        object[] GetBusinessObjFieldValue(InvokedBussinessObjectInfo businessInfo, string bizObjName, string bizObjId, out string tabName, out string primaryId);

		#endregion

		#region 单据信息的获取

		/// <summary>
		/// 根据业务对象的ID获取一张单据的所有字段信息
		/// </summary>
		/// <param name="objectId">单据的ID</param>
		/// <returns>单据中字段的属性信息</returns>
		FieldInfo[] GetBusinessObjFieldListById(string objectId);

		/// <summary>
		/// 根据业务对象的名称获取一张单据的所有字段信息
		/// </summary>
		/// <param name="objectName">单据的名称</param>
		/// <param name="cultureName">本地话语系的字符串表示形式</param>
		/// <returns>单据中字段的属性信息</returns>
		FieldInfo[] GetBusinessObjFieldListByName(string objectName, string cultureName);

		/// <summary>
		/// 获取单据的字段信息
		/// </summary>
		/// <param name="objectName">必须传入的参数，单据名称.</param>
		/// <returns>单据的字段信息</returns>
		/// <remarks>
		/// 该方法用于普通代码部分辅助用户选择选择设置工作流单据字段信息。
		/// 该方法直接返回单据对应的 OCM 文件的 Xml 字符串表示形式，
		/// 如果外部需要从该返回值中获取具体的字段信息，那么则需要进行相应的解析。
		/// </remarks>
		string GetOCMFieldsXmlStringByName(string objectName);

		/// <summary>
		/// 获取流程组织的组织类型定义信息
		/// </summary>
		/// <param name="bCache">是否使用缓存, bCache 如果为 true，则表示优先从缓存中进行读取，读取失败则直接调用分布式服务组件; bCache 如果为 false，则表示直接调用分布式服务组件；</param>
		/// <returns>流程组织的组织类型定义信息</returns>
		/// <remarks>
		/// 该方法用于调用方式 Assembly Invoke Type 所使用，
		/// 该方法直接返回组织编码对应的 Xml 字符串表示形式，
		/// 如果外部需要从该返回值中获取具体的字段信息，那么则需要进行相应的解析。
		/// 返回的字符串需要进行后续的处理，才能转换为流程调用的数据，返回的字符串一般情况下为 $BSP.WORKFLOW.PACKAGES 文件的具体信息。
		/// </remarks>
		string GetPackagesXmlString(bool bCache);

		/// <summary>
		/// 根据操作组织ID获取Workflow所需的操作组织相关信息
		/// </summary>
		/// <param name="operateId">必须传入的参数，操作 ID.</param>
		/// <param name="bCache">是否使用缓存, bCache 如果为 true，则表示优先从缓存中进行读取，读取失败则直接调用分布式服务组件; bCache 如果为 false，则表示直接调用分布式服务组件；</param>
		/// <returns>操作组织相关的信息</returns>
		/// <remarks>
		/// 该方法用于调用方式 Assembly Invoke Type 所使用，
		/// 该方法直接返回组织操作编码对应的 Xml 字符串表示形式，
		/// 如果外部需要从该返回值中获取具体的字段信息，那么则需要进行相应的解析。
		/// 返回的字符串需要进行后续的处理，才能转换为流程调用的数据，返回的字符串一般情况下为 $BSP.WORKFLOW.OPERATE.ORG.OPERATEID 文件的具体信息，其中，OPERATEID指的是 operateId 的实际值。
		/// </remarks>
		string GetOperateXmlStringById(string operateId, bool bCache);

		/// <summary>
		/// 用指定的属性名称获得BusinessObject对应的属性值
		/// </summary>
		/// <param name="businessObject">业务对象</param>
		/// <param name="propName">依次由“.”连接起来的属性名称，形如“Employee.EmployeeName”</param>
		/// <returns>该属性的值</returns>
		object GetBusinessObjProperty(object businessObject, string propName);

		#endregion

		#region OrgMgr

		/// <summary>
		/// 获取人的相关信息
		/// </summary>
		/// <param name="resourceId">资源的ID</param>
		/// <returns>人员的信息</returns>
		Person GetPerson(string resourceId);

		/// <summary>
		/// 根据 指定员工ID 和 关系类型 获取指定的目标范围的员工信息
		/// </summary>
		/// <param name="refEmployeeId">员工的ID</param>
		/// <param name="relationType">关系类型</param>
		/// <returns>返回的相关员工信息</returns>
		Person[] GetRelationTargetPersonList(string refEmployeeId, string relationType);

		/// <summary>
		/// 根据 指定岗位ID 和 关系类型 获取指定的目标范围的员工信息
		/// </summary>
		/// <param name="refPosId">岗位的ID</param>
		/// <param name="relationType">关系类型</param>
		/// <returns>返回的相关员工信息</returns>
		Person[] GetRelationTargetPersonListByPos(string refPosId, string relationType);

		/// <summary>
		/// 根据职务id,获取相关职务的人员
		/// </summary>
		/// <param name="jobId">职务的ID</param>
		/// <returns>返回的相关人员</returns>
		Person[] GetPersonByJob(string jobId);

		/// <summary>
		/// 获取岗位中的所有任职人员
		/// </summary>
		/// <param name="positionId">岗位的ID</param>
		/// <remarks>
		/// 注意返回的任职人员的ID都是员工资源ID.
		/// </remarks>
		/// <returns>任职人员集合</returns>
		Person[] GetPositionHolders(string positionId);

		/// <summary>
		/// 根据指定的组织ID获取该部门中上岗人员
		/// </summary>
		/// <param name="orgUnitId">指定的组织的ID</param>
		/// <param name="includeSubMember">标志是否考虑次级部门</param>
		/// <returns>相关的信息</returns>
		Person[] GetOrgMembers(string orgUnitId, bool includeSubMember);

		/// <summary>
		/// 根据指定的部门ID获取该部门领导人
		/// </summary>
		/// <param name="orgUnitId">指定的组织的ID</param>
		/// <returns>相关的信息</returns>
		Person[] GetOrgPrincipal(string orgUnitId);

		/// <summary>
		/// 获取员工所属的组织ID
		/// </summary>
		/// <param name="employeeId">员工ID</param>
		/// <returns>员工所属的组织ID</returns>
		string GetOrgIdOfEmployee(string employeeId);

		/// <summary>
		/// 获取员工所属的组织名称
		/// </summary>
		/// <param name="employeeId">员工ID</param>
		/// <returns>员工所属的组织名称</returns>
		string GetOrgNameOfEmployee(string employeeId);

		#endregion

		#region MessageCenter

		/// <summary>
		/// 发送一条待办消息
		/// </summary>
		/// <param name="messageId">消息的ID</param>
		/// <param name="senderId">发送消息人的ID</param>
		/// <param name="receiverId">接收消息人的ID</param>
		/// <param name="priority">消息的优先度</param>
		/// <param name="subject">消息的标题</param>
		/// <param name="url">消息的链接</param>
		/// <param name="desc">消息的正文</param>
		/// <param name="sourceStatus">消息的状态</param>
		/// <param name="receiveDate">要求消息接收的时间</param>
		void PushMessage(string messageId, string senderId, string receiverId, int priority, string subject, string url, string desc, int sourceStatus, DateTime receiveDate);

		/// <summary>
		/// 删除消息
		/// </summary>
		/// <param name="sourceIds">要删除的消息的列表</param>
		void DeleteMessages(string sourceIds);

		/// <summary>
		/// 发送系统消息
		/// </summary>
		/// <param name="receiverId">消息接收人的ID</param>
		/// <param name="subject">消息的标题</param>
		/// <param name="content">消息的正文</param>
		/// <param name="priority">消息的优先度</param>
		void SendMessage(string receiverId, string subject, string content, int priority);

		/// <summary>
		/// 改变待办消息状态（处理 / 未处理）
		/// </summary>
		/// <param name="assignmentId">待办消息的ID</param>
		/// <param name="assignmentStatus">待办消息的状态</param>
		void OnChangeAssignmentStatus(string assignmentId, int assignmentStatus);

		#endregion

		#region ServiceData

		/// <summary>
		/// 处理 INS02 表中的业务数据
		/// </summary>
		/// <param name="processId">流程实例的ID</param>
		/// <param name="bizObjId">单据实例ID</param>
		/// <param name="initiatorId">发起人的ID</param>
		/// <param name="bPassed">此单据是否审批通过</param>
		void HandleServiceData(string processId, string bizObjId, bool bPassed, string initiatorId);

		/// <summary>
		/// 处理 INS02 表中的业务数据
		/// </summary>
		/// <param name="processId">流程实例的ID</param>
		/// <param name="bizObjId">单据实例ID</param>
		/// <param name="initiatorId">发起人的ID</param>
		void HandleServiceDataOnTerminate(string processId, string bizObjId, string initiatorId);

		#endregion


		#region 得到相关处理人信息

		/// <summary>
		/// 获取审核人
		/// </summary>
		/// <param name="processId">流程实例的ID</param>
		/// <param name="bizObjId">单据实例ID</param>
		/// <param name="employeeUnitName">人员的部门</param>
		/// <param name="employeePositionName">人员的岗位</param>
		/// <returns>审批人的ID</returns>
		string GetHandlerEmployee(string processId, string bizObjId, out string employeeUnitName, out string employeePositionName);

		/// <summary>
		/// SillBioBuilder中的表达式校验方法。
		/// </summary>
		/// <param name="sExpression">需校验的逻辑表达式</param>
		/// <param name="listParams">参数表，key：参数在sExpression中的位置，value：参数的具体值。</param>
		/// <returns>表达式计算结果</returns>
		bool ExpressionCheck(string sExpression, Hashtable listParams);

		/// <summary>
		/// SillBioBuilder中的表达式计算方法。
		/// </summary>
		/// <param name="expression">逻辑表达式</param>
		/// <param name="context">key:字段名;value:字段值</param>
		/// <returns>计算结果</returns>
		object Eval(string expression, Hashtable context);

		#endregion

		#region 得到当前登录的用户的信息
		/// <summary>
		/// 获取当前登录的用户的姓名
		/// </summary>
		/// <param name="userId">用户的ID</param>
		/// <param name="employeeName">用户的姓名</param>
		/// <param name="orgUnitName">用户的组织的名称</param>
		/// <param name="positionName">用户的岗位的名称</param>
		void GetEmployeeInfo(string userId, out string employeeName, out string orgUnitName, out string positionName);
		#endregion

		#region 得到反审信息
	
		/// <summary>
		/// 判断某个环节的待办消息是否已成功发送，这种情况指对于一张单据，可能一次流程执行后，存在多个审批人，这时，需要对这些审批人发送待办消息，此时判断是否已经给某一审批人成功发送了
		/// </summary>
		/// <param name="processInstId">执行流程流程实例ID</param>
		/// <param name="activityDefId">执行流程当前环节定义ID</param>
		/// <param name="recieverID">接收待办消息员工ID</param>
		/// <param name="assignmentID">任务分配ID</param>
		/// <returns>是否已成功发送</returns>
		bool HasSentMessageForOneBizObject(string processInstId, string activityDefId, string recieverID, string assignmentID);

		#endregion

		#region 得到员工对应的用户
		
		/// <summary>
		/// 根据员工ID得到对应的用户ID
		/// </summary>
		/// <param name="empID">员工ID</param>
		/// <returns>用户ID</returns>
		string GetUserID(string empID);

		#endregion
	}
}
