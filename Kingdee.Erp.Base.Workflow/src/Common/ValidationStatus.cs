namespace Kingdee.Erp.Base.Workflow.Common
{
	/// <summary>
	/// ValidationStatus 验证失败之后的相关信息
	/// </summary>
	public struct ValidationStatus
	{
        /// <summary>
        /// 验证的成功与失败
        /// </summary>
        public bool Status;

        /// <summary>
        /// 错误时的相关信息
        /// </summary>
        public string ErrorMessages;
    }
}
