<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.AppraisalResult" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>AppraisalResult</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn><ItemTemplate><%# Eval("Name") %>
          <a href="AppraisalResult_ObjectiveList.aspx?ItemID=<%# Eval("ID") %>" target="_blank">目标考核结果</a>
          <a href="AppraisalResult_QuestionaryList.aspx?ItemID=<%# Eval("ID") %>" target="_blank">360度考核结果</a>
          <a href="AppraisalResult_Gather.aspx?ItemID=<%# Eval("ID") %>" target="_blank">考核结果</a></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn />
        <asp:BoundColumn DataField="ValidFrom" DataFormatString="{0:yyyy-MM-dd}" />
      </Columns>
    </kd:KDGrid>
  </form>
</body>
</html>
