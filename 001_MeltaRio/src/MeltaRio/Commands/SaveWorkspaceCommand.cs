/*
 * Saves the current workspace as a single zip archive. Execute takes the target path from the
 * command parameter or from a save dialog. It writes each open document, a snapshot of the
 * settings and the layer data as JSON files into one temporary directory, then zips that directory
 * and copies the archive over the target. The main view model, taken from
 * Application.Current.Properties, supplies the documents, map state, layers and per-calculation
 * styles. Global.Settings supplies the shared options and keeps the last path. Any exception
 * during the save is logged and shown in a message box rather than propagated.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Windows;
using System.Windows.Input;
using MeltaRio.Models;
using MeltaRio.SerializeData;
using MeltaRio.ViewModels;
using ACT.Utilities;

namespace MeltaRio.Commands
{
    class SaveWorkspaceCommand
        : ICommand
    {
        #region メンバ

        /// <summary>
        /// Forwarding to CommandManager.RequerySuggested makes WPF re-query CanExecute whenever it
        /// re-evaluates command state.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add => CommandManager.RequerySuggested += value;
            remove => CommandManager.RequerySuggested -= value;
        }

        #endregion

        #region I/F実装

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            // The view model is fetched before the try block so that the catch block can still use
            // its Window as the owner of the error box.
            MainViewModel viewModel = Application.Current.Properties[nameof(MainViewModel)] as MainViewModel;

            try
            {
                string filePath = parameter as string;
                // The dialog is shown whenever the parameter is not a string, or is an empty or
                // whitespace string.
                if (null == filePath || string.IsNullOrWhiteSpace(filePath))
                {
                    // A cancelled dialog returns null, and the save ends here without any message.
                    filePath = GetSaveFilePath(viewModel.Window);
                    if (string.IsNullOrEmpty(filePath))
                    {
                        return;
                    }
                }

                // All exports go into one fresh temporary directory, so the archive holds exactly
                // the files written below: 0.json…n.json, setting.json and layer.json. The using
                // blocks keep the wait cursor and the temporary directory alive until zipping
                // ends.
                using (_ = new WaitCursor())
                using (TempDirectory tempDir = new TempDirectory(Path.GetTempPath()))
                {
                    string pathTemp = tempDir.DirInfo.FullName;
                    
                    // ドキュメント一式
                    this.ExportDocuments(viewModel, pathTemp);

                    // 設定
                    this.ExportSetting(viewModel, pathTemp);

                    // レイヤ
                    this.ExportLayers(viewModel, pathTemp);

                    // 保存形式へ
                    if (this.CreateSaveFile(pathTemp, filePath) && null == parameter)
                    {
                        // The path is remembered only when the command was invoked with a null
                        // parameter. It then becomes the default name and folder for the next
                        // dialog.
                        Global.Settings.WorkspaceFilePath = filePath;
                    }
                }
            }
            catch (Exception ex)
            {
                // This catches failures from the dialog, any export step, the zip step and the
                // copy step alike.
                Logger.Write(LogEntryType.Error, 2013, Message.SaveFailed, ex);
                WpfUtilities.ShowErrorMessage(viewModel.Window, Message.SaveFailed, Caption.Save);
            }
        }

        #endregion

        #region メソッド

        /// <summary>
        /// Builds the archive at a separate temporary path and then copies it to the target. This
        /// keeps the archive outside the directory being zipped and leaves the target untouched if
        /// zipping fails. It returns true on success; otherwise the zip or copy exception
        /// propagates after the temporary file is removed.
        /// </summary>
        private bool CreateSaveFile(string pathTempDir, string filePath)
        {
            bool result = false;

            string pathTempFile = string.Empty;
            try
            {
                // ZipFile.CreateFromDirectory throws if its destination already exists. A random
                // name is therefore regenerated until it names no existing file.
                do
                {
                    pathTempFile = Path.Combine(
                        Path.GetTempPath(),
                        Path.GetRandomFileName());

                } while (File.Exists(pathTempFile));

                ZipFile.CreateFromDirectory(
                    pathTempDir,
                    pathTempFile);

                // Overwrite is true because the dialog has already asked for confirmation. A path
                // passed as a parameter is replaced without asking.
                File.Copy(
                    pathTempFile,
                    filePath,
                    true);

                result = true;
            }
            finally
            {
                // The temporary archive is deleted on both success and failure, and errors from
                // the deletion are not thrown.
                FileUtility.DeleteFileNoThrow(pathTempFile);
            }

            return result;
        }

        /// <summary>
        /// Shows the save dialog, preset from the last remembered workspace path if there is one.
        /// It returns the chosen full path, or null when the dialog is cancelled or closed.
        /// </summary>
        private string GetSaveFilePath(Window parent)
        {
            SafeSaveFileDialog dialog = new SafeSaveFileDialog
            {
                Filter = "ワークスペース(*.dcwork)|*.dcwork",
                FilterIndex = 1,
                Title = "保存するワークスペースファイルを指定してください",
                RestoreDirectory = true,
                CheckFileExists = false,
                CheckPathExists = true,
                OverwritePrompt = true,
                AddExtension = true
            };

            if (string.IsNullOrEmpty(Global.Settings.WorkspaceFilePath))
            {
                dialog.FileName = "";
                // With no remembered path, the dialog starts in the folder that contains the
                // user's Personal folder.
                dialog.InitialDirectory = Path.GetDirectoryName( Environment.GetFolderPath(Environment.SpecialFolder.Personal));
            }
            else
            {
                dialog.FileName = Path.GetFileName(Global.Settings.WorkspaceFilePath);
                dialog.InitialDirectory = Path.GetDirectoryName(Global.Settings.WorkspaceFilePath);
            }

            bool? result = dialog.ShowDialog(parent);
            if (result.HasValue && result.Value)
            {
                return dialog.FileName;
            }

            return null;
        }

        /// <summary>
        /// Each document is written with a sequential name in DocumentManager.Documents order. For
        /// example, three documents produce 0.json, 1.json and 2.json.
        /// </summary>
        private void ExportDocuments(MainViewModel viewModel, string pathTempDir)
        {
            int cnt = 0;
            foreach (BaseDocument doc in viewModel.DocumentManager.Documents)
            {
                doc.Save(Path.Combine(pathTempDir, $"{cnt}.json"), false);
                ++cnt;
            }
        }

        private void ExportSetting(MainViewModel viewModel, string pathTempDir)
        {
            double lon = 0;
            double lat = 0;
            // GetCenter fills lon and lat through ref parameters, which is why both are
            // initialised first.
            Global.ActMapIxtador.GetCenter(viewModel.Map, ref lon, ref lat);

            // The snapshot combines the map view (style, zoom, center, selected document), the
            // global display and column options, and the icon, label and label-setting styles of
            // each calculation target in the view model.
            SettingExp settingDocData = new SettingExp
            {
                Version = 1,
                DocumentType = 7,
                Id = "setting",
                Datum = Global.Settings.Datum,
                MapStyleId = viewModel.SelectedMapStyle.Id,
                ZoomLevel = viewModel.ZoomLevel,
                CenterLon = lon,
                CenterLat = lat,
                SelectedDocumentId = viewModel.SelectedDocument.Id,
                ChangeLabelColor = Global.Settings.ChangeLabelColor,
                OutputCalcParam = Global.Settings.OutputCalcParam,
                DefaultIconStyle = Global.Settings.DefaultIconStyle,
                DefaultLabelStyle = Global.Settings.DefaultLabelStyle,
                DefaultPolylineStyle = Global.Settings.DefaultPolylineStyle,
                DefaultPolygonStyle = Global.Settings.DefaultPolygonStyle,
                ShowCalcAreaCenterColumns = Global.Settings.ShowCalcAreaCenterColumns,
                ShowCalcAreaTargetColumns = Global.Settings.ShowCalcAreaTargetColumns,
                ShowCalcCircleCenterColumns = Global.Settings.ShowCalcCircleCenterColumns,
                ShowCalcCircleTargetColumns = Global.Settings.ShowCalcCircleTargetColumns,
                ShowCalcMatrixEndColumns = Global.Settings.ShowCalcMatrixEndColumns,
                ShowCalcMatrixStartColumns = Global.Settings.ShowCalcMatrixStartColumns,
                ShowCalcOptPointTargetColumns = Global.Settings.ShowCalcOptPointTargetColumns,
                ShowCalcRouteTargetColumns = Global.Settings.ShowCalcRouteTargetColumns,
                ShowCenterColumns = Global.Settings.ShowCenterColumns,
                ShowDistColumns = Global.Settings.ShowDistColumns,
                ShowLocationColumns = Global.Settings.ShowLocationColumns,
                ShowOptPointColumns = Global.Settings.ShowOptPointColumns,
                ShowRnColumns = Global.Settings.ShowRnColumns,
                ShowTrdColumns = Global.Settings.ShowTrdColumns,
                CalcAreaTargetIconStyle = viewModel.CalcAreaTarget.IconStyle,
                CalcAreaTargetLabelStyle = viewModel.CalcAreaTarget.LabelStyle,
                CalcAreaTargetCenterLabelSettings = viewModel.CalcAreaTarget.CenterLabelSettings.Settings,
                CalcAreaTargetTargetLabelSettings = viewModel.CalcAreaTarget.TargetLabelSettings.Settings,
                CalcCircleTargetIconStyle = viewModel.CalcCircleTarget.IconStyle,
                CalcCircleTargetLabelStyle = viewModel.CalcCircleTarget.LabelStyle,
                CalcCircleTargetCenterLabelSettings = viewModel.CalcCircleTarget.CenterLabelSettings.Settings,
                CalcCircleTargetTargetLabelSettings = viewModel.CalcCircleTarget.TargetLabelSettings.Settings,
                CalcMatrixTargetIconStyle = viewModel.CalcMatrixTarget.IconStyle,
                CalcMatrixTargetLabelStyle = viewModel.CalcMatrixTarget.LabelStyle,
                CalcMatrixTargetStartLabelSettings = viewModel.CalcMatrixTarget.StartLabelSettings.Settings,
                CalcMatrixTargetEndLabelSettings = viewModel.CalcMatrixTarget.EndLabelSettings.Settings,
                CalcOptPointTargetIconStyle = viewModel.CalcOptPointTarget.IconStyle,
                CalcOptPointTargetLabelStyle = viewModel.CalcOptPointTarget.LabelStyle,
                CalcOptPointTargetTargetLabelSettings = viewModel.CalcOptPointTarget.TargetLabelSettings.Settings,
                CalcRouteTargetIconStyle = viewModel.CalcRouteTarget.IconStyle,
                CalcRouteTargetLabelStyle = viewModel.CalcRouteTarget.LabelStyle,
                CalcRouteTargetTargetLabelSettings = viewModel.CalcRouteTarget.LocLabelSettings.Settings
            };

            // The settings go under the fixed name setting.json, which cannot collide with the
            // numeric document file names.
            Utilities.WriteZipJson<SettingExp>(Path.Combine(pathTempDir, "setting.json"), settingDocData, false);
        }

        /// <summary>
        /// Layer data goes to layer.json, written by the layer manager itself.
        /// </summary>
        private void ExportLayers(MainViewModel viewModel, string pathTempDir)
        {
            viewModel.LayerManager.Save(Path.Combine(pathTempDir, "layer.json"), false);
        }

        #endregion

        #region  内部クラス

        /// <summary>
        /// Title used for the error box when a save fails.
        /// </summary>
        private static class Caption
        {
            public const string Save = "ワークスペース保存";
        }

        /// <summary>
        /// Text used both in the log entry and in the error box for a failed save.
        /// </summary>
        private static class Message
        {
            public const string SaveFailed
                = "ワークスペース保存中にエラーが発生しました。";
        }

        #endregion
    }
}
