public partial class Controls_Tile {

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl TileContainer;

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl TileConfiguration;

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl TileFrame;

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl TileContextMenu;
}
