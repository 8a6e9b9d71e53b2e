namespace QueryAK.Portal.Privileged
{
  
  
  /// <summary>
  /// Dynamic_Purchase class.
  /// </summary>
  /// <remarks>
  /// Auto-generated partial class.
  /// </remarks>
  public partial class Dynamic_Purchase
  {
    
    /// <summary>
    /// Envelope control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// </remarks>
    protected global::GALTAVO.Framework.WebApps.WebControls.Envelope Envelope;
  }
}
