/*
 * Wraps three generated SOAP client classes (OBVILIO, ACTDCWS, BRAVEVIO) so that each one is built
 * with the timeout, URL and proxy taken from Global.Settings, and sends its requests without
 * keep-alive. Proxy holds proxy settings and applies them to any SoapHttpClientProtocol. Every
 * constructor calls SetProxy last and throws ProxyException when it returns false. The ActDcws2
 * calls and BraveVio2.InvokeService change coordinates in place around the base call: a request
 * with Datum 2 is sent as Datum 1, with its input points converted in ActDcws2, and when
 * Global.Settings.Datum is 2 the returned points are restored and Datum is set back to 2.
 * StartCalcOptPnt only converts outgoing points and GetCalcOptPnt only restores returned ones, so
 * the two halves of the background search split this work between them.
 */
using System;
using System.Web.Services.Protocols;
using MeltaRio.AdminService;
using MeltaRio.DcService;
using MeltaRio.GeoService;
using ACT.Utilities;

namespace MeltaRio {

	/// <summary>
	/// プロキシ設定クラス
	/// </summary>
	public class Proxy
	{
		/// <summary>
		/// Both flags start true, so a Proxy made with the default constructor applies the system
		/// default proxy, with a credential built from the unset user ID and password.
		/// </summary>
		bool useProxy_ = true;
		bool useDefault_ = true;
		/// <summary>
		/// Host and Port are read only in user-specified mode; UserId and Password are used in both
		/// proxy modes and ignored when UseProxy is false.
		/// </summary>
		string host_;
		int port_;
		string userId_;
		string password_;

		/// <summary>
		/// デフォルトコンストラクタ
		/// </summary>
		public Proxy()
		{
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="useProxy">プロキシを使用するか</param>
		/// <param name="useDefault">デフォルトのプロキシを使用するか</param>
		/// <param name="host">ホスト名</param>
		/// <param name="port">ポート番号</param>
		/// <param name="userId">ユーザID</param>
		/// <param name="password">パスワード</param>
		public Proxy(bool useProxy, bool useDefault, string host, int port, string userId, string password)
		{
			useProxy_ = useProxy;
			useDefault_ = useDefault;
			host_ = host;
			port_ = port;
			userId_ = userId;
			password_ = password;
		}

		/// <summary>
		/// SoapHttpClientProtocolにプロキシ設定する
		/// </summary>
		/// <param name="soapClient">設定を適用する先のサービス</param>
		/// <returns>成功時true、失敗時false</returns>
		public bool SetProxy(SoapHttpClientProtocol soapClient)
		{
			// retVal becomes true only if the chosen branch finishes without an exception; the
			// constructors below turn a false result into a ProxyException.
			bool retVal = false;
			int proxyMode = 0;	//プロキシ設定方法 0:デフォルト設定利用 1:ユーザ指定プロキシ 2:プロキシなし

			try
			{
				if(UseProxy)
				{
					if(UseDefault)
					{
						proxyMode = 0;
						// DefaultWebProxy can be null, hence the check before setting credentials;
						// in that case the client is left with no proxy object and the method
						// still returns true.
						soapClient.Proxy = System.Net.WebRequest.DefaultWebProxy;
						if(soapClient.Proxy != null)
						{
							soapClient.Proxy.Credentials = new System.Net.NetworkCredential(UserId, Password);
						}
					}
					else
					{
						proxyMode = 1;
						//プロキシを指定して設定
						System.Net.IWebProxy myProxy = new System.Net.WebProxy("http://" + Host + ":" + Port.ToString() + "/", false);
						myProxy.Credentials = new System.Net.NetworkCredential(UserId, Password);
						soapClient.Proxy = myProxy;
					}
				}
				else
				{
					// A WebProxy with no address sends requests directly, which overrides any
					// default proxy the client would otherwise pick up.
					proxyMode = 2;
					//プロキシなし
					soapClient.Proxy = new System.Net.WebProxy();
				}

				retVal = true;
			}
			catch
			{
				// proxyMode records which branch was reached before the exception, so the error
				// type matches it: 0 maps to ProxyByDefault, 1 to ProxyByUser, and 2 to
				// ConnectionErrorType.None; the exception itself is not rethrown, and false is
				// returned.
				if(proxyMode == 0)
				{
					Service.GetErrorMessage(ConnectionErrorType.ProxyByDefault);
				}
				else if(proxyMode == 1)
				{
					Service.GetErrorMessage(ConnectionErrorType.ProxyByUser);
				}
				else
				{
					Service.GetErrorMessage(ConnectionErrorType.None);
				}
			}

			return retVal;
		}

		/// <summary>
		/// プロキシ設定の使用フラグのアクセッサ
		/// </summary>
		public bool UseProxy
		{
			get { return useProxy_; }
			set { useProxy_ = value; }
		}

		/// <summary>
		/// デフォルトのプロキシを使用するか
		/// </summary>
		public bool UseDefault
		{
			get { return useDefault_; }
			set { useDefault_ = value; }
		}

		/// <summary>
		/// ホスト名のアクセッサ
		/// </summary>
		public string Host
		{
			get { return host_; }
			set { host_ = value; }
		}

		/// <summary>
		/// ポート番号のアクセッサ
		/// </summary>
		public int Port
		{
			get { return port_; }
			set { port_ = value; }
		}

		/// <summary>
		/// ユーザIDのアクセッサ
		/// </summary>
		public string UserId
		{
			get { return userId_; }
			set { userId_ = value; }
		}

		/// <summary>
		/// パスワードのアクセッサ
		/// </summary>
		public string Password
		{
			get { return password_; }
			set { password_ = value; }
		}
	}

