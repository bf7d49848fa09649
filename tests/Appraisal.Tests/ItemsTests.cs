using System;
using System.Data;
using System.Threading;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.Data;
using Xunit;

namespace Appraisal.Tests
{
    [Collection("Database")]
    public class ItemsTests
    {
        public ItemsTests()
        {
            string cs = Environment.GetEnvironmentVariable("HR_DB_CONNECTION");
            if (string.IsNullOrEmpty(cs))
                throw new InvalidOperationException("HR_DB_CONNECTION is not set: run the tests with scripts/test.sh, which starts the database.");
            Thread.SetData(Thread.GetNamedDataSlot("ConnectionString"), cs);
        }

        private static Guid NewItemType()
        {
            ItemType type = new ItemType();
            type.ID = Guid.NewGuid();
            type.Code = type.ID.ToString("N").Substring(0, 8);
            type.Name = "类别 " + type.Code;
            type.Save();
            return type.ID;
        }

        // As ItemCreate.aspx.SaveItemData creates a statistic item: a new field in the last business
        // completion data table, registered under the item type.
        private static Guid CreateItem(Guid typeId, string name, int code)
        {
            Guid tableId = ItemObj.getLastTableId("AP_ActualDetail");
            Assert.False(ItemObj.IsFullField(tableId, 255));
            Guid fieldId = Guid.NewGuid();
            TableField.CreateField(fieldId, tableId, name, ItemObj.getNewField(), "nvarchar", 50, "", true, 0, code, "说明");
            ItemObj item = new ItemObj();
            item.ID = Guid.NewGuid();
            item.FieldID = fieldId;
            item.ItemTypeID = typeId;
            item.Save();
            return item.ID;
        }

        // ItemCreate, ItemDetail, ItemModify and ItemDrop: an item is created, listed under its type,
        // found by code, widened, and dropped with its column.
        [Fact]
        public void A_statistic_item_is_created_listed_modified_and_dropped()
        {
            Guid typeId = NewItemType();
            int code = new Random().Next(100000, 999999);
            string name = "销售额 " + code;
            Guid itemId = CreateItem(typeId, name, code);

            Assert.True(ItemObj.IsExistItem(code.ToString(), "AP_ActualDetail"));
            Assert.True(ItemObj.IsExistItemName(name, "AP_ActualDetail"));
            DataRow listed = ItemType.GetItemList(typeId).Rows[0];
            Assert.Equal(itemId, (Guid)listed["ID"]);
            Assert.Equal("字符型", ItemObj.DataTypeToCn(listed["DataType"].ToString()));

            DataRow field = ItemObj.GetItemById(itemId).Rows[0];
            ItemObj.UpdateField(name + "额", "AP_ActualDetail", field["sys_field_name_"].ToString(), "nvarchar", 80, 0, code, "改", (Guid)field["ID"]);
            field = ItemObj.GetItemById(itemId).Rows[0];
            Assert.Equal(name + "额", field["Name"]);
            Assert.Equal(80, DbUtils.GetInt32Value(field["DataLength"]));

            Assert.Equal("", ItemObj.GetReferenceName(itemId.ToString()));
            TableField.DropField(new Guid(ItemObj.GetFieldIdByItemIds(itemId.ToString())));
            ItemObj.DelItemByIds(itemId.ToString());
            Assert.Empty(ItemType.GetItemList(typeId).Rows);
            Assert.False(ItemObj.IsExistItem(code.ToString(), "AP_ActualDetail"));
        }

