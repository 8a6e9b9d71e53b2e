<%@ WebHandler Language="C#" Class="AJAX_Attachment_View" %>
