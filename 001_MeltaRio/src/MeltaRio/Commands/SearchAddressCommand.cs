/*
 * Searches by address or postal code for a list of records and writes the results back into them.
 * Execute unpacks a SearchAddressCommandParam and rejects an empty record list. SearchAddress
 * checks whether zip search is allowed for the user's address level, then runs the work inside a
 * modal ProgressWindow. There it gets a usable geocoding server through the admin service, sends
 * records in batches no larger than the user's GeoMaxLocs, and applies each result either directly
 * or through a per-record AddressSearchWindow. Afterwards coordinates are copied into the
 * document, the grid and map are refreshed, and success and failure counts are shown.
 */
using MeltaRio.AdminService;
using MeltaRio.GeoService;
using MeltaRio.Models;
using MeltaRio.ViewModels;
using MeltaRio.Views;
using ACT.Utilities;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;

namespace MeltaRio.Commands
{
    /// <summary>住所検索コマンド</summary>
    class SearchAddressCommand : ICommand
    {
        #region パブリックメソッド

        /// <summary>
        /// 指定したコマンドパラメータはこのコマンドを実行するのに適切な状態かを示す値を返します。
        /// </summary>
        /// <param name="parameter">このコマンドによって使用されるデータ。</param>
        /// <returns></returns>
        public bool CanExecute(object parameter)
        {
            // Always enabled; Execute returns without action when the parameter is unusable.
            return true;
        }

        /// <summary>
        /// 指定したコマンドパラメータを使用して現在のコマンドを実行します。
        /// </summary>
        /// <param name="parameter">このコマンドによって使用されるデータ。</param>
        public void Execute(object parameter)
        {
            // The main view model comes from the application property bag, as in the other
            // commands.
            MainViewModel viewModel = Application.Current.Properties["MainViewModel"] as MainViewModel;

            try
            {
                // A parameter of another type becomes null, and the command then does nothing.
                SearchAddressCommandParam param = parameter as SearchAddressCommandParam;

                // パラメーターがない場合は何もしない
                if ((param == null) || (parameter == null))
                {
                    return;
                }

                // An empty record list gets a message instead of opening the progress window.
                if (param.Records.Count <= 0)
                {
                    WpfUtilities.ShowErrorMessage(viewModel.Window, "検索できる地点がありませんでした。", MessageBoxCaption.Error);
                    return;
                }

                // SearchAddress has its own catch block, so this outer catch only sees failures
                // before that call.
                this.SearchAddress(viewModel, param);
            }
            catch (Exception ex)
            {
                Logger.Write(LogEntryType.Error, MessageCode.Common.SearchAddressFailed, Message.ImportFailed, ex);
                WpfUtilities.ShowErrorMessage(viewModel.Window, Message.ImportFailed, Caption.SearchAddress);
            }
        }

        #endregion パブリックメソッド

        /// <summary>
        /// イベントハンドラ
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add
            {
                CommandManager.RequerySuggested += value;
            }
            remove
            {
                CommandManager.RequerySuggested -= value;
            }
        }

        #region プライベートメソッド

