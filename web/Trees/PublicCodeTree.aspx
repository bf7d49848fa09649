<%@ Page Language="C#" %>
<%-- 公共代码树：type 为代码表（推断）：classtype 课程性质、traintype 培训类别（HR_TR_Code_ClassType、HR_TR_Code_TrainType），
     recchanneltype 招聘渠道的渠道类型（REC_RecruitChannelType），由 F7 页面列出（F7Item），带上本页的参数（Callback 等）。 --%>
<% string type = Request["type"];
   Response.Redirect("../Public/F7Select.aspx?SelectType=" + (type == "classtype" ? "HR_TR_Code_ClassType&displayField=Description"
     : type == "traintype" ? "HR_TR_Code_TrainType&displayField=Description" : "REC_RecruitChannelType&displayField=Name") + "&" + Request.ServerVariables["QUERY_STRING"]); %>
