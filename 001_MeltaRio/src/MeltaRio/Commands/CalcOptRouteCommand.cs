/*
 * Computes an optimal route through the locations listed in the main view model's route target.
 * Execute checks the user info and the location count, then asks for route parameters in a modal
 * dialog. It runs the remote calculation inside a progress window's action and, on success, fills
 * a new route document and shows it on the map. CreateLocs builds the request array with each
 * record's Id as the Tag, and SetResult uses those tags to match the returned arrays back to the
 * target records. The success flag is set inside the action and is read only after the progress
 * dialog closes.
 */
using MeltaRio.AdminService;
using MeltaRio.DcService;
using NWInfo = MeltaRio.DcService.NWInfo;
using MeltaRio.Models;
using MeltaRio.ViewModels;
using MeltaRio.Views;
using ACT.Utilities;
using System;
using System.Windows;
using System.Windows.Input;

namespace MeltaRio.Commands
{
    internal class CalcOptRouteCommand : ICommand
    {
        /// <summary>
        /// Relies on CommandManager.RequerySuggested, so WPF re-queries CanExecute on its own
        /// requery events and this class never raises the event itself.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add => CommandManager.RequerySuggested += value;
            remove => CommandManager.RequerySuggested -= value;
        }

        public bool CanExecute(object parameter)
        {
            // Expects the application property "MainViewModel" to hold a MainViewModel, and
            // enables the command only when the target has at least two location records.
            if ((Application.Current.Properties["MainViewModel"] as MainViewModel).CalcRouteTarget.LocRecords.Count >= 2) return true;
            return false;
        }