        // ClientGetData.AddSubiItem adds items to a business type; BusiItemDrop disables them
        // (ActualDetailAdd1 then no longer offers them) and refuses to delete one with data; an item
        // in a business type cannot be dropped (ItemDrop).
        [Fact]
        public void A_business_type_takes_items_which_can_be_disabled_and_are_kept_while_referenced()
        {
            Guid typeId = NewItemType();
            int code = new Random().Next(100000, 999999);
            Guid itemId = CreateItem(typeId, "回款 " + code, code);
            BusiType busiType = new BusiType();
            busiType.ID = Guid.NewGuid();
            busiType.Name = "业务 " + code;
            busiType.ObjType = 1;
            busiType.Save();

            foreach (DataRow row in BusiItem.GetItemByItemId(itemId + ",").Rows)
            {
                Assert.False(BusiItem.IsExistItemId((Guid)row["ItemID"], busiType.ID));
                BusiItem item = new BusiItem();
                item.ID = Guid.NewGuid();
                item.TableName = row["TableName"].ToString();
                item.BusiTypeID = busiType.ID;
                item.IsForbid = 0;
                item.ItemID = (Guid)row["ItemID"];
                item.Save();
            }
            Assert.True(BusiItem.IsExistItemId(itemId, busiType.ID));
            Assert.Equal("回款 " + code, ItemObj.GetReferenceName(itemId.ToString()));
            string busiItemId = BusiItem.GetItemByTypeId(busiType.ID).Rows[0]["ID"].ToString();
            Assert.Single(ItemObj.GetAllField(busiType.ID, 0));

            BusiItem.DelBusiItemByIds(busiItemId, "2", busiType.ID.ToString());
            Assert.Empty(BusiItem.GetItemByTypeId(busiType.ID).Rows);
            Assert.Single(BusiItem.GetAllItemByTypeId(busiType.ID).Rows);

            DataRow item0 = BusiItem.GetAllItemByTypeId(busiType.ID).Rows[0];
            Assert.Equal("", BusiItem.IsReference(busiItemId));
            Guid detailId = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO AP_ActualDetail (ID, EmpID, BusiTypeID) VALUES (?, ?, ?)", DbUtils.MakeGuidInParam("ID", detailId),
                DbUtils.MakeGuidInParam("EmpID", Guid.NewGuid()), DbUtils.MakeGuidInParam("BusiTypeID", busiType.ID));
            DbUtils.RunCommand("UPDATE " + item0["TableName"] + " SET " + item0["SysName"] + " = '12' WHERE ID = ?", DbUtils.MakeGuidInParam("ID", detailId));
            Assert.Equal("回款 " + code, BusiItem.IsReference(busiItemId));
        }

        // ClientGetData.AddEmpUnit adds employees to a business type; EmployeeUnitSelect then no
        // longer offers them, BusiEmployeeDetail lists them and EmployeeUnitDel disables or deletes them.
        [Fact]
        public void A_business_type_takes_employees_offered_once()
        {
            Guid employeeId = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO HM_Employees (EM_ID, Code, Name, Status) VALUES (?, ?, '林立', 1)", DbUtils.MakeGuidInParam("EM_ID", employeeId),
                DbUtils.MakeNVarCharInParam("Code", employeeId.ToString("N").Substring(0, 10), 80));
            BusiType busiType = new BusiType();
            busiType.ID = Guid.NewGuid();
            busiType.Name = "业务 " + busiType.ID.ToString("N").Substring(0, 6);
            busiType.ObjType = 1;
            busiType.Save();

            Assert.Contains(employeeId, Ids(BusiTypeObject.GetItem(0, 1, busiType.ID.ToString(), null), "Id"));
            BusiTypeObject added = new BusiTypeObject();
            added.ID = Guid.NewGuid();
            added.ObjID = employeeId;
            added.BusiTypeID = busiType.ID;
            added.IsForbid = 0;
            added.Save();
            Assert.True(BusiTypeObject.IsExistItemId(employeeId, busiType.ID));
            Assert.DoesNotContain(employeeId, Ids(BusiTypeObject.GetItem(0, 1, busiType.ID.ToString(), null), "Id"));
            Assert.Equal("林立", BusiTypeObject.getNameByIds(added.ID + ",", 1));

