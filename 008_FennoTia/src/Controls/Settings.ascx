<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="Settings.ascx.cs" Inherits="Controls_Settings" EnableViewState="false" %>
<%@ Register Assembly="GALTAVO.Framework.WebApps" Namespace="GALTAVO.Framework.WebApps.WebControls" TagPrefix="galtavo" %>

<div id="SettingsBody" runat="server" class="container-settings-body">

<div class="p10">

<galtavo:PageForm ID="SettingsForm" runat="server">

<table class="align-center cell-space-8">
<tbody id="Settings:Content:General" class="display-none">
<tr>
<td class="settings-label">Check For Application Updates:</td>
<td class="r10"><galtavo:PageListBox ID="SettingsGeneralUpdateInterval" runat="server" onkeydown="_$EventBlockBackspace( event );" onchange="_$NavigatorSetSavePrompt();" /></td>
</tr>

<tr>
<td colspan="2"><div class="rule-light"></div></td>
</tr>

<tr>
<td class="settings-label">Auto-Backup Project Files:</td>
<td class="r10"><galtavo:PageListBox ID="SettingsGeneralBackupInterval" runat="server" onkeydown="_$EventBlockBackspace( event );" onchange="_$NavigatorSetSavePrompt();" /></td>
</tr>

<tr>
<td class="settings-label">Auto-Backup Directory:</td>
<td class="r10"><galtavo:PageInput ID="SettingsGeneralBackupDirectory" runat="server" type="text" class="w400" maxlength="260" onfocus="_Element( this ).Select();" onchange="_$NavigatorSetSavePrompt();" />
</td>
</tr>

<tr>
<td colspan="2"><div class="rule-light"></div></td>
</tr>

<tr>
<td colspan="2"><div class="bold c9cf center nowrap">Project File Name Generator</div></td>
</tr>

<tr>
<td colspan="2"><div class="b10 center nowrap">Select the project properties in which their corresponding<br>values will be ordered to generate a project file name.</div></td>
</tr>

<tr>
<td class="settings-label">Project Property 1:</td>
<td class="r10"><galtavo:PageListBox ID="SettingsGeneralNameProperty1" runat="server" onkeydown="_$EventBlockBackspace( event );" onchange="_$NavigatorSetSavePrompt();" /></td>
</tr>

<tr>
<td class="settings-label">Project Property 2:</td>
<td class="r10"><galtavo:PageListBox ID="SettingsGeneralNameProperty2" runat="server" onkeydown="_$EventBlockBackspace( event );" onchange="_$NavigatorSetSavePrompt();" /></td>
</tr>

<tr>
<td class="settings-label">Project Property 3:</td>
<td class="r10"><galtavo:PageListBox ID="SettingsGeneralNameProperty3" runat="server" onkeydown="_$EventBlockBackspace( event );" onchange="_$NavigatorSetSavePrompt();" /></td>
</tr>

<tr>
<td class="settings-label">Project Property 4:</td>
<td class="r10"><galtavo:PageListBox ID="SettingsGeneralNameProperty4" runat="server" onkeydown="_$EventBlockBackspace( event );" onchange="_$NavigatorSetSavePrompt();" /></td>
</tr>

<tr>
<td class="settings-label">Project Property 5:</td>
<td class="r10"><galtavo:PageListBox ID="SettingsGeneralNameProperty5" runat="server" onkeydown="_$EventBlockBackspace( event );" onchange="_$NavigatorSetSavePrompt();" /></td>
</tr>

<tr>
<td class="settings-label">Project Property 6:</td>
<td class="r10"><galtavo:PageListBox ID="SettingsGeneralNameProperty6" runat="server" onkeydown="_$EventBlockBackspace( event );" onchange="_$NavigatorSetSavePrompt();" /></td>
</tr>

<tr>
<td class="settings-label">Project Property 7:</td>
<td class="r10"><galtavo:PageListBox ID="SettingsGeneralNameProperty7" runat="server" onkeydown="_$EventBlockBackspace( event );" onchange="_$NavigatorSetSavePrompt();" /></td>
</tr>
</tbody>



