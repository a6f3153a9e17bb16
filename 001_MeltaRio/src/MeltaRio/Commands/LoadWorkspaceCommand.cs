/*
 * Loads a .dcwork workspace, a zip archive, in place of the current documents. Execute asks for
 * confirmation unless told not to, picks a file when none is given, and closes the current
 * documents. Import then extracts the archive to a temporary directory and applies the validated
 * setting.json. It recreates each document from its JSON file by document type, loads layer.json,
 * redraws and restores the saved selection. If Import throws, the view is reset to one default
 * location document before the exception reaches the outer handler, which logs it under event 2012
 * and reports it. The remembered workspace path is updated except when the auto-save file is
 * loaded through a parameter.
 */
using MeltaRio.Models;
using MeltaRio.SerializeData;
using MeltaRio.ViewModels;
using ACT.Utilities;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Windows;
using System.Windows.Input;

namespace MeltaRio.Commands
{
    internal class LoadWorkspaceCommand : ICommand
    {
        public event EventHandler CanExecuteChanged
        {
            add => CommandManager.RequerySuggested += value;
            remove => CommandManager.RequerySuggested -= value;
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            // Compares paths case-insensitively through ToLower, so "A.dcwork" and "a.dcwork"
            // count as the same auto-save file.
            bool IsSameAutoSavePath(string filePath)
            {
                return filePath.ToLower() == Global.Settings.AutoSaveWorkspaceFilePath.ToLower();
            }

            var viewModel = Application.Current.Properties["MainViewModel"] as ViewModels.MainViewModel;

            try
            {
                // Without a LoadWorkspaceParam, param and filePath are null, so the confirmation
                // is shown and a file dialog follows. With one, ShowMessage defaults to false,
                // which skips the confirmation unless the caller sets it.
                var param = parameter as LoadWorkspaceParam;
                var filePath = (parameter as LoadWorkspaceParam)?.FilePath;

                if ((param?.ShowMessage ?? true) &&
                    !viewModel.IsNoData &&
                    WpfUtilities.ShowWarningOkCancelMessage(
                        viewModel.Window,
                        Message.Ask,
                        Caption.Load) == MessageBoxResult.Cancel)
                {
                    return;
                }

                // A blank or whitespace path counts as absent. The dialog opens at the last
                // workspace path, and a cancel returns null, which ends the command with nothing
                // changed.
                if (string.IsNullOrWhiteSpace(filePath))
                {
                    filePath = GetImportFilePath(viewModel.Window, Global.Settings.WorkspaceFilePath);

                    if (string.IsNullOrEmpty(filePath))
                    {
                        return;
                    }
                }

                // A missing file returns silently before any document is closed, so the current
                // workspace stays intact.
                if (!File.Exists(filePath))
                {
                    return;
                }

                using (new WaitCursor())
                {
                    viewModel.CloseCalcTargetWindow();
                    viewModel.CloseDocuments();

                    // If Import fails part way, the half-loaded documents are closed and a default
                    // location document is put back before rethrowing, so the view never stays
                    // partly loaded.
                    try
                    {
                        this.Import(filePath, viewModel);
                    }
                    catch
                    {
                        viewModel.CloseDocuments();
                        var doc = viewModel.DocumentManager.CreateDefaultLocationDocument();
                        viewModel.AddDocument(doc);
                        viewModel.SelectedDocument = viewModel.DocumentManager.Documents[0];
                        viewModel.DrawMap();
                        throw;
                    }

                    // The path is remembered when the command ran without a parameter, when
                    // auto-save is off, or when the file is not the auto-save file. For example,
                    // loading the auto-save file through a parameter while auto-save is on leaves
                    // WorkspaceFilePath unchanged. This runs only after a successful Import.
                    if (parameter == null || !Global.Settings.IsAutoSaveWorkspace || !IsSameAutoSavePath(filePath))
                    {
                        Global.Settings.WorkspaceFilePath = filePath;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Write(
                    LogEntryType.Error,
                    2012,
                    Message.LoadFailed,
                    ex);
                WpfUtilities.ShowErrorMessage(viewModel.Window, Message.LoadFailed, Caption.Load);
            }
        }

        /// <summary>
        /// Splits the remembered path into file name and folder to preselect them, and leaves both
        /// blank when there is no path. Returns null unless the dialog returns true.
        /// </summary>
        private string GetImportFilePath(Window parent, string filePath)
        {
            var dialog = new SafeOpenFileDialog
            {
                FileName = string.IsNullOrEmpty(filePath) ? "" : Path.GetFileName(filePath),
                InitialDirectory = string.IsNullOrEmpty(filePath) ? "" : Path.GetDirectoryName(filePath),
                Filter = "ワークスペース(*.dcwork)|*.dcwork",
                FilterIndex = 1,
                Title = "読み込むワークスペースファイルを選択してください",
                RestoreDirectory = true,
                CheckFileExists = true,
                CheckPathExists = true
            };

            var result = dialog.ShowDialog(parent);

            if (!result.HasValue || !result.Value)
            {
                return null;
            }

            return dialog.FileName;
        }

        /// <summary>
        /// The order matters. Settings are applied before the documents are created, and layers are
        /// loaded after them. The saved selection is restored last, because LoadExportDocumentData
        /// selects each document as it adds it and leaves the last one selected.
        /// </summary>
        private void Import(string filePath, MainViewModel viewModel)
        {
            using (var temp = new TempDirectory(Path.GetTempPath()))
            {
                var dir = temp.DirInfo.FullName;
                // Extraction throws for an archive that is not a valid zip; the exception goes
                // through Execute's rollback.
                ZipFile.ExtractToDirectory(filePath, dir);

                SettingExp settingData = this.LoadSettingExportData(dir, viewModel);
                this.SetSettings(viewModel, settingData);
                this.LoadExportDocumentData(viewModel, dir);
                viewModel.LayerManager.Load(Path.Combine(dir, "layer.json"), false);
                viewModel.DrawMap();

                if (settingData != null)
                {
                    // If the saved SelectedDocumentId is not found, FindIndex gives a negative
                    // index and the last loaded document stays selected.
                    var index = viewModel.DocumentManager.FindIndex(settingData.SelectedDocumentId);

                    if (index >= 0)
                    {
                        viewModel.SelectedDocument = viewModel.DocumentManager.Documents[index];
                    }
                }
            }
        }

        /// <summary>
        /// setting.json is optional. Without it this returns null, and both SetSettings and the
        /// selection restore are skipped. Validate returns a pair of a success flag and a reason; a
        /// failure becomes an exception carrying the reason. It is logged here under event 11000
        /// and rethrown, so Execute logs the same failure again under 2012.
        /// </summary>
        private SerializeData.SettingExp LoadSettingExportData(string pathTempDir, MainViewModel viewModel)
        {
            var path = Path.Combine(pathTempDir, "setting.json");
            SettingExp settingData = null;

            if (File.Exists(path))
            {
                try
                {
                    settingData = Utilities.ReadZipJson<SettingExp>(path, false);

                    if (settingData != null)
                    {
                        var result = settingData.Validate(viewModel);

                        if (!result.Item1)
                        {
                            throw new Exception("読み込んだ設定ファイルが正しくありません。（" + result.Item2 + "）");
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.Write(
                        LogEntryType.Error,
                        11000,
                        "設定の読み込みに失敗しました。",
                        ex);
                    throw;
                }
            }

            return settingData;
        }

        /// <summary>
        /// Applies only the values present in the file: a null reference or an empty nullable
        /// leaves the current setting as it was. Datum and zoom level are always applied. The map
        /// style changes only if its id matches an entry in MapStyles.
        /// </summary>
        private void SetSettings(MainViewModel viewModel, SettingExp settingData)
        {
            if (settingData != null)
            {
                viewModel.Window.SetDatum(settingData.Datum);
                var mapStyle = viewModel.MapStyles.Find(x => x.Id == settingData.MapStyleId);

                if (mapStyle != null)
                {
                    viewModel.SelectedMapStyle = mapStyle;
                }

                viewModel.SetZoomLevel(settingData.ZoomLevel);

                // A centre of exactly (0, 0) counts as unset and leaves the map centre where it
                // is.
                if (!(settingData.CenterLon == 0.0d && settingData.CenterLat == 0.0d))
                {
                    var loc = new LonLat(settingData.CenterLon, settingData.CenterLat);
                    viewModel.SetMapCenter(loc);
                }

                #region Global.Settings

                // These fields are global, so they outlive this workspace and affect later
                // calculations, such as the ChangeLabelColor check in CalcRouteCommand.
                if (settingData.ChangeLabelColor.HasValue)
                {
                    Global.Settings.ChangeLabelColor = settingData.ChangeLabelColor.Value;
                }

                if (settingData.OutputCalcParam.HasValue)
                {
                    Global.Settings.OutputCalcParam = settingData.OutputCalcParam;
                }

                if (settingData.DefaultIconStyle != null)
                {
                    Global.Settings.DefaultIconStyle = settingData.DefaultIconStyle;
                }

                if (settingData.DefaultLabelStyle != null)
                {
                    Global.Settings.DefaultLabelStyle = settingData.DefaultLabelStyle;
                }

                if (settingData.DefaultPolylineStyle != null)
                {
                    Global.Settings.DefaultPolylineStyle = settingData.DefaultPolylineStyle;
                }

                if (settingData.DefaultPolygonStyle != null)
                {
                    Global.Settings.DefaultPolygonStyle = settingData.DefaultPolygonStyle;
                }

                if (settingData.ShowCalcAreaCenterColumns != null)
                {
                    Global.Settings.ShowCalcAreaCenterColumns = settingData.ShowCalcAreaCenterColumns;
                }

                if (settingData.ShowCalcAreaTargetColumns != null)
                {
                    Global.Settings.ShowCalcAreaTargetColumns = settingData.ShowCalcAreaTargetColumns;
                }

                if (settingData.ShowCalcCircleCenterColumns != null)
                {
                    Global.Settings.ShowCalcCircleCenterColumns = settingData.ShowCalcCircleCenterColumns;
                }

                if (settingData.ShowCalcCircleTargetColumns != null)
                {
                    Global.Settings.ShowCalcCircleTargetColumns = settingData.ShowCalcCircleTargetColumns;
                }

                if (settingData.ShowCalcMatrixEndColumns != null)
                {
                    Global.Settings.ShowCalcMatrixEndColumns = settingData.ShowCalcMatrixEndColumns;
                }

                if (settingData.ShowCalcMatrixStartColumns != null)
                {
                    Global.Settings.ShowCalcMatrixStartColumns = settingData.ShowCalcMatrixStartColumns;
                }

                if (settingData.ShowCalcOptPointTargetColumns != null)
                {
                    Global.Settings.ShowCalcOptPointTargetColumns = settingData.ShowCalcOptPointTargetColumns;
                }

                if (settingData.ShowCalcRouteTargetColumns != null)
                {
                    Global.Settings.ShowCalcRouteTargetColumns = settingData.ShowCalcRouteTargetColumns;
                }

                if (settingData.ShowCenterColumns != null)
                {
                    Global.Settings.ShowCenterColumns = settingData.ShowCenterColumns;
                }

                if (settingData.ShowDistColumns != null)
                {
                    Global.Settings.ShowDistColumns = settingData.ShowDistColumns;
                }

                if (settingData.ShowLocationColumns != null)
                {
                    Global.Settings.ShowLocationColumns = settingData.ShowLocationColumns;
                }

                if (settingData.ShowOptPointColumns != null)
                {
                    Global.Settings.ShowOptPointColumns = settingData.ShowOptPointColumns;
                }

                if (settingData.ShowRnColumns != null)
                {
                    Global.Settings.ShowRnColumns = settingData.ShowRnColumns;
                }

                if (settingData.ShowTrdColumns != null)
                {
                    Global.Settings.ShowTrdColumns = settingData.ShowTrdColumns;
                }
                #endregion

                #region CalcAreaTarget
                // Each calculation target document gets its icon and label styles and its
                // label-column settings from the file, again only where a value is present.
                if (settingData.CalcAreaTargetIconStyle != null)
                {
                    viewModel.CalcAreaTarget.IconStyle = settingData.CalcAreaTargetIconStyle;
                }

                if (settingData.CalcAreaTargetLabelStyle != null)
                {
                    viewModel.CalcAreaTarget.LabelStyle = settingData.CalcAreaTargetLabelStyle;
                }

                if (settingData.CalcAreaTargetCenterLabelSettings != null)
                {
                    viewModel.CalcAreaTarget.CenterLabelSettings.Settings = settingData.CalcAreaTargetCenterLabelSettings;
                }

                if (settingData.CalcAreaTargetTargetLabelSettings != null)
                {
                    viewModel.CalcAreaTarget.TargetLabelSettings.Settings = settingData.CalcAreaTargetTargetLabelSettings;
                }
                #endregion

                #region CalcCircleTarget
                if (settingData.CalcCircleTargetIconStyle != null)
                {
                    viewModel.CalcCircleTarget.IconStyle = settingData.CalcCircleTargetIconStyle;
                }

                if (settingData.CalcCircleTargetLabelStyle != null)
                {
                    viewModel.CalcCircleTarget.LabelStyle = settingData.CalcCircleTargetLabelStyle;
                }

                if (settingData.CalcCircleTargetCenterLabelSettings != null)
                {
                    viewModel.CalcCircleTarget.CenterLabelSettings.Settings = settingData.CalcCircleTargetCenterLabelSettings;
                }

                if (settingData.CalcCircleTargetTargetLabelSettings != null)
                {
                    viewModel.CalcCircleTarget.TargetLabelSettings.Settings = settingData.CalcCircleTargetTargetLabelSettings;
                }
                #endregion

                #region CalcMatrixTarget
                if (settingData.CalcMatrixTargetIconStyle != null)
                {
                    viewModel.CalcMatrixTarget.IconStyle = settingData.CalcMatrixTargetIconStyle;
                }

                if (settingData.CalcMatrixTargetLabelStyle != null)
                {
                    viewModel.CalcMatrixTarget.LabelStyle = settingData.CalcMatrixTargetLabelStyle;
                }

                if (settingData.CalcMatrixTargetStartLabelSettings != null)
                {
                    viewModel.CalcMatrixTarget.StartLabelSettings.Settings = settingData.CalcMatrixTargetStartLabelSettings;
                }

                if (settingData.CalcMatrixTargetEndLabelSettings != null)
                {
                    viewModel.CalcMatrixTarget.EndLabelSettings.Settings = settingData.CalcMatrixTargetEndLabelSettings;
                }
                #endregion

                #region CalcOptPointTarget
                if (settingData.CalcOptPointTargetIconStyle != null)
                {
                    viewModel.CalcOptPointTarget.IconStyle = settingData.CalcOptPointTargetIconStyle;
                }

                if (settingData.CalcOptPointTargetLabelStyle != null)
                {
                    viewModel.CalcOptPointTarget.LabelStyle = settingData.CalcOptPointTargetLabelStyle;
                }

                if (settingData.CalcOptPointTargetTargetLabelSettings != null)
                {
                    viewModel.CalcOptPointTarget.TargetLabelSettings.Settings = settingData.CalcOptPointTargetTargetLabelSettings;
                }
                #endregion

                #region CalcRouteTarget
                if (settingData.CalcRouteTargetIconStyle != null)
                {
                    viewModel.CalcRouteTarget.IconStyle = settingData.CalcRouteTargetIconStyle;
                }

                if (settingData.CalcRouteTargetLabelStyle != null)
                {
                    viewModel.CalcRouteTarget.LabelStyle = settingData.CalcRouteTargetLabelStyle;
                }

                if (settingData.CalcRouteTargetTargetLabelSettings != null)
                {
                    // The route target's saved target-label settings go into LocLabelSettings.
                    viewModel.CalcRouteTarget.LocLabelSettings.Settings = settingData.CalcRouteTargetTargetLabelSettings;
                }
                #endregion
            }
        }

        /// <summary>
        /// Reads every top-level .json file in the extracted folder as a BaseDocumentExp, including
        /// setting.json and layer.json. Only DocumentType 1, 2, 3, 4 and 6 create a document; any
        /// other value skips the file. Directory.EnumerateFiles does not guarantee an order, so the
        /// loading order, and with it the last selected document, depends on the file system.
        /// </summary>
        private void LoadExportDocumentData(MainViewModel viewModel, string pathTempDir)
        {
            // The SortedList serves only as a set of ids already seen.
            var docIdxs = new SortedList<string, string>();

            foreach (var path in Directory.EnumerateFiles(pathTempDir))
            {
                if (!path.EndsWith(".json", StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                var bdocExp = Utilities.ReadZipJson<BaseDocumentExp>(path, false);
                var docType = bdocExp.DocumentType;
                var id = bdocExp.Id;

                // The duplicate check runs before the type switch, so even a file that is later
                // skipped claims its id. Empty ids are not tracked and never collide.
                if (!string.IsNullOrEmpty(id))
                {
                    if (docIdxs.ContainsKey(id))
                    {
                        throw new Exception("ドキュメントのIDが重複しています。");
                    }

                    docIdxs.Add(id, id);
                }

                BaseDocument doc;

                switch (docType)
                {
                    case 1:
                        doc = viewModel.DocumentManager.CreateCalcRouteDocument(id);
                        break;
                    case 2:
                        doc = viewModel.DocumentManager.CreateCalcAreaDocument(id);
                        break;
                    case 3:
                        doc = viewModel.DocumentManager.CreateCalcCircleDocument(id);
                        break;
                    case 4:
                        doc = viewModel.DocumentManager.CreateCalcOptPointDocument(id);
                        break;
                    case 6:
                        doc = viewModel.DocumentManager.CreateLocationDocument(id);
                        break;
                    default:
                        continue;
                }

                // The document reads its own file again through Load, gets a layer on the map and
                // is added through AddCalcResultDocument whatever its type, including location
                // documents.
                doc.Load(path, false);
                doc.Layer = new Layer(viewModel.Map, doc);
                viewModel.AddCalcResultDocument(doc);
                viewModel.SelectedDocument = doc;
            }
        }

        private static class Caption
        {
            public const string Load = "ワークスペース読み込み";
            public static readonly string Warning = "警告";
        }

        private static class Message
        {
            public const string Ask =
                "現在の登録地点、計算結果をすべて消去してワークスペースを読み込んでよろしいですか？\r\n\r\n" +
                "データを保存したい場合は「キャンセル」をクリックしてから「保存」ボタンをクリックして、ワークスペースを保存してください。";
            public const string LoadFailed = "ワークスペース読み込み中にエラーが発生しました。";
        }
    }

    /// <summary>
    /// Lets a caller pass a workspace path and choose whether to confirm. Since ShowMessage
    /// defaults to false, a caller must set it to true to keep the prompt; a null or blank FilePath
    /// still opens the file dialog.
    /// </summary>
    public class LoadWorkspaceParam
    {
        public string FilePath { get; set; }

        /// <summary>
        /// ワークスペースを読み込んでいいかどうかの確認メッセージを表示する場合は true。
        /// </summary>
        public bool ShowMessage { get; set; }
    }
}
