/*
 * Runs a caller-supplied operation on a worker thread through delegate BeginInvoke while a
 * ProgressForm is shown over an owner form, then hands control back to the UI thread when the
 * operation ends. The constructor chosen fixes the bar type for the object's life. The marquee
 * constructors make an animated bar, and the min/max/step constructors make a bar that the
 * operation moves by calling RefreshProgressPosition. ExecuteWithProgressBar starts the worker
 * first and then shows the form, modally or not. The completion callback marshals itself to the UI
 * thread, closes the form, clears the wait cursor and running flag, and raises
 * AsyncOperationFinished. While the running flag is set, the owner's FormClosing handler can
 * refuse to close the owner.
 */
using System;
using System.Windows.Forms;

namespace Kingdee.K3.HR.ClientCommon.Public
{
    /// <summary>
    /// One instance wraps one ProgressForm and one owner form, and both full constructors subscribe
    /// to the owner's FormClosing, which the chaining constructors reach through them.
    /// </summary>
    public class ProgressDialogFactory : IDisposable
    {
        /// <summary>
        /// Signature used to re-enter OnDisaplyProgress on the progress form's thread when a
        /// position update arrives from the worker thread.
        /// </summary>
        private delegate void DisaplyProgressHandler(int position);

        private Form _owner;
        private ProgressForm _progressForm;
        /// <summary>
        /// Set once by the constructor and read by the Execute and Refresh methods to pick a path;
        /// only the accurate type accepts position updates.
        /// </summary>
        private ProgressForm.ProgressBarType _progressType;
        /// <summary>
        /// True from ShowProgressForm until the completion callback runs while the owner still has
        /// a handle; read by the owner's FormClosing handler.
        /// </summary>
        private bool _isAsyncOperationRunning = false;
        /// <summary>
        /// Set per call by the ExecuteWithProgressBar overloads that take the flag; the overload
        /// without it reuses the last value, which is false at first.
        /// </summary>
        private bool _showProgressFormAsDialog = false;

        private string _finishedMessage = string.Empty;
        /// <summary>
        /// Defaults to true, so the owner may be closed mid-operation unless a caller sets
        /// AllowCloseOwnerOnRun to false.
        /// </summary>
        private bool _allowCloseOwnerOnRun = true;


        /// <summary>
        /// Raised on the UI thread from the completion callback, and only when the owner still has
        /// a handle. The args are built from the IAsyncResult, whose AsyncState is the handler
        /// passed to BeginInvoke, so a subscriber can cast it back and call EndInvoke to collect
        /// the result or the operation's exception.
        /// </summary>
        public event AsyncOperationFinishedHandler AsyncOperationFinished;

        /// <summary>
        /// 公共构造函数
        /// </summary>
        /// <param name="owner"></param>
        public ProgressDialogFactory(Form owner) : this(owner, ProgressForm.ProgressFormBorderStyle.BorderWithoutCancelButton, string.Empty, string.Empty)
        {
        }
        /// <summary>
        /// 公共构造函数
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="progressHintInfo"></param>
        public ProgressDialogFactory(Form owner, string progressHintInfo) : this(owner, ProgressForm.ProgressFormBorderStyle.BorderWithoutCancelButton, progressHintInfo, string.Empty)
        {
        }

        /// <summary>
        /// 公共构造函数
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="formStyle"></param>
        /// <param name="progressHintInfo"></param>
        /// <param name="progressText"></param>
        public ProgressDialogFactory(Form owner, ProgressForm.ProgressFormBorderStyle formStyle, string progressHintInfo, string progressText)
        {
            _owner = owner;
            _progressType = ProgressForm.ProgressBarType.MarqueeProgressBar;
            _progressForm = new ProgressForm(_progressType);
            // Stopped here so the marquee animates only once ShowProgressForm calls
            // RunProgressBar.
            _progressForm.StopProgressBar();
            _progressForm.FormStyle = formStyle;
            _progressForm.ProgressBarHintInfo = progressHintInfo;
            _progressForm.ProgressBarText = progressText;

            // Hooked so that closing the owner can be refused while an operation runs.
            _owner.FormClosing += new FormClosingEventHandler(_owner_FormClosing);
        }

