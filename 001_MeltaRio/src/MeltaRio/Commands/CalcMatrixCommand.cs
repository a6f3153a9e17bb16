/*
 * Runs an origin–destination matrix calculation. Execute checks point counts against the user's
 * limits, asks for parameters in a dialog, and then, inside a progress window, calls a distance
 * service once for each pair of a center point and a chunk of the other point list. Results go
 * into two string matrices, one for time and one for distance, which are always indexed [start
 * record, end record]; SetResult fills them whichever list is iterated outward. After every chunk
 * succeeds, the enabled outputs are written as a time matrix, a distance matrix and a two-point
 * table, each as quoted CSV/text or as an Excel sheet. The progress action shares captured locals
 * with Execute, such as success and the two matrices, and any early return from it leaves success
 * false, so no completion message appears.
 */
namespace MeltaRio.Commands
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Windows;
    using System.Windows.Input;
    using MeltaRio.DcService;
    using MeltaRio.Models;
    using MeltaRio.ViewModels;
    using MeltaRio.Views;
    using ACT.Utilities;
    using ACT.XlsBridge;
    using FileType = ACT.XlsBridge.FileType;
    using Act.Dcws;

    /// <summary>
    /// 発着マトリクス計算コマンド
    /// </summary>
    internal class CalcMatrixCommand : ICommand
    {
        /// <summary>
        /// Subscribes to CommandManager.RequerySuggested, so WPF re-evaluates CanExecute on its own
        /// requery passes and the command never raises this event itself.
        /// </summary>
        public event EventHandler CanExecuteChanged { add => CommandManager.RequerySuggested += value; remove => CommandManager.RequerySuggested -= value; }

        public bool CanExecute(object parameter)
        {
            // The main view model is read from application properties. The command is enabled only
            // when both the start list and the end list hold at least one record, which the later
            // code relies on for non-empty matrices and output rows.
            var viewModel = Application.Current.Properties["MainViewModel"] as MainViewModel;

            if (viewModel.CalcMatrixTarget.StartRecords.Count >= 1 && viewModel.CalcMatrixTarget.EndRecords.Count >= 1)
            {
                return true;
            }

            return false;
        }

        public void Execute(object parameter)
        {
            try
            {
                var viewModel = Application.Current.Properties["MainViewModel"] as MainViewModel;

                var docCalc = viewModel.CalcMatrixTarget;

                try
                {
                    // Without user info there are no limits to check against, so the calculation
                    // is refused before any dialog opens.
                    if (Global.Settings.User.UserInfo == null)
                    {
                        WpfUtilities.ShowErrorMessage(viewModel.Window, Message.UserInfoNotFound, Caption.Calc);
                        return;
                    }

                    // A negative CalcAreaMaxLocs skips both count checks. Otherwise each list must
                    // fit the limit on its own; e.g. with a limit of 100, 80 starts and 120 ends
                    // stop at the end-count message.
                    if (Global.Settings.User.UserInfo.CalcAreaMaxLocs >= 0)
                    {
                        if (docCalc.StartRecords.Count > Global.Settings.User.UserInfo.CalcAreaMaxLocs)
                        {
                            WpfUtilities.ShowInfoMessage(
                                viewModel.Window,
                                string.Format(Message.StartLocCountOverFormat, Global.Settings.User.UserInfo.CalcAreaMaxLocs),
                                Caption.Calc);

                            return;
                        }
                        else if (docCalc.EndRecords.Count > Global.Settings.User.UserInfo.CalcAreaMaxLocs)
                        {
                            WpfUtilities.ShowInfoMessage(
                                viewModel.Window,
                                string.Format(Message.EndLocCountOverFormat, Global.Settings.User.UserInfo.CalcAreaMaxLocs),
                                Caption.Calc);

                            return;
                        }
                    }

                    // The parameter dialog is seeded from the saved settings and the route map
                    // mode of the user's road data. Cancelling or closing it ends the command
                    // before anything is sent.
                    var calcParamWindow = new CalcMatrixParamWindow(Global.Settings.CalcMatrixParam, Service.GetRouteMapMode(Global.Settings.User.Road))
                    {
                        Owner = viewModel.Window
                    };

                    if (calcParamWindow.ShowDialog() != true)
                    {
                        return;
                    }

                    var param = calcParamWindow.CmParam;

                    // Set only at the very end of the progress action and read after the progress
                    // dialog closes.
                    var success = false;

                    // The lambda assigned below only defines the work. It runs while the progress
                    // window is shown at ShowDialog further down, and it writes into locals
                    // captured from Execute.
                    var progressWindow = new ProgressWindow(true) { Owner = viewModel.Window, Title = Caption.Calc };

                    progressWindow.Action = () =>
                    {
                        // Both matrices are sized [starts, ends] whatever the direction. Cells
                        // start null and are filled with strings, where '-' marks a point the
                        // service reported as out of range.
                        var matrixTimes = new string[docCalc.StartRecords.Count, docCalc.EndRecords.Count];
                        var matrixDists = new string[docCalc.StartRecords.Count, docCalc.EndRecords.Count];

                        // The shorter list is used as the center of each call and the longer one
                        // is sent in chunks; ties are not reversed. E.g. 5 starts and 3 ends give
                        // reverse = true, so there are three rotations over the end records, each
                        // sending the 5 start records.
                        var reverse = docCalc.StartRecords.Count > docCalc.EndRecords.Count;
                        ObservableCollection<Models.Record> rotateLocs;
                        ObservableCollection<Models.Record> axis;

                        if (reverse == false)
                        {
                            rotateLocs = docCalc.StartRecords;
                            axis = docCalc.EndRecords;
                        }
                        else
                        {
                            rotateLocs = docCalc.EndRecords;
                            axis = docCalc.StartRecords;
                        }

                        if (progressWindow.UpdateProgress(-1, 0, Message.ProgressCalcCount, true) == false)
                        {
                            return;
                        }

                        // calcNum counts service calls: for each rotation point, the axis list is
                        // split into chunks of CalcAreaMaxLocs, rounding up. E.g. 3 rotation
                        // points, 250 axis points and a limit of 100 give 2 + 1 = 3 chunks each, 9
                        // in all. It feeds the usage check, the confirmation text and the progress
                        // bar.
                        var calcNum = 0;

                        for (var i = 0; i < rotateLocs.Count; i++)
                        {
                            calcNum += axis.Count / Global.Settings.User.UserInfo.CalcAreaMaxLocs;
                            if (axis.Count % Global.Settings.User.UserInfo.CalcAreaMaxLocs > 0)
                            {
                                calcNum += 1;
                            }
                        }

                        // Three cases decide how the cost is confirmed. With MaxCalcCount >= 0 the
                        // planned count is checked against the account first; otherwise a negative
                        // CalcAreaMaxTime shows a single-count question, and anything else shows a
                        // minimum/maximum question.
                        if (Global.Settings.User.UserInfo.MaxCalcCount >= 0)
                        {
                            if (progressWindow.UpdateProgress(-1, 0, Message.ProgressGetUserInfo, true) == false)
                            {
                                return;
                            }

                            // The check receives the planned call count, and a false return ends
                            // the action before any calculation.
                            if (Service.CheckUserInfoPrev(calcNumAdd: calcNum, requireMessage: true, dialog: progressWindow) == false)
                            {
                                return;
                            }
                        }
                        else if (Global.Settings.User.UserInfo.CalcAreaMaxTime < 0)
                        {
                            if (progressWindow.ShowMessageBox(() => WpfUtilities.ShowYesNoMessage(
                                    progressWindow,
                                    string.Format(Message.AskPremiumCalcCountFormat, calcNum),
                                    "確認"))
                                == MessageBoxResult.No)
                            {
                                return;
                            }
                        }
                        else
                        {
                            // The maximum is calcNum * 2 because each chunk can be recalculated at
                            // most once with the other area kind (see the calcRetry check below).
                            // E.g. 9 chunks give at least 9 and at most 18 calls.
                            if (progressWindow.ShowMessageBox(() => WpfUtilities.ShowYesNoMessage(
                                    progressWindow,
                                    string.Format(Message.AskNormalCalcCountFormat, calcNum, calcNum * 2),
                                    "確認"))
                                == MessageBoxResult.No)
                            {
                                return;
                            }
                        }

                        if (progressWindow.UpdateProgress(-1, 0, Message.ProgressGetUsableServer, true) == false)
                        {
                            return;
                        }

                        // A server must be obtained before any calculation. Its user ID, UUID,
                        // host and port are copied into the Environ passed with every call, and
                        // its web service URL builds the one client used for all chunks.
                        if (Service.GetUsableDCServer(out var env) == false)
                        {
                            progressWindow.ShowMessageBox(() => WpfUtilities.ShowErrorMessage(
                                progressWindow,
                                Message.GetUsableServerFailed,
                                Caption.Admin));

                            return;
                        }

                        var dcEnv = new DcService.Environ
                        {
                            UserID = env.UserID,
                            UUID = env.UUID,
                            Host = env.Host,
                            Port = env.Port
                        };

                        var api = new ActDcws2(env.WSURL);

                        // The 1-based number of the chunk call now running. It is shared by the
                        // progress bar, the wait check and the time estimate, and it rises once
                        // per chunk, not once per retry.
                        var nowCount = 1;    // 通算計算回数

                        // following measures only calculation time. It is stopped around each
                        // WaitDistCalcTime wait and at the end of each rotation point, so pauses
                        // between calls are left out of the remaining-time estimate.
                        var following = new Stopwatch();
                        following.Start();

                        for (var i = 0; i < rotateLocs.Count; i++)
                        {
                            // The estimate needs at least one finished chunk, because
                            // CreateRestTime divides by nowCount - 1.
                            if (nowCount > 1)
                            {
                                var restTime = this.CreateRestTime(following.ElapsedMilliseconds, calcNum, nowCount);
                            }

                            if (progressWindow.UpdateProgress(calcNum, nowCount, Message.ProgressCreateCalcDataFormat, true) == false)
                            {
                                return;
                            }

                            var rotate = rotateLocs[i];

                            // One parameter object is built per rotation point, centered on that
                            // point. Any area-kind switch made during a recalculation below stays
                            // in effect for the later chunks of the same point.
                            var calcParam = CreateParam(param, reverse, rotate);

                            var maxCalcArea = Global.Settings.User.UserInfo.CalcAreaMaxLocs;

                            // Walks the axis in steps of the limit, and the last chunk takes
                            // whatever remains. E.g. 250 points with a limit of 100 give chunks at
                            // 0, 100 and 200 with sizes 100, 100 and 50.
                            for (var j = 0; j < axis.Count; j += maxCalcArea)
                            {
                                int locSize;

                                if ((j + maxCalcArea) <= axis.Count)
                                {
                                    locSize = maxCalcArea;
                                }
                                else
                                {
                                    locSize = axis.Count - j;
                                }

                                var calcLocs = CreateLocs(axis, j, locSize);
                                var nwInfo = new NWInfo();

                                var retry = 0;      // HTMLエラーなどによる再送回数
                                var calcRetry = 0;  // ロジック自体の再計算回数(回数制限超過などは含めない)
                                string progressMessage;

                                // Repeats the same chunk until it succeeds with no recalculation
                                // due, or until a cancel, a refused wait or the retry limit ends
                                // the whole action.
                                while (true)
                                {
                                    following.Stop();

                                    // The pacing check may wait before each call, and a false
                                    // return abandons the action.
                                    if (Service.WaitDistCalcTime(calcNum, nowCount, null, progressWindow) == false)
                                    {
                                        return;
                                    }

                                    following.Start();

                                    progressMessage = calcRetry == 0 ? Message.ProgressCalcFormat : Message.ProgressCalcRetryFormat;

                                    if (progressWindow.UpdateProgress(calcNum, nowCount, progressMessage, true) == false)
                                    {
                                        return;
                                    }

                                    // The service fills the Loc entries in place (hence ref),
                                    // including the DSec, Time and Dist values that SetResult
                                    // reads. Any status other than 0 is handled as a failure.
                                    int status = api.CalcOneWay3(dcEnv, calcParam, ref calcLocs, ref nwInfo);

                                    // The last DC time is refreshed after every call, whether it
                                    // failed or not.
                                    Global.Settings.User.UpdateLastDCTime();

                                    if (status == 0)
                                    {
                                        // A success clears the failure count, so CalcRetryNum
                                        // limits only consecutive failures of one chunk.
                                        retry = 0;

                                        var distanceOver = SetResult(param, reverse, i, j, calcLocs, matrixTimes, matrixDists);

                                        // 距離超えの地点を含む場合は、時間/距離のモードを切り替えて1回だけ再計算する
                                        if (distanceOver == false
                                            || calcRetry != 0
                                            || (calcParam.AreaKind == 1 && Global.Settings.User.UserInfo.CalcAreaMaxTime == -1)
                                            || (calcParam.AreaKind == 2 && Global.Settings.User.UserInfo.CalcAreaMaxDist == -1))
                                        {
                                            // Stops when every point was in range, when this pass
                                            // was already the one recalculation, or when the user
                                            // limit for the current area kind is -1.
                                            break;
                                        }

                                        // Switches to the other area kind with that kind's user
                                        // limit. E.g. a time-bounded pass that left '-' cells is
                                        // rerun bounded by CalcAreaMaxDist, and SetResult then
                                        // fills only the cells still empty or '-'.
                                        if (calcParam.AreaKind == 1)
                                        {
                                            calcParam.AreaKind = 2;
                                            calcParam.AreaRange = Global.Settings.User.UserInfo.CalcAreaMaxDist;
                                        }
                                        else
                                        {
                                            calcParam.AreaKind = 1;
                                            calcParam.AreaRange = Global.Settings.User.UserInfo.CalcAreaMaxTime;
                                        }

                                        calcRetry++;
                                    }
                                    else
                                    {
                                        // A failed call is logged with a message built from the
                                        // service status and is retried after the next wait.
                                        // Reaching CalcRetryNum consecutive failures shows that
                                        // message and ends the action.
                                        retry++;

                                        var message = Service.CreateFailMessage(api, dcEnv, status, Message.CalcFailed);

                                        Logger.Write(LogEntryType.Error, 6104, message);

                                        if (retry >= Global.Settings.CalcRetryNum)
                                        {
                                            progressWindow.ShowMessageBox(() => WpfUtilities.ShowErrorMessage(
                                                progressWindow,
                                                message,
                                                Caption.Calc));

                                            return;
                                        }
                                    }
                                }

                                // Counted once per chunk, so it stays in step with calcNum.
                                nowCount++;
                            }

                            following.Stop();
                        }

                        // Reached only after every chunk has been calculated.
                        progressWindow.UpdateProgress(-1, 0, Message.ProgressResultOutput, false);

                        // ファイル出力
                        if (param.OutputTime)
                        {
                            // Each output runs on its own and catches its own errors, reporting
                            // them through the progress window, so one failed file does not stop
                            // the others. Their boolean results are not checked, so success is set
                            // either way.
                            this.OutputTime(docCalc, param, matrixTimes, progressWindow, viewModel);
                        }

                        if (param.OutputDist)
                        {
                            this.OutputDist(docCalc, param, matrixDists, progressWindow, viewModel);
                        }

                        if (param.OutputTwoPoint)
                        {
                            this.OutputTwoPoint(docCalc, param, matrixTimes, matrixDists, progressWindow, viewModel);
                        }

                        success = true;

                        if (Global.Settings.User.UserInfo.MaxCalcCount >= 0)
                        {
                            // For accounts with a calculation count limit (MaxCalcCount >= 0),
                            // usage is registered through CheckUserInfoAfter once the outputs are
                            // written.
                            progressWindow.UpdateProgress(-1, 0, Message.ProgressGetUserInfo, false);

                            // ユーザー情報登録
                            Service.CheckUserInfoAfter(progressWindow);
                        }
                    };

                    // Shows the window modally. The action assigned above runs while the window is
                    // open, and Execute continues only after it closes.
                    progressWindow.ShowDialog();

                    // A successful run shows the finished message, and an exception thrown inside
                    // the action is reported through the window's Result and Exception. Other
                    // early returns (cancel, refusal, retries used up) show nothing further here.
                    if (success)
                    {
                        WpfUtilities.ShowInfoMessage(viewModel.Window, Message.CalcFinished, Caption.Calc);
                    }
                    else if (progressWindow.Result == ProgressFormResult.Exception)
                    {
                        Logger.Write(LogEntryType.Error, 6104, Message.CalcException, progressWindow.Exception);
                        WpfUtilities.ShowErrorMessage(null, Message.CalcException, Caption.Calc);
                    }
                }
                finally
                {
                    // Returns focus to the main window however the run ended, since the dialogs
                    // above may have taken it.
                    viewModel.Window.Activate();
                }
            }
            catch (Exception ex)
            {
                // Catches anything thrown outside the progress action, such as from the parameter
                // dialog or the view model lookup.
                Logger.Write(LogEntryType.Error, 6104, Message.CalcException, ex);
                WpfUtilities.ShowErrorMessage(null, Message.CalcException, Caption.Calc);
            }
        }

        /// <summary>
        /// 距離計算パラメータを作成する
        /// </summary>
        /// <param name="param">計算パラメータ</param>
        /// <param name="reverse">発着点反転フラグ</param>
        /// <param name="centerRecord">中心地点</param>
        /// <returns>距離計算パラメータ</returns>
        private static COW3Param CreateParam(CmParam param, bool reverse, Models.Record centerRecord)
        {
            // Builds the request for one center point: the datum from settings, a fixed coordinate
            // format, highway and toll output off, and the chosen calculation kind and transport
            // flags. AreaDirection gets its nonzero value only when reverse is true, that is when
            // the center is an end record and the chunk holds start points.
            var calcParam = new COW3Param
            {
                Datum = ActUtilities.ConvertDatum(Global.Settings.Datum),
                CoordinateFormat = 0x02000000,
                AreaDirection = reverse ? 0x00001000 : 0,
                CalcKind = param.CalcKind,
                Transport = param.Transport,
                HighwayOutput = 0,
                TollOutput = 0,
                StartPnt = new NodePnt
                {
                    Lon = centerRecord.Lon,
                    Lat = centerRecord.Lat,
                    Node = centerRecord.Node
                }
            };

            // CalcKind 1 bounds the area by the user's maximum time (AreaKind 1), and any other
            // kind bounds it by maximum distance (AreaKind 2). Execute may swap these for one
            // recalculation.
            if (param.CalcKind == 1)
            {
                calcParam.AreaKind = 1;
                calcParam.AreaRange = Global.Settings.User.UserInfo.CalcAreaMaxTime;
            }
            else
            {
                calcParam.AreaKind = 2;
                calcParam.AreaRange = Global.Settings.User.UserInfo.CalcAreaMaxDist;
            }

            return calcParam;
        }

        /// <summary>
        /// 計算対象地点の配列を作成する
        /// </summary>
        /// <param name="endRecords">着地点コレクション</param>
        /// <param name="index">開始位置</param>
        /// <param name="locSize">取得数</param>
        /// <returns>Loc配列</returns>
        private static Loc[] CreateLocs(ObservableCollection<Models.Record> endRecords, int index, int locSize)
        {
            // Copies records [index, index + locSize) into a zero-based array and carries each
            // record's Id in Tag. E.g. index 100 and size 50 fill locs[0..49] from records 100 to
            // 149. The caller keeps index + locSize within the collection.
            var locs = new Loc[locSize];
            for (int i = index; i < index + locSize; i++)
            {
                var endRecord = endRecords[i];
                var loc = new Loc
                {
                    Lon = endRecord.Lon,
                    Lat = endRecord.Lat,
                    Tag = endRecord.Id,
                    Node = endRecord.Node
                };

                locs[i - index] = loc;
            }

            return locs;
        }

        /// <summary>
        /// 計算結果をマトリクス結果オブジェクトに設定する
        /// </summary>
        /// <param name="param">計算パラメータ</param>
        /// <param name="reverse">発着点反転フラグ</param>
        /// <param name="startIndex">発地点の開始インデックス</param>
        /// <param name="endIndex">着地点の開始インデックス</param>
        /// <param name="locs">計算結果の配列</param>
        /// <param name="times">時間マトリクス結果</param>
        /// <param name="dists">距離マトリクス結果</param>
        /// <returns>距離超えの地点が含まれていたか</returns>
        private static bool SetResult(CmParam param, bool reverse, int startIndex, int endIndex, Loc[] locs, string[,] times, string[,] dists)
        {
            // Formats every returned point and writes it into the [start, end] matrices. A
            // negative DSec marks an out-of-range point, which is written as '-' and makes the
            // method return true.
            var containDistanceOver = false;

            for (var i = 0; i < locs.Length; i++)
            {
                var loc = locs[i];

                var dSecValid = loc.DSec >= 0;

                if (dSecValid == false)
                {
                    // 距離超えの地点を含む場合は、フラグだけ立てておく
                    containDistanceOver = true;
                }

                string time, dist;

                // Meter mode writes whole numbers with group separators, e.g. Time 135 and Dist
                // 12345 give '135' and '12,345' under comma grouping. Otherwise Time is split by
                // 60 and Dist is divided by 1000, giving '02:15' and '12.3'.
                if (param.OutputUnitMeter)
                {
                    time = dSecValid ? loc.Time.ToString("N0") : "-";
                    dist = dSecValid ? loc.Dist.ToString("N0") : "-";
                }
                else
                {
                    time = dSecValid ? string.Format("{0:00}:{1:00}", loc.Time / 60, loc.Time % 60) : "-";
                    dist = dSecValid ? (loc.Dist / 1000d).ToString("N1") : "-";
                }

                // Maps the result back to [start, end]. Without reverse, startIndex is the
                // rotation point's row and the chunk entries are end columns; with reverse,
                // startIndex carries the end column and endIndex + i the start row. E.g. reverse,
                // rotation 2, chunk offset 100 and i = 5 write row 105, column 2.
                var rowIndex = reverse == false ? startIndex : endIndex + i;
                var columnIndex = reverse == false ? endIndex + i : startIndex;

                // A cell is written only when it is still empty or '-', so the recalculation pass
                // fills the gaps without replacing values from the first pass.
                if (string.IsNullOrEmpty(times[rowIndex, columnIndex]) || times[rowIndex, columnIndex] == "-")
                {
                    times[rowIndex, columnIndex] = time;
                }

                if (string.IsNullOrEmpty(dists[rowIndex, columnIndex]) || dists[rowIndex, columnIndex] == "-")
                {
                    dists[rowIndex, columnIndex] = dist;
                }
            }

            return containDistanceOver;
        }

        /// <summary>
        /// 残り時間目安文字列を作成する
        /// </summary>
        /// <param name="elapsedMilliseconds">経過ミリ秒数</param>
        /// <param name="calcNum">計算回数</param>
        /// <param name="nowCount">今回計算番号</param>
        /// <returns>残り時間目安文字列</returns>
        private string CreateRestTime(long elapsedMilliseconds, int calcNum, int nowCount)
        {
            // Averages whole seconds per finished chunk and projects that over the chunks left,
            // adding CalcInterval for each one. E.g. 20000 ms after 4 of 10 chunks is 5 s each;
            // with an interval of 10, the 6 left give 30 + 60 = 90 s, shown as '推定残り時間： 1 分'.
            var restTimePerSeconds = elapsedMilliseconds / 1000 / (nowCount - 1);

            var secResult = (restTimePerSeconds * (calcNum - (nowCount - 1))) + (Global.Settings.User.UserInfo.CalcInterval * (calcNum - (nowCount - 1)));

            var hour = secResult / 3600;
            var minute = (secResult % 3600) / 60;

            // Under one minute, e.g. 45 s, both parts are 0 and the fixed under-a-minute text is
            // returned. The hour part appears only when it is nonzero.
            if (hour != 0 || minute != 0)
            {
                return string.Format("推定残り時間： {0}{1} 分", hour == 0 ? string.Empty : string.Format("{0} 時間 ", hour), minute);
            }
            else
            {
                return "1 分未満";
            }
        }

        /// <summary>
        /// 時間マトリクスを出力する
        /// </summary>
        /// <param name="docCalc">計算データ</param>
        /// <param name="param">距離計算用パラメータ</param>
        /// <param name="times">時間マトリクスデータ</param>
        /// <param name="progressWindow">進捗表示ウィンドウ</param>
        /// <param name="viewModel">メインビューモデル</param>
        /// <returns>成否(成功:<c>true</c>/失敗:<c>false</c>)</returns>
        private bool OutputTime(CalcMatrixTargetDocument docCalc, CmParam param, string[,] times, ProgressWindow progressWindow, MainViewModel viewModel)
        {
            // Builds the time matrix lines, optionally preceded by the calculation conditions, and
            // writes them to TimeFilePath. The header unit follows the same flag SetResult used to
            // format the cells. Any exception is logged and shown, and the method returns false.
            var success = false;

            try
            {
                var fileType = this.GetFileType(param.TimeFilePath);
                var outputUnit = param.OutputUnitMeter ? OutputUnit.Minutes : OutputUnit.HourMinutes;

                var resultList = new List<string>();

                if (Global.Settings.OutputCalcParam.Value)
                {
                    resultList.AddRange(CreateCalcParamList(param, fileType, viewModel, "時間マトリクス"));
                }

                resultList.AddRange(this.CreateMatrixResults(docCalc, fileType, times, outputUnit));

                this.WriteResults(resultList, param.TimeFilePath, fileType, param.TimeWorksheetName, progressWindow);

                success = true;
            }
            catch (Exception ex)
            {
                Logger.Write(LogEntryType.Error, 6200, Message.OutputTimeFailed, ex);
                progressWindow.ShowMessageBox(() => WpfUtilities.ShowErrorMessage(progressWindow, Message.OutputTimeFailed, Caption.Calc));
            }

            return success;
        }

        /// <summary>
        /// 距離マトリクスを出力する
        /// </summary>
        /// <param name="docCalc">計算データ</param>
        /// <param name="param">距離計算用パラメータ</param>
        /// <param name="dists">距離マトリクスデータ</param>
        /// <param name="progressWindow">進捗表示ウィンドウ</param>
        /// <param name="viewModel">メインビューモデル</param>
        /// <returns>成否(成功:<c>true</c>/失敗:<c>false</c>)</returns>
        private bool OutputDist(CalcMatrixTargetDocument docCalc, CmParam param, string[,] dists, ProgressWindow progressWindow, MainViewModel viewModel)
        {
            // Follows the same flow for distances, with the header labelled meters or kilometers
            // to match SetResult's formatting.
            var success = false;

            try
            {
                var fileType = this.GetFileType(param.DistFilePath);
                var outputUnit = param.OutputUnitMeter ? OutputUnit.Meter : OutputUnit.Kilometer;

                var resultList = new List<string>();

                if (Global.Settings.OutputCalcParam.Value)
                {
                    resultList.AddRange(CreateCalcParamList(param, fileType, viewModel, "距離マトリクス"));
                }

                resultList.AddRange(this.CreateMatrixResults(docCalc, fileType, dists, outputUnit));

                this.WriteResults(resultList, param.DistFilePath, fileType, param.DistWorksheetName, progressWindow);

                success = true;
            }
            catch (Exception ex)
            {
                Logger.Write(LogEntryType.Error, 6201, Message.OutputDistFailed, ex);
                progressWindow.ShowMessageBox(() => WpfUtilities.ShowErrorMessage(progressWindow, Message.OutputDistFailed, Caption.Calc));
            }

            return success;
        }

        /// <summary>
        /// 2点区間表を出力する
        /// </summary>
        /// <param name="docCalc">計算データ</param>
        /// <param name="param">距離計算用パラメータ</param>
        /// <param name="times">時間マトリクスデータ</param>
        /// <param name="dists">距離マトリクスデータ</param>
        /// <param name="progressWindow">進捗表示ウィンドウ</param>
        /// <param name="viewModel">メインビューモデル</param>
        /// <returns>成否(成功:<c>true</c>/失敗:<c>false</c>)</returns>
        private bool OutputTwoPoint(
            CalcMatrixTargetDocument docCalc, CmParam param, string[,] times, string[,] dists, ProgressWindow progressWindow, MainViewModel viewModel)
        {
            // Follows the same flow again, but the body lists every start/end pair with both its
            // distance and its time.
            var success = false;

            try
            {
                var fileType = this.GetFileType(param.TwoPointFilePath);

                var resultList = new List<string>();

                if (Global.Settings.OutputCalcParam.Value)
                {
                    resultList.AddRange(CreateCalcParamList(param, fileType, viewModel, "2点区間表"));
                }

                resultList.AddRange(this.CreateTwoPointResults(docCalc, fileType, times, dists, param.OutputUnitMeter));

                this.WriteResults(resultList, param.TwoPointFilePath, fileType, param.TwoPointWorksheetName, progressWindow);

                success = true;
            }
            catch (Exception ex)
            {
                Logger.Write(LogEntryType.Error, 6202, Message.OutputTwoPointFailed, ex);
                progressWindow.ShowMessageBox(() => WpfUtilities.ShowErrorMessage(progressWindow, Message.OutputTwoPointFailed, Caption.Calc));
            }

            return success;
        }

        /// <summary>
        /// 出力先ファイルパスよりファイルタイプを取得する
        /// </summary>
        /// <param name="filePath">出力先ファイルパス</param>
        /// <returns>ファイルタイプ</returns>
        private FileType GetFileType(string filePath)
        {
            // Chooses the writer by extension, ignoring case: .csv and .txt are written as text,
            // and .xls and .xlsx through Excel. Any other extension, or none, falls back to plain
            // text.
            switch (Path.GetExtension(filePath).ToLower())
            {
                case ".csv":
                    return FileType.Csv;
                case ".txt":
                    return FileType.Text;
                case ".xls":
                    return FileType.Biff5;
                case ".xlsx":
                    return FileType.OpenXml;
                default:
                    return FileType.Text;
            }
        }

        /// <summary>
        /// マトリクス結果のListを作成する
        /// </summary>
        /// <param name="docCalc">計算データ</param>
        /// <param name="fileType">出力先ファイルタイプ</param>
        /// <param name="results">マトリクスデータ</param>
        /// <param name="outputUnit">単位文字列</param>
        /// <returns>マトリクス結果のList</returns>
        private List<string> CreateMatrixResults(CalcMatrixTargetDocument docCalc, FileType fileType, string[,] results, string outputUnit)
        {
            // Text and CSV cells are wrapped in double quotes, while Excel cells are not. CSV uses
            // commas; text and Excel lines use tabs, which ConvertStringListToObjectArray later
            // splits on.
            var dq = fileType == FileType.Text || fileType == FileType.Csv ? "\"" : string.Empty;
            var delimiter = fileType == FileType.Csv ? "," : "\t";

            var resultList = new List<string>();

            var titleLine = new StringBuilder();
            // The header corner holds the unit label, followed by one column per end record in
            // list order.
            titleLine.AppendFormat(dq + @"From＼To" + outputUnit + dq);
            foreach (var endRecord in docCalc.EndRecords)
            {
                titleLine.Append(delimiter);
                titleLine.Append(dq + endRecord.Name + dq);
            }

            resultList.Add(titleLine.ToString());
            titleLine.Clear();

            // One row per start record, headed by its name and followed by a cell for each end
            // column. The matrix is always [start, end], so rows line up with StartRecords even
            // after a reversed run.
            for (var i = 0; i < results.GetLength(0); i++)
            {
                titleLine.Append(dq + docCalc.StartRecords[i].Name + dq);

                for (var j = 0; j < results.GetLength(1); j++)
                {
                    if (titleLine.Length > 0)
                    {
                        titleLine.Append(delimiter);
                    }

                    titleLine.AppendFormat(dq + results[i, j] + dq);
                }

                resultList.Add(titleLine.ToString());
                titleLine.Clear();
            }

            return resultList;
        }

        /// <summary>
        /// 2点区間表結果のListを作成する
        /// </summary>
        /// <param name="docCalc">計算データ</param>
        /// <param name="fileType">出力先ファイルタイプ</param>
        /// <param name="times">時間マトリクスデータ</param>
        /// <param name="dists">距離マトリクスデータ</param>
        /// <param name="isOutputUnitMeter">単位フラグ(m:<c>true</c>/km:<c>false</c>)</param>
        /// <returns>2点区間表結果のList</returns>
        private List<string> CreateTwoPointResults(
            CalcMatrixTargetDocument docCalc, FileType fileType, string[,] times, string[,] dists, bool isOutputUnitMeter)
        {
            // Uses the same quoting and delimiter rule as the matrix output, so the same lines can
            // go to text, CSV or Excel.
            var dq = fileType == FileType.Text || fileType == FileType.Csv ? "\"" : string.Empty;
            var delimiter = fileType == FileType.Csv ? "," : "\t";

            var resultList = new List<string>();

            var titleLine = new StringBuilder();

            // The header names the columns number, start name, end name, distance and time, with
            // unit labels chosen by the same meter flag that formatted the cells.
            titleLine.AppendFormat(dq + "No." + dq);
            titleLine.Append(delimiter);
            titleLine.AppendFormat(dq + "発地点名" + dq);
            titleLine.Append(delimiter);
            titleLine.AppendFormat(dq + "着地点名" + dq);
            titleLine.Append(delimiter);
            titleLine.AppendFormat(dq + "距離" + (isOutputUnitMeter ? "(m)" : "(km)") + dq);
            titleLine.Append(delimiter);
            titleLine.AppendFormat(dq + "時間" + (isOutputUnitMeter ? "(分)" : "(時：分)") + dq);

            resultList.Add(titleLine.ToString());
            titleLine.Clear();

            // Pairs are listed start-major and numbered from 1. E.g. 2 starts and 3 ends give rows
            // 1 to 6, and row 4 is the second start with the first end.
            var count = 1;

            for (var i = 0; i < dists.GetLength(0); i++)
            {
                for (var j = 0; j < docCalc.EndRecords.Count; j++)
                {
                    titleLine.AppendFormat(dq + count + dq);
                    titleLine.Append(delimiter);
                    titleLine.Append(dq + docCalc.StartRecords[i].Name + dq);
                    titleLine.Append(delimiter);
                    titleLine.Append(dq + docCalc.EndRecords[j].Name + dq);
                    titleLine.Append(delimiter);
                    titleLine.AppendFormat(dq + dists[i, j] + dq);
                    titleLine.Append(delimiter);
                    titleLine.AppendFormat(dq + times[i, j] + dq);

                    resultList.Add(titleLine.ToString());
                    titleLine.Clear();
                    count++;
                }
            }

            return resultList;
        }

        /// <summary>
        /// 計算結果を出力する
        /// </summary>
        /// <param name="resultList">計算結果のList</param>
        /// <param name="outputPath">出力先ファイルパス</param>
        /// <param name="fileType">ファイルタイプ</param>
        /// <param name="worksheetName">ワークシート名</param>
        /// <param name="progressWindow">進捗表示ウィンドウ</param>
        private void WriteResults(List<string> resultList, string outputPath, FileType fileType, string worksheetName, Window progressWindow)
        {
            // Text and CSV files are overwritten whole in code page 932 (Shift_JIS), one line per
            // entry.
            if (fileType == FileType.Text || fileType == FileType.Csv)
            {
                // テキスト/CSVファイルの場合
                using (var sw = new StreamWriter(outputPath, false, Encoding.GetEncoding(932)))
                {
                    foreach (var result in resultList)
                    {
                        sw.WriteLine(result);
                    }
                }
            }
            else
            {
                // Excelの場合
                using (var excel = new Excel())
                {
                    // An existing workbook is opened and its target sheet is chosen or added;
                    // otherwise a new book of the chosen format is created at the path.
                    if (File.Exists(outputPath))
                    {
                        // ブックが存在する場合
                        using (var book = excel.OpenBook(outputPath))
                        {
                            this.SetBook(worksheetName, book, progressWindow, resultList, false);
                        }
                    }
                    else
                    {
                        // ブックが存在しない場合(新規作成)
                        using (var book = excel.CreateBook(outputPath, fileType))
                        {
                            this.SetBook(worksheetName, book, progressWindow, resultList, true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 指定されたブックに値等を設定する
        /// </summary>
        /// <param name="worksheetName">ワークシート名</param>
        /// <param name="book">ブック</param>
        /// <param name="progressWindow">進捗表示ウィンドウ</param>
        /// <param name="resultList">計算結果の配列</param>
        /// <param name="newBook">新規ブックか</param>
        private void SetBook(string worksheetName, Book book, Window progressWindow, List<string> resultList, bool newBook)
        {
            // ワークシート名の設定
            if (newBook)
            {
                // 新規作成した場合は、1番目のシートを名称をワークシート名に変更する
                var sheetNameCollection = book.GetBookInfo().SheetNames;

                // In a new book the first sheet is the target: it keeps its current name when no
                // name was given and is renamed otherwise.
                if (string.IsNullOrEmpty(worksheetName))
                {
                    // ワークシート名未入力の場合は、1番目のシート名をワークシート名として使用する
                    worksheetName = sheetNameCollection[0];
                }
                else
                {
                    // ワークシート名が入力されている場合は、入力された名称に変更する
                    book.SetSheetName(sheetNameCollection[0], worksheetName);
                }
            }
            else if (string.IsNullOrEmpty(worksheetName))
            {
                // ワークシート名未入力&&ブックが存在する場合は、デフォルトのシート名を作成する
                worksheetName = Utilities.CreateDefaultSheet(book);
            }
            else
            {
                // ワークシート名が入力されている場合
                if (book.GetBookInfo().SheetNames.ExistSameSheet(worksheetName) == false)
                {
                    // 指定されたシートが存在しなかった場合、シートの新規作成を行う
                    book.CreateSheet(worksheetName);
                }
            }

            // ワークシートに値をセットする
            var results = this.ConvertStringListToObjectArray(resultList);

            // The converted lines are written through SetValues with CellRange("1"). A failed
            // write shows an error, but the book is still saved afterwards.
            if (!book.SetValues(results, worksheetName, new CellRange("1"), false))
            {
                WpfUtilities.ShowErrorMessage(progressWindow, Message.CantWriteResult, Caption.Calc);
            }

            // 保存処理
            book.Save();
        }

        /// <summary>
        /// 配列に格納された文字列をオブジェクトの二次元配列に変換する
        /// </summary>
        /// <param name="stringList">計算結果のList</param>
        /// <returns>オブジェクトの二次元配列</returns>
        private object[,] ConvertStringListToObjectArray(List<string> stringList)
        {
            // Splits each line on tabs, which is why Excel lines are built tab-delimited and
            // unquoted.
            var list = stringList.Select(l => l.Split('\t')).ToList();

            // The width comes from the last line, a data row at least two cells wide because both
            // lists are non-empty. Shorter condition lines leave their extra cells null; e.g. a
            // two-cell condition line in a four-column matrix fills only columns 0 and 1.
            var results = new object[list.Count, list[list.Count - 1].Count()];

            for (var i = 0; i < list.Count; i++)
            {
                for (var j = 0; j < list[i].Length; j++)
                {
                    results[i, j] = list[i][j];
                }
            }

            return results;
        }

        /// <summary>
        /// 計算条件出力用のList
        /// </summary>
        /// <param name="param">計算用パラメータ</param>
        /// <param name="fileType">出力先ファイルタイプ</param>
        /// <param name="viewModel">メインビューモデル</param>
        /// <param name="outputTypeName">出力機能名</param>
        /// <returns>計算条件出力用のList</returns>
        private static List<string> CreateCalcParamList(CmParam param, FileType fileType, MainViewModel viewModel, string outputTypeName)
        {
            // Produces five name/value lines placed before the results: the current time, which
            // output this is, the road data name, the calculation method (CalcKind 1 is
            // time-shortest, anything else distance-shortest) and the transport list. Quoting and
            // delimiters follow the same file-type rule as the result lines.
            var dq = fileType == FileType.Text || fileType == FileType.Csv ? "\"" : string.Empty;
            var delimiter = fileType == FileType.Csv ? "," : "\t";

            var resultList = new List<string>();

            var resultLine = CreateLine("計算日時", DateTime.Now.ToString("yyyy/MM/dd H:mm:ss"), dq, delimiter);

            resultList.Add(resultLine);

            resultLine = CreateLine("計算機能", "発着マトリクス計算（" + outputTypeName + "）", dq, delimiter);

            resultList.Add(resultLine);

            resultLine = CreateLine("計算用道路データ", viewModel.RoadName, dq, delimiter);

            resultList.Add(resultLine);

            resultLine = CreateLine("計算方法", param.CalcKind == 1 ? "時間最短" : "距離最短", dq, delimiter);

            resultList.Add(resultLine);

            resultLine = CreateLine("使用する交通機関", GetTransportToString((Act.Dcws.Transport)param.Transport), dq, delimiter);

            resultList.Add(resultLine);

            return resultList;
        }

        /// <summary>
        /// 指定された値をcsv用文字列にして返す
        /// </summary>
        /// <param name="name">項目名</param>
        /// <param name="value">値</param>
        /// <param name="dq">文字列括り文字</param>
        /// <param name="delimiter">区切り文字</param>
        /// <returns>指定された値をcsv用文字列にして返す</returns>
        private static string CreateLine(string name, string value, string dq, string delimiter)
        {
            // Joins a name and a value into one two-cell line, e.g. "計算方法","時間最短" for CSV.
            var sb = new StringBuilder();

            sb.AppendFormat(dq + name + dq);
            sb.Append(delimiter);
            sb.Append(dq + value + dq);

            return sb.ToString();
        }

        /// <summary>
        /// 交通機関の種別に基づいて、文字列化したものを返す
        /// </summary>
        /// <param name="transport">交通機関の種別</param>
        /// <returns>交通機関の種別に基づいて、文字列化したものを返す</returns>
        private static string GetTransportToString(Transport transport)
        {
            // Collects the label of each transport flag set in the value, in a fixed order, and
            // joins them with ', '. E.g. Expressway plus Ferry gives '高速道路, フェリー'.
            var results = new List<string>();

            if (transport.HasFlag(Transport.Expressway))
            {
                results.Add("高速道路");
            }

            if (transport.HasFlag(Transport.Train))
            {
                results.Add("鉄道");
            }

            if (transport.HasFlag(Transport.Airplane))
            {
                results.Add("航空機");
            }

            if (transport.HasFlag(Transport.Ferry))
            {
                results.Add("フェリー");
            }

            if (transport.HasFlag(Transport.PublicFerry))
            {
                results.Add("フェリー(北海道、沖縄のみ)");
            }

            if (transport.HasFlag(Transport.Ship))
            {
                results.Add("内航船");
            }

            return string.Join(", ", results);
        }

        /// <summary>
        /// 定数群
        /// </summary>
        private static class Message
        {
            /// <summary>
            /// ユーザ情報取得失敗
            /// </summary>
            public const string UserInfoNotFound = "ユーザ情報がないため、計算できません。";

            /// <summary>
            /// 発地数の計算可能最大地点数超過
            /// </summary>
            public const string StartLocCountOverFormat = "発地点数が計算可能最大地点数({0})を超えています。";

            /// <summary>
            /// 着地数の計算可能最大地点数超過
            /// </summary>
            public const string EndLocCountOverFormat = "着地点数が計算可能最大地点数({0})を超えています。";

            /// <summary>
            /// 計算処理の終了メッセージ
            /// </summary>
            public const string CalcFinished = "発着マトリクス計算が終了しました。";

            /// <summary>
            /// プレミアム会員の場合、計算処理を続行するかを確認するメッセージ
            /// </summary>
            public static readonly string AskPremiumCalcCountFormat
              = "発着マトリクスを作成するためには、距離計算を {0} 回行う必要があります。" + Environment.NewLine + "計算を実行してよろしいですか？";

            /// <summary>
            /// プレミアム会員でない場合、計算処理を続行するかを確認するメッセージ
            /// </summary>
            public static readonly string AskNormalCalcCountFormat
              = "発着マトリクスを作成するためには、" + Environment.NewLine + "距離計算を最小で {0} 回、最大で {1} 回行う必要があります。"
              + Environment.NewLine + "計算を実行してよろしいですか？";

            /// <summary>
            /// DCサーバ情報の取得失敗の文字列
            /// </summary>
            public static readonly string GetUsableServerFailed = "距離計算サーバ情報の取得に失敗しました。" + Environment.NewLine + "計算用道路データ選択の設定を確認してください。";

            // プログレス表示用の文字列

            /// <summary>
            /// 計算回数出力時のプログレス文字列
            /// </summary>
            public static readonly string ProgressCalcCount = "必要計算回数計算中..." + Environment.NewLine;

            /// <summary>
            /// ユーザー情報取得時のプログレス文字列
            /// </summary>
            public static readonly string ProgressGetUserInfo = "ユーザー情報取得中..." + Environment.NewLine;

            /// <summary>
            /// DCサーバ取得時のプログレス文字列
            /// </summary>
            public static readonly string ProgressGetUsableServer = "使用可能計算サーバ取得中..." + Environment.NewLine;

            /// <summary>
            /// 計算用データ作成時のプログレス文字列
            /// </summary>
            public static readonly string ProgressCreateCalcDataFormat = "発着マトリクス計算用データ作成中...";

            /// <summary>
            /// 計算時のプログレス文字列
            /// </summary>
            public static readonly string ProgressCalcFormat = "発着マトリクス計算中...";

            /// <summary>
            /// 再計算時のプログレス文字列
            /// </summary>
            public static readonly string ProgressCalcRetryFormat = "発着マトリクス再計算中...";

            /// <summary>
            /// 結果出力時のプログレス文字列
            /// </summary>
            public static readonly string ProgressResultOutput = "計算結果出力中..." + Environment.NewLine;

            // 例外発生時メッセージ

            /// <summary>
            /// 計算失敗の文字列
            /// </summary>
            public const string CalcFailed = "発着マトリクス計算に失敗しました。";

            /// <summary>
            /// 計算例外の文字列
            /// </summary>
            public const string CalcException = "発着マトリクス計算中にエラーが発生しました。";

            /// <summary>
            /// 時間マトリクス出力例外の文字列
            /// </summary>
            public const string OutputTimeFailed = "時間マトリクス出力中にエラーが発生しました。";

            /// <summary>
            /// 距離マトリクス出力例外の文字列
            /// </summary>
            public const string OutputDistFailed = "距離マトリクス出力中にエラーが発生しました。";

            /// <summary>
            /// 2点区間表出力例外の文字列
            /// </summary>
            public const string OutputTwoPointFailed = "2点区間表出力中にエラーが発生しました。";

            /// <summary>
            /// シートに値を設定できなかった時の文字列
            /// </summary>
            public static readonly string CantWriteResult = string.Format("指定されたブックのシートに値を設定できませんでした。");
        }

        /// <summary>
        /// タイトル
        /// </summary>
        private static class Caption
        {
            /// <summary>
            /// 管理サーバとの通信エラーのメッセージボックスのタイトル
            /// </summary>
            public const string Admin = "管理サーバ";

            /// <summary>
            /// 試用会員の制約
            /// </summary>
            public const string Trial = "試用会員";

            /// <summary>
            /// 計算
            /// </summary>
            public const string Calc = "発着マトリクス計算";

            /// <summary>
            /// 保存確認のタイトル
            /// </summary>
            public const string Save = "保存確認";

            /// <summary>
            /// 作成確認のタイトル
            /// </summary>
            public const string Create = "作成確認";

            /// <summary>
            /// 更新確認のタイトル
            /// </summary>
            public const string Update = "更新確認";
        }

        /// <summary>
        /// ログ
        /// </summary>
        private static class Log
        {
            /// <summary>
            /// GetDCWSMessage失敗
            /// </summary>
            public const string GetDCWSMessageFailed = "GetDCWSMessageに失敗しました。";
        }

        /// <summary>
        /// 出力単位
        /// </summary>
        private static class OutputUnit
        {
            /// <summary>
            /// (分)
            /// </summary>
            public const string Minutes = "(分)";

            /// <summary>
            /// (時：分)
            /// </summary>
            public const string HourMinutes = "(時：分)";

            /// <summary>
            /// (m)
            /// </summary>
            public const string Meter = "(m)";

            /// <summary>
            /// (km)
            /// </summary>
            public const string Kilometer = "(km)";
        }
    }
}
