/*
 * Static helpers for the admin and distance-calculation web services. They fetch user information
 * and the usable road-data list through DcAdmin2, pick a calculation server, and copy admin
 * connection settings into the DC and Geo environ types. They also wait out the per-user
 * calculation interval while updating a progress window, enforce trial calculation counts before
 * and after a run, and turn service failures and exceptions into Japanese user messages. The
 * shared state is Global.Settings.User: the check methods write its UserInfo, and WaitDistCalcTime
 * and GetUsableDCServer read UserInfo, LastDCTime and Road from it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MeltaRio.AdminService;
using MeltaRio.Views;
using MeltaRio.Properties;
using System.Net;
using System.Net.Sockets;
using System.Windows;
using MeltaRio.GeoService;
using ACT.Utilities;
using Act.Dcws;

namespace MeltaRio
{
	#region クラス:Service
	/// <summary>
	/// 各サービス処理を定義します。
	/// </summary>
	internal class Service
	{
		#region 定数:メッセージ
		/// <summary>
		/// メッセージを定義します。
		/// </summary>
		private static class Message
		{
			/// <summary>計算間隔待機中メッセージ書式（ {0} 計算間隔）</summary>
			public const string ProgressWaitTimeFormat = "計算間隔待機中 残り {0} 秒...";
			/// <summary>残存計算回数が 0 回メッセージ</summary>
			public const string RestCountZero = "残存計算回数が 0 回になりました。ご試用頂き有り難うございました。";
			/// <summary>試用期間中メッセージ書式（ {0} 残回数）</summary>
			public const string RestCountFormat = "試用期間中です。あと {0} 回計算できます。";
			/// <summary>プロキシ設定失敗メッセージ</summary>
			public static readonly string SetProxyFailed =
				"プロキシの設定に失敗しました。" + Environment.NewLine + "入力値を確認してください。";
			/// <summary>ユーザ情報取得失敗メッセージ</summary>
			public static readonly string GetUserInfoFailed =
				"ユーザ情報の取得に失敗しました。" + Environment.NewLine + "以下のユーザ情報を確認し入力してください。"
					+ Environment.NewLine + "・ユーザID" + Environment.NewLine + "・パスワード" + Environment.NewLine
					+ Environment.NewLine + "もしくは期限切れのユーザIDです。";

			/// <summary>計算用道路データ情報取得失敗メッセージ</summary>
			public static readonly string GetNwInfosFailed =
				"計算用道路データ情報の取得に失敗しました。" + Environment.NewLine + "正しいユーザID、パスワード、管理サーバURLを入力してください。";
			/// <summary>距離計算サーバ情報取得失敗メッセージ</summary>
			public static readonly string GetUsableServerFailed =
				"距離計算サーバ情報の取得に失敗しました。" + Environment.NewLine + "計算用道路データ選択の設定を確認してください。";
			/// <summary>選択ポリゴン・距離計算表示可能回数不足メッセージ</summary>
			public static readonly string RestCountNotEnough =
				"「ポリゴン計算表示」と「所要時間と道のり表示」を同時に行うためには、" + Environment.NewLine +
				"残存計算回数が 2 回以上必要です。";
			/// <summary>発着マトリクス作成残存計算回数不足メッセージ書式（ {0} 必要回数 {1} 残回数）</summary>
			public static readonly string RestCountNotEnoughFormat =
				"発着マトリクスを作成するためには、距離計算を {0} 回行う必要があります。" + Environment.NewLine +
				"試用期間中の残存計算回数が {1} 回のため、発着マトリクス計算を実行することができません。";
			/// <summary>発着マトリクス作成確認メッセージ書式（ {0} 必要回数最少 {1} 必要回数最大 {2} 残回数）</summary>
			public static readonly string AskRestCountFormat =
				"発着マトリクスを作成するためには、" + Environment.NewLine +
				"距離計算を最小で {0} 回、最大で {1} 回行う必要があります。" + Environment.NewLine +
				"残存計算回数は {2} 回です。計算を開始してもよろしいですか？";
		}
		#endregion

		#region 定数:キャプション
		/// <summary>
		/// キャプションを定義します。
		/// </summary>
		private static class Caption
		{
			/// <summary>試用会員</summary>
			public const string Trial = "試用会員";
		}
		#endregion

		#region 定数:ログ
		/// <summary>
		/// ログを定義します。
		/// </summary>
		private static class Log
		{
			/// <summary>GetDCWSMessage失敗メッセージ</summary>
			public const string GetDCWSMessageFailed = "GetDCWSMessageに失敗しました。";
		}
		#endregion

		#region 定数:交通機関フラグ
		/// <summary>
		/// 交通機関フラグを定義します。
		/// </summary>
		private static class TransportFlag
		{
			/// <summary>高速道路</summary>
			public const int Highway = 1;
			/// <summary>北海道、沖縄のみフェリー</summary>
			public const int FerryHokkaidoOkinawa = 2;
			/// <summary>フェリー</summary>
			public const int Ferry = 4;
			/// <summary>鉄道</summary>
			public const int Railroad = 8;
			/// <summary>航空機</summary>
			public const int Airway = 16;
			/// <summary>特急</summary>
			public const int Express = 64;
			/// <summary>内航船</summary>
			public const int CoastalShip = 64;
		}
		#endregion

		#region メソッド
		/// <summary>
		/// ユーザ情報を取得します。
		/// </summary>
		/// <param name="user">ユーザ</param>
		/// <param name="proxy">プロキシ</param>
		/// <param name="userInfo">ユーザ情報</param>
		/// <param name="message">出力メッセージ</param>
		/// <returns>処理結果（true：成功・false：失敗）</returns>
		public static bool GetUserInformation(User user, Proxy proxy, out UserInformation4 userInfo, out string message)
		{
			#region 初期化
			// The out parameters are cleared first because every return path must assign them; ret
			// only becomes true when the admin call itself reports success.
			bool ret = false;
			userInfo = null;
			message = null;

			// url stays null here, so in the NotSupportedException branch of GetErrorMessage the
			// null check fails and the ServerUrl message is chosen.
			string url = null;
			#endregion

			// 設定が不完全の場合は終了
			if (String.IsNullOrEmpty(user.UserID) && String.IsNullOrEmpty(user.Password))
			{
				// This early return happens only when both ID and password are empty; it yields
				// false with a null message, so callers get no text to show. If either value is
				// set, the request goes ahead.
				return ret;
			}

			try
			{
				// A fresh DcAdmin2 is built on each call from the current proxy, admin URL and SSL
				// mode, so changed settings take effect on the next call.
				DcAdmin2 admin = new DcAdmin2(proxy, user.AdminUrl, user.SslMode);
				// The password is sent in the UUID field of the admin Environ.
				AdminService.Environ environ = new AdminService.Environ { UserID = user.UserID, UUID = user.Password };
				UserInformation4 tmpUserInfo = new UserInformation4();

				if (admin.GetUserInformation4(environ, ref tmpUserInfo))
				{
					// The object filled by ref is only published on success; on a false result
					// userInfo stays null.
					userInfo = tmpUserInfo;
					ret = true;
				}
				else
				{
					// A false result without an exception gets the fixed user-info message rather
					// than a classified connection message.
					message = Message.GetUserInfoFailed;
				}
			}
			catch (ProxyException ex)
			{
				// The proxy catch has to stand before the general Exception catch, and it reports
				// a fixed settings-input message instead of the exception text.
				message = Message.SetProxyFailed;
				Logger.Write(LogEntryType.Error, 5001, message, ex);
			}
			catch (Exception ex)
			{
				// GetErrorMessage can return null (for example a non-proxy WebException that
				// matches no socket or name case), so the generic message is used as a fallback.
				message = GetErrorMessage(ex, user, proxy, url);
				if (String.IsNullOrEmpty(message))
				{
					message = GetErrorMessage(ConnectionErrorType.None);
				}

				Logger.Write(LogEntryType.Error, 5001, message, ex);
			}
			return ret;
		}

		/// <summary>
		/// 計算用道路データ情報を取得します。
		/// </summary>
		/// <param name="user">ユーザ</param>
		/// <param name="proxy">プロキシ</param>
		/// <param name="nwInfos">計算用道路データ情報リスト</param>
		/// <param name="message">出力メッセージ</param>
		/// <returns>処理結果（true：成功・false：失敗）</returns>
		public static bool GetNwInfos(User user, Proxy proxy, out List<NWInfo> nwInfos, out string message)
		{
			#region 初期化
			bool ret = false;
			nwInfos = null;
			message = null;

			string url = null;
			#endregion

			try
			{
				DcAdmin2 admin = new DcAdmin2(proxy, user.AdminUrl, user.SslMode);
				AdminService.Environ environ = new AdminService.Environ { UserID = user.UserID, UUID = user.Password };
				// Starts from an empty array so the ref argument is non-null; on success its
				// contents are copied into a new List.
				NWInfo[] tmpNwInfos = new NWInfo[0];

				if (admin.GetUsableNWInfos(environ, ref tmpNwInfos))
				{
					nwInfos = new List<NWInfo>(tmpNwInfos);
					ret = true;
				}
				else
				{
					message = Message.GetNwInfosFailed;
				}
			}
			catch (ProxyException ex)
			{
				// Unlike GetUserInformation, this shows the proxy exception's own message text.
				message = ex.Message;
				Logger.Write(LogEntryType.Error, 5002, message, ex);
			}
			catch (Exception ex)
			{
				message = GetErrorMessage(ex, user, proxy, url);
				if (String.IsNullOrEmpty(message))
				{
					message = GetErrorMessage(ConnectionErrorType.None);
				}

				Logger.Write(LogEntryType.Error, 5002, message, ex);
			}
			return ret;
		}

		/// <summary>
		/// 距離計算サーバ情報を取得します。
		/// </summary>
		/// <param name="environ">距離計算サーバ情報</param>
		/// <returns>処理結果（true：成功・false：失敗）</returns>
		public static bool GetUsableDCServer(out AdminService.Environ environ)
		{
			#region 初期化
			// Host and Port come from the saved admin settings, while UserID and UUID are
			// overwritten from the current user's ID and password.
			AdminService.Environ tmpEnviron = Global.Settings.User.GetAdminEnviron();
			tmpEnviron.UserID = Global.Settings.User.UserID;
			tmpEnviron.UUID = Global.Settings.User.Password;

			// This instance is built without the proxy, URL and SSL arguments that the other
			// methods pass.
			DcAdmin2 admin = new DcAdmin2();

			bool ret = false;
			#endregion

			try
			{
				// tmpEnviron is passed by ref so the service can fill in the server to use,
				// selected for the user's road data converted to an admin NWInfo.
				if (admin.GetUsableDCServer(ref tmpEnviron, Global.Settings.User.Road.ToAdminNwInfo()))
				{
					ret = true;
				}
			}
			catch (Exception ex)
			{
				// Exceptions are logged and swallowed, so the caller only sees false.
				Logger.Write(LogEntryType.Error, 5000, Message.GetUsableServerFailed, ex);
			}

			// environ is assigned on every path, including failure, holding whatever tmpEnviron
			// contains at that point.
			environ = tmpEnviron;
			return ret;
		}

		/// <summary>
		/// 計算失敗メッセージを作成します。
		/// </summary>
		/// <param name="dcService">ActDcwsインスタンス</param>
		/// <param name="dcEnviron">距離計算サーバ情報</param>
		/// <param name="result">失敗ステータスコード</param>
		/// <param name="baseMessage">基本メッセージ</param>
		/// <returns>計算失敗メッセージ</returns>
		public static string CreateFailMessage(ActDcws2 dcService, MeltaRio.DcService.Environ dcEnviron, int result, string baseMessage)
		{
			#region 初期化
			string message = null;
			#endregion

			try
			{
				// The server turns the failure status code into its own text; if this throws,
				// message stays null and only baseMessage is returned.
				message = dcService.GetDCWSMessage(dcEnviron, result);
			}
			catch (Exception ex)
			{
				Logger.Write(LogEntryType.Error, 6000, Log.GetDCWSMessageFailed, ex);
			}

			string tmp = baseMessage;
			// The node-code hint is only considered when the server returned text, and it searches
			// the combined string, so matching phrases in baseMessage also trigger it.
			if (!String.IsNullOrEmpty(message))
			{
				tmp += Environment.NewLine + message;
				tmp = AppendNodeCodeMessage(tmp);
			}

			return tmp.ToString();
		}

		/// <summary>
		/// ノードコードメッセージを生成します。
		/// </summary>
		/// <param name="baseMessage">基本メッセージ</param>
		/// <returns>ノードコードメッセージ</returns>
		public static string AppendNodeCodeMessage(string baseMessage)
		{
			// IndexOf returning 0 or more means the phrase occurs anywhere in the message, so both
			// node-not-found wordings get the same advice appended.
			if (baseMessage.IndexOf("ノードが見つかりませんでした") >= 0 ||
				baseMessage.IndexOf("ノードが計算用道路データに存在しません") >= 0)
			{
				baseMessage += Environment.NewLine + "計算地点登録ウィンドウの地点リストの右クリックメニューから「ノードコードをクリア」を選択して、ノードコードを消去してから計算をしてください。";
			}

			return baseMessage;
		}

		/// <summary>
		/// 距離計算サーバ情報を作成します。
		/// </summary>
		/// <param name="adminEnviron">距離計算サーバ情報</param>
		/// <returns>距離計算サーバ情報</returns>
		public static MeltaRio.DcService.Environ CreateDcEnviron(MeltaRio.AdminService.Environ adminEnviron)
		{
			// Only UserID, UUID, Host and Port are copied; any other field of the DC Environ keeps
			// its default value.
			return new MeltaRio.DcService.Environ
			{
				UserID = adminEnviron.UserID,
				UUID = adminEnviron.UUID,
				Host = adminEnviron.Host,
				Port = adminEnviron.Port
			};
		}

		/// <summary>
		/// 地図サーバ情報を作成します。
		/// </summary>
		/// <param name="adminEnviron">距離計算サーバ情報</param>
		/// <returns>地図サーバ情報</returns>
		public static MeltaRio.GeoService.Environ CreateGeoEnviron(MeltaRio.AdminService.Environ adminEnviron)
		{
			// The map service is addressed with the same host and port as the admin environ given,
			// typically the server chosen by GetUsableDCServer.
			return new MeltaRio.GeoService.Environ
			{
				UserID = adminEnviron.UserID,
				UUID = adminEnviron.UUID,
				Host = adminEnviron.Host,
				Port = adminEnviron.Port
			};
		}

		/// <summary>
		/// 距離計算間隔を待機します。
		/// </summary>
		/// <param name="count">進捗の総数</param>
		/// <param name="current">進捗の現在値</param>
		/// <param name="text">追加表示テキスト</param>
		/// <param name="progressWindow">進捗ウィンドウ</param>
		/// <returns>処理結果（true：開始・false：中止）</returns>
		public static bool WaitDistCalcTime(int count, int current, string text, ProgressWindow progressWindow)
		{
			// Loops until CalcInterval seconds have passed since LastDCTime. LastDCTime is not
			// updated here, so the caller must record it after each calculation. An interval of
			// zero or less skips the loop and returns true at once.
			while ((DateTime.Now - Global.Settings.User.LastDCTime).TotalSeconds < Global.Settings.User.UserInfo.CalcInterval)
			{
				// Remaining whole seconds for display: with CalcInterval 10 and 3.7 s elapsed,
				// Floor gives 3 and the text shows 7.
				double interval = Global.Settings.User.UserInfo.CalcInterval
					- Math.Floor((DateTime.Now - Global.Settings.User.LastDCTime).TotalSeconds);

				var message = new StringBuilder();
				message.AppendFormat(Message.ProgressWaitTimeFormat, interval);
				if (!String.IsNullOrEmpty(text))
				{
					message.AppendLine();
					message.Append(text);
				}

				// A false return from UpdateProgress is treated as cancellation. Otherwise the
				// loop sleeps one second, so the wait can run up to a second past the interval.
				if (progressWindow.UpdateProgress.Invoke(count, current, message.ToString(), true))
				{
					System.Threading.Thread.Sleep(1000);
				}
				else
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// 距離計算間隔を待機します。
		/// </summary>
		/// <param name="count">進捗の総数</param>
		/// <param name="current">進捗の現在値</param>
		/// <param name="text">追加表示テキスト</param>
		/// <param name="progressWindow">進捗ウィンドウ</param>
		/// <returns>処理結果（true：開始・false：中止）</returns>
		public static bool WaitDistCalcTime(int count, int current, string text, TaskProgressWindow progressWindow)
		{
			// Same wait as the ProgressWindow overload, for TaskProgressWindow; the settings user
			// is read once into a local.
			var user = Global.Settings.User;

			while ((DateTime.Now - user.LastDCTime).TotalSeconds < user.UserInfo.CalcInterval)
			{
				double interval = user.UserInfo.CalcInterval
					- Math.Floor((DateTime.Now - user.LastDCTime).TotalSeconds);

				var message = new StringBuilder();
				message.AppendFormat(Message.ProgressWaitTimeFormat, interval);
				if (!String.IsNullOrEmpty(text))
				{
					message.AppendLine();
					message.Append(text);
				}

				// This window's delegate takes an extra argument, passed as null here.
				if (progressWindow.UpdateProgress.Invoke(count, current, message.ToString(), null, true))
				{
					System.Threading.Thread.Sleep(1000);
				}
				else
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// 計算前のユーザ情報をチェックします。
		/// </summary>
		/// <param name="calcAreaAndOneWay">ポリゴン＋距離計算フラグ（true：ポリゴン＋距離計算を行う 場合）</param>
		/// <param name="calcMatrix">距離マトリクス作成フラグ（true：距離マトリクス作成を行う 場合）</param>
		/// <param name="calcNum">計算回数</param>
		/// <param name="progressWindow">進捗ウィンドウ</param>
		/// <returns>成功／失敗</returns>
		public static bool CheckUserInfoPrev(bool calcAreaAndOneWay, bool calcMatrix, int calcNum, ProgressWindow progressWindow)
		{
			UserInformation4 userInfo;
			string message;

			// The user information is fetched fresh and stored in the global settings, so the
			// counts checked below and the CalcInterval used by WaitDistCalcTime are current.
			if (GetUserInformation(Global.Settings.User, Global.Settings.Proxy, out userInfo, out message))
			{
				Global.Settings.User.UserInfo = userInfo;

				// 計算試行は　-1以上
				if (userInfo.MaxCalcCount > -1)
				{
					// A MaxCalcCount of -1 or less skips every count check and the method returns
					// true; otherwise restCount is the number of trial calculations left.
					int restCount = userInfo.MaxCalcCount - userInfo.CalcCount;

					// Only exactly zero stops here. A negative restCount falls through: the two
					// mode checks below reject it, and a call with neither mode passes.
					if (restCount == 0)
					{
						// ShowMessageBox runs the dialog lambda through the progress window and
						// returns its MessageBoxResult.
						progressWindow.ShowMessageBox(() => WpfUtilities.ShowInfoMessage(
							progressWindow, Message.RestCountZero, Caption.Trial));

						return false;
					}
					else
					{
						// 通常計算（ポリゴンと距離計算）
						if (calcAreaAndOneWay)
						{
							// 試行回数が１以下であれば、終了
							if (restCount <= 1)
							{
								// Area plus distance display uses two calculations, so a restCount
								// of 1 or less is refused.
								progressWindow.ShowMessageBox(() => WpfUtilities.ShowInfoMessage(
									progressWindow, Message.RestCountNotEnough, Caption.Trial));
								return false;
							}
						}
						// 発着マトリクス作成
						else if (calcMatrix)
						{
							// For example restCount 5 and calcNum 6 gives -1, so the refusal shows
							// "6 回" needed and "5 回" left.
							if ((restCount - calcNum) < 0)
							{
								progressWindow.ShowMessageBox(() => WpfUtilities.ShowInfoMessage(progressWindow,
									String.Format(Message.RestCountNotEnoughFormat, calcNum, restCount), Caption.Trial));

								return false;
							}
							else
							{
								// 実行の可否を確認
								if (progressWindow.ShowMessageBox(() => WpfUtilities.ShowYesNoMessage(
									progressWindow, string.Format(Message.AskRestCountFormat, calcNum, calcNum * 2, restCount), "確認")) == MessageBoxResult.No)
								{
									// The confirmation offers calcNum as the minimum and calcNum *
									// 2 as the maximum count (3 gives 3 to 6). Only an explicit No
									// stops the run.
									return false;
								}
							}
						}
					}
				}
			}
			else
			{
				// A failed fetch always shows the fixed user-info message; the classified message
				// returned by GetUserInformation is not used here.
				progressWindow.ShowMessageBox(() => WpfUtilities.ShowErrorMessage(
					progressWindow, Message.GetUserInfoFailed, Caption.Trial));

				return false;
			}

			// Reached when the count is unlimited, the checks passed, or neither calculation mode
			// was requested.
			return true;
		}

		/// <summary>
		/// 計算前のユーザ情報をチェックします（発着マトリクス作成）。
		/// </summary>
		/// <param name="calcNumAdd">今回の計算回数</param>
		/// <param name="requireMessage">残存計算回数の不足・実行確認メッセージを表示する場合 true</param>
		/// <param name="dialog">進捗ウィンドウ</param>
		/// <returns>成功／失敗</returns>
		public static bool CheckUserInfoPrev(int calcNumAdd, bool requireMessage, ProgressWindow dialog)
		{
			// requireMessage is passed in the calcMatrix position and calcAreaAndOneWay is false.
			// So with requireMessage false only the fetch and zero-count checks run, and with true
			// the matrix count check and confirmation run for calcNumAdd.
			return CheckUserInfoPrev(false, requireMessage, calcNumAdd, dialog);
		}

		/// <summary>
		/// 計算後のユーザ情報をチェックします。
		/// </summary>
		/// <param name="progressWindow">進捗ウィンドウ</param>
		/// <returns>成功／失敗</returns>
		public static bool CheckUserInfoAfter(ProgressWindow progressWindow)
		{
			UserInformation4 userInfo;
			string message;

			// Refreshes the counts after a calculation; a failed fetch shows nothing.
			if (GetUserInformation(Global.Settings.User, Global.Settings.Proxy, out userInfo, out message))
			{
				Global.Settings.User.UserInfo = userInfo;

				// 計算試行は　-1以上
				if (userInfo.MaxCalcCount > -1)
				{
					// For a limited account the remaining count is always reported, with the zero
					// case worded as the end of the trial.
					int restCount = userInfo.MaxCalcCount - userInfo.CalcCount;
					string trialMessage;

					// ０はもう計算の試行を行えません
					if (restCount == 0)
					{
						trialMessage = Message.RestCountZero;
					}
					else
					{
						trialMessage = string.Format(Message.RestCountFormat, restCount);
					}

					progressWindow.ShowMessageBox(() => WpfUtilities.ShowInfoMessage(
						progressWindow, trialMessage, Caption.Trial));
				}
			}

			// Returns true on every path, so callers cannot use the result to detect a failed
			// refresh.
			return true;
		}

		/// <summary>
		/// 距離計算サーバ情報取得の状態メッセージを作成します。
		/// </summary>
		/// <param name="success">成功・失敗フラグ</param>
		/// <param name="url">距離計算サーバURL</param>
		/// <param name="environ">距離計算サーバー設定</param>
		/// <returns>メッセージ</returns>
		public static string CreateStatusMessage(bool success, string url, MeltaRio.DcService.Environ environ)
		{
			// Both wordings read Host and Port from environ, so environ must not be null.
			return success
				? String.Format("距離計算サーバURL {0} リスナIPアドレス {1} ポート番号 {2} から情報を取得しました", url, environ.Host, environ.Port)
				: String.Format("距離計算サーバURL {0} リスナIPアドレス {1} ポート番号 {2} から情報を取得できませんでした", url, environ.Host, environ.Port);
		}

		/// <summary>
		/// ロードから地図モードを取得します。
		/// </summary>
		/// <param name="road">ロード</param>
		/// <returns>地図モード</returns>
		public static MapMode GetRouteMapMode(Models.Road road)
		{
			// Only exact flag combinations map to a mode, checked in order; any other combination
			// falls back to Car at the end.
			if (road.Car && !road.Walk && !road.Airway &&
				!road.Ferry && !road.Railroad && 
				!road.RailroadFreight && !road.Ship)
			{
				return MapMode.Car;
			}

			if (road.Car && !road.Walk && road.Airway &&
				road.Ferry && !road.Railroad && 
				road.RailroadFreight && road.Ship)
			{
				// Modal needs Car, Airway, Ferry, RailroadFreight and Ship on, with Walk and
				// Railroad off.
				return MapMode.Modal;
			}

			if (!road.Car && road.Walk && !road.Airway &&
				!road.Ferry && !road.Railroad && 
				!road.RailroadFreight && !road.Ship)
			{
				return MapMode.Walker;
			}

			if (!road.Car && road.Walk && !road.Airway &&
				!road.Ferry && road.Railroad && 
				!road.RailroadFreight && !road.Ship)
			{
				// PassengerTrain is walking plus passenger railroad with everything else off.
				return MapMode.PassengerTrain;
			}

			return MapMode.Car;
		}

		/// <summary>
		/// 郵便番号が検索可能かを判定します。
		/// </summary>
		/// <param name="addressLevel">住所レベル</param>
		/// <returns>郵便番号が検索可能</returns>
		public static bool CanSearchZipCode(AddressLevel addressLevel)
		{
			var result = false;

			// Only the three RegionSmall levels allow a postal-code search; every other level,
			// including undefined values, gives false.
			switch (addressLevel)
			{
				case AddressLevel.RegionSmall3:
					result = true;
					break;

				case AddressLevel.RegionSmall2:
					result = true;
					break;

				case AddressLevel.RegionSmall1:
					result = true;
					break;
			}

			return result;
		}

		/// <summary>
		/// 通過道路情報を付加します。
		/// </summary>
		/// <param name="note">通過道路情報を付加先</param>
		/// <param name="transport">交通機関</param>
		/// <param name="mapMode">地図モード</param>
		public static void AppendTransport(StringBuilder note, int transport, MapMode mapMode)
		{
			// Each set flag appends "、" and a label, so note gets a leading separator; for example
			// Modal with transport 5 (1|4) appends "、高速道路使用、フェリー使用". Other map modes append
			// nothing.
			switch (mapMode)
			{
				case MapMode.Car:
					if ((transport & TransportFlag.Highway) != 0)
					{
						note.Append("、");
						note.Append("高速道路使用");
					}
					break;

				case MapMode.PassengerTrain:
					if ((transport & TransportFlag.Railroad) != 0)
					{
						note.Append("、");
						note.Append("鉄道使用");
					}
					// Express and CoastalShip share the value 64, so bit 64 reads as 特急 in
					// PassengerTrain mode and as 内航船 in Modal mode.
					if ((transport & TransportFlag.Express) != 0)
					{
						note.Append("、");
						note.Append("特急使用");
					}
					break;

				case MapMode.Modal:
					if ((transport & TransportFlag.Highway) != 0)
					{
						note.Append("、");
						note.Append("高速道路使用");
					}
					if ((transport & TransportFlag.Railroad) != 0)
					{
						note.Append("、");
						note.Append("鉄道使用");
					}
					if ((transport & TransportFlag.Airway) != 0)
					{
						note.Append("、");
						note.Append("航空機使用");
					}
					if ((transport & TransportFlag.FerryHokkaidoOkinawa) != 0)
					{
						note.Append("、");
						note.Append("北海道、沖縄のみフェリー使用");
					}
					if ((transport & TransportFlag.Ferry) != 0)
					{
						note.Append("、");
						note.Append("フェリー使用");
					}
					if ((transport & TransportFlag.CoastalShip) != 0)
					{
						note.Append("、");
						note.Append("内航船使用");
					}
					break;
			}
		}

		/// <summary>
		/// エラーメッセージを取得します。
		/// </summary>
		/// <param name="type">エラー種別</param>
		/// <returns>エラーメッセージ</returns>
		public static string GetErrorMessage(ConnectionErrorType type)
		{
			#region 初期化
			string ret;
			const string support = "管理者にお問い合わせください。";
			#endregion

			// Values not listed fall to the default short generic message.
			switch (type)
			{
				case ConnectionErrorType.None:
					ret = "予期せぬエラーが発生しました。" + Environment.NewLine + support;
					break;
				case ConnectionErrorType.Network:
					ret = "ネットワークが接続されていません。" + Environment.NewLine +
						"ネットワークの接続を確認してください。";
					break;
				case ConnectionErrorType.UserIdPassword:
					ret = "ユーザ情報の取得に失敗しました。" + Environment.NewLine + "以下のユーザ情報を確認し入力してください。"
						+ Environment.NewLine + "・ユーザID" + Environment.NewLine + "・パスワード" + Environment.NewLine
						+ Environment.NewLine + "もしくは期限切れのユーザIDです。";
					break;
				case ConnectionErrorType.ServerUrl:
					ret = "管理サーバへの接続に失敗しました。" + Environment.NewLine +
						"正しい管理サーバURLを入力してください。";
					break;
				case ConnectionErrorType.Ssl:
					ret = "SSLを使用して管理サーバへの接続に失敗しました。" + Environment.NewLine + support;
					break;
				case ConnectionErrorType.ProxyByDefault:
					ret = "インターネットオプションのプロキシ設定を使用して管理サーバへの接続に失敗しました。" + Environment.NewLine +
						support;
					break;
				case ConnectionErrorType.ProxyByUser:
					ret = "指定されたプロキシ設定を使用して管理サーバへの接続に失敗しました。" + Environment.NewLine + support;
					break;
				case ConnectionErrorType.ProxyAuthenticationRequired:
					ret = "プロキシサーバの認証に失敗しました。" + Environment.NewLine +
						"プロキシサーバの認証ユーザ名とパスワードを確認してください。";
					break;
				default:
					ret = "エラーが発生しました。";
					break;
			}

			return ret;
		}

		/// <summary>
		/// エラーメッセージを取得します。
		/// </summary>
		/// <param name="ex">例外</param>
		/// <param name="proxy">プロキシ</param>
		/// <param name="ssl">SSL使用</param>
		/// <returns>エラーメッセージ</returns>
		public static string GetErrorMessage(WebException ex, Proxy proxy, bool ssl)
		{
			#region 初期化
			string ret = null;
			#endregion

			// The inner exception is cast directly. If it is not a SocketException the cast
			// throws, the empty catch absorbs it, and the status checks below decide instead.
			if (ex.InnerException != null)
			{
				try
				{
					SocketException sockEx = (SocketException)ex.InnerException;
					// Connection refused only maps to the SSL message when SSL is on; otherwise it
					// falls through to the later checks.
					if (sockEx.NativeErrorCode == 10061) //10061：対象のコンピュータによって拒否されたため、接続できませんでした。
					{
						if (ssl)
						{
							return GetErrorMessage(ConnectionErrorType.Ssl);
						}
					}
					else if (sockEx.NativeErrorCode == 10060) //10060：要求に応答しなかったため、一定の時間が経過した後、接続試行に失敗しました。
					{
						// A timeout without a proxy also falls through.
						if (proxy.UseProxy)
						{
							if (proxy.UseDefault)
							{
								return GetErrorMessage(ConnectionErrorType.ProxyByDefault);
							}

							return GetErrorMessage(ConnectionErrorType.ProxyByUser);
						}
					}
					else if (sockEx.NativeErrorCode == 10065) //10065：要求された操作を実行する上で、ソケットに割り当てられたアドレスへの経路がありません。
					{
						// This code is the only socket case that produces the Network message,
						// used when no proxy is set.
						if (proxy.UseProxy)
						{
							if (proxy.UseDefault)
							{
								return GetErrorMessage(ConnectionErrorType.ProxyByDefault);
							}

							return GetErrorMessage(ConnectionErrorType.ProxyByUser);
						}
						else
						{
							return GetErrorMessage(ConnectionErrorType.Network);
						}
					}
				}
				catch { }
			}

			// Proxy name failure without a proxy in use falls through.
			if (ex != null && ex.Status == WebExceptionStatus.ProxyNameResolutionFailure)
			{
				if (proxy.UseProxy)
				{
					if (proxy.UseDefault)
					{
						return GetErrorMessage(ConnectionErrorType.ProxyByDefault);
					}

					return GetErrorMessage(ConnectionErrorType.ProxyByUser);
				}
			}

			if (ex != null && ex.Status == WebExceptionStatus.NameResolutionFailure)
			{
				// Name failure means a bad server URL unless the default proxy is in use and the
				// message quotes the proxy host, e.g. "'proxy.local'". In that case it falls
				// through to the proxy message below.
				if (!proxy.UseProxy || !proxy.UseDefault || !ex.Message.Contains("'" + proxy.Host + "'"))
				{
					return GetErrorMessage(ConnectionErrorType.ServerUrl);
				}
			}

			// Any case still unmatched blames the proxy when one is in use; without a proxy the
			// method returns null, which callers replace with the generic message.
			if (proxy.UseProxy)
			{
				if (proxy.UseDefault)
				{
					return GetErrorMessage(ConnectionErrorType.ProxyByDefault);
				}

				return GetErrorMessage(ConnectionErrorType.ProxyByUser);
			}

			return ret;
		}

		/// <summary>
		/// エラーメッセージを取得します。
		/// </summary>
		/// <param name="ex">例外</param>
		/// <param name="user">ユーザ</param>
		/// <param name="proxy">プロキシ</param>
		/// <param name="url">接続先URL</param>
		/// <returns>エラーメッセージ</returns>
		public static string GetErrorMessage(Exception ex, User user, Proxy proxy, string url)
		{
			#region 初期化
			string ret = null;
			#endregion

			// A null exception yields null, which callers replace with the generic message.
			if (ex == null)
			{
				return ret;
			}

			if (ex is WebException)
			{
				WebException webEx = ex as WebException;
				// For HTTP protocol errors with a response, 404 means a wrong server URL and 407
				// means proxy authentication. Other statuses, missing responses and other
				// WebException statuses go through the socket and proxy classification using the
				// user's SSL mode.
				if (webEx.Status == WebExceptionStatus.ProtocolError)
				{
					if (webEx.Response != null)
					{
						// The response is cast directly to HttpWebResponse, which assumes an
						// HTTP(S) request.
						HttpWebResponse errorResponse = (HttpWebResponse)webEx.Response;
						if (errorResponse.StatusCode == HttpStatusCode.NotFound)
						{
							ret = GetErrorMessage(ConnectionErrorType.ServerUrl);
						}
						else if (errorResponse.StatusCode == HttpStatusCode.ProxyAuthenticationRequired)
						{
							ret = GetErrorMessage(ConnectionErrorType.ProxyAuthenticationRequired);
						}
						else
						{
							ret = GetErrorMessage(webEx, proxy, user.SslMode);
							if (String.IsNullOrEmpty(ret))
							{
								ret = GetErrorMessage(ConnectionErrorType.None);
							}
						}
					}
					else
					{
						ret = GetErrorMessage(webEx, proxy, user.SslMode);
						if (String.IsNullOrEmpty(ret))
						{
							ret = GetErrorMessage(ConnectionErrorType.None);
						}
					}
				}
				else
				{
					ret = GetErrorMessage(webEx, proxy, user.SslMode);
					if (String.IsNullOrEmpty(ret))
					{
						ret = GetErrorMessage(ConnectionErrorType.None);
					}
				}
			}
			else if (ex is NotSupportedException)
			{
				if (!String.IsNullOrEmpty(url) && url.ToUpper().StartsWith("HTTP:") || !String.IsNullOrEmpty(url) && url.ToUpper().StartsWith("HTTPS:"))
				{
					ret = GetErrorMessage(ConnectionErrorType.None);
				}
				else
				{
					ret = GetErrorMessage(ConnectionErrorType.ServerUrl);
				}
			}
			else
			{
				// Any other exception type gets the generic unexpected-error message.
				ret = GetErrorMessage(ConnectionErrorType.None);
			}

			return ret;
		}
		#endregion
	}
	#endregion
}