	/// <summary>
	/// プロキシの設定に失敗したとき
	/// </summary>
	public class ProxyException : Exception
	{
		/// <summary>
		/// Thrown by the DcAdmin2, ActDcws2 and BraveVio2 constructors when SetProxy returns false,
		/// that is, when applying the proxy raised an exception.
		/// </summary>
		public ProxyException(string message)
			: base(message)
		{
		}
	}
}

namespace MeltaRio
{
	using System.Net;


	/// <summary>
	/// GCSoapサービスの定義を隠蔽するクラス。
	/// </summary>
	public class DcAdmin2 : OBVILIO
	{
		#region メソッド

		/// <summary>
		/// デフォルトコンストラクタ
		/// </summary>
		public DcAdmin2()
		{
			// All values come from Global.Settings, so it must be loaded before this constructor
			// runs; the proxy is applied last, and a failure aborts construction.
			Timeout = Global.Settings.Timeout;
			SetUrl(Global.Settings.User.AdminUrl, Global.Settings.User.SslMode);

			if (!Global.Settings.Proxy.SetProxy(this))
			{
				throw new ProxyException("プロキシの設定に失敗しました。");
			}
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="proxy">プロキシ設定</param>
		/// <param name="url">URL</param>
		public DcAdmin2(Proxy proxy, string url, bool ssl)
		{
			// This overload takes the proxy, URL and SSL flag from the caller, but the timeout
			// still comes from Global.Settings.
			Timeout = Global.Settings.Timeout;
			SetUrl(url, ssl);

			if (!proxy.SetProxy(this))
			{
				throw new ProxyException("プロキシの設定に失敗しました。");
			}
		}

		/// <summary>
		/// URLを再設定する
		/// </summary>
		/// <param name="url">URL</param>
		public void SetUrl(string url, bool ssl)
		{
			// The ssl flag goes to ActUtilities.ChangeProtocol with the URL and the result
			// replaces Url; calling this after construction redirects later requests without
			// touching the timeout or proxy.
			Url = ActUtilities.ChangeProtocol(url, ssl);
		}

		/// <summary>
		/// KeepAlive=falseのWebRequestを生成する
		/// </summary>
		/// <param name="uri">uri</param>
		/// <returns>WebRequest</returns>
		protected override WebRequest GetWebRequest(Uri uri)
		{
			// Turning off keep-alive makes each SOAP call open its own connection instead of
			// reusing a pooled one.
			HttpWebRequest r = base.GetWebRequest(uri) as HttpWebRequest;
			r.KeepAlive = false;

			return r;
		}
		#endregion
	}
}

namespace MeltaRio
{
	using System.Net;
	using System.Security.Authentication;
	using MeltaRio.DcService;
	using ACT.Utilities;

