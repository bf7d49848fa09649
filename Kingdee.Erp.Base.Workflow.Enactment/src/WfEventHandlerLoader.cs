/*
 * Builds workflow event handler objects by reflection and reads their registrations for a process
 * definition from T_WF_RunEventHanlder. Each GetEventHandlerArray overload runs a parameterized
 * select over distinct FFullName and FAssemblyName pairs. It then passes each row to the
 * two-argument LoadEventHandler. A row whose type cannot be resolved or lacks IWfEventHandler
 * throws, so no partial array is returned. Every call creates new instances through the type's
 * public parameterless constructor.
 */
using System;
using System.Data;
using Kingdee.Erp.Base.Workflow.Common;

namespace Kingdee.Erp.Base.Workflow.Enactment
{
	public class WfEventHandlerLoader
	{
        public WfEventHandlerLoader()
        {            
        }


        /// <summary>
        /// Accepts either a name Type.GetType can resolve, or "assemblyPath,typeName" with exactly
        /// one comma; for example "Handlers.dll,Acme.MyHandler" loads Handlers.dll from disk and
        /// looks up Acme.MyHandler in it, while an assembly-qualified name with version details
        /// splits into more than two parts and throws ArgumentException.
        /// </summary>
        public virtual IWfEventHandler LoadEventHandler(string location)
        {
            // When the location contains a comma, this result is replaced by the assembly lookup
            // below.
            Type type = Type.GetType(location);
            if (location.IndexOf(",") >= 0)
            {
                string[] segs = location.Split(new char[]{','});
                if (segs.Length != 2)
                {
                    throw new ArgumentException("location");
                }
                System.Reflection.Assembly assembly = System.Reflection.Assembly.LoadFrom(segs[0]);
                type = assembly.GetType(segs[1]);
            }

            // The type must implement IWfEventHandler, checked by interface full name;
            // Activator.CreateInstance then also needs a public parameterless constructor.
            if (type == null || type.GetInterface(typeof(IWfEventHandler).FullName) == null)
            {
                throw new ArgumentException("eventHandlerLocatoin");
            }

            object eventHandler = Activator.CreateInstance(type);
            return (IWfEventHandler)eventHandler;
        }

        /// <summary>
        /// First tries Type.GetType on the two values joined with a comma; only when that gives
        /// null does it fall back to loading the assembly file.
        /// </summary>
        public virtual IWfEventHandler LoadEventHandler(string assemblyName, string handlerFullName)
        {
            //类型名、程序集的（相对）路径
            string loc=assemblyName + "," + handlerFullName;            
            Type type = Type.GetType(loc);

            if (type == null) 
            {
                // An assembly name that is null or empty skips LoadFrom and resolves the full name
                // on its own.
                if(assemblyName!=null && assemblyName.Length > 0)
                {                  
                    System.Reflection.Assembly assembly = System.Reflection.Assembly.LoadFrom(assemblyName);
                    type = assembly.GetType(handlerFullName);    
                }
                else
                {
                    // No assembly column (stored NULL reads as empty): the full name is a type
                    // name that Type.GetType resolves, such as an assembly-qualified name.
                    type=Type.GetType(handlerFullName);
                }
            }
             

            // Failures here surface as WfException, unlike the ArgumentException of the
            // one-argument overload.
            if (type == null || type.GetInterface(typeof(IWfEventHandler).FullName) == null)
            {
                throw new WfException ("cannot load eventhandler");
            }

            object eventHandler = Activator.CreateInstance(type);
            return (IWfEventHandler)eventHandler;
        }

        /// <summary>
        /// 获取与流程定义相关联的全部事件处理程序
        /// </summary>
        public IWfEventHandler[] GetEventHandlerArray(string processDefId)
        {
            string cmdText = @"
					SELECT DISTINCT FFullName, FAssemblyName FROM T_WF_RunEventHanlder 
						WHERE FProcessDefId = ?
					";
            DataTable table;
            IWfEventHandler[] eventHandlers;

            // Placeholders are positional, so parameters must be added in the same order as the ?
            // marks.
            IDbDataParameter[] inParams = new IDbDataParameter[] { DbUtils.MakeVarCharInParam("", processDefId, 36) };

            DbUtils.RunSelectCommand(cmdText, out table, inParams);
            // The array is sized to the row count, so a process with no registrations yields an
            // empty array, not null.
            eventHandlers = new IWfEventHandler[table.Rows.Count];
            int i = 0;
            foreach (DataRow row in table.Rows)
            {
                string assemblyName = DbUtils.GetStringValue(row["FAssemblyName"]);
                string FFullName = DbUtils.GetStringValue(row["FFullName"]);
                eventHandlers[i] = this.LoadEventHandler(assemblyName, FFullName);
                i++;
            }

            return eventHandlers;
        }

        public IWfEventHandler[] GetEventHandlerArray(string processDefId, EventType eventType)
        {
            // Rows with a NULL FEventType match every event type, so generic handlers are returned
            // together with those registered for this event.
            string cmdText = @"
					SELECT DISTINCT FFullName, FAssemblyName FROM T_WF_RunEventHanlder 
						WHERE FProcessDefId = ? AND (FEventType = ? OR FEventType IS NULL)
					";
            DataTable table;
            IWfEventHandler[] eventHandlers;

            // eventType.ToString() yields the enum member name, which is compared with the stored
            // FEventType text.
            IDbDataParameter[] inParams = new IDbDataParameter[] { DbUtils.MakeVarCharInParam("", processDefId, 36), 
																	 DbUtils.MakeNVarCharInParam("FEventType", eventType.ToString(), 50)};

            DbUtils.RunSelectCommand(cmdText, out table, inParams);
            eventHandlers = new IWfEventHandler[table.Rows.Count];
            int i = 0;
            foreach (DataRow row in table.Rows)
            {
                string assemblyName = DbUtils.GetStringValue(row["FAssemblyName"]);
                string FFullName = DbUtils.GetStringValue(row["FFullName"]);
                eventHandlers[i] = this.LoadEventHandler(assemblyName, FFullName);
                i++;
            }

            return eventHandlers;
        }

        public IWfEventHandler[] GetEventHandlerArray(string processDefId, string activityDefId)
        {
            // Only rows bound to this activity match; rows with a NULL FActivityDefId fail the
            // equality test and are left out.
            string cmdText = @"
					SELECT DISTINCT FFullName, FAssemblyName FROM T_WF_RunEventHanlder 
						WHERE FProcessDefId = ? AND FActivityDefId = ?
					";
            DataTable table;
            IWfEventHandler[] eventHandlers;

            IDbDataParameter[] inParams = new IDbDataParameter[] { DbUtils.MakeVarCharInParam("", processDefId, 36), 
																	 DbUtils.MakeVarCharInParam("", activityDefId, 36)};

            DbUtils.RunSelectCommand(cmdText, out table, inParams);
            eventHandlers = new IWfEventHandler[table.Rows.Count];
            int i = 0;
            foreach (DataRow row in table.Rows)
            {
                string assemblyName = DbUtils.GetStringValue(row["FAssemblyName"]);
                string FFullName = DbUtils.GetStringValue(row["FFullName"]);
                eventHandlers[i] = this.LoadEventHandler(assemblyName, FFullName);
                i++;
            }

            return eventHandlers;
        }

	}
}
