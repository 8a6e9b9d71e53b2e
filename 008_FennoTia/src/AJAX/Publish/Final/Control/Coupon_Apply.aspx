<%@ Page Language="C#" AutoEventWireup="true" Inherits="AJAX_Publish_Final_Control_Coupon_Apply" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
