#region Using

using GALTAVO.Framework.WebApps;
using GALTAVO.Framework.WebApps.WebControls;

#endregion

public partial class Controls_Options
{
	protected global::System.Web.UI.HtmlControls.HtmlGenericControl OptionsContainer;
	protected global::System.Web.UI.HtmlControls.HtmlTableCell OptionsFilterContainer;
	protected global::GALTAVO.Framework.WebApps.WebControls.PageImage OptionsFilterIcon;
	protected global::System.Web.UI.HtmlControls.HtmlTableCell OptionsToolContainer;
	protected global::System.Web.UI.HtmlControls.HtmlGenericControl OptionsCategoryContainer;
	protected global::System.Web.UI.HtmlControls.HtmlTableCell OptionsProgressContainer;
	protected global::System.Web.UI.HtmlControls.HtmlGenericControl OptionsComplete;
	protected global::GALTAVO.Framework.WebApps.WebControls.BarChart OptionsBarChart;
	protected global::System.Web.UI.HtmlControls.HtmlGenericControl OptionsFilter;
	protected global::GALTAVO.Framework.WebApps.WebControls.PagePopup PopupOptionsStats;
	protected global::System.Web.UI.HtmlControls.HtmlTable OptionsStats;
	protected global::System.Web.UI.HtmlControls.HtmlTableCell OptionsStatus;
	protected global::GALTAVO.Framework.WebApps.WebControls.BarChart OptionsProgress;
	protected global::System.Web.UI.HtmlControls.HtmlGenericControl OptionsPercent;

	protected override void FrameworkInitialize()
	{
		base.FrameworkInitialize();
		__BuildControlTree( this );
	}

	private void __BuildControlTree( Controls_Options __ctrl )
	{
        __ctrl.EnableViewState = false;
        global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlOptionsContainer1 = __BuildControlOptionsContainer();
        global::System.Web.UI.IParserAccessor __parser = __ctrl;
        __parser.AddParsedSubObject(__BuildControlOptionsContainer1);
        global::System.Web.UI.LiteralControl __BuildControl__control10 = this.__BuildControl__control10();
        __parser.AddParsedSubObject(__BuildControl__control10);
        global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlOptionsFilter2 = __BuildControlOptionsFilter();
        __parser.AddParsedSubObject(__BuildControlOptionsFilter2);
        global::System.Web.UI.LiteralControl __BuildControl__control11 = this.__BuildControl__control11();
        __parser.AddParsedSubObject(__BuildControl__control11);
        global::GALTAVO.Framework.WebApps.WebControls.PagePopup __BuildControlPopupOptionsStats = this.__BuildControlPopupOptionsStats();
        __parser.AddParsedSubObject(__BuildControlPopupOptionsStats);
        global::System.Web.UI.LiteralControl __BuildControl__control27 = this.__BuildControl__control27();
        __parser.AddParsedSubObject(__BuildControl__control27);
    }

