/*
 * Converts a pay-item maintenance scheme's groups to an XML string and reads that XML back into a
 * scheme. GetSchemeXml builds a schemeConfig root containing a paItemGroups element. Each
 * paItemGroup in it carries groupID and groupName attributes and a groupMembers list of
 * groupMember elements with itemID, sequence and allowNull attributes. SetSchemeMemberInfo finds
 * the same groups with an XPath query and rebuilds the group list, replacing the built-in group
 * names with localized resource strings. The writing and reading halves share no state and depend
 * only on matching element and attribute names.
 */
using Kingdee.K3.HR.Common.Resource;
using Kingdee.K3.HR.ServerCommon;
using System;
using System.Collections.Generic;
using System.Xml;
using Kingdee.K3.HR.Common.Model.DynamicMaintainScheme;
using Kingdee.K3.HR.Common.Model.PAMaintainScheme;

namespace Kingdee.K3.HR.DataAccess
{
    /// <summary>
    /// 薪酬项目XML维护类
    /// </summary>
    public class PAItemXMLMaintain : IXMLMaintain
    {
        #region 生成XML
        /// <summary>
        /// 根据数据生成XML串
        /// </summary>
        /// <param name="schemeInfo">维护方案信息</param>
        /// <returns>维护方案生成的XML字符串</returns>
        public string GetSchemeXml(SchemeInfo schemeInfo)
        {
            //构造XML文档
            XmlDocument xmlDoc = new XmlDocument();
            XmlElement eleScheme = xmlDoc.CreateElement("schemeConfig");

            //把薪酬项目的维护信息附加到XML中
            eleScheme.AppendChild(ConvertToXmlElement(schemeInfo.PAItemSchemeGroupList, xmlDoc));

            //将薪酬项目维护信息附加到XML文档根节点中
            xmlDoc.AppendChild(eleScheme);

            // No XML declaration was added, so the returned string starts directly with the
            // schemeConfig element.
            return xmlDoc.InnerXml;
        }

        /// <summary>
        /// 将薪酬项目分组列表转换为XML元素
        /// </summary>
        /// <param name="paItemSchemeGroupList">薪酬项目分组列表</param>
        /// <param name="xmlDoc">XML文档对象</param>
        /// <returns>分组的XML元素</returns>
        private XmlElement ConvertToXmlElement(List<PAItemSchemeGroup> paItemSchemeGroupList, XmlDocument xmlDoc)
        {
            // The group list must not be null, because the foreach would throw. An empty list
            // produces an empty paItemGroups element.
            XmlElement eleGroups = xmlDoc.CreateElement("paItemGroups");
            XmlElement eleGroup = null;
            XmlElement eleMembers = null;
            XmlElement eleMember = null;
            foreach (PAItemSchemeGroup group in paItemSchemeGroupList)
            {
                eleGroup = xmlDoc.CreateElement("paItemGroup");
                // The Guid is written in its default hyphenated form, which the Guid constructor
                // used when reading parses back.
                eleGroup.SetAttribute("groupID", group.GroupID.ToString());

                // GroupName must be non-null, because ToString is called on it.
                eleGroup.SetAttribute("groupName", group.GroupName.ToString());
                eleMembers = xmlDoc.CreateElement("groupMembers");
                foreach (PAItemSchemeDetail item in group.PAItemSchemeDetailList)
                {
                    eleMember = xmlDoc.CreateElement("groupMember");
                    eleMember.SetAttribute("itemID", item.ItemID.ToString());

                    eleMember.SetAttribute("sequence", item.Sequence.ToString());
                    // A bool writes as "True" or "False", which bool.Parse accepts when the XML is
                    // read back.
                    eleMember.SetAttribute("allowNull", item.AllowNull.ToString());
                    eleMembers.AppendChild(eleMember);
                }
                eleGroup.AppendChild(eleMembers);
                eleGroups.AppendChild(eleGroup);
            }
            return eleGroups;
        }
        #endregion