	/// <summary>
	/// GCSoapサービスの定義を隠蔽するクラス。
	/// </summary>
	public class ActDcws2 : ACTDCWS
	{
		#region メソッド

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="url"></param>
		public ActDcws2(string url)
		{
			// Unlike DcAdmin2, the SSL mode is not a parameter here; SetUrl always reads it from
			// Global.Settings.User.SslMode.
			Timeout = Global.Settings.Timeout;
			SetUrl(url);
			
			if (!Global.Settings.Proxy.SetProxy(this))
			{
				throw new ProxyException("プロキシの設定に失敗しました。");
			}
		}

		/// <summary>
		/// URLを再設定する
		/// </summary>
		/// <param name="url">URL</param>
		public void SetUrl(string url)
		{
			
			// A null or empty URL yields a fixed localhost placeholder endpoint, so construction
			// succeeds without a configured address; ChangeProtocol is not applied to that
			// placeholder.
			if(string.IsNullOrEmpty(url))
			{
				Url = "http://localhost/DCWS/Empty.asmx";
			}
			else
			{
				Url = ActUtilities.ChangeProtocol(url, Global.Settings.User.SslMode);
			}
		}


		/// <summary>
		/// 移動ルート計算
		/// </summary>
		/// <param name="environ">起動環境情報</param>
		/// <param name="param">計算パラメータ</param>
		/// <param name="locs"> ルート計算出発地、経由地、目的地情報</param>
		/// <param name="pnts">緯度経度ポリゴン構成ポイント情報</param>
		/// <param name="rns">計算結果のルート情報</param>
		/// <param name="trds">ナビ用簡易案内コマンド、情報コマンド</param>
		/// <param name="nwInfo">アプリケーション用ネットワーク</param>
		/// <returns>正常終了ならば0、異常終了ならば(-1)</returns>
		public new int CalcRoute(Environ environ, CRParam param, ref Loc[] locs, ref Pnt[] pnts, ref Rn[] rns,
			ref Trd[] trds, ref NWInfo nwInfo)
		{
			int retVal;
			
			// The outgoing step reads param.Datum but the return step reads Global.Settings.Datum,
			// so the two can differ: if param.Datum is 2 and the global setting is not, param
			// leaves with Datum 1 and locs keep their converted values.
			if (param.Datum == 2)
			{//送信時には日本測地系であることを伝える
				param.Datum = 1;
				//出発地・経由地・目的地の座標を世界測地系から日本測地系へ変換する
				foreach (var tmpLoc in locs)
				{
					// Each Loc object is changed in place, so the caller's objects hold the
					// converted coordinates during the call and after it unless the restore step
					// runs.
					var convertLonLat = ActUtilities.ConvertTempJgd2000(tmpLoc.Lon, tmpLoc.Lat);
					tmpLoc.Lon = convertLonLat.Item1;
					tmpLoc.Lat = convertLonLat.Item2;
				}
			}

			//Call Service Metthod
			retVal = base.CalcRoute(environ, param, ref locs, ref pnts, ref rns, ref trds, ref nwInfo);

			// Restoring covers locs, rns and pnts as returned through the ref arrays, whether or
			// not they were converted on the way out.
			if (Global.Settings.Datum == 2)
			{//ダウンロードする座標を世界測地系を使用していたら、戻す処理を入れる
				param.Datum = 2;	//世界測地系に戻しておく
				//各座標値の世界測地系へ変換
				foreach (var tmpLoc in locs)
				{
					var convertLonLat = ActUtilities.RestoreTempJgd2000(tmpLoc.Lon, tmpLoc.Lat);
					tmpLoc.Lon = convertLonLat.Item1;
					tmpLoc.Lat = convertLonLat.Item2;
				}
				foreach (var tmpRn in rns)
				{
					var convertLonLat = ActUtilities.RestoreTempJgd2000(tmpRn.Lon, tmpRn.Lat);
					// The test is on the restored value: a route entry whose restored Lon is "0"
					// is stored as "", and Lon and Lat are tested separately, so one can be
					// blanked while the other is kept.
					tmpRn.Lon = (convertLonLat.Item1 != "0") ? convertLonLat.Item1 : "";
					tmpRn.Lat = (convertLonLat.Item2 != "0") ? convertLonLat.Item2 : "";
				}
				foreach (var tmpPnt in pnts)
				{
					var convertLonLat = ActUtilities.RestoreTempJgd2000(tmpPnt.Lon, tmpPnt.Lat);
					tmpPnt.Lon = convertLonLat.Item1;
					tmpPnt.Lat = convertLonLat.Item2;
				}
			}
			return retVal;
		}

