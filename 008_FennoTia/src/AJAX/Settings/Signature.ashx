<%@ WebHandler Language="C#" Class="AJAX_Settings_Signature" %>
