using System.Web.UI;

public partial class Controls_Finding_Summary: UserControl
  {
  }