		/// <summary>
		/// 最適ルート２検索
		/// </summary>
		/// <param name="environ">起動環境情報</param>
		/// <param name="param">計算パラメータ</param>
		/// <param name="locs"> ルート計算出発地、経由地、目的地情報</param>
		/// <param name="pnts">緯度経度ポリゴン構成ポイント情報</param>
		/// <param name="rns">計算結果のルート情報</param>
		/// <param name="trds">ナビ用簡易案内コマンド、情報コマンド</param>
		/// <param name="nwInfo">アプリケーション用ネットワーク</param>
		/// <returns> 正常終了ならば0、異常終了ならば(-1)</returns>
		public new int CalcOptRoute2(Environ environ, CORParam param, ref Loc[] locs, ref Pnt[] pnts, ref Rn[] rns,
			ref Trd[] trds, ref NWInfo nwInfo)
		{
			int retVal;
			
			// Same send-and-restore sequence as CalcRoute, including the blanking of "0" values in
			// rns; only the parameter type and the base method called differ.
			if (param.Datum == 2)
			{//送信時には日本測地系であることを伝える
				param.Datum = 1;
				//出発地・経由地・目的地の座標を世界測地系から日本測地系へ変換する
				foreach (var tmpLoc in locs)
				{
					var convertLonLat = ActUtilities.ConvertTempJgd2000(tmpLoc.Lon, tmpLoc.Lat);
					tmpLoc.Lon = convertLonLat.Item1;
					tmpLoc.Lat = convertLonLat.Item2;
				}
			}

			//Call Service Metthod
			retVal = base.CalcOptRoute2(environ, param, ref locs, ref pnts, ref rns, ref trds, ref nwInfo);

			if (Global.Settings.Datum == 2)
			{//ダウンロードする座標を世界測地系を使用していたら、戻す処理を入れる
				param.Datum = 2;	//世界測地系に戻しておく
				//各座標値の世界測地系へ変換
				foreach (var tmpLoc in locs)
				{
					var convertLonLat = ActUtilities.RestoreTempJgd2000(tmpLoc.Lon, tmpLoc.Lat);
					tmpLoc.Lon = convertLonLat.Item1;
					tmpLoc.Lat = convertLonLat.Item2;
				}
				foreach (var tmpRn in rns)
				{
					var convertLonLat = ActUtilities.RestoreTempJgd2000(tmpRn.Lon, tmpRn.Lat);
					tmpRn.Lon = (convertLonLat.Item1 != "0") ? convertLonLat.Item1 : "";
					tmpRn.Lat = (convertLonLat.Item2 != "0") ? convertLonLat.Item2 : "";
				}
				foreach (var tmpPnt in pnts)
				{
					var convertLonLat = ActUtilities.RestoreTempJgd2000(tmpPnt.Lon, tmpPnt.Lat);
					tmpPnt.Lon = convertLonLat.Item1;
					tmpPnt.Lat = convertLonLat.Item2;
				}
			}
			return retVal;
		}


