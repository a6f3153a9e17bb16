/*
 * Runs a route calculation for the locations in the route-target document on a
 * distance-calculation server and turns the answer into a new result document on the map. Execute
 * checks the user info and the location count, then takes parameters from a modal dialog. It then
 * runs the server steps inside a ProgressWindow action: CreateLocs converts the target records, a
 * usable server is chosen, CalcRoute is called and, on a zero return code, SetResult fills a
 * document prepared beforehand. After the progress dialog closes, a success flag set by the action
 * decides whether that document gets a layer, optional random colours, registration and a redraw.
 * The shared view model is read from Application.Current.Properties["MainViewModel"].
 */
using MeltaRio.DcService;
using MeltaRio.Models;
using MeltaRio.Views;
using ACT.Utilities;
using System;
using System.Windows;
using System.Windows.Input;

namespace MeltaRio.Commands
{
    internal class CalcRouteCommand : ICommand
    {
        /// <summary>
        /// Forwarding to CommandManager.RequerySuggested makes WPF re-run CanExecute on its own
        /// requery events, not at the moment the target list changes.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add => CommandManager.RequerySuggested += value;
            remove => CommandManager.RequerySuggested -= value;
        }

        public bool CanExecute(object parameter)
        {
            var viewModel = Application.Current.Properties["MainViewModel"] as ViewModels.MainViewModel;

            // Enabled only with at least two locations; with one record this returns false.
            // Execute repeats the check because it can be invoked without CanExecute.
            if (viewModel.CalcRouteTarget.LocRecords.Count >= 2)
            {
                return true;
            }

            return false;
        }