        /// <summary>
        /// 住所検索を行います。
        /// </summary>
        /// <param name="viewModel">ビューモデル</param>
        /// <param name="param">住所検索コマンドパラメータ</param>
        private void SearchAddress(MainViewModel viewModel, SearchAddressCommandParam param)
        {
            // Read once. Its GeoMaxAddressLevel and GeoMaxLocs set the permission check, the
            // search depth and the batch size for the whole run.
            UserInformation4 userInfo = Global.Settings.User.UserInfo;
            // The mode caption is reused as the progress title, as the prefix of the progress
            // texts, and as the result dialog caption.
            string modeName = param.SearchMode == SearchMode.Address ? Caption.SearchAddress : Caption.SearchZip;

            try
            {
                // 管理者権限では、郵便番号検索だけ禁止されているのでここでチェックする。ほかのライセンスでは一切の住所検索を行えないため不要。
                if (param.SearchMode == SearchMode.Zip
                    && !Service.CanSearchZipCode((Act.Dcws.AddressLevel)userInfo.GeoMaxAddressLevel))
                {
                    // Zip search is refused before any server contact when the user's address
                    // level does not allow it.
                    WpfUtilities.ShowWarningMessage(viewModel.Window, Message.CanNotSearchZip, modeName);
                    return;
                }

                // Updated across all batches by the result handlers. The final message reports it
                // as successes and the rest of the records as failures.
                int successCount = 0;

                // The action below runs while this modal window is shown. Every early return
                // inside it ends the search, and records already handled keep their results.
                ProgressWindow progressWindow = new ProgressWindow(true);

                progressWindow.Owner = viewModel.Window;
                progressWindow.Title = modeName;
                progressWindow.Action = (() =>
                    {
                        // Null means the user cancelled or the server lookup failed, and
                        // GetUsableGeoServer has already shown any error.
                        AdminService.Environ adminEnviron = this.GetUsableGeoServer(progressWindow);
                        if (adminEnviron == null)
                        {
                            return;
                        }

                        // アドレス検索サーバのURLを元に、アドレス検索用の BraveVio2 オブジェクトを生成
                        BraveVio2 braveVio2 = new BraveVio2(adminEnviron.WSURL);

                        // ユーザ情報を元に、アドレス検索サーバに渡す認証情報を作成
                        MeltaRio.GeoService.Environ geoEnviron = Service.CreateGeoEnviron(adminEnviron);

                        // アドレス検索サーバへの1回のサービスコール用データを作成
                        GeoCommand geoCommand = new GeoCommand
                        {
                            Environ = geoEnviron,
                            Param = new Param
                            {
                                AddressLevel = userInfo.GeoMaxAddressLevel, // これ以上詳細な地点が見つからなければ、検索はここで打ち切られる
                                Datum = ActUtilities.ConvertDatum(Global.Settings.Datum),
                                SearchEnumString = "", // 住所指定ではすべての形式を対象とすべきなので利用不可。共通種別で指定した種別が、一致する行政区域レベルより下位の場合はエラーになる。
                                SearchFlag = param.SearchMode == SearchMode.Address ? 0 : 16
                            },
                            Command = param.SearchMode == SearchMode.Address ? "SEARCHADDRESS" : "SEARCHZIP"
                        };

                        // 最大数をこえない場合、for文は1回だけしか実行しない
                        for (int i = 0; i < param.Records.Count; i += userInfo.GeoMaxLocs)
                        {
                            // The last batch is trimmed to what remains. For example, 250 records
                            // with GeoMaxLocs 100 give batches starting at 0, 100 and 200 with
                            // sizes 100, 100 and 50.
                            int size = userInfo.GeoMaxLocs;
                            if (i + size > param.Records.Count)
                            {
                                size = param.Records.Count - i;
                            }

                            // アドレス検索サーバへのサービスコール用データを作成する
                            this.SetGeoItems(progressWindow, param.Records, geoCommand, modeName, i, size, param.SearchMode);

                            // False means the user cancelled in the progress window, which stops
                            // before this batch's service call.
                            if (!progressWindow.UpdateProgress(param.Records.Count, i + size, string.Format(modeName + Message.ProgressSearchAddressFormat, i + size, param.Records.Count), true))
                            {
                                return;
                            }

                            // サービスコール
                            if (!braveVio2.InvokeService(ref geoCommand))
                            {
                                // A failed call ends the whole run after logging the service's
                                // result message; results from earlier batches stay in their
                                // records.
                                string message;
                                int messageCode;

                                if (param.SearchMode == SearchMode.Address)
                                {
                                    message = Message.SearchAddressFailed;
                                    messageCode = MessageCode.Common.SearchAddressFailed;
                                }
                                else
                                {
                                    message = Message.SearchZipFailed;
                                    messageCode = MessageCode.Common.SearchZipFailed;
                                }

                                Logger.Write(LogEntryType.Error, messageCode, geoCommand.ResultMessage);
                                // The error dialog is opened through ShowMessageBox, as are all
                                // dialogs raised from inside the progress action.
                                progressWindow.ShowMessageBox(() =>
                                    {
                                        return WpfUtilities.ShowErrorMessage(progressWindow, message, MessageBoxCaption.Error);
                                    });
                                return;
                            }

                            // サービスコールの結果反映
                            for (int j = 0; j < size; j++)
                            {
                                // Each item j of the reply belongs to record i + j of the full
                                // list, matching how SetGeoItems filled the batch.
                                if (param.Batch)
                                {
                                    // 一括処理の場合。検索結果をすべてセットする。
                                    this.SearchAddressAuto(param.Records, i, j, geoCommand, param.SearchMode, ref successCount);
                                }
                                else
                                {
                                    // 逐次処理の場合。検索した地点について、座標が見つからないか、もしくはレベルが期待値より粗い場合。
                                    if (!this.SearchAddressNotAuto(param.Records, i, j, geoCommand, progressWindow, userInfo, viewModel, param.SearchMode, ref successCount))
                                    {
                                        // キャンセルの場合は、検索を中断する
                                        return;
                                    }
                                }
                            }
                        }
                    });

                // Returns when the action finishes, is cancelled or fails. A failure inside the
                // action is read from Result and the Exception property afterwards.
                progressWindow.ShowDialog();

                if (progressWindow.Result == ProgressFormResult.Exception)
                {
                    string message;
                    int messageCode;

                    if (param.SearchMode == SearchMode.Address)
                    {
                        message = Message.SearchAddressFailed;
                        messageCode = MessageCode.Common.SearchAddressFailed;
                    }
                    else
                    {
                        message = Message.SearchZipFailed;
                        messageCode = MessageCode.Common.SearchZipFailed;
                    }

                    Logger.Write(LogEntryType.Error, messageCode, message, progressWindow.Exception);
                    WpfUtilities.ShowErrorMessage(progressWindow, message, MessageBoxCaption.Error);
                }

                // Runs after a cancel or failure as well, so partial results are still stored in
                // the document.
                foreach (Record record in param.Records)
                {
                    // レコードの経緯度を介して、座標を記録する
                    param.Doc.SetLonLat(record);
                }

                // View is null when this command is called from the import, so only callers with a
                // grid get a refresh.
                if (param.View != null)
                {
                    // データグリッドの更新
                    param.View.Items.Refresh();
                }

                // 再描画
                viewModel.DrawMap();

                // For example, 10 records with 7 successes report 7 found and 3 failed. Records
                // skipped by a cancel or failure count as failures.
                WpfUtilities.ShowInfoMessage(viewModel.Window, string.Format(Message.SearchAddressResultFormat, successCount, param.Records.Count - successCount), modeName);
            }
            catch (Exception ex)
            {
                // The same mode-dependent message and code pair is chosen here as for a failed
                // service call.
                string message;
                int messageCode;

                if (param.SearchMode == SearchMode.Address)
                {
                    message = Message.SearchAddressFailed;
                    messageCode = MessageCode.Common.SearchAddressFailed;
                }
                else
                {
                    message = Message.SearchZipFailed;
                    messageCode = MessageCode.Common.SearchZipFailed;
                }

                Logger.Write(LogEntryType.Error, messageCode, message, ex);
                WpfUtilities.ShowErrorMessage(viewModel.Window, message, MessageBoxCaption.Error);
            }
        }