<tbody id="Settings:Content:Interface" class="display-none">
<tr id="SettingsRequiresAuthenticationContainer" runat="server" visible="false">
<td class="settings-label">Authentication Method:</td>
<td><galtavo:PageListBox ID="SettingsRequiresAuthentication" runat="server" onkeydown="_$EventBlockBackspace( event );" onchange="_$NavigatorSetSavePrompt();" /></td>
</tr>

<tr id="SettingsSessionTimeoutContainer" runat="server" visible="false">
<td class="l10 settings-label">Session Timeout (Minutes):</td>
<td class="r10"><galtavo:PageListBox ID="SettingsSessionTimeout" runat="server" onkeydown="_$EventBlockBackspace( event );" onchange="_$NavigatorSetSavePrompt();" /></td>
</tr>

<tr>
<td class="settings-label">Font Size For Text Content:</td>
<td class="r10"><galtavo:PageListBox ID="SettingsFontSize" runat="server" onkeydown="_$EventBlockBackspace( event );" onchange="_$NavigatorSetSavePrompt();" /></td>
</tr>

<tr>
<td colspan="2"><div class="rule-light"></div></td>
</tr>

<tr>
<td class="settings-label">Category Rows To Display:</td>
<td class="r10"><galtavo:PageListBox ID="SettingsCategoryRows" runat="server" onkeydown="_$EventBlockBackspace( event );" onchange="_$NavigatorSetSavePrompt();" /></td>
</tr>

<tr>
<td class="settings-label">When Creating A New Category:</td>
<td class="r10"><galtavo:PageListBox ID="SettingsCategoryDefaultVisible" runat="server" onkeydown="_$EventBlockBackspace( event );" onchange="_$NavigatorSetSavePrompt();" /></td>
</tr>

<tr>
<td class="settings-label"></td>
<td class="r10"><galtavo:PageListBox ID="SettingsCategoryDefaultParagraph" runat="server" onkeydown="_$EventBlockBackspace( event );" onchange="_$NavigatorSetSavePrompt();" /></td>
</tr>

<tr>
<td colspan="2"><div class="rule-light"></div></td>
</tr>

<tr>
<td class="settings-label">Entry Columns To Display:</td>
<td class="r10"><galtavo:PageListBox ID="SettingsTileColumns" runat="server" onkeydown="_$EventBlockBackspace( event );" onchange="_$NavigatorSetSavePrompt();" /></td>
</tr>

<tr>
<td class="settings-label">When Creating A New Entry:</td>
<td class="r10"><galtavo:PageListBox ID="SettingsTileDefaultVisible" runat="server" onkeydown="_$EventBlockBackspace( event );" onchange="_$NavigatorSetSavePrompt();" /></td>
</tr>

<tr>
<td class="settings-label"></td>
<td class="r10"><galtavo:PageListBox ID="SettingsTileDefaultApplicable" runat="server" onkeydown="_$EventBlockBackspace( event );" onchange="_$NavigatorSetSavePrompt();" /></td>
</tr>

<tr>
<td class="settings-label"></td>
<td class="r10"><galtavo:PageListBox ID="SettingsTileDefaultMultiLine" runat="server" onkeydown="_$EventBlockBackspace( event );" onchange="_$NavigatorSetSavePrompt();" /></td>
</tr>
</tbody>



<tbody id="Settings:Content:Email" class="display-none">
<tr>
<td class="l10 r5 right"><galtavo:PageInput ID="SettingsEmailEnabled" runat="server" type="checkbox" Value="1" onclick="_$NavigatorSetSavePrompt();" class="middle" /></td>
<td class="r10 bold nowrap c9cf">Enable Email Capabilities</td>
</tr>

<tr>
<td colspan="2"><div class="rule-light"></div></td>
</tr>

<tr>
<td class="settings-label">Outgoing Email (SMTP) Server:</td>
<td class="r10"><galtavo:PageInput ID="SettingsEmailServer" runat="server" type="text" class="w200" maxlength="100" onfocus="_Element( this ).Select();" onchange="_$NavigatorSetSavePrompt();" /></td>
</tr>

