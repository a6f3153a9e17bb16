/*
 * Base of the cell formats: each one names its target Range and writes itself to a worksheet
 * through Apply.
 */
namespace ACT.XlsBridge
{
	public abstract class CellFormat
	{
		internal abstract void Apply(Worksheet sheet);

		protected CellFormat()
		{
			Range = null;
		}

		public CellRange Range { get; set; }
	}
}
