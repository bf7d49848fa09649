namespace Kingdee.WeBFrameWork.Utility
{
    /// <summary>
    /// K3 内存日志（SystemManager.K3Log.LogEnd）的结束状态：页面以它代替常数 0 传入。
    /// </summary>
    public static class LogType
    {
        /// <summary>
        /// 读取数据的操作正常结束（推断：其他页面载入数据后以 0 结束日志）。
        /// </summary>
        public const int OperateLog_Get = 0;
    }
}
