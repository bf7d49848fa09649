/*
 * Polls a configured card reader on a timer and passes each successful read to the subscribed
 * handlers. A single, lazily created instance reads the configuration once, loads the reader type
 * by name and builds the timer. Subscribing opens the reader and starts the timer if it is
 * stopped. Unsubscribing the last handler stops the timer and closes the reader. Each tick reads
 * one card and raises the event, but skips the read if the previous tick is still running.
 */
using System;
using System.Timers;
using Kingdee.K3.HR.Common.Log;
using Kingdee.K3.HR.Common.Configuration;

namespace Kingdee.K3.HR.ClientCommon.CardDevice
{
    public sealed class CardManager
    {
        private static CardManager _instance;
        /// <summary>
        /// Set while a tick is reading, so ticks that arrive meanwhile return at once instead of
        /// overlapping the read.
        /// </summary>
        private Boolean _isLastEventProcessing;
        private ICardReadable _cardReader;
        private System.Timers.Timer _timer;
        private event CardInfoReadedHandler CardInfoReaded;

        public void Subscribe(CardInfoReadedHandler handler)
        {
            CardInfoReaded += handler;

            // The reader is opened only while the timer is stopped, so later subscribers reuse the
            // open channel. If Open fails, the timer stays off and a later Subscribe tries again.
            if (_cardReader!=null && !_timer.Enabled)
            {
                try
                {
                    string errMsg = string.Empty;
                    if (_cardReader.Open(out errMsg))
                    {
                        _timer.Start();
                    }
                    else
                    {
                        LogProxy.Warn(errMsg);
                    }

                    LogProxy.Debug("Start");
                }
                catch (Exception ex)
                {
                    LogProxy.Error("Start", ex);
                }
            }
        }
        public void Unsubscribe(CardInfoReadedHandler handler)
        {
            CardInfoReaded -= handler;

            //如果没有任何的订阅者了，则关闭通道
            if (_cardReader != null && CardInfoReaded==null && _timer.Enabled)
            {
                _timer.Stop();
                String errMsg = string.Empty;
                _cardReader.Close(out errMsg);

                LogProxy.Debug(String.Format("Stop:{0}",errMsg));
            }
        }
        #region Singleton Pattern Implement
        private CardManager()
        {
            // If the feature is disabled or loading fails, _cardReader stays null and
            // Subscribe/Unsubscribe only track handlers.
            if (ReadConfig())
            {
                LogProxy.Debug("create a CardManager instance.");
            }

            
        }

        public static CardManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new CardManager();
                }

                return _instance;
            }
        }
        #endregion
        private object _syncOjbect = new object();
        private bool ReadConfig()
        {
            // The section registered under this name supplies the enable flag, the reader type
            // name and the scan interval.
            ConfigurationManager cm = (ConfigurationManager)System.Configuration.ConfigurationManager.GetSection("Kingdee.K3.HR");
            CardManagerConfiguration ccm = cm.CardManagerConfig;
            //如果启用了二代证读取功能，并且配置了读取服务的具体实现类
            if (ccm.Enable && !string.IsNullOrEmpty(ccm.ReadingClassName))
            {
                try
                {
                    Type t = Type.GetType(ccm.ReadingClassName);
                    _cardReader = (ICardReadable)Activator.CreateInstance(t);
                    if (_cardReader == null)
                    {
                        LogProxy.Warn("指定的读取二代证硬件信息的实现类并没有实现ICardReadable接口");
                        return false;
                    }

                    // System.Timers.Timer takes milliseconds, so 500 gives two read attempts per
                    // second. Elapsed fires on a thread-pool thread, so handlers run off the UI
                    // thread.
                    _timer = new System.Timers.Timer(ccm.ScanInterval);
                    _timer.Elapsed += new System.Timers.ElapsedEventHandler(OnTimerTick);

                    return true;
                }
                catch (Exception ex)
                {
                    LogProxy.Warn("二代证读取功能启用失败", ex);
                }
            }

            return false;
        }

        #region OnTimerTick
        private void OnTimerTick(object sender, ElapsedEventArgs e)
        {
            LogProxy.Debug("Timer tick");

            //使用同步方法避免上次的消息没有处理完，导致的重複读取卡信息
            lock (_syncOjbect)
            {
                // Only the check and set of the flag are locked, and the read runs outside the
                // lock. The flag is cleared in finally, so an exception does not block later
                // ticks.
                if (_isLastEventProcessing)
                {
                    LogProxy.Info("    ----线程同步.................");
                    return;
                }
                
                _isLastEventProcessing = true;
            }

            try
            {
                CardInfo cardInfo;
                String errMsg = string.Empty;
                // A failed read only logs its message and raises no event. The next tick tries
                // again.
                if (_cardReader.Read(out cardInfo, out errMsg))
                {
                    //当卡片成功读取后将引发读取成功的事件
                    if (CardInfoReaded != null)
                    {
                        CardInfoReaded(cardInfo);
                    }
                }
                else
                {
                    LogProxy.Warn(errMsg);
                }
            }
            catch (Exception ex)
            {
                LogProxy.Error("读取二代证信息失败",ex);
            }
            finally
            {
                _isLastEventProcessing = false;
            }
        }
        #endregion
    }
}
