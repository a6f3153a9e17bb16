/*
 * Runs the optimal-location calculation as a WPF command. It checks the user's limits, gathers the
 * parameters and target points, and sends them to a distance-calculation web service. It then
 * polls that job until it ends and turns the returned center point and dividing lines into a new
 * result document. Execute starts a fresh run when the parameter is null and otherwise resumes a
 * job whose id and input were saved earlier. Each run builds one CalcParam, and the steps fill it
 * in turn (Data, then Environ and Dcws, then Doc) inside the Action of a TaskProgressWindow; the
 * polling loops go through WaitCheckStatus, so cancel and exit are checked once a second. The job
 * id goes into Global.Settings and the input into CalcData.json right after the job starts, and
 * FinishCommand clears both unless the user chose Exit, so an interrupted job can be picked up
 * again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using Act.Dcws;
using MeltaRio.AdminService;
using MeltaRio.DcService;
using NWInfo = MeltaRio.DcService.NWInfo;
using COPParam = MeltaRio.Views.COPParam;
using MeltaRio.Models;
using MeltaRio.ViewModels;
using MeltaRio.Views;
using ACT.Utilities;

namespace MeltaRio.Commands
{
    /// <summary>
    /// Every method reads the MainViewModel again from Application.Current.Properties and all
    /// fields are constants, so the command keeps no state between runs beyond Global.Settings and
    /// the saved data file.
    /// </summary>
    class CalcOptPointCommand : ICommand
    {
        /// <summary>
        /// Seconds between retries after a failed server lookup or a failed status call;
        /// WaitCheckStatus spends one second per unit.
        /// </summary>
        private const int ShortWaitTime = 5; // 短い待ち時間(秒)
        /// <summary>
        /// Seconds between polls while the server's time estimate is between 0 and LongWaitTime,
        /// and between retries of a failed result fetch.
        /// </summary>
        private const int MiddleWaitTime = 10; // 中通の待ち時間(秒)
        /// <summary>
        /// Seconds between polls when the estimate is above this value or unknown (negative).
        /// </summary>
        private const int LongWaitTime = 30; // 長めの待ち時間(秒)
        /// <summary>
        /// Number of cancel requests CancelRequest sends before it gives up.
        /// </summary>
        private const int CancelTryNum = 3; // キャンセル試行回数
        /// <summary>
        /// Written into each new CalcOptPointData and compared by LoadCalcData; a saved file with
        /// any other value is not used for its points or parameters.
        /// </summary>
        private const int CalcOptPointDataVersion = 1; // 最適拠点立地計算中データバージョン

        public event EventHandler CanExecuteChanged
        {
            // The enabled state is re-queried whenever WPF suggests it, since CanExecute depends
            // on the target list and the user info rather than on an event of its own.
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter)
        {
            // Enabled with two or more targets and a non-negative location limit; a limit of zero
            // still enables the command so that CheckUser can show why the account can't
            // calculate.
            MainViewModel vm = Application.Current.Properties["MainViewModel"] as MainViewModel;
            if (vm.CalcOptPointTarget.TargetRecords.Count >= 2 &&
                Global.Settings.User.UserInfo.CalcOptPntMaxLocs >= 0)
            {
                return true;
            }
            return false;
        }

        public void Execute(object parameter)
        {
            // A null parameter starts a new calculation and any other value resumes the saved one;
            // an exception that escapes either path is logged under its own code (6300 or 6306)
            // and shown over the main window.
            MainViewModel vm = Application.Current.Properties["MainViewModel"] as MainViewModel;
            if (parameter == null)
            {
                try
                {
                    ExecuteFirst();
                }
                catch (Exception ex)
                {
                    Logger.Write(LogEntryType.Error, 6300, Message.CalcException, ex);
                    WpfUtilities.ShowErrorMessage(vm.Window, Message.CalcException, Caption.Calc);
                }
            }
            else
            {
                // 保存したデータをロードして再開
                try
                {
                    ExecuteContinue();
                }
                catch (Exception ex)
                {
                    Logger.Write(LogEntryType.Error, 6306, Message.CalcException, ex);
                    WpfUtilities.ShowErrorMessage(vm.Window, Message.CalcException, Caption.Calc);
                }
            }
        }

        ///// <summary>
        ///// メッセージボックスを出す（スレッド対応）
        ///// </summary>
        ///// <param name="progress">プログレス</param>
        ///// <param name="message">メッセージ</param>
        ///// <param name="caption">タイトル</param>
        private static void ShowErrorMessage(TaskProgressWindow progress, string message, string caption)
        {
            // Steps that run inside the progress window's Action report errors through this
            // helper, so the box is raised via that window and owned by it rather than by the main
            // window.
            progress.ShowMessageBox(() =>
            {
                return WpfUtilities.ShowErrorMessage(progress, message, caption);
            });
        }

        ///// <summary>
        ///// 新規の計算
        ///// </summary>
        private static void ExecuteFirst()
        {
            // This CalcParam holds the view model, parameters, progress window, data, service and
            // document for this one run; each later step reads what earlier steps stored in it.
            CalcParam param = new CalcParam();
            param.Vm = Application.Current.Properties["MainViewModel"] as MainViewModel;
            try
            {
                // ユーザー情報のチェック
                if (!CheckUser(param))
                {
                    // CheckUser has already shown its message; returning here still reaches the
                    // finally block that activates the main window again.
                    return;
                }

                // 最適拠点立地計算用パラメータを取得する
                CalcOptPointParamWindow dialogParam = new CalcOptPointParamWindow(Global.Settings.CalcOptPointParam,
                    Service.GetRouteMapMode(Global.Settings.User.Road));
                // The dialog starts from Global.Settings.CalcOptPointParam and the road's
                // route-map mode; any result other than true (false or null) ends the run before
                // any document or server work.
                dialogParam.Owner = param.Vm.Window;
                if (dialogParam.ShowDialog() != true)
                {
                    return;
                }
                param.Param = dialogParam.Param;

                // ドキュメント取得
                param.Doc = param.Vm.DocumentManager.CreateCalcOptPointDocument(null);
                // The document is created and named before the calculation so SetResult can use
                // its name and layer styles for the center record; it only joins the view model's
                // results in FinishCommand on success.
                param.Doc.Name = param.Vm.CreateNextCalcDocumentName();
                param.Doc.Layer = new Layer(param.Vm.Map, param.Doc);

                // 色変更
                if (Global.Settings.ChangeLabelColor)
                {
                    // One random color code styles both the labels and the polygons, so a run's
                    // points and dividing lines share one color.
                    string styleKey = ColorUtility.GetRandomColorCode();
                    param.Doc.SetLabelStyle(styleKey);
                    param.Doc.SetPolygonStyle(styleKey);
                }

                // 計算結果のリザルト
                bool ret = false;

                // プログレスダイアログ
                param.Progress = new TaskProgressWindow
                {
                    Owner = param.Vm.Window,
                    Title = "最適拠点立地計算"
                };
                // Exit is enabled only after the job id and input are stored, because
                // FinishCommand keeps that stored state on an Exit result and just closes the main
                // window.
                param.Progress.EnableExit(false);

                // The steps run strictly in order. Each step returns false after a failure message
                // or a cancel, and that ends the Action with ret still false, because only
                // GetResult sets ret. SaveCalcData runs after StartCalc so that the saved JSON
                // already holds the job id the server returned.
                param.Progress.Action = delegate ()
                {
                    // 計算用データを作成  
                    if (!CreateCalcData(param))
                    {
                        return;
                    }

                    // 管理サーバから使用可能な距離計算サーバ情報を取得
                    if (!GetUsableDCServer(param, false))
                    {
                        return;
                    }

                    // 一定時間以上前に通信していたら通信を待つ
                    if (!Service.WaitDistCalcTime(0, 1, null, param.Progress))
                    {
                        // Returning here ends the run before any job exists on the server.
                        return;
                    }

                    // 計算開始要求
                    if (!StartCalc(param))
                    {
                        return;
                    }

                    // 計算用データを保存
                    SaveCalcData(param);

                    // 終了ボタンを押せる
                    param.Progress.EnableExit(true);

                    // 計算状態の確認
                    if (!CheckStatus(param))
                    {
                        return;
                    }

                    // 計算結果取得
                    ret = GetResult(param);
                };
                // ShowDialog blocks until the Action ends or the user leaves the window;
                // Progress.Result then tells FinishCommand whether the run ended by exit, by
                // exception or otherwise.
                param.Progress.ShowDialog();

                // 計算結果を反映する
                FinishCommand(param, ret);
            }
            finally
            {
                // Runs on every path, including the early returns, so focus returns to the main
                // window after the dialogs close.
                param.Vm.Window.Activate();
            }
        }

        ///// <summary>
        ///// 保存したデータをロードして再開
        ///// </summary>
        private static void ExecuteContinue()
        {
            // Resume path: there is no parameter dialog and no CheckUser call, because the saved
            // data carries the parameters, the user id and the job id.
            CalcParam param = new CalcParam();
            param.Vm = Application.Current.Properties["MainViewModel"] as MainViewModel;
            try
            {
                // 計算結果のリザルト
                bool ret = false;

                // Here any exception counts as fatal: it is logged under 6306, the user is told
                // the application will end, and the main window is closed without reaching
                // FinishCommand.
                try
                {
                    // ドキュメント取得
                    param.Doc = param.Vm.DocumentManager.CreateCalcOptPointDocument(null);
                    param.Doc.Name = param.Vm.CreateNextCalcDocumentName();
                    param.Doc.Layer = new Layer(param.Vm.Map, param.Doc);

                    // 色変更
                    if (Global.Settings.ChangeLabelColor)
                    {
                        string styleKey = ColorUtility.GetRandomColorCode();
                        param.Doc.SetLabelStyle(styleKey);
                        param.Doc.SetPolygonStyle(styleKey);
                    }

                    // プログレスダイアログ
                    param.Progress = new TaskProgressWindow
                    {
                        Owner = param.Vm.Window,
                        Title = "最適拠点立地計算"
                    };
                    // Cancel stays off while the saved data loads and a server is found, and is
                    // enabled only just before the job is polled.
                    param.Progress.EnableCancel(false);
                    // LoadCalcData always returns true, so the load never stops the run; a missing
                    // or unreadable file still yields data holding the current user id and the job
                    // id from Global.Settings.
                    param.Progress.Action = delegate ()
                    {
                        // 最適拠点立地計算用データ　ファイルからロード
                        if (!LoadCalcData(param))
                        {
                            return;
                        }

                        // ユーザーIDのチェック
                        if (param.Data.UserId != Global.Settings.User.UserID)
                        {
                            // A saved job that belongs to another user id is not resumed;
                            // returning here leaves ret false for FinishCommand.
                            ShowErrorMessage(
                                param.Progress, Message.UserChanged, Caption.Calc);
                            return;
                        }

                        // 管理サーバから使用可能な距離計算サーバ情報を取得
                        if (!GetUsableDCServer(param, true))
                        {
                            // With loop set to true, GetUsableDCServer retries until a server is
                            // found or the progress window stops the wait, so an unreachable admin
                            // server does not end the resume by itself.
                            return;
                        }

                        // 終了ボタンを押せる
                        param.Progress.EnableCancel(true);

                        // 計算状態の確認
                        if (!CheckStatus(param))
                        {
                            return;
                        }

                        // 計算結果取得
                        ret = GetResult(param);
                    };
                    param.Progress.ShowDialog();
                }
                catch (Exception ex)
                {
                    Logger.Write(LogEntryType.Error, 6306, Message.ContinueException, ex);
                    WpfUtilities.ShowInfoMessage(param.Vm.Window, Message.Exit, Caption.Calc);
                    param.Vm.Window.Close();
                    return;
                }

                // 計算結果を反映する
                FinishCommand(param, ret);
            }
            finally
            {
                param.Vm.Window.Activate();
            }
        }

        ///// <summary>
        ///// ユーザー情報から計算可能かどうかをチェックする
        ///// </summary>
        ///// <param name="param"></param>
        ///// <returns></returns>
        private static bool CheckUser(CalcParam param)
        {
            // The checks run in this order, and the first failure shows its message over the main
            // window and returns false: no user info, a limit of zero, fewer than two targets,
            // then more targets than a positive limit. A negative limit skips the last check; with
            // a limit of 50, 51 targets fail while 50 pass.
            UserInformation4 userInfo = Global.Settings.User.UserInfo;
            if (userInfo == null)
            {
                WpfUtilities.ShowErrorMessage(param.Vm.Window, Message.UserInfoNotFound, Caption.Calc);
                return false;
            }

            if (userInfo.CalcOptPntMaxLocs == 0)
            {
                WpfUtilities.ShowErrorMessage(param.Vm.Window, Message.CantCalcOptPoint, Caption.Calc);
                return false;
            }

            if (param.Vm.CalcOptPointTarget.TargetRecords.Count < 2)
            {
                WpfUtilities.ShowInfoMessage(param.Vm.Window, Message.LocCountNotEnough, Caption.Calc);
                return false;
            }

            // 最大地点数のメッセージ
            if (userInfo.CalcOptPntMaxLocs > 0 &&
                userInfo.CalcOptPntMaxLocs < param.Vm.CalcOptPointTarget.TargetRecords.Count)
            {
                WpfUtilities.ShowInfoMessage(param.Vm.Window, string.Format(Message.LocCountOverFormat,
                    userInfo.CalcOptPntMaxLocs), Caption.Calc);
                return false;
            }

            return true;
        }

        ///// <summary>
        ///// 計算用データを作成する
        ///// </summary>
        ///// <param name="param"></param>
        ///// <returns></returns>
        private static bool CreateCalcData(CalcParam param)
        {
            // A false return from UpdateProgress stops the step without a message, just as in
            // WaitCheckStatus, where it means the user cancelled or left the window.
            if (!param.Progress.UpdateProgress(0, 1, Message.ProgressCreateCalcData, null, true))
            {
                return false;
            }

            try
            {
                // 計算用データ作成
                param.Data = new CalcOptPointData();
                // Version and UserId are stored so that a resumed run can reject a file of another
                // format version or from another user.
                param.Data.Version = CalcOptPointDataVersion;
                param.Data.UserId = Global.Settings.User.UserID;

                // 計算パラメータ
                param.Data.Param = param.Param.Param;
                // 測地系
                param.Data.Param.Datum = ActUtilities.ConvertDatum(Global.Settings.Datum);
                // 座標系出力設定
                param.Data.Param.CoordinateFormat = 33554432;
                // 拠点数決定方法
                param.Data.LoadKind = param.Param.LoadKind;
                // 指定拠点数
                param.Data.FixedLoad = param.Param.FixedLoad;

                // 計算パラメータ
                param.Data.Pnts = new NodePnt[param.Vm.CalcOptPointTarget.TargetRecords.Count];
                // Each target record becomes one NodePnt at the same index, so Pnts, Tons and Locs
                // all line up with TargetRecords.
                for (int i = 0; i < param.Vm.CalcOptPointTarget.TargetRecords.Count; i++)
                {
                    Record r = param.Vm.CalcOptPointTarget.TargetRecords[i];
                    NodePnt pnt = new NodePnt();
                    pnt.Lon = r.Lon;
                    pnt.Lat = r.Lat;
                    pnt.Node = r.Node;
                    param.Data.Pnts[i] = pnt;
                }

                // 出荷量
                param.Data.Tons = new int[param.Data.Pnts.Length];
                // The sum is kept in a long so that many int loads can be added without overflow;
                // count includes only entries that parse as integers, explicit zeros among them.
                long load = 0;
                int count = 0;
                for (int i = 0; i < param.Data.Tons.Length; i++)
                {
                    int tmp;
                    // A Load string that doesn't parse as an integer (empty, text or a decimal)
                    // leaves that Tons entry at 0 and stays out of the average.
                    if (int.TryParse(param.Vm.CalcOptPointTarget.TargetRecords[i].Load, out tmp))
                    {
                        param.Data.Tons[i] = tmp;
                        load += tmp;
                        count++;
                    }
                }
                // The integer average of the parsed loads, at least 1. Example: loads "10", "",
                // "x", "30" give load 40 and count 2, so averageLoad is 20; all-zero loads or no
                // parsable loads give 1.
                long averageLoad = Math.Max(1, count > 0 ? load / count : 1);
                // 出荷量が着されていない地点は平均出荷量を入れる
                // 拠点数が「指定」の場合は負荷「0」で立地計算を実施する
                for (int i = 0; i < param.Data.Tons.Length; i++)
                {
                    // Every entry still at 0, whether unparsed or given as 0, gets FixedLoad when
                    // the location count is fixed and the average otherwise; in the example above,
                    // Tons becomes 10, 20, 20, 30.
                    if (param.Data.Tons[i] == 0)
                    {
                        param.Data.Tons[i] = param.Data.LoadKind == LoadKind.Fixed
                            ? param.Data.FixedLoad : (int)averageLoad;
                    }
                }

                // 最適化計算地点データ
                List<OptPointLoc> locs = new List<OptPointLoc>();
                for (int i = 0; i < param.Vm.CalcOptPointTarget.TargetRecords.Count; i++)
                {
                    Record r = param.Vm.CalcOptPointTarget.TargetRecords[i];
                    // Locs keeps each target's display fields plus the load actually sent, as a
                    // string, so that SetResult can rebuild the target records from the saved data
                    // alone.
                    locs.Add(new OptPointLoc()
                            {
                                Id = r.Id,
                                Name = r.Name,
                                Lon = r.Lon,
                                Lat = r.Lat,
                                Node = r.Node,
                                Load = param.Data.Tons[i].ToString(),
                                IconStyle = r.IconStyle,
                                LabelStyle = r.LabelStyle,
                            }
                    );
                }
                param.Data.Locs = locs;

                // ネットワーク情報
                param.Data.NwInfo = new NWInfo();

                return true;
            }
            catch (Exception ex)
            {
                // Any exception while building the data is logged under 6300 and shown through the
                // progress window, and the step returns false.
                Logger.Write(LogEntryType.Error, 6300, Message.CreateCalcDataException, ex);
                ShowErrorMessage(param.Progress, Message.CreateCalcDataException, Caption.Calc);
            }
            return false;
        }

        ///// <summary>
        ///// 管理サーバから使用可能な距離計算サーバ情報を取得
        ///// </summary>
        ///// <param name="loop">ループするか。ループの際は、正常な距離計算サーバが見つかるまでループ。</param>
        ///// <returns></returns>
        private static bool GetUsableDCServer(CalcParam param, bool loop)
        {
            // dcEnv is assigned only by a successful Service.GetUsableDCServer call, and the break
            // after that call is the only way out of the loop that doesn't return false, so dcEnv
            // is set when it is used after the loop.
            AdminService.Environ dcEnv;
            string errorMessage = null;
            int loopCount = 0;
            int waitTime = 1;
            while (true)
            {
                try
                {
                    // With sendCancel false, a cancel or exit in the progress window returns false
                    // here without contacting the distance server.
                    if (!WaitCheckStatus(param, waitTime, 0, 0,
                        -1, loopCount, Message.ProgressGetUsableServer, errorMessage, false))
                    {
                        return false;
                    }

                    if (Service.GetUsableDCServer(out dcEnv))
                    {
                        break;
                    }

                    // A false result without an exception is reported under the admin-server
                    // caption; when loop is false, the first failure ends the step.
                    errorMessage = Message.GetUsableServerFailed;

                    if (!loop)
                    {
                        ShowErrorMessage(param.Progress, errorMessage, Caption.Admin);
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    // A thrown lookup is logged under 6300; when loop is false it ends the step
                    // under the calculation caption, and otherwise the next pass shows it with the
                    // try count.
                    Logger.Write(LogEntryType.Error, 6300, Message.GetUsableServerException, ex);
                    errorMessage = Message.GetUsableServerException;

                    if (!loop)
                    {
                        ShowErrorMessage(param.Progress, errorMessage, Caption.Calc);
                        return false;
                    }
                }
                // Reached only in loop mode after a failure. The first pass waited one second and
                // later passes wait ShortWaitTime; the count shown with the error is 1 on the
                // second try, 2 on the third, and so on.
                waitTime = ShortWaitTime;
                loopCount++;
            }

            // dcEnvはnullじゃないここからよこのループで抜けるのでnull警告おさえ
            param.Environ = Service.CreateDcEnviron(dcEnv);
            // WebサービスのPortおかしくても強引に通すWebServiceクラスを使う
            param.Dcws = new ActDcws2(dcEnv.WSURL);
            // True only with both param.Environ and param.Dcws built from the server that was
            // found; the later start, poll, cancel and result calls all use these two.
            return true;
        }

        ///// <summary>
        ///// 計算開始要求
        ///// </summary>
        ///// <param name="param"></param>
        ///// <returns></returns>
        private static bool StartCalc(CalcParam param)
        {
            // A false return means the user left the progress window, so no start request is sent.
            if (!param.Progress.UpdateProgress(0, 1, Message.ProgressStartCalc, null, true))
            {
                return false;
            }

            try
            {
                // 最適拠点立地計算開始
                int res = param.Dcws.StartCalcOptPnt(param.Environ, param.Data.Param,
                    ref param.Data.Pnts, ref param.Data.Tons, ref param.Data.CalcId, ref param.Data.NwInfo);
                // Pnts, Tons, CalcId and NwInfo are passed by ref, so the server's values replace
                // those in param.Data, including the new job id that SaveCalcData then writes. The
                // last contact time is refreshed whatever the result code.
                Global.Settings.User.UpdateLastDCTime();

                // 計算要求成功
                if (res == 0)
                {
                    // ここで計算要求が成功したのでCalcIdを保存しておく
                    // 次回起動時にチェックして、計算が終わってればデータ取得
                    Global.Settings.CalcId = param.Data.CalcId;
                    // With CalcId and TaskType stored in Global.Settings, the job can be found
                    // again if the application stops before FinishCommand clears them.
                    Global.Settings.TaskType = TaskType.CalcOptPoint;
                }
                else
                {
                    // A non-zero result code is turned into a message by
                    // Service.CreateFailMessage, logged under 6301 and shown, and the job counts
                    // as not started.
                    string message = Service.CreateFailMessage(
                        param.Dcws, param.Environ, res, Message.StartCalcFailed);
                    Logger.Write(ACT.Utilities.LogEntryType.Error, 6301, message);
                    ShowErrorMessage(param.Progress, message, Caption.Calc);
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                Logger.Write(LogEntryType.Error, 6301, Message.StartCalcException, ex);
                ShowErrorMessage(param.Progress, Message.StartCalcException, Caption.Calc);
            }
            return false;
        }

        ///// <summary>
        ///// 計算データをファイルに保存する
        ///// </summary>
        ///// <param name="param"></param>
        ///// <returns></returns>
        private static bool SaveCalcData(CalcParam param)
        {
            try
            {
                // Overwrites CalcData.json in the local application data folder with the whole
                // CalcOptPointData as UTF-8 JSON, using Global.JsonOption; LoadCalcData reads the
                // same file back with the same options.
                using (StreamWriter sw = new StreamWriter(
                    Path.Combine(Global.LocalApplicationDataPath, "CalcData.json"), false, Encoding.UTF8))
                {
                    string s = System.Text.Json.JsonSerializer.Serialize(param.Data, Global.JsonOption);
                    sw.Write(s);
                }
            }
            catch (Exception ex)
            {
                // A write failure is only logged; the method returns true either way and
                // ExecuteFirst goes on to polling.
                Logger.Write(LogEntryType.Error, 6304, Message.SaveCalcDataFailed, ex);
            }

            return true;
        }

        ///// <summary>
        ///// 計算状態の確認
        ///// </summary>
        ///// <param name="param"></param>
        ///// <returns></returns>
        private static bool CheckStatus(CalcParam param)
        {
            // totalLocateNum and restSeconds carry the server's last count and time estimate into
            // the next wait, so the progress and remaining time stay on screen between polls; -1
            // means no estimate yet.
            int totalLocateNum = 0;
            int restSeconds = -1;

            // The first poll comes after one second; later waits depend on each poll's outcome.
            int waitTime = 1;
            int tryNum = 0;
            string errorMessage = null;
            while (true)
            {
                try
                {
                    // Progress is shown as totalLocateNum against 100, and with sendCancel true a
                    // cancel here first asks the server to cancel the job.
                    if (!WaitCheckStatus(param, waitTime, 100, totalLocateNum,
                        restSeconds, tryNum, Message.ProgressWaitCalc, errorMessage, true))
                    {
                        return false;
                    }

                    int resCheck = 0;
                    int status = 0;
                    int calculatedNum = 0;
                    int localTime = -1;
                    string description = null;

                    // Cleared before each call, so the error and try count show only while the
                    // last poll failed.
                    errorMessage = null;
                    bool dcException = false;
                    try
                    {
                        // CheckRequest fills status, calculatedNum (shown as progress), localTime
                        // (shown as the remaining time) and description by ref.
                        resCheck = param.Dcws.CheckRequest(param.Environ, param.Data.CalcId,
                            ref status, ref calculatedNum, ref localTime, ref description);
                    }
                    catch (Exception ex)
                    {
                        Logger.Write(LogEntryType.Error, 6302, Message.CheckCalcException, ex);
                        errorMessage = Message.CheckCalcException;
                        dcException = true;
                    }

                    bool failed = false;
                    if (dcException)
                    {
                        // A thrown call is not final: the next poll comes after ShortWaitTime,
                        // with the error and try count shown.
                        waitTime = ShortWaitTime;
                    }
                    else
                    {
                        if (resCheck == 0)
                        {
                            totalLocateNum = calculatedNum;
                            restSeconds = localTime;

                            // Only CALC_FINISH and CALC_ABORT end the loop; every other status
                            // counts as still calculating or waiting for input.
                            switch ((RequestStatus)status)
                            {
                                case RequestStatus.CALC_FINISH:
                                    // 正常終了
                                    return true;
                                case RequestStatus.CALC_ABORT:
                                    failed = true;
                                    // The server's description, when given, and then the text from
                                    // Service.AppendNodeCodeMessage are added to the failure
                                    // message before it is logged and shown.
                                    errorMessage = Message.CalcFailed;
                                    if (!string.IsNullOrEmpty(description))
                                    {
                                        errorMessage += Environment.NewLine + description;
                                    }
                                    errorMessage = Service.AppendNodeCodeMessage(errorMessage);
                                    break ;
                                // Example: localTime 45 waits LongWaitTime (30 s), 20 or 30 waits
                                // MiddleWaitTime (10 s), and -1 waits 30 s. tryNum is set to -1 so
                                // the increment at the end of the loop brings it back to 0 while
                                // the job runs normally.
                                default:
                                    // 計算中か入力待ち
                                    waitTime = (0 <= localTime) ?
                                        ((localTime > LongWaitTime) ? LongWaitTime : MiddleWaitTime) : LongWaitTime;
                                    tryNum = -1;
                                    errorMessage = null;
                                    break;
                            }
                        }
                        else
                        {
                            // A non-zero result code from CheckRequest is final and ends the wait
                            // with a failure message.
                            failed = true;
                            errorMessage = Service.CreateFailMessage(param.Dcws, param.Environ,
                                resCheck, Message.CheckCalcFailed);
                        }
                    }

                    if (failed)
                    {
                        Logger.Write(LogEntryType.Error, 6302, errorMessage);
                        ShowErrorMessage(param.Progress, errorMessage, Caption.Calc);
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    // An unexpected error elsewhere in the pass shows a message, but polling goes
                    // on after ShortWaitTime.
                    waitTime = ShortWaitTime;
                    Logger.Write(LogEntryType.Error, 6302, Message.CheckCalcException, ex);
                    ShowErrorMessage(param.Progress, Message.CheckCalcException, Caption.Calc);
                    errorMessage = Message.CheckCalcException;
                }

                // Counts consecutive failed polls for the progress text.
                tryNum++;
            }
        }

        ///// <summary>
        ///// 状態確認待ち
        ///// </summary>
        ///// <param name="param"></param>
        ///// <param name="waitTime"></param>
        ///// <param name="total"></param>
        ///// <param name="progress"></param>
        ///// <param name="restSeconds"></param>
        ///// <param name="loopCount"></param>
        ///// <param name="baseMessage"></param>
        ///// <param name="errorMessage"></param>
        ///// <param name="sendCancel"></param>
        ///// <returns></returns>
        private static bool WaitCheckStatus(CalcParam param, int waitTime, int total, int progress,
            int restSeconds, int loopCount, string baseMessage, string errorMessage, bool sendCancel)
        {
            // Waits waitTime seconds in one-second steps and refreshes the progress window each
            // second, so cancel and exit take effect within about a second. For example, waitTime
            // 10 gives ten updates and ten one-second sleeps; waitTime 0 returns true at once.
            for (int i = 0; i < waitTime; i++)
            {
                var message = baseMessage;
                if (errorMessage != null)
                {
                    // With an error present, the text becomes the base message, a new line, the
                    // error and the try count; loopCount 2, for example, appends a count of 2.
                    message += Environment.NewLine + errorMessage + string.Format("({0}回目)", loopCount);
                }
                string restTime = null; // 推定残り時間
                if (restSeconds >= 0)
                {
                    // restSeconds is formatted by TimeSpan, so 125 becomes 00:02:05; a negative
                    // value shows no time.
                    restTime = "推定残り時間 " + new TimeSpan(0, 0, restSeconds).ToString();
                }

                if (!param.Progress.UpdateProgress(total, progress, message,
                    restTime, true))
                {
                    // Only a Cancel result may contact the server; any other reason for a false
                    // update, such as Exit, ends the wait at once.
                    if (param.Progress.Result == TaskProgressFormResult.Cancel)
                    {
                        // 計算中に計算Serverを再起動されると、ファームサーバと通信できず
                        // 計算要求を取り消せない場合があるのでこっちも処理
                        if (sendCancel)
                        {
                            // キャンセル要求
                            bool result = CancelRequest(param.Dcws, param.Environ, param.Data, param.Progress);
                            // A cancel the server accepts ends the wait. If every attempt fails,
                            // CancelCancel is called and the loop goes on waiting, so the job
                            // keeps being polled.
                            if (result)
                            {
                                return false;
                            }
                            else
                            {
                                // キャンセル失敗
                                param.Progress.CancelCancel();
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }

                Thread.Sleep(1000);
            }

            return true;
        }

        ///// <summary>
        ///// キャンセル要求
        ///// </summary>
        ///// <param name="dcService"></param>
        ///// <param name="dcEnviron"></param>
        ///// <param name="data"></param>
        ///// <param name="progressWindow"></param>
        ///// <returns></returns>
        private static bool CancelRequest(ActDcws2 dcService, DcService.Environ dcEnviron, CalcOptPointData data,
            TaskProgressWindow progressWindow)
        {
            // Tries up to CancelTryNum times, five seconds apart. A zero result returns true; a
            // non-zero result is logged each time but shown only on the last try; an exception is
            // logged and the request is sent again.
            for (int i = 0; i < CancelTryNum; i++)
            {
                try
                {
                    int res = dcService.CancelRequest(dcEnviron, data.CalcId);

                    // 正常終了
                    if (res == 0)
                    {
                        return true;
                    }

                    // 異常終了
                    string message = Service.CreateFailMessage(dcService, dcEnviron, res,
                        Message.CancelRequestFailed);
                    Logger.Write(LogEntryType.Error, 6305, message);

                    // 計算要求を終了できないメッセージは最後試行で出す。
                    if (i == CancelTryNum - 1)
                    {
                        ShowErrorMessage(progressWindow, message, Caption.Calc);
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    Logger.Write(LogEntryType.Error, 6305, Message.CancelRequestException, ex);
                }

                Thread.Sleep(5000);
            }

            // Reached only when the last attempt threw, since a non-zero last result has already
            // returned; the general cancel-failure text is shown.
            ShowErrorMessage(progressWindow, Message.CancelRequestFailed, Caption.Calc);
            return false;
        }

        ///// <summary>
        ///// 計算結果を取得する
        ///// </summary>
        ///// <param name="param"></param>
        ///// <returns></returns>
        private static bool GetResult(CalcParam param)
        {
            // Asks for the result until it arrives or a definite error occurs. The first request
            // comes after one second, and a thrown call is retried after MiddleWaitTime with the
            // error and try count shown; sendCancel is false, so a cancel here just ends the
            // fetch.
            string errorMessage = null;
            int loopCount = 0;
            int waitTime = 1;
            while (true)
            {
                if (!WaitCheckStatus(param, waitTime, 0, 100,
                    -1, loopCount, Message.ProgressGetCalcResult, errorMessage, false))
                {
                    return false;
                }

                NodePnt point = null;
                Pnt[] polygons = null;
                int res = 0;
                bool dcException = false;
                try
                {
                    // 結果取得
                    res = param.Dcws.GetCalcOptPnt(param.Environ, param.Data.CalcId, ref point, ref polygons);
                    dcException = false;
                }
                catch (Exception ex)
                {
                    Logger.Write(LogEntryType.Error, 6303, Message.GetCalcResultException, ex);
                    errorMessage = Message.GetCalcResultException;
                    dcException = true;
                }

                if (!dcException)
                {
                    // Any answer from the server, a success or an error code, refreshes the last
                    // contact time; a thrown call does not.
                    Global.Settings.User.UpdateLastDCTime();

                    if (res == 0)
                    {
                        param.Progress.UpdateProgress(0, 1, Message.ProgressGetCalcResult, null, false);
                        try
                        {
                            // SetResult fills param.Doc; an error while converting is logged under
                            // 6300, shown, and not retried.
                            SetResult(param.Data, point, polygons, param.Doc);
                            return true;
                        }
                        catch (Exception ex)
                        {
                            Logger.Write(LogEntryType.Error, 6300, Message.SetResultException, ex);
                            ShowErrorMessage(param.Progress, Message.SetResultException, Caption.Calc);
                            return false;
                        }
                    }
                    else
                    {
                        // A non-zero result code is final: it is logged under 6303 and shown, and
                        // GetResult returns false.
                        var message = Service.CreateFailMessage(
                            param.Dcws, param.Environ, res, Message.GetCalcResultFailed);
                        Logger.Write(LogEntryType.Error, 6303, message);
                        ShowErrorMessage(param.Progress, message, Caption.Calc);

                        return false;
                    }
                }

                loopCount++;
                waitTime = MiddleWaitTime;
            }
        }

        ///// <summary>
        ///// 結果の取得
        ///// </summary>
        ///// <param name="data">計算用データ</param>
        ///// <param name="point">中心拠点</param>
        ///// <param name="polygons">分け線</param>
        ///// <param name="doc">最適拠点立地計算ドキュメント</param>
        private static void SetResult(CalcOptPointData data, NodePnt point, Pnt[] polygons,
            CalcOptPointDocument doc)
        {
            // The target records are rebuilt from data.Locs rather than from the main view model,
            // so a resumed run whose data came from the file yields the same targets as the
            // original run.
            doc.Param = data.Param;

            if (data.Locs != null)
            {
                for (int i = 0; i < data.Locs.Count; i++)
                {
                    Record r = doc.CreateRecord();
                    r.Name = data.Locs[i].Name;
                    r.Lon = data.Locs[i].Lon;
                    r.Lat = data.Locs[i].Lat;
                    r.Node = data.Locs[i].Node;
                    r.Load = data.Locs[i].Load;
                    r.IconStyle = data.Locs[i].IconStyle;
                    r.LabelStyle = data.Locs[i].LabelStyle;
                    doc.AddTargetRecord(r);
                }
            }

            // point must be non-null here; the center record is named after the document and takes
            // the document layer's icon and label styles.
            Record center = doc.CreateCenterRecord();
            center.Name = doc.Name + " 最適地点";
            center.Lon = point.Lon;
            center.Lat = point.Lat;
            center.Node = point.Node;
            center.IconStyle = doc.Layer.IconStyle;
            center.LabelStyle = doc.Layer.LabelStyle;
            doc.AddCenterRecord(center);

            // 分け線
            if (data.Param.PntsOutput == 1)
            {
                // The dividing lines from the server are added only when the parameters carry
                // PntsOutput 1.
                doc.AddPolygon(polygons);
            }

            // ネットワーク情報
            doc.NwInfo = data.NwInfo;
            // 凡例に道路データ情報を追加するため
            if (doc.NwInfo != null)
            {
                doc.NwInfo.Note = Global.Settings.User.Road.Note;
            }
        }

        ///// <summary>
        ///// 計算終了処理
        ///// </summary>
        ///// <param name="param"></param>
        ///// <param name="success"></param>
        private static void FinishCommand(CalcParam param, bool success)
        {
            // success is true only when GetResult has applied a result. Success and every failure
            // except Exit clear the stored job id and task type and delete both CalcData.xml and
            // CalcData.json, so nothing is resumed next time; Exit closes the main window and
            // keeps them.
            if (success)
            {
                // 次起動時のCalcIdを削除
                Global.Settings.CalcId = null;
                Global.Settings.TaskType = TaskType.None;

                // 計算用ファイルを削除
                FileUtility.DeleteFileNoThrow(Path.Combine(Global.LocalApplicationDataPath, "CalcData.xml"));
                FileUtility.DeleteFileNoThrow(Path.Combine(Global.LocalApplicationDataPath, "CalcData.json"));

                // 結果のみの連番
                param.Vm.CalcResultNum++;
                // The counter rises only for results; the new document is then listed, selected
                // and drawn.
                param.Vm.AddCalcResultDocument(param.Doc);
                param.Vm.SelectedDocument = param.Doc;
                // 画面更新
                param.Vm.DrawMap();
            }
            else
            {
                // Progress.Result tells why the Action ended without a result.
                switch (param.Progress.Result)
                {
                    case TaskProgressFormResult.Exception:
                        // 次起動時のCalcIdを削除
                        Global.Settings.CalcId = null;
                        Global.Settings.TaskType = TaskType.None;

                        // 計算用ファイルを削除
                        FileUtility.DeleteFileNoThrow(Path.Combine(Global.LocalApplicationDataPath, "CalcData.xml"));
                        FileUtility.DeleteFileNoThrow(Path.Combine(Global.LocalApplicationDataPath, "CalcData.json"));

                        // The exception captured by the progress window is logged under 6300 and
                        // reported over the main window.
                        Logger.Write(LogEntryType.Error, 6300, Message.CalcException, param.Progress.Exception);
                        WpfUtilities.ShowErrorMessage(param.Vm.Window, Message.CalcException, Caption.Calc);
                        break;
                    case TaskProgressFormResult.Exit:
                        param.Vm.Window.Close();
                        break ;
                    // Any other result, including a cancel, only clears the stored job state and
                    // the data files.
                    default:
                        // 次起動時のCalcIdを削除
                        Global.Settings.CalcId = null;
                        Global.Settings.TaskType = TaskType.None;

                        // 計算用ファイルを削除
                        FileUtility.DeleteFileNoThrow(Path.Combine(Global.LocalApplicationDataPath, "CalcData.xml"));
                        FileUtility.DeleteFileNoThrow(Path.Combine(Global.LocalApplicationDataPath, "CalcData.json"));
                        break;
                }
            }
        }

        ///// <summary>
        ///// 計算データ　ファイルからロード
        ///// </summary>
        ///// <param name="param"></param>
        ///// <returns></returns>
        private static bool LoadCalcData(CalcParam param)
        {
            // Always returns true and leaves param.Data non-null. It reads CalcData.json when that
            // file exists and otherwise CalcData.xml through XmlSerializer.
            param.Data = null;

            // The return value is ignored because the load has no early exit.
            param.Progress.UpdateProgress(0, 1, Message.ProgressCreateCalcData, null, true);

            try
            {
                var fileName = Path.Combine(Global.LocalApplicationDataPath, "CalcData.json");
                if (File.Exists(fileName))
                {
                    using (StreamReader sr = new StreamReader(fileName, Encoding.UTF8))
                    {
                        string s = sr.ReadToEnd();
                        param.Data = System.Text.Json.JsonSerializer.Deserialize<CalcOptPointData>(s, Global.JsonOption);
                    }
                }
                else
                {
                    using (FileStream sr = new FileStream(
                        Path.Combine(Global.LocalApplicationDataPath, "CalcData.xml"),
                        FileMode.Open, FileAccess.Read))
                    {
                        System.Xml.Serialization.XmlSerializer serializer =
                            new System.Xml.Serialization.XmlSerializer(
                                typeof(CalcOptPointData));

                        param.Data = serializer.Deserialize(sr) as CalcOptPointData;
                    }
                }

                // バージョンが違う場合はロードしない
                if (param.Data.Version != CalcOptPointDataVersion)
                {
                    // With a different version, only the current user id and the job id from
                    // Global.Settings are kept. The job can still be polled and fetched, but the
                    // saved parameters, points and locations are dropped.
                    param.Data = new CalcOptPointData();
                    param.Data.UserId = Global.Settings.User.UserID;
                    param.Data.CalcId = Global.Settings.CalcId;
                }
            }
            catch (Exception ex)
            {
                // Any read error, including a missing XML file, falls back to the same minimal
                // data as a version mismatch.
                Logger.Write(LogEntryType.Error, 6300, Message.LoadCalcDataFailed, ex);
                param.Data = new CalcOptPointData();
                param.Data.UserId = Global.Settings.User.UserID;
                param.Data.CalcId = Global.Settings.CalcId;
            }

            return true;
        }

        ///// <summary>
        ///// 計算パラメータ情報
        ///// </summary>
        private class CalcParam
        {
            /// <summary>
            /// ViewModel
            /// </summary>
            public MainViewModel Vm { get; set; }
            /// <summary>
            /// 計算パラメータ
            /// </summary>
            public COPParam Param { get; set; }
            /// <summary>
            /// プログレスダイアログ
            /// </summary>
            public TaskProgressWindow Progress { get; set; }
            /// <summary>
            /// 計算用データ
            /// </summary>
            public CalcOptPointData Data { get; set; }
            /// <summary>
            /// 距離計算システム
            /// </summary>
            public ActDcws2 Dcws { get; set; }
            /// <summary>
            /// 距離計算システム　パラメータ
            /// </summary>
            public MeltaRio.DcService.Environ Environ { get; set; }
            /// <summary>
            /// ドキュメント
            /// </summary>
            public CalcOptPointDocument Doc { get; set; }
        }

        ///// <summary>
        ///// メッセージ
        ///// </summary>
        private static class Message
        {
            /// <summary>
            /// Texts shown in message boxes and in the progress window; LocCountOverFormat takes
            /// the location limit as {0}.
            /// </summary>
            public const string CalcFailed = "最適拠点立地計算に失敗しました。";
            public const string CalcException = "最適拠点立地計算中にエラーが発生しました。";
            public const string UserInfoNotFound = "ユーザ情報がないため、計算できません。";
            public const string CantCalcOptPoint = "このユーザーアカウントの会員種別では、最適拠点立地計算を実行できません。";
            public const string LocCountNotEnough = "地点を2点以上指定して下さい。";
            public const string LocCountOverFormat = "地点数が計算可能最大地点数({0})を超えています。";
            public const string UserChanged = "ユーザーIDが変更されたため計算を中止します。";
            public const string CreateCalcDataException = "計算用データを作成中にエラーが発生しました。";
            public const string GetUsableServerException = "距離計算サーバ情報の取得中にエラーが発生しました。";
            public static readonly string GetUsableServerFailed =
                "距離計算サーバ情報の取得に失敗しました。" + Environment.NewLine
                + "計算用道路データ選択の設定を確認してください。" ;

            public const string StartCalcFailed = "最適拠点立地計算の開始に失敗しました。";
            public const string StartCalcException = "最適拠点立地計算の開始中にエラーが発生しました。";

            public const string CheckCalcFailed = "最適拠点立地計算の計算状況取得に失敗しました。";
            public const string CheckCalcException = "最適拠点立地計算の計算状況取得中にエラーが発生しました。";
            public const string GetCalcResultFailed = "最適拠点立地計算の結果取得に失敗しました。";
            public const string GetCalcResultException = "最適拠点立地計算の結果取得中にエラーが発生しました。";
            public const string SetResultException = "計算結果を変換中にエラーが発生しました。";
            public const string LoadCalcDataFailed = "計算データのロードに失敗しました。";
            public const string SaveCalcDataFailed = "計算データの保存に失敗しました。";
            public const string CancelRequestFailed = "計算のキャンセルに失敗しました。";
            public const string CancelRequestException = "計算のキャンセル中にエラーが発生しました。";
            public const string ContinueException = "最適拠点立地計算の再開中にエラーが発生しました。";
            public static readonly string Exit =
                "最適拠点立地計算の再開中にエラーが発生しました。" + Environment.NewLine
                + "アプリケーションを終了します。" ;

            public const string ProgressCreateCalcData = "最適拠点立地計算用データ作成中...";
            public const string ProgressGetUserInfo = "ユーザー情報取得中...";
            public const string ProgressGetUsableServer = "使用可能距離計算サーバ取得中...";
            public const string ProgressStartCalc = "最適拠点立地計算開始中...";
            public const string ProgressWaitCalc = "最適拠点立地計算中...";
            public const string ProgressGetCalcResult = "最適拠点立地計算結果取得中...";
        }

        private static class Caption
        {
            /// <summary>
            /// Message box titles: Admin only for a server lookup that returned false, Calc for
            /// everything else.
            /// </summary>
            public const string Admin = "管理サーバ";
            public const string Calc = "最適拠点立地計算";
        }
    }
}
