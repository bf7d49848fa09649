<%@ Page Language="C#" AutoEventWireup="false" Inherits="HSWebUI.ATSFlows.WfATSSubjectList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>WfATSSubjectList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="FSubject" />
        <asp:BoundColumn DataField="FCreateTime" />
      </Columns>
    </kd:KDGrid>
  </form>
</body>
</html>
