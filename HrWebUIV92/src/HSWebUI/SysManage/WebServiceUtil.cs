namespace HSWebUI.SysManage
{
    /// <summary>
    /// 调用控制中心的 WebService（控制中心账套、集团用户页面用它）：由 CCSetting 页面的同名方法完成
    /// </summary>
    public static class WebServiceUtil
    {
        public static object InvokeWebservice(string url, string namespace1, string classname, string methodname, object[] args)
        {
            return CCSetting.InvokeWebservice(url, namespace1, classname, methodname, args);
        }
    }
}