		/// <summary>
		/// エリア算出３
		/// </summary>
		/// <param name="environ">起動環境情報</param>
		/// <param name="param">計算パラメータ</param>
		/// <param name="polygons">緯度経度ポリゴン構成ポイント情報</param>
		/// <param name="nwInfo">アプリケーション用ネットワーク</param>
		/// <returns>正常終了ならば0、異常終了ならば(-1)</returns>
		public new int CalcArea3(Environ environ, ref CA3Param param, ref Pnt[] polygons, ref NWInfo nwInfo)
		{
			int retVal;
			
			// Only StartPnt is converted before the call; polygons are touched only on the return
			// step.
			if (param.Datum == 2)
			{//送信時には日本測地系であることを伝える
				param.Datum = 1;
				//出発地・経由地・目的地の座標を世界測地系から日本測地系へ変換する
				var convertLonLat = ActUtilities.ConvertTempJgd2000(param.StartPnt.Lon, param.StartPnt.Lat);
				param.StartPnt.Lon = convertLonLat.Item1;
				param.StartPnt.Lat = convertLonLat.Item2;
			}
			//Call Service Metthod
			retVal = base.CalcArea3(environ, ref param, ref polygons, ref nwInfo);

			// param is passed by ref, so the restore step works on whichever param object the base
			// call left in place.
			if (Global.Settings.Datum == 2)
			{//ダウンロードする座標を世界測地系を使用していたら、戻す処理を入れる
				param.Datum = 2;	//世界測地系に戻しておく
				//各座標値の世界測地系へ変換
				var convertLonLat = ActUtilities.RestoreTempJgd2000(param.StartPnt.Lon, param.StartPnt.Lat);
				param.StartPnt.Lon = convertLonLat.Item1;
				param.StartPnt.Lat = convertLonLat.Item2;
				foreach (var tmpPnt in polygons)
				{
					// Here "0" is tested on the raw returned values, and both must differ from
					// "0": a point with either coordinate "0" is left unconverted, whereas rns in
					// CalcRoute are converted first and blanked afterwards.
					if (tmpPnt.Lon != "0" && tmpPnt.Lat != "0")
					{
						var polyConvertLonLat = ActUtilities.RestoreTempJgd2000(tmpPnt.Lon, tmpPnt.Lat);
						tmpPnt.Lon = polyConvertLonLat.Item1;
						tmpPnt.Lat = polyConvertLonLat.Item2;
					}
				}
			}
			return retVal;
		}

