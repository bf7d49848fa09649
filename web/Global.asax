<%@ Application Language="C#" Inherits="HrWebUIV92.Global" %>
