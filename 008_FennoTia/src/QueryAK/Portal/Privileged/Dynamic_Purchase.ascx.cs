using System.Web.UI;

using GALTAVO.Framework.WebApps.WebControls;
using GALTAVO.Framework.Extensions;

namespace QueryAK.Portal.Privileged
{
  public partial class Dynamic_Purchase:UserControlExtended
  {
    /// <summary>
    /// Called by the framework when the control and its child controls are loaded.
    /// HTML of child controls is finalized and can be inspected; however,
    /// other controls' data has not yet been populated and may be inaccurate.
    /// </summary>
    protected override void ControlLoad()
    {
    }

    /// <summary>
    /// Called by the framework after all controls are loaded.
    /// All controls' contents including child controls, their events,
    /// and their data members are accurate and now reflect the state
    /// features they represent.
    /// </summary>
    protected override void ControlLoaded()
    {
    }

  }
}
