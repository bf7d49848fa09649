<%@ Control Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.AppraiseProcessFormControl" %>
  <asp:Repeater id="dgItemList" runat="server" />
  <asp:Label id="labDepartment" runat="server" />
  <asp:Label id="labName" runat="server" />
  <table id="remarkTable" runat="server"><tr><td></td></tr></table>
  <textarea id="remarkControl" runat="server"></textarea>
  <asp:TextBox id="txtAppraiseLevel" runat="server" />
  <asp:DropDownList id="ddlAppLevelList" runat="server" />
  <input type="hidden" id="hdAppraiseLevel" runat="server" />
  <asp:Label id="labAppraiseLevel" runat="server" />
