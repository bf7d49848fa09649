namespace Kingdee.K3.HR.BusinessFacade
{
    /// <summary>
    /// Result of an asynchronous web-service call made through the client proxies
    /// (LoginWebService, AccountWebService): the first returned value, as the generated proxies
    /// give it.
    /// </summary>
    public class WebServiceCompletedEventArgs<T> : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        protected WebServiceCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public T Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((T)(results[0]));
            }
        }
    }
}
