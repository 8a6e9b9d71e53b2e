/*
 * Exposes shared utility singletons as static readonly fields of Global, so any code reaches one
 * instance of each helper as Global.Name instead of asking each type for Instance.
 */
using System.IO;


using GALTAVO.Framework.DataAccess;
using GALTAVO.Framework.Extensions;
using GALTAVO.Framework.IO;
using GALTAVO.Framework.Utilities;
using GALTAVO.Framework.WebApps;
using GALTAVO.Framework.WebApps.IO;
using GALTAVO.Framework.WebApps.WebControls;


public static class Global
{
  #region SINGLETONS

  /// <summary>
  /// Each field reads its Instance once, during Global's static initialization; being readonly, it
  /// keeps that reference even if Instance later changes.
  /// </summary>
  public static readonly EntityUtilities Entity = EntityUtilities.Instance;

  public static readonly DatabaseUtilities Database = DatabaseUtilities.Instance;


  public static readonly FileUtilities File = FileUtilities.Instance;

  public static readonly DirectoryUtilities Directory = DirectoryUtilities.Instance;


  public static readonly GoogleUtilities Google = GoogleUtilities.Instance;

  public static readonly HtmlUtilities Html = HtmlUtilities.Instance;


  public static readonly UserLimits UserLimits = UserLimits.Instance;

  #endregion
}
