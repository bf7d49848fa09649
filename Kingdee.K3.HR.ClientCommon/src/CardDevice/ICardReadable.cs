namespace Kingdee.K3.HR.ClientCommon.CardDevice
{
    /// <summary>
    /// 读卡接口
    /// </summary>
    public delegate void CardInfoReadedHandler(CardInfo cardInfo);

    /// <summary>
    /// 读卡器接口
    /// </summary>
    public interface ICardReadable
    {
        /// <summary>
        /// 打开读卡器
        /// </summary>
        /// <param name="message">消息</param>
        bool Open(out string message);

        /// <summary>
        /// 读卡器
        /// </summary>
        /// <param name="cardInfo">卡片信息</param>
        bool Read(out CardInfo cardInfo, out string message);

        /// <summary>
        /// 关闭读卡器
        /// </summary>
        /// <param name="message">消息</param>
        bool Close(out string message);
    }
}