<tr>
<td class="settings-label">Outgoing Email Port Number:</td>
<td class="r10"><galtavo:PageInput ID="SettingsEmailPort" runat="server" type="text" class="w40 right" maxlength="5" onfocus="_$ElementTrackValue( this );" onchange="SettingsEmailSetPort( event );" /></td>
</tr>

<tr>
<td class="settings-label">Account Email Address:</td>
<td class="r10"><galtavo:PageInput ID="SettingsEmailFrom" runat="server" type="text" class="w200" maxlength="100" onfocus="_Element( this ).Select();" onchange="_$NavigatorSetSavePrompt();" /></td>
</tr>

<tr>
<td colspan="2"><div class="rule-light"></div></td>
</tr>

<tr>
<td class="settings-label">Account Username:</td>
<td class="r10"><galtavo:PageInput ID="SettingsEmailUsername" runat="server" type="text" class="w200" maxlength="200" onfocus="_Element( this ).Select();" onchange="_$NavigatorSetSavePrompt();" /></td>
</tr>

<tr>
<td></td>
<td class="r10 b5" style="font-size: calc( 1rem - 2px ); color: rgba( 153, 204, 255, .8 );">Leave blank if authorization is not required.</td>
</tr>

<tr>
<td class="settings-label">Account Password:</td>
<td class="r10"><galtavo:PageInput ID="SettingsEmailPassword" runat="server" type="password" class="w200" maxlength="100" onfocus="_Element( this ).Select();" onchange="_$NavigatorSetSavePrompt();" /></td>
</tr>

<tr>
<td></td>
<td id="SettingsEmailNoteDesired" runat="server" class="r10" style="font-size: calc( 1rem - 2px ); color: rgba( 153, 204, 255, .8 );">Only required if a change is desired.</td>
<td id="SettingsEmailNoteRequired" runat="server" class="r10" style="font-size: calc( 1rem - 2px ); color: rgba( 153, 204, 255, .8 );">Leave blank if authorization is not required.</td>
</tr>

<tr>
<td colspan="2"><div class="rule-light"></div></td>
</tr>

<tr>
<td class="l10 r5 right"><galtavo:PageInput ID="SettingsEmailSSL" runat="server" type="checkbox" Value="1" onclick="_$NavigatorSetSavePrompt();" class="middle" /></td>
<td class="r10 bold nowrap c9cf">Enable SSL/TLS</td>
</tr>

<tr>
<td class="settings-label">Carbon Copy (CC) Address:</td>
<td class="r10"><galtavo:PageInput ID="SettingsEmailCC" runat="server" type="text" class="w200" maxlength="200" onfocus="_Element( this ).Select();" onchange="_$NavigatorSetSavePrompt();" /></td>
</tr>

<tr>
<td class="settings-label">Blind Carbon Copy (BCC) Address:</td>
<td class="r10"><galtavo:PageInput ID="SettingsEmailBCC" runat="server" type="text" class="w200" maxlength="200" onfocus="_Element( this ).Select();" onchange="_$NavigatorSetSavePrompt();" /></td>
</tr>

<tr>
<td colspan="2"><div class="rule-light"></div></td>
</tr>

<tr>
<td colspan="2" class="p5 center"><div class="category button-active display-inline-block" style="width: 150px;" onclick="SettingsEmailTest();" title="Dispatch a test email using the current configuration">Test Email Settings</div></td>
</tr>
</tbody>



<tbody id="Settings:Content:Organization" class="display-none">
<tr>
<td class="settings-label top t2">Organization Logo:</td>

<td class="r10">

<galtavo:PageImage ID="SettingsCompanyLogoImage" runat="server" class="settings-logo" onclick="SettingsImageContextMenu( event, -1 );" title="Click for options" />

<div id="SettingsCompanyLogoButton" runat="server">
<div class="button popup-dialog-button-out-warning" style="width: 120px;" onclick="SettingsImageSelect( -1 );" title="Click here to select a logo image">Select Logo</div>
</div>

</td>
</tr>

<tr>
<td class="settings-label">Organization Name:</td>
<td class="r10"><galtavo:PageInput ID="SettingsCompanyName" runat="server" type="text" class="w400" maxlength="100" onfocus="_Element( this ).Select();" onchange="_$NavigatorSetSavePrompt();" /></td>
</tr>

