-- The reserve types (后备类别) that ReserveManage/EmployeeList chooses in the F7 page (SelectType=pubcode with the category as its
-- parameter) and lists its talents by (HR_MothballManpower.FTypeID, which MothballManpowerDB and F7Reserved join to
-- HR_Base_PublicCode). No page of the tree makes public codes; 推断: the category, its two types and their IDs.
insert into HR_Base_PublicCodeCategory (FID, FName) values ('F7A1B2C3-0081-4E00-8000-000000000100', '后备类别') on conflict (FID) do nothing;
insert into HR_Base_PublicCode (FID, FCategoryTypeID, FNumber, FName, FIndex) values
  ('F7A1B2C3-0081-4E00-8000-000000000101', 'F7A1B2C3-0081-4E00-8000-000000000100', '01', '后备干部', 1),
  ('F7A1B2C3-0081-4E00-8000-000000000102', 'F7A1B2C3-0081-4E00-8000-000000000100', '02', '后备专业人才', 2)
  on conflict (FID) do nothing;
