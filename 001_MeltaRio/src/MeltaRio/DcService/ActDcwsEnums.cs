using System;

namespace Act.Dcws
{
	/// <summary>
	/// 住所レベル（ジオコーディングサービスの検索レベル）を定義します。
	/// 0:なし,1:都道府県,2:市区町村,8:大字・丁目,16:街区,32:号
	/// </summary>
	public enum AddressLevel
	{
		/// <summary>都道府県（行政区コード 2 桁）</summary>
		Prefecture = 1,
		/// <summary>市区町村</summary>
		CityWard = 2,
		/// <summary>市区町村（行政区コード 5 桁）</summary>
		MunicipalitiesSummarize = 2,
		/// <summary>大字・町域</summary>
		WardTown = 8,
		/// <summary>大字・丁目（行政区コード 11 桁）</summary>
		Csaz = 8,
		/// <summary>小地域 1（郵便番号検索可能）</summary>
		RegionSmall1 = 8,
		/// <summary>字・丁目</summary>
		LotBlock = 16,
		/// <summary>街区（行政区コード 16 桁）</summary>
		Gaiku = 16,
		/// <summary>小地域 2（郵便番号検索可能）</summary>
		RegionSmall2 = 16,
		/// <summary>番地</summary>
		Section = 32,
		/// <summary>号（行政区コード 20 桁）</summary>
		GaikuChome = 32,
		/// <summary>小地域 3（郵便番号検索可能）</summary>
		RegionSmall3 = 32,
		/// <summary>地番（行政区コードを切り詰めない）</summary>
		Chiban = 64,
	}

	/// <summary>
	/// 道路ネットワークID（文字 5～7 の 16 進数）の計算対象フラグを定義します。
	/// </summary>
	[Flags]
	public enum NwidClassA
	{
		/// <summary>自動車</summary>
		自動車計算対象 = 0x001,
		/// <summary>フェリー</summary>
		フェリー計算対象 = 0x004,
		/// <summary>鉄道</summary>
		鉄道計算対象 = 0x008,
		/// <summary>航空機</summary>
		航空計算対象 = 0x010,
		/// <summary>貨物鉄道</summary>
		貨物鉄道計算対象 = 0x020,
		/// <summary>国際船</summary>
		国際船計算対象 = 0x040,
		/// <summary>歩行者</summary>
		歩行者計算対象 = 0x100,
	}

	/// <summary>
	/// 使用する交通機関（計算パラメータ Transport のビット和）を定義します。
	/// 同じビットに 2 通りの名前があります。
	/// </summary>
	[Flags]
	public enum Transport
	{
		/// <summary>高速道路</summary>
		Highway = 1,
		/// <summary>高速道路</summary>
		Expressway = 1,
		/// <summary>フェリー（北海道、沖縄のみ）</summary>
		ShipNorth = 2,
		/// <summary>フェリー（北海道、沖縄のみ）</summary>
		PublicFerry = 2,
		/// <summary>フェリー</summary>
		Ferry = 4,
		/// <summary>鉄道</summary>
		Railway = 8,
		/// <summary>鉄道</summary>
		Train = 8,
		/// <summary>航空機</summary>
		Air = 16,
		/// <summary>航空機</summary>
		Airplane = 16,
		/// <summary>内航船</summary>
		Sea = 64,
		/// <summary>内航船</summary>
		Ship = 64,
	}

	/// <summary>
	/// バックグラウンド計算（最適地点探索）の状態を定義します。
	/// </summary>
	public enum RequestStatus
	{
		/// <summary>入力待ち</summary>
		CALC_WAIT = 0,
		/// <summary>計算中</summary>
		CALC_RUN = 1,
		/// <summary>正常終了</summary>
		CALC_FINISH = 2,
		/// <summary>異常終了</summary>
		CALC_ABORT = 3,
	}
}
