using System;

namespace Kingdee.ERP.HRMS.BusinessFacade.ReportSystem
{
    public partial class ReportXmlDoc
    {
        /// <summary>
        /// Returns an XML fragment of condition options and picker settings for report filters in
        /// the given language. There is no single root element, so a caller must wrap or append the
        /// fragment inside an enclosing element before parsing it. Each language block carries the
        /// same element names, so an element added to one block must be added to all three, or that
        /// condition is missing in the other languages.
        /// </summary>
        private string GetConditionString(string language)
        {
            // A null language throws here. Only the exact codes below (ignoring case) pick a
            // branch; any other value, including an empty string, falls through to the Simplified
            // Chinese text after the switch.
            switch (language.ToLower())
            {
                // "en" selects English. The comparison is made after ToLower, so "EN" and "En"
                // also land here.
                case "en":
                    // The Select_* elements give an option's value and its display text. In the
                    // status, pass and attendance lists, the value is the displayed word itself,
                    // so a filter built from these options compares against language-specific
                    // words. For example, an English user picks "Ongoing" and a Traditional
                    // Chinese user picks "進行中". ScoreGrade ("000" to "003"), SendDown,
                    // MarridStatus, Health and IsDefaultSingletonValue instead use the same codes
                    // in every language, so only their text is translated. In this block, IsPass
                    // "Unpassed" shows "Not Passed", so value and text differ for that one option.
                    // The *Tree elements give a picker page url, a dialog title and a window
                    // feature string. Ampersands in the urls are written as &amp; because the text
                    // is XML; parsing it yields plain '&' query separators. The urls, InParam
                    // values and feature strings are the same in all three blocks; only the titles
                    // change.
                    return @"
							<Select_NoteStatus value=""Not Started"" text=""Not Started"" ></Select_NoteStatus>
							<Select_NoteStatus value=""Ongoing"" text=""Ongoing"" ></Select_NoteStatus>
							<Select_NoteStatus value=""Completed"" text=""Completed"" ></Select_NoteStatus>
							
							<Select_ActivityStatus value=""Not Submitted"" text=""Not Submitted"" ></Select_ActivityStatus>
							<Select_ActivityStatus value=""Approving"" text=""Approving"" ></Select_ActivityStatus>
							<Select_ActivityStatus value=""Passed"" text=""Passed"" ></Select_ActivityStatus>
							<Select_ActivityStatus value=""Unpassed"" text=""Unpassed"" ></Select_ActivityStatus>
							<Select_ActivityStatus value=""Started"" text=""Started"" ></Select_ActivityStatus>
							<Select_ActivityStatus value=""Ended"" text=""Ended"" ></Select_ActivityStatus>
							
							<Select_IsPass value=""Passed"" text=""Passed"" ></Select_IsPass>
							<Select_IsPass value=""Unpassed"" text=""Not Passed"" ></Select_IsPass>
		
							<Select_ScoreGrade value=""000"" text=""excellent""></Select_ScoreGrade>
							<Select_ScoreGrade value=""001"" text=""well""></Select_ScoreGrade>
							<Select_ScoreGrade value=""002"" text=""eligible""></Select_ScoreGrade>
							<Select_ScoreGrade value=""003"" text=""disqualification""></Select_ScoreGrade>

							<Select_IsAttended value=""Yes"" text=""Yes"" ></Select_IsAttended>
							<Select_IsAttended value=""No"" text=""No"" ></Select_IsAttended>	
				
							<ClassTypeTree url=""Public/F7Select.aspx?SelectType=classtype&amp;AllowMultiSelect=false&amp;CustomRootItemData=KD01&amp;InParam=d2ee548f-2598-4007-bb8c-17f1badcf344&amp;displayField=Description&amp;xmlpath=../XMLF7/F7ClassTypeXML.xml&amp;showlevel=3"" title=""Course Nature"" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes""></ClassTypeTree>
							<TrainTypeTree url=""Public/F7Select.aspx?SelectType=traintype&amp;AllowMultiSelect=false&amp;CustomRootItemData=KD01&amp;InParam=6CAFD403-E4FF-4369-B6B2-88151C509438&amp;displayField=Description&amp;xmlpath=../XMLF7/F7TrainTypeXML.xml&amp;showlevel=3"" title=""Training Type"" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes""></TrainTypeTree>

							<Select_SendDown value=""1"" text=""Male""></Select_SendDown>
							<Select_SendDown value=""2"" text=""Female""></Select_SendDown>
							<Select_SendDown value=""9"" text=""Unsure""></Select_SendDown>
							<Select_MarridStatus value=""1"" text=""Unmarried""></Select_MarridStatus>
							<Select_MarridStatus value=""2"" text=""Married""></Select_MarridStatus>
							<Select_MarridStatus value=""3"" text=""Divorced""></Select_MarridStatus>
							<Select_MarridStatus value=""9"" text=""Other""></Select_MarridStatus>
							<Select_Health value=""1"" text=""Healthy Or Well""></Select_Health>
							<Select_Health value=""2"" text=""Generic Or Weak""></Select_Health>
							<Select_Health value=""3"" text=""Sick""></Select_Health>
							<Select_Health value=""4"" text=""Malformed""></Select_Health>
							<Select_Health value=""5"" text=""Deformed""></Select_Health>
							<Select_IsDefaultSingletonValue value=""0"" text=""No""></Select_IsDefaultSingletonValue>
							<Select_IsDefaultSingletonValue value=""1"" text=""Yes""></Select_IsDefaultSingletonValue>
								
							<NationTree url=""Trees/NationNewTree.aspx"" title=""Clan Tree"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></NationTree>			
							<PositionTree url=""Public/F7Select.aspx?SelectType=position&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PositionXML.xml"" title=""Position Tree"" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes;scroll:no""></PositionTree>
							<UnitTree url=""Public/F7Select.aspx?SelectType=orgunit&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7OrgUnitXML.xml"" title=""Unit Tree"" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes;scroll:no""></UnitTree>								
							<WorkTypeTree url=""Public/F7Select.aspx?SelectType=HM_EM_WorkType&amp;AllowMultiSelect=false&amp;CustomRootItemData=KD01&amp;InParam=&amp;displayField=Name&amp;xmlpath=&amp;showlevel=3"" title=""Employee Type Tree"" feature=""dialogWidth:700px;dialogHeight:500px;center:yes;help:no;resizable:yes;status:no;scroll:no""></WorkTypeTree>
							<GradeTree url=""Public/F7Select.aspx?SelectType=grade&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7JobGradeXML.xml"" title=""Rank Tree"" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes;scroll:no""></GradeTree>
							<JobTree url=""Public/F7Select.aspx?SelectType=job&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7JobXML.xml"" title=""Job Tree"" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes;scroll:no""></JobTree>
							<JobCategoryTree url=""Public/F7Select.aspx?SelectType=jobcategory&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7JobCategoryXML.xml"" title=""Job Type Tree"" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes;scroll:no""></JobCategoryTree>							
							<DiplomaDegreeTree url=""Trees/DiplomaDegreeTree.aspx"" title=""Education Information Tree"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></DiplomaDegreeTree>
							<BloodTypeTree url=""Trees/BloodTypeTree.aspx"" title=""Blood Group Type Tree"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></BloodTypeTree>
							<SpecialityTree url=""Trees/SpecialityNewTree.aspx"" title=""Professional Title Tree"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></SpecialityTree>
							<SpecialityLevelTree url=""Trees/SpecialityLevelTree.aspx"" title=""Professional Title Level Tree"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></SpecialityLevelTree>
							<SpecialityCategoryTree url=""Trees/SpecialityCategoryTree.aspx"" title=""Professional Title Type Tree"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></SpecialityCategoryTree>
							<UnitLevelTree url=""Trees/UnitLevelTree.aspx"" title=""Organization Level Tree"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></UnitLevelTree>
							<RetireTypeTree url=""Trees/RetireTypeTree.aspx"" title=""Retirements Type Tree"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></RetireTypeTree>
							<DimissionTypeTree url=""Trees/DimissionTypeTree.aspx"" title=""Resignation Type Tree"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></DimissionTypeTree>
							<FireTypeTree url=""Trees/FireTypeTree.aspx"" title=""Dismissal Type Tree"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></FireTypeTree>
							<ContractCategoryTree url=""Trees/ContractCategoryTree.aspx"" title=""Contract Category Tree"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></ContractCategoryTree>
							<PositionTypeTree url=""Public/F7Select.aspx?SelectType=pubcode&amp;AllowMultiSelect=false&amp;ShowLevel=3&amp;CustomRootItemData=KD01&amp;TableXml=&amp;InParam=173191B1-9F19-4FCB-A38C-D262567E5E6F&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PublicCodeXML.xml"" title=""Position Type"" feature=""dialogWidth:798px;dialogHeight:550px;status:no;resizable:yes;scroll:no""></PositionTypeTree>
							<CostCenterTree url=""Public/F7Select.aspx?SelectType=pubcode&amp;AllowMultiSelect=false&amp;CustomRootItemData=KD01&amp;TableXml=&amp;InParam=6E533FFF-9B79-435B-BFF9-5D60E80BFEB5&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PublicCodeXML.xml"" title=""Cost Center Tree"" feature=""dialogWidth:700px;dialogHeight:500px;center:yes;help:no;resizable:yes;status:no;scroll:no""></CostCenterTree>
							";

                // "zh-cht" selects Traditional Chinese and is compared after lowering, like "en".
                case "zh-cht":
                    // This block holds the same elements as the English block, though
                    // IsDefaultSingletonValue sits before the tree pickers rather than after
                    // Health. Code that reads elements by name is unaffected by the order. Code
                    // that relies on the position of elements would see a different sequence in
                    // each language.
                    return @"
							<Select_NoteStatus value=""未開始"" text=""未開始"" ></Select_NoteStatus>
							<Select_NoteStatus value=""進行中"" text=""進行中"" ></Select_NoteStatus>
							<Select_NoteStatus value=""已完成"" text=""已完成"" ></Select_NoteStatus>
							
							<Select_ActivityStatus value=""未提交"" text=""未提交"" ></Select_ActivityStatus>
							<Select_ActivityStatus value=""審批中"" text=""審批中"" ></Select_ActivityStatus>
							<Select_ActivityStatus value=""已通過"" text=""已通過"" ></Select_ActivityStatus>
							<Select_ActivityStatus value=""未通過"" text=""未通過"" ></Select_ActivityStatus>
							<Select_ActivityStatus value=""已開始"" text=""已開始"" ></Select_ActivityStatus>
							<Select_ActivityStatus value=""已結束"" text=""已結束"" ></Select_ActivityStatus>
							
							<Select_IsPass value=""通過"" text=""通過"" ></Select_IsPass>
							<Select_IsPass value=""未通過"" text=""未通過"" ></Select_IsPass>		
							
							<Select_ScoreGrade value=""000"" text=""優秀""></Select_ScoreGrade>
							<Select_ScoreGrade value=""001"" text=""良好""></Select_ScoreGrade>
							<Select_ScoreGrade value=""002"" text=""合格""></Select_ScoreGrade>
							<Select_ScoreGrade value=""003"" text=""不合格""></Select_ScoreGrade>

							<Select_IsAttended value=""是"" text=""是"" ></Select_IsAttended>
							<Select_IsAttended value=""否"" text=""否"" ></Select_IsAttended>
							<Select_IsDefaultSingletonValue value=""0"" text=""否""></Select_IsDefaultSingletonValue>
							<Select_IsDefaultSingletonValue value=""1"" text=""是""></Select_IsDefaultSingletonValue>	

							<ClassTypeTree url=""Public/F7Select.aspx?SelectType=classtype&amp;AllowMultiSelect=false&amp;CustomRootItemData=KD01&amp;InParam=d2ee548f-2598-4007-bb8c-17f1badcf344&amp;displayField=Description&amp;xmlpath=../XMLF7/F7ClassTypeXML.xml&amp;showlevel=3"" title=""課程性質"" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes""></ClassTypeTree>
							<TrainTypeTree url=""Public/F7Select.aspx?SelectType=traintype&amp;AllowMultiSelect=false&amp;CustomRootItemData=KD01&amp;InParam=6CAFD403-E4FF-4369-B6B2-88151C509438&amp;displayField=Description&amp;xmlpath=../XMLF7/F7TrainTypeXML.xml&amp;showlevel=3"" title=""培訓類別"" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes""></TrainTypeTree>

							<Select_SendDown value=""1"" text=""男性""></Select_SendDown>
							<Select_SendDown value=""2"" text=""女性""></Select_SendDown>
							<Select_SendDown value=""9"" text=""未說明""></Select_SendDown>
							<Select_MarridStatus value=""1"" text=""未婚""></Select_MarridStatus>
							<Select_MarridStatus value=""2"" text=""已婚""></Select_MarridStatus>
							<Select_MarridStatus value=""3"" text=""離婚""></Select_MarridStatus>
							<Select_MarridStatus value=""9"" text=""其他""></Select_MarridStatus>
							<Select_Health value=""1"" text=""健康或良好""></Select_Health>
							<Select_Health value=""2"" text=""一般或較弱""></Select_Health>
							<Select_Health value=""3"" text=""有病""></Select_Health>
							<Select_Health value=""4"" text=""有生理缺陷""></Select_Health>
							<Select_Health value=""5"" text=""殘廢""></Select_Health>
								
							<NationTree url=""Trees/NationNewTree.aspx"" title=""民族樹"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></NationTree>			
							<PositionTree url=""Public/F7Select.aspx?SelectType=position&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PositionXML.xml"" title=""職位樹"" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes;scroll:no""></PositionTree>
							<UnitTree url=""Public/F7Select.aspx?SelectType=orgunit&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7OrgUnitXML.xml"" title=""組織單元樹"" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes;scroll:no""></UnitTree>								
							<WorkTypeTree url=""Public/F7Select.aspx?SelectType=HM_EM_WorkType&amp;AllowMultiSelect=false&amp;CustomRootItemData=KD01&amp;InParam=&amp;displayField=Name&amp;xmlpath=&amp;showlevel=3"" title=""員工類別樹"" feature=""dialogWidth:700px;dialogHeight:500px;center:yes;help:no;resizable:yes;status:no;scroll:no""></WorkTypeTree>
							<GradeTree url=""Public/F7Select.aspx?SelectType=grade&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7JobGradeXML.xml"" title=""職等樹"" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes;scroll:no""></GradeTree>
							<JobTree url=""Public/F7Select.aspx?SelectType=job&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7JobXML.xml"" title=""職務樹"" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes;scroll:no""></JobTree>
							<JobCategoryTree url=""Public/F7Select.aspx?SelectType=jobcategory&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7JobCategoryXML.xml"" title=""職務類型樹"" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes;scroll:no""></JobCategoryTree>
							<DiplomaDegreeTree url=""Trees/DiplomaDegreeTree.aspx"" title=""學歷樹"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></DiplomaDegreeTree>
							<BloodTypeTree url=""Trees/BloodTypeTree.aspx"" title=""血型樹"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></BloodTypeTree>
							<SpecialityTree url=""Trees/SpecialityNewTree.aspx"" title=""職稱樹"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></SpecialityTree>
							<SpecialityLevelTree url=""Trees/SpecialityLevelTree.aspx"" title=""職稱級別樹"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></SpecialityLevelTree>
							<SpecialityCategoryTree url=""Trees/SpecialityCategoryTree.aspx"" title=""職稱類型樹"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></SpecialityCategoryTree>
							<UnitLevelTree url=""Trees/UnitLevelTree.aspx"" title=""組織級別樹"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></UnitLevelTree>
							<RetireTypeTree url=""Trees/RetireTypeTree.aspx"" title=""離退類別樹"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></RetireTypeTree>
							<DimissionTypeTree url=""Trees/DimissionTypeTree.aspx"" title=""辭職類別樹"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></DimissionTypeTree>
							<FireTypeTree url=""Trees/FireTypeTree.aspx"" title=""辭退類別樹"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></FireTypeTree>
							<ContractCategoryTree url=""Trees/ContractCategoryTree.aspx"" title=""合同類別"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></ContractCategoryTree>
							<PositionTypeTree url=""Public/F7Select.aspx?SelectType=pubcode&amp;AllowMultiSelect=false&amp;ShowLevel=3&amp;CustomRootItemData=KD01&amp;TableXml=&amp;InParam=173191B1-9F19-4FCB-A38C-D262567E5E6F&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PublicCodeXML.xml"" title=""職位分類屬性"" feature=""dialogWidth:798px;dialogHeight:550px;status:no;resizable:yes;scroll:no""></PositionTypeTree>
							<CostCenterTree url=""Public/F7Select.aspx?SelectType=pubcode&amp;AllowMultiSelect=false&amp;CustomRootItemData=KD01&amp;TableXml=&amp;InParam=6E533FFF-9B79-435B-BFF9-5D60E80BFEB5&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PublicCodeXML.xml"" title=""成本中心"" feature=""dialogWidth:700px;dialogHeight:500px;center:yes;help:no;resizable:yes;status:no;scroll:no""></CostCenterTree>
							";

            }
            // Simplified Chinese is the fallback for every language code not matched above, so an
            // unrecognised or mistyped code still gets a complete option set rather than an empty
            // one. The elements and their order match the Traditional Chinese block. Only the
            // script of the value and text attributes and of the titles differs, apart from
            // MarridStatus "9", which uses a different word for "other".
            return @"
							<Select_NoteStatus value=""未开始"" text=""未开始"" ></Select_NoteStatus>
							<Select_NoteStatus value=""进行中"" text=""进行中"" ></Select_NoteStatus>
							<Select_NoteStatus value=""已完成"" text=""已完成"" ></Select_NoteStatus>
							
							<Select_ActivityStatus value=""未提交"" text=""未提交"" ></Select_ActivityStatus>
							<Select_ActivityStatus value=""审批中"" text=""审批中"" ></Select_ActivityStatus>
							<Select_ActivityStatus value=""已通过"" text=""已通过"" ></Select_ActivityStatus>
							<Select_ActivityStatus value=""未通过"" text=""未通过"" ></Select_ActivityStatus>
							<Select_ActivityStatus value=""已开始"" text=""已开始"" ></Select_ActivityStatus>
							<Select_ActivityStatus value=""已结束"" text=""已结束"" ></Select_ActivityStatus>
							
							<Select_IsPass value=""通过"" text=""通过"" ></Select_IsPass>
							<Select_IsPass value=""未通过"" text=""未通过"" ></Select_IsPass>
		
							<Select_ScoreGrade value=""000"" text=""优秀""></Select_ScoreGrade>
							<Select_ScoreGrade value=""001"" text=""良好""></Select_ScoreGrade>
							<Select_ScoreGrade value=""002"" text=""合格""></Select_ScoreGrade>
							<Select_ScoreGrade value=""003"" text=""不合格""></Select_ScoreGrade>
			

							<Select_IsAttended value=""是"" text=""是"" ></Select_IsAttended>
							<Select_IsAttended value=""否"" text=""否"" ></Select_IsAttended>	
							<Select_IsDefaultSingletonValue value=""0"" text=""否""></Select_IsDefaultSingletonValue>
							<Select_IsDefaultSingletonValue value=""1"" text=""是""></Select_IsDefaultSingletonValue>

							<ClassTypeTree url=""Public/F7Select.aspx?SelectType=classtype&amp;AllowMultiSelect=false&amp;CustomRootItemData=KD01&amp;InParam=d2ee548f-2598-4007-bb8c-17f1badcf344&amp;displayField=Description&amp;xmlpath=../XMLF7/F7ClassTypeXML.xml&amp;showlevel=3"" title=""课程性质"" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes""></ClassTypeTree>
							<TrainTypeTree url=""Public/F7Select.aspx?SelectType=traintype&amp;AllowMultiSelect=false&amp;CustomRootItemData=KD01&amp;InParam=6CAFD403-E4FF-4369-B6B2-88151C509438&amp;displayField=Description&amp;xmlpath=../XMLF7/F7TrainTypeXML.xml&amp;showlevel=3"" title=""培训类别"" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes""></TrainTypeTree>
							
							<Select_SendDown value=""1"" text=""男性""></Select_SendDown>
							<Select_SendDown value=""2"" text=""女性""></Select_SendDown>
							<Select_SendDown value=""9"" text=""未说明""></Select_SendDown>
							<Select_MarridStatus value=""1"" text=""未婚""></Select_MarridStatus>
							<Select_MarridStatus value=""2"" text=""已婚""></Select_MarridStatus>
							<Select_MarridStatus value=""3"" text=""离婚""></Select_MarridStatus>
							<Select_MarridStatus value=""9"" text=""其它""></Select_MarridStatus>
							<Select_Health value=""1"" text=""健康或良好""></Select_Health>
							<Select_Health value=""2"" text=""一般或较弱""></Select_Health>
							<Select_Health value=""3"" text=""有病""></Select_Health>
							<Select_Health value=""4"" text=""有生理缺陷""></Select_Health>
							<Select_Health value=""5"" text=""残废""></Select_Health>
								
							<NationTree url=""Trees/NationNewTree.aspx"" title=""民族树"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></NationTree>			
							<PositionTree url=""Public/F7Select.aspx?SelectType=position&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PositionXML.xml"" title=""职位树"" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes;scroll:no""></PositionTree>
							<UnitTree url=""Public/F7Select.aspx?SelectType=orgunit&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7OrgUnitXML.xml"" title=""组织单元树"" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes;scroll:no""></UnitTree>								
							<WorkTypeTree url=""Public/F7Select.aspx?SelectType=HM_EM_WorkType&amp;AllowMultiSelect=false&amp;CustomRootItemData=KD01&amp;InParam=&amp;displayField=Name&amp;xmlpath=&amp;showlevel=3"" title=""员工类别树"" feature=""dialogWidth:700px;dialogHeight:500px;center:yes;help:no;resizable:yes;status:no;scroll:no""></WorkTypeTree>
							<GradeTree url=""Public/F7Select.aspx?SelectType=grade&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7JobGradeXML.xml"" title=""职等树"" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes;scroll:no""></GradeTree>
							<JobTree url=""Public/F7Select.aspx?SelectType=job&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7JobXML.xml"" title=""职务树"" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes;scroll:no""></JobTree>
							<JobCategoryTree url=""Public/F7Select.aspx?SelectType=jobcategory&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7JobCategoryXML.xml"" title=""职务类型树"" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes;scroll:no""></JobCategoryTree>
							<DiplomaDegreeTree url=""Trees/DiplomaDegreeTree.aspx"" title=""学历树"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></DiplomaDegreeTree>
							<BloodTypeTree url=""Trees/BloodTypeTree.aspx"" title=""血型树"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></BloodTypeTree>
							<SpecialityTree url=""Trees/SpecialityNewTree.aspx"" title=""职称树"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></SpecialityTree>
							<SpecialityLevelTree url=""Trees/SpecialityLevelTree.aspx"" title=""职称级别树"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></SpecialityLevelTree>
							<SpecialityCategoryTree url=""Trees/SpecialityCategoryTree.aspx"" title=""职称类型树"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></SpecialityCategoryTree>
							<UnitLevelTree url=""Trees/UnitLevelTree.aspx"" title=""组织级别树"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></UnitLevelTree>
							<RetireTypeTree url=""Trees/RetireTypeTree.aspx"" title=""离退类别树"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></RetireTypeTree>
							<DimissionTypeTree url=""Trees/DimissionTypeTree.aspx"" title=""辞职类别树"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></DimissionTypeTree>
							<FireTypeTree url=""Trees/FireTypeTree.aspx"" title=""辞退类别树"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></FireTypeTree>
							<ContractCategoryTree url=""Trees/ContractCategoryTree.aspx"" title=""合同类别"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></ContractCategoryTree>
                            <PositionTypeTree url=""Public/F7Select.aspx?SelectType=pubcode&amp;AllowMultiSelect=false&amp;ShowLevel=3&amp;CustomRootItemData=KD01&amp;TableXml=&amp;InParam=173191B1-9F19-4FCB-A38C-D262567E5E6F&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PublicCodeXML.xml"" title=""职位分类属性"" feature=""dialogWidth:798px;dialogHeight:550px;status:no;resizable:yes;scroll:no""></PositionTypeTree>
							<CostCenterTree url=""Public/F7Select.aspx?SelectType=pubcode&amp;AllowMultiSelect=false&amp;CustomRootItemData=KD01&amp;TableXml=&amp;InParam=6E533FFF-9B79-435B-BFF9-5D60E80BFEB5&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PublicCodeXML.xml"" title=""成本中心"" feature=""dialogWidth:700px;dialogHeight:500px;center:yes;help:no;resizable:yes;status:no;scroll:no""></CostCenterTree>
							";
        }
    }
}
