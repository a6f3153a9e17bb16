namespace ACT.Utilities
{
    /// <summary>
    /// Vertex2D
    /// </summary>
    internal class Vertex2D
	{
		/// <summary>
		/// Create vertex
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		public Vertex2D(double x, double y)
		{
			X = x;
			Y = y;
		}

		/// <summary>
		/// Lon
		/// </summary>
		public double X { get; set; }

		/// <summary>
		/// Lat
		/// </summary>
		public double Y { get; set; }
	}
}