        /// <summary>
        /// Cancels the owner's close and shows a localized notice only when an operation is running
        /// and AllowCloseOwnerOnRun is false; otherwise the close goes ahead untouched.
        /// </summary>
        private void _owner_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_isAsyncOperationRunning && !_allowCloseOwnerOnRun)
            {
                DialogFactory.ShowMessage(ResManager.LoadKDString("本窗口还有操作尚未完成，不能关闭", "005034000275", SubSystemType.HR));
                e.Cancel = true;
            }
        }

        /// <summary>
        /// 公共构造函数
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="minValue"></param>
        /// <param name="maxValue"></param>
        /// <param name="step"></param>
        public ProgressDialogFactory(Form owner, int minValue, int maxValue, int step) : this(owner, minValue, maxValue, step, ProgressForm.ProgressFormBorderStyle.BorderWithoutCancelButton, string.Empty, ProgressForm.ProgressTextDisplayMode.PercentFormat)
        {
        }
        /// <summary>
        /// 公共构造函数
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="minValue"></param>
        /// <param name="maxValue"></param>
        /// <param name="step"></param>
        /// <param name="progressHintInfo"></param>
        public ProgressDialogFactory(Form owner, int minValue, int maxValue, int step, string progressHintInfo) : this(owner, minValue, maxValue, step, ProgressForm.ProgressFormBorderStyle.BorderWithoutCancelButton, progressHintInfo, ProgressForm.ProgressTextDisplayMode.PercentFormat)
        {
        }

        /// <summary>
        /// 公共构造函数
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="minValue"></param>
        /// <param name="maxValue"></param>
        /// <param name="step"></param>
        /// <param name="formStyle"></param>
        /// <param name="progressHintInfo"></param>
        /// <param name="progressTextMode"></param>
        public ProgressDialogFactory(Form owner, int minValue, int maxValue, int step, ProgressForm.ProgressFormBorderStyle formStyle, string progressHintInfo, ProgressForm.ProgressTextDisplayMode progressTextMode)
        {
            _owner = owner;
            _progressType = ProgressForm.ProgressBarType.AccurateProgressBar;
            _progressForm = new ProgressForm(_progressType);
            _progressForm.FormStyle = formStyle;
            _progressForm.TextDisplayMode = progressTextMode;
            // Clamps an inverted range, so min 10 with max 5 becomes min 5 with max 5.
            if (minValue > maxValue) minValue = maxValue;
            _progressForm.ProgressMaxValue = maxValue;
            _progressForm.ProgressMinValue = minValue;
            _progressForm.ProgressStep = step;

            _owner.FormClosing += new FormClosingEventHandler(_owner_FormClosing);
        }

        /// <summary>
        /// 处理完成后的提示信息
        /// </summary>
        public string FinishedMessage
        {
            get { return _finishedMessage; }
            set { _finishedMessage = value; }
        }
        /// <summary>
        /// 是否允许锁定的情况下关闭主窗体
        /// </summary>
        public bool AllowCloseOwnerOnRun
        {
            get { return _allowCloseOwnerOnRun; }
            set { _allowCloseOwnerOnRun = value; }
        }

        /// <summary>
        /// 边执行操作边显示滚动框
        /// </summary>
        /// <param name="operationHandler"></param>
        public void ExecuteWithProgressBar(ProgressOperationHandler operationHandler)
        {
            // Passes false, so the form is shown modelessly and this call returns right after
            // starting the worker.
            ExecuteWithProgressBar(operationHandler, false);
        }
        /// <summary>
        /// 边执行操作边显示滚动框
        /// </summary>
        /// <param name="operationHandler"></param>
        public void ExecuteWithProgressBar(ProgressOperationHandler operationHandler, bool showProgressFormAsDialog)
        {
            _showProgressFormAsDialog = showProgressFormAsDialog;
            // The bar type fixed at construction picks the path; both paths start the handler on a
            // worker thread and then show the form.
            switch (_progressType)
            {
                case ProgressForm.ProgressBarType.AccurateProgressBar:
                    ExecuteWithAccurateProgressBar(operationHandler);
                    break;
                case ProgressForm.ProgressBarType.MarqueeProgressBar:
                    ExecuteWithMarqueeProgressBar(operationHandler);
                    break;
                default:
                    //无进度条操作
                    operationHandler.Invoke();
                    break;
            }
        }

        /// <summary>
        /// Unlike the overload below, this one leaves _showProgressFormAsDialog as it was, so after
        /// an earlier call with true this one is modal too.
        /// </summary>
        public void ExecuteWithProgressBar(ProgressOperationReturnHandler operationHandler)
        {
            switch (_progressType)
            {
                case ProgressForm.ProgressBarType.AccurateProgressBar:
                    ExecuteWithAccurateProgressBar(operationHandler);
                    break;
                case ProgressForm.ProgressBarType.MarqueeProgressBar:
                    ExecuteWithMarqueeProgressBar(operationHandler);
                    break;
                default:
                    //无进度条操作
                    operationHandler.Invoke();
                    break;
            }
        }

        public void ExecuteWithProgressBar(ProgressOperationReturnHandler operationHandler, bool showProgressFormAsDialog)
        {
            _showProgressFormAsDialog = showProgressFormAsDialog;
            switch (_progressType)
            {
                case ProgressForm.ProgressBarType.AccurateProgressBar:
                    ExecuteWithAccurateProgressBar(operationHandler);
                    break;
                case ProgressForm.ProgressBarType.MarqueeProgressBar:
                    ExecuteWithMarqueeProgressBar(operationHandler);
                    break;
                default:
                    //无进度条操作
                    operationHandler.Invoke();
                    break;
            }
        }

        /// <summary>
        /// 刷新当前进度位置
        /// </summary>
        /// <param name="position"></param>
        public void RefreshProgressPosition(int position)
        {
            // Marquee bars have no position, so updates for them are dropped.
            if (_progressType != ProgressForm.ProgressBarType.AccurateProgressBar) return;
            OnDisaplyProgress(position);
        }

        /// <summary>
        /// Passes -1, which lies below the range when the minimum is zero or more, so
        /// OnDisaplyProgress calls RunProgressBar instead of setting a position.
        /// </summary>
        public void RefreshProgressPosition()
        {
            RefreshProgressPosition(-1);
        }

        /// <summary>
        /// 显示当前进度窗体
        /// </summary>
        private void ShowProgressForm()
        {
            // Called after BeginInvoke, so the worker may already be running, or even finished,
            // when the form appears.
            if (_progressType == ProgressForm.ProgressBarType.MarqueeProgressBar)
            {
                _progressForm.RunProgressBar();
            }
            _owner.UseWaitCursor = true;
            _isAsyncOperationRunning = true;
            // ShowDialog blocks this call until the completion callback or OnDisaplyProgress
            // closes the form; Show returns at once and leaves the caller to wait for
            // AsyncOperationFinished.
            if (_showProgressFormAsDialog)
            {
                _progressForm.ShowDialog();
            }
            else
            {
                _progressForm.Show();
            }
        }

        private void OnAsyncOperationFinished(AsyncOperationFinishedEventArgs e)
        {
            //引发AsyncOperationFinished事件
            if (AsyncOperationFinished != null)
            {
                AsyncOperationFinished(this, e);
            }
        }

        /// <summary>
        /// 异步操作回调方法
        /// </summary>
        /// <param name="asnycResult"></param>
        private void AsyCallBackMethod(IAsyncResult asnycResult)
        {
            // Runs first on the worker thread used by BeginInvoke. If neither form has a handle,
            // nothing can be marshaled or closed, so the callback returns and the running flag
            // stays set.
            if (!_progressForm.IsHandleCreated && !_owner.IsHandleCreated)
            {
                return;
            }

            // Re-posts this same method through Invoke, preferring the owner, so the second pass
            // runs on the UI thread and takes the else branch; Invoke blocks the worker until that
            // pass ends.
            if (_progressForm.InvokeRequired || _owner.InvokeRequired)
            {
                // 如果Control._marshaler.IsMarshalingRequired() == true，
                // 则进度条窗体和父窗体至少存在一个InvokeRequired==true。
                AsyncCallback d = new AsyncCallback(AsyCallBackMethod);
                if (_owner.IsHandleCreated)
                {
                    _owner.Invoke(d, asnycResult);
                }
                else if (_progressForm.IsHandleCreated)
                {
                    _progressForm.Invoke(d, asnycResult);
                }
            }
            else
            {
                //关闭进度条模态窗口
                if (_progressForm.IsHandleCreated)
                {
                    // The form is closed here in both modes. The accurate form may already have
                    // been closed by OnDisaplyProgress once the position reached the maximum minus one.
                    _progressForm.Close();
                }
                //显示最终处理信息
                if (_owner.IsHandleCreated)
                {
                    // Cleared only here, under the owner-handle check, and this is what lets the
                    // owner be closed again.
                    _owner.UseWaitCursor = false;
                    _isAsyncOperationRunning = false;
                    _owner.Activate();
                    OnAsyncOperationFinished(new AsyncOperationFinishedEventArgs(asnycResult));
                }
                else
                {
                    // The finished message is shown only when the owner has no handle, in place of
                    // raising the event; an empty message shows nothing.
                    if (_finishedMessage.Length > 0)
                    {
                        DialogFactory.ShowMessage(_finishedMessage);
                    }
                }
            }
        }
        /// <summary>
        /// 执行异步线程，并且在父窗口中间位置实时显示当前操作情况
        /// </summary>
        /// <param name="operatorionHandler"></param>
        private void ExecuteWithMarqueeProgressBar(ProgressOperationHandler operatorionHandler)
        {
            AsyncCallback d = new AsyncCallback(AsyCallBackMethod);
            // The handler itself is the state object, so it comes back as IAsyncResult.AsyncState
            // in the callback and in the event args.
            operatorionHandler.BeginInvoke(d, operatorionHandler);

            ShowProgressForm();
        }
        /// <summary>
        /// 执行异步线程，并且在父窗口中间位置实时显示当前操作情况
        /// </summary>
        /// <param name="operatorionHandler"></param>
        private void ExecuteWithMarqueeProgressBar(ProgressOperationReturnHandler operatorionHandler)
        {
            AsyncCallback d = new AsyncCallback(AsyCallBackMethod);
            operatorionHandler.BeginInvoke(d, operatorionHandler);

            ShowProgressForm();
        }

        /// <summary>
        /// 执行异步线程，并且实时显示操作进度情况
        /// </summary>
        /// <param name="operatorionHandler"></param>
        private void ExecuteWithAccurateProgressBar(ProgressOperationHandler operatorionHandler)
        {
            AsyncCallback d = new AsyncCallback(AsyCallBackMethod);
            // Starts the same way as the marquee path; the difference is that the operation can
            // move this bar through RefreshProgressPosition.
            operatorionHandler.BeginInvoke(d, operatorionHandler);

            ShowProgressForm();
        }

        /// <summary>
        /// 执行异步线程，并且实时显示操作进度情况
        /// </summary>
        /// <param name="operatorionHandler"></param>
        private void ExecuteWithAccurateProgressBar(ProgressOperationReturnHandler operatorionHandler)
        {
            AsyncCallback d = new AsyncCallback(AsyCallBackMethod);
            operatorionHandler.BeginInvoke(d, operatorionHandler);

            ShowProgressForm();
        }

        /// <summary>
        /// Applies a position on the progress form's thread, re-entering itself through Invoke when
        /// it is called from the worker.
        /// </summary>
        private void OnDisaplyProgress(int position)
        {
            if (!_progressForm.IsHandleCreated)
            {
                return;
            }
            if (_progressForm.InvokeRequired == false)
            {
                // With min 0 and max 100, a position of 50 sets the bar to 50, while 150 or -1
                // leave the position alone and call RunProgressBar instead.
                if (position >= _progressForm.ProgressMinValue && position <= _progressForm.ProgressMaxValue)
                {
                    _progressForm.CurrentProgressPosition = position;
                }
                else
                {
                    _progressForm.RunProgressBar();
                }

                // Closes at max minus one: with max 100, reaching 99 closes the form and clears
                // the wait cursor, but the running flag is left for the completion callback.
                if (_progressForm.CurrentProgressPosition >= _progressForm.ProgressMaxValue - 1)
                {
                    _progressForm.Close();
                    _owner.UseWaitCursor = false;
                }
            }
            else if (_progressForm.IsHandleCreated)
            {
                DisaplyProgressHandler d = new DisaplyProgressHandler(OnDisaplyProgress);
                // Invoke is synchronous, so the worker waits until the UI thread has applied the
                // position.
                _progressForm.Invoke(d, position);
            }

        }


        #region IDisposable 成员
        /// <summary>
        /// 释放当前对象占用的资源
        /// </summary>
        public void Dispose()
        {
            _progressForm.Dispose();
        }

        /// <summary>
        /// The finalizer runs the same Dispose, which disposes the progress form.
        /// </summary>
        ~ProgressDialogFactory()
        {
            Dispose();
        }
        #endregion
    }
}
