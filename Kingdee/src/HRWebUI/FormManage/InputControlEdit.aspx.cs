/*
 * Edits how one form item of a workflow process gets its value: either from participants of the
 * process's activities, or from a system data reference. On the first request InitPage reads the
 * process id and item name from the query string, loads the item and the workflow model, and fills
 * every list, radio and hidden field from the item's current settings. The ids are kept in hidden
 * fields for the postback. The confirm handler reloads the item, checks that the reference object
 * and reference type agree, and then saves through SaveAsSystemRef or SaveAsActivityParticipant,
 * depending on which option is checked.
 */
using System;
using System.Collections;
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Base.Workflow;
using Kingdee.ERP.HRMS.Form;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Common;

namespace HRWebUI.FormManage
{
    public class InputControlEdit : KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnCancel;
        protected System.Web.UI.WebControls.ListBox editorList;
        protected System.Web.UI.WebControls.ListBox editorListSys;
        protected System.Web.UI.WebControls.ListBox readerList;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton ImageButton1;
        protected System.Web.UI.WebControls.Button Btn_Cancel;
        protected System.Web.UI.HtmlControls.HtmlInputHidden ProcessId;
        protected System.Web.UI.HtmlControls.HtmlInputHidden FormItemId;
        protected System.Web.UI.WebControls.Literal Message;
        protected System.Web.UI.WebControls.DropDownList DataType;
        protected System.Web.UI.WebControls.RadioButtonList AllowNull;
        protected System.Web.UI.WebControls.DropDownList ProcessKeyData;
        protected System.Web.UI.WebControls.RadioButton ActivityParticipant;
        protected System.Web.UI.WebControls.RadioButton SystemDataRef;
        protected System.Web.UI.WebControls.DropDownList ddlInputMode;
        protected System.Web.UI.WebControls.DropDownList ddlSystemRefObject;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.WebControls.TextBox txtSystemRef;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdRefType;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdRefRef;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdRefFlag;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdRefTableField;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSysModify;
        protected System.Web.UI.HtmlControls.HtmlInputHidden FormItemName;
        /// <summary>
        /// Resources are prepared on every request, but controls are filled only on the first one.
        /// On a postback they keep their posted and view-state values, so the save handler reads
        /// the user's choices rather than the stored ones.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(InputControlEdit));
            if (!IsPostBack)
            {
                this.InitPage();
                txtSystemRef.Attributes.Add("readonly", "readonly");
            }
        }

        /// <summary>
        /// 初始化页数据
        /// </summary>
        private void InitPage()
        {
            // The ids are copied into hidden fields so that ImageButton1_Click can read them back
            // from the posted form instead of the query string.
            string processId = Request["ProcessId"];
            string itemName = Request["FormItemName"];
            if (processId == null)
                throw new Exception("processId is null!");
            if (itemName == null)
                throw new Exception("controlName is null!");

            this.ProcessId.Value = processId;
            this.FormItemName.Value = itemName;

            // Two process objects are used here. The first supplies the form in which the item is
            // looked up, and the second, from the workflow client, supplies the activity model. If
            // fetching the model throws, a script alerts the localized message and closes the
            // window, and the method returns before any list is filled.
            Kingdee.Erp.Base.Workflow.Process process = new Kingdee.Erp.Base.Workflow.Process(this.ConnectionInfo, processId);
            FormItem item = Kingdee.ERP.HRMS.Form.FormItemFactory.Instance.GetFormItem(process.Form, itemName);

            Kingdee.Erp.Base.Workflow.Client.WfClientManager mng = new Kingdee.Erp.Base.Workflow.Client.WfClientManager();
            Kingdee.Erp.Base.Workflow.Model.Process mProcess;
            try
            {
                mProcess = mng.Client.GetProcess(processId);
            }
            catch
            {
                ltscript.Text = "alert('" + HRResource.GetResource("解析工作流出错，可能原因是流程未定义完整，建议先发布流程再设置表单属性。", "009001026075") + "');close();";
                return;
            }

            // The checked option follows the item's value source. If the source is neither kind,
            // neither option is checked here. An item that is not an input control is then forced
            // to activity participant, and the system-reference option is disabled.
            if (item.ValueSource.IsActivityParticipant())
            {
                this.ActivityParticipant.Checked = true;
            }
            else if (item.ValueSource.IsSystemRef())
            {
                this.SystemDataRef.Checked = true;
            }

            if (!item.IsInputControl())
            {
                this.ActivityParticipant.Checked = true;
                this.SystemDataRef.Enabled = false;
            }

            ListItem readerItem, editorItem, sysEditorItem;
            // Each activity other than the start and end activity whose start mode is not Manual
            // gets one entry, valued by its id, in each of the three lists, in the same order.
            // Index i therefore names the same activity in all three lists, which
            // SaveAsActivityParticipant relies on when it pairs readerList with editorList by
            // index. Read selection is always restored, but edit selection is restored only in the
            // list that matches the checked option.
            foreach (Kingdee.Erp.Base.Workflow.Model.Activity act in mProcess.Activities)
            {
                if (act != mProcess.StartActivity && act != mProcess.EndActivity)
                {
                    if (act.StartMode != Kingdee.Erp.Base.Workflow.Model.AutomationMode.Manual)
                    {
                        readerItem = new ListItem(act.Name, act.Id);
                        editorItem = new ListItem(act.Name, act.Id);
                        sysEditorItem = new ListItem(act.Name, act.Id);

                        readerItem.Selected = item.IsAllowRead(new Guid(act.Id));
                        this.readerList.Items.Add(readerItem);
                        if (this.ActivityParticipant.Checked)
                        {
                            editorItem.Selected = item.IsAllowEdit(new Guid(act.Id));
                        }

                        this.editorList.Items.Add(editorItem);
                        if (this.SystemDataRef.Checked)
                        {
                            sysEditorItem.Selected = item.IsAllowEdit(new Guid(act.Id));
                        }

                        this.editorListSys.Items.Add(sysEditorItem);
                    }
                }
            }
            // The radio values are the strings "False" for the allow-empty entry and "True" for
            // the must-fill entry. Because the two Selected conditions are complementary, exactly
            // one entry is selected, so the fallback below only matters if neither was. For
            // example, an item with AllowNull true selects the "False" entry, and on save the
            // comparison with "false" turns it back into AllowNull true.
            string itemOne = HRResource.GetResource("允许不填", "009001026070");
            ListItem allowEmptyItem = new ListItem(itemOne, ((false)).ToString());

            if (item.AllowNull)
            {
                allowEmptyItem.Selected = true;
            }
            this.AllowNull.Items.Add(allowEmptyItem);

            string itemTwo = HRResource.GetResource("必须填写", "009001026071");
            ListItem mustFillItem = new ListItem(itemTwo, ((true)).ToString());
            if (!item.AllowNull)
            {
                mustFillItem.Selected = true;
            }
            this.AllowNull.Items.Add(mustFillItem);
            if ((this.AllowNull.SelectedItem == null) && (this.AllowNull.Items.Count > 0))
            {
                this.AllowNull.SelectedIndex = 0;
            }

            // Data types are bound with Name as text and Value as value, and the item's current
            // type is preselected by the string form of its value.
            this.DataType.DataSource = FormItemImputDataType.List();
            this.DataType.DataTextField = "Name";
            this.DataType.DataValueField = "Value";
            this.DataType.DataBind();
            WebUtils.SetListControlSelectedItem(this.DataType, item.IuputDataType.Value.ToString());

            SystemDataRefManager.Instance.List();

            //绑定参照物
            this.ddlInputMode.DataSource = SystemDataTreeManager.Instance.List();
            // Picks the localized name column for the input-mode list and fills the reference
            // text. Types 1–13 and 16 or above show the name of the SystemDataRefManager entry
            // indexed by the type, type 14 shows the stored SystemText, and type 15 does so only
            // in the default culture. Zero or negative types leave the text empty.
            switch (CultureName.ToLower())
            {
                case "en":
                    this.ddlInputMode.DataTextField = "Name_EN";
                    if ((item.SystemRefType > 0 && item.SystemRefType < 14) || (item.SystemRefType >= 16))
                    {
                        this.txtSystemRef.Text = SystemDataRefManager.Instance[item.SystemRefType].Name_EN;
                    }
                    else
                    if (item.SystemRefType == 14)
                    {
                        this.txtSystemRef.Text = item.SystemText;
                    }
                    break;
                case "zh-cht":
                    this.ddlInputMode.DataTextField = "Name_CHT";
                    if ((item.SystemRefType > 0 && item.SystemRefType < 14) || (item.SystemRefType >= 16))
                    {
                        txtSystemRef.Text = SystemDataRefManager.Instance[item.SystemRefType].Name_CHT;
                    }
                    else
                    if (item.SystemRefType == 14)
                    {
                        txtSystemRef.Text = item.SystemText;
                    }
                    break;
                default:
                    this.ddlInputMode.DataTextField = "Name";
                    if ((item.SystemRefType > 0 && item.SystemRefType < 14) || (item.SystemRefType >= 16))
                    {
                        txtSystemRef.Text = SystemDataRefManager.Instance[item.SystemRefType].Name;
                    }
                    else if (item.SystemRefType == 14)
                    {
                        txtSystemRef.Text = item.SystemText;
                    }
                    else if (item.SystemRefType == 15)
                    {
                        txtSystemRef.Text = item.SystemText;
                    }
                    break;
            }
            // For types 14, 15 and 100 the text is replaced by SystemText whatever the culture
            // branch did. For example, type 100 is first looked up by index 100 in the manager and
            // is then overwritten here. The hidden fields receive the table field, input mode and
            // ref flag that SaveAsSystemRef reads back.
            if (item.SystemRefType == 14 || item.SystemRefType == 15 || (item.SystemRefType == 100))
            {
                this.txtSystemRef.Text = item.SystemText;
                this.hdRefTableField.Value = item.SystemTableField;
                this.hdRefRef.Value = item.InputMode.ToString();
                this.hdRefFlag.Value = item.RefFlag.ToString();
            }
            // hdRefType stays empty unless the stored type is positive; the confirm handler
            // compares this string with "13" and "15".
            if (item.SystemRefType > 0)
            {
                this.hdRefType.Value = item.SystemRefType.ToString();
            }

            this.ddlInputMode.DataValueField = "Index";
            this.ddlInputMode.DataBind();
            WebUtils.SetListControlSelectedItem(this.ddlInputMode, item.InputMode.ToString());
            // The blank first entry is inserted after binding, so selecting it means no key data;
            // both save methods map an empty value to Guid.Empty.
            ArrayList lst = ProcessFormKeyData.List(processId);
            this.ProcessKeyData.DataSource = lst;

            switch (CultureName.ToLower())
            {
                case "en":
                    this.ProcessKeyData.DataTextField = "Name_EN";
                    break;
                case "zh-cht":
                    this.ProcessKeyData.DataTextField = "Name_CHT";
                    break;
                default:
                    this.ProcessKeyData.DataTextField = "Name";
                    break;
            }

            this.ProcessKeyData.DataValueField = "ID";
            this.ProcessKeyData.DataBind();
            this.ProcessKeyData.Items.Insert(0, new ListItem(string.Empty, string.Empty));
            WebUtils.SetListControlSelectedItem(this.ProcessKeyData, item.KeyDataID.ToString());

            // Only key data of type BILLKEYAGG become reference objects, and their text uses the
            // same culture choice as the other lists.
            foreach (ProcessFormKeyData keyData in lst)
            {
                if (keyData.DataType == Kingdee.ERP.HRMS.Base.Workflow.DataType.BILLKEYAGG)
                {
                    string name;
                    switch (CultureName.ToLower())
                    {
                        case "en":
                            name = keyData.Name_EN;
                            break;
                        case "zh-cht":
                            name = keyData.Name_CHT;
                            break;
                        default:
                            name = keyData.Name;
                            break;
                    }
                    this.ddlSystemRefObject.Items.Add(new ListItem(name, keyData.ID.ToString()));
                }
            }

            string serviceId = Request["ServiceId"].ToLower();
            // Fixed entries are placed before the bound items: a localized entry valued Guid.Empty
            // at index 0, one default reference at index 1 for either of two service ids, and then
            // a blank entry. For the first service id the order is the first entry, the vacation
            // reference, the blank entry, and then the BILLKEYAGG items. Both the first and the
            // blank entry save as Guid.Empty.
            this.ddlSystemRefObject.Items.Insert(0, new ListItem(HRResource.GetResource("流程发起人", "009001024483"), Guid.Empty.ToString()));
            bool addone = false;
            if (serviceId == "e868ebfa-3527-46dd-90e3-1b19b05f4bea")
            {
                this.ddlSystemRefObject.Items.Insert(1, new ListItem(HRResource.GetResource("请假表信息", "009001026072"),DefaultDataRef.VacationRefID.ToString()));
                addone = true;

            }
            else if (serviceId == "3da11c5d-f378-45da-b27a-7fd587dfa266")
            {
                this.ddlSystemRefObject.Items.Insert(1, new ListItem(HRResource.GetResource("借调调出表信息", "009001026077"), DefaultDataRef.TransferOutRefID.ToString()));
                addone = true;
            }
            this.ddlSystemRefObject.Items.Insert(addone ? 2 : 1, new ListItem(string.Empty, string.Empty));
            WebUtils.SetListControlSelectedItem(this.ddlSystemRefObject, item.SystemRefObject.ToString());
        }

        /// <summary>
        /// InitializeComponent runs on every request, including postbacks, so the click and Load
        /// handlers are attached and the button texts are set each time.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }


        private void InitializeComponent()
        {
            ImageButton1.Click += new EventHandler(ImageButton1_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            this.btnCancel.Text = HRResource.GetResource("取消", "009001024330");
            this.ImageButton1.Text = HRResource.GetResource("确定", "009001024329");
        }

        /// <summary>
        /// Builds parallel arrays indexed like the lists: the activity id and edit flag from
        /// editorList, and the read flag from readerList at the same index. Only input controls get
        /// actors, allow-null, input mode and key data. The input data type is saved for any item,
        /// and afterwards the window is closed by script.
        /// </summary>
        private void SaveAsActivityParticipant(FormItem item)
        {
            int iCount = editorList.Items.Count;
            Guid[] actIDs = new Guid[iCount];
            bool[] editStates = new bool[iCount];
            bool[] readStates = new bool[iCount];

            for (int i = 0; i < editorList.Items.Count; i++)
            {
                actIDs[i] = new Guid(editorList.Items[i].Value);
                editStates[i] = editorList.Items[i].Selected;
                readStates[i] = readerList.Items[i].Selected;
            }

            if (item.IsInputControl())//表单可输入项
            {
                FormItemType ItemType = (FormItemType)item.FormItemType;
                // The selected radio value is parsed as it stands, so the must-fill entry gives
                // true here.
                bool bAllowNull = bool.Parse(this.AllowNull.SelectedItem.Value);
                int inputMode = int.Parse(this.ddlInputMode.SelectedItem.Value);
                Guid refObjectID = this.ProcessKeyData.SelectedItem.Value == string.Empty ? Guid.Empty : new Guid(this.ProcessKeyData.SelectedItem.Value);

                // For the two multi-id item types, the same settings are applied to every item in
                // the control's group, not just to the edited one.
                if (ItemType == FormItemType.KDTEXTFIELDMoreID || ItemType == FormItemType.INPUTAREAMoreID)
                {

                    FormItemCollection AllInputControlItem = HtmlInputControlFactory.Instance.GetInputControlGroup(item as HtmlInputControl);
                    for (int i = 0; i < AllInputControlItem.Count; i++)
                    {
                        FormItemFactory.Instance.AddActor(AllInputControlItem[i], actIDs, readStates, editStates, bAllowNull, inputMode, 0);
                        FormItemFactory.Instance.SetProcessKeyData(AllInputControlItem[i], refObjectID);
                    }
                }
                else
                {
                    FormItemFactory.Instance.AddActor(item, actIDs, readStates, editStates,  bAllowNull, inputMode,  0);
                    FormItemFactory.Instance.SetProcessKeyData(item, refObjectID);
                }

            }
            // The data type is saved even when the item is not an input control.
            FormItemImputDataType asDataType = FormItemImputDataType.GetInstance(int.Parse(this.DataType.SelectedItem.Value));
            FormItemFactory.Instance.SetImputDataType(item, asDataType);
            Message.Text = HRResource.GetResource("操作成功!", "009001026073");
            ltscript.Text = " window.close();";
        }
        /// <summary>
        /// Every activity in editorListSys is given read access. Edit access is granted only when
        /// hdSysModify is "1", and then only to the selected activities. AddActor runs for any
        /// item, with allow-null false and with the input mode and ref flag parsed from the hidden
        /// fields.
        /// </summary>
        private void SaveAsSystemRef(FormItem item)
        {
            int iCount = editorListSys.Items.Count;
            Guid[] actIDs = new Guid[iCount];
            bool[] editStates = new bool[iCount];
            bool[] readStates = new bool[iCount];

            for (int i = 0; i < iCount; i++)
            {
                actIDs[i] = new Guid(editorListSys.Items[i].Value);
                editStates[i] = hdSysModify.Value == "1" ? editorListSys.Items[i].Selected : false;
                readStates[i] = true;
            }
            FormItemFactory.Instance.AddActor(item, actIDs, readStates, editStates, false, int.Parse(hdRefRef.Value), int.Parse(hdRefFlag.Value));
            if (item.IsInputControl())//表单可输入项
            {
                FormItemType ItemType = (FormItemType)item.FormItemType;
                bool.Parse(this.AllowNull.SelectedItem.Value);

                // An empty value maps to Guid.Empty, the same id the first fixed entry already
                // carries.
                Guid refObjectID = this.ddlSystemRefObject.SelectedItem.Value == string.Empty ? Guid.Empty : new Guid(this.ddlSystemRefObject.SelectedItem.Value);
                // The reference text, the table field and the system reference are stored only for
                // select controls and base-property items. The table field is cleared for every
                // type except 14 and 100.
                if (ItemType == FormItemType.SELECTCONTROLID || ItemType == FormItemType.KDBASEPROPERTYID)
                {

                    item.SystemText = txtSystemRef.Text;
                    if (hdRefType.Value == "14" || (hdRefType.Value == "100"))//自定义输入
                    {
                        item.SystemTableField = hdRefTableField.Value;
                    }
                    else
                    {
                        item.SystemTableField = "";
                    }
                    FormItemFactory.Instance.SetSystemRef(item, int.Parse(hdRefType.Value), refObjectID);
                }

            }
            // Key data comes from ProcessKeyData in this mode as well and is saved for any item
            // type.
            Guid keyDataID = this.ProcessKeyData.SelectedItem.Value == string.Empty ? Guid.Empty : new Guid(this.ProcessKeyData.SelectedItem.Value);

            FormItemFactory.Instance.SetProcessKeyData(item, keyDataID);
            Message.Text = HRResource.GetResource("操作成功!", "009001026073");
            ltscript.Text = " window.close();";

        }
        private void ImageButton1_Click(object sender, System.EventArgs e)
        {
            string processId = this.ProcessId.Value;
            string itemName = this.FormItemName.Value;

            if (processId == null)
                throw new Exception("processId is null!");
            if (itemName == null)
                throw new Exception("controlName is null!");

            bool isSysFW;
            bool hdRefTypeIs13;

            // Reference object and reference type must agree in both directions for two pairs: the
            // vacation reference with type "13", and the transfer-out reference with type "15".
            // For example, choosing the vacation object while the type is "14" shows the second
            // message and saves nothing. The two flags are reused for the second pair.
            if (this.SystemDataRef.Checked)
            {
                isSysFW = (this.ddlSystemRefObject.SelectedValue == Kingdee.ERP.HRMS.Base.Workflow.DefaultDataRef.VacationRefID.ToString());

                hdRefTypeIs13 = this.hdRefType.Value == "13";

                if (!isSysFW)
                {
                    if (hdRefTypeIs13)
                    {
                        this.Message.Text = HRResource.GetResource("系统信息引用设置为请假相关数据时,参照物必须是请假表信息！", "009001026074");
                        return;
                    }
                }
                if (isSysFW && !hdRefTypeIs13)
                {
                    this.Message.Text = HRResource.GetResource("参照物是请假表信息时,系统信息引用必须设置为请假相关数据！", "009001026076");
                    return;
                }
                // The second check repeats the same two-way test for the transfer-out reference
                // and type "15".
                isSysFW = (this.ddlSystemRefObject.SelectedValue == Kingdee.ERP.HRMS.Base.Workflow.DefaultDataRef.TransferOutRefID.ToString());

                hdRefTypeIs13 = this.hdRefType.Value == "15";

                if (!isSysFW)
                {
                    if (hdRefTypeIs13)
                    {
                        this.Message.Text = HRResource.GetResource("系统信息引用设置为借调调出相关数据时,参照物必须是借调调出表信息！", "009001026080");
                        return;
                    }
                }
                if (isSysFW && !hdRefTypeIs13)
                {
                    this.Message.Text = HRResource.GetResource("参照物是借调调出表信息时,系统信息引用必须设置为借调调出相关数据！", "009001026079");
                    return;
                }
            }

            // The item is reloaded on postback, and AllowNull is set from the radio value: the
            // "False" entry gives true. Each checked option's save method then runs; if neither
            // option is checked, no save method is called.
            Kingdee.Erp.Base.Workflow.Process process = new Kingdee.Erp.Base.Workflow.Process(this.ConnectionInfo, processId);
            FormItem item = Kingdee.ERP.HRMS.Form.FormItemFactory.Instance.GetFormItem(process.Form, itemName);
            item.AllowNull = this.AllowNull.SelectedValue.ToLower() == "false";
            if (this.SystemDataRef.Checked)
            {
                this.SaveAsSystemRef(item);
            }
            if (this.ActivityParticipant.Checked)
            {
                this.SaveAsActivityParticipant(item);
            }
        }
    }
}