        #region 解析XML
        /// <summary>
        /// 从XmlDocument中解析出薪酬方案对象信息
        /// </summary> 
        /// <param name="xmlDoc">XML文档对象</param>
        /// <param name="schemeInfo">方案对象信息</param>
        public void SetSchemeMemberInfo(XmlDocument xmlDoc, ref SchemeInfo schemeInfo)
        {

            // The descendant axis from the document node finds schemeConfig at any depth. When no
            // group matches, schemeInfo keeps its existing group list instead of having it
            // cleared.
            XmlNodeList nodeList = xmlDoc.SelectNodes("descendant::schemeConfig/paItemGroups/paItemGroup");
            if (nodeList != null && nodeList.Count > 0)
            {
                schemeInfo.PAItemSchemeGroupList = GetPAItemSchemeGroupList(nodeList);
            }
        }

        /// <summary>
        /// 获取薪酬项目分类信息
        /// </summary>
        /// <param name="paItemGroupList">薪酬项目分类列表</param>
        /// <returns>薪酬项目分类列表</returns>
        private List<PAItemSchemeGroup> GetPAItemSchemeGroupList(XmlNodeList paItemGroupList)
        {
            List<PAItemSchemeGroup> paItemSchemeGroupList = new List<PAItemSchemeGroup>();

            if (paItemGroupList != null && paItemGroupList.Count > 0)
            {
                PAItemSchemeGroup paItemSchemeGroup;
                foreach (XmlNode nodeGroup in paItemGroupList)
                {
                    paItemSchemeGroup = new PAItemSchemeGroup();
                    // groupID must be present and hold valid Guid text. Otherwise the attribute
                    // lookup or the Guid constructor throws.
                    paItemSchemeGroup.GroupID = new Guid(nodeGroup.Attributes["groupID"].Value);
                    paItemSchemeGroup.GroupName = nodeGroup.Attributes["groupName"].Value;
                    // The two built-in groups may be stored under their simplified Chinese,
                    // traditional Chinese or English name. Any of these is replaced with the
                    // current resource string, so a scheme saved in one language shows in another.
                    // Other names are kept as stored.
                    switch (paItemSchemeGroup.GroupName)
                    {
                        case "基本工资项目类":
                        case "基本工資項目類":
                        case "Basic Salary Items Category":
                            paItemSchemeGroup.GroupName = ResManager.LoadKDString("基本工资项目类", "005045052376", ResourceProxy.Language, SubSystemType.HR, new object[0]);
                            break;
                        case "一般工资项目":
                        case "一般工資專案":
                        case "Common Salary Items":
                            paItemSchemeGroup.GroupName = ResManager.LoadKDString("一般工资项目", "005045053312", SubSystemType.HR, new object[0]);
                            break;
                        default:
                            break;
                    }
                    PAItemSchemeDetail paItemSchemeDetail = null;
                    // A group with no groupMembers element yields an empty node list, so the group
                    // is kept with no details.
                    XmlNodeList nodeMembers = nodeGroup.SelectNodes("groupMembers/groupMember");
                    foreach (XmlNode nodeMember in nodeMembers)
                    {
                        paItemSchemeDetail = new PAItemSchemeDetail();
                        // itemID and sequence are required. A missing attribute throws
                        // NullReferenceException, and non-numeric text throws FormatException.
                        paItemSchemeDetail.ItemID = Convert.ToInt32(nodeMember.Attributes["itemID"].Value);
                        paItemSchemeDetail.Sequence = Convert.ToInt32(nodeMember.Attributes["sequence"].Value);
                        // allowNull is optional. When it is absent, the detail keeps the value a
                        // new PAItemSchemeDetail starts with.
                        if (null != nodeMember.Attributes["allowNull"])
                        {
                            paItemSchemeDetail.AllowNull = bool.Parse(nodeMember.Attributes["allowNull"].Value);
                        }
                        paItemSchemeGroup.PAItemSchemeDetailList.Add(paItemSchemeDetail);
                    }
                    paItemSchemeGroupList.Add(paItemSchemeGroup);
                }
            }
            return paItemSchemeGroupList;
        }   
        #endregion
    }
}