<tr>
<td class="settings-label">Organization Slogan:</td>
<td class="r10"><galtavo:PageInput ID="SettingsCompanySlogan" runat="server" type="text" class="w400" maxlength="100" onfocus="_Element( this ).Select();" onchange="_$NavigatorSetSavePrompt();" /></td>
</tr>

<tr>
<td class="settings-label">Primary Phone Number:</td>
<td class="r10"><galtavo:PageInput ID="SettingsCompanyPhoneNumber" runat="server" type="text" class="w400" maxlength="50" onfocus="_Element( this ).Select();" onchange="_$NavigatorSetSavePrompt();" /></td>
</tr>

<tr>
<td class="settings-label">Primary Email Address:</td>
<td class="r10"><galtavo:PageInput ID="SettingsCompanyEmailAddress" runat="server" type="text" class="w400" maxlength="200" onfocus="_Element( this ).Select();" onchange="_$NavigatorSetSavePrompt();" /></td>
</tr>

<tr>
<td class="settings-label">Web Site Address:</td>
<td class="r10"><galtavo:PageInput ID="SettingsCompanyWebSiteUrl" runat="server" type="text" class="w400" maxlength="200" onfocus="_Element( this ).Select();" onchange="_$NavigatorSetSavePrompt();" /></td>
</tr>

<tr>
<td class="settings-label top">Mailing Address:</td>
<td class="r10"><galtavo:PageTextArea ID="SettingsCompanyMailingAddress" runat="server" class="textarea w400 overflow-auto" style="height: 50px;" onchange="_$NavigatorSetSavePrompt();" /></td>
</tr>
</tbody>



<tbody id="Settings:Content:Inspectors" class="display-none">
<tr>
<td>

<table id="SettingsInspectorTable" runat="server" class="align-center">
<tr>
<td class="settings-header">Delete</td>
<td class="settings-header" style="padding: 5px 10px 5px 20px;">Inspector's Name</td>
<td class="settings-header" style="padding: 5px 20px 5px 10px;">Inspector's Title</td>
<td class="settings-header">Signature</td>
</tr>
<tr>
<td colspan="4"><div class="rule-light"></div></td>
</tr>
</table>

</td>
</tr>

<tr>
<td colspan="2" class="p5 center"><div class="category button-active display-inline-block" style="width: 150px;" onclick="SettingsInspectorsAdd();" title="Add a new inspector">Add Inspector</div></td>
</tr>
</tbody>



<tbody id="Settings:Content:Attachments" class="display-none">
<tr>
<td class="settings-label">When Uploading File Attachments, Warn Me If Total Size Exceeds:</td>
<td class="r10"><galtavo:PageListBox ID="SettingsImageWarning" runat="server" onkeydown="_$EventBlockBackspace( event );" onchange="_$NavigatorSetSavePrompt();" /></td>
</tr>

<tr>
<td class="settings-label">When Uploading File Attachments, Prohibit Upload If Total Size Exceeds:</td>
<td class="r10"><galtavo:PageListBox ID="SettingsImageUpload" runat="server" onkeydown="_$EventBlockBackspace( event );" onchange="_$NavigatorSetSavePrompt();" /></td>
</tr>

<tr>
<td colspan="2"><div class="rule-light"></div></td>
</tr>

<tr>
<td class="settings-label">Default Publishing Style When Attaching Project-Level Images:</td>
<td class="r10"><galtavo:PageListBox ID="SettingsImageProject" runat="server" onkeydown="_$EventBlockBackspace( event );" onchange="_$NavigatorSetSavePrompt();" /></td>
</tr>

<tr>
<td class="settings-label">Default Publishing Style When Attaching Entry And Finding Images:</td>
<td class="r10"><galtavo:PageListBox ID="SettingsImageInline" runat="server" onkeydown="_$EventBlockBackspace( event );" onchange="_$NavigatorSetSavePrompt();" /></td>
</tr>

<tr>
<td colspan="2"><div class="rule-light"></div></td>
</tr>