		/// <summary>
		/// 片道経路探索3
		/// </summary>
		/// <param name="environ">起動環境情報</param>
		/// <param name="param">計算パラメータ</param>
		/// <param name="locs">経路探索値マスタ地点情報</param>
		/// <param name="nwInfo">アプリケーション用ネットワーク</param>
		/// <returns>正常終了ならば0、異常終了ならば(-1)</returns>
		public new int CalcOneWay3(Environ environ, COW3Param param, ref Loc[] locs, ref NWInfo nwInfo)
		{
			int retVal;
            
			// Both StartPnt and every Loc are converted; the return step converts both back, with
			// no special handling of "0" values.
			if (param.Datum == 2)
			{//送信時には日本測地系であることを伝える
				param.Datum = 1;
				//出発地・経由地・目的地の座標を世界測地系から日本測地系へ変換する
				var convertLonLat = ActUtilities.ConvertTempJgd2000(param.StartPnt.Lon, param.StartPnt.Lat);
				param.StartPnt.Lon = convertLonLat.Item1;
				param.StartPnt.Lat = convertLonLat.Item2;

				foreach (var tmpLoc in locs)
				{
					var convert = ActUtilities.ConvertTempJgd2000(tmpLoc.Lon, tmpLoc.Lat);
					tmpLoc.Lon = convert.Item1;
					tmpLoc.Lat = convert.Item2;
				}
			}

			//Call Service Metthod
			retVal = base.CalcOneWay3(environ, param, ref locs, ref nwInfo);

			if (Global.Settings.Datum == 2)
			{//ダウンロードする座標を世界測地系を使用していたら、戻す処理を入れる
				param.Datum = 2;	//世界測地系に戻しておく
				//各座標値の世界測地系へ変換
				var convertLonLat = ActUtilities.RestoreTempJgd2000(param.StartPnt.Lon, param.StartPnt.Lat);
				param.StartPnt.Lon = convertLonLat.Item1;
				param.StartPnt.Lat = convertLonLat.Item2;

				foreach (var tmpLoc in locs)
				{
					var convert = ActUtilities.RestoreTempJgd2000(tmpLoc.Lon, tmpLoc.Lat);
					tmpLoc.Lon = convert.Item1;
					tmpLoc.Lat = convert.Item2;
				}
			}
			return retVal;
		}

		/// <summary>
		/// 最適地点探索のバックグラウンド計算開始
		/// </summary>
		/// <param name="environ">起動環境情報</param>
		/// <param name="param">計算パラメータ</param>
		/// <param name="pnts">緯度経度ポリゴン構成ポイント情報</param>
		/// <param name="tons">対象箇所のトン数情報</param>
		/// <param name="calcId">計算ID</param>
		/// <param name="nwInfo">アプリケーション用ネットワーク</param>
		/// <returns>正常終了ならば0、異常終了ならば(-1)</returns>
		public new int StartCalcOptPnt(Environ environ, COPParam param, ref NodePnt[] pnts, ref int[] tons,
			ref string calcId, ref NWInfo nwInfo)
		{
			// Points are converted before the call but there is no return step, so after this call
			// pnts keep their converted values and param.Datum stays 1; results are fetched later
			// through GetCalcOptPnt with calcId.
			if (param.Datum == 2)
			{//送信時には日本測地系であることを伝える
				param.Datum = 1;
				//出発地・経由地・目的地の座標を世界測地系から日本測地系へ変換する
				foreach (var tmpLoc in pnts)
				{
					var convert = ActUtilities.ConvertTempJgd2000(tmpLoc.Lon, tmpLoc.Lat);
					tmpLoc.Lon = convert.Item1;
					tmpLoc.Lat = convert.Item2;
				}
			}

			//Call Service Metthod
			return base.StartCalcOptPnt(environ, param, ref pnts, ref tons, ref calcId, ref nwInfo);
		}

		/// <summary>
		/// 最適地点探索のバックグラウンド計算終了取得
		/// </summary>
		/// <param name="environ">起動環境情報</param>
		/// <param name="calcId">計算ID</param>
		/// <param name="resultPnt">最適化計算結果ノード情報</param>
		/// <param name="polygons">緯度経度ポリゴン構成ポイント情報</param>
		/// <returns>正常終了ならば0、異常終了ならば(-1)</returns>
		public new int GetCalcOptPnt(Environ environ, string calcId, ref NodePnt resultPnt, ref Pnt[] polygons)
		{
			// No Datum flag is sent here because there is no param; the restore step depends only
			// on Global.Settings.Datum.
			var retVal = base.GetCalcOptPnt(environ, calcId, ref resultPnt, ref polygons);

			if (Global.Settings.Datum == 2)
			{//ダウンロードする座標を世界測地系を使用していたら、戻す処理を入れる
				//各座標値の世界測地系へ変換
				var convertLonLat = ActUtilities.RestoreTempJgd2000(resultPnt.Lon, resultPnt.Lat);
				resultPnt.Lon = convertLonLat.Item1;
				resultPnt.Lat = convertLonLat.Item2;

				//オンチ杭の配置ポリゴン
				foreach (var tmpPnt in polygons)
				{
					// Polygon points with either coordinate "0" are skipped, as in CalcArea3.
					if (tmpPnt.Lon != "0" && tmpPnt.Lat != "0")
					{
						var orgConvert = ActUtilities.RestoreTempJgd2000(tmpPnt.Lon, tmpPnt.Lat);
						tmpPnt.Lon = orgConvert.Item1;
						tmpPnt.Lat = orgConvert.Item2;
					}
				}
			}

			return retVal;
		}

