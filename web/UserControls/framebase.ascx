<%@ Control Language="C#" AutoEventWireup="false" Inherits="HRMSUIV92.UserControls.framebase" %>
<div><%= title %></div>