<tr>
<td class="settings-label">Resize Images, Maintaining Aspect Ratio, Limiting The Longer Side To:</td>
<td class="r10"><galtavo:PageListBox ID="SettingsImageLong" runat="server" onkeydown="_$EventBlockBackspace( event );" onchange="_$NavigatorSetSavePrompt();" /></td>
</tr>

<tr>
<td class="settings-label">Resize Images, Maintaining Aspect Ratio, Limiting The Shorter Side To:</td>
<td class="r10"><galtavo:PageListBox ID="SettingsImageShort" runat="server" onkeydown="_$EventBlockBackspace( event );" onchange="_$NavigatorSetSavePrompt();" /></td>
</tr>
</tbody>



<tbody id="Settings:Content:Publishing" class="display-none">
<tr>
<td class="settings-label">General Layout:</td>
<td class="r10"><galtavo:PageListBox ID="SettingsPublishingTemplate" runat="server" onkeydown="_$EventBlockBackspace( event );" onchange="_$NavigatorSetSavePrompt();" /></td>
</tr>

<tr>
<td colspan="2"><div class="rule-light"></div></td>
</tr>

<tr>
<td class="settings-label">Pages To Include:</td>
<td class="r10"><galtavo:PageListBox ID="SettingsPublishingIncludePages" runat="server" onkeydown="_$EventBlockBackspace( event );" onchange="_$NavigatorSetSavePrompt();" /></td>
</tr>

<tr>
<td class="settings-label">Cover Page Options:</td>
<td class="r10"><galtavo:PageListBox ID="SettingsPublishingCover" runat="server" onkeydown="_$EventBlockBackspace( event );" onchange="_$NavigatorSetSavePrompt();" /></td>
</tr>

<tr>
<td colspan="2"><div class="rule-light"></div></td>
</tr>

<tr>
<td class="settings-label">Summary Placement:</td>
<td class="r10"><galtavo:PageListBox ID="SettingsSummaryPlacement" runat="server" onkeydown="_$EventBlockBackspace( event );" onchange="_$NavigatorSetSavePrompt();" /></td>
</tr>

<tr>
<td colspan="2"><div class="rule-light"></div></td>
</tr>

<tr>
<td class="settings-label">Category Page Breaks:</td>
<td class="r10"><galtavo:PageListBox ID="SettingsPublishingCategoryBreaks" runat="server" onkeydown="_$EventBlockBackspace( event );" onchange="_$NavigatorSetSavePrompt();" /></td>
</tr>

<tr>
<td class="settings-label">Category Placement:</td>
<td class="r10"><galtavo:PageListBox ID="SettingsPublishingCategoryPlacement" runat="server" onkeydown="_$EventBlockBackspace( event );" onchange="_$NavigatorSetSavePrompt();" /></td>
</tr>

<tr>
<td class="settings-label">Category Tables:</td>
<td class="r10"><galtavo:PageListBox ID="SettingsPublishingCategoryTableAlign" runat="server" onkeydown="_$EventBlockBackspace( event );" onchange="_$NavigatorSetSavePrompt();" /></td>
</tr>

<tr>
<td colspan="2"><div class="rule-light"></div></td>
</tr>

<tr>
<td class="settings-label">'Not Started' Entries:</td>
<td class="r10"><galtavo:PageListBox ID="SettingsPublishingEntryDisplayNotStarted" runat="server" onkeydown="_$EventBlockBackspace( event );" onchange="_$NavigatorSetSavePrompt();" /></td>
</tr>

<tr>
<td colspan="2"><div class="rule-light"></div></td>
</tr>

<tr>
<td class="settings-label">Findings Placement:</td>
<td class="r10"><galtavo:PageListBox ID="SettingsFindingUseAppendix" runat="server" onkeydown="_$EventBlockBackspace( event );" onchange="_$NavigatorSetSavePrompt();" /></td>
</tr>

<tr>
<td class="settings-label">Findings Entry Description:</td>
<td class="r10"><galtavo:PageListBox ID="SettingsFindingAppendixIncludeTileText" runat="server" onkeydown="_$EventBlockBackspace( event );" onchange="_$NavigatorSetSavePrompt();" /></td>
</tr>