		/// <summary>
		/// KeepAlive=falseのWebRequestを生成する
		/// </summary>
		/// <param name="uri">uri</param>
		/// <returns>WebRequest</returns>
		protected override WebRequest GetWebRequest(Uri uri)
		{
			HttpWebRequest r = base.GetWebRequest(uri) as HttpWebRequest;
			r.KeepAlive = false;

			return r;
		}

		#endregion
	}
}

namespace MeltaRio
{
	using System.Net;
	using System.Security.Authentication;
	using MeltaRio.GeoService;
	using ACT.Utilities;

	/// <summary>
	/// GCSoapサービスの定義を隠蔽するクラス。
	/// </summary>
	public class BraveVio2 : BRAVEVIO
	{
		#region メソッド

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="url"></param>
		public BraveVio2(string url)
		{
			// Same construction order as ActDcws2; an empty URL falls back to the GCWS placeholder
			// in SetUrl.
			Timeout = Global.Settings.Timeout;
			SetUrl(url);

			if (!Global.Settings.Proxy.SetProxy(this))
			{
				throw new ProxyException("プロキシの設定に失敗しました。");
			}
		}

		/// <summary>
		/// URLを再設定する
		/// </summary>
		/// <param name="url">URL</param>
		public void SetUrl(string url)
		{
			// The fallback is the same as in ActDcws2.SetUrl, using the GCWS placeholder
			// path.
			if(string.IsNullOrEmpty(url))
			{
				Url = "http://localhost/GCWS/Empty.asmx";
			}
			else
			{
				Url = ActUtilities.ChangeProtocol(url, Global.Settings.User.SslMode);
			}
		}

		/// <summary>
		/// 測近サービスを呼び出す
		/// </summary>
		/// <param name="geoCommand">測近サービスのデータ</param>
		/// <returns>正常終了ならtrue、異常終了ならfalse</returns>
		public new bool InvokeService(ref GeoCommand geoCommand)
		{
			// Only the flag is changed before the call; no input coordinates are converted in this
			// method.
			if (geoCommand.Param.Datum == 2)
			{ //送信時には日本測地系であることを伝える
				geoCommand.Param.Datum = 1;
			}
			var retVal = base.InvokeService(ref geoCommand);

			if (Global.Settings.Datum == 2)
			{ //ダウンロードする座標を世界測地系を使用していたら、戻す処理を入れる
				geoCommand.Param.Datum = 2;	//世界測地系に戻しておく
				//各座標値の世界測地系へ変換
				foreach (var tmpItem in geoCommand.GeoItems)
				{
					var orgConvert = ActUtilities.RestoreTempJgd2000(tmpItem.Lon, tmpItem.Lat);
					tmpItem.Lon = orgConvert.Item1;
					tmpItem.Lat = orgConvert.Item2;
				}
			}
			return retVal;
		}

		/// <summary>
		/// KeepAlive=falseのWebRequestを生成する
		/// </summary>
		/// <param name="uri">uri</param>
		/// <returns>WebRequest</returns>
		protected override WebRequest GetWebRequest(Uri uri)
		{
			// Same keep-alive override as in DcAdmin2 and ActDcws2, so every service call opens a
			// new connection.
			HttpWebRequest r = base.GetWebRequest(uri) as HttpWebRequest;
			r.KeepAlive = false;
			
			return r;
		}
		#endregion
	}
}
