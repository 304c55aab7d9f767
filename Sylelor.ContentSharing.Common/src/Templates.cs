/*
 * Returns the Files template for the given name; any name not listed, including one in the wrong
 * case, returns the error template.
 */
namespace Sylelor.ContentSharing.Common
{
	public class Templates
	{
		public static string GetTemplate(string name)
		{
			switch(name)
			{
				case "ListViewTemplate":
					return Files.ListViewTemplate;
				case "MainTemplate":
					return Files.MainTemplate;
				case "OnePageTemplate":
					return Files.OnePageTemplate;
				case "ErrorTemplate":
					return Files.ErrorTemplate;
				case "EmptyTemplate":
					return Files.EmptyTemplate;
				default:
					return Files.ErrorTemplate;
			}
		}
		
	}
}