<tr>
<td class="settings-label">Finding Links Layout:</td>
<td class="r10"><galtavo:PageListBox ID="SettingsFindingInlineLinks" runat="server" onkeydown="_$EventBlockBackspace( event );" onchange="_$NavigatorSetSavePrompt();" /></td>
</tr>

<tr>
<td class="settings-label"><span class="publish-finding-a">A Findings</span> Description:</td>
<td class="r10"><galtavo:PageInput ID="SettingsFindingDescriptionA" runat="server" type="text" class="w400" maxlength="50" onfocus="_Element( this ).Select();" onchange="_$NavigatorSetSavePrompt();" /></td>
</tr>

<tr>
<td class="settings-label"><span class="publish-finding-b">B Findings</span> Description:</td>
<td class="r10"><galtavo:PageInput ID="SettingsFindingDescriptionB" runat="server" type="text" class="w400" maxlength="50" onfocus="_Element( this ).Select();" onchange="_$NavigatorSetSavePrompt();" /></td>
</tr>

<tr>
<td class="settings-label"><span class="publish-finding-c">C Findings</span> Description:</td>
<td class="r10"><galtavo:PageInput ID="SettingsFindingDescriptionC" runat="server" type="text" class="w400" maxlength="50" onfocus="_Element( this ).Select();" onchange="_$NavigatorSetSavePrompt();" /></td>
</tr>

<tr>
<td colspan="2"><div class="rule-light"></div></td>
</tr>

<tr>
<td class="settings-label">Final PDF Report Security:</td>
<td class="r10"><galtavo:PageListBox ID="SettingsPublishingReportUsePassword" runat="server" onkeydown="_$EventBlockBackspace( event );" onchange="SettingsPublishSetSecurity();" /></td>
</tr>

<tr id="SettingsPublishingContainerPassword" runat="server">
<td class="settings-label">Report Password:</td>
<td class="r10">

<table>
<tr>
<td><galtavo:PageInput ID="SettingsPublishingReportPassword" runat="server" type="password" class="w200" maxlength="16" onfocus="_Element( this ).Select();" onchange="_$NavigatorSetSavePrompt();" /></td>
<td id="SettingsPublishingContainerMessage" runat="server" class="l10" style="font-size: calc( 1rem - 2px ); color: rgba( 153, 204, 255, .8 );">Leave blank unless a change is desired.</td>
</tr>
</table>

</td>
</tr>

<tr id="SettingsPublishingContainerConfirm" runat="server">
<td class="settings-label">Confirm Password:</td>
<td class="r10">

<table>
<tr>
<td><galtavo:PageInput ID="SettingsPublishingReportConfirm" runat="server" type="password" class="w200" maxlength="16" onfocus="_Element( this ).Select();" onchange="_$NavigatorSetSavePrompt();" /></td>
<td id="SettingsPublishingContainerMessage2" runat="server" class="l10" style="font-size: calc( 1rem - 2px ); color: rgba( 153, 204, 255, .8 );">Leave blank unless a change is desired.</td>
</tr>
</table>

</td>
</tr>
</tbody>
</table>

<galtavo:PageInput type="hidden" ID="SettingsTabName" runat="server" />
<galtavo:PageInput type="hidden" ID="SettingsInspectorCount" runat="server" />
<galtavo:PageInput type="hidden" ID="SettingsCompanyLogoExtension" runat="server" />
<galtavo:PageInput type="hidden" ID="SettingsCompanyLogoMimeType" runat="server" />
<galtavo:PageInput type="hidden" ID="SettingsCompanyLogoData" runat="server" />
<galtavo:PageInput type="hidden" ID="SettingsCompanyLogoChanged" runat="server" Value="0" />
<galtavo:PageInput type="hidden" ID="SettingsBackupDirectory" runat="server" />

</galtavo:PageForm>

</div>

</div>



<div id="SettingsTabs" runat="server" class="container-settings-controls">

<table class="align-center full-height">
<tr>
<td class="l10 r10">

<table>
<tr>
<td class="r5"><div id="Settings:Tab:General" class="hand edit-pill-off edit-pill-gray-off" type="gray" onclick="SettingsTab( this );" title="Configure general settings"><div class="edit-pill-left w100 center">General</div></div></td>