        public void Execute(object parameter)
        {
            try
            {
                MainViewModel viewModel = Application.Current.Properties["MainViewModel"] as MainViewModel;
                try
                {
                    if (Global.Settings.User.UserInfo == null)
                    {
                        WpfUtilities.ShowErrorMessage(viewModel.Window, Message.UserInfoNotFound, Caption.Calc);
                        return;
                    }
                    // The two-location minimum is checked again here. A negative
                    // CalcOptRouteMaxLocs means there is no upper limit; for example, a limit of
                    // 10 with 11 records shows the over-limit message and stops.
                    if (viewModel.CalcRouteTarget.LocRecords.Count < 2)
                    {
                        WpfUtilities.ShowInfoMessage(viewModel.Window, Message.LocCountNotEnough, Caption.Calc);
                        return;
                    }
                    if (Global.Settings.User.UserInfo.CalcOptRouteMaxLocs >= 0 && viewModel.CalcRouteTarget.LocRecords.Count > Global.Settings.User.UserInfo.CalcOptRouteMaxLocs)
                    {
                        WpfUtilities.ShowInfoMessage(viewModel.Window
                            , string.Format(Message.LocCountOverFormat, Global.Settings.User.UserInfo.CalcOptRouteMaxLocs)
                            , Caption.Calc);
                        return;
                    }
                    // The dialog starts from the current CalcRouteParam and a map mode derived
                    // from the user's road setting. A false or null dialog result ends the command
                    // before any document is created.
                    CalcRouteParamWindow ProgramSettingWindow = new CalcRouteParamWindow(Global.Settings.CalcRouteParam, Service.GetRouteMapMode(Global.Settings.User.Road), true)
                    {
                        Owner = viewModel.Window
                    };
                    if (!ProgramSettingWindow.ShowDialog().GetValueOrDefault()) return;
                    CORParam param = ProgramSettingWindow.CorParam;

                    // The document is created before the calculation, but it reaches the view
                    // model through AddCalcResultDocument only after success.
                    CalcRouteDocument doc = viewModel.DocumentManager.CreateCalcRouteDocument(null);
                    doc.Name = viewModel.CreateNextCalcDocumentName();
                    doc.CalcOptRoute = true;

                    bool success = false;

                    ProgressWindow progWin = new ProgressWindow(true)
                    {
                        Owner = viewModel.Window,
                        Title = Caption.Calc
                    };
                    // Runs under the progress window. Whenever UpdateProgress returns false, the
                    // action returns early and success stays false.
                    progWin.Action = () =>
                    {
                        if (!progWin.UpdateProgress(1, 1, Message.ProgressCreateCalcData, true))
                            return;

                        // The datum and coordinate format are written into the same CORParam
                        // instance that SetResult later stores on the document, so the saved
                        // parameters include them.
                        param.Datum = ActUtilities.ConvertDatum(Global.Settings.Datum);
                        param.CoordinateFormat = 33554432;
                        Loc[] locs = CreateLocs(viewModel.CalcRouteTarget);
                        // Empty arrays are passed by ref and replaced with the service's output.
                        Pnt[] pnts = new Pnt[] { };
                        Rn[] rns = new Rn[] { };
                        Trd[] trds = new Trd[] { };
                        NWInfo nwInfo = new NWInfo();

                        // A negative MaxCalcCount skips both the user-info check before the
                        // calculation and the one after it.
                        if (Global.Settings.User.UserInfo.MaxCalcCount >= 0)
                        {
                            if (!progWin.UpdateProgress(1, 1, Message.ProgressGetUserInfo, true))
                                return;

                            if (!Service.CheckUserInfoPrev(false, false, 1, progWin))
                                return;
                        }

                        if (!progWin.UpdateProgress(1, 1, Message.ProgressGetUsableServer, true))
                            return;

                        AdminService.Environ adsv;
                        if (!Service.GetUsableDCServer(out adsv))
                        {
                            // The message box is passed as a delegate to the progress window,
                            // which opens it, and the action then stops without calling the
                            // service.
                            progWin.ShowMessageBox(() => WpfUtilities.ShowErrorMessage(progWin, CalcOptRouteCommand.Message.GetUsableServerFailed, Caption.Admin)
                            );
                            return;
                        }
                        DcService.Environ dcsv = Service.CreateDcEnviron(adsv);

                        // The calculation client is built from the web service URL of the server
                        // environment returned by GetUsableDCServer.
                        ActDcws2 dcws = new ActDcws2(adsv.WSURL);

                        if (!Service.WaitDistCalcTime(1, 1, null, progWin))
                            return;

                        if (!progWin.UpdateProgress(1, 1, Message.ProgressCalc, true))
                            return;

                        // The last calculation time is updated for every result, not only for
                        // successes. A result of 0 means success; any other code is turned into a
                        // message by CreateFailMessage and logged under event 6101.
                        int result = dcws.CalcOptRoute2(dcsv, param, ref locs, ref pnts, ref rns, ref trds, ref nwInfo);
                        Global.Settings.User.UpdateLastDCTime();
                        if (result == 0)
                        {
                            progWin.UpdateProgress(1, 1, Message.ProgressCalcResult, false);
                            SetResult(viewModel.CalcRouteTarget, param, locs, pnts, rns, trds, nwInfo, doc);
                            success = true;

                            if (Global.Settings.User.UserInfo.MaxCalcCount >= 0)
                            {
                                progWin.UpdateProgress(1, 1, Message.ProgressGetUserInfo, false);
                                Service.CheckUserInfoAfter(progWin);
                            }
                        }
                        else
                        {
                            string failMessage = Service.CreateFailMessage(dcws, dcsv, result, Message.CalcFailed);

                            Logger.Write(LogEntryType.Error, 6101, failMessage);
                            progWin.ShowMessageBox(() => WpfUtilities.ShowErrorMessage(progWin, failMessage, Caption.Calc)
                            );
                        }
                    };
                    // Blocks until the action finishes, which is why success and progWin.Result
                    // can be read right after it.
                    progWin.ShowDialog();

                    if (success)
                    {
                        doc.Layer = new Models.Layer(viewModel.Map, doc);
                        if (Global.Settings.ChangeLabelColor)
                        {
                            string colorCode = ColorUtility.GetRandomColorCode();
                            doc.SetLabelStyle(colorCode);
                            doc.SetPolylineStyle(colorCode);
                        }
                        viewModel.CalcResultNum++;
                        viewModel.AddCalcResultDocument(doc);

                        viewModel.SelectedDocument = doc;
                        viewModel.DrawMap();
                    }
                    else if (progWin.Result == ProgressFormResult.Exception)
                    {
                        Logger.Write(LogEntryType.Error, 6101, Message.CalcException, progWin.Exception);
                        MessageBoxResult mret = WpfUtilities.ShowErrorMessage(null, Message.CalcException, Caption.Calc);
                    }
                }
                finally
                {
                    // Reactivates the main window after every early return, failure or success
                    // inside the inner try.
                    viewModel.Window.Activate();
                }
            }
            catch (Exception ex)
            {
                Logger.Write(LogEntryType.Error, 6101, Message.CalcException, ex);
                MessageBoxResult mret = WpfUtilities.ShowErrorMessage(null, Message.CalcException, Caption.Calc);
            }
        }

