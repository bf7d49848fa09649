using System;
using Kingdee.ERP.HRMS.SystemFrameworks;

namespace Kingdee.ERP.HRMS.BusinessFacade.SLSystem
{
    public partial class SLFilterXml
    {
        /// <summary>
        /// Returns an XML fragment of filter choices and picker dialogs for the given language. It
        /// has no single root element: the top-level elements sit side by side, so the fragment
        /// only parses once it is placed inside an enclosing element. The three returned strings
        /// share the same element names, attribute names and codes, and differ only in display
        /// text. An element or code added to one branch has to be added to the other two, or that
        /// choice will be missing for users of the other languages.
        /// </summary>
        private string GetConditionString(string language)
        {
            // A null language throws here before any branch is reached. Matching happens after
            // lowercasing, so "EN" and "zh-CHT" select the same branches as "en" and "zh-cht".
            // Only these two exact strings are matched. Values such as "en-us", "zh-tw" or an
            // empty string fall through to the simplified Chinese fragment below. ToLower uses the
            // current culture, so the two keys are kept to plain ASCII letters and a hyphen.
            switch (language.ToLower())
            {
                // English fragment. For the note, activity, pass and attendance lists, the value
                // is the same as the English display text. A value stored or posted under this
                // language will not equal the Chinese value for the same choice. For example,
                // "Passed" here pairs with a different string in the other two fragments. The
                // grade, gender, marital, health, yes/no default and status lists use numeric
                // codes instead, and those codes are the same in every language.
                case "en":
                    #region
                    // This is a verbatim string, so each doubled quote becomes one quote in the
                    // XML. Inside the url attributes, "&amp;" is needed because a bare ampersand
                    // is not well-formed XML in an attribute; after parsing, it reads as a plain
                    // "&" in the query string. Each dialog's size and options are carried in its
                    // feature attribute, for example "dialogWidth:700px;dialogHeight:500px". The
                    // three pub-code pickers all open the same selector page and differ only in
                    // their InParam value, so that value must stay identical across the three
                    // languages. Select_ScoreGrade codes run from "000" to "003" as zero-padded
                    // strings, and Select_SLStatus uses 4, 5 and 6. Gender and marital status both
                    // use 9 as the catch-all code.
                    return @"
							<Select_NoteStatus value=""Not Started"" text=""Not Started"" ></Select_NoteStatus>
							<Select_NoteStatus value=""Ongoing"" text=""Ongoing"" ></Select_NoteStatus>
							<Select_NoteStatus value=""Completed"" text=""Completed"" ></Select_NoteStatus>
							
							<Select_ActivityStatus value=""Not Submitted"" text=""Not Submitted"" ></Select_ActivityStatus>
							<Select_ActivityStatus value=""Approving"" text=""Approving"" ></Select_ActivityStatus>
							<Select_ActivityStatus value=""Passed"" text=""Passed"" ></Select_ActivityStatus>
							<Select_ActivityStatus value=""Not Passed"" text=""Not Passed"" ></Select_ActivityStatus>
							<Select_ActivityStatus value=""Started"" text=""Started"" ></Select_ActivityStatus>
							<Select_ActivityStatus value=""Completed"" text=""Completed"" ></Select_ActivityStatus>
							
							<Select_IsPass value=""Passed"" text=""Passed"" ></Select_IsPass>
							<Select_IsPass value=""Not Passed"" text=""Not Passed"" ></Select_IsPass>
		
							<Select_ScoreGrade value=""000"" text=""excellent""></Select_ScoreGrade>
							<Select_ScoreGrade value=""001"" text=""well""></Select_ScoreGrade>
							<Select_ScoreGrade value=""002"" text=""eligible""></Select_ScoreGrade>
							<Select_ScoreGrade value=""003"" text=""disqualification""></Select_ScoreGrade>

							<Select_IsAttended value=""Yes"" text=""Yes"" ></Select_IsAttended>
							<Select_IsAttended value=""No"" text=""No"" ></Select_IsAttended>	
				
							<ClassTypeTree url=""Public/F7Select.aspx?SelectType=classtype&amp;AllowMultiSelect=false&amp;CustomRootItemData=KD01&amp;InParam=&amp;displayField=Description&amp;xmlpath=../XMLF7/F7ClassTypeXML.xml&amp;showlevel=3"" title=""Course Nature"" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes""></ClassTypeTree>
							<TrainTypeTree url=""Public/F7Select.aspx?SelectType=traintype&amp;AllowMultiSelect=false&amp;CustomRootItemData=KD01&amp;InParam=&amp;displayField=Description&amp;xmlpath=../XMLF7/F7TrainTypeXML.xml&amp;showlevel=3"" title=""Training Type"" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes""></TrainTypeTree>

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
							<Select_SLStatus value=""4"" text=""Disable""></Select_SLStatus>
							<Select_SLStatus value=""5"" text=""Enable""></Select_SLStatus>
							<Select_SLStatus value=""6"" text=""Prohibit""></Select_SLStatus>
								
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
							<PositionTypeTree url=""Public/F7Select.aspx?SelectType=pubcode&amp;AllowMultiSelect=false&amp;ShowLevel=3&amp;CustomRootItemData=KD01&amp;TableXml=&amp;InParam=173191B1-9F19-4FCB-A38C-D262567E5E6F&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PublicCodeXML.xml"" title=""Position Type"" feature=""dialogWidth:798px;dialogHeight:550px;status:no;resizable:yes;scroll:no""></PositionTypeTree>
							<ChangeTypeTree url=""Public/F7Select.aspx?SelectType=pubcode&amp;AllowMultiSelect=false&amp;ShowLevel=3&amp;CustomRootItemData=KD01&amp;TableXml=&amp;InParam=FCEE6E36-E0FE-49D7-843B-06CE36917C39&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PublicCodeXML.xml"" title=""Salary Change Type"" feature=""dialogWidth:798px;dialogHeight:550px;status:no;resizable:yes;scroll:no""></ChangeTypeTree>
							<ChangeReasonTree url=""Public/F7Select.aspx?SelectType=pubcode&amp;AllowMultiSelect=false&amp;ShowLevel=3&amp;CustomRootItemData=KD01&amp;TableXml=&amp;InParam=64F4802C-3F47-432A-8627-753BD6EBB966&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PublicCodeXML.xml"" title=""Salary Change Reason"" feature=""dialogWidth:798px;dialogHeight:550px;status:no;resizable:yes;scroll:no""></ChangeReasonTree>

							";
                #endregion
                // Traditional Chinese fragment, chosen when the lowercased language is exactly
                // "zh-cht". As in the English branch, the status, pass and attendance lists use
                // the display text as the value, so those values are in traditional characters.
                // They differ from both the simplified and the English values for the same choice.
                // The coded lists keep the same codes as the other branches. This branch places
                // Select_IsDefaultSingletonValue next to the attendance list, and the URL, InParam
                // and feature strings match the English branch character for character.
                case "zh-cht":
                    #region
                    // The literal follows the same escaping rules as the English fragment: doubled
                    // quotes for attribute delimiters and "&amp;" between query parameters.
                    // Leading whitespace and line breaks become part of the returned text. They
                    // are harmless between elements, but anything inserted here must stay outside
                    // attribute values, or it would change the value itself.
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

							<ClassTypeTree url=""Public/F7Select.aspx?SelectType=classtype&amp;AllowMultiSelect=false&amp;CustomRootItemData=KD01&amp;InParam=&amp;displayField=Description&amp;xmlpath=../XMLF7/F7ClassTypeXML.xml&amp;showlevel=3"" title=""課程性質"" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes""></ClassTypeTree>
							<TrainTypeTree url=""Public/F7Select.aspx?SelectType=traintype&amp;AllowMultiSelect=false&amp;CustomRootItemData=KD01&amp;InParam=&amp;displayField=Description&amp;xmlpath=../XMLF7/F7TrainTypeXML.xml&amp;showlevel=3"" title=""培訓類別"" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes""></TrainTypeTree>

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
                            <Select_SLStatus value=""4"" text=""未啟用""></Select_SLStatus>
							<Select_SLStatus value=""5"" text=""啟用""></Select_SLStatus>
							<Select_SLStatus value=""6"" text=""禁用""></Select_SLStatus>
								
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
							<PositionTypeTree url=""Public/F7Select.aspx?SelectType=pubcode&amp;AllowMultiSelect=false&amp;ShowLevel=3&amp;CustomRootItemData=KD01&amp;TableXml=&amp;InParam=173191B1-9F19-4FCB-A38C-D262567E5E6F&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PublicCodeXML.xml"" title=""職位分類屬性"" feature=""dialogWidth:798px;dialogHeight:550px;status:no;resizable:yes;scroll:no""></PositionTypeTree>
							<ChangeTypeTree url=""Public/F7Select.aspx?SelectType=pubcode&amp;AllowMultiSelect=false&amp;ShowLevel=3&amp;CustomRootItemData=KD01&amp;TableXml=&amp;InParam=FCEE6E36-E0FE-49D7-843B-06CE36917C39&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PublicCodeXML.xml"" title=""變更類型"" feature=""dialogWidth:798px;dialogHeight:550px;status:no;resizable:yes;scroll:no""></ChangeTypeTree>
							<ChangeReasonTree url=""Public/F7Select.aspx?SelectType=pubcode&amp;AllowMultiSelect=false&amp;ShowLevel=3&amp;CustomRootItemData=KD01&amp;TableXml=&amp;InParam=64F4802C-3F47-432A-8627-753BD6EBB966&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PublicCodeXML.xml"" title=""變更原因"" feature=""dialogWidth:798px;dialogHeight:550px;status:no;resizable:yes;scroll:no""></ChangeReasonTree>

							";
                #endregion
            }
            // Fallback for every language not matched above, including null-free unknown codes,
            // regional variants like "en-us" and the empty string. All of these receive simplified
            // Chinese. Text-valued lists here use simplified characters, so a value saved under
            // this fragment matches neither the English nor the traditional Chinese value for the
            // same choice. Coded lists and every url, InParam and feature string are the same as
            // in the other two fragments.
            return
               @"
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

							<ClassTypeTree url=""Public/F7Select.aspx?SelectType=classtype&amp;AllowMultiSelect=false&amp;CustomRootItemData=KD01&amp;InParam=&amp;displayField=Description&amp;xmlpath=../XMLF7/F7ClassTypeXML.xml&amp;showlevel=3"" title=""课程性质"" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes""></ClassTypeTree>
							<TrainTypeTree url=""Public/F7Select.aspx?SelectType=traintype&amp;AllowMultiSelect=false&amp;CustomRootItemData=KD01&amp;InParam=&amp;displayField=Description&amp;xmlpath=../XMLF7/F7TrainTypeXML.xml&amp;showlevel=3"" title=""培训类别"" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes""></TrainTypeTree>
							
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
							<Select_SLStatus value=""4"" text=""未启用""></Select_SLStatus>
							<Select_SLStatus value=""5"" text=""启用""></Select_SLStatus>
							<Select_SLStatus value=""6"" text=""禁用""></Select_SLStatus>
								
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
							<PositionTypeTree url=""Public/F7Select.aspx?SelectType=pubcode&amp;AllowMultiSelect=false&amp;ShowLevel=3&amp;CustomRootItemData=KD01&amp;TableXml=&amp;InParam=173191B1-9F19-4FCB-A38C-D262567E5E6F&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PublicCodeXML.xml"" title=""职位分类属性"" feature=""dialogWidth:798px;dialogHeight:550px;status:no;resizable:yes;scroll:no""></PositionTypeTree>
							<ChangeTypeTree url=""Public/F7Select.aspx?SelectType=pubcode&amp;AllowMultiSelect=false&amp;ShowLevel=3&amp;CustomRootItemData=KD01&amp;TableXml=&amp;InParam=FCEE6E36-E0FE-49D7-843B-06CE36917C39&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PublicCodeXML.xml"" title=""变更类型"" feature=""dialogWidth:798px;dialogHeight:550px;status:no;resizable:yes;scroll:no""></ChangeTypeTree>
							<ChangeReasonTree url=""Public/F7Select.aspx?SelectType=pubcode&amp;AllowMultiSelect=false&amp;ShowLevel=3&amp;CustomRootItemData=KD01&amp;TableXml=&amp;InParam=64F4802C-3F47-432A-8627-753BD6EBB966&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PublicCodeXML.xml"" title=""变更原因"" feature=""dialogWidth:798px;dialogHeight:550px;status:no;resizable:yes;scroll:no""></ChangeReasonTree>
							";
        }
    }
}