    private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlOptionsContainer()
    {
        global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
        @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("div");
        OptionsContainer = @__ctrl;
        @__ctrl.ID = "OptionsContainer";
        ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "container-options");
        ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("ontouchmove", "CommonNoDrag( event );");
        global::System.Web.UI.LiteralControl __BuildControl__control2 = this.__BuildControl__control2();
        global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
        __parser.AddParsedSubObject(__BuildControl__control2);
        global::System.Web.UI.HtmlControls.HtmlTableCell __BuildControlOptionsFilterContainer3 = __BuildControlOptionsFilterContainer();
        __parser.AddParsedSubObject(__BuildControlOptionsFilterContainer3);
        global::System.Web.UI.LiteralControl __BuildControl__control3 = this.__BuildControl__control3();
        __parser.AddParsedSubObject(__BuildControl__control3);
        global::System.Web.UI.HtmlControls.HtmlTableCell __BuildControlOptionsToolContainer4 = __BuildControlOptionsToolContainer();
        __parser.AddParsedSubObject(__BuildControlOptionsToolContainer4);
        global::System.Web.UI.LiteralControl __BuildControl__control4 = this.__BuildControl__control4();
        __parser.AddParsedSubObject(__BuildControl__control4);
        global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlOptionsCategoryContainer5 = __BuildControlOptionsCategoryContainer();
        __parser.AddParsedSubObject(__BuildControlOptionsCategoryContainer5);
        global::System.Web.UI.LiteralControl __BuildControl__control5 = this.__BuildControl__control5();
        __parser.AddParsedSubObject(__BuildControl__control5);
        global::System.Web.UI.HtmlControls.HtmlTableCell __BuildControlOptionsProgressContainer6 = __BuildControlOptionsProgressContainer();
        __parser.AddParsedSubObject(__BuildControlOptionsProgressContainer6);
        global::System.Web.UI.LiteralControl __BuildControl__control9 = this.__BuildControl__control9();
        __parser.AddParsedSubObject(__BuildControl__control9);
        return @__ctrl;
    }

    private global::System.Web.UI.LiteralControl __BuildControl__control2()
    {
        global::System.Web.UI.LiteralControl @__ctrl;
        @__ctrl = new global::System.Web.UI.LiteralControl();
        @__ctrl.Text = "\r\n\r\n<table class=\"full-width full-height table-fixed\">\r\n<tr>\r\n";
        return @__ctrl;
    }

    private global::System.Web.UI.HtmlControls.HtmlTableCell __BuildControlOptionsFilterContainer()
    {
        global::System.Web.UI.HtmlControls.HtmlTableCell @__ctrl;
        @__ctrl = new global::System.Web.UI.HtmlControls.HtmlTableCell("td");
        OptionsFilterContainer = @__ctrl;
        @__ctrl.ID = "OptionsFilterContainer";
        ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "l5 r10");
        ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "width: 45px;");
        global::GALTAVO.Framework.WebApps.WebControls.PageImage __BuildControlOptionsFilterIcon7 = __BuildControlOptionsFilterIcon();
        global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
        __parser.AddParsedSubObject(__BuildControlOptionsFilterIcon7);
        return @__ctrl;
    }

    private global::GALTAVO.Framework.WebApps.WebControls.PageImage __BuildControlOptionsFilterIcon()
    {
        global::GALTAVO.Framework.WebApps.WebControls.PageImage @__ctrl;
        @__ctrl = new global::GALTAVO.Framework.WebApps.WebControls.PageImage();
        OptionsFilterIcon = @__ctrl;
        ((global::System.Web.UI.Control)(@__ctrl)).ApplyStyleSheetSkin(this.Page);
        @__ctrl.ID = "OptionsFilterIcon";
        ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "icon");
        ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "width: 36px; height: 31px;");
        ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("onclick", "CommonOpenPopup( event, this, \'Popup:Options:Filter\', \'Menu\' );");
        return @__ctrl;
    }

    private global::System.Web.UI.LiteralControl __BuildControl__control3()
    {
        global::System.Web.UI.LiteralControl @__ctrl;
        @__ctrl = new global::System.Web.UI.LiteralControl();
        @__ctrl.Text = "\r\n\r\n";
        return @__ctrl;
    }

    private global::System.Web.UI.HtmlControls.HtmlTableCell __BuildControlOptionsToolContainer()
    {
        global::System.Web.UI.HtmlControls.HtmlTableCell @__ctrl;
        @__ctrl = new global::System.Web.UI.HtmlControls.HtmlTableCell("td");
        OptionsToolContainer = @__ctrl;
        @__ctrl.ID = "OptionsToolContainer";
        ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "w140");
        return @__ctrl;
    }

    private global::System.Web.UI.LiteralControl __BuildControl__control4()
    {
        global::System.Web.UI.LiteralControl @__ctrl;
        @__ctrl = new global::System.Web.UI.LiteralControl();
        @__ctrl.Text = "\r\n\r\n<td class=\"full-width center l30 r30 nowrap overflow-hide ellipsis\">";
        return @__ctrl;
    }

    private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlOptionsCategoryContainer()
    {
        global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
        @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("span");
        OptionsCategoryContainer = @__ctrl;
        @__ctrl.ID = "OptionsCategoryContainer";
        ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "cfff bold f14 hand select-element");
        ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("oncontextmenu", "CategoryEditCurrent( event );");
        return @__ctrl;
    }

    private global::System.Web.UI.LiteralControl __BuildControl__control5()
    {
        global::System.Web.UI.LiteralControl @__ctrl;
        @__ctrl = new global::System.Web.UI.LiteralControl();
        @__ctrl.Text = "</td>\r\n\r\n";
        return @__ctrl;
    }

    private global::System.Web.UI.HtmlControls.HtmlTableCell __BuildControlOptionsProgressContainer()
    {
        global::System.Web.UI.HtmlControls.HtmlTableCell @__ctrl;
        @__ctrl = new global::System.Web.UI.HtmlControls.HtmlTableCell("td");
        OptionsProgressContainer = @__ctrl;
        @__ctrl.ID = "OptionsProgressContainer";
        ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "w190 hand r10");
        ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("onclick", "CommonOpenPopup( event, this, \'Popup:Options:Stats\', \'Stats\' );");
        ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("title", "Category statistics");
        global::System.Web.UI.LiteralControl __BuildControl__control6 = this.__BuildControl__control6();
        global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
        __parser.AddParsedSubObject(__BuildControl__control6);
        global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlOptionsComplete10 = __BuildControlOptionsComplete();
        __parser.AddParsedSubObject(__BuildControlOptionsComplete10);
        global::System.Web.UI.LiteralControl __BuildControl__control7 = this.__BuildControl__control7();
        __parser.AddParsedSubObject(__BuildControl__control7);
        global::GALTAVO.Framework.WebApps.WebControls.BarChart __BuildControlOptionsBarChart11 = __BuildControlOptionsBarChart();
        __parser.AddParsedSubObject(__BuildControlOptionsBarChart11);
        global::System.Web.UI.LiteralControl __BuildControl__control8 = this.__BuildControl__control8();
        __parser.AddParsedSubObject(__BuildControl__control8);
        return @__ctrl;
    }

    private global::System.Web.UI.LiteralControl __BuildControl__control9()
    {
        global::System.Web.UI.LiteralControl @__ctrl;
        @__ctrl = new global::System.Web.UI.LiteralControl();
        @__ctrl.Text = "\r\n\r\n</tr>\r\n</table>\r\n\r\n";
        return @__ctrl;
    }

    private global::System.Web.UI.LiteralControl __BuildControl__control6()
    {
        global::System.Web.UI.LiteralControl @__ctrl;
        @__ctrl = new global::System.Web.UI.LiteralControl();
        @__ctrl.Text = "\r\n\r\n<table class=\"align-right\">\r\n<tr>\r\n<td class=\"c9cf f12 r10 nowrap\">";
        return @__ctrl;
    }

    private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlOptionsComplete()
    {
        global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
        @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("span");
        OptionsComplete = @__ctrl;
        @__ctrl.ID = "OptionsComplete";
        return @__ctrl;
    }

    private global::System.Web.UI.LiteralControl __BuildControl__control7()
    {
        global::System.Web.UI.LiteralControl @__ctrl;
        @__ctrl = new global::System.Web.UI.LiteralControl();
        @__ctrl.Text = "% Complete</td>\r\n<td>";
        return @__ctrl;
    }

    private global::GALTAVO.Framework.WebApps.WebControls.BarChart __BuildControlOptionsBarChart()
    {
        global::GALTAVO.Framework.WebApps.WebControls.BarChart @__ctrl;
        @__ctrl = new global::GALTAVO.Framework.WebApps.WebControls.BarChart();
        OptionsBarChart = @__ctrl;
        ((global::System.Web.UI.Control)(@__ctrl)).ApplyStyleSheetSkin(this.Page);
        @__ctrl.ID = "OptionsBarChart";
        @__ctrl.ContainerWidth = 80;
        @__ctrl.ContainerHeight = 16;
        @__ctrl.FillMethod = global::GALTAVO.Framework.WebApps.WebControls.BarChart.FillMethods.Percentage;
        @__ctrl.Hue = -135F;
        @__ctrl.Saturation = 100F;
        ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("Class", "bar");
        return @__ctrl;
    }

    private global::System.Web.UI.LiteralControl __BuildControl__control8()
    {
        global::System.Web.UI.LiteralControl @__ctrl;
        @__ctrl = new global::System.Web.UI.LiteralControl();
        @__ctrl.Text = "</td>\r\n</tr>\r\n</table>\r\n\r\n";
        return @__ctrl;
    }

    private global::System.Web.UI.LiteralControl __BuildControl__control10()
    {
        global::System.Web.UI.LiteralControl @__ctrl;
        @__ctrl = new global::System.Web.UI.LiteralControl();
        @__ctrl.Text = "\r\n\r\n\r\n\r\n<div id=\"Popup:Options:Filter\" class=\"popup-container menu l10 r10 b10\" ontouchmove=\"CommonNoDrag( event );\">\r\n\r\n";
        return @__ctrl;
    }

    private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlOptionsFilter()
    {
        global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
        @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("div");
        OptionsFilter = @__ctrl;
        @__ctrl.ID = "OptionsFilter";
        return @__ctrl;
    }

    private global::System.Web.UI.LiteralControl __BuildControl__control11()
    {
        global::System.Web.UI.LiteralControl @__ctrl;
        @__ctrl = new global::System.Web.UI.LiteralControl();
        @__ctrl.Text = "\r\n\r\n</div>\r\n\r\n\r\n\r\n";
        return @__ctrl;
    }

    private global::GALTAVO.Framework.WebApps.WebControls.PagePopup __BuildControlPopupOptionsStats()
    {
        global::GALTAVO.Framework.WebApps.WebControls.PagePopup @__ctrl;
        @__ctrl = new global::GALTAVO.Framework.WebApps.WebControls.PagePopup();
        PopupOptionsStats = @__ctrl;
        ((global::System.Web.UI.Control)(@__ctrl)).ApplyStyleSheetSkin(this.Page);
        @__ctrl.ID = "PopupOptionsStats";
        ((global::GALTAVO.Framework.WebApps.WebControls.WebControlBase)(@__ctrl)).DisplayID = "Popup:Options:Stats";
        global::System.Web.UI.LiteralControl __BuildControl__control12 = this.__BuildControl__control12();
        global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
        __parser.AddParsedSubObject(__BuildControl__control12);
        global::System.Web.UI.HtmlControls.HtmlTable __BuildControlOptionsStats13 = __BuildControlOptionsStats();
        __parser.AddParsedSubObject(__BuildControlOptionsStats13);
        global::System.Web.UI.LiteralControl __BuildControl__control26 = this.__BuildControl__control26();
        __parser.AddParsedSubObject(__BuildControl__control26);
        return @__ctrl;
    }

    private global::System.Web.UI.LiteralControl __BuildControl__control12()
    {
        global::System.Web.UI.LiteralControl @__ctrl;
        @__ctrl = new global::System.Web.UI.LiteralControl();
        @__ctrl.Text = "\r\n\r\n<div class=\"p10\">\r\n\r\n";
        return @__ctrl;
    }

    private global::System.Web.UI.HtmlControls.HtmlTable __BuildControlOptionsStats()
    {
        global::System.Web.UI.HtmlControls.HtmlTable @__ctrl;
        @__ctrl = new global::System.Web.UI.HtmlControls.HtmlTable();
        OptionsStats = @__ctrl;
        @__ctrl.ID = "OptionsStats";
        ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "cell-space-4");
        __BuildControl__control13(@__ctrl.Rows);
        return @__ctrl;
    }

    private void __BuildControl__control13(global::System.Web.UI.HtmlControls.HtmlTableRowCollection @__ctrl)
    {
        global::System.Web.UI.HtmlControls.HtmlTableRow __BuildControl__control14 = this.__BuildControl__control14();
        @__ctrl.Add(__BuildControl__control14);
        global::System.Web.UI.HtmlControls.HtmlTableRow __BuildControl__control18 = this.__BuildControl__control18();
        @__ctrl.Add(__BuildControl__control18);
    }

    private global::System.Web.UI.HtmlControls.HtmlTableRow __BuildControl__control14()
    {
        global::System.Web.UI.HtmlControls.HtmlTableRow @__ctrl;
        @__ctrl = new global::System.Web.UI.HtmlControls.HtmlTableRow();
        __BuildControl__control15(@__ctrl.Cells);
        return @__ctrl;
    }

    private void __BuildControl__control15(global::System.Web.UI.HtmlControls.HtmlTableCellCollection @__ctrl)
    {
        global::System.Web.UI.HtmlControls.HtmlTableCell __BuildControl__control16 = this.__BuildControl__control16();
        @__ctrl.Add(__BuildControl__control16);
        global::System.Web.UI.HtmlControls.HtmlTableCell __BuildControlOptionsStatus17 = __BuildControlOptionsStatus();
        @__ctrl.Add(__BuildControlOptionsStatus17);
    }

    private global::System.Web.UI.HtmlControls.HtmlTableCell __BuildControl__control16()
    {
        global::System.Web.UI.HtmlControls.HtmlTableCell @__ctrl;
        @__ctrl = new global::System.Web.UI.HtmlControls.HtmlTableCell("td");
        ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "nowrap");
        global::System.Web.UI.LiteralControl __BuildControl__control17 = this.__BuildControl__control17();
        global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
        __parser.AddParsedSubObject(__BuildControl__control17);
        return @__ctrl;
    }

    private global::System.Web.UI.LiteralControl __BuildControl__control17()
    {
        global::System.Web.UI.LiteralControl @__ctrl;
        @__ctrl = new global::System.Web.UI.LiteralControl();
        @__ctrl.Text = "Category Status:";
        return @__ctrl;
    }

    private global::System.Web.UI.HtmlControls.HtmlTableCell __BuildControlOptionsStatus()
    {
        global::System.Web.UI.HtmlControls.HtmlTableCell @__ctrl;
        @__ctrl = new global::System.Web.UI.HtmlControls.HtmlTableCell("td");
        OptionsStatus = @__ctrl;
        @__ctrl.ID = "OptionsStatus";
        ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "l20 bold right nowrap");
        return @__ctrl;
    }

    private global::System.Web.UI.HtmlControls.HtmlTableRow __BuildControl__control18()
    {
        global::System.Web.UI.HtmlControls.HtmlTableRow @__ctrl;
        @__ctrl = new global::System.Web.UI.HtmlControls.HtmlTableRow();
        __BuildControl__control19(@__ctrl.Cells);
        return @__ctrl;
    }

    private void __BuildControl__control19(global::System.Web.UI.HtmlControls.HtmlTableCellCollection @__ctrl)
    {
        global::System.Web.UI.HtmlControls.HtmlTableCell __BuildControl__control20 = this.__BuildControl__control20();
        @__ctrl.Add(__BuildControl__control20);
        global::System.Web.UI.HtmlControls.HtmlTableCell __BuildControl__control22 = this.__BuildControl__control22();
        @__ctrl.Add(__BuildControl__control22);
    }

    private global::System.Web.UI.HtmlControls.HtmlTableCell __BuildControl__control20()
    {
        global::System.Web.UI.HtmlControls.HtmlTableCell @__ctrl;
        @__ctrl = new global::System.Web.UI.HtmlControls.HtmlTableCell("td");
        ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "nowrap");
        global::System.Web.UI.LiteralControl __BuildControl__control21 = this.__BuildControl__control21();
        global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
        __parser.AddParsedSubObject(__BuildControl__control21);
        return @__ctrl;
    }

    private global::System.Web.UI.LiteralControl __BuildControl__control21()
    {
        global::System.Web.UI.LiteralControl @__ctrl;
        @__ctrl = new global::System.Web.UI.LiteralControl();
        @__ctrl.Text = "Percent Completed:";
        return @__ctrl;
    }

    private global::System.Web.UI.HtmlControls.HtmlTableCell __BuildControl__control22()
    {
        global::System.Web.UI.HtmlControls.HtmlTableCell @__ctrl;
        @__ctrl = new global::System.Web.UI.HtmlControls.HtmlTableCell("td");
        ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "l20 r2");
        global::System.Web.UI.LiteralControl __BuildControl__control23 = this.__BuildControl__control23();
        global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
        __parser.AddParsedSubObject(__BuildControl__control23);
        global::GALTAVO.Framework.WebApps.WebControls.BarChart __BuildControlOptionsProgress24 = __BuildControlOptionsProgress();
        __parser.AddParsedSubObject(__BuildControlOptionsProgress24);
        global::System.Web.UI.LiteralControl __BuildControl__control24 = this.__BuildControl__control24();
        __parser.AddParsedSubObject(__BuildControl__control24);
        global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlOptionsPercent25 = __BuildControlOptionsPercent();
        __parser.AddParsedSubObject(__BuildControlOptionsPercent25);
        global::System.Web.UI.LiteralControl __BuildControl__control25 = this.__BuildControl__control25();
        __parser.AddParsedSubObject(__BuildControl__control25);
        return @__ctrl;
    }

    private global::System.Web.UI.LiteralControl __BuildControl__control23()
    {
        global::System.Web.UI.LiteralControl @__ctrl;
        @__ctrl = new global::System.Web.UI.LiteralControl();
        @__ctrl.Text = "\r\n\r\n<table class=\"align-right\">\r\n<tr>\r\n<td>";
        return @__ctrl;
    }

    private global::GALTAVO.Framework.WebApps.WebControls.BarChart __BuildControlOptionsProgress()
    {
        global::GALTAVO.Framework.WebApps.WebControls.BarChart @__ctrl;
        @__ctrl = new global::GALTAVO.Framework.WebApps.WebControls.BarChart();
        OptionsProgress = @__ctrl;
        ((global::System.Web.UI.Control)(@__ctrl)).ApplyStyleSheetSkin(this.Page);
        @__ctrl.ID = "OptionsProgress";
        @__ctrl.ContainerWidth = 50;
        @__ctrl.ContainerHeight = 14;
        @__ctrl.FillMethod = global::GALTAVO.Framework.WebApps.WebControls.BarChart.FillMethods.Percentage;
        @__ctrl.Hue = -135F;
        @__ctrl.Saturation = 100F;
        ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("Class", "bar");
        return @__ctrl;
    }

    private global::System.Web.UI.LiteralControl __BuildControl__control24()
    {
        global::System.Web.UI.LiteralControl @__ctrl;
        @__ctrl = new global::System.Web.UI.LiteralControl();
        @__ctrl.Text = "</td>\r\n<td class=\"l5\">";
        return @__ctrl;
    }

    private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlOptionsPercent()
    {
        global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
        @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("span");
        OptionsPercent = @__ctrl;
        @__ctrl.ID = "OptionsPercent";
        ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "bold");
        return @__ctrl;
    }

    private global::System.Web.UI.LiteralControl __BuildControl__control25()
    {
        global::System.Web.UI.LiteralControl @__ctrl;
        @__ctrl = new global::System.Web.UI.LiteralControl();
        @__ctrl.Text = "%</td>\r\n</tr>\r\n</table>\r\n\r\n";
        return @__ctrl;
    }

    private global::System.Web.UI.LiteralControl __BuildControl__control26()
    {
        global::System.Web.UI.LiteralControl @__ctrl;
        @__ctrl = new global::System.Web.UI.LiteralControl();
        @__ctrl.Text = "\r\n\r\n</div>\r\n\r\n";
        return @__ctrl;
    }

    private global::System.Web.UI.LiteralControl __BuildControl__control27()
    {
        global::System.Web.UI.LiteralControl @__ctrl;
        @__ctrl = new global::System.Web.UI.LiteralControl();
        @__ctrl.Text = "\r\n";
        return @__ctrl;
    }
}