        /// <summary>
        /// 使用可能なアドレス検索サーバを取得します
        /// </summary>
        /// <param name="progressWindow">進捗ウィンドウ</param>
        /// <returns>成功した場合は環境情報、失敗した場合は null。</returns>
        private AdminService.Environ GetUsableGeoServer(ProgressWindow progressWindow)
        {
            // A false return means cancel, and null is returned without contacting the admin
            // service.
            if (!progressWindow.UpdateProgress(-1, 0, Message.ProgressGetGeoServer, true))
            {
                return null;
            }

            // 管理サーバのURLを元に、地点候補編集用の DcAdmin2 オブジェクトを生成
            DcAdmin2 dcAdmin = new DcAdmin2();

            // The environment from the user settings is passed by ref so the service call can fill
            // in the server details. The caller then reads WSURL from the returned value.
            AdminService.Environ adminEnviron = Global.Settings.User.GetAdminEnviron();
            if (!dcAdmin.GetUsableGeoServer(ref adminEnviron))
            {
                // 住所検索サーバのサービスコールに失敗した場合
                progressWindow.ShowMessageBox(() =>
                {
                    return WpfUtilities.ShowErrorMessage(progressWindow, Message.GetUsableGeoServerFailed, MessageBoxCaption.Error);
                });
                // Returns null after the error dialog, and the caller ends the search without a
                // further message.
                return null;
            }

            return adminEnviron;
        }

