/*
 * Turns the level settings a wizard left in the session into a published approval process, and
 * shows them for confirmation first. Every input is read from the Hashtable in
 * Session["workFlowWizardInfo"] through GetParameter, using keys such as "activityN_percent",
 * "activityN_handlerId" and "concurrentN_level". On first load, InitInfo and InitPage render a
 * padded text summary. On confirm, imageOK_Click runs InitInfo again, gives each node a GUID and
 * builds the process XML, while the node and transition builders also append shapes to a separate
 * layout document through layoutRoot and the previousActivityXY cursor. That layout is embedded as
 * an extended attribute; then the process is added, node attributes are saved, the document is
 * loaded and released, and the plan is linked.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Web;
using System.Web.UI.WebControls;
using System.Xml;

using Kingdee.Erp.Base.Workflow;
using Kingdee.Erp.Base.Workflow.Client;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.HR.Base;

namespace HRWebUI.WorkflowEnactment
{
	/// <summary>
	/// Final wizard page for the appraisal approval flow. On first load it shows a tab-separated
	/// summary of the levels. On confirm it builds the process definition XML and its SVG-like
	/// layout, publishes the process, stores per-node settings, and links the process to the plan.
	/// </summary>
	public class CreateEvateProcessWizard_confirm : KDBasePage
	{
		#region 定义
		private const int _applicationCount = 2;
		/// <summary>
		/// Wizard keys holding the process code and the display name, which imageOK_Click writes
		/// into both the XML and the Process record.
		/// </summary>
		private const string _processCodeParameter = "processCode";
		private const string _processNameParameter = "processName";

		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_cancel_1;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_previous_1;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imageOK;
		protected System.Web.UI.WebControls.TextBox txtDetails;

		/// <summary>
		/// The first id becomes the Id of the Application built from the service lookup and is used
		/// by level-1 nodes. The second is the Id of the fixed "Approve" application used by every
		/// later level. CreateApplications and CreateActivity both index this array, so its order
		/// must stay as it is.
		/// </summary>
		private string[] _applicationIds = new string[] { "94b471c1-fcb3-4abc-9b2d-fed0a6dbc6ba", "cd87bc3b-bfcb-4fe4-a173-45ba37d2ef3f" };
		//第1个Application用于运行服务，第2个Application用于自动过

		private double activityXoffset = 300;
		/// <summary>
		/// Layout step sizes. Each single level sits one horizontal step (300) right of the
		/// previous one, route nodes sit half a step (150) away, and concurrent branches are spaced
		/// one vertical step (120) above or below the base row.
		/// </summary>
		private double rootActivityYoffset = 120;

		/// <summary>
		/// Filled by InitInfo on each request. Keys are level numbers as strings and values are
		/// branch counts as strings, so lookups must use the level's ToString.
		/// </summary>
		private Hashtable htConcurrent;		//保存全局流程节点的情况
		private Hashtable htWorkflowInfo;	//保存流程信息

		private int levelNum;		//流程级数
		/// <summary>
		/// Read from the wizard and used as the length of _activityIds. It must be at least the
		/// total number of nodes counted over all levels and branches, or the ordinal lookups into
		/// _activityIds throw.
		/// </summary>
		private int allActivityCount; //所有的流程节点个数（并行节点记多个）

		/// <summary>
		/// Filled with fresh GUIDs in imageOK_Click. Element i belongs to the node with ordinal
		/// i+1, the same ordinal used in the "activityN_" keys. Start, end and route nodes get
		/// separate GUIDs when they are built.
		/// </summary>
		private string[] _activityIds;			//所有的Activity的ID值（包括Route节点）
		/// <summary>
		/// Recreated for each node by CreateParticipants and drained by CreateActivity, so
		/// participant ids and Performer entries pair up in the order they were written.
		/// </summary>
		private Queue _performerIds;			//指定处理人形成流程图形需要ID值
		/// <summary>
		/// The four stacks are created empty at the start of each graph build. A level pushes a new
		/// id only on its first branch, and later calls use Peek, so the top always belongs to the
		/// level being built. Nothing is popped.
		/// </summary>
		private Stack _aheadRouteIds;			//	开始结点到中间节点的路由
		private Stack _backRouteIds;			//  中间节点到上一节点
		private Stack _endRouteIds;				//  中间节点到结束时的路由
		private Stack _activityEndIds;			//  结束时的路由

		/// <summary>
		/// Set when the start node is built and written later as the StartActivity extended
		/// attribute, so the graph must be built before CreateExtendedAttributes runs.
		/// </summary>
		private string _activityStartId;		//开始节点ID
		private string _processCode;			//流程代码	
		/// <summary>
		/// Gets a new value on each confirm. It is the WorkflowProcess Id, the Process record id,
		/// the PriorActivity of the first node, and the key used for release and for linking the
		/// plan.
		/// </summary>
		private Guid _processId;				//流程ID

		/// <summary>
		/// Only Page_Load sets it, and only on first load, so it is 0 on postbacks. Only the
		/// summary reads it.
		/// </summary>
		public int appconfirmmode;
		/// <summary>
		/// Replaced by CreateStart on each build. Every later layout call appends to layoutRoot, so
		/// CreateStart must run before any node or transition is built.
		/// </summary>
		private XmlDocument layoutXml;			//流程图形布局
		private XmlElement layoutRoot;			//流程图形布局xml树
		/// <summary>
		/// Starts at (20,260) in CreateStart. CreateActivity moves X to each new node. Y is never
		/// changed afterwards, so it stays the base row that branch offsets are measured from.
		/// </summary>
		private previousActivityPoint previousActivityXY;	//图形布局时，前一节点的坐标

		/// <summary>
		/// Set by the level loop before each node is built. CreateActivity and the layout helpers
		/// read them to choose the application id and the coordinates. _currentconcurrentNo is 1 on
		/// single levels.
		/// </summary>
		private int _currentLevel;				
		private int _currentconcurrentNo;

		#endregion

		#region Page
		/// <summary>
		/// PrepareResources runs on every request. The session data is read and the summary
		/// rendered only on the first load; postbacks skip this, and imageOK_Click reloads what it
		/// needs through InitInfo.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			this.PrepareResources(typeof(CreateEvateProcessWizard_confirm));
			if (!this.IsPostBack)
			{
				this.htWorkflowInfo = (Hashtable)this.Session["workFlowWizardInfo"];

				// Mode 1 hides the grade-setter column in both the header and the rows. A missing
				// value leaves mode 0, so the column is shown.
				if (this.htWorkflowInfo["AppraiseLevelConfirmMode"] != null)
				{
					// int.Parse throws on non-numeric text. Any number other than 1 behaves like 0
					// and keeps the grade-setter column.
					this.appconfirmmode = int.Parse(this.htWorkflowInfo["AppraiseLevelConfirmMode"].ToString());

				}
				this.InitPage();
			}
		}

		/// <summary>
		/// Loads the values shared by the summary and the build. Page fields do not survive between
		/// requests, so both InitPage and imageOK_Click call this first to rebuild levelNum,
		/// allActivityCount and htConcurrent. "levelNum" and "allActivityCount" must be numeric, or
		/// int.Parse throws.
		/// </summary>
		private void InitInfo()
		{
			// If the session entry is gone, this is null and the first GetParameter call throws,
			// because every lookup indexes this Hashtable.
			htWorkflowInfo = (Hashtable)Session["workFlowWizardInfo"];

			//流程级
			levelNum = int.Parse(GetParameter("levelNum"));

            string levelKey = "";
			string countKey = "_num";
			// "concurrentNum" is required. The ToString call throws if the wizard did not store
			// it.
			int workflowNum = int.Parse(htWorkflowInfo["concurrentNum"].ToString());

			//读入存放的信息：内含多少级
			allActivityCount = int.Parse(htWorkflowInfo["allActivityCount"].ToString());

			//并发节点存在哪一级中
			htConcurrent = new Hashtable();
			// Concurrent levels are numbered 1..concurrentNum in the wizard data. With
			// concurrentNum 0 the table stays empty and every level is treated as single. For
			// example, "concurrent1_level"="2" with "concurrent1_num"="3" makes level 2 a level of
			// three branches.
			for (int i = 1; i <= workflowNum; i++)
			{
				levelKey = "concurrent" + i.ToString() + "_level";
				countKey = "concurrent" + i.ToString() + "_num";
				// The key is the level number as a string and the value is that level's branch
				// count. Hashtable.Add throws if two concurrent entries name the same level.
				htConcurrent.Add(GetParameter(levelKey), GetParameter(countKey));
			}
		}

		/// <summary>
		/// Renders the read-only summary into txtDetails: header lines, a column header row, a
		/// dashed rule, then one line per single level. A concurrent level gets a weight-only line
		/// followed by one line per branch. Cells are padded against the header cell widths so the
		/// columns roughly line up.
		/// </summary>
		private void InitPage()
		{
			//初始化信息
			InitInfo();

			// workflowLine keeps the header row. Its tab-separated cells are the width references
			// for every later cell.
			string workflowLine = "";
			string separator = "\t";
            string cellText = "";

			//输出流程显示设置
			StringBuilder buffer = new StringBuilder();
			buffer.Append(HRResource.GetResource("流程级数:", "009036039558") + "\t");
			buffer.Append(GetParameter("levelNum"));
			buffer.Append('\n');
			buffer.Append(HRResource.GetResource("并发流程级总数：", "009036039580") + "\t");
			// The second header line shows the raw concurrentNum value, which is the number of
			// concurrent levels, not the number of branches.
			buffer.Append(GetParameter("concurrentNum"));
			buffer.Append('\n');
			buffer.Append(HRResource.GetResource("[流程节点信息]", "009036039562") + "\n");
			// The two header rows differ only in the grade-setter column. GetActivityInfo skips
			// the same column under the same mode check, so header and rows stay aligned.
			if (this.appconfirmmode == 1)
			{
				//分割buffer，最后再合并，达到控制每一行换行的效果
				workflowLine = HRResource.GetResource("流程级", "009036039581") + separator + HRResource.GetResource("权重", "009036039574") + separator + HRResource.GetResource("允许打分", "009036039575") + separator + HRResource.GetResource("允许评论", "009036039576") + separator + HRResource.GetResource("处理人", "009036039577") + "\n";
				buffer.Append(workflowLine);


			}
			else
			{
				workflowLine = HRResource.GetResource("流程级", "009036039581") + separator + HRResource.GetResource("权重", "009036039574") + separator + HRResource.GetResource("允许打分", "009036039575") + separator + HRResource.GetResource("允许评论", "009036039576") + separator + HRResource.GetResource("绩效等级评定人", "009036039583") + separator + HRResource.GetResource("处理人", "009036039577") + "\n";
				buffer.Append(workflowLine);
			}
			//设定横线
			for (int i = 0; i < workflowLine.Length + 10; i++)
			{
				// The rule is as long as the header row in characters, counting its tabs and
				// trailing newline, plus ten.
				buffer.Append('-');
			}
			buffer.Append('\n');
			
			//顺序号
			int levelCount = 1; 

			//方案节点计数
			int currentNo = 1;   //正式的方案节点顺序

            // sub shifts the percent keys. Each concurrent level stores one weight for the level
            // line and then one per branch, so the keys run one ahead of the node ordinal for
            // every concurrent level already passed. Example with levels single, two branches,
            // single: level 1 reads activity1; level 2 reads activity2 for its line and activity3
            // and activity4 for its branches; level 3 reads activity5. The node ordinals are 1, 2,
            // 3 and 4.
            int sub = 0; //并发节点数的统计

			// Index 0 is the level header cell and index 1 the weight header cell. GetActivityInfo
			// splits the same row again for the later columns.
			string[] tabSplitString = workflowLine.Split('\t');

			//对于每一级的信息
			for (; levelCount <= levelNum; levelCount++)
			{
				buffer.Append(levelCount);
				// The padding is the byte-width difference against the header cell, minus one,
				// followed by a tab. A cell as wide as or wider than the header gets no spaces.
				buffer.Append(GetMySpace(GetMySpaceCount(levelCount.ToString(), tabSplitString[0])) + separator);
				//企业中指定的权重都是小数形式
				cellText = GetParameter("activity" + (currentNo + sub) + "_percent") + "%";
				buffer.Append(cellText);
				buffer.Append(GetMySpace(GetMySpaceCount(cellText, tabSplitString[1])) + separator);
				//存在并发
				if (IsExistConcurrent(levelCount))
				{
					// The concurrent level's line ends after its weight. The flag and handler
					// columns appear on each branch line instead.
					buffer.Append("\n");
					int concurrentCount = GetTheLevelConcurrentCount(levelCount);	//并发节点的数量
					for (int i = 1; i <= concurrentCount; i++)
					{
						//显示并发信息
						cellText = " [" + HRResource.GetResource("并发", "009036039584") + i + "]";
						// Branch lines are labelled with the branch number in brackets and padded
						// against the level column.
						buffer.Append(cellText);
						buffer.Append(GetMySpace(GetMySpaceCount(cellText, tabSplitString[0])) + separator);
						// Branch weight key is offset by sub+1. After one concurrent level,
						// activity 3 reads "activity5_percent".
						cellText = GetParameter("activity" + (currentNo + sub + 1)+ "_percent") + "%";
						buffer.Append(cellText);
						buffer.Append(GetMySpace(GetMySpaceCount(cellText, tabSplitString[1])) + separator);
						
						//显示节点属性及方案节点信息
						buffer = GetActivityInfo(buffer, currentNo, workflowLine);
						
						//方案节点顺序加1
						currentNo++;    
					}
					//并发节点数统计
					sub++;
				}
				else
				{
					//显示节点属性及方案节点信息
					buffer = GetActivityInfo(buffer, currentNo, workflowLine);
					//方案节点顺序加1
					currentNo++;
				}
			}
			//结束，显示方案节点的及其值
			txtDetails.Text = buffer.ToString();
		}

		#region 页面显示的space处理
		/// <summary>
		/// Returns count-1 spaces, so a zero or negative count yields an empty string.
		/// </summary>
		private string GetMySpace(int count)
		{
            string space = "";
			for (int i = 0; i < count - 1; i++)
			{
				space += " ";
			}
			return space;
		}
		/// <summary>
		/// 由于编码方式将中文字符占2个字符，所以要减去下取整的一半
		/// </summary>
		/// <param name="value">数据的值</param>
		/// <param name="reference">参考的字符串</param>
		/// <returns>除去中文字符的所占的长度</returns>
		private int GetMySpaceCount(string value, string reference)
		{
			// On .NET Framework, Encoding.Default is the system ANSI code page, where many CJK
			// characters take two bytes, so byte counts approximate display width. Example: a
			// reference of 4 bytes and the value "30%" of 3 bytes give 1, which GetMySpace turns
			// into no spaces before the tab. A wider value gives a negative count, which also
			// yields no spaces.
			return Encoding.Default.GetByteCount(reference) - Encoding.Default.GetByteCount(value);
		}
		#endregion
		#region
		/// <summary>
		/// 判断流程下的节点是否存在
		/// </summary>
		/// <param name="index">流程级数</param>
		/// <returns>存在则返回true,不存在则返回false</returns>
		private bool IsExistConcurrent(int index)
		{
			// A level is concurrent exactly when InitInfo registered it, keyed by its level number
			// as a string.
			if (htConcurrent[index.ToString()] == null)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// 获得某一级中并发节点的数量
		/// </summary>
		/// <param name="index">流程级数</param>
		/// <returns>该级中并发节点的数量</returns>
		private int GetTheLevelConcurrentCount(int index)
		{
			// Only valid for a level where IsExistConcurrent is true. For any other level the
			// lookup is null and ToString throws. The stored count must be numeric.
			return int.Parse(this.htConcurrent[index.ToString()].ToString());
		}

		/// <summary>
		/// Appends the remaining cells of one node line for node ordinal index: scoring, remarks,
		/// the grade setter unless mode is 1, then the handler. Cells are padded against the
		/// matching cells of the header row in line, and the same builder is returned.
		/// </summary>
		private StringBuilder GetActivityInfo(StringBuilder buffer, int index, string line)
		{
			string value = line;
			string[] result = value.Split('\t');
			string display;

			//允许打分
			display = GetParameter("activity" + (index) + "_allowPoint") == "false" ?
				HRResource.GetResource("否", "009036039564") : HRResource.GetResource("是", "009036039565");
			// Any value other than the exact text "false", including a missing key, shows as yes.
			// SetActivityAttribute stores the flags by the same rule.
			buffer.Append(display);
			buffer.Append(GetMySpace(GetMySpaceCount(display, result[2])) + "\t");

			//允许评语
			display = GetParameter("activity" + (index) + "_allowRemark") == "false" ?
				HRResource.GetResource("否", "009036039564") : HRResource.GetResource("是", "009036039565");
			buffer.Append(display);
			buffer.Append(GetMySpace(GetMySpaceCount(display, result[3])) + "\t");

			//设定绩效等级
			if (this.appconfirmmode != 1)
			{
				// Header cell 4 exists only in the mode-0 header, and that is the only case that
				// reaches this branch.
				display = GetParameter("activity" + (index) + "_setLevelMan") == "false" ?
				HRResource.GetResource("否", "009036039564") : HRResource.GetResource("是", "009036039565");
				buffer.Append(display);
				buffer.Append(GetMySpace(GetMySpaceCount(display, result[4])) + "\t");
			}

			//处理人,中间输出的是处理人的类型
            //get参考节点的ID:如果此处理类型是关系的话
			//check是否存在处理人的自定义名称
			buffer.Append(GetParameter("customName_" + index));
			buffer.Append('(');
			buffer.Append(Translate(GetParameter("activity" + index + "_handlerType")));
			// The reference index is stored zero-based and displayed one-based. A "_Ref" of "0"
			// shows as node 1. It is never shown for the first node.
			if (IsRelation(index) && index > 1)
			{
				buffer.Append(',');
				buffer.Append(HRResource.GetResource("参照节点", "009036039566"));
				buffer.Append(int.Parse(GetParameter("activity" + (index) + "_Ref")) + 1);
			}
			buffer.Append(")\n");
			return buffer;

		}
		#endregion

		#region doc processing
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}

		#region SetResouse 多语
		/// <summary>
		/// Wires the confirm handler and Page_Load, and sets the three button captions on every
		/// request.
		/// </summary>
		private void InitializeComponent()
		{
			this.imageOK.Click += new System.EventHandler(this.imageOK_Click);
			this.Load += new System.EventHandler(this.Page_Load);

			this.btn_cancel_1.Text = HRResource.GetResource("取消", "009036039579");
			this.btn_previous_1.Text = HRResource.GetResource("上一步", "009036039557");
			this.imageOK.Text = HRResource.GetResource("完成", "009036039578");
        }
		#endregion SetResouse 多语

		/// <summary>
		/// Maps the handler type codes used across the wizard data to labels. The same four codes
		/// drive GetHandlerType, IsRelation and the extended attributes in CreateParticipant. Any
		/// other code gives null.
		/// </summary>
		private string Translate(string key)
		{
			switch (key)
			{
				case "0":
					return HRResource.GetResource("职位", "009036039567");
				case "5":
					return HRResource.GetResource("关系", "009036039568");
				case "4":
					return HRResource.GetResource("员工", "009036039569");
				case "6":
					return HRResource.GetResource("组织单元", "009036039570");
				default:
					return null;
			}
		}
		private bool IsRelation(int index)
		{
			// The handler type must be numeric; int.Parse throws on null or other text.
			int value = int.Parse(GetParameter("activity" + (index) + "_handlerType"));
			if (value == 5)
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// Every wizard value goes through here. It returns the stored object's string form,
		/// trimmed, or null when the key is missing or holds null. Callers that compare the result
		/// with "false" treat null as true, while callers using int.Parse, Decimal.Parse or new
		/// Guid throw on null.
		/// </summary>
		private string GetParameter(string varName)
		{

			if (htWorkflowInfo[varName] != null)
			{
				return htWorkflowInfo[varName].ToString().Trim();
			}
			return null;

		}

		/// <summary>
		/// Copies the four boolean flags of node ordinal currentNum into row and returns the same
		/// row. InterviewMan is stored here but has no column in the summary.
		/// </summary>
		private DataRow SetActivityAttribute(DataRow row, int currentNum)
		{
			bool value;
			string name = "activity" + (currentNum) + "_allowPoint";
			// Only the exact text "false" turns a flag off. A missing or other value yields true.
			if (GetParameter(name) == "false")
			{
				value = false;
			}
			else
			{
				value = true;
			}
			row["AllowPoint"] = value;

			name = "activity" + (currentNum) + "_allowRemark";
			if (GetParameter(name) == "false")
			{
				value = false;
			}
			else
			{
				value = true;
			}
			row["AllowRemark"] = value;

			name = "activity" + (currentNum) + "_interviewMan";
			if (GetParameter(name) == "false")
			{
				value = false;
			}
			else
			{
				value = true;
			}
			row["InterviewMan"] = value;

			name = "activity" + (currentNum) + "_setLevelMan";
			if (GetParameter(name) == "false")
			{
				value = false;
			}
			else
			{
				value = true;
			}
			row["SetLevelMan"] = value;
			return row;
		}
		#endregion

		#endregion

		#region impletion of useful and create process stuff
		/// <summary>
		/// Schema handed to ActivityAttributes.SetActivityAttribute. activityId is required and
		/// unique, so adding a second row with the same node id throws a ConstraintException. Each
		/// node ordinal must therefore map to its own GUID.
		/// </summary>
		private DataTable CreateDataTable()
		{
			DataTable table = new DataTable();
			DataColumn dc = table.Columns.Add("activityId", typeof(string));
			dc.AllowDBNull = false;
			dc.Unique = true;
			table.Columns.Add("PriorActivity", typeof(string));
			// Weight holds the entered percent divided by 10, as computed by the caller.
			table.Columns.Add("Weight", typeof(decimal));
			table.Columns.Add("AllowPoint", typeof(bool));
			table.Columns.Add("AllowRemark", typeof(bool));
			table.Columns.Add("InterviewMan", typeof(bool));
			table.Columns.Add("SetLevelMan", typeof(bool));
			return table;
		}
		/// <summary>
		/// Stores each node's scoring flags, weight and predecessor. It walks the levels in the
		/// same order as the summary and the graph build, so currentNo matches the ordinal used for
		/// _activityIds and the "activityN_" flag keys. It needs _activityIds and _processId from
		/// imageOK_Click, and the process must already have been added.
		/// </summary>
		public void SetActivityAttribute()
		{
			string key;
			int levelCount = 1;
			int currentNo = 1;
			int sub = 0;
			DataTable dt = CreateDataTable();
			for (; levelCount <= levelNum; levelCount++)
			{
				DataRow dr;
				string priorAc;
				if (IsExistConcurrent(levelCount))
				{
					// Reset for each concurrent level, so that the level's first branch computes a
					// fresh predecessor.
					priorAc = "";
					int concurrentCount = GetTheLevelConcurrentCount(levelCount);	//并发节点的数量
					for (int i = 1; i <= concurrentCount; i++)
					{
						// Same percent-key offset as the summary. Activity ids and attributes
						// still use currentNo, which has no offset.
						key = "activity" + (currentNo + sub + 1) + "_percent";
						// The stored weight is the entered percent divided by 10. For example,
						// "30" is stored as 3.
						Decimal weight = Decimal.Parse(GetParameter(key)) / 10;
						dr = dt.NewRow();
						dr["activityId"] = _activityIds[currentNo - 1];
						// Only the first branch of a concurrent level looks up its predecessor.
						// The later branches reuse priorAc, so every branch of the level shares
						// the same PriorActivity.
						if (i == 1)
						{
							if (currentNo > 1)
							{
								// The predecessor is the node with the previous ordinal. Example
								// with levels single, two branches, single: both level-2 branches
								// get node 1, and the level-3 node gets node 3, the last branch of
								// level 2.
								priorAc = _activityIds[currentNo - 2];
							}
							else
							{
								// The first node has no prior activity, so the process id is
								// stored in its place.
								priorAc = _processId.ToString();//此处注意有时存的是指本过程ID
							}
						}
						dr["PriorActivity"] = priorAc;
						dr["Weight"] = weight;
						dr = SetActivityAttribute(dr, currentNo);
						dt.Rows.Add(dr);
						//方案节点顺序加1
						currentNo++;
					}
					sub++;
				}
				else
				{
					// Single levels read the weight key without the extra +1 that branches use.
					// Decimal.Parse throws if the key is missing.
					key = "activity" + (currentNo + sub) + "_percent";
					Decimal weight = Decimal.Parse(GetParameter(key)) / 10;
					dr = dt.NewRow();
					dr["activityId"] = _activityIds[currentNo - 1];
					if (currentNo > 1)
					{
						priorAc = _activityIds[currentNo - 2];
					}
					else
					{
						priorAc = _processId.ToString();//此处注意有时存的是指本过程ID
					}
					dr["PriorActivity"] = priorAc;
					dr["Weight"] = weight;
					dr = SetActivityAttribute(dr, currentNo);
					dt.Rows.Add(dr);
					//方案节点顺序加1
					currentNo++;
				}
			}
			// Runs after process.Add so the rows refer to an already stored process id.
			ActivityAttributes.SetActivityAttribute(dt, _processId);
			// dt only carries the rows to the store call, so it is disposed once they are saved.
			dt.Dispose();
			dt = null;
		}

		/// <summary>
		/// Runs the full confirm sequence, and the order matters. Node GUIDs must exist before any
		/// XML is built. CreateActivitiesAndTransitions must run before CreateExtendedAttributes,
		/// because it sets the start id and fills the layout. The Process record is added before
		/// node attributes are stored and before release, and the plan is linked last.
		/// </summary>
		private void imageOK_Click(object sender, System.EventArgs e)
		{
			//创建Process
			/////////////////////////////////////////////////////////////////////////////
			//
			//此处用到了Hashtable(htWorkflowInfo里的值),workFlowWizardInfor里保存的key
			//
			//////////////////////////////////////////////
			InitInfo();

			//已经读入流程级数，以下将产生流程XML文件

			//获取流程ID、流程名称
			_processCode = GetParameter(_processCodeParameter);
			string processName = GetParameter(_processNameParameter);
			// A new id is made on every click, so confirming twice produces two separate
			// processes.
			_processId = Guid.NewGuid();
			
			//分配节点ID
			_activityIds = new string[allActivityCount];
			// One GUID per node ordinal; index i is used for ordinal i+1 everywhere below.
			for (int i = 0; i < _activityIds.Length; i++)
			{
				_activityIds[i] = Guid.NewGuid().ToString();
			}

			//创建文档
			XmlDocument xmlDoc = new XmlDocument();

			//Package节点
			XmlElement root = CreateXmlElement(xmlDoc, "Package", "Id", "Global", null);
			// Package is the document root. Every other element is nested under the single
			// WorkflowProcess below it.
			xmlDoc.AppendChild(root);

			//WorkflowProcesses节点
			XmlElement workflowProcesses = CreateXmlElement(xmlDoc, "WorkflowProcesses", null, null, null);
			root.AppendChild(workflowProcesses);

			//WorkflowProcess节点
			string names = "Id|Name";
			string values = _processId.ToString() + "|" + processName;
			// CreateXmlElement pairs names and values by position, so Id gets the process GUID and
			// Name gets the wizard's process name.
			XmlElement workflowProcess = CreateXmlElement(xmlDoc, "WorkflowProcess", names, values, null);
			workflowProcesses.AppendChild(workflowProcess);


			//ProcessHeader节点
			XmlElement processHeader = CreateProcessHeader(xmlDoc);
			workflowProcess.AppendChild(processHeader);

			//RedefinableHeader节点
			XmlElement redefinableHeader = CreateRedefinableHeader(xmlDoc);
			workflowProcess.AppendChild(redefinableHeader);

			//FormalParameters节点
			XmlElement formalParameters = CreateXmlElement(xmlDoc, "FormalParameters", null, null, null);
			workflowProcess.AppendChild(formalParameters);

			//DataFields节点
			XmlElement dataFields = CreateDataFields(xmlDoc);
			// CreateDataFields reads _activityIds[0], so the node ids must already be assigned.
			workflowProcess.AppendChild(dataFields);

			//Applications节点
			XmlElement applications = CreateApplications(xmlDoc);
			workflowProcess.AppendChild(applications);

			//ActivitySets节点
			XmlElement activitySets = CreateXmlElement(xmlDoc, "ActivitySets", null, null, null);
			workflowProcess.AppendChild(activitySets);

			//Participants、Activities、Transitions
			CreateActivitiesAndTransitions(xmlDoc, workflowProcess);

			//ExtendedAttributes
			XmlElement extendedAttributes = CreateExtendedAttributes(xmlDoc);
			// Appended last because it embeds the layout that the graph build has just completed.
			workflowProcess.AppendChild(extendedAttributes);

			////////////////////////////////
			//发布流程
			ProcessManage process = new ProcessManage();
			Process pro = new Process();
			pro.ProcessID = _processId.ToString();
			pro.Code = _processCode;
			pro.Name = processName;
			pro.Description = "Appraisal Process";
			// The whole generated document is stored as the process definition.
			pro.ProcessXml = xmlDoc.OuterXml;
			pro.CreateDate = DateTime.Today;
			pro.AuthorID = this.UserID;
			pro.PublishStatus = 0;
			pro.ValidFrom = DateTime.Today;
			pro.ValidTo = DateTime.Today.AddYears(10);//直接写一个固有数值，用不着变化

			// SystemVersion is read back from the generated XML, so it always equals the value
			// written in CreateExtendedAttributes.
			XmlNode node = xmlDoc.SelectSingleNode("/Package/WorkflowProcesses/WorkflowProcess/ExtendedAttributes");
			string systemVersion = node.SelectSingleNode("ExtendedAttribute[@Name='SystemVersion']").InnerText;
			pro.SystemVersion = systemVersion;
			// A fixed service id, different from the one CreateApplications looks up operations
			// for.
			pro.ServiceId = "5FBFC1CB-980B-4EEE-895F-EA403EB8EA51";

			///////////////////////
			process.Add(this.ConnectionInfo, pro);

			//设置通用设置(其实此处不合理，应当在页面back时要
			//	对previous和next时需要考虑
			SetActivityAttribute();


			//在后台加载Xpdl文档
			Kingdee.BOS.SystemFramework.KDConnectionInfo cnn = (Kingdee.BOS.SystemFramework.KDConnectionInfo)Session["ConnectionInfo"];
			WfClientManager manager = new WfClientManager();
			// The client receives the same XmlDocument that was serialized into ProcessXml.
			manager.Client.LoadXpdlDocument(xmlDoc);
			// Release happens only after the definition is stored, the node attributes are saved,
			// and the XPDL is loaded into the client.
			process.Release(cnn, _processId.ToString(), true);

			//设置方案的process
			Guid solutionId = new Guid(GetParameter("solutionid"));
			// The solutionid parsed just above must be GUID text. new Guid throws on null or
			// malformed input, and by that point the process has already been added and released.
			string isSpecial = GetParameter("hdSpecial");
			// "true" links the process to the plan itself. Any other value, including a missing
			// parameter, links it as the plan's temporary position process.
			if (isSpecial == "true")
			{
				Solution solution = Solution.GetSolution(solutionId);
				solution.SetProcess(_processId);
			}
			else
			{
				// Either way the plan gets the new process id. Response.Redirect then ends this
				// request.
				SolutionProcess.SetTempPositionProcess(solutionId, _processId);
			}
			//结束
			Response.Redirect("CreateEvateProcessWizard_Finish.aspx");
		}
		#region XmlExtension
		/// <summary>
		/// Creates an element in xmlDoc with attributes given as two '|'-separated lists paired by
		/// position, plus optional inner text. values must be non-null and have at least as many
		/// parts as attributes: "Id|Name" with "a|b" gives Id="a" and Name="b", and "|" gives two
		/// empty values. A null innerText leaves the element empty. It serves both the process
		/// document and layoutXml.
		/// </summary>
		private XmlElement CreateXmlElement(XmlDocument xmlDoc, string name, string attributes, string values, string innerText)
		{
			XmlElement ele = xmlDoc.CreateElement(name);
			if (attributes != null)
			{
				string[] attr = attributes.Split('|');
				string[] value = values.Split('|');
				for (int i = 0; i < attr.Length; i++)
				{
					ele.SetAttribute(attr[i], value[i]);
				}
			}
			if (innerText != null)
			{
				ele.InnerText = innerText;
			}
			return ele;
		}

		#region XmlExtension1
		/// <summary>
		/// Builds a fixed header: validity from now for ten years, priority 1 and zero time
		/// estimates. The dates use ToShortDateString, so their format follows the server's current
		/// culture.
		/// </summary>
		private XmlElement CreateProcessHeader(XmlDocument xmlDoc)
		{
			XmlElement processHeader = CreateXmlElement(xmlDoc, "ProcessHeader", "DurationUnit", "year", null);
			processHeader.AppendChild(CreateXmlElement(xmlDoc, "Description", null, null, null));
			processHeader.AppendChild(CreateXmlElement(xmlDoc, "ValidFrom", null, null, DateTime.Now.ToShortDateString()));
			processHeader.AppendChild(CreateXmlElement(xmlDoc, "ValidTo", null, null, DateTime.Now.AddYears(10).ToShortDateString()));
			processHeader.AppendChild(CreateXmlElement(xmlDoc, "Priority", null, null, "1"));

			XmlElement timeEstimation = CreateXmlElement(xmlDoc, "TimeEstimation", null, null, null);
			timeEstimation.AppendChild(CreateXmlElement(xmlDoc, "WorkingTime", null, null, "0"));
			timeEstimation.AppendChild(CreateXmlElement(xmlDoc, "WaitingTime", null, null, "0"));
			timeEstimation.AppendChild(CreateXmlElement(xmlDoc, "Duration", null, null, "0"));
			processHeader.AppendChild(timeEstimation);

			processHeader.AppendChild(CreateXmlElement(xmlDoc, "Cost", null, null, null));
			processHeader.AppendChild(CreateXmlElement(xmlDoc, "Created", null, null, DateTime.Now.ToShortDateString()));

			return processHeader;
		}
		/// <summary>
		/// Responsible gets an empty Id and Name from the "|" pair. Author is the current user's
		/// name.
		/// </summary>
		private XmlElement CreateRedefinableHeader(XmlDocument xmlDoc)
		{
			XmlElement redefinableHeader = CreateXmlElement(xmlDoc, "RedefinableHeader", "PublishStatus", "YES", null);
			redefinableHeader.AppendChild(CreateXmlElement(xmlDoc, "Version", null, null, null));
			XmlElement responsibles = CreateXmlElement(xmlDoc, "Responsibles", null, null, null);
			string attributes = "Id|Name";
			string values = "|";
			responsibles.AppendChild(CreateXmlElement(xmlDoc, "Responsible", attributes, values, null));
			redefinableHeader.AppendChild(responsibles);
			redefinableHeader.AppendChild(CreateXmlElement(xmlDoc, "Author", null, null, WebUtils.CurrentUser.Name));

			return redefinableHeader;
		}
		/// <summary>
		/// Declares four process-wide variables and one variable bound to the first node through
		/// ActId. ApproveResult is the variable every conditional transition tests. The node-bound
		/// field needs _activityIds already filled.
		/// </summary>
		private XmlElement CreateDataFields(XmlDocument xmlDoc)
		{
			XmlElement dataFields = CreateXmlElement(xmlDoc, "DataFields", null, null, null);

            XmlElement dataField;
			string attributes, values, type;
			attributes = "Id|Name|IsArray|ParameterType";
			values = "ID|ID|false|User";
			type = "string";
			dataField = CreateDataField(xmlDoc, attributes, values, type);
			dataFields.AppendChild(dataField);

			values = "ApproveResult|" + HRResource.GetResource("审批结果", "009036039592") + "|false|User";
			type = "approve";
			dataField = CreateDataField(xmlDoc, attributes, values, type);
			dataFields.AppendChild(dataField);

			values = "@Process.ConnInfo|" + HRResource.GetResource("连接属性", "009036039594") + "|False|Sys";
			type = "string";
			dataField = CreateDataField(xmlDoc, attributes, values, type);
			dataFields.AppendChild(dataField);

			values = "@Process.InitiatorId|" + HRResource.GetResource("流程发起人", "009036039595") + "Id|False|Sys";
			type = "string";
			dataField = CreateDataField(xmlDoc, attributes, values, type);
			dataFields.AppendChild(dataField);

			// The last field adds ActId, so the list grows to five attributes.
			attributes = "Id|Name|IsArray|ActId|ParameterType";
			// The field name is the localized node word followed by "1_url", used as both Id and
			// Name.
			string name = HRResource.GetResource("节点", "009036039585") + "1_url";

			values = name + "|" + name + "|False|" + _activityIds[0] + "|Sys";
			type = "string";
			dataField = CreateDataField(xmlDoc, attributes, values, type);
			dataFields.AppendChild(dataField);

			return dataFields;
		}

		/// <summary>
		/// Wraps one DataField: attributes from the parallel lists, a BasicType of basicType, and
		/// an empty InitialValue.
		/// </summary>
		private XmlElement CreateDataField(XmlDocument xmlDoc, string attributes, string values, string basicType)
		{
			XmlElement dataField = CreateXmlElement(xmlDoc, "DataField", attributes, values, null);

			XmlElement datatype = CreateXmlElement(xmlDoc, "DataType", null, null, null);
			datatype.AppendChild(CreateXmlElement(xmlDoc, "BasicType", "Type", basicType, null));
			dataField.AppendChild(datatype);

			dataField.AppendChild(CreateXmlElement(xmlDoc, "InitialValue", null, null, null));
			return dataField;
		}
		//Applications
		private XmlElement CreateApplications(XmlDocument xmlDoc)
		{
			// The Approve application is always written first. The service-run application follows
			// only when the operation lookup returns a row, and only the first row is used.
			XmlElement applications = CreateXmlElement(xmlDoc, "Applications", null, null, null);

			//创建多人自动执行用的Application节点
			XmlElement applicationAuto, extendedAttributesAuto, formalParametersAuto;
			string attributesAuto = "Id|Name";
			// The second id is the fixed Approve application that CreateActivity assigns to every
			// level after the first.
			string valuesAuto = _applicationIds[1] + "|Approve";

			applicationAuto = CreateXmlElement(xmlDoc, "Application", attributesAuto, valuesAuto, null);
			applications.AppendChild(applicationAuto);

			extendedAttributesAuto = CreateXmlElement(xmlDoc, "ExtendedAttributes", null, null, null);
			applicationAuto.AppendChild(extendedAttributesAuto);

			attributesAuto = "Name|IsStatic";
			valuesAuto = "Operate|False";
			extendedAttributesAuto.AppendChild(CreateXmlElement(xmlDoc, "ExtendedAttribute", attributesAuto, valuesAuto, "Approve"));
			extendedAttributesAuto.AppendChild(CreateXmlElement(xmlDoc, "ExtendedAttribute", "Name", "BusinessObjectName", "MultiApprove"));
			extendedAttributesAuto.AppendChild(CreateXmlElement(xmlDoc, "ExtendedAttribute", "Name", "BusinessObjectAlias", HRResource.GetResource("多级审批功能", "009036039596")));

			formalParametersAuto = CreateXmlElement(xmlDoc, "FormalParameters", null, null, null);
			applicationAuto.AppendChild(formalParametersAuto);

			//执行服务运行时的Application
			XmlElement application, extendedAttributes, formalParameters;
			string attributes, values, name;
			Guid serviceId = new Guid("CC23E83E-4E41-42B1-82BA-4C113949D92E");
			// A null table and a table with zero rows both end here, leaving only the Approve
			// application.
			DataTable dt = GetServiceOperate(serviceId);
			// If the service operation is not found, only the "Approve" application is emitted.
			// Level-1 nodes then reference _applicationIds[0] with no matching Application.
			if (dt == null)//一定程度防止运行时出现系统错误
			{
				return applications;
			}
			if (dt.Rows.Count == 0)
			{
				return applications;
			}

			attributes = "Id|Name";
			// The operation alias becomes the application Name. The operation name is written
			// below as the Operate attribute.
			values = _applicationIds[0] + "|" + dt.Rows[0]["OperateAlias"].ToString();//操作运行时不会改的了

			application = CreateXmlElement(xmlDoc, "Application", attributes, values, null);
			applications.AppendChild(application);

			extendedAttributes = CreateXmlElement(xmlDoc, "ExtendedAttributes", null, null, null);
			application.AppendChild(extendedAttributes);
			// A null or empty target URL is written as "emptyUrl", so the Url attribute is never
			// blank.
			if (System.DBNull.Value == dt.Rows[0]["FTargetUrl"])
			{
				name = "emptyUrl";
			}
			else if (dt.Rows[0]["FTargetUrl"].ToString().Length == 0)
			{
				name = "emptyUrl";
			}
			else
			{
				name = dt.Rows[0]["FTargetUrl"].ToString();
			}
			extendedAttributes.AppendChild(CreateXmlElement(xmlDoc, "ExtendedAttribute", "Name", "Url", name));

			attributes = "Name|IsStatic";
			values = "Operate|False";
			name = dt.Rows[0]["OperateName"].ToString();
			extendedAttributes.AppendChild(CreateXmlElement(xmlDoc, "ExtendedAttribute", attributes, values, name));

			name = dt.Rows[0]["BusinessName"].ToString();
			extendedAttributes.AppendChild(CreateXmlElement(xmlDoc, "ExtendedAttribute", "Name", "BusinessObjectName", name));

			name = dt.Rows[0]["BusinessAlias"].ToString();
			extendedAttributes.AppendChild(CreateXmlElement(xmlDoc, "ExtendedAttribute", "Name", "BusinessObjectAlias", name));

			formalParameters = CreateXmlElement(xmlDoc, "FormalParameters", null, null, null);
			application.AppendChild(formalParameters);

			dt.Dispose();
			dt = null;

			return applications;
		}

		/// <summary>
		/// Looks up the operation, business object and key field for one service, with the id bound
		/// as a parameter rather than concatenated. The joins can return several rows, and only the
		/// first is read.
		/// </summary>
		private DataTable GetServiceOperate(Guid serviceId)
		{
			DataTable dt;
			string sql =
				@"SELECT a.FName OperateName,a.FAlias OperateAlias,a.FTargetUrl,b.FName BusinessName,
							b.FAlias BusinessAlias,c.Name field_name_Desc,c.Name_En field_name_En_Desc,
							c.Name_CHT field_name_CHT_Desc,c.sys_field_name_ 
							FROM t_wf_operate a,t_wf_businessobject b,hrms_fields c,hrms_services d,HRMS_Tables e
								WHERE d.id = ? and d.TableId=e.id
									and c.id=e.PrimaryKeyID
									and b.frelativetable=d.TableId
									and a.fbusinessobjectid=b.FID";
			DbUtils.RunSelectCommand(sql, out dt, new System.Data.IDbDataParameter[1] { DbUtils.MakeGuidInParam("id", serviceId) });
			return dt;
		}

		/// <summary>
		/// Adds the Participants, Activities and Transitions containers, then the start node, its
		/// link to the first node, and the rest of the graph. The start must be built first,
		/// because CreateStart creates the layout document that every later layout call writes to.
		/// </summary>
		private void CreateActivitiesAndTransitions(XmlDocument xmlDoc, XmlElement workflowProcesses)
		{
			XmlElement participants = CreateXmlElement(xmlDoc, "Participants", null, null, null);
			workflowProcesses.AppendChild(participants);
			XmlElement activities = CreateXmlElement(xmlDoc, "Activities", null, null, null);
			workflowProcesses.AppendChild(activities);
			XmlElement transitions = CreateXmlElement(xmlDoc, "Transitions", null, null, null);
			workflowProcesses.AppendChild(transitions);

			//start Activity
			_activityStartId = Guid.NewGuid().ToString();
			activities.AppendChild(CreateStart(xmlDoc, _activityStartId));
			// The start node always leads to _activityIds[0]. Layout type 5 draws it from the
			// start point at (20,260).
			transitions.AppendChild(AddNoCondition(xmlDoc, Guid.NewGuid().ToString(), _activityStartId, _activityIds[0], 5, 1));

			//activities and transitions
			CreateActivitieAndTransition(xmlDoc, participants, activities, transitions);
		}

		//创建一个流程节点 以及其 后继的转移
		private void CreateActivitieAndTransition(XmlDocument xmlDoc, XmlElement participantsNode, XmlElement activitiesNode, XmlElement transitionsNode)
		{
			//for循环所需的变量
			int levelCount = 1;	//流程级数
			// currentNo counts nodes across all levels and branches and is never reset. It is the
			// ordinal used for _activityIds and all "activityN_" keys.
			int currentNo = 1;   //正式的方案节点顺序  

            //当前处理器
			_aheadRouteIds = new Stack();
			_backRouteIds = new Stack();
			_endRouteIds = new Stack();
			_activityEndIds = new Stack();


			///////////////////////////////
			//从此处开始
			///		
			for (; levelCount <= levelNum; levelCount++)
			{
				// Both _currentLevel and _currentconcurrentNo are read by the layout helpers
				// during the calls below, so they are set before each node is built.
				_currentLevel = levelCount;
				if (IsExistConcurrent(levelCount))
				{
					int concurrentCount = GetTheLevelConcurrentCount(levelCount);	//并发节点的数量
					for (int i = 1; i <= concurrentCount; i++)
					{
						_currentconcurrentNo = i;
						// CreateParticipants must precede CreateActivity. It refills
						// _performerIds, which CreateActivity dequeues for its Performer entries.
						CreateParticipants(xmlDoc, participantsNode, currentNo);
						// CreateActivity moves the cursor X to this node before CreateTransitions
						// draws, so all of this node's lines are positioned relative to it.
						activitiesNode.AppendChild(CreateActivity(xmlDoc, currentNo, i));
						CreateTransitions(xmlDoc, activitiesNode, transitionsNode, levelCount, currentNo, i);
						//方案节点顺序加1
						currentNo++;
					}
				}
				else
				{
					_currentconcurrentNo = 1;
					CreateParticipants(xmlDoc, participantsNode, currentNo);
					activitiesNode.AppendChild(CreateActivity(xmlDoc, currentNo, 1));
					CreateTransitions(xmlDoc, activitiesNode, transitionsNode, levelCount, currentNo, 1);
					//方案节点顺序加1
					currentNo++;
				}
			}
		}

		/// <summary>
		/// Builds the start activity and resets the layout: a new layout document with a Root
		/// element, and the cursor at (20,260). Calling it again discards all earlier layout
		/// content.
		/// </summary>
		private XmlElement CreateStart(XmlDocument xmlDoc, string startActivityId)
		{
			string names, values, transform, name;
			names = "Id|Type|Name";
            name = HRResource.GetResource("开始", "009036039590") + HRResource.GetResource("节点", "009036039585");
            values = startActivityId + "|start|" + name;
			XmlElement activity = CreateXmlElement(xmlDoc, "Activity", names, values, null);
			activity.AppendChild(xmlDoc.CreateElement("Route"));

			layoutXml = new XmlDocument();
			layoutRoot = layoutXml.CreateElement("Root");
			layoutXml.AppendChild(layoutRoot);
			previousActivityXY = new previousActivityPoint(20, 260);
			transform = "(" + previousActivityXY.X + "," + previousActivityXY.Y + ")";
			XmlElement workflowNode = CreatePublicLayout(startActivityId, "NodeStart", transform, name);
			layoutRoot.AppendChild(workflowNode);

			XmlElement nodeGraphicsInfo = layoutXml.CreateElement("g");
			workflowNode.AppendChild(nodeGraphicsInfo);
			names = "cx|cy|rx|ry|style|transform";
			values = "13|13.5|8.5|8.5|fill:rgb(163,0,0);stroke:rgb(160,41,35);stroke-width:1|matrix(0.941176 0 0 0.941176 0.764706 0.294118)";
			nodeGraphicsInfo.AppendChild(CreateXmlElement(layoutXml, "ellipse", names, values, null));
			return activity;
		}

		/// <summary>
		/// Creates an unconditional automatic transition with a label. Besides the Transition
		/// element, it appends a layout group holding a straight arrow and a label along it. Both
		/// end points are computed from previousActivityXY and layoutType. Cases 3, 4 and 6 draw
		/// the same segment here.
		/// </summary>
		private XmlElement AddNoCondition(XmlDocument xmlDoc, string transId, string sFrom, string sTo, string sdisplay, int layoutType, int concurrentNo)
		{
			XmlElement transitionNode;
			string attributes = "Id|From|To";
			string values = transId + "|" + sFrom + "|" + sTo;
			transitionNode = CreateXmlElement(xmlDoc, "Transition", attributes, values, null);
			transitionNode.AppendChild(CreateXmlElement(xmlDoc, "Type", null, null, "automatic"));

			attributes = "id|style";
			values = transId + "|visibility:visible;";
			XmlElement workflowLine = CreateXmlElement(layoutXml, "g", attributes, values, null);
			layoutRoot.AppendChild(workflowLine);

			double diameter = 10.0;


			string beginPoint, endPoint;
			switch (layoutType)
			{
				case 1://(当前层是结束时的前一层)执行回退操作布局
					beginPoint = previousActivityXY.X - diameter * 0.4 + ","
						+ (previousActivityXY.Y - diameter * 0.4);
					endPoint = previousActivityXY.X - activityXoffset / 2 + diameter * 4
						+ "," + (previousActivityXY.Y - rootActivityYoffset + diameter * 3);
					break;
				case 2://当前层的图形布局
					beginPoint = (previousActivityXY.X - activityXoffset / 2 - diameter) + ","
						+ (previousActivityXY.Y - rootActivityYoffset + diameter * 3);
					endPoint = (previousActivityXY.X - activityXoffset + diameter * 3) + "," + (previousActivityXY.Y - diameter * 0.5);
					break;

				case 3://并发节点时的路由
					beginPoint = (previousActivityXY.X + activityXoffset / 2 + diameter * 3) + ","
						+ (previousActivityXY.Y + diameter);
					endPoint = (previousActivityXY.X + activityXoffset - diameter * 2) + "," + (previousActivityXY.Y + diameter);

					break;
				case 4://当前节点和前一节点都是并发节点时
					beginPoint = (previousActivityXY.X + activityXoffset / 2 + diameter * 3) + ","
						+ (previousActivityXY.Y + diameter);
					endPoint = (previousActivityXY.X + activityXoffset - diameter * 2) + "," + (previousActivityXY.Y + diameter);
					break;

				case 5:////处理前一节点延伸点的布局
					// The start link uses this case: with the cursor at (20,260) it runs from
					// (50,270) to (155,270), just left of the level-1 node at X 170. Level 1's
					// submit link also uses it, after CreateActivity has moved the cursor to that
					// node.
					beginPoint = (previousActivityXY.X + diameter * 3) + "," + (previousActivityXY.Y + diameter);
					endPoint = (previousActivityXY.X + activityXoffset / 2 - diameter * 1.5) + "," + (previousActivityXY.Y + diameter);
					break;
				case 6:
					beginPoint = (previousActivityXY.X + activityXoffset / 2 + diameter * 3) + ","
						+ (previousActivityXY.Y + diameter);
					endPoint = (previousActivityXY.X + activityXoffset - diameter * 2) + "," + (previousActivityXY.Y + diameter);
					break;
				default: //一种错误，应当不会出现
					beginPoint = (previousActivityXY.X) + "," + previousActivityXY.Y;
					endPoint = (previousActivityXY.X + activityXoffset / 2) + "," + previousActivityXY.Y;
					break;
			}
			//线段

			string linkPathId = "linkpath_" + transId;
			// The path moves to the begin point and draws a straight line to the end point.
			string linkPath = "M" + beginPoint + " L" + endPoint;
			attributes = "id|d|style|marker-end";
			values = linkPathId + "|" + linkPath + "|stroke:black;stroke-width:2;|url(#Triangle)";
			workflowLine.AppendChild(CreateXmlElement(layoutXml, "path", attributes, values, null));
			//连线名称标注

			XmlElement textElement, textPathElement;
			textElement = CreateXmlElement(layoutXml, "text", "startOffset", "0", null);
			attributes = "xlinkhref|startOffset";
			// The text path refers to the line by its id. The attribute is written as "xlinkhref"
			// here and renamed to "xlink:href" when the layout is embedded.
			values = "#linkpath_" + transId + "|52.0081";
			textPathElement = CreateXmlElement(layoutXml, "textPath", attributes, values, null);

			attributes = "dy|style";
			values = "-5|text-anchor: middle;font-size:14;font-family:simsun";
			textPathElement.AppendChild(CreateXmlElement(layoutXml, "tspan", attributes, values, sdisplay));

			textElement.AppendChild(textPathElement);
			workflowLine.AppendChild(textElement);

			return transitionNode;
		}

		/// <summary>
		/// Unlabelled overload; the tspan holds a single space. Unlike the labelled overload, it
		/// bends an end point toward the matching branch when concurrentNo is above 1, for back
		/// links (layout 2) and fan-out links (layouts 4 and 6).
		/// </summary>
		private XmlElement AddNoCondition(XmlDocument xmlDoc, string transId, string sFrom, string sTo, int layoutType, int concurrentNo)
		{
			XmlElement transitionNode;
			string attributes = "Id|From|To";
			string values = transId + "|" + sFrom + "|" + sTo;
			transitionNode = CreateXmlElement(xmlDoc, "Transition", attributes, values, null);
			transitionNode.AppendChild(CreateXmlElement(xmlDoc, "Type", null, null, "automatic"));

			attributes = "id|style";
			values = transId + "|visibility:visible;";
			XmlElement workflowLine = CreateXmlElement(layoutXml, "g", attributes, values, null);
			layoutRoot.AppendChild(workflowLine);

			double diameter = 10.0;
			string beginPoint, endPoint;
			double beginPointY, endPointX, endPointY;
			switch (layoutType)
			{
				case 1://(当前层是结束时的前一层)执行回退操作布局
					beginPoint = previousActivityXY.X - diameter * 0.4 + ","
						+ (previousActivityXY.Y - diameter * 0.4);
					endPoint = previousActivityXY.X - activityXoffset / 2 + diameter * 4
						+ "," + (previousActivityXY.Y - rootActivityYoffset + diameter * 3);
					break;
				case 2://当前层的图形布局
					if (concurrentNo == 1)
					{
						// Branch 1 of the previous level lies on the base row, so the line ends at
						// that row's centre height.
						beginPointY = previousActivityXY.Y - diameter * 0.5;
					}
					else
					{
						// Aims the end at the matching branch of the previous concurrent level,
						// nudged toward the route depending on whether it lies below or above.
						beginPointY = GetCurrentActivityY(_currentLevel - 1, concurrentNo);
						if (beginPointY > previousActivityXY.Y)
						{
							beginPointY = beginPointY - diameter;
						}
						else if (beginPointY < previousActivityXY.Y)
						{
							beginPointY = beginPointY + diameter * 1.5;
						}
					}
					beginPoint = (previousActivityXY.X - activityXoffset / 2 - diameter) + ","
						+ (previousActivityXY.Y - rootActivityYoffset + diameter * 3);
					// Example at level 2 after a single level 1: the cursor is (470,260) and the
					// back route sits at (320,140). The line runs from (310,170) to (200,255),
					// toward the level-1 node at X 170.
					endPoint = (previousActivityXY.X - activityXoffset + diameter * 3) + "," + beginPointY;
					break;

				case 3://并发节点时的路由
					beginPoint = (previousActivityXY.X + diameter) + "," + previousActivityXY.Y;
					endPoint = (previousActivityXY.X + diameter) + "," + (previousActivityXY.Y - rootActivityYoffset + diameter);
					break;
				case 5:////处理前一节点延伸点的布局
					beginPoint = (previousActivityXY.X + diameter * 3) + "," + (previousActivityXY.Y + diameter);
					endPoint = (previousActivityXY.X + activityXoffset / 2 - diameter * 1.5) + "," + (previousActivityXY.Y + diameter);
					break;
				case 4://当前节点和前一节点都是并发节点时
				case 6:
					// The end link uses this case: with the cursor at (470,260) it runs from
					// (650,270) to (750,270), between the end route at X 620 and the end node at X
					// 770.
					endPointX = previousActivityXY.X + activityXoffset - diameter * 2;
					if (concurrentNo == 1)
					{
						endPointY = previousActivityXY.Y + diameter;
					}
					else
					{
						// Aims at the matching branch of the next concurrent level. Branches above
						// the row are offset right and down so the arrow meets the node edge.
						endPointY = GetCurrentActivityY(_currentLevel + 1, concurrentNo);
						if (endPointY > previousActivityXY.Y)
						{
							endPointY -= diameter;
						}
						else if (endPointY < previousActivityXY.Y)
						{
							endPointX += diameter;
							endPointY += diameter * 1.5;
						}
					}
					beginPoint = (previousActivityXY.X + activityXoffset / 2 + diameter * 3) + ","
						+ (previousActivityXY.Y + diameter);
					endPoint = endPointX + "," + endPointY;
					break;

				default: //一种错误，应当不会出现
					beginPoint = (previousActivityXY.X) + "," + previousActivityXY.Y;
					endPoint = (previousActivityXY.X + activityXoffset / 2) + "," + previousActivityXY.Y;
					break;
			}
			string linkPathId = "linkpath_" + transId;
			string linkPath = "M" + beginPoint + " L" + endPoint;
			//线段
			attributes = "id|d|style|marker-end";
			values = linkPathId + "|" + linkPath + "|stroke:black;stroke-width:2;|url(#Triangle)";
			workflowLine.AppendChild(CreateXmlElement(layoutXml, "path", attributes, values, null));
			//连线名称标注

			XmlElement textElement, textPathElement;
			textElement = CreateXmlElement(layoutXml, "text", "startOffset", "0", null);
			attributes = "xlinkhref|startOffset";
			values = "#linkpath_" + transId + "|52.0081";
			textPathElement = CreateXmlElement(layoutXml, "textPath", attributes, values, null);

			attributes = "dy|style";
			values = "-5|text-anchor: middle;font-size:14;font-family:simsun";
			textPathElement.AppendChild(CreateXmlElement(layoutXml, "tspan", attributes, values, " "));

			textElement.AppendChild(textPathElement);
			workflowLine.AppendChild(textElement);

			return transitionNode;
		}

		//创建一个有条件的Transition
		private XmlElement AddHasCondition(XmlDocument xmlDoc, string transId, string sFrom, string sTo, string sdisplay, int flag, string operate, int layoutType)
		{
			// Creates a conditional transition on ApproveResult. flag picks the compared value (1,
			// 0 or -1) and operate the operator, so flag 0 with "!=" writes the condition
			// "ApproveResult!=0". Any other flag writes no Condition. The Name attribute carries
			// the label, and a layout arrow is appended as in AddNoCondition.
			XmlElement transitionNode, extendedAttributesNode;
			string names, values;
			names = "Id|Name|From|To";
			values = transId + "|" + sdisplay + "|" + sFrom + "|" + sTo;
			transitionNode = CreateXmlElement(xmlDoc, "Transition", names, values, null);

			extendedAttributesNode = xmlDoc.CreateElement("ExtendedAttributes");
			names = "Name|Id";
			values = "VarShowText|ApproveResult";
			extendedAttributesNode.AppendChild(CreateXmlElement(xmlDoc, "ExtendedAttribute", names, values, HRResource.GetResource("审批结果", "009036039592")));
			transitionNode.AppendChild(extendedAttributesNode);


			if (flag == 1)
			{
				transitionNode.AppendChild(CreateXmlElement(xmlDoc, "Condition", null, null, "ApproveResult" + operate + "1"));
				transitionNode.AppendChild(CreateXmlElement(xmlDoc, "ConditionText", null, null, HRResource.GetResource("同意", "009036039587") + "`"));
			}
			else if (flag == 0)
			{
				transitionNode.AppendChild(CreateXmlElement(xmlDoc, "Condition", null, null, "ApproveResult" + operate + "0"));
				transitionNode.AppendChild(CreateXmlElement(xmlDoc, "ConditionText", null, null, HRResource.GetResource("打回", "009036039586") + "`"));
			}
			else if (flag == -1)
			{
				transitionNode.AppendChild(CreateXmlElement(xmlDoc, "Condition", null, null, "ApproveResult" + operate + "-1"));
				transitionNode.AppendChild(CreateXmlElement(xmlDoc, "ConditionText", null, null, HRResource.GetResource("不", "009036039588") + HRResource.GetResource("同意", "009036039587") + "`"));
			}
			transitionNode.AppendChild(xmlDoc.CreateElement("Description"));

			names = "id|style";
			values = transId + "|visibility:visible;";
			XmlElement workflowLine = CreateXmlElement(layoutXml, "g", names, values, null);
			layoutRoot.AppendChild(workflowLine);

			double diameter = 10.0;
			string beginPoint, endPoint;
			switch (layoutType)
			{
				case 1://从当前节点向中间返回--向直角型
					// Case 1 starts at the height of the current branch. A branch above the base
					// row starts 15 lower; any other branch starts 4 higher. Example with base
					// 260: branch 2 at 380 starts at 376, and branch 3 at 140 starts at 155.
					double heightInterval = GetCurrentActivityY(_currentLevel, _currentconcurrentNo);
					if (heightInterval < previousActivityXY.Y)
					{
						heightInterval = heightInterval + diameter * 1.5;
					}
					else
					{
						heightInterval = heightInterval - diameter * 0.4;
					}
					beginPoint = (previousActivityXY.X - diameter * 0.4) + "," + heightInterval;
					endPoint = (previousActivityXY.X - activityXoffset / 2 + diameter * 4) + ","
						+ (previousActivityXY.Y - rootActivityYoffset + diameter * 3);
					break;
				case 2://从中间返回到起始节点处
					beginPoint = (previousActivityXY.X - activityXoffset / 2 - diameter) + ","
						+ (previousActivityXY.Y - rootActivityYoffset + diameter * 3);
					endPoint = (previousActivityXY.X - activityXoffset + diameter * 3) + "," + (previousActivityXY.Y - diameter * 0.5);
					break;
				case 4://返回到结束节点--回退处
					beginPoint = (previousActivityXY.X + diameter) + "," + (previousActivityXY.Y - rootActivityYoffset - diameter * 3);
					endPoint = (previousActivityXY.X + diameter) + "," + (previousActivityXY.Y - rootActivityYoffset * 2 + diameter * 5);
					break;
				case 3:
				case 5:
					// Used by the end link (layout 3) and the forward link (layout 5). A node on
					// the base row starts 10 below it: at cursor (470,260) the line runs from
					// (500,270) to (605,270), toward the route at X 620.
					heightInterval = GetCurrentActivityY(_currentLevel, _currentconcurrentNo);
					if (heightInterval < previousActivityXY.Y)
					{
						heightInterval = heightInterval + diameter * 1.5;
					}
					else if (heightInterval == previousActivityXY.Y)
					{
						heightInterval = heightInterval + diameter;
					}
					else
					{
						heightInterval = heightInterval - diameter * 0.4;
					}
					beginPoint = (previousActivityXY.X + diameter * 3) + "," + heightInterval;
					endPoint = (previousActivityXY.X + activityXoffset / 2 - diameter * 1.5) + "," + (previousActivityXY.Y + diameter);
					break;
				case 6:
					beginPoint = (previousActivityXY.X + activityXoffset / 2 + diameter * 3) + "," + (previousActivityXY.Y + diameter);
					endPoint = (previousActivityXY.X + activityXoffset - diameter * 2) + "," + (previousActivityXY.Y + diameter);
					break;
				default: //一种错误，应当不会出现
					beginPoint = (previousActivityXY.X) + "," + previousActivityXY.Y;
					endPoint = (previousActivityXY.X + activityXoffset / 2) + "," + previousActivityXY.Y;
					break;
			}
			//线段
			string linkPathId = "linkpath_" + transId;
			string linkPath = "M" + beginPoint + " L" + endPoint;
			names = "id|d|style|marker-end";
			values = linkPathId + "|" + linkPath + "|stroke:black;stroke-width:2;|url(#Triangle)";
			workflowLine.AppendChild(CreateXmlElement(layoutXml, "path", names, values, null));
			//连线名称标注

			XmlElement textElement, textPathElement;
			textElement = CreateXmlElement(layoutXml, "text", "startOffset", "0", null);
			names = "xlinkhref|startOffset";
			values = "#linkpath_" + transId + "|52.0081";
			textPathElement = CreateXmlElement(layoutXml, "textPath", names, values, null);

			names = "dy|style";
			values = "-5|text-anchor: middle;font-size:14;font-family:simsun";
			textPathElement.AppendChild(CreateXmlElement(layoutXml, "tspan", names, values, sdisplay));

			textElement.AppendChild(textPathElement);
			workflowLine.AppendChild(textElement);

			return transitionNode;
		}

		/// <summary>
		/// Starts a fresh performer queue for node index and writes one Participant per
		/// comma-separated handler. "_handlerId" and "_handler" must both be present, because a
		/// missing "_handler" makes the Trim below throw.
		/// </summary>
		private void CreateParticipants(XmlDocument xmlDoc, XmlElement participantsNodes, int index)
		{
			_performerIds = new Queue();
			string namesId = "activity" + index + "_handlerId";
			string ids = GetParameter(namesId);
			string processNames = "activity" + index + "_handler";
            string value = GetParameter(processNames);
			// Leading or trailing spaces and '+' separators are stripped from the handler names.
			// Ids and names are then split on commas in parallel.
			string names = value.Trim(new char[2] { ' ', '+' });
			//调用递归处理函数
			CreateParticipant(xmlDoc, participantsNodes, index, ids, names);
		}

		/// <summary>
		/// 递归调用创建处理者者
		/// </summary>
		/// <param name="xmlDoc">当前文档</param>
		/// <param name="parent">父节点</param>
		/// <param name="index">活动的层级index</param>
		/// <param name="ids">处理人ID集</param>
		/// <param name="names">处理人姓名集</param>
		private void CreateParticipant(XmlDocument xmlDoc, XmlNode parent, int index, string ids, string names)
		{
			//此流程的处理的属性
			int indexNum = ids.IndexOf(",");
			// The id is the text before the first comma, or the whole string when there is none.
			// The name is taken the same way, and the rest of each list goes to the recursive
			// call. Example: ids "a,b" and names "X,Y" write a/X here and then recurse with "b"
			// and "Y".
			string id;
			if (indexNum == -1)
			{
				id = ids;
			}
			else
			{
				id = ids.Substring(0, indexNum);
			}
			string name;
			int nameNum = names.IndexOf(",");
			if (nameNum == -1)
			{
				name = names;
			}
			else
			{
				name = names.Substring(0, nameNum);
			}
			//参与者类型
			string participantType = "activity" + index + "_handlerType";
			string typeValue = GetParameter(participantType);
			//创建参与者
			string pid;
			Guid myId = Guid.NewGuid();
			// A fresh participant id is queued in creation order, so CreateActivity can reference
			// it from a Performer.
			pid = myId.ToString();
			//添加到Queue中
			_performerIds.Enqueue(pid);
			string type;
			type = this.GetHandlerType(typeValue, index);

			XmlElement participantNodes;
			string fieldNames = "Name|OrgTypeID|OrgType|ParterId|Id";
			// ParterId holds the handler id from the wizard, and Id holds the new participant
			// GUID. OrgTypeID and OrgType are written empty.
			string fieldValues = name + "|||" + id + "|" + pid;
			//创建参与者XML图形
			participantNodes = CreateXmlElement(xmlDoc, "Participant", fieldNames, fieldValues, null);
			participantNodes.AppendChild(CreateXmlElement(xmlDoc, "ParticipantType", "Type", type, null));

			// Relation handlers get relation details, and employee handlers get their org unit and
			// position. Position and org-unit handlers get only the ParticipantType.
			if ("5" == typeValue)
			{
				XmlElement ralation = this.CreateExtendedRalation(xmlDoc, index);
				participantNodes.AppendChild(ralation);
			}
			if ("4" == typeValue)
			{
				XmlElement extendedHuman = this.CreateExtendedHuman(xmlDoc, id);
				participantNodes.AppendChild(extendedHuman);
			}
			parent.AppendChild(participantNodes);

			//如果还存在后续的，则继续
			if (indexNum != -1 && nameNum != -1)
			{
				// Recursion continues only while both lists still contain a comma, so entries left
				// over in the longer list are not written. For example, ids "a,b" with names "X"
				// give one participant with id "a".
				string restIds = ids.Substring(indexNum + 1, (ids.Length - (indexNum + 1)));
				string restNames = names.Substring(nameNum + 1, (names.Length - (nameNum + 1)));
				this.CreateParticipant(xmlDoc, parent, index, restIds, restNames);
			}
		}

		/// <summary>
		/// 创建关系类型的处理之对象
		/// </summary>
		/// <param name="index">当前活动的index--从1开始计算</param>
		/// <returns></returns>
		private XmlElement CreateExtendedRalation(XmlDocument xmlDoc, int index)
		{
			XmlElement extendedElement;
			extendedElement = CreateXmlElement(xmlDoc, "ExtendedAttributes", null, null, null);
			string idValue = this.GetRelationValue(index);
			string nameReference = "activity" + index + "_Ref";
			string refMen = (GetParameter(nameReference));
			// A missing "_Ref" yields null, which is not "-1", and Convert.ToInt32(null) returns
			// 0, so the relation points at the first node. The relation type comes from
			// GetRelationValue and is written in both branches.
			if ("-1" != refMen)
			{
				// "-1" means the relation refers to the process initiator. Any other value is a
				// zero-based index into _activityIds.
				string refObj = _activityIds[Convert.ToInt32(refMen)];
				extendedElement.AppendChild(CreateXmlElement(xmlDoc, "ExtendedAttribute", "Name", "referenceObjId", refObj));
				extendedElement.AppendChild(CreateXmlElement(xmlDoc, "ExtendedAttribute", "name", "referenceType", "ActivityPerformer"));
				extendedElement.AppendChild(CreateXmlElement(xmlDoc, "ExtendedAttribute", "Name", "relationType", idValue));
			}
			else
			{
				extendedElement.AppendChild(CreateXmlElement(xmlDoc, "ExtendedAttribute", "Name", "referenceObjId", "ProcessInitator"));
				extendedElement.AppendChild(CreateXmlElement(xmlDoc, "ExtendedAttribute", "name", "referenceType", "ProcessInitator"));
				extendedElement.AppendChild(CreateXmlElement(xmlDoc, "ExtendedAttribute", "Name", "relationType", idValue));
			}
			return extendedElement;
		}

		/// <summary>
		/// 创建人员处理
		/// </summary>
		/// <param name="xmlDoc">当前文档</param>
		/// <param name="empId">员工ID</param>
		/// <returns></returns>
		private XmlElement CreateExtendedHuman(XmlDocument xmlDoc, string empId)
		{
			// empId must be GUID text, because new Guid throws otherwise. The org unit and primary
			// position names are written. OrgUnitID and PositionID stay empty, and an employee
			// without a primary position gets an empty position name.
			Employee em = Employee.GetEmployee(new Guid(empId));
			XmlElement humanElement = CreateXmlElement(xmlDoc, "ExtendedAttributes", null, null, null);
            string name, value;
			name = "Name|OrgUnit|OrgUnitID|Position|PositionID";
			string positionName = "";
			Position pos = em.PrimaryPosition;
			if (pos != null)
			{
				positionName = pos.Name;
			}
            value = "EmployeeInfo|" + em.OrgUnitName + "||" + positionName + "|";
			humanElement.AppendChild(CreateXmlElement(xmlDoc, "ExtendedAttribute", name, value, null));
			return humanElement;
		}
		//创建每个节点的函数
		private XmlElement CreateActivity(XmlDocument xmlDoc, int index, int concurrentNo)
		{
			// Builds the manual activity for node ordinal index: a name from "customName_N", a
			// tool pointing at one of the two application ids, one Performer per queued
			// participant, a fixed Xor join and split, and a layout node placed by the X and Y
			// helpers. It must follow CreateParticipants for the same node.
			XmlElement activity;
			string id = _activityIds[index - 1];

			string customName = GetParameter("customName_" + index);
			string names = "Id|Name|Type";
			string values = id + "|" + customName + "|" + "manpower";
			activity = CreateXmlElement(xmlDoc, "Activity", names, values, null);

			XmlElement implementation, tool, actualParameters;
			implementation = CreateXmlElement(xmlDoc, "Implementation", null, null, null);
			names = "Id|Type";
			
			string application;
			// Level-1 nodes use the service-run application; all later levels use the auto
			// "Approve" application.
			if (1 == _currentLevel)
				application = _applicationIds[0];
			else
				application = _applicationIds[1];
			values = application + "|" + "APPLICATION";
			tool = CreateXmlElement(xmlDoc, "Tool", names, values, null);
			// AddActualParameters returns an empty ActualParameters element.
			actualParameters = this.AddActualParameters(xmlDoc, index);
			tool.AppendChild(actualParameters);
			implementation.AppendChild(tool);
			activity.AppendChild(implementation);

			activity.AppendChild(xmlDoc.CreateElement("Description"));
			activity.AppendChild(xmlDoc.CreateElement("Documentation"));
			activity.AppendChild(CreateXmlElement(xmlDoc, "Priority", null, null, "1"));
			activity.AppendChild(CreateXmlElement(xmlDoc, "Limit", null, null, "0"));
			activity.AppendChild(CreateXmlElement(xmlDoc, "Deadline", null, null, "0"));
			XmlElement simulationInformation = xmlDoc.CreateElement("SimulationInformation");
			simulationInformation.AppendChild(CreateXmlElement(xmlDoc, "Cost", null, null, "0"));
			XmlElement timeEstimation = xmlDoc.CreateElement("TimeEstimation");
			timeEstimation.AppendChild(CreateXmlElement(xmlDoc, "WorkingTime", null, null, "0"));
			timeEstimation.AppendChild(CreateXmlElement(xmlDoc, "WaitingTime", null, null, "0"));
			simulationInformation.AppendChild(timeEstimation);
			activity.AppendChild(simulationInformation);


			#region Perform&ExtendedAttributes
			//Perform
			string performerNodeKey = "activity" + index + "_handlerId";
			// The number of Performers is the number of comma-separated ids, so the handler names
			// must list at least as many entries.
			string performerNodeValue = GetParameter(performerNodeKey);
			//创建Performer节点
			string[] performerArray = performerNodeValue.Split(',');
			// One Performer per comma-separated handler id, dequeued in the order
			// CreateParticipant enqueued them. If there are more ids than enqueued participants,
			// Dequeue throws.
			for (int i = 0; i < performerArray.Length; i++)
			{
				activity.AppendChild(CreateXmlElement(xmlDoc, "Performer", null, null, _performerIds.Dequeue().ToString()));
			}
			//创建ExtendedAttributes
			XmlElement extendedAttributes = xmlDoc.CreateElement("ExtendedAttributes");
			extendedAttributes.AppendChild(CreateXmlElement(xmlDoc, "ExtendedAttribute", "Name", "QueryNextElseOption", "GoToFirst"));
			XmlElement conditionBackIn = CreateXmlElement(xmlDoc, "ExtendedAttribute", "Name", "ReturnBackCondition", null);
			conditionBackIn.AppendChild(xmlDoc.CreateElement("ConditionVariables"));
			extendedAttributes.AppendChild(conditionBackIn);
			XmlElement mobileMessage = CreateXmlElement(xmlDoc, "ExtendedAttribute", "Name", "MessageOutputs", null);
			mobileMessage.AppendChild(CreateXmlElement(xmlDoc, "MobileMessageOption", null, null, "All"));
			extendedAttributes.AppendChild(mobileMessage);
			XmlElement events = CreateXmlElement(xmlDoc, "ExtendedAttribute", "Name", "Event", null);
			extendedAttributes.AppendChild(events);
			XmlElement acceptAllAssignments = CreateXmlElement(xmlDoc, "ExtendedAttribute", "Name", "AcceptAllAssignments", "true");
			extendedAttributes.AppendChild(acceptAllAssignments);

			activity.AppendChild(extendedAttributes);

			//创建TransitionRestrictions
			XmlElement transitionRestrictions, transitionRestriction;
			transitionRestrictions = xmlDoc.CreateElement("TransitionRestrictions");
			transitionRestriction = xmlDoc.CreateElement("TransitionRestriction");
			// Manual nodes join and split with Xor. The And behaviour for concurrent levels lives
			// only in the route nodes.
			transitionRestriction.AppendChild(CreateXmlElement(xmlDoc, "Join", "Type", "Xor", null));
			transitionRestriction.AppendChild(CreateXmlElement(xmlDoc, "Split", "Type", "Xor", null));
			transitionRestrictions.AppendChild(transitionRestriction);

			activity.AppendChild(transitionRestrictions);

			//创建StartMode
			XmlElement startMode = xmlDoc.CreateElement("StartMode");
			// Manual nodes start manually and finish automatically, while route nodes do both
			// automatically.
			startMode.AppendChild(CreateXmlElement(xmlDoc, "Manual", null, null, "Manual"));
			activity.AppendChild(startMode);

			//创建FinishMode
			XmlElement finishMode = xmlDoc.CreateElement("FinishMode");
			finishMode.AppendChild(CreateXmlElement(xmlDoc, "Automatic", null, null, "Automatic"));
			activity.AppendChild(finishMode);
			#endregion
			#region DiagramObject
			//DiagramObject
			//求图形上的布局(每个节点的x,y)
			double abscissa = GetCurrentActivityX(_currentLevel, concurrentNo);
			// Only X is carried forward here. Y stays at the level's base row, so the Y
			// computations below stay relative to it.
			previousActivityXY.X = abscissa;
			// Example after a single level 1 at X 170: branch 1 of a concurrent level 2 goes to
			// (470,260), and branch 2 stays at X 470 with Y 380.
			double ordinate = GetCurrentActivityY(_currentLevel, concurrentNo);
			string transform = "(" + abscissa + "," + ordinate + ")";
			XmlElement workflowNode = CreatePublicLayout(id, "NodeManpower", transform, customName);
			layoutRoot.AppendChild(workflowNode);

			XmlElement nodeGraphicsInfo = layoutXml.CreateElement("g");
			workflowNode.AppendChild(nodeGraphicsInfo);

			names = "cx|cy|rx|ry|style";
			values = "13|13.5|11|11|stroke:none;stroke-width:1;fill:rgb(41,115,189)";
			nodeGraphicsInfo.AppendChild(CreateXmlElement(layoutXml, "ellipse", names, values, null));

			names = "cx|cy|rx|ry|style";
			values = "13|13.5|9.5|9.5|fill:rgb(41,115,189);stroke:rgb(255,255,255);stroke-width:1";
			nodeGraphicsInfo.AppendChild(CreateXmlElement(layoutXml, "ellipse", names, values, null));
			names = "d|style";
			values = "M6.91838 17.972 C6.91838 7.55313 19.0816 7.5646 19.0816 17.972|fill:rgb(255,255,255);stroke:rgb(41,115,189);stroke-width:1";
			nodeGraphicsInfo.AppendChild(CreateXmlElement(layoutXml, "path", names, values, null));

			names = "cx|cy|rx|ry|style";
			values = "13|9.5|4|4|fill:rgb(255,255,255);stroke:rgb(41,115,189);stroke-width:2";
			nodeGraphicsInfo.AppendChild(CreateXmlElement(layoutXml, "ellipse", names, values, null));

			names = "d|style";
			values = "|fill:rgb(255,255,255);stroke:rgb(41,115,189);stroke-width:1";
			nodeGraphicsInfo.AppendChild(CreateXmlElement(layoutXml, "path", names, values, null));
			#endregion

			return activity;
		}

		//求layout的布局,此为水平布局
		private double GetCurrentActivityX(int currentLevel, int concurrentNo)
		{
			// Computes the next node's X from the cursor. A single level-1 node sits half a step
			// right of the start, and each later single level one full step right. Example: a
			// start at 20 gives level 1 at 170 and a single level 2 at 470. The single-level check
			// reads the _currentLevel field, which equals currentLevel for the only caller.
			double abscissa;
			if (!this.IsExistConcurrent(currentLevel))
			{
				if (1 == _currentLevel)
				{
					abscissa = previousActivityXY.X + activityXoffset / 2;
				}
				else
				{
					abscissa = previousActivityXY.X + activityXoffset;
				}
			}
			else
			{
				// The level-1 value is overwritten by the concurrentNo check that follows. For a
				// concurrent level, the first branch moves right by activityXoffset, and later
				// branches share that X.
				if (1 == currentLevel)
				{
					abscissa = previousActivityXY.X + activityXoffset / 2;
				}
				if (1 == concurrentNo)
				{
					abscissa = previousActivityXY.X + activityXoffset;
				}
				else
				{
					abscissa = previousActivityXY.X;
				}
			}
			return abscissa;
		}

		//求layout的布局,此为垂直布局
		private double GetCurrentActivityY(int currentLevel, int concurrentNo)
		{
			// Single levels use the base row. More examples for branches with base 260: branch 5
			// goes to 260-240 = 20, while branch 7 would reach -100 and goes to 260+480 = 740
			// instead.
			double ordinate;

			//并发节点某级不存在
			if (!this.IsExistConcurrent(currentLevel))
			{
				ordinate = previousActivityXY.Y;
			}
			//存在
			else
			{
				// Branches alternate below and above the base row. With Y=260 and offset 120:
				// branch 2 goes to 380, branch 3 to 140, branch 4 to 500. When the row above would
				// reach 0 or below, the branch is placed under the base instead.
				if (concurrentNo % 2 == 0)
				{
					ordinate = previousActivityXY.Y + rootActivityYoffset * (concurrentNo / 2);
				}
				else
				{

					double heightWay = previousActivityXY.Y - rootActivityYoffset * (concurrentNo / 2);
					if (heightWay <= 0)
					{
						ordinate = previousActivityXY.Y + rootActivityYoffset * ((concurrentNo + 1) / 2);
					}
					else
					{
						ordinate = heightWay;
					}
				}
			}
			return ordinate;

		}
		//创建Transitions--多级审批的布局

		private void CreateTransitions(XmlDocument xmlDoc, XmlNode activitiesNode, XmlNode parentNode, int currentLevel, int index, int concurrentNo)
		{
			// Back links are created first, then the end for the last level, then forward links.
			// For a level, the route node is only created on its first branch and later branches
			// Peek it, so the stacks must still hold that level's ids.
			this.CreateBackTransitions(xmlDoc, activitiesNode, parentNode, currentLevel, index, concurrentNo);

			//当前为最后一级
			if (currentLevel == levelNum)
			{
				this.CreateEndTransitions(xmlDoc, activitiesNode, parentNode, currentLevel, index, concurrentNo);
			}
			this.CreateNextTransitions(xmlDoc, activitiesNode, parentNode, currentLevel, index, concurrentNo);
		}

		private void CreateBackTransitions(XmlDocument xmlDoc, XmlNode activitiesNode, XmlNode parentNode, int currentLevel, int index, int concurrentNo)
		{
			// For every level after the first, links this node to the level's back route on a
			// send-back result (ApproveResult==0). On the first branch, it also links that route
			// to each node of the previous level.
			XmlElement transition;

			//创建从当前位置后退的两个节点,节点指到route上---不要独立的Activity
			int priorActivityType = PriorActivityInfo(currentLevel);//0当前没有前一级；1单个；2是并发的节点 

			if (0 != priorActivityType)
			{
				string typeIn, typeOut;
				// The first branch of a level creates the shared back route. It splits with And
				// when the previous level is concurrent, so all of that level's nodes are
				// re-entered.
				if (concurrentNo == 1)
				{
					// CreateRoute type 1 puts this route half a step left of the node and one
					// vertical step up. At cursor (470,260) that is (320,140).
					_backRouteIds.Push(System.Guid.NewGuid().ToString());
					typeIn = "Xor"; typeOut = "Xor";
					if (2 == priorActivityType)
					{
						typeOut = "And";
					}
					activitiesNode.AppendChild(CreateRoute(xmlDoc, _backRouteIds.Peek().ToString(), typeIn, typeOut, 1));
				}
				string display = GetParameter("customName_" + index).Trim();
				string sdisplay = GetTransitionDisplay(display, 0);
				// The back link fires only when ApproveResult==0 and is labelled with the node
				// name plus the send-back word. Every branch of the level links into the same
				// route.
				transition = AddHasCondition(xmlDoc, Guid.NewGuid().ToString(), _activityIds[index - 1], _backRouteIds.Peek().ToString(), sdisplay, 0, "==", 1);
				parentNode.AppendChild(transition);
				if (1 == concurrentNo)
				{
					//存在节点在上一级，添加线---画图形-与布局管理器有关
					if (IsExistConcurrent(currentLevel - 1))//表示上一级别也是并发的
					{
						 int priorConcurrentCount = GetTheLevelConcurrentCount(currentLevel - 1);
						 for (int i = 1; i <= priorConcurrentCount; i++)
						{
							// Back route to each concurrent node of the previous level. These
							// occupy the priorConcurrentCount indexes just before the current node. For index 5
							// and priorConcurrentCount 3, i=1..3 gives indexes 5-(2+3-i) = 2, 3, 4, which are
							// _activityIds[2..4].
							transition = AddNoCondition(xmlDoc, System.Guid.NewGuid().ToString(), _backRouteIds.Peek().ToString(), _activityIds[index - (2 + priorConcurrentCount - i)], 2,i);
							parentNode.AppendChild(transition);
						}

					}
					else
					{
						// A single previous level is the node with the previous ordinal, which is
						// index-2 in the zero-based array.
						transition = AddNoCondition(xmlDoc, System.Guid.NewGuid().ToString(), _backRouteIds.Peek().ToString(), _activityIds[index - 2], 2, 1);
						parentNode.AppendChild(transition);
						
					}
				}
			}
		}

		private void CreateEndTransitions(XmlDocument xmlDoc, XmlNode activitiesNode, XmlNode parentNode, int currentLevel, int index, int
			concurrentNo)
		{
			// For a single-level flow, level 1 still gets an end. Otherwise the end is only
			// attached at the last level, which is the only caller.
			if (1 == currentLevel && levelNum > 1)
			{
				return;
			}
			// On the first branch, creates the end node and an end route joined by a plain link.
			// Every branch then adds its own conditional link into that route.
			XmlElement transition;
			if (concurrentNo == 1)
			{
				string activityEndId;
				activityEndId = Guid.NewGuid().ToString();
				_activityEndIds.Push(activityEndId);
				// CreateEnd places the end node one full step right of the cursor, and the route
				// built next sits half a step right, so the route lies between this node and the
				// end.
				activitiesNode.AppendChild(CreateEnd(xmlDoc, activityEndId));


				_endRouteIds.Push(System.Guid.NewGuid().ToString());
				string typeIn, typeOut;
				typeIn = "Xor"; typeOut = "Xor";

				// All branches of a concurrent last level must reach the end route before it
				// fires, so its join is And.
				if (IsExistConcurrent(currentLevel))
				{
					typeIn = "And";
				}
				activitiesNode.AppendChild(CreateRoute(xmlDoc, _endRouteIds.Peek().ToString(), typeIn, typeOut, 2));
			}
			string display = GetParameter("customName_" + index).Trim();
			string sdisplay;
			// This check is always true here, because CreateTransitions only calls this method
			// when currentLevel == levelNum. Any result other than 0 (send back) goes to the end
			// route.
			if (currentLevel == levelNum)
			{
				 sdisplay = GetTransitionDisplay(display, 2);
				// Any result except send back reaches the end route. Layout 3 starts the line at
				// the node's own height.
				transition = AddHasCondition(xmlDoc, Guid.NewGuid().ToString(), _activityIds[index - 1], _endRouteIds.Peek().ToString(), sdisplay, 0, "!=", 3);
				parentNode.AppendChild(transition);
			}
			else 
			{
				sdisplay = GetTransitionDisplay(display, -1);
				transition = AddHasCondition(xmlDoc, Guid.NewGuid().ToString(), _activityIds[index - 1], _endRouteIds.Peek().ToString(), sdisplay, -1, "==", 3);
				parentNode.AppendChild(transition);
			}
			if (1 == concurrentNo)
			{
				// The route-to-end link is unconditional and drawn with layout 4 between the end
				// route and the end node.
				transition = AddNoCondition(xmlDoc, Guid.NewGuid().ToString(), _endRouteIds.Peek().ToString(), _activityEndIds.Peek().ToString(), 4, 1);
				parentNode.AppendChild(transition);
			}
		}

		/// <summary>
		/// 创建当前节点向下一级节点的联系
		/// </summary>
		/// <param name="xmlDoc"></param>
		/// <param name="activitiesNode"></param>
		/// <param name="parentNode"></param>
		/// <param name="currentLevel"></param>
		/// <param name="index"></param>
		private void CreateNextTransitions(XmlDocument xmlDoc, XmlNode activitiesNode, XmlNode parentNode, int currentLevel, int index, int concurrentNo)
		{
			// For every level except the last, links this node to the level's forward route. On
			// the first branch, it also fans that route out to the next level's nodes. The route
			// joins with And when this level is concurrent and splits with And when the next level
			// is, so all branches must finish before moving on, and all next branches start
			// together.
			XmlElement transition;

			int nextActivityType = NextActivityInfo(currentLevel);//0没下一级；1是单个的节点；2是并发的节点
			if (0 != nextActivityType)
			{
				string typeIn, typeOut;
				if (concurrentNo == 1)
				{
					_aheadRouteIds.Push(System.Guid.NewGuid().ToString());
					typeIn = "Xor"; typeOut = "Xor";

					if (IsExistConcurrent(currentLevel))
					{
						typeIn = "And";
					}

					if (2 == nextActivityType)
					{
						typeOut = "And";
					}
					activitiesNode.AppendChild(CreateRoute(xmlDoc, _aheadRouteIds.Peek().ToString(), typeIn, typeOut, 3));
				}
				//写线段名称
				string display = GetParameter("customName_" + index).Trim();
				string sdisplay = GetTransitionDisplay(display, 2);

				// Level 1 submits unconditionally. Later levels advance on any result other than
				// send back (0).
				if (1 == currentLevel)
				{
					// Level 1 uses the labelled unconditional link with layout 5, so the label
					// shows the node name plus the submit word.
					transition = AddNoCondition(xmlDoc, Guid.NewGuid().ToString(), _activityIds[index - 1], _aheadRouteIds.Peek().ToString(), sdisplay, 5, 1);
				}
				else
				{
					transition = AddHasCondition(xmlDoc, Guid.NewGuid().ToString(), _activityIds[index - 1], _aheadRouteIds.Peek().ToString(), sdisplay, 0, "!=", 5);
				}
				parentNode.AppendChild(transition);
				if (1 == concurrentNo)
				{
					// count is the number of nodes in this level. The next level's first node is
					// count ordinals after this level's first node.
					int count = 1;
					if (this.IsExistConcurrent(currentLevel))
						count = GetTheLevelConcurrentCount(currentLevel);


					if (IsExistConcurrent(currentLevel + 1))
					{
						int nextLevelCount = GetTheLevelConcurrentCount(currentLevel + 1);
						for (int i = 0; i < nextLevelCount; i++)
						{
							// Forward route fans out to each node of the next level, which starts
							// count positions after the first node of this level. For index 3,
							// count 2, next level of 3 nodes, this gives _activityIds[4], [5],
							// [6].
							transition = AddNoCondition(xmlDoc, Guid.NewGuid().ToString(), _aheadRouteIds.Peek().ToString(), _activityIds[index - 1 + (count + i)], 6, i + 1);
							parentNode.AppendChild(transition);
						}
					}
					else
					{
						// Example: node 1 of a single level 1 followed by a single level gives
						// _activityIds[1]. The first branch of a two-branch level at node 2 gives
						// _activityIds[3], which is node 4.
						transition = AddNoCondition(xmlDoc, Guid.NewGuid().ToString(), _aheadRouteIds.Peek().ToString(), _activityIds[index - 1 + count], 6,1);
						parentNode.AppendChild(transition);
					}
				}
			}
		}

		/// <summary>
		/// 创建一条线的函数
		/// </summary>
		/// <param name="xmlDoc">XmlDocument对象</param>
		/// <param name="routeId">Route的ID</param>
		/// <param name="inMode">入路由的模式</param>
		/// <param name="outMode">出路由的模式</param>
		/// <returns></returns>
		private XmlElement CreateRoute(XmlDocument xmlDoc, string routeId, string inMode, string outMode, int type)
		{
			// Builds an automatic router activity with the given join and split types, and draws
			// its layout node relative to the cursor. Example at cursor (470,260): types 2 and 3
			// put it at (620,260), and type 1 at (320,140).
			XmlElement activity, transitionRestrictions, transitionRestriction, startMode, finishMode;
			string names, values;
			names = "Id|Name|Type";
            // All route nodes share one localized name and the type "router".
            values = routeId + "|" + HRResource.GetResource("空节点", "009036039589") + "|router";
			activity = CreateXmlElement(xmlDoc, "Activity", names, values, null);
			activity.AppendChild(xmlDoc.CreateElement("Route"));

			activity.AppendChild(xmlDoc.CreateElement("Description"));
			activity.AppendChild(xmlDoc.CreateElement("Documentation"));
			transitionRestrictions = xmlDoc.CreateElement("TransitionRestrictions");
			transitionRestriction = xmlDoc.CreateElement("TransitionRestriction");
			transitionRestriction.AppendChild(CreateXmlElement(xmlDoc, "Join", "Type", inMode, null));
			transitionRestriction.AppendChild(CreateXmlElement(xmlDoc, "Split", "Type", outMode, null));
			transitionRestrictions.AppendChild(transitionRestriction);
			activity.AppendChild(transitionRestrictions);

			startMode = xmlDoc.CreateElement("StartMode");
			startMode.AppendChild(CreateXmlElement(xmlDoc, "Automatic", null, null, "Automatic"));
			activity.AppendChild(startMode);

			finishMode = xmlDoc.CreateElement("FinishMode");
			finishMode.AppendChild(CreateXmlElement(xmlDoc, "Automatic", null, null, "Automatic"));
			activity.AppendChild(finishMode);

			//求layout的布局
			//此为水平布局
			string transform;
			double abscissa;
			double ordinate;

			// Types 3 (forward) and 2 (end) place the route half a step right of the node. Type 1
			// (back) is placed half a step left and one row offset up.
			if (type == 3)//表示从当前节点往下一个节点
			{
				abscissa = previousActivityXY.X + activityXoffset / 2;
				ordinate = previousActivityXY.Y;
			}
			else if (type == 2)
			{
				abscissa = previousActivityXY.X + activityXoffset / 2;
				ordinate = previousActivityXY.Y;
			}
			else//表示从下一个节点往当前节点
			{
				abscissa = previousActivityXY.X - activityXoffset / 2;

				ordinate = previousActivityXY.Y - rootActivityYoffset;
			}

			transform = "(" + abscissa + "," + ordinate + ")";
			XmlElement workflowNode = CreatePublicLayout(routeId, "NodeRouter", transform, HRResource.GetResource("空节点", "009036039589"));
			layoutRoot.AppendChild(workflowNode);
			//圆圈
			names = "cx|cy|rx|ry|transform|style";
			values = "15|12.5|4|4|matrix(1.7706 0 0 1.74512 -14.9508 -9.95387)|stroke:rgb(90,148,183);fill:url(#black-white_5)";
			workflowNode.AppendChild(CreateXmlElement(layoutXml, "ellipse", names, values, null));

			names = "d|style|transform";
			values = "|fill:none;stroke:rgb(0,0,0);stroke-width:1|matrix(0.928653 0 0 0.948945 0 0)";
			workflowNode.AppendChild(CreateXmlElement(layoutXml, "path", names, values, null));

			names = "transform|d|style";
			values = "matrix(0.827153 0.799651 -0.887189 0.958246 8.89181 -4.40975)|M19.8667 4.08472 L24 8 L19.9629 11.2754 L19.9629 8.84401 L1 9.56863 L1 6.35294 L19.8667 6.43766 z|fill:url(#black-white_9);stroke:rgb(108,166,202);stroke-width:1";
			workflowNode.AppendChild(CreateXmlElement(layoutXml, "path", names, values, null));

			names = "transform|d|style";
			values = "matrix(0.827694 -0.800178 -0.887191 -0.958244 9.1964 28.8519)|M19.8563 4.08447 L24 8 L19.5853 11.7032 L19.8681 9.27877 L1 9.56863 L1 6.35294 L19.7071 6.68352 z|fill:url(#black-white_8);stroke:rgb(107,166,203);stroke-width:1";
			workflowNode.AppendChild(CreateXmlElement(layoutXml, "path", names, values, null));


			names = "cx|cy|rx|ry|transform|style";
			values = "15|12.5|4|4|matrix(1.77059 0 0 1.74512 -14.9507 -9.95385)|fill:url(#black-white_13)";
			workflowNode.AppendChild(CreateXmlElement(layoutXml, "ellipse", names, values, null));

			names = "cx|cy|rx|ry|transform|style";
			values = "15|12.5|4|4|matrix(0.917707 0 0 0.971312 -2.15744 -0.255913)|fill:url(#Copy_Of_black-white_5);stroke:rgb(4,112,160);stroke-width:1";
			workflowNode.AppendChild(CreateXmlElement(layoutXml, "ellipse", names, values, null));

			names = "cx|cy|rx|ry|transform|style";
			values = "13|11|2|2|matrix(1.12831 0 0 0.847746 -2.91873 1.16109)|fill:url(#Copy_Of_Copy_Of_black-white_1)";
			workflowNode.AppendChild(CreateXmlElement(layoutXml, "ellipse", names, values, null));
			return activity;
		}

		private XmlElement CreateEnd(XmlDocument xmlDoc, string endActivityId)
		{
			// The end activity sits one full step right of the cursor on the base row, so with the
			// cursor at (470,260) it lands at (770,260).
			XmlElement activity;
			string names, values, name;
			name = HRResource.GetResource("结束", "009036039591") + HRResource.GetResource("节点", "009036039585");
			names = "Id|Type|Name";
			values = endActivityId + "|end|" + name;
			activity = CreateXmlElement(xmlDoc, "Activity", names, values, null);
			activity.AppendChild(xmlDoc.CreateElement("Route"));

			//求图形的位置--x、y
			double abscissa = previousActivityXY.X + activityXoffset;
			double ordinate = previousActivityXY.Y;
			string transform = "(" + abscissa + "," + ordinate + ")";
			XmlElement workflowNode = CreatePublicLayout(endActivityId, "NodeEnd", transform, name);
			layoutRoot.AppendChild(workflowNode);

			XmlElement nodeGraphicsInfo = layoutXml.CreateElement("g");
			workflowNode.AppendChild(nodeGraphicsInfo);
			names = "cx|cy|rx|ry|style";
			values = "13|13.5|8.5|8.5|fill:rgb(163,0,0);stroke:rgb(160,41,35);stroke-width:1";
			nodeGraphicsInfo.AppendChild(CreateXmlElement(layoutXml, "ellipse", names, values, null));

			names = "cx|cy|rx|ry|style";
			values = "13.2191|13.3427|6.5|6.5|stroke:rgb(255,255,255);stroke-width:1;fill:rgb(163,0,0)";
			nodeGraphicsInfo.AppendChild(CreateXmlElement(layoutXml, "ellipse", names, values, null));

			return activity;
		}

		private XmlElement CreateExtendedAttributes(XmlDocument xmlDoc)
		{
			// Must run after the graph is built, because it reads _activityStartId and serializes
			// the finished layout. A null inner text, as for BusinessTypeID, leaves that attribute
			// element empty.
			XmlElement extendedAttributes = CreateXmlElement(xmlDoc, "ExtendedAttributes", null, null, null);
			extendedAttributes.AppendChild(CreateXmlElement(xmlDoc, "ExtendedAttribute", "Name", "DefinitionModelType", "Wf"));
			extendedAttributes.AppendChild(CreateXmlElement(xmlDoc, "ExtendedAttribute", "Name", "SystemVersion", "1.1.0.0"));
			extendedAttributes.AppendChild(CreateXmlElement(xmlDoc, "ExtendedAttribute", "Name", "Code", _processCode));
			extendedAttributes.AppendChild(CreateXmlElement(xmlDoc, "ExtendedAttribute", "Name", "BusinessTypeID", null));
			extendedAttributes.AppendChild(CreateXmlElement(xmlDoc, "ExtendedAttribute", "Name", "StartActivity", _activityStartId));
			// The layout is serialized as a string into the Layout attribute. Substring(6,
			// Length-13) drops the outer "<Root>" (6 chars) and "</Root>" (7 chars), so only the
			// children are kept. "xlinkhref" is written without a colon because SetAttribute would
			// treat "xlink:" as a prefix; it is renamed back here.
			extendedAttributes.AppendChild(CreateXmlElement(xmlDoc, "ExtendedAttribute", "Name", "Layout", layoutXml.OuterXml.Substring(
				6, layoutXml.OuterXml.Length - 6 - 7).Replace("xlinkhref", "xlink:href")));

			return extendedAttributes;
		}

		/// <summary>
		/// 创建结点的布局图形公共部分
		/// </summary>
		/// <param name="id">变换的对象ID</param>
		/// <param name="type">XML架构中type区分</param>
		/// <param name="transform">图形布局坐标</param>
		/// <param name="display">页面显示</param>
		/// <returns>XmlElement</returns>
		private XmlElement CreatePublicLayout(string id, string type, string transform, string display)
		{
			// Builds the layout group shared by every node: a g element carrying the id, type and
			// a translate transform, a hidden backing rectangle, and the caption at (13,40).
			// Callers append their own shapes. transform arrives as "(x,y)", so the result reads
			// like "translate(170,260)".
			XmlElement activity, assistNode;
			string names, values;

			names = "id|onmousedown|type|style|transform";
			values = id + "|node_onmousedown(evt)|" + type + "|visibility:visible;" + "|translate" + transform;
			activity = CreateXmlElement(layoutXml, "g", names, values, null);
			assistNode = CreateXmlElement(layoutXml, "g", "style", "visibility:hidden;", null);
			names = "style|x|y|width|height";
			values = "stroke:black;stroke-width:1;fill:white;opacity:0.9|-27.898|-1|81.6839|45.424";
			assistNode.AppendChild(CreateXmlElement(layoutXml, "rect", names, values, null));
			activity.AppendChild(assistNode);

			names = "x|y|style|text-anchor|startOffset";
			values = "13|40|fill:rgb(0,0,0);font-size:14;font-family:simsun|middle|0";
			activity.AppendChild(CreateXmlElement(layoutXml, "text", names, values, display));

			return activity;
		}
		#endregion
		#endregion
		#endregion

		#region View-useful-in-ProcessIllustration

		#region 处理人的类型转换
		private string GetHandlerType(string typeValue, int index)
		{
			// Maps a handler type code to the Participant type. An unknown code, or an org-unit
			// code with an unmatched "_RefMen", returns an empty string.
			string type = "";

			string id;
			switch (typeValue)
			{
				case "5":
					type = "RELATION";
					break;
				case "4":
					type = "HUMAN";
					break;
				case "0":
					type = "Position";
					break;
				case "6":
					// For org-unit handlers, "_RefMen" selects the variant: 0 for principal, 1 for
					// the unit including sub-units, 2 for the unit only. Any other value leaves
					// the type empty.
					id = "activity" + index + "_RefMen";
					string value = (GetParameter(id));
					if ("0" == value)
					{
						type = "OrganizationalUnitPrincipal";
					}
					else if ("1" == value)
					{
						type = "OrganizationalUnit";
					}
					else if ("2" == value)
					{
						type = "OrganizationalUnitNotIncludeSubOrg";
					}
					break;
			}
			return type;
		}
		#endregion
		/// <summary>
		/// 根据关系选择ID号判断关系类型转换成STD对应数值
		/// </summary>
		/// <param name="index">当前活动的index--从1开始计算</param>
		/// <returns></returns>
		private string GetRelationValue(int index)//返回关系的类型
		{
			string key = "activity" + index + "_handlerId";
			string value;
			value = GetParameter(key);

			string relationId;
			char[] aa = new char[2];
			aa[0] = ' ';
			aa[1] = '+';
			// The whole "_handlerId" text is trimmed and compared, so a value listing several ids
			// matches none of the constants and yields "".
			relationId = value.Trim(aa);
			// The comparison is case-insensitive on the stored relation id. An unknown id returns
			// an empty relation type.
			if (relationId.ToUpper() == "2AEC7433-2597-4394-8DF5-417F739F1013")
			{
				return "5";
			}
			else if (relationId.ToUpper() == "5DB0E580-29A2-443C-BBBC-0AAE3EA11FA3")
			{
				return "4";
			}
			else if (relationId.ToUpper() == "14B611E3-F589-4302-8DEB-7A381E9E3A47")
			{
				return "3";
			}
			else if (relationId.ToUpper() == "C9A07D08-CB67-4B46-889F-A87584746B80")
			{
				return "2";
			}
			else if (relationId.ToUpper() == "25E3E848-464F-4C11-9803-0028C87CD8B7")
			{
				return "1";
			}

			return "";
		}
		#endregion

		#region other for ACT
		/// <summary>
		/// Returns an empty ActualParameters element for the node's tool.
		/// </summary>
		private XmlElement AddActualParameters(XmlDocument xmldoc, int index)
		{
			XmlElement actualPara = xmldoc.CreateElement("ActualParameters");
			return actualPara;
		}

		//获得模板输出的处理需求描述
		private string GetTransitionDisplay(string sdisplay, int flag)
		{

			// Appends a result word to the node name to label a transition. Back links use flag 0,
			// and forward and end links use flag 2. A flag other than 2, 1, 0, -1 or -2 returns
			// the name unchanged.
			switch (flag)
			{
				case 0:
					sdisplay += HRResource.GetResource("打回", "009036039586");
					break;
				case 1:
					sdisplay += HRResource.GetResource("同意", "009036039587");
					break;
				case -1:
					sdisplay += HRResource.GetResource("不", "009036039588") + HRResource.GetResource("同意", "009036039587");
					break;
				case -2:
					sdisplay += HRResource.GetResource("不", "009036039588") + HRResource.GetResource("打回", "009036039586");
					break;
				case 2:
					sdisplay += HRResource.GetResource("提交", "009036039593");
					break;
			}
			return sdisplay;
		}
		#endregion
	

		#region private helper
		/// <summary>
		/// Returns 0 for level 1 or out of range, 1 if the previous level is single, and 2 if it is
		/// concurrent.
		/// </summary>
		private int PriorActivityInfo(int index)
		{
			if (1 < index && index <= levelNum)
			{
				//index是从1开始计算的
				int back = 1; 
				//判断上一级是不是并发的
				if (IsExistConcurrent(index - 1))
				{
					back = 2;
				}
				return back;
			}
			else
			{
				return 0;
			}
		}

		//得到下一个节点的信息
		private int NextActivityInfo(int index)
		{
			// Returns 0 from the last level on, 1 when the next level is single, and 2 when it is
			// concurrent. Only CreateNextTransitions uses it, with levels 1 to levelNum.
			if (index < levelNum)
			{
				int next = 1;
				//判断下一个节点是否是并发的
				if (IsExistConcurrent(index + 1))
				{
					next = 2;
				}
				return next;
			}
			else
			{
				return 0;
			}
		}

		#endregion

		#region private class

		/// <summary>
		/// Mutable cursor holding the coordinates of the last placed node. The layout helpers read
		/// it, and CreateActivity advances X.
		/// </summary>
		public class previousActivityPoint
		{
			private double x;
			private double y;

			public double X
			{
				get { return x; }
				set { x = value; }
			}
			public double Y
			{
				get { return y; }
				set { y = value; }
			}
			public previousActivityPoint(double x, double y)
			{
				this.x = x;
				this.y = y;
			}

		}

		#endregion


	}

}
