namespace ACT.Utilities.Distance
{
	#region Interfaces

	/// <summary>
	/// 楕円体情報
	/// </summary>
	internal interface IEllipsoid
	{
		/// <summary>
		/// 長半径
		/// </summary>
		double A { get; }

		/// <summary>
		/// 短半径
		/// </summary>
		double B { get; }

		/// <summary>
		/// 扁平率
		/// <remarks>
		/// 偏平率
		/// 1-B/A
		/// <seealso cref="https://ja.wikipedia.org/wiki/%E6%89%81%E5%B9%B3%E7%8E%87"/>
		/// </remarks>
		/// </summary>
		double F { get; }
	}
	#endregion

	#region Concrete Bessel
	/// <summary>
	/// ベッセル楕円体
	/// </summary>
	internal class Bessel : IEllipsoid
	{
		/// <summary>
		/// 長半径
		/// </summary>
		public double A => 6377397.155;

		/// <summary>
		/// 短半径
		/// </summary>
		public double B => 6356078.963;

		/// <summary>
		/// 扁平率
		/// <remarks>
		/// 偏平率
		/// 1-B/A
		/// <seealso cref="https://ja.wikipedia.org/wiki/%E6%89%81%E5%B9%B3%E7%8E%87"/>
		/// </remarks>
		/// </summary>
		public double F => 0.003342773182174806d;
	}
	#endregion

	#region Concrete Grs80

	/// <summary>
	/// GRS80楕円体
	/// </summary>
	internal class Grs80 : IEllipsoid
	{
		/// <summary>
		/// 長半径
		/// </summary>
		public double A => 6378137.0;

		/// <summary>
		/// 短半径
		/// </summary>
		public double B => 6356752.31414;

		/// <summary>
		/// 扁平率
		/// <remarks>
		/// 偏平率
		/// 1-B/A
		/// <seealso cref="https://ja.wikipedia.org/wiki/%E6%89%81%E5%B9%B3%E7%8E%87"/>
		/// </remarks>
		/// </summary>
		public double F => 0.003352810681182319;
	}
	#endregion

	#region Concrete Wgs84

	/// <summary>
	/// WGS-84楕円体
	/// </summary>
	internal class Wgs84 : IEllipsoid
	{
		/// <summary>
		/// 長半径
		/// </summary>
		public double A => 6378137.0;

		/// <summary>
		/// 短半径
		/// </summary>
		public double B => 6356752.314240;

		/// <summary>
		/// 扁平率
		/// <remarks>
		/// 偏平率
		/// 1-B/A
		/// <seealso cref="https://ja.wikipedia.org/wiki/%E6%89%81%E5%B9%B3%E7%8E%87"/>
		/// </remarks>
		/// </summary>
		public double F => 0.0033528106647474805;
	}
	#endregion
}