        public void Execute(object parameter)
        {
            try
            {
                var viewModel = Application.Current.Properties["MainViewModel"] as ViewModels.MainViewModel;

                // The inner try/finally reactivates the main window on every path, including the
                // early returns after a message box and the return after the progress dialog.
                try
                {
                    if (Global.Settings.User.UserInfo == null)
                    {
                        WpfUtilities.ShowErrorMessage(viewModel.Window, Message.UserInfoNotFound, Caption.Calc);
                        return;
                    }

                    if (viewModel.CalcRouteTarget.LocRecords.Count < 2)
                    {
                        WpfUtilities.ShowInfoMessage(viewModel.Window, Message.LocCountNotEnough, Caption.Calc);
                        return;
                    }

                    // A negative CalcRouteMaxLocs means no limit. For example, with a limit of 10
                    // and 11 records, the formatted message shows 10 and nothing is calculated.
                    if (Global.Settings.User.UserInfo.CalcRouteMaxLocs >= 0 &&
                        viewModel.CalcRouteTarget.LocRecords.Count > Global.Settings.User.UserInfo.CalcRouteMaxLocs)
                    {
                        WpfUtilities.ShowInfoMessage(
                            viewModel.Window,
                            string.Format(Message.LocCountOverFormat, Global.Settings.User.UserInfo.CalcRouteMaxLocs),
                            Caption.Calc);
                        return;
                    }

                    // The dialog is seeded from Global.Settings.CalcRouteParam and a map mode
                    // derived from the user's road setting, and is owned by the main window; the
                    // edited parameters are read back from CrParam.
                    var dialog = new CalcRouteParamWindow(
                        Global.Settings.CalcRouteParam,
                        Service.GetRouteMapMode(Global.Settings.User.Road),
                        false) { Owner = viewModel.Window };

                    // ShowDialog returns a nullable bool, and both null and false count as a
                    // cancel.
                    if (!dialog.ShowDialog().GetValueOrDefault())
                    {
                        return;
                    }

                    var param = dialog.CrParam;
                    // The result document is created with a null id and named before the
                    // calculation so the progress action can fill it; it is added to the view
                    // model only when success ends up true.
                    var doc = viewModel.DocumentManager.CreateCalcRouteDocument(null);
                    doc.Name = viewModel.CreateNextCalcDocumentName();
                    var success = false;

                    var progress = new ProgressWindow(true)
                    {
                        Owner = viewModel.Window,
                        Title = Caption.Calc,
                    };

                    // Each UpdateProgress step that returns false makes the action return early,
                    // which leaves success false so nothing is added after the dialog closes.
                    progress.Action = () =>
                    {
                        if (!progress.UpdateProgress(1, 1, Message.ProgressCreateCalcData, true))
                        {
                            return;
                        }

                        // The datum is converted from the global setting on every run, so the
                        // dialog's parameters never decide it.
                        param.Datum = ActUtilities.ConvertDatum(Global.Settings.Datum);
                        param.CoordinateFormat = 33554432;
                        // locs and the empty result arrays are passed by ref to CalcRoute, which
                        // can replace them with the calculated points, road segments and turn
                        // data.
                        var locs = CreateLocs(viewModel.CalcRouteTarget);
                        var pnts = new Pnt[0];
                        var rns = new Rn[0];
                        var trds = new Trd[0];
                        var nwInfo = new NWInfo();

                        // A negative MaxCalcCount skips the user-info check before the call; the
                        // same test also gates CheckUserInfoAfter once the call succeeds.
                        if (Global.Settings.User.UserInfo.MaxCalcCount >= 0)
                        {
                            if (!progress.UpdateProgress(1, 1, Message.ProgressGetUserInfo, true))
                            {
                                return;
                            }

                            if (!Service.CheckUserInfoPrev(false, false, 1, progress))
                            {
                                return;
                            }
                        }

                        if (!progress.UpdateProgress(1, 1, Message.ProgressGetUsableServer, true))
                        {
                            return;
                        }

                        // adminEnviron describes the chosen server: its WSURL becomes the endpoint
                        // of ActDcws2, and CreateDcEnviron builds the request environment from it.
                        if (!Service.GetUsableDCServer(out var adminEnviron))
                        {
                            // Message boxes raised inside the action go through
                            // progress.ShowMessageBox, not through a direct call.
                            progress.ShowMessageBox(() => WpfUtilities.ShowErrorMessage(progress, Message.GetUsableServerFailed, Caption.Admin));

                            return;
                        }

                        var environ = Service.CreateDcEnviron(adminEnviron);

                        var wsDc = new ActDcws2(adminEnviron.WSURL);

                        if (!Service.WaitDistCalcTime(1, 1, null, progress))
                        {
                            return;
                        }

                        if (!progress.UpdateProgress(1, 1, Message.ProgressCalc, true))
                        {
                            return;
                        }

                        var retCode = wsDc.CalcRoute(environ, param, ref locs, ref pnts, ref rns, ref trds, ref nwInfo);

                        // The last server time is recorded after every call, whether the return
                        // code signals success or not.
                        Global.Settings.User.UpdateLastDCTime();

                        // Zero is success. Any other code gets a message from CreateFailMessage,
                        // which is logged under event 6100 and shown, and success stays false.
                        if (retCode == 0)
                        {
                            progress.UpdateProgress(1, 1, Message.ProgressCalcResult, false);
                            SetResult(viewModel.CalcRouteTarget, param, locs, pnts, rns, trds, nwInfo, doc);
                            success = true;

                            if (Global.Settings.User.UserInfo.MaxCalcCount >= 0)
                            {
                                progress.UpdateProgress(1, 1, Message.ProgressGetUserInfo, false);
                                Service.CheckUserInfoAfter(progress);
                            }
                        }
                        else
                        {
                            var msg = Service.CreateFailMessage(wsDc, environ, retCode, Message.CalcFailed);

                            Logger.Write(
                                LogEntryType.Error,
                                6100,
                                msg);

                            progress.ShowMessageBox(() => WpfUtilities.ShowErrorMessage(progress, msg, Caption.Calc));
                        }
                    };

                    // ShowDialog blocks until the action has ended, so success and progress.Result
                    // are final when they are read below.
                    progress.ShowDialog();

                    if (success)
                    {
                        doc.Layer = new Layer(viewModel.Map, doc);

                        // With ChangeLabelColor on, one random colour is shared by the labels and
                        // the polyline of this result.
                        if (Global.Settings.ChangeLabelColor)
                        {
                            var color = ColorUtility.GetRandomColorCode();

                            doc.SetLabelStyle(color);
                            doc.SetPolylineStyle(color);
                        }

                        viewModel.CalcResultNum++;
                        viewModel.AddCalcResultDocument(doc);
                        viewModel.SelectedDocument = doc;
                        viewModel.DrawMap();
                    }
                    else if (progress.Result == ProgressFormResult.Exception)
                    {
                        Logger.Write(
                            LogEntryType.Error,
                            6100,
                            Message.CalcException,
                            progress.Exception);
                        WpfUtilities.ShowErrorMessage(null, Message.CalcException, Caption.Calc);
                    }
                }
                finally
                {
                    viewModel.Window.Activate();
                }
            }
            catch (Exception ex)
            {
                Logger.Write(
                    LogEntryType.Error,
                    6100,
                    Message.CalcException,
                    ex);
                WpfUtilities.ShowErrorMessage(null, Message.CalcException, Caption.Calc);
            }
        }

