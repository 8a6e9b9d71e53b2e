using GALTAVO.Framework.Extensions;

public partial class AJAX_Publish_Final_View_Purchase:
  AJAX_Publish_Final_Purchase
{
}
