namespace Kingdee.K3.HR.BusinessFacade.AccountWebService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.1433")]
    public delegate void GetAccountListCompletedEventHandler(object sender, GetAccountListCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.1433")]
    public delegate void GetCompanyListCompletedEventHandler(object sender, GetCompanyListCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.1433")]
    public delegate void GetGrantEmployeeSumCompletedEventHandler(object sender, GetGrantEmployeeSumCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.1433")]
    public delegate void GetHRSerciveAcctListCompletedEventHandler(object sender, GetHRSerciveAcctListCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.1433")]
    public delegate void GetPortServerAddressCompletedEventHandler(object sender, GetPortServerAddressCompletedEventArgs e);
}
