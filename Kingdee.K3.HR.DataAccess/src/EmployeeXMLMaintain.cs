/*
 * Converts an employee-style scheme between its SchemeInfo object form and a schemeConfig XML
 * string. GetSchemeXml builds the document by calling the three ConvertToXmlElement overloads for
 * display items, single groups and multi groups, then appends the layout fragment.
 * SetSchemeMemberInfo goes the other way: it selects each node set by path and hands it to the
 * matching Get...List parser. Every ID, sequence and flag is stored as attribute text and read
 * back with the matching parser, so both directions must keep the same element and attribute
 * names. Attributes added later (allowNull, and tableName and sequence on multi groups) are
 * optional when reading, so older XML still loads.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Kingdee.K3.HR.Common.Model;
using Kingdee.K3.HR.Common.Model.DynamicMaintainScheme;
using Kingdee.K3.HR.Common.Resource;

namespace Kingdee.K3.HR.DataAccess
{
    /// <summary>
    /// 员工方案，XML处理类
    /// </summary>
    public class EmployeeXMLMaintain : IXMLMaintain 
    {
        #region IXMLMaintain接口实现

        /// <summary>
        /// 转化为员工方案的xml
        /// </summary>
        /// <param name="schemeInfo"></param>
        /// <returns></returns>
        public string GetSchemeXml(SchemeInfo schemeInfo)
        {
            // One document creates every element, including those built by the overloads below,
            // because XmlDocument rejects nodes created by a different document in AppendChild.
            XmlDocument schemeXmlDoc = new XmlDocument();

            XmlElement elementRoot = schemeXmlDoc.CreateElement("schemeConfig");

            XmlElement elementLayoutSetting = schemeXmlDoc.CreateElement("LayoutSetting");
            // The InnerXml setter parses the stored layout string as markup rather than escaping
            // it, so LayoutSetting must be a well-formed XML fragment or an XmlException is thrown
            // here; SetSchemeMemberInfo reads it back unchanged through InnerXml.
            elementLayoutSetting.InnerXml = schemeInfo.LayoutSetting;

            // Child order is displayItems, singleGroups, multiGroups, then LayoutSetting; the
            // reader finds each part by path, so parsing does not depend on this order.
            elementRoot.AppendChild(ConvertToXmlElement(schemeInfo.SchemeDisplayItemList, schemeXmlDoc));
            elementRoot.AppendChild(ConvertToXmlElement(schemeInfo.SchemeSingleGroupList, schemeXmlDoc));
            elementRoot.AppendChild(ConvertToXmlElement(schemeInfo.SchemeMultiGroupList, schemeXmlDoc));            
            elementRoot.AppendChild(elementLayoutSetting);
            schemeXmlDoc.AppendChild(elementRoot);
            // The root becomes the document element only here; InnerXml then yields the whole tree
            // as one string with no XML declaration.
            return schemeXmlDoc.InnerXml;
        }

        /// <summary>
        /// 根据方案XML，获取方案机构
        /// </summary>
        /// <param name="xmlDoc"></param>
        public void SetSchemeMemberInfo(XmlDocument xmlDoc, ref SchemeInfo schemeInfo)
        {
            // The descendant axis finds schemeConfig at any depth, so the same paths work whether
            // or not it is the document element.
            XmlNodeList displayItems = xmlDoc.SelectNodes("descendant::schemeConfig/displayItems/displayItem");
            // A list is replaced only when at least one node is found; with none, whatever the
            // SchemeInfo already held is kept, such as the values of a fresh object.
            if (displayItems != null && displayItems.Count > 0)
            {
                schemeInfo.SchemeDisplayItemList = GetDisplayItemList(displayItems);
            }

            XmlNodeList multiGroupList = xmlDoc.SelectNodes("descendant::schemeConfig/multiGroups/multiGroup");
            if (multiGroupList != null && multiGroupList.Count > 0)
            {
                schemeInfo.SchemeMultiGroupList = GetSchemeMultiGroupList(multiGroupList);
            }

            XmlNodeList singleGroupList = xmlDoc.SelectNodes("descendant::schemeConfig/singleGroups/singleGroup");
            if (singleGroupList != null && singleGroupList.Count > 0)
            {
                schemeInfo.SchemeSingleGroupList = GetSchemeSingleGroupList(singleGroupList);
            }

            // The "//" step lets LayoutSetting sit at any depth under schemeConfig, unlike the
            // fixed child paths used for the lists above.
            XmlNode xmlNode = xmlDoc.SelectSingleNode("descendant::schemeConfig//LayoutSetting");
            if(xmlNode!=null)
            {
                schemeInfo.LayoutSetting = xmlNode.InnerXml;
            }         
        }
        #endregion

        #region XMLElement成员处理

        #region 转化XMLElement

        /// <summary>
        /// 转换到方案基本显示信息的xml节点
        /// </summary>
        /// <param name="schemeDisplayItemList"></param>
        /// <param name="xmlDoc"></param>
        /// <returns></returns>
        private XmlElement ConvertToXmlElement(List<SchemeDisplayItem> schemeDisplayItemList, XmlDocument xmlDoc)
        {
            // One displayItem is written per list entry; an empty list still yields an empty
            // displayItems element, which the reader treats as no items and so leaves the target
            // list untouched.
            XmlElement root = xmlDoc.CreateElement("displayItems");
            XmlElement itemElement = null;
            foreach (SchemeDisplayItem item in schemeDisplayItemList)
            {
                itemElement = xmlDoc.CreateElement("displayItem");
                itemElement.SetAttribute("fieldID", item.FieldID.ToString());
                itemElement.SetAttribute("tableID", item.TableID.ToString());
                // The sequence is stored as its own attribute, so it does not depend on the order
                // of the elements.
                itemElement.SetAttribute("sequence", item.Sequence.ToString());                
                // bool.ToString writes "True" or "False", both of which bool.Parse accepts when
                // the attribute is read back.
                itemElement.SetAttribute("allowNull", item.AllowNull.ToString());
                root.AppendChild(itemElement);
            }
            return root;
        }

        /// <summary>
        /// 创建特殊组节点
        /// </summary>
        /// <param name="schemeSingleGroupList"></param>
        /// <param name="xmlDoc"></param>
        /// <returns></returns>
        private XmlElement ConvertToXmlElement(List<SchemeSingleGroup> schemeSingleGroupList, XmlDocument xmlDoc)
        {
            //创建集合根节点
            XmlElement root = xmlDoc.CreateElement("singleGroups");

            // These variables are reused across iterations, but each pass creates fresh elements
            // before appending, so no node is appended twice.
            XmlElement singleGroupElement = null;
            XmlElement groupMembers = null;
            XmlElement groupMember = null;

            foreach (SchemeSingleGroup singleGroup in schemeSingleGroupList)
            {
                singleGroupElement = xmlDoc.CreateElement("singleGroup");
                // Groups are keyed by groupID and labelled by groupName; the parser requires both
                // attributes and throws if either is missing.
                singleGroupElement.SetAttribute("groupID", singleGroup.GroupID.ToString());
                singleGroupElement.SetAttribute("groupName", singleGroup.GroupName.ToString());

                // Each group's members sit under their own groupMembers wrapper, matching the
                // "groupMembers/groupMember" path the parser selects relative to the group node.
                groupMembers = xmlDoc.CreateElement("groupMembers");
                foreach (SchemeSingleDetail singleDetail in singleGroup.SchemeSingleDetailList)
                {
                    groupMember = xmlDoc.CreateElement("groupMember");
                    groupMember.SetAttribute("fieldID", singleDetail.FieldID.ToString());
                    groupMember.SetAttribute("tableID", singleDetail.TableID.ToString());
                    groupMember.SetAttribute("sequence", singleDetail.Sequence.ToString());
                    groupMember.SetAttribute("allowNull", singleDetail.AllowNull.ToString());
                    groupMembers.AppendChild(groupMember);
                }
                singleGroupElement.AppendChild(groupMembers);
                root.AppendChild(singleGroupElement);
            }
            return root;
        }

        /// <summary>
        /// Builds the multiGroups element with one multiGroup per entry, carrying the table ID,
        /// table name and sequence, and uses the same groupMembers/groupMember layout as single
        /// groups. Unlike single groups, these have no groupID, so the parser identifies them only
        /// by tableID.
        /// </summary>
        private XmlElement ConvertToXmlElement(List<SchemeMultiGroup> schemeMultGroupList, XmlDocument xmlDoc)
        {
            //创建集合根节点
            XmlElement root = xmlDoc.CreateElement("multiGroups");

            XmlElement multiGroupElement = null;
            XmlElement groupMembers = null;
            XmlElement groupMember = null;

            foreach (SchemeMultiGroup multiGroup in schemeMultGroupList)
            {
                multiGroupElement = xmlDoc.CreateElement("multiGroup");
                multiGroupElement.SetAttribute("tableID", multiGroup.TableID.ToString());
                // tableName is written without ToString because it is already a string.
                multiGroupElement.SetAttribute("tableName", multiGroup.TableName);
                multiGroupElement.SetAttribute("sequence", multiGroup.Sequence.ToString());

                groupMembers = xmlDoc.CreateElement("groupMembers");
                foreach (SchemeMultiDetail multiDetail in multiGroup.SchemeMultiDetailList)
                {
                    groupMember = xmlDoc.CreateElement("groupMember");
                    groupMember.SetAttribute("fieldID", multiDetail.FieldID.ToString());
                    groupMember.SetAttribute("tableID", multiDetail.TableID.ToString());
                    groupMember.SetAttribute("sequence", multiDetail.Sequence.ToString());
                    groupMember.SetAttribute("allowNull", multiDetail.AllowNull.ToString());
                    groupMembers.AppendChild(groupMember);
                }
                multiGroupElement.AppendChild(groupMembers);
                root.AppendChild(multiGroupElement);
            }
            return root;
        }
        #endregion

        #region 解析XMLElement

        /// <summary>
        /// 生成方案的基本显示对象
        /// </summary>
        /// <param name="displayItemList"></param>
        /// <returns></returns>
        private List<SchemeDisplayItem> GetDisplayItemList(XmlNodeList displayItemList)
        {
            // The result is never null: null or empty input gives an empty list.
            List <SchemeDisplayItem> schemeDisplayItemList = new List<SchemeDisplayItem>();
            if (displayItemList != null && displayItemList.Count > 0)
            {
                SchemeDisplayItem displayItem;
                foreach (XmlNode node in displayItemList)
                {
                    displayItem = new SchemeDisplayItem();
                    // fieldID, tableID and sequence are required. A missing attribute makes .Value
                    // throw NullReferenceException, and text that is not a Guid or an integer
                    // throws FormatException, aborting the whole load.
                    displayItem.FieldID = new Guid(node.Attributes["fieldID"].Value);
                    displayItem.TableID = new Guid(node.Attributes["tableID"].Value);
                    displayItem.Sequence = int.Parse(node.Attributes["sequence"].Value);


                    //这个是新加的属性，为了兼容以前的方案XML，需要做下判断
                    if (node.Attributes["allowNull"] != null)
                    {
                        // Reached only when the attribute exists; otherwise AllowNull keeps
                        // whatever a new SchemeDisplayItem starts with.
                        displayItem.AllowNull = bool.Parse(node.Attributes["allowNull"].Value);
                    }
                    schemeDisplayItemList.Add(displayItem);
                }
            }
            return schemeDisplayItemList;
        }

        /// <summary>
        /// 获取多值组对象
        /// </summary>
        /// <param name="multiGroupList"></param>
        /// <returns></returns>
        private List<SchemeMultiGroup> GetSchemeMultiGroupList(XmlNodeList multiGroupList)
        {
            List<SchemeMultiGroup> schemeMultiGroupList = new List<SchemeMultiGroup>();
            if (multiGroupList != null && multiGroupList.Count > 0)
            {
                SchemeMultiGroup schemeMultiGroup;
                SchemeMultiDetail schemeMultiDetail = null;

                foreach (XmlNode multiGroupNode in multiGroupList)
                {
                    schemeMultiGroup = new SchemeMultiGroup();
                    // tableID is the only required group attribute; when tableName or sequence is
                    // absent, the new object's own values remain.
                    schemeMultiGroup.TableID = new Guid(multiGroupNode.Attributes["tableID"].Value);

                    //这个是新加的属性，为了兼容以前的方案XML，需要做下判断
                    if (multiGroupNode.Attributes["tableName"] != null)
                    {
                        schemeMultiGroup.TableName = multiGroupNode.Attributes["tableName"].Value;
                    }

                    if (multiGroupNode.Attributes["sequence"] != null)
                    {
                        schemeMultiGroup.Sequence = int.Parse(multiGroupNode.Attributes["sequence"].Value);
                    }

                    // The path is relative to the group node, so only this group's members are
                    // collected; a group with no groupMembers yields an empty member list rather
                    // than an error.
                    XmlNodeList multiDetailList = multiGroupNode.SelectNodes("groupMembers/groupMember");

                    foreach (XmlNode multiDetailNode in multiDetailList)
                    {
                        schemeMultiDetail = new SchemeMultiDetail();
                        schemeMultiDetail.FieldID = new Guid(multiDetailNode.Attributes["fieldID"].Value);
                        schemeMultiDetail.TableID = new Guid(multiDetailNode.Attributes["tableID"].Value);
                        // Convert.ToInt32 behaves like int.Parse for a present attribute and
                        // throws FormatException on non-numeric text.
                        schemeMultiDetail.Sequence = Convert.ToInt32(multiDetailNode.Attributes["sequence"].Value);


                        //这个是新加的属性，为了兼容以前的方案XML，需要做下判断
                        if (multiDetailNode.Attributes["allowNull"] != null)
                        {
                            schemeMultiDetail.AllowNull = bool.Parse(multiDetailNode.Attributes["allowNull"].Value);
                        }

                        // Adding relies on a new SchemeMultiGroup already holding a member list.
                        schemeMultiGroup.SchemeMultiDetailList.Add(schemeMultiDetail);
                    }
                    schemeMultiGroupList.Add(schemeMultiGroup);
                }
            }
            return schemeMultiGroupList;
        }

        /// <summary>
        /// 获取特殊组对象
        /// </summary>
        /// <param name="singleGroupList"></param>
        /// <returns></returns>
        private List<SchemeSingleGroup> GetSchemeSingleGroupList(XmlNodeList singleGroupList)
        {
            List<SchemeSingleGroup> schemeSingleGroupList = new List<SchemeSingleGroup>();
            if (singleGroupList != null && singleGroupList.Count > 0)
            {
                SchemeSingleGroup schemeSingleGroup;
                foreach (XmlNode singleGroupNode in singleGroupList)
                {
                    schemeSingleGroup = new SchemeSingleGroup();
                    // groupID and groupName are both required here; a missing one throws and stops
                    // the load.
                    schemeSingleGroup.GroupID = new Guid(singleGroupNode.Attributes["groupID"].Value);
                    schemeSingleGroup.GroupName = singleGroupNode.Attributes["groupName"].Value;
                    // 为了兼容以前版本自动翻译
                    switch (schemeSingleGroup.GroupName)
                    {
                        case "基本信息":
                        case "基本資訊":
                        case "Basic Info":
                            schemeSingleGroup.GroupName = ResManager.LoadKDString("基本信息", "005045048685", ResourceProxy.Language, SubSystemType.HR, new object[0]);
                            break;

                        case "其它常用信息":
                        case "其它常用資訊":
                        case "Other Common Used Info":
                            schemeSingleGroup.GroupName = ResManager.LoadKDString("其它常用信息", "005045048686", ResourceProxy.Language, SubSystemType.HR, new object[0]);
                            break;
                        default:
                            break;
                    }

                    SchemeSingleDetail schemeSingleDetail = null;
                    // This is the same relative member path used by the multi-group parser; a new
                    // detail object is created for each member node.
                    XmlNodeList singleDetailList = singleGroupNode.SelectNodes("groupMembers/groupMember");
                    foreach (XmlNode singleDetailNode in singleDetailList)
                    {
                        schemeSingleDetail = new SchemeSingleDetail();
                        schemeSingleDetail.FieldID = new Guid(singleDetailNode.Attributes["fieldID"].Value);
                        schemeSingleDetail.TableID = new Guid(singleDetailNode.Attributes["tableID"].Value);
                        schemeSingleDetail.Sequence = Convert.ToInt32(singleDetailNode.Attributes["sequence"].Value);


                        //这个是新加的属性，为了兼容以前的方案XML，需要做下判断
                        if (singleDetailNode.Attributes["allowNull"] != null)
                        {
                            schemeSingleDetail.AllowNull = bool.Parse(singleDetailNode.Attributes["allowNull"].Value);
                        }

                        schemeSingleGroup.SchemeSingleDetailList.Add(schemeSingleDetail);
                    }
                    schemeSingleGroupList.Add(schemeSingleGroup);
                }
            }
            return schemeSingleGroupList;
        }

        #endregion
        #endregion

    }
}
