namespace Kingdee.K3.HR.BusinessFacade.HelpWebService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    public delegate void ShowHELPCompletedEventHandler(object sender, ShowHELPCompletedEventArgs e);
}