        /// <summary>
        /// サービスコールのパラメータをセットします。
        /// </summary>
        /// <param name="progressWindow">進捗ウィンドウ</param>
        /// <param name="selectedRecords">全地点リスト</param>
        /// <param name="geoCommand">ジオサービスデータ</param>
        /// <param name="modeName">モード名</param>
        /// <param name="i">全何地点のうちセットする先頭位置</param>
        /// <param name="size">セットする地点数</param>
        /// <param name="searchMode">検索モード</param>
        private void SetGeoItems(ProgressWindow progressWindow, List<Record> selectedRecords, GeoCommand geoCommand, string modeName, int i, int size, SearchMode searchMode)
        {
            // On cancel this returns without building a new GeoItems array for the batch.
            if (!progressWindow.UpdateProgress(selectedRecords.Count, i + size, string.Format(modeName + Message.ProgressCreateSearchAddressDataFormat, i + size, selectedRecords.Count), true))
            {
                return;
            }

            // A new array sized to the batch replaces the previous batch's items, so item j always
            // corresponds to record i + j.
            geoCommand.GeoItems = new GeoItem[size];

            for (int j = 0; j < size; j++)
            {
                // 最大数以下の場合は1回だけ実行し、以上の場合はループする
                geoCommand.GeoItems[j] = new GeoItem();
                if (searchMode == SearchMode.Address)
                {
                    geoCommand.GeoItems[j].SearchString = selectedRecords[i + j].Address;
                }
                else
                {
                    // Postal codes go through Utilities.TryToNarrow before being sent, while
                    // addresses are sent as they are.
                    geoCommand.GeoItems[j].SearchString = Utilities.TryToNarrow(selectedRecords[i + j].Zip);
                }
            }
        }

        /// <summary>
        /// 自動で住所検索結果処理を行います（一括処理用）
        /// </summary>
        /// <param name="selectedRecords">選択行リスト</param>
        /// <param name="i">処理位置</param>
        /// <param name="j">サービスコールのパラメータ位置</param>
        /// <param name="geoCommand">ジオサービスオブジェクト</param>
        /// <param name="searchMode">検索モード</param>
        /// <param name="successCount">成功件数</param>
        private void SearchAddressAuto(List<Record> selectedRecords, int i, int j, GeoCommand geoCommand, SearchMode searchMode, ref int successCount)
        {
            // j indexes the current batch's reply and i + j the record in the full list.
            Record selectedItem = selectedRecords[i + j];
            GeoItem geoItem = geoCommand.GeoItems[j];

            // If either coordinate is blank the result counts as no hit: the record is left
            // unchanged and not counted.
            if (string.IsNullOrWhiteSpace(geoItem.Lon) || string.IsNullOrWhiteSpace(geoItem.Lat))
            {
                return;
            }

            selectedItem.ResultAddress = geoItem.ResultAddress;
            // Zip results get a fixed level label instead of a name looked up from ResultLevel.
            selectedItem.GeoLevel = searchMode == SearchMode.Address ? AddressLevelName.GetName(geoItem.ResultLevel) : "郵便番号";
            selectedItem.AddressCode = geoItem.ResultCode.GetAddressCode(Act.Dcws.AddressLevel.Chiban);
            selectedItem.Lon = geoItem.Lon;
            selectedItem.Lat = geoItem.Lat;
            // Node is cleared whenever new coordinates are written to the record.
            selectedItem.Node = "";

            successCount++;
        }

