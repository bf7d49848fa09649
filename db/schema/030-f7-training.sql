-- The F7 picks of a course's 课程性质 and 培训类别 (TRManage/TrainClassEdit, TrainActivityClassEdit, EmpTrainNoteEdit
-- hdClassTypeId/hdTrainTypeId): F7ClassType (classtype) and F7TrainType (traintype) search the base-data items of the
-- class given as the pick's parameter, the classes that the given report filters pass as InParam (d2ee548f… for
-- classtype, 6CAFD403… for traintype); the pages name the chosen ID through the code tables HR_TR_Code_ClassType and
-- HR_TR_Code_TrainType. 推断: the two classes, and their items as the code tables' rows under the same IDs.
insert into HR_Base_ItemClass (FItemClassID, FNumber, FName) values
  ('D2EE548F-2598-4007-BB8C-17F1BADCF344', 'ClassType', '课程性质'),
  ('6CAFD403-E4FF-4369-B6B2-88151C509438', 'TrainType', '培训类别')
  on conflict (FItemClassID) do nothing;
insert into HR_Base_Item (FItemID, FItemClassID, FNumber, FName)
  select ID, 'D2EE548F-2598-4007-BB8C-17F1BADCF344'::uuid, Code, Description from HR_TR_Code_ClassType
  union all select ID, '6CAFD403-E4FF-4369-B6B2-88151C509438'::uuid, Code, Description from HR_TR_Code_TrainType
  on conflict (FItemID) do nothing;
