/*
 * Carries the IAsyncResult of a finished asynchronous operation as event data; the value is set
 * once in the constructor and exposed read-only.
 */
using System;

namespace Kingdee.K3.HR.ClientCommon.Public
{
    public class AsyncOperationFinishedEventArgs:EventArgs
    {
        private IAsyncResult _asyncResult;

        public AsyncOperationFinishedEventArgs(IAsyncResult asyncResult)
        {
            _asyncResult = asyncResult;
        }

        public IAsyncResult AsyncResult
        {
            get { return _asyncResult; }
        }
    }
}
