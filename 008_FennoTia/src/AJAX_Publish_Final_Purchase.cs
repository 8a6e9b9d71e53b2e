/*
 * Abstract purchase page whose Initialize override does nothing but call Do_AJAX, so every
 * subclass starts the same way.
 */
using System.Web;

using GALTAVO.Framework.Extensions;

public abstract class AJAX_Publish_Final_Purchase:
  PurchaseOnDemand
{
  /// <summary>
  /// Initialize
  /// </summary>
  public override void Initialize()
  {
    Do_AJAX();
  }
}