        /// <summary>
        /// Copies each target record into a Loc in list order. Tag carries the record Id, which
        /// lets SetResult find the source record again with targetDoc.Find(loc.Tag).
        /// </summary>
        private static Loc[] CreateLocs(CalcRouteTargetDocument targetDoc)
        {
            var resultLocs = new Loc[targetDoc.LocRecords.Count];

            for (int i = 0; i < targetDoc.LocRecords.Count; i++)
            {
                var rec = targetDoc.LocRecords[i];
                var loc = new Loc
                {
                    Lon = rec.Lon,
                    Lat = rec.Lat,
                    Tag = rec.Id,
                    Node = rec.Node
                };
                resultLocs[i] = loc;
            }

            return resultLocs;
        }

        /// <summary>
        /// Builds the result document from what CalcRoute returned. Location records take Id, Name
        /// and cloned icon and label styles from the matching target record, so later style edits
        /// on one document do not reach the other. Turn and segment names are looked up in the
        /// target document and replaced by the record's Name when a match is found; otherwise the
        /// value copied from the server stays.
        /// </summary>
        private static void SetResult(
            CalcRouteTargetDocument targetDoc,
            CRParam param,
            Loc[] locs,
            Pnt[] pnts,
            Rn[] rns,
            Trd[] trds,
            NWInfo nwInfo,
            CalcRouteDocument doc)
        {
            doc.CrParam = param;

            foreach (var loc in locs)
            {
                var rec = targetDoc.Find(loc.Tag);
                var locRec = doc.CreateRecord();
                locRec.Id = rec.Id;
                locRec.Name = rec.Name;
                locRec.SetLoc(loc, false);
                locRec.IconStyle = IconStyleHolder.CreateClone(rec.IconStyle);
                locRec.LabelStyle = LabelStyleHolder.CreateClone(rec.LabelStyle);
                doc.AddLocRecord(locRec);
            }

            foreach (var trd in trds)
            {
                var trdRec = doc.CreateTrdRecord();
                var rec = targetDoc.Find(trd.InRdName);
                // The name is assigned after SetTrd, so a found record's Name is the last value
                // written.
                trdRec.SetTrd(trd);

                if (rec != null)
                {
                    trdRec.InRdName = rec.Name;
                }

                doc.AddTrdRecord(trdRec);
            }

            foreach (var rn in rns)
            {
                var rnRec = doc.CreateRnRecord();
                // As with turns, the looked-up Name is written after SetRn so it is the value that
                // remains.
                rnRec.SetRn(rn);
                var rec = targetDoc.Find(rn.Name);

                if (rec != null)
                {
                    rnRec.Name = rec.Name;
                }

                doc.AddRnRecord(rnRec);
            }

            // All returned points make up a single polyline.
            doc.AddPolyline(new Polyline { Pnts = pnts });
            doc.NwInfo = nwInfo;
            // The note comes from the user's current road setting, not from the server result.
            doc.NwInfo.Note = Global.Settings.User.Road.Note;
        }

        private static class Message
        {
            public const string UserInfoNotFound = "ユーザ情報がないため、計算できません。";
            public const string LocCountNotEnough = "地点を2点以上指定して下さい。";
            public const string LocCountOverFormat = "地点数が計算可能最大地点数({0})を超えています。";
            public const string CalcFailed = "ルート計算に失敗しました。";
            public const string CalcException = "ルート計算中にエラーが発生しました。";
            public const string ProgressCreateCalcData = "ルート計算用データ作成中...";
            public const string ProgressGetUserInfo = "ユーザー情報取得中...";
            public const string ProgressGetUsableServer = "使用可能距離計算サーバ取得中...";
            public const string ProgressCalc = "ルート計算中...";
            public const string ProgressCalcResult = "計算結果処理中...";
            public static readonly string GetUsableServerFailed =
                $"距離計算サーバ情報の取得に失敗しました。{Environment.NewLine}計算用道路データ選択の設定を確認してください。";
        }

        private static class Caption
        {
            public const string Admin = "管理サーバ";
            public const string Trial = "試用会員";
            public const string Calc = "ルート計算";
        }

        private static class Log
        {
            public const string GetDCWSMessageFailed = "GetDCWSMessageに失敗しました。";
        }
    }
}