        /// <summary>
        /// Keeps the order of LocRecords and puts each record's Id in Tag so SetResult can find the
        /// record again. Execute guarantees at least two entries.
        /// </summary>
        private static Loc[] CreateLocs(CalcRouteTargetDocument targetDoc)
        {
            Loc[] locs = new Loc[targetDoc.LocRecords.Count];
            for (int i = 0; i < targetDoc.LocRecords.Count; i++)
            {
                Record rcd = targetDoc.LocRecords[i];
                Loc loc = new Loc { Lon = rcd.Lon, Lat = rcd.Lat, Tag = rcd.Id, Node = rcd.Node };
                locs[i] = loc;
            }
            return locs;
        }

        /// <summary>
        /// Copies the service output into doc, using the target records for names and styles. Each
        /// returned Loc's Tag is passed to Find, and the result is used with no null check.
        /// </summary>
        private static void SetResult(CalcRouteTargetDocument targetDoc
            , CORParam param, Loc[] locs, Pnt[] pnts, Rn[] rns, Trd[] trds, NWInfo nwInfo
            , CalcRouteDocument doc)
        {
            doc.CorParam = param;
            foreach (Loc loc in locs)
            {
                Record rcd = targetDoc.Find(loc.Tag);
                LocRecord locRcd = doc.CreateRecord();
                locRcd.Id = rcd.Id;
                locRcd.Name = rcd.Name;
                locRcd.SetLoc(loc, false);
                // Styles are cloned, so restyling the result document does not change the target
                // records.
                locRcd.IconStyle = IconStyleHolder.CreateClone(rcd.IconStyle);
                locRcd.LabelStyle = LabelStyleHolder.CreateClone(rcd.LabelStyle);
                doc.AddLocRecord(locRcd);
            }

            foreach (Trd trd in trds)
            {
                TrdRecord trdRcd = doc.CreateTrdRecord();
                // InRdName is looked up as a record key. When it matches, the record's display
                // name replaces it; otherwise the service's value is kept.
                Record rcd = targetDoc.Find(trd.InRdName);
                trdRcd.SetTrd(trd);
                if (rcd != null)
                    trdRcd.InRdName = rcd.Name;
                doc.AddTrdRecord(trdRcd);
            }

            foreach (Rn rn in rns)
            {
                RnRecord rnRcd = doc.CreateRnRecord();
                rnRcd.SetRn(rn);
                // Rn names follow the same rule: a matching record's Name replaces the returned
                // name, and an unmatched name stays as returned.
                Record rcd = targetDoc.Find(rn.Name);
                if (rcd != null)
                    rnRcd.Name = rcd.Name;
                doc.AddRnRecord(rnRcd);
            }

            // All returned points form a single polyline on the document.
            doc.AddPolyline(new Models.Polyline { Pnts = pnts });
            doc.NwInfo = nwInfo;
            // The note comes from the current road setting and is set on the nwInfo instance that
            // was just stored on the document.
            doc.NwInfo.Note = Global.Settings.User.Road.Note;
        }

        /// <summary>
        /// User-facing message strings. LocCountOverFormat takes the maximum location count as {0}.
        /// </summary>
        private static class Message
        {
            public const string UserInfoNotFound = "ユーザ情報がないため、計算できません。";
            public const string LocCountNotEnough = "地点を2点以上指定して下さい。";
            public const string LocCountOverFormat = "地点数が計算可能最大地点数({0})を超えています。";
            public const string CalcFailed = "最短ルート計算に失敗しました。";
            public const string CalcException = "最短ルート計算中にエラーが発生しました。";

            public const string ProgressCreateCalcData = "最短ルート計算用データ作成中...";
            public const string ProgressGetUserInfo = "ユーザー情報取得中...";
            public const string ProgressGetUsableServer = "使用可能距離計算サーバ取得中...";
            public const string ProgressCalc = "最短ルート計算中...";
            public const string ProgressCalcResult = "計算結果処理中...";

            /// <summary>
            /// Declared static readonly rather than const because Environment.NewLine is not a
            /// compile-time constant.
            /// </summary>
            public static readonly string GetUsableServerFailed = "距離計算サーバ情報の取得に失敗しました。"
                                                   + Environment.NewLine
                                                   + "計算用道路データ選択の設定を確認してください。";
        }

        /// <summary>
        /// Dialog titles: Admin is used for the server-lookup error and Calc for every other
        /// message in this command.
        /// </summary>
        private static class Caption
        {
            public const string Admin = "管理サーバ";
            public const string Trial = "試用会員";
            public const string Calc = "最短ルート計算";
        }

        private static class Log
        {
            public const string GetDCWSMessageFailed = "GetDCWSMessageに失敗しました。";
        }
    }
}
