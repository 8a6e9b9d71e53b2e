<%@ WebHandler Language="C#" Class="AJAX_Publish_Logo" %>
