namespace Kingdee.ERP.HRMS.BusinessFacade.MessageSystem
{
    /// <summary>
    /// 描述： 消息模块内部工作提示后台实现工厂的基类。 
    /// </summary>
    public interface IPreviseJobBase
    {
        /// <summary>
        /// 方法--根据PreviseRule规则得出搜索SQL（返回有消息接收人或职位编号、消息内容等规则）
        /// </summary>
        /// <param name="rule">指定规则</param>
        string GetSearchSql(PreviseRule rule);
        
        /// <summary>
        /// 消息的内容应由这里来确定
        /// </summary>
        string GetMessageBody(System.Data.DataTable dt, string cultureName, bool isFromWorkflow);
    }
}
