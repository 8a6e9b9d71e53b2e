/*
 * HTML span element that by default renders without added line breaks.
 */
namespace FennoTia.WebApps
{
	public class Span : ElementBase
	{
		public Span(bool bAddBreaks = false)
			: base("span", bAddBreaks)
		{
		}
	}
}
