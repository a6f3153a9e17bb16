/*
 * Plain holder for a workbook's document properties, such as title, author and keywords; every
 * field is a free string.
 */
namespace ACT.XlsBridge
{
	public sealed class BookProperties
	{
		public string Title { get; set; }
		public string Subject { get; set; }
		public string Author { get; set; }
		public string Manager { get; set; }
		public string Company { get; set; }
		public string Category { get; set; }
		public string Keywords { get; set; }
		public string Comments { get; set; }
	}
}
