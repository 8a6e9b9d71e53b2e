#region Using

using GALTAVO.Framework.WebApps;
using GALTAVO.Framework.WebApps.WebControls;

#endregion

public partial class Controls_Options
{
}
