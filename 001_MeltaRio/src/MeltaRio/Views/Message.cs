/*
 * Holds the fixed message and caption strings that AddressSearchWindow passes to Logger and to the
 * WpfUtilities message boxes, as private nested classes of the same partial window class.
 */
namespace MeltaRio.Views
{
	public partial class AddressSearchWindow
	{
		/// @cond

		/// <summary>
		/// 情報メッセージで使用する定数の定義
		/// </summary>
		private static class Message
		{
			// 1.3.1.34(IV-2011-021 対応)
			public const string PrepareFailed = "検索の準備中にエラーが発生しました。";
			public const string SearchAddressFailed = "住所検索に失敗しました。";
			public const string SearchZipFailed = "郵便番号検索に失敗しました。";
			public const string EnumAddressFailed = "住所列挙に失敗しました。";
			/// <summary>
			/// Shown both after failed searches and when a search or level listing yields nothing.
			/// </summary>
			public const string ResultNotFound = " 検索条件に合致する結果が見つかりませんでした。";
			/// <summary>
			/// {0} is the level TrimZeroAddressCode could not map.
			/// </summary>
			public const string InvalidAddressLevelFormat = "異常な住所レベル({0})が指定されました。";
			/// <summary>
			/// {0} is the code and {1} its length, logged by EnumLowerGeoItemsFromCode before its
			/// error box.
			/// </summary>
			public const string InvalidAddressCodeFormat = "AddressCode({0})の文字長({1})が異常です";

			// ダイアログ化改修 1.3.1.4
			public const string ServiceFailed = "検索サービスの呼び出しに失敗しました。";
			public const string CanNotSearchZip = "現在の会員種別では、郵便番号検索を利用できません。";
			public const string GetUsableGeoServerFailed = "利用可能な住所検索サーバーの取得に失敗しました。";
		}

		/// <summary>
		/// キャプションで使用する定数の定義
		/// </summary>
		private static class Caption
		{
			/// @endcond

			/// <summary>
			/// 各サービスの利用可否を表わすキャプション表示に使用する定数
			/// </summary>
			public const string ServiceCode = "利用制限";

			/// <summary>
			/// エラー表示に使用するキャプション
			/// </summary>
			public const string ProcessError = "エラー";

			/// <summary>
			/// 情報表示に使用するキャプション
			/// </summary>
			public const string ProcessInfo = "情報";
		}
	}
}