<td class="l5 r5"><div id="Settings:Tab:Interface" class="hand edit-pill-off edit-pill-a-off" type="a" onclick="SettingsTab( this );" title="Configure interface settings"><div class="edit-pill-left w100 center">Interface</div></div></td>

<td class="l5 r5"><div id="Settings:Tab:Email" class="hand edit-pill-off edit-pill-b-off" type="b" onclick="SettingsTab( this );" title="Configure email settings"><div class="edit-pill-left w100 center">Email</div></div></td>

<td class="l5 r5"><div id="Settings:Tab:Organization" class="hand edit-pill-off edit-pill-c-off" type="c" onclick="SettingsTab( this );" title="Configure organization"><div class="edit-pill-left w100 center">Organization</div></div></td>

<td class="l5 r5"><div id="Settings:Tab:Inspectors" class="hand edit-pill-off edit-pill-completed-off" type="completed" onclick="SettingsTab( this );" title="Configure inspectors"><div class="edit-pill-left w100 center">Inspectors</div></div></td>

<td class="l5 r5"><div id="Settings:Tab:Attachments" class="hand edit-pill-off edit-pill-all-off" type="all" onclick="SettingsTab( this );" title="Configure attachment settings"><div class="edit-pill-left w100 center">Attachments</div></div></td>

<td class="l5"><div id="Settings:Tab:Publishing" class="hand edit-pill-off edit-pill-clear-off" type="clear" onclick="SettingsTab( this );" title="Configure publishing settings"><div class="edit-pill-left w100 center">Publishing</div></div></td>
</tr>
</table>

</td>
</tr>
</table>

</div>



<div id="SettingsButtons" runat="server" class="container-settings-buttons">

<div>

<table class="align-center">
<tr>
<td class="l10 r10"><div class="filter filter-cancel" onclick="SettingsExit( event );" title="Discard changes and exit settings mode"><div id="Settings:Button:Cancel" class="filter-inner">Exit</div></div></td>

<td class="l10 r10"><div class="filter filter-completed" onclick="SettingsSave();" title="Save changes to settings"><div class="filter-inner">Save</div></div></td>
</tr>
</table>

</div>

</div>



<div id="PopupSettingsContextMenu" runat="server" class="popup-container menu b15">

<div id="SettingsContextMenu" runat="server"></div>

</div>



<galtavo:PagePopup ID="PopupSettingsImport" runat="server" DisplayID="Popup:Settings:Import">

<div class="p20">

<galtavo:PageForm ID="SettingsImportForm" runat="server" target="Global:Frame" enctype="multipart/form-data">

<table class="cell-space-4">
<tr>
<td>

<div class="button popup-dialog-button-out-warning position-relative overflow-hide" title="Click here to locate and select the global settings file to import">

<div class="hand">Select File</div>

<input type="file" name="Settings:Import:File" onkeydown="return false;" tabindex="-1" onchange="SettingsImportDisplay( this );" />

</div>

</td>
<td class="l10 nowrap c9cf bold">[ <span id="Settings:Import:Display"></span> ]</td>
</tr>
</table>

</galtavo:PageForm>

<div class="t20">

<table class="align-center">
<tr>
<td class="l10 r10"><div class="button popup-dialog-button-out-error" onclick="_$PopupClose( 'Popup:Settings:Import' );">Cancel</div></td>
<td id="Settings:Button:Enabled" class="l10 r10"><div class="button popup-dialog-button-out-success" onclick="SettingsImport();">Import</div></td>
<td id="Settings:Button:Disabled" class="l10 r10"><div class="button-dim button-inactive">Import</div></td>
</tr>
</table>

</div>

</div>

</galtavo:PagePopup>



<galtavo:PageForm ID="SettingsImageForm" runat="server" target="Global:Frame" enctype="multipart/form-data">

<input type="file" id="SettingsImageImport" name="Settings:Image:Import" class="settings-file" onkeydown="return false;" onchange="SettingsImageGetData();" tabindex="-1" />

</galtavo:PageForm>



<galtavo:PageForm runat="server" name="Settings:Export:Form" target="Global:Frame" />