        /// <summary>
        /// 逐次処理の地点編集が有効な場合の住所検索結果処理を行います（逐次処理用）。
        /// </summary>
        /// <param name="selectedRecords">選択行リスト</param>
        /// <param name="i">処理位置</param>
        /// <param name="j">サービスコールのパラメータ位置</param>
        /// <param name="geoCommand">ジオサービスオブジェクト</param>
        /// <param name="progressWindow">進捗ウィンドウ</param>
        /// <param name="userInfo">ユーザ情報</param>
        /// <param name="viewModel">ビューモデル</param>
        /// <param name="searchMode">検索モード</param>
        /// <param name="successCount">成功件数</param>
        /// <returns>キャンセルされなかった場合は true</returns>
        private bool SearchAddressNotAuto(List<Record> selectedRecords, int i, int j, GeoCommand geoCommand, ProgressWindow progressWindow, UserInformation4 userInfo, MainViewModel viewModel, SearchMode searchMode, ref int successCount)
        {
            bool canceled = false;
            int count;
            Record selectedItem = selectedRecords[i + j];

            // A dialog opens for every zip result, for a result with neither coordinate, or for
            // one whose geo level is below the user's maximum address level. Any other result is
            // applied directly, as in batch mode.
            if (searchMode == SearchMode.Zip || (string.IsNullOrEmpty(geoCommand.GeoItems[j].Lon) && string.IsNullOrEmpty(geoCommand.GeoItems[j].Lat)) || (geoCommand.GeoItems[j].ResultCode.GetGeoLevel() < userInfo.GeoMaxAddressLevel))
            {
                // A lambda cannot capture a ref parameter, so the dialog increments a local copy
                // that is written back once ShowMessageBox returns.
                count = successCount;
                progressWindow.ShowMessageBox(() =>
                    {
                        // The dialog is preset with this item's search string, result address,
                        // code and coordinates, and titled with the record's number and name.
                        AddressSearchWindow dlg = new AddressSearchWindow(Global.Settings.User, searchMode, LocationEntryMode.Update, string.Format("{0} {1}", selectedItem.Number, selectedItem.Name), true)
                        {
                            Owner = Window.GetWindow(viewModel.Window),
                            SearchString = geoCommand.GeoItems[j].SearchString,
                            ResultAddress = geoCommand.GeoItems[j].ResultAddress,
                            AddressCode = geoCommand.GeoItems[j].ResultCode,
                            Lon = geoCommand.GeoItems[j].Lon,
                            Lat = geoCommand.GeoItems[j].Lat,
                            PointName = selectedItem.Name
                        };

                        // OK writes the dialog's values into the record and counts a success.
                        // AddLocation also replaces the record's source address with the result
                        // address.
                        if (dlg.ShowDialog() == true)
                        {
                            selectedItem.ResultAddress = dlg.ResultAddress;
                            selectedItem.GeoLevel = AddressLevelName.GetName(dlg.AddressCode.GetGeoLevel());
                            selectedItem.AddressCode = dlg.AddressCode.GetAddressCode(Act.Dcws.AddressLevel.Chiban);
                            selectedItem.Lon = dlg.Lon;
                            selectedItem.Lat = dlg.Lat;
                            selectedItem.Node = "";

                            if (dlg.AddLocation)
                            {
                                selectedItem.Address = dlg.ResultAddress;
                            }

                            count++;
                        }
                        else
                        {
                            // Closing without OK stops the search unless the dialog marks the
                            // record as ignored, in which case the next record follows.
                            if (!dlg.Ignored)
                            {
                                canceled = true;
                            }
                        }

                        // This method does not read the returned value; cancellation is passed
                        // back through the captured flag.
                        return MessageBoxResult.Yes;
                    });

                successCount = count;
            }
            else
            {
                // The result is good enough here, so it is applied without asking, the same way
                // SearchAddressAuto does.
                selectedItem.ResultAddress = geoCommand.GeoItems[j].ResultAddress;
                selectedItem.GeoLevel = searchMode == SearchMode.Address ? AddressLevelName.GetName(geoCommand.GeoItems[j].ResultLevel) : "郵便番号";
                selectedItem.AddressCode = geoCommand.GeoItems[j].ResultCode.GetAddressCode(Act.Dcws.AddressLevel.Chiban);
                selectedItem.Lon = geoCommand.GeoItems[j].Lon;
                selectedItem.Lat = geoCommand.GeoItems[j].Lat;
                selectedItem.Node = "";

                successCount++;
            }

            // False tells SearchAddress to stop processing the remaining records.
            return !canceled;
        }

