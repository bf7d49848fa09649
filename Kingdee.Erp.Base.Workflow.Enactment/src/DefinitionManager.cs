/*
 * Loads XPDL workflow packages into the run-time definition tables and reads process and activity
 * definitions back from them. LoadXpdlDocument validates a Package, stores the document once per
 * hash code, adds a package row for unseen ids, and then writes a new versioned T_WF_RunProcessDef
 * row per process plus T_WF_RunActivityDef rows per activity. Readers locate a document hash code
 * through those rows and parse the stored XML into a ProcessCollection, which is cached in
 * _procDefs under that hash. Package objects are cached separately in _packages.
 * DeleteXpdlDocument and Unload remove rows, and ClearCache empties both caches so the next
 * lookups re-parse from the database.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using System.Data;
using System.IO;
using System.Resources;
using System.Xml;

using Kingdee.Erp.Base.Workflow.Common;
using Kingdee.Erp.Base.Workflow.Model;


namespace Kingdee.Erp.Base.Workflow.Enactment
{
	/// <summary>
	/// Used for process definition management, includes loading process definition
	/// and getting process definition from storage.
	/// </summary>
	public class DefinitionManager
	{
		/// <summary>
		/// Prefix for the names of both caches built in the static constructor.
		/// </summary>
		private static readonly string ModuleName = typeof(DefinitionManager).FullName;

		/// <summary>
		/// Package objects keyed by package id; filled by GetPackageCollection and evicted per
		/// package by Unload.
		/// </summary>
		private static UtilCache _packages;

		/// <summary>
		/// Parsed ProcessCollection per stored document hash code; filled lazily by
		/// GetProcessDefListByDocHashCode and GetAllProcessDefinitions.
		/// </summary>
		private static UtilCache _procDefs;
		#region Initialize

		/// <summary>
		/// Builds both caches before any static member runs, each with a ten-minute timeout and a
		/// name prefixed by ModuleName so the two stay distinct.
		/// </summary>
		static DefinitionManager()
		{
			DefinitionManager.ModuleName = typeof(DefinitionManager).FullName;

			TimeSpan cacheTimeout = TimeSpan.FromMinutes(10);
			_packages = new UtilCache(ModuleName + ":pacakges", 10, cacheTimeout);
			_procDefs = new UtilCache(ModuleName + ":_procDefs", 10, cacheTimeout);
		}

		/// <summary>
		/// 清除缓存
		/// </summary>
		public static void ClearCache()
		{
			// Only in-memory entries are dropped; database rows are untouched, so later lookups
			// re-read and re-parse the stored XML.
			_packages.Clear();
			_procDefs.Clear();
		}

		#endregion



		/// <summary>
		/// Every working member is static, so no instance is needed.
		/// </summary>
		private DefinitionManager()
		{
		}

        /// <summary>
        /// Returns the processes of the document as parsed back from the stored content, not the
        /// Package built here. Throws when the package fails validation; nothing is written to the
        /// database before that check.
        /// </summary>
        public static ProcessCollection LoadXpdlDocument(XmlDocument xmlDoc)
        {
            string docContent = xmlDoc.OuterXml;
            int docHashCode = docContent.GetHashCode();

            Console.WriteLine(docHashCode.ToString());
            Package package = new Package(xmlDoc);
            // The hash that is stored and used for every later lookup is the one Package reports,
            // replacing the string hash computed above.
            docHashCode = package.DocumentHashCode;
            StringWriter writer = new StringWriter();
            // CheckValid writes its reasons into the writer, and they become part of the exception
            // text below.
            if (!package.CheckValid(writer))
            {
                string msg = writer.ToString();
                string errText = WorkflowRuntime.FormatResourceString("无效的流程定义，", "011002024265");
                // With no reason written, a fixed localized hint is appended instead, so the
                // message is never only the prefix.
                if (msg != "")
                {
                    errText += msg;
                }
                else
                {
                    errText += WorkflowRuntime.FormatResourceString("可能原因是没有结束节点或活动没有连接弧！", "011002024266");
                }
                throw new Exception(errText);
            }

            string documentId;
            // Documents are identified by hash code alone; a known hash reuses the stored document
            // id instead of creating a new one.
            bool exists = ExistsDocument(docHashCode);
            if (!exists)
            {
                documentId = Guid.NewGuid().ToString();
            }
            else
            {
                documentId = GetXpdlDocumentId(docHashCode);
            }

            string packageId = package.Id;
            string packageName = package.Name;
            string packageDesc = package.Header.Description;
            int procCount = package.Processes.Count;
            // The package row is written only for a new document whose package id is not yet
            // registered, so loading a second document of the same package adds no package row.
            if (!exists && !ExistsPackage(packageId))
            {
                string packageUniqueId = Guid.NewGuid().ToString();
                string cmdText = @"
							INSERT INTO T_WF_RunPackageDef
								(FUniqueId, FPackageId, FPackageName, FPackageDesc, FCreationTime)
										VALUES (?, ?, ?, ?, ?)
							";
		        DbUtils.RunCommand(cmdText,
                    DbUtils.MakeVarCharInParam("FUniqueId", packageUniqueId, 36),
                    DbUtils.MakeVarCharInParam("FPackageId", packageId, 36),
                    DbUtils.MakeNVarCharInParam("FPackageName", packageName, 36),
                    DbUtils.MakeNVarCharInParam("FPackageDesc", packageDesc, 500),
                    DbUtils.MakeDateTimeInParam("FCreationTime", DateTime.Now));
            }

		    // The XPDL text is stored once per hash; later calls with the same hash reuse this
		    // row.
		    if (!exists)
		    {
                string cmdText= @"
						INSERT INTO T_WF_RunXpdlDocument
							(FId, FHashCode, FPackageId, FPackageName, 
								FContent, FProcessCount)
								VALUES (?, ?, ?, ?, ?, ?)
						";
		        DbUtils.RunCommand(cmdText,
                    DbUtils.MakeVarCharInParam("FId", documentId, 36),
                    DbUtils.MakeInt32InParam("FHashCode", docHashCode),
                    DbUtils.MakeVarCharInParam("FPackageId", packageId, 36),
                    DbUtils.MakeNVarCharInParam("FPackageName", packageName, 50),
                    DbUtils.MakeLongVarWCharInParam("FContent", docContent),
                    DbUtils.MakeInt32InParam("FProcessCount", procCount));
            }

            // Runs even when the document already existed, so each load of the same document adds
            // another version of every process, along with its activity rows.
            foreach (Process procDef in package.Processes)
            {
                SaveProcessDef(procDef, package, documentId, docHashCode);
            }

            // Reads and parses the stored XML again; this path does not consult or fill the
            // _procDefs cache.
            return GeProcessCollectionByDocumentHashoCode(docHashCode);
        }

        /// <summary>
        /// Returns the FId of the stored document with this hash, converted through
        /// DbUtils.GetStringValue.
        /// </summary>
        public static string GetXpdlDocumentId(int docHashCode)
        {
		    string cmdText = @"
							SELECT FId
								FROM T_WF_RunXpdlDocument
									WHERE (FHashCode = ?)
						";
            object documentId = DbUtils.RunScalarCommand(cmdText,
                DbUtils.MakeInt32InParam("", docHashCode));
            return DbUtils.GetStringValue(documentId);
        }


        /// <summary>
        /// Yields null when the content lookup gives null; otherwise parses the stored text, and
        /// malformed XML makes LoadXml throw.
        /// </summary>
        public static XmlDocument GetXpdlDocument(int docHashCode)
        {
			string docContent = GetXpdlDocumentContent(docHashCode);
            if (docContent != null)
            {
                var xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(docContent);
                return xmlDoc;
            }
            return null;
        }

        /// <summary>
        /// Looks the document up by its row id; the overload below uses the hash code.
        /// </summary>
        public static string GetXpdlDocumentContent(string docId)
        {
			string cmdText = @"
							SELECT FContent
								FROM T_WF_RunXpdlDocument
									WHERE (FId = ?)
						";
            object content = DbUtils.RunScalarCommand(cmdText,
                DbUtils.MakeVarCharInParam("", docId, 36));
            return DbUtils.GetStringValue(content);
        }

        /// <summary>
        /// Same query as the id overload, keyed by FHashCode instead.
        /// </summary>
        public static string GetXpdlDocumentContent(int docHashCode)
        {
			string cmdText = @"
							SELECT FContent
								FROM T_WF_RunXpdlDocument
									WHERE (FHashCode = ?)
						";
            object content = DbUtils.RunScalarCommand(cmdText,
                DbUtils.MakeInt32InParam("", docHashCode));
            return DbUtils.GetStringValue(content);
        }

		private static void GetProcObjInfo(Process procDef, out string objId, out string operation)
		{
			objId = "";
			operation = "";
		}

        #region Load

	    /// <summary>
	    /// Inserts one process row under a fresh unique id and the next version number, then
	    /// inserts its activity rows under the same unique id and version before registering the
	    /// business-object link.
	    /// </summary>
	    private static void SaveProcessDef(Process procDef, 
                Package package, string documentId, int docmentHashCode)
        {
            string uniqueId = Guid.NewGuid().ToString();
            string packageId = package.Id;
            string packageName = package.Name;
            string processId = procDef.Id;
            string processName = procDef.Name;
            string processDesc = procDef.Header.Description;
            int actCount = procDef.Activities.Count;
            int transCount = procDef.Transitions.Count;
            RedefinableHeader header = procDef.RedefinableHeader;
            // Status and author come from the redefinable header when present; without it the
            // status falls back to 1 and the author is null.
            int pubState = header != null ? (int)header.PublicationStatus : 1;
            DateTime created = procDef.Header.Created;
            string ownerName = header != null ? header.Author : null;
            DateTime validFrom = procDef.Header.ValidFrom;
            DateTime validTo = procDef.Header.ValidTo;
            string bizObjType = "";
            string bizOperation = "";
            GetProcObjInfo(procDef, out bizObjType, out bizOperation);
            string versionDesc = header != null ? (string)header.Version : "";
            // Versions count per package id and process id pair, regardless of which document
            // holds them.
            string cmdText = @"
						SELECT MAX(FProcessVersion) FROM T_WF_RunProcessDef 
							WHERE (FPackageId = ?) AND (FProcessId = ?)
						";
		    object maxVersion = DbUtils.RunScalarCommand(cmdText,
                DbUtils.MakeVarCharInParam("FPackageId", packageId, 36),
                DbUtils.MakeVarCharInParam("FProcessId", processId, 36));
            // No earlier row gives NULL and version 0; existing versions 0 and 1 give MAX 1 and a
            // new version 2.
            int innversion = (maxVersion != null && !Convert.IsDBNull(maxVersion)) ? DbUtils.GetInt32Value(maxVersion) + 1 : 0;

		    // FInstCount is written as the literal 0, so the value list has one fewer placeholder
		    // than the column list.
		    cmdText = @"
						INSERT INTO T_WF_RunProcessDef
							(FUniqueId, FDocumentId, FDocumentHashCode, FPackageId, 
								FPackageName, FProcessId, FProcessVersion, FProcessName, 
								FProcessDesc, FActivityCount, FTransitionCount, FInstCount,
								FPubStatus, FCreationDate, FAuthor, 
								FValidFromDate, FValidToDate, FProcessType, FProcessVerDesc
								)
									VALUES (?, ?, ?, ?, ?, ?, ?, ?, ? , ?, ?, 0, ?, ?, ?, ?, ?, ?, ?)
						";

			// Placeholders are positional question marks, so this array order must follow the
			// remaining columns exactly, whatever names the parameters carry.
			IDbDataParameter[] inParam = {
		                        DbUtils.MakeVarCharInParam("FUniqueId", uniqueId, 36),
		                        DbUtils.MakeVarCharInParam("FDocumentId", documentId, 36),
		                        DbUtils.MakeInt32InParam("FDocumentHashCode", docmentHashCode),
		                        DbUtils.MakeVarCharInParam("FPackageId", packageId, 36),
		                        DbUtils.MakeNVarCharInParam("FPackageName", packageName, 50),
		                        DbUtils.MakeVarCharInParam("FProcessId", processId, 36),
		                        DbUtils.MakeInt32InParam("FProcessVersion", innversion),
		                        DbUtils.MakeNVarCharInParam("FProcessName", processName, 50),
		                        DbUtils.MakeNVarCharInParam("FProcessDesc", processDesc, 500),
		                        DbUtils.MakeInt32InParam("FActivityCount", actCount),
		                        DbUtils.MakeInt32InParam("FTransitionCount", transCount),
		                        DbUtils.MakeInt32InParam("FTransitionCount", pubState),
		                        DbUtils.MakeDateTimeInParam("FCreationDate", created),
		                        DbUtils.MakeNVarCharInParam("FAuthor", ownerName, 50),
		                        DbUtils.MakeDateTimeInParam("FCreationDate", validFrom),
		                        DbUtils.MakeDateTimeInParam("FCreationDate", validTo),
		                        DbUtils.MakeNVarCharInParam("FProcessType", procDef.DefinitionModelType, 50),
                                DbUtils.MakeNVarCharInParam("FProcessVerDesc",versionDesc,50)
		                    };
		    DbUtils.RunCommand(cmdText, inParam);
            
            // Each activity row gets the process row's unique id and version, which later activity
            // queries filter on.
            foreach (Activity actDef in procDef.Activities)
            {
		        SaveActivityDef(actDef, procDef, package, documentId,
		                        docmentHashCode, uniqueId, innversion);
            }

            //如果流程定义是某种业务类型的流程定义，则需登记该关系
		    WfBusinessManager.RegisterRunBizObjProcDef(package, procDef);
        }

        /// <summary>
        /// Writes one T_WF_RunActivityDef row per activity, copying package and process details so
        /// rows can be queried without joining to the process table.
        /// </summary>
        private static void SaveActivityDef(Activity activityDef, 
                Process procDef, Package package, string documentId, int docmentHashCode, 
                string procUniqueId, int innversion)
        {
            string packageId = package.Id;
            string packageName = package.Name;
            string processId = procDef.Id;
            string processName = procDef.Name;
            string procDesc = procDef.Header.Description;
            string uniqueId = Guid.NewGuid().ToString();
            string subProcessId;
            // Only Subflow activities carry a sub-process id; every other activity stores null in
            // FSubProcessId.
            if (activityDef is Subflow)
            {
                subProcessId = ((Subflow)activityDef).SubProcessId;
            }
            else
            {
                subProcessId = null;
            }
            
		    string cmdText = @"
						INSERT INTO T_WF_RunActivityDef
							(FUniqueID, FActivityDefId, FActivityName, 
								FActivityDesc, FProcDefUniqueId, FDocumentId, 
								FDocumentHashCode, FPackageId, FPackageName, 
								FProcessId, FProcessVersion, FProcessName,
								FSubProcessId, FActivityDefType
								)
						VALUES (?, ?, ?,
								?, ?, ?, 
								?, ?, ?, 
								?, ?, ?,
								?, ?
								)
						";
		    IDbDataParameter[] inParam = {
		                        DbUtils.MakeVarCharInParam("FUniqueId", uniqueId, 36),
		                        DbUtils.MakeVarCharInParam("FActivityDefId", activityDef.Id, 36),
		                        DbUtils.MakeNVarCharInParam("FActivityName", activityDef.Name, 50),
		                        DbUtils.MakeNVarCharInParam("FActivityDesc", activityDef.Description, 500),
		                        DbUtils.MakeVarCharInParam("FProcDefUniqueId", procUniqueId, 36),
		                        DbUtils.MakeVarCharInParam("FDocumentId", documentId, 36),
		                        DbUtils.MakeInt32InParam("FDocumentHashCode", docmentHashCode),
		                        DbUtils.MakeVarCharInParam("FPackageId", packageId, 36),
		                        DbUtils.MakeNVarCharInParam("FPackageName", packageName, 50),
		                        DbUtils.MakeVarCharInParam("FProcessId", processId, 36),
		                        DbUtils.MakeInt32InParam("FProcessVersion", innversion),
		                        DbUtils.MakeNVarCharInParam("FProcessName", processName, 50),
		                        DbUtils.MakeVarCharInParam("FSubProcessId", subProcessId, 36),
		                        DbUtils.MakeVarCharInParam("FActivityDefType", activityDef.Type.ToString(), 50)
		                    };
		    DbUtils.RunCommand(cmdText, inParam);
        }

        #endregion

        #region Other methodss
		
        #region UseTable T_WF_RUNTIME_PACKAGE

        /// <summary>
        /// Returns null when no document row has this hash.
        /// </summary>
        private static string GetPackageIdByDocumentHashCode(int code)
        {
		    string cmdText = @"
							SELECT FPackageId
								FROM T_WF_RunXpdlDocument
									WHERE (FHashCode = ?)
						";
		    object packageId = DbUtils.RunScalarCommand(cmdText,
                DbUtils.MakeInt32InParam("FHashCode", code));
            return DbUtils.GetStringValue(packageId, null);
        }
        /// <summary>
        /// Starts from an empty collection, so a missing or empty stored document yields no
        /// processes rather than null.
        /// </summary>
        public static ProcessCollection GeProcessCollectionByDocumentHashoCode(int code)
        {
            ProcessCollection col = new ProcessCollection();
            {
				string cmdText = @"
							SELECT FContent
								FROM T_WF_RunXpdlDocument
									WHERE (FHashCode = ?)
						";
                object xmlValue = DbUtils.RunScalarCommand(cmdText,
                    DbUtils.MakeInt32InParam("FHashCode", code));
                string packageXml = DbUtils.GetStringValue(xmlValue, null);
                // Both null and zero-length content skip parsing.
                if ((packageXml != null) && (packageXml.Length>0))
                {
                    XmlDocument packageXmlDoc = new XmlDocument();
                    packageXmlDoc.LoadXml(packageXml);
                    Package package = new Package(packageXmlDoc);
                    col = package.Processes;
                }
            }
            return col;
        }
        /// <summary>
        /// True when at least one package row has this id; a null count reads as 0.
        /// </summary>
        public static bool ExistsPackage(string packageId)
        {
		    string cmdText = @"
							SELECT COUNT(*)
								FROM T_WF_RunPackageDef
									WHERE (FPackageId = ?)
						";
		    object count = DbUtils.RunScalarCommand(cmdText,
                DbUtils.MakeVarCharInParam("", packageId, 50));
            return DbUtils.GetInt32Value(count, 0) > 0;
        }

        /// <summary>
        /// True when any stored document already has this hash.
        /// </summary>
        private static bool ExistsDocument(int hashCode)
        {
		    string cmdText = @"
							SELECT COUNT(*)
								FROM T_WF_RunXpdlDocument
									WHERE (FHashCode = ?)
						";
		    object count = DbUtils.RunScalarCommand(cmdText,
                DbUtils.MakeInt32InParam("", hashCode));
            return DbUtils.GetInt32Value(count, 0) > 0;
        }

		/// <summary>
		/// Builds a package-id to Package map from every package row that has XML, reusing cached
		/// packages and caching newly parsed ones.
		/// </summary>
		internal static Hashtable GetPackageCollection()
		{
			Hashtable col = new Hashtable();
			{
			    System.Data.DataTable dt;
			    string cmdText = @"
				SELECT * FROM T_WF_RunPackageDef 
				";
			    DbUtils.RunSelectCommand(cmdText, out dt);
				if (dt.Rows.Count>0)
				{
			        foreach (DataRow row in dt.Rows) 
					{
						string packageXml;
						DbUtils.GetValue(row, "FPackageXml", out packageXml);
						
						string packageId;
						DbUtils.GetValue(row, "FPackageID", out packageId);
						if (packageXml!=null)
						{
							Package package;
							// The XML is parsed outside the lock; the key is checked again inside
							// it so a package another thread added meanwhile is not added twice.
							if (!_packages.ContainsKey(packageId))
							{
								XmlDocument packageXmlDoc = new XmlDocument();
								packageXmlDoc.LoadXml(packageXml);
								package = new Package(packageXmlDoc);
							    lock(typeof(DefinitionManager))
							    {
							        if (!_packages.ContainsKey(packageId))
							        {
							            _packages.Add(package.Id, package);
							        }
							    }
							}
                            else
                            {
                                package = (Package)_packages[packageId];
                            }
                            // Hashtable.Add throws if two rows report the same package id.
                            col.Add(packageId, package);
						}
					}
				}
			}
			return col;
		}

        #endregion
        #region Process Def
		
        /// <summary>
        /// Lookup uses only the hash and process id, through the cached or freshly loaded
        /// collection of that document.
        /// </summary>
        public static Process GetProcessDefinition(string packageId, 
                    string procDefId, int docHashCode)
        {
            ProcessCollection col = GetProcessDefListByDocHashCode(docHashCode);
            Process procDef = col[docHashCode, procDefId];
            return procDef;
        }

        public static Process GetProcessDefinition(int docHashCode, string procDefId)
        {
            ProcessCollection col = GetProcessDefListByDocHashCode(docHashCode);
            Process procDef = col[docHashCode, procDefId];
            return procDef;
        }
        /// <summary>
        /// Resolves the newest version of the process across all packages, then takes the
        /// definition from that version's document.
        /// </summary>
        public static Process GetProcessDefinition(string procDefId)
        {
		    string cmdText = @"
						SELECT *
							FROM T_WF_RunProcessDef
								WHERE (FProcessId = ?)
									ORDER BY FProcessVersion DESC
						";

            DataTable table = null;
		    DbUtils.RunSelectCommand(cmdText,out table,
                            DbUtils.MakeVarCharInParam("", procDefId, 36));
            // Unknown process id returns null before any document is loaded.
            if (table.Rows.Count == 0)
            {
                return null;
            }

            // The ORDER BY places the highest FProcessVersion first, so row 0 names the newest
            // version's document.
            int docHashCode = DbUtils.GetInt32Value(table.Rows[0]["FDocumentHashCode"]);
            ProcessCollection col = GetProcessDefListByDocHashCode(docHashCode);
            Process procDef = col[docHashCode, procDefId];
            return procDef;
        }
        /// <summary>
        /// Same as the single-id overload, but limited to one package id.
        /// </summary>
        public static Process GetProcessDefinition(string packageId, string procDefId)
        {
		    string cmdText = @"
						SELECT *
							FROM T_WF_RunProcessDef
								WHERE (FPackageId = ?) AND (FProcessId = ?)
									ORDER BY FProcessVersion DESC
						";

            DataTable table = null;
		    DbUtils.RunSelectCommand(cmdText,out table,
                        DbUtils.MakeVarCharInParam("", packageId, 36),
                        DbUtils.MakeVarCharInParam("", procDefId, 36));
            if (table.Rows.Count == 0)
            {
                return null;
            }

            int docHashCode = DbUtils.GetInt32Value(table.Rows[0]["FDocumentHashCode"]);
            ProcessCollection col = GetProcessDefListByDocHashCode(docHashCode);
            Process procDef = col[docHashCode, procDefId];
            return procDef;
        }

        /// <summary>
        /// Same query and lookup as GetProcessDefinition(string).
        /// </summary>
        public static Process GetProcessDefinitionByProcessDefId(string procDefId)
        {
		    string cmdText = @"
						SELECT *
							FROM T_WF_RunProcessDef
								WHERE (FProcessId = ?)
									ORDER BY FProcessVersion DESC
						";

            DataTable table = null;
		    DbUtils.RunSelectCommand(cmdText,out table,
                            DbUtils.MakeVarCharInParam("", procDefId, 36));
            if (table.Rows.Count == 0)
            {
                return null;
            }

            int docHashCode = DbUtils.GetInt32Value(table.Rows[0]["FDocumentHashCode"]);
            ProcessCollection col = GetProcessDefListByDocHashCode(docHashCode);
            Process procDef = col[docHashCode, procDefId];
            return procDef;
        }

        /// <summary>
        /// Resolves one exact process row, so an older version can be returned; the process id
        /// comes from that row.
        /// </summary>
        public static Process GetProcessDefinitionByUniqueId(string procDefUniqueId)
        {
		    string cmdText = @"
						SELECT *
							FROM T_WF_RunProcessDef
								WHERE (FUniqueId = ?)
						";

            DataTable table = null;
		    DbUtils.RunSelectCommand(cmdText,out table,
                            DbUtils.MakeVarCharInParam("FUniqueId", procDefUniqueId, 36));
            if (table.Rows.Count == 0)
            {
                return null;
            }

            int docHashCode = DbUtils.GetInt32Value(table.Rows[0]["FDocumentHashCode"]);
            ProcessCollection col = GetProcessDefListByDocHashCode(docHashCode);
            string procDefId = DbUtils.GetStringValue(table.Rows[0]["FProcessId"]);
            Process procDef = col[docHashCode, procDefId];
            return procDef;
        }

        /// <summary>
        /// A non-empty filter is appended after WHERE as raw SQL text, so it must be a complete
        /// condition on T_WF_RunProcessDef columns.
        /// </summary>
        public static DataTable GetAllProcessDefinitionInfos(string filter)
        {
            DataTable table = null;
			string cmdText = @"
					SELECT *
						FROM T_WF_RunProcessDef
					";
            if (filter!=null && filter.Length>0)
            {
				cmdText +="WHERE " + filter;
            }
			// Newest rows first, then name and version within the same creation date.
			cmdText +=" ORDER BY FCreationDate DESC, FProcessName, FProcessVersion";
		    DbUtils.RunSelectCommand(cmdText,out table);
            return table;
        }

        /// <summary>
        /// Null or empty type selects rows whose FProcessType is "Default".
        /// </summary>
        public static DataTable GetProcessDefinitionInfoList(string procDefModeType)
        {
            if (procDefModeType==null || procDefModeType.Length==0)
            {
                procDefModeType = "Default";
            }

            DataTable table = null;
		    string cmdText = @"
					SELECT *
						FROM T_WF_RunProcessDef
							WHERE FProcessType = ?
								ORDER BY FProcessName, FProcessVersion, FCreationDate DESC
					";
		    DbUtils.RunSelectCommand(cmdText,out table, DbUtils.MakeNVarCharInParam("FProcessType",procDefModeType,50));
            return table;
        }

        /// <summary>
        /// Counts with the same filter rules as GetAllProcessDefinitionInfos, so it matches the row
        /// total paged there.
        /// </summary>
        public static int GetAllProcessDefinitionInfosCount(string filter)
        {
			string cmdText = @"
					SELECT COUNT(*)
						FROM T_WF_RunProcessDef
					";
            if (filter!=null && filter.Length>0)
            {
				cmdText +="WHERE " + filter;
            }

		    object count = DbUtils.RunScalarCommand(cmdText);
            return DbUtils.GetInt32Value(count);
        }

        /// <summary>
        /// Counts with the same "Default" substitution as the list overload.
        /// </summary>
        public static int GetProcessDefinitionInfoListCount(string procDefModeType)
        {
            if (procDefModeType==null || procDefModeType.Length==0)
            {
                procDefModeType = "Default";
            }

		    string cmdText = @"
					SELECT COUNT(*)
						FROM T_WF_RunProcessDef
							WHERE FProcessType = ?
					";
		    object count = DbUtils.RunScalarCommand(cmdText,
                DbUtils.MakeNVarCharInParam("FProcessType",procDefModeType,50));
            return DbUtils.GetInt32Value(count);
        }

        /// <summary>
        /// Fetches the full list and copies a slice into a table with the same schema; startIndex
        /// 10 and count 5 copy rows 10 to 14, fewer if the list is shorter, none if startIndex is
        /// past the end.
        /// </summary>
        public static DataTable GetProcessDefinitionInfoList(
                            string procDefModeType, int startIndex, int count)
        {
            DataTable table = GetProcessDefinitionInfoList(procDefModeType);
            DataTable page = table.Clone();
            int end = startIndex + count;
            for (int index=startIndex;(index<table.Rows.Count) && (index<end);index++)
            {
                DataRow row = page.NewRow();
                row.ItemArray= table.Rows[index].ItemArray;
                page.Rows.Add(row);
            }
            return page;
        }
        /// <summary>
        /// Same slicing as the type-based overload, applied to the filtered list.
        /// </summary>
        public static DataTable GetAllProcessDefinitionInfos(int startIndex, int count, string filter)
        {
            DataTable table = GetAllProcessDefinitionInfos(filter);
            DataTable page = table.Clone();
            int end = startIndex + count;
            for (int index=startIndex;(index<table.Rows.Count) && (index<end);index++)
            {
                DataRow row = page.NewRow();
                row.ItemArray= table.Rows[index].ItemArray;
                page.Rows.Add(row);
            }
            return page;
        }

        /// <summary>
        /// Collects the processes of every stored document, taking cached collections where present
        /// and parsing and caching the rest.
        /// </summary>
        public static ProcessCollection GetAllProcessDefinitions()
        {
            ProcessCollection col = new ProcessCollection();
            {
                DataTable table = null;
				string cmdText = @"
					SELECT FHashCode, FContent
						FROM T_WF_RunXpdlDocument
					";
		        DbUtils.RunSelectCommand(cmdText,out table);
                foreach (DataRow row in table.Rows) 
                {
                    string content = DbUtils.GetStringValue(row["FContent"]);
                    int hashCode = DbUtils.GetInt32Value(row["FHashCode"]);
                    // A cached hash is reused through GetProcessDefListByDocHashCode without
                    // parsing its XML again.
                    if (_procDefs.ContainsKey(hashCode))
                    {
                        col.AddRange(GetProcessDefListByDocHashCode(hashCode));
                    }
                    else
                    {
                        XmlDocument packageXmlDoc = new XmlDocument();
                        packageXmlDoc.LoadXml(content);
                        Package package = new Package(packageXmlDoc);
                        // The check is repeated under the lock because another thread may have
                        // cached this hash since the first check.
                        lock(_procDefs)
                        {
                            if (_procDefs.ContainsKey(hashCode))
                            {
                                return (ProcessCollection)_procDefs[hashCode];
                            }
                            else
                            {
                                _procDefs.Add(hashCode, package.Processes);
                            }
                        }
                        col.AddRange(package.Processes);
                    }
                }

            }
            return col;
        }
        /// <summary>
        /// Returns the cached collection when present; otherwise loads the stored XML, parses it
        /// and caches the result under the hash.
        /// </summary>
        public static ProcessCollection GetProcessDefListByDocHashCode(int hashCode)
        {
            if (_procDefs.ContainsKey(hashCode))
            {
                return (ProcessCollection)_procDefs[hashCode];
            }
            else
            {
		        string cmdText = @"
					SELECT FContent
						FROM T_WF_RunXpdlDocument
							WHERE (FHashCode = ?)
					";

                object contentValue = DbUtils.RunScalarCommand(cmdText,
                    DbUtils.MakeInt32InParam("", hashCode));
                string content = DbUtils.GetStringValue(contentValue);
                if (content != null && content.Length>0)
                {
                    XmlDocument packageXmlDoc = new XmlDocument();
                    packageXmlDoc.LoadXml(content);
                    Package package = new Package(packageXmlDoc);
                    // Parsing happens outside the lock; if another thread cached this hash first,
                    // its collection is returned and this one is discarded.
                    lock(_procDefs)
                    {
                        if (_procDefs.ContainsKey(hashCode))
                        {
                            return (ProcessCollection)_procDefs[hashCode];
                        }
                        else
                        {
                            _procDefs.Add(hashCode, package.Processes);
                        }
                    }
                    return package.Processes;
                }
                // A missing document yields an empty collection, which is not cached, so the next
                // call queries again.
                return new ProcessCollection();
            }

        }
        
        /// <summary>
        /// Returns the row with this unique id, or null when none exists.
        /// </summary>
        public static DataRow GetProcessDefDataByUniqueId(string procDefUniqueId)
        {
            DataTable table;
		    string cmdText = @"
					SELECT *
						FROM T_WF_RunProcessDef
							WHERE (FUniqueId = ?)
								Order By FProcessId, FProcessVersion
					";

		    DbUtils.RunSelectCommand(cmdText,out table,
                            DbUtils.MakeVarCharInParam("FUniqueId", procDefUniqueId, 36));
            if (table.Rows.Count <= 0)
            {
                return null;
            }
            return table.Rows[0];
        }
        /// <summary>
        /// Returns the unique id of the highest version of the process within one document, or null
        /// when the document has no such process.
        /// </summary>
        public static string GetProcessDefUniqueId(int docHashCode, string procDefId)
        {
            DataTable table;
		    string cmdText = @"
					SELECT TOP 1 FUniqueId
						FROM T_WF_RunProcessDef
							WHERE (FDocumentHashCode = ?) AND (FProcessId = ?)
								Order By FProcessVersion DESC
					";


		    DbUtils.RunSelectCommand(cmdText,out table,
                        DbUtils.MakeInt32InParam("FDocumentHashCode",docHashCode),
                        DbUtils.MakeVarCharInParam("FProcessId", procDefId, 36));
            if (table.Rows.Count == 0)
            {
                return null;
            }
            return DbUtils.GetStringValue(table.Rows[0][0]);
        }

        /// <summary>
        /// Returns the row for the newest version of the process within the package, or null when
        /// none exists.
        /// </summary>
        public static DataRow GetProcessDefData(string packageId, string procDefId)
        {
            DataTable table;
		    string cmdText = @"
					SELECT *
						FROM T_WF_RunProcessDef
							WHERE (FPackageId = ?) AND (FProcessId = ?)
								Order By FProcessId, FProcessVersion
					";

		    DbUtils.RunSelectCommand(cmdText,out table,
                DbUtils.MakeVarCharInParam("FPackageId", packageId, 36),
                DbUtils.MakeVarCharInParam("FProcessId", procDefId, 36));
            DataTable page = table.Clone();
            int count = table.Rows.Count;
            // A row is kept only when no row of the same process id has a higher version; versions
            // 0, 1 and 2 keep only version 2.
            for (int index=0;index<count;index++)
            {
                DataRow row = table.Rows[index];
                int version = DbUtils.GetInt32Value(row["FProcessVersion"]);
                string processId=DbUtils.GetStringValue(row["FProcessId"]);
                string filter = "FProcessVersion > " + version.ToString() 
                                + " AND FProcessId = '"+processId+"'";
                DataRow [] rows = table.Select(filter);
                if (rows.Length==0)
                {
                    DataRow last = page.NewRow();
                    last.ItemArray= row.ItemArray;
                    page.Rows.Add(last);
                }
            }
            if (page.Rows.Count <= 0)
            {
                return null;
            }
            // Every kept row shares one process id, so the first kept row is the newest version.
            return page.Rows[0];
        }
        /// <summary>
        /// Returns one row per process id in the document, each its highest version; rows P1 v0, P1
        /// v1 and P2 v0 give P1 v1 and P2 v0.
        /// </summary>
        public static DataTable GetProcessDefListDataByDocHashCode(int hashCode)
        {
            DataTable table;
		    string cmdText = @"
					SELECT *
						FROM T_WF_RunProcessDef
							WHERE (FDocumentHashCode = ?)
								Order By FProcessId, FProcessVersion
					";

		    DbUtils.RunSelectCommand(cmdText,out table,
                            DbUtils.MakeInt32InParam("",hashCode));
            DataTable page = table.Clone();
            int count = table.Rows.Count;
            for (int index=0;index<count;index++)
            {
                DataRow row = table.Rows[index];
                int version = DbUtils.GetInt32Value(row["FProcessVersion"]);
                string processId=DbUtils.GetStringValue(row["FProcessId"]);
                string filter = "FProcessVersion > " + version.ToString() 
                                + " AND FProcessId = '"+processId+"'";
                DataRow [] rows = table.Select(filter);
                if (rows.Length==0)
                {
                    DataRow last = page.NewRow();
                    last.ItemArray= row.ItemArray;
                    page.Rows.Add(last);
                }
            }
            return page;
        }
        #endregion
		
        #region Activity Definition

        /// <summary>
        /// Null ids throw ArgumentNullException; a null docHashCode is impossible because it is an
        /// int.
        /// </summary>
        public static Activity GetActivityDefinition(string packageId, string procDefId, 
                                        string activityId, int docHashCode)
        {
            if (packageId == null)
            {
                throw new ArgumentNullException("packageId");
            }

            if (procDefId == null)
            {
                throw new ArgumentNullException("procDefId");
            }

            if (activityId == null)
            {
                throw new ArgumentNullException("activityId");
            }

            // The process is resolved by hash and process id, and the activity is then taken from
            // it by id.
            Process proc = GetProcessDefinition(packageId, procDefId, docHashCode);
            Activity actDef = proc.GetActivity(activityId);
            return actDef;
        }


        #endregion

        /// <summary>
        /// Refuses with a localized message when any process row of the document has a positive
        /// instance count; otherwise removes its activity, process and document rows and returns
        /// true.
        /// </summary>
        public static bool DeleteXpdlDocument(string docId, out string errorMessage)
        {
		    string cmdText = @"
					SELECT MAX(FInstCount)
						FROM T_WF_RunProcessDef
							WHERE (FDocumentId = ?)
					";
		    object maxInstCount = DbUtils.RunScalarCommand(cmdText,
                            DbUtils.MakeVarCharInParam("FDocumentId",docId,36));
            // A null MAX, as when the document has no process rows, counts as 0 and allows
            // deletion.
            bool isUsed = DbUtils.GetInt32Value(maxInstCount,0)>0;
            if (isUsed)
            {
                errorMessage = WorkflowRuntime.FormatResourceString("流程实例已经创建，不能被删除。", "011002024228");
                return false;
            }
            else
            {
		        // Child rows are removed before the document row: activity rows, then process
		        // rows, then the document. Cached collections for this document are not evicted
		        // here.
		        cmdText = @"
				DELETE FROM T_WF_RunActivityDef
						WHERE (FDocumentId = ?)
					";
		        DbUtils.RunCommand(cmdText,
                            DbUtils.MakeVarCharInParam("FId", docId, 36));

		        cmdText = @"
				DELETE FROM T_WF_RunProcessDef
						WHERE (FDocumentId = ?)
			";
		        DbUtils.RunCommand(cmdText,
                            DbUtils.MakeVarCharInParam("FId", docId, 36));

		        cmdText = @"
					DELETE FROM T_WF_RunXpdlDocument
							WHERE (FId = ?)
					";

		        DbUtils.RunCommand(cmdText,
                            DbUtils.MakeVarCharInParam("FId", docId, 36));
                errorMessage = null;
                return true;
            }
        }

		/// <summary>
		/// 卸载流程定义
		/// </summary>
		/// <param name="package">包</param>
		public static void Unload(Package package)
		{
			// Removes every version row of each process in the package, then the package row, then
			// the cached Package. Activity rows and _procDefs entries are left as they are.
			if (package == null)
			{
				throw new ArgumentNullException("package");
			}
			
			// Matches on package and process id without regard to document or version, so all
			// versions go.
			foreach (Process processDefinition in package.Processes)
			{
				string cmdText = @"
						DELETE FROM T_WF_RunProcessDef
							WHERE (FPackageID = ?) AND (FProcessID = ?)
						";
		        DbUtils.RunCommand(cmdText,
                        DbUtils.MakeVarCharInParam("",package.Id,36),
                        DbUtils.MakeVarCharInParam("",processDefinition.Id,36));
			}
		    {
			    string cmdText = @"
						DELETE FROM T_WF_RunPackageDef
							WHERE (FPackageID = ?)
						";
			    DbUtils.RunCommand(cmdText,
                        DbUtils.MakeVarCharInParam("",package.Id,36));
                // Eviction follows the row deletion, so a failing delete leaves the cache entry in
                // place.
                _packages.Remove(package.Id);
		    }
		}
        #endregion
        #region Time Related

        public ICollection GetTimerProcessCollection()
        {
            return null;
        }
        #endregion
        #region Process State Changing

        /// <summary>
        /// Rejects a null or empty id, then sets the publication status on every process row with
        /// this id.
        /// </summary>
        public static void ChangeProcessDefinitionState(string procDefId, 
            PublicationStatus state)
        {
            if (procDefId == null || procDefId.Length == 0)
            {
                throw new ArgumentNullException("[DefinitionManager] ChangeProcessDefinitionState error: arguments null");
            }
            int st;
            // The three known states map to their own values; any other value is stored as
            // Release.
            switch (state)
            {
                case PublicationStatus.Release:
                    st = (int)PublicationStatus.Release;
                    break;
                case PublicationStatus.Unpublished:
                    st = (int)PublicationStatus.Unpublished;
                    break;
                case PublicationStatus.Withdrawn:
                    st = (int)PublicationStatus.Withdrawn;
                    break;
                default:
                    st = (int)PublicationStatus.Release;
                    break;
            }
		    // Filters on process id only, so every version in every package with that id changes.
		    string cmdText = @"
				UPDATE T_WF_RunProcessDef 
					SET FPubStatus=?
						WHERE FProcessId=?
				";
		    DbUtils.RunCommand(cmdText,
                DbUtils.MakeInt32InParam("", st),
                DbUtils.MakeVarCharInParam("", procDefId, 36)
                );
        }

        #endregion
        #region Other ops

        /// <summary>
        /// Resolves the run-time activity by instance id and delegates to the overload below;
        /// dataFieldIds stays null if the argument check throws.
        /// </summary>
        public static Hashtable GetAppOutParameters(string activityInstId, 
            out Hashtable dataFieldIds)
        {
            dataFieldIds = null;
            if (activityInstId == null || activityInstId.Length == 0)
            {
                throw new ArgumentNullException("[DefinitionManager] GetAppOutParameters error: arguments null");
            }
            new Hashtable();
            WfActivity activity = WfFactory.GetWfActivity(activityInstId);
            return GetAppOutParameters(activity,out dataFieldIds);
        }

        /// <summary>
        /// Returns formal-parameter index to RefObjProperty for output parameters, and through
        /// dataFieldIds the index to the matching actual parameter, across the activity's tools.
        /// </summary>
        public static Hashtable GetAppOutParameters(WfActivity activity, 
                                    out Hashtable dataFieldIds)
        {
            dataFieldIds = null;
            if (activity == null)
            {
                throw new ArgumentNullException("[DefinitionManager] GetAppOutParameters error: arguments null");
            }
            Hashtable refObjIds = new Hashtable();
            Hashtable methodNames = new Hashtable();
            ToolCollection tools = null;
            // A definition that is not an AtomicActivity makes the cast throw, and that error is
            // rethrown as WfException.
            try
            {
                tools = ((AtomicActivity)activity.Definition).Tools;
            }
            catch (Exception e)
            {
                throw new WfException(e.Message, e);
            }
            if (tools == null)
            {
                throw new WfException("Error");
            }
            // Tools whose id is not an application of the containing process are skipped.
            for (int i = 0; i < tools.Count; i++)
            {
                Tool tool = tools[i];
                if (!activity.Container.Definition.Applications.ContainsKey(tool.Id))
                {
                    continue;
                }
                Application app = (Application)activity.Container.Definition.Applications[tool.Id];
                // A tool is skipped when either side has no parameters, so nothing is recorded for
                // it.
                if (app.FormalParameters == null || app.FormalParameters.Count == 0 || tool.ActualParameters == null || tool.ActualParameters.Count == 0)
                {
                    continue;
                }
                int id = 0;
                foreach (FormalParameter param in app.FormalParameters.Values)
                {
                    // Parameters other than IN mode are recorded, and only when the tool has an
                    // actual parameter keyed by the index as text.
                    if (param.Mode != FormalParameterMode.IN)
                    {
                        if (tool.ActualParameters[param.Index.ToString()] != null)
                        {
                            refObjIds.Add(param.Index, tool.ActualParameters[param.Index.ToString()]);
                            methodNames.Add(param.Index, param.RefObjProperty);
                        }
                    }
                    id++;
                }
            }

            // Both tables use the same keys; Hashtable.Add throws if two tools record the same
            // parameter index.
            dataFieldIds = refObjIds;
            return methodNames;
        }

        /// <summary>
        /// Throws for a null or empty activity id; a null value array throws on the Length read.
        /// </summary>
        public static void SetDataFieldValues(string activityId, object[] dataFieldValues)
        {
            if (activityId == null || activityId.Length == 0)
            {
                throw new ArgumentNullException();
            }
            // An empty value array returns before any definition lookup.
            if (dataFieldValues.Length == 0)
            {
                return;
            }
            Hashtable idMaps;
            Hashtable paramIdxs = GetAppOutParameters(activityId,out idMaps);
        }

        #endregion
        #region New methods

        /// <summary>
        /// Returns every activity row saved under one process row's unique id, that is one version
        /// of one process.
        /// </summary>
        public static DataTable GetActivityDefInfoList(string proceDefUniqueId)
        {
            DataTable table;
		    const string cmdText = @"
				SELECT *
					FROM T_WF_RunActivityDef
						WHERE (FProcDefUniqueId = ?)
			";
		    DbUtils.RunSelectCommand(cmdText,out table,
                        DbUtils.MakeVarCharInParam("FProcDefUniqueId",proceDefUniqueId,36));
            return table;
        }

        /// <summary>
        /// The first argument is matched against either the process unique id or the process id, so
        /// either value finds the activity; the first matching row is returned, or null.
        /// </summary>
        public static DataRow GetActivityDefInfo(string proceDefUniqueId, string activityDefId)
        {
            DataTable table;
		    const string cmdText = @"
				SELECT *
					FROM T_WF_RunActivityDef
						WHERE (FProcDefUniqueId = ? OR FProcessId = ?) AND (FActivityDefId = ?)
			";
		    DbUtils.RunSelectCommand(cmdText,out table,
                DbUtils.MakeVarCharInParam("FProcDefUniqueId",proceDefUniqueId,36),
                DbUtils.MakeVarCharInParam("FProcessId",proceDefUniqueId,36),
                DbUtils.MakeVarCharInParam("FActivityDefId",activityDefId,36)
                );
            if (table.Rows.Count <= 0)
            {
                return null;
            }
            return table.Rows[0];
        }

        /// <summary>
        /// Returns activity rows for a process within one document, which includes every version
        /// saved from that document.
        /// </summary>
        public static DataTable GetActivityDefInfoList(int docHashCode, string processDefId)
        {
            DataTable table;
            const string cmdText = @"
				SELECT *
					FROM T_WF_RunActivityDef
						WHERE (FDocumentHashCode = ?) AND (FProcessId = ?)
			";
            DbUtils.RunSelectCommand(cmdText, out table,
                                     DbUtils.MakeInt32InParam("FDocumentHashCode", docHashCode),
                                     DbUtils.MakeVarCharInParam("FProcessId", processDefId, 36)
                );
            return table;
        }
        /// <summary>
        /// True only when t_Wf_DefProcess has a row for this process id with BuiltIn = 1 and the
        /// scalar converts to 1; no row gives a null scalar and false.
        /// </summary>
        public static bool IsBuildInProcessDefinition(string processID)
		{
			const string cmdText = @"SELECT 1 FROM t_Wf_DefProcess WHERE FProcessID = ? AND BuiltIn = 1";
			object val = DbUtils.RunScalarCommand(cmdText, DbUtils.MakeVarCharInParam("", processID, 36));
			return val != null && DbUtils.GetInt32Value(val) == 1;					
			
		}

        #endregion

    }
}
