-- Organisation jobs (move, quash): the human-resource pool that a quashed unit's employees go to
-- (PositionPlan inserts "employee, position" in this column order).
create table if not exists HM_EmployeePool (EM_ID uuid not null, PositionID uuid);
-- Organisation chart schemes (OrgViewSave/OrgViewList/SVGFrame/DropOrgView): columns from the pages (inferred, 推断);
-- FType 0 organisation chart, 1 management chart; FContent the chart's SVG; FSeq keeps the order of creation.
create table if not exists ORG_OrgView (FID varchar(50) primary key, FNumber varchar(50), FName varchar(200), FLevel int,
  FDescription varchar(1000), FColor int, FCreateDate timestamp, FCreatorID varchar(50), FType int default 0,
  FIsShowPrincipal int default 0, FContent text, FSeq serial);
