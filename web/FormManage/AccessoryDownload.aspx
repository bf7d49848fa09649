<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.FormManage.AccessoryDownload" %>
