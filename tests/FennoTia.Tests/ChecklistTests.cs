/*
 * Exercises the Checklist pages over HTTP in one site session per test. Replies are "$" on
 * success, "$" followed by a table for loads, or "!" followed by an error text. Projects are made
 * through AJAX/Project/New.aspx, which also selects them, and their ids are read back from a
 * hidden input on Main.aspx. Items belong to one project, while options form a library shared by
 * every test and earlier run, so option tests use Guid texts and check only relative order.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Text.RegularExpressions;
using GALTAVO.Framework.DataAccess;
using Xunit;

namespace FennoTia.Tests
{
    /// <summary>
    /// The Checklist control's jobs over HTTP as the browser's script calls them: a project's
    /// checklist items (AJAX/Checklist/*_Item*) and the shared option library (*_Option*), on a
    /// project made through AJAX/Project/New.aspx.
    /// </summary>
    public class ChecklistTests
    {
        private readonly SiteClient _Client = new SiteClient();

        /// <summary>A new project, selected in this session; its id from the main page.</summary>
        private int _NewProject()
        {
            // New.aspx makes the project and selects it in this session; Main.aspx then shows its
            // id in a hidden input.
            Assert.Equal("$", _Client.Post("AJAX/Project/New.aspx", "Project:Create:ProductTarget", "Checklist Boat", "Project:Create:ClientTarget", "Checklist Client").Text);
            return int.Parse(Regex.Match(_Client.Get("Main.aspx").Text, "<input id=\"ProjectId\" value=\"(\\d+)\"").Groups[1].Value);
        }

        /// <summary>A "$" table reply as rows of fields, the header row left out.</summary>
        private List<string[]> _Rows(string sPath, params string[] asForm)
        {
            string sReply = _Client.Post(sPath, asForm).Text;
            Assert.StartsWith("$", sReply);
            // After the "$", records are split on \x01 and fields on \x02. The first record is the
            // header, so a reply with only a header yields an empty list.
            return sReply.Substring(1).Split('\x01').Skip(1).Select(s => s.Split('\x02')).ToList();
        }

        private List<string[]> _Items(int iProjectId)
        {
            return _Rows("AJAX/Checklist/Load_Items.aspx", "ProjectId", iProjectId.ToString());
        }

        /// <summary>item_id, order_id, description, is_checked</summary>
        private string[] _AddItem(int iProjectId, string sText)
        {
            // Save_Item without an ItemId adds a new item.
            Assert.Equal("$", _Client.Post("AJAX/Checklist/Save_Item.aspx", "Item:Edit:ProjectId", iProjectId.ToString(), "Item:Edit:Text", sText).Text);
            // The item is found by its text, so Single fails if a project ever holds two items
            // with the same text.
            return _Items(iProjectId).Single(a => a[2] == sText);
        }

        /// <summary>option_id, order_id, description</summary>
        private string[] _AddOption(string sText)
        {
            Assert.Equal("$", _Client.Post("AJAX/Checklist/Save_Option.aspx", "Item:Edit:Text", sText).Text);
            // Options are shared, so callers pass unique text to make Single find exactly one row.
            return _Rows("AJAX/Checklist/Load_Options.aspx").Single(a => a[2] == sText);
        }

        [Fact]
        public void ItemsAreAddedInTurnAndEdited()
        {
            int iProjectId = _NewProject();
            string[] aFirst = _AddItem(iProjectId, "Hull inspected");
            _AddItem(iProjectId, "Engine run");

            // Giving ItemId makes the same page edit that item instead of adding one.
            Assert.Equal("$", _Client.Post("AJAX/Checklist/Save_Item.aspx", "Item:Edit:ProjectId", iProjectId.ToString(), "Item:Edit:ItemId", aFirst[0], "Item:Edit:Text", "Hull surveyed").Text);

            // Items get order ids in steps of 10 (10, then 20). The edit keeps the first item's
            // place, and new items start unchecked ("0").
            Assert.Equal(new[] { "Hull surveyed|10|0", "Engine run|20|0" }, _Items(iProjectId).Select(a => a[2] + "|" + a[1] + "|" + a[3]));
            // A second new project starts with no items, so items are kept per project.
            Assert.Empty(_Items(_NewProject()));
        }

        [Fact]
        public void ItemIsCheckedAndUnchecked()
        {
            int iProjectId = _NewProject();
            string sItemId = _AddItem(iProjectId, "Sails stowed")[0];

            // Checked "true" and "false" read back as "1" and "0" in the fourth field.
            Assert.Equal("$", _Client.Post("AJAX/Checklist/Set_Item_Checked.aspx", "ProjectId", iProjectId.ToString(), "ItemId", sItemId, "Checked", "true").Text);
            Assert.Equal("1", _Items(iProjectId).Single()[3]);
            Assert.Equal("$", _Client.Post("AJAX/Checklist/Set_Item_Checked.aspx", "ProjectId", iProjectId.ToString(), "ItemId", sItemId, "Checked", "false").Text);
            Assert.Equal("0", _Items(iProjectId).Single()[3]);
        }

        [Fact]
        public void ItemsAreReordered()
        {
            int iProjectId = _NewProject();
            string sFirst = _AddItem(iProjectId, "First")[0];
            string sSecond = _AddItem(iProjectId, "Second")[0];

            // The new order is the item ids joined by '|'.
            Assert.Equal("$", _Client.Post("AJAX/Checklist/Set_Order_Items.aspx", "ProjectId", iProjectId.ToString(), "Order", sSecond + "|" + sFirst).Text);

            Assert.Equal(new[] { "Second", "First" }, _Items(iProjectId).Select(a => a[2]));
        }

        [Fact]
        public void ItemIsDeletedOnce()
        {
            int iProjectId = _NewProject();
            string sItemId = _AddItem(iProjectId, "Anchor checked")[0];

            Assert.Equal("$", _Client.Post("AJAX/Checklist/Delete_Item.aspx", "ProjectId", iProjectId.ToString(), "ItemId", sItemId).Text);
            Assert.Empty(_Items(iProjectId));
            // A second delete of the same id fails with a not-found message.
            Assert.EndsWith("The checklist item does not exist.", _Client.Post("AJAX/Checklist/Delete_Item.aspx", "ProjectId", iProjectId.ToString(), "ItemId", sItemId).Text);
        }

        [Fact]
        public void OptionsAreAddedEditedAndDeleted()
        {
            string sText = "Option " + Guid.NewGuid();
            string sOptionId = _AddOption(sText)[0];

            // Save_Option with an ItemId edits that option; the field names reuse the item form's
            // prefix.
            Assert.Equal("$", _Client.Post("AJAX/Checklist/Save_Option.aspx", "Item:Edit:ItemId", sOptionId, "Item:Edit:Text", sText + " edited").Text);
            Assert.Equal(sText + " edited", _Rows("AJAX/Checklist/Load_Options.aspx").Single(a => a[0] == sOptionId)[2]);

            Assert.Equal("$", _Client.Post("AJAX/Checklist/Delete_Option.aspx", "ItemId", sOptionId).Text);
            Assert.DoesNotContain(_Rows("AJAX/Checklist/Load_Options.aspx"), a => a[0] == sOptionId);
        }

        [Fact]
        public void OptionsAreReordered()
        {
            string sFirst = _AddOption("Option " + Guid.NewGuid())[0];
            string sSecond = _AddOption("Option " + Guid.NewGuid())[0];

            // Only these two options are reordered here; others in the shared library may sit
            // between them.
            Assert.Equal("$", _Client.Post("AJAX/Checklist/Set_Order_Options.aspx", "Order", sSecond + "|" + sFirst).Text);

            List<string> oIds = _Rows("AJAX/Checklist/Load_Options.aspx").Select(a => a[0]).ToList();
            // Only the relative order is checked, because the library holds options from other
            // tests.
            Assert.True(oIds.IndexOf(sSecond) < oIds.IndexOf(sFirst));
        }

        /// <summary>
        /// Each case leaves out a required field or gives a blank or non-numeric one: no ProjectId,
        /// whitespace text, no ItemId, or an ItemId of "x".
        /// </summary>
        [Theory]
        [InlineData("Load_Items", "load the project checklist items", new string[0])]
        [InlineData("Save_Item", "save the checklist item", new[] { "Item:Edit:Text", "No project" })]
        [InlineData("Save_Item", "save the checklist item", new[] { "Item:Edit:ProjectId", "1", "Item:Edit:Text", "  " })]
        [InlineData("Delete_Item", "delete the checklist item", new[] { "ProjectId", "1" })]
        [InlineData("Set_Item_Checked", "set the checklist item state", new[] { "ProjectId", "1", "Checked", "true" })]
        [InlineData("Set_Order_Items", "save the checklist item order", new[] { "Order", "1|2" })]
        [InlineData("Save_Option", "save the checklist option", new[] { "Item:Edit:Text", " " })]
        [InlineData("Delete_Option", "delete the checklist option", new[] { "ItemId", "x" })]
        public void ImproperRequestIsRefused(string sPage, string sWhat, string[] asForm)
        {
            // Every checklist page words its refusal the same way, differing only in the action
            // named.
            Assert.Equal("!An error occurred when attempting to " + sWhat + ".\n\nThe error is as follows:\n\nAn improper request was detected.",
                         _Client.Post("AJAX/Checklist/" + sPage + ".aspx", asForm).Text);
        }

        [Fact]
        public void ControlShowsItemsAndOptionsAndOnlyItemsWhenReadOnly()
        {
            int iProjectId = _NewProject();
            SiteResponse oPage = _Client.Get("Main.aspx");

            // An editable project shows the options pane, and the results container's inline
            // bottom offset is 253px.
            Assert.Contains("id=\"CheckResultsContainer\" class=\"container-check-list\" style=\"bottom: 253px;\"", oPage.Text);
            Assert.True(oPage.HasElement("CheckOptionsContainer"));
            // The page HTML-encodes the quotes in the menu's script call as &#39;.
            Assert.Contains("CommonMenuAction( event, &#39;*CheckContextDelete&#39; );\">Delete Option", oPage.Text);

            // Project/Set_Read_Only is another area's; the flag is set in the database here.
            using (DbConnection oConnection = SqlServer.OpenConnection(DatabaseTests.ConnectionString))
            {
                // Sets the read-only flag directly on the project row.
                DataBase.Execute(oConnection, "update project set is_readonly = @is_readonly where project_id = @project_id",
                                 new Dictionary<string, object> { { "@is_readonly", true }, { "@project_id", iProjectId } });
            }
            oPage = _Client.Get("Main.aspx");

            // With the options pane left out, the bottom offset drops to 21px, and no option sort
            // or delete controls are rendered.
            Assert.Contains("id=\"CheckResultsContainer\" class=\"container-check-list\" style=\"bottom: 21px;\"", oPage.Text);
            Assert.False(oPage.HasElement("CheckOptionsContainer"));
            Assert.False(oPage.HasElement("CheckOptionsSort"));
            Assert.DoesNotContain("*CheckContextDelete", oPage.Text);
        }
    }
}