        /// <summary>
        /// 進捗画面に表示するテキスト文字列定数。
        /// </summary>
        private static class Caption
        {
            /// <summary>住所検索</summary>
            public static readonly string SearchAddress = "住所検索";

            /// <summary>郵便番号検索</summary>
            public static readonly string SearchZip = "郵便番号検索";
        }

        /// <summary>
        /// メッセージダイアログに表示するテキスト文字列定数
        /// </summary>
        private static class Message
        {
            /// <summary>インポートの失敗メッセージ</summary>
            public const string ImportFailed = "インポート中にエラーが発生しました。";

            /// <summary>現在の会員種別では郵便番号検索ができないメッセージ</summary>
            public static readonly string CanNotSearchZip = "現在の会員種別では、郵便番号検索を利用できません。";

            /// <summary>使用可能な住所検索サーバーの取得に失敗した場合</summary>
            public static readonly string GetUsableGeoServerFailed = "使用可能な住所検索サーバーの取得に失敗しました。";

            /// <summary>住所検索に失敗したメッセージ</summary>
            public static readonly string SearchAddressFailed = "住所検索に失敗しました。";

            /// <summary>郵便番号検索に失敗したメッセージ</summary>
            public static readonly string SearchZipFailed = "郵便番号検索に失敗しました。";

            /// <summary>使用可能な住所検索サーバー取得の進捗ウィンドウに表示するメッセージ</summary>
            public static readonly string ProgressGetGeoServer = "使用可能住所検索サーバを取得中...";

            /// <summary>住所検索サーバー用データ作成中の進捗ウィンドウに表示するメッセージのフォーマット</summary>
            public static readonly string ProgressCreateSearchAddressDataFormat = "用データ作成中...";

            /// <summary>住所検索サーバー呼出し中の進捗ウィンドウに表示するメッセージのフォーマット</summary>
            public static readonly string ProgressSearchAddressFormat = "中...";

            /// <summary>検索結果メッセージのフォーマット</summary>
            public static readonly string SearchAddressResultFormat = "検索が終了しました。" + Environment.NewLine + Environment.NewLine + "検索成功：{0} 件" + Environment.NewLine + "検索失敗：{1} 件";

            /// <summary>地図の表示範囲を移動するける地点が選択されておらず、かつ経緯度の設定されている地点が存在しない場合の警告メッセージ。</summary>
            public static readonly string MoveMapCenterNoLonLat = "経緯度が設定されていないため、地図を移動できません。" + Environment.NewLine + "住所検索または郵便番号検索を行って、経緯度を設定してください。";
        }

        #endregion プライベートメソッド
    }
}