            BusiTypeObject.DelBusiTypeObjectByIds(added.ID.ToString(), "2", busiType.ID);
            Assert.Equal(1, DbUtils.GetInt32Value(BusiTypeObject.GetItemByTypeId(busiType.ID, 1, null).Rows[0]["IsForbid"]));
            Assert.Equal("", BusiTypeObject.IsReference(added.ID.ToString(), busiType.ID));
            BusiTypeObject.DelBusiTypeObjectByIds(added.ID.ToString(), "1", busiType.ID);
            Assert.Empty(BusiTypeObject.GetItemByTypeId(busiType.ID, 1, null).Rows);
        }

        // ObjectiveParament.aspx lists a form scheme's items in the user's language;
        // PeriodGroupObjectiveList and AppraisalEvaluate read one item type by its code; a copied
        // scheme (ClientGetData.InsertItemByTypeID) takes the old type's items.
        [Fact]
        public void A_form_schemes_items_are_read_by_type_and_language_and_copied()
        {
            APConfigureItemScheme scheme = new APConfigureItemScheme();
            scheme.ID = Guid.NewGuid();
            scheme.Name = "评估表 " + scheme.ID.ToString("N").Substring(0, 6);
            scheme.SettingType = (int)SettingTypes.Synergy;
            scheme.Save();
            Guid blocks = NewConfigType(scheme.ID, (int)ConfigItemType.KHZDYKHB, "内容块");
            Guid content = NewConfigType(scheme.ID, (int)ConfigItemType.KHNR, "考核内容");
            NewConfigItem(blocks, "ViewConfirmBlock", "面谈确认", 1, 0);
            NewConfigItem(content, "ObjectiveContent", "目标内容", 1, 1);
            NewConfigItem(content, "ObjectiveComment", "目标描述", 2, 0);

            DataTable all = new APConfigureItemObjective().GetItemInfoData(scheme.ID, "en");
            Assert.Equal(3, all.Rows.Count);
            Assert.Equal("ObjectiveContent EN", all.Select("FRefFieldName = 'ObjectiveContent'")[0]["FItemName"]);
            DataTable objective = new APConfigureItemObjective().GetItemInfoData(scheme.ID, 2);
            Assert.Equal(new[] { "ObjectiveContent", "ObjectiveComment" }, new[] { objective.Rows[0]["FRefFieldName"], objective.Rows[1]["FRefFieldName"] });
            Assert.Single(new APConfigureItemObjective().GetDisplayItemInfoData(scheme.ID, "zh-cn").Rows);

            Guid copy = Guid.NewGuid();
            APConfigureItemType copied = new APConfigureItemType();
            copied.ID = copy;
            copied.SchemeID = scheme.ID;
            copied.Code = 9;
            copied.Name = "复制";
            copied.Save();
            new APConfigureItemObjective().InsertItemByTypeId(copy, content);
            Assert.Equal(2, new APConfigureItemObjective().GetItemInfoDataByTypeId(copy).Rows.Count);
            Assert.Equal(2, new APConfigureItemObjective().GetItemInfoDataByTypeId(content).Rows.Count);

            new APConfigureItemScheme(scheme.ID).Delete(); // ObjectiveSolutionDrop.aspx
            Assert.Empty(new APConfigureItemObjective().GetItemInfoData(scheme.ID, "").Rows);
        }

        private static Guid NewConfigType(Guid schemeId, int code, string name)
        {
            APConfigureItemType type = new APConfigureItemType();
            type.ID = Guid.NewGuid();
            type.SchemeID = schemeId;
            type.Code = code;
            type.Name = name;
            type.Save();
            return type.ID;
        }

        private static void NewConfigItem(Guid typeId, string field, string name, int sequence, int isDisplay)
        {
            APConfigureItemObjective item = new APConfigureItemObjective();
            item.Id = Guid.NewGuid();
            item.ItemTypeId = typeId;
            item.RefFieldName = field;
            item.Sequence = sequence;
            item.Name = name;
            item.Name_En = field + " EN";
            item.DefinedName = name;
            item.IsDisplay = isDisplay;
            item.SaveItem();
        }

        // APTalkRecord.aspx: the interview form's parts as the page filters them, and a record
        // saved by the performer, then found again for the performer and gather period.
        [Fact]
        public void An_interview_record_form_shows_its_parts_and_keeps_the_record()
        {
            APConfigureItemTalkRecordCollection form = APConfigureItemTalkRecordCollection.GetItemCollection(new Guid("CCF767B0-13FE-4D9F-8992-FA08F4652748"), false);
            Assert.Equal(7, form.FiltrateItemCollection(new Guid("1E00DC1C-CF93-47C8-9485-9C3CEDF6E9DC")).Count);
            Assert.Equal(4, form.FiltrateItemCollection(new Guid("BE24B833-4BDA-4D75-934D-4C910BF4C116")).Count);
            Assert.NotNull(APConfigureItemTalkRecord.GetItemInstance(form, new Guid("AFCD8ECB-5DAA-4AC9-AA65-A9BC90110758")));

            Guid performer = Guid.NewGuid(), gatherPeriod = Guid.NewGuid();
            Assert.Null(TalkingRecord.GetTalkingRecord(performer, gatherPeriod));
            TalkingRecord record = new TalkingRecord();
            record.ID = Guid.NewGuid();
            record.PerformerID = performer;
            record.GatherPeriodId = gatherPeriod;
            record.Shortcoming = "进度控制";
            record.SelfSign = "林立";
            record.SelfSignDate = DateTime.Now;
            record.SeniorSignDate = DateTime.MinValue;
            record.Modifier = performer;
            record.ModifiedTime = DateTime.Now;
            record.Save();

            TalkingRecord read = TalkingRecord.GetTalkingRecord(performer, gatherPeriod);
            Assert.Equal("进度控制", read.Shortcoming);
            Assert.Equal(DateTime.MinValue, read.SeniorSignDate);
            Assert.Equal(DateTime.Today, read.SelfSignDate.Date);
        }

        private static System.Collections.Generic.List<Guid> Ids(DataTable table, string column)
        {
            System.Collections.Generic.List<Guid> ids = new System.Collections.Generic.List<Guid>();
            foreach (DataRow row in table.Rows)
                ids.Add((Guid)row[column]);
            return ids;
        }
    }
}
