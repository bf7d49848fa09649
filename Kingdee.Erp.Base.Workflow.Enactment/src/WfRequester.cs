/*
 * Receives workflow audit events and relays each one to the subscribers of the matching event:
 * state change, data change, process creation or resource assignment. Handlers are kept in a
 * lazily created EventHandlerList keyed by four static sentinel objects, and AddPerpermer records
 * the processes this requester is attached to. Because the class derives from MarshalByRefObject,
 * remote callers hold a proxy to this instance rather than a copy.
 */
using System;
using System.ComponentModel;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Lifetime;

namespace Kingdee.Erp.Base.Workflow.Enactment
{
    /// <summary>
    /// 工作项请求者。
    /// </summary>
    public class WfRequester : MarshalByRefObject, IWfRequester //wf:RequestSource
    {
        private static readonly string ModuleName = typeof(WfRequester).FullName;
        /// <summary>
        /// Each sentinel is a distinct object used only by reference identity as a key into the
        /// EventHandlerList; it carries no data.
        /// </summary>
        private static object EventStateChange = new object();
        private static object EventDataChange = new object();
        private static object EventProcessCreate = new object();
        private static object EventResourceAssignment = new object();

        private EventHandlerList _events;

        /// <summary>
        /// Holds the WfProcess instances added through AddPerpermer. HowManyPerformer counts it,
        /// and Performers exposes the same live collection, so callers can change it directly.
        /// </summary>
        private WfProcessCollection _performers;
        
        /// <summary>
        /// 初始化一个请求者工厂。
        /// </summary>
        public WfRequester()
        {
            _performers = new WfProcessCollection();
        }
        #region Attributes
        /// <summary>
        /// 执行者的数量。
        /// </summary>
        public int HowManyPerformer
        {
            get { return _performers.Count; }
        }

        /// <summary>
        /// 全部的执行者。
        /// </summary>
        public WfProcessCollection Performers
        {
            get { return _performers; }
        }
        #endregion 
        #region Methods
        internal void AddPerpermer(WfProcess process)
        {
            _performers.Add(process);
        }

        /// <summary>
        /// 判别是否是指定 WfProcess 的成员。
        /// </summary>
        /// <param name="process">指定的 WfProcess。</param>
        /// <returns>是指定 WfProcess 的成员则返回 true，否则返回 false。</returns>
        public bool IsMemberOfPerformer(WfProcess process)
        {
            throw new WfException("TODO");
        }
        #endregion
        #region IWfRequester Members
        /// <summary>
        /// 事件接收器。
        /// </summary>
        /// <param name="evt">审计信息。</param>
        public void ReceiveEvent(WfEventAudit evt)
        {
            // Dispatch is a chain. The state handler is tried first, and each later kind is
            // checked only when the earlier handler is missing or the event is of another type, so
            // at most one handler runs per event. An event whose kind has no subscriber is dropped
            // silently.
            WfStateEventHandler stateChange = this.Events[EventStateChange] as WfStateEventHandler;

            if (stateChange != null && evt is WfStateEventAudit)
            {
                stateChange(this, new WfStateEventArgs((WfStateEventAudit)evt));
                if (evt.ActivityKey == null)
                    return;
            }
            else
            {
                WfDataEventHandler dataChange = this.Events[EventDataChange] as WfDataEventHandler;

                if (dataChange != null && evt is WfDataEventAudit)
                {
                    dataChange(this, new WfDataEventArgs((WfDataEventAudit)evt));
                    return;
                }
                else
                {
                    WfCreateProcessEventHandler processCreate = this.Events[EventProcessCreate] as WfCreateProcessEventHandler;

                    if (processCreate != null && evt is WfCreateProcessEventAudit)
                    {
                        processCreate(this, new WfCreateProcessEventArgs((WfCreateProcessEventAudit)evt));
                        return;
                    }
                    else
                    {
                        WfAssignmentEventHandler resourceAssignment = this.Events[EventResourceAssignment] as WfAssignmentEventHandler;

                        if (resourceAssignment != null && evt is WfAssignmentEventAudit)
                        {
                            resourceAssignment(this, new WfAssignmentEventArgs((WfAssignmentEventAudit)evt));
                            return;
                        }
                    }
                }
            }      
        }

		/// <summary>
		/// 当前流程或活动状态发生变化时触发此事件。
		/// </summary>
		public event WfStateEventHandler StateChange
        {
            add
            {
                // AddHandler combines delegates under the same key, so every subscriber receives
                // the event; RemoveHandler removes one matching delegate from that combination.
                this.Events.AddHandler(EventStateChange, value);
            }
            remove
            {
                this.Events.RemoveHandler(EventStateChange, value);
            }
        }

		/// <summary>
		/// 当前流程的数据发生变化时触发此事件。
		/// </summary>
        public event WfDataEventHandler DataChange
        {
            add
            {
                this.Events.AddHandler(EventDataChange, value);
            }
            remove
            {
                this.Events.RemoveHandler(EventDataChange, value);
            }
        }

		/// <summary>
		/// 创建流程时触发此事件。
		/// </summary>
		public event WfCreateProcessEventHandler ProcessCreate
        {
            add
            {
                this.Events.AddHandler(EventProcessCreate, value);
            }
            remove
            {
                this.Events.RemoveHandler(EventProcessCreate, value);
            }
        }

		/// <summary>
		/// 分配资源时触发此事件。
		/// </summary>
		public event WfAssignmentEventHandler ResourceAssignment
        {
            add
            {
                this.Events.AddHandler(EventResourceAssignment, value);
            }
            remove
            {
                this.Events.RemoveHandler(EventResourceAssignment, value);
            }
        }

        internal EventHandlerList Events
        {
            get
            {
                // Created on first access, so a requester that never gets a subscriber allocates
                // no list. Subscription and dispatch both go through this property.
                if (this._events == null)
                {
                    this._events = new EventHandlerList();
                }

                return this._events;
            }
        }
        #endregion
    }
}
