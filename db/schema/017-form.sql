-- The forms of the processes (Kingdee.ERP.HRMS.Form, FormManage pages): a form uploaded as HTML (CreateForm) is kept as
-- items, in Sequence order under their parent; t_Wf_DefProcess.FormId binds a process to its form. The columns are
-- those of 020's ProcessUpgrade SQL; Frm_Forms.Name/Description/Layout and the system-reference columns of
-- Frm_FormItems (SystemRefType ... RefFlag) are inferred from FormFactory.CreateForm and InputControlEdit.
create table if not exists Frm_Forms (ID uuid primary key, Name varchar(100), Description varchar(500), Layout text);
-- Type_: 1 container, 7 text (Frm_Literals), 14 text area, 15 list, 19 text box (FormItemType; 019's ServiceDB.CheckForm takes
-- 14, 15, 19, 23, 24 for inputs). DataSourceType: empty not set yet (CheckForm), 1 filled by the activities' participants,
-- 2 system reference. InputDataType: 0 text, 1 number, 2 date.
create table if not exists Frm_FormItems (Id uuid primary key, FormId uuid, Type_ int, ParentId uuid, Sequence int,
  Name varchar(50), Layout varchar(500), Description varchar(500), DataSourceType int, AllowNull int default 1,
  InputDataType int default 0, KeyDataID uuid, InputMode int default 0, IsAllowModify int default 0,
  SystemRefType int default 0, SystemRefObject uuid, SystemText varchar(200), SystemTableField varchar(200),
  RefFlag int default 0);
create table if not exists Frm_Literals (Id uuid primary key, Text text);
create table if not exists Frm_HtmlControls (Id uuid primary key, Disabled int default 0, Style varchar(500), TagName varchar(50));
create table if not exists Frm_HtmlInputControls (Id uuid primary key, InputType varchar(50), InputValue text, InputName varchar(100));
create table if not exists Frm_HtmlInputTexts (Id uuid primary key, MaxLength int, ControlSize int, InputValue text);
-- Which activities may read and fill in an item (InputControlEdit, FormItemFactory.AddActor).
create table if not exists Frm_FormItemActivities (FormItemId uuid, ActivityId uuid, AllowRead int default 0,
  AllowEdit int default 0);
