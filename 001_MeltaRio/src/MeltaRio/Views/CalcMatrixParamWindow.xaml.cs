/*
 * Runs a dialog that collects route-matrix calculation settings and output file choices, and on OK
 * writes them back to the caller's CalcMatrixParam and builds a new CmParam. The constructor
 * stores the parameter and map mode. On Loaded, the window hides checkboxes that do not apply to
 * the mode, copies the caller's values into the controls and fills empty paths with defaults. On
 * ContentRendered it locks the height, checks whether Excel is installed and loads worksheet
 * names. After that, path edits reload sheet lists and UpdateUI re-enables controls. The OK
 * handler validates sheet names, confirms overwrites, then writes values back and closes.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using MeltaRio.Models;
using ACT.Utilities;
using ACT.XlsBridge;
using WpfControl = System.Windows.Controls;

namespace MeltaRio.Views
{
    /// <summary>
    /// 計算条件の入力
    /// </summary>
    public partial class CalcMatrixParamWindow : Window
    {
        /// <summary>
        /// ウィンドウの最小幅
        /// </summary>
        private const int WindowMinWidth = 560;

        /// <summary>
        /// Caller-owned settings object; the controls are loaded from it on Loaded and written back
        /// into it by UpdateParam only after OK passes every check.
        /// </summary>
        private readonly CalcMatrixParam param_;
        /// <summary>
        /// Stays null unless the OK handler reaches CreateParam, so a cancelled dialog exposes no
        /// CmParam.
        /// </summary>
        private CmParam cmParam_;
        /// <summary>
        /// Chooses which transport checkboxes are hidden and which dependency handlers act;
        /// SetControlsByMode replaces any mode it does not list with Modal.
        /// </summary>
        private MapMode mapMode_;
        /// <summary>
        /// While false, SetControlsByMode applies its per-mode hiding; the constructor does not
        /// assign it, so it stays at its default.
        /// </summary>
        private readonly bool controlPosChanged_;

        // ウィンドウが初期化中であるかどうか
        private readonly bool initialized_;

        // ウィンドウが表示済みであるかどうか
        private bool shown_;

        /// <summary>
        /// Set in Window_ContentRendered from the detected Excel version; until then it is false,
        /// and it decides whether the save dialog offers the .xls and .xlsx filters.
        /// </summary>
        private bool excelInstalled_;

        /// <summary>
        /// The caller passes the parameters to edit and the map mode; the dialog's result is read
        /// back through param and the CmParam property after ShowDialog returns true.
        /// </summary>
        public CalcMatrixParamWindow(CalcMatrixParam param, MapMode mapMode)
        {
            WpfUtilities.HideWindowIcon(this);

            this.InitializeComponent();
            // Set right after InitializeComponent so that UpdateUI does nothing for handlers that
            // run while the XAML is still being built and some controls may not exist yet.
            this.initialized_ = true;
            // The reverse-output option is always hidden, so UpdateParam and CreateParam read it
            // as whatever state the XAML gives it.
            this.checkBoxOutputReverse.Visibility = Visibility.Collapsed;

            this.param_ = param;
            this.mapMode_ = mapMode;
            // Runs before Loaded, so enablement reflects the XAML defaults; Window_Loaded calls it
            // again once the parameter values are in the controls.
            this.UpdateUI();

            // A width of zero or less in the settings means none was saved, so the XAML width is
            // kept; a positive width is restored from the last OK.
            if (Global.Settings.WidthCalcMatrixParamWindow > 0)
            {
                this.Width = Global.Settings.WidthCalcMatrixParamWindow;
            }
        }

        /// <summary>
        /// Null until OK succeeds; CreateParam replaces it with a new instance on each successful
        /// OK.
        /// </summary>
        public CmParam CmParam => this.cmParam_;

        /// <summary>
        /// ウォーカブル・モード以外で不要なチェック・ボックスを未使用にする。
        /// </summary>
        /// <param name="checkBox"></param>
        private void HideCalcFlagCheckBox(WpfControl.CheckBox checkBox)
        {
            // Collapsing alone would leave a checked box checked; unchecking and disabling as well
            // keeps a hidden transport option out of the results.
            checkBox.Visibility = Visibility.Collapsed;
            checkBox.IsChecked = false;
            checkBox.IsEnabled = false;
        }

        private void SetControlsDefaultState()
        {
            // Restores the time/distance choice only when neither radio is checked, so a value
            // loaded by SetControls wins; time is the fallback.
            if (!this.radioCalcKindDist.IsChecked.GetValueOrDefault() && !this.radioCalcKindTime.IsChecked.GetValueOrDefault())
            {
                this.radioCalcKindTime.IsChecked = true;
            }

            // If the parameter set both unit flags false, kilometres become the unit.
            if (!this.radioUnitKilo.IsChecked.GetValueOrDefault() && !this.radioUnitMeter.IsChecked.GetValueOrDefault())
            {
                this.radioUnitKilo.IsChecked = true;
            }

            // 初期パスを設定
            if (string.IsNullOrEmpty(this.textBoxTimeFilePath.Text))
            {
                // Runs after SetControls, so only a path the parameter left empty gets a file in
                // the user's Documents folder; the TextChanged handler skips the sheet reload here
                // because shown_ is still false.
                this.textBoxTimeFilePath.Text = Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                    "時間マトリクス.txt");
            }

            if (string.IsNullOrEmpty(this.textBoxDistFilePath.Text))
            {
                this.textBoxDistFilePath.Text = Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                    "距離マトリクス.txt");
            }

            if (string.IsNullOrEmpty(this.textBoxTwoPointFilePath.Text))
            {
                this.textBoxTwoPointFilePath.Text = Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                    "2点区間表.txt");
            }
        }

        /// <summary>
        /// 経路探索モードに応じたコントロールを有効／無効とする。
        /// </summary>
        private void SetControlsByMode()
        {
            // The branches differ in what they disable: Car and PassengerTrain hide some boxes,
            // Walker hides all six, and Modal and unknown modes only disable the paid-road ferry
            // box until CheckBoxUseFerry_ChangeCheck re-enables it.
            if (!this.controlPosChanged_)
            {
                switch (this.mapMode_)
                {
                    case MapMode.Car:
                        // 鉄道、航路、船のチェックボックスを不要にする。
                        this.HideCalcFlagCheckBox(this.checkBoxUseRailroad);
                        this.HideCalcFlagCheckBox(this.checkBoxUseAirway);
                        this.HideCalcFlagCheckBox(this.checkBoxUseShip);
                        this.HideCalcFlagCheckBox(this.checkBoxUseFerry);
                        this.HideCalcFlagCheckBox(this.checkBoxUsePayRoadFr);
                        break;

                    case MapMode.Walker:
                        // すべてのチェックボックスを不要にする。
                        this.HideCalcFlagCheckBox(this.checkBoxUseHighway);
                        this.HideCalcFlagCheckBox(this.checkBoxUseRailroad);
                        this.HideCalcFlagCheckBox(this.checkBoxUseAirway);
                        this.HideCalcFlagCheckBox(this.checkBoxUseShip);
                        this.HideCalcFlagCheckBox(this.checkBoxUseFerry);
                        this.HideCalcFlagCheckBox(this.checkBoxUsePayRoadFr);
                        break;

                    case MapMode.PassengerTrain:
                        // 高速道路、航空路、航路、有料航路のチェックボックスを不要にする。
                        this.HideCalcFlagCheckBox(this.checkBoxUseHighway);
                        this.HideCalcFlagCheckBox(this.checkBoxUseAirway);
                        this.HideCalcFlagCheckBox(this.checkBoxUseFerry);
                        this.HideCalcFlagCheckBox(this.checkBoxUsePayRoadFr);
                        // 「船を使用する」を「特急を使用する」とし、在来線運行時は無効にする。
                        this.checkBoxUseShip.Content = "特急を使用する";
                        this.checkBoxUseShip.IsEnabled = false;
                        break;

                    case MapMode.Modal:
                        // 海路／有料道路海峡のチェックボックスを無効にする。
                        this.checkBoxUsePayRoadFr.IsEnabled = false;
                        break;

                    default:
                        // 海路／有料道路海峡のチェックボックスを無効にする。
                        this.checkBoxUsePayRoadFr.IsEnabled = false;
                        // Any unlisted mode is treated as Modal from here on, which also makes the
                        // ferry handler control the paid-road ferry box.
                        this.mapMode_ = MapMode.Modal;
                        break;
                }
            }
        }

        /// <summary>
        /// コントロールの状態をMap側から渡されたパラメータに同期させる。
        /// </summary>
        private void SetControls()
        {
            // 計算種別
            if (this.param_.CalcKindTime)
            {
                this.radioCalcKindTime.IsChecked = true;
            }
            else
            {
                this.radioCalcKindDist.IsChecked = true;
            }

            // 使用交通機関チェックボックス
            if (this.param_.UseHighway)
            {
                this.checkBoxUseHighway.IsChecked = true;
            }

            if (this.param_.UseRailroad)
            {
                this.checkBoxUseRailroad.IsChecked = true;
            }

            if (this.param_.UseAirway)
            {
                this.checkBoxUseAirway.IsChecked = true;
            }

            if (this.param_.UsePayRoadFerry)
            {
                this.checkBoxUsePayRoadFr.IsChecked = true;
            }

            if (this.param_.UseFerry)
            {
                this.checkBoxUseFerry.IsChecked = true;
            }

            if (this.param_.UseShip)
            {
                this.checkBoxUseShip.IsChecked = true;
            }

            // 結果出力単位ラジオボタン
            this.radioUnitMeter.IsChecked = this.param_.OutputUnitMeter;
            this.radioUnitKilo.IsChecked = this.param_.OutputUnitKilo;

            // 探索条件の出力チェックボックス
            this.checkBoxCalcInfo.IsChecked = Global.Settings.OutputCalcParam;

            // 時間マトリクス
            this.checkBoxOutputTime.IsChecked = this.param_.TimeOutput;
            // An empty path stored in the parameter is replaced by SetControlsDefaultState with a
            // default file name.
            this.textBoxTimeFilePath.Text = this.param_.TimeFilePath;
            this.comboBoxTimeSheetName.Text = this.param_.TimeWorksheetName;

            // 距離マトリクス
            this.checkBoxOutputDist.IsChecked = this.param_.DistOutput;
            this.textBoxDistFilePath.Text = this.param_.DistFilePath;
            this.comboBoxDistSheetName.Text = this.param_.DistWorksheetName;

            // 2点区間表
            this.checkBoxOutputTwoPoint.IsChecked = this.param_.TwoPointOutput;
            this.textBoxTwoPointFilePath.Text = this.param_.TwoPointFilePath;
            this.comboBoxTwoPointSheetName.Text = this.param_.TwoPointWorksheetName;
        }

        /// <summary>
        /// Writes every control state back into the caller's object, including values for hidden or
        /// disabled boxes, since it reads IsChecked and not IsEffectiveChecked.
        /// </summary>
        private void UpdateParam()
        {
            // 計算種別
            this.param_.CalcKindTime = this.radioCalcKindTime.IsChecked.GetValueOrDefault();
            this.param_.CalcKindDist = this.radioCalcKindDist.IsChecked.GetValueOrDefault();

            // 使用交通機関チェックボックス
            this.param_.UseHighway = this.checkBoxUseHighway.IsChecked.GetValueOrDefault();
            this.param_.UseRailroad = this.checkBoxUseRailroad.IsChecked.GetValueOrDefault();
            this.param_.UseAirway = this.checkBoxUseAirway.IsChecked.GetValueOrDefault();
            this.param_.UseFerry = this.checkBoxUseFerry.IsChecked.GetValueOrDefault();
            this.param_.UsePayRoadFerry = this.checkBoxUsePayRoadFr.IsChecked.GetValueOrDefault();
            this.param_.UseShip = this.checkBoxUseShip.IsChecked.GetValueOrDefault();

            // 結果出力単位ラジオボタン
            this.param_.OutputUnitMeter = this.radioUnitMeter.IsChecked.GetValueOrDefault();
            this.param_.OutputUnitKilo = this.radioUnitKilo.IsChecked.GetValueOrDefault();

            // オプション
            this.param_.OutputReverse = this.checkBoxOutputReverse.IsChecked.GetValueOrDefault();
            this.param_.OutputCalcParam = this.checkBoxCalcInfo.IsChecked.GetValueOrDefault();

            // 時間マトリクス
            this.param_.TimeOutput = this.checkBoxOutputTime.IsChecked.GetValueOrDefault();
            this.param_.TimeFilePath = this.textBoxTimeFilePath.Text;
            this.param_.TimeWorksheetName = this.comboBoxTimeSheetName.Text;

            // 距離マトリクス
            this.param_.DistOutput = this.checkBoxOutputDist.IsChecked.GetValueOrDefault();
            this.param_.DistFilePath = this.textBoxDistFilePath.Text;
            this.param_.DistWorksheetName = this.comboBoxDistSheetName.Text;

            // 2点区間表
            this.param_.TwoPointOutput = this.checkBoxOutputTwoPoint.IsChecked.GetValueOrDefault();
            this.param_.TwoPointFilePath = this.textBoxTwoPointFilePath.Text;
            this.param_.TwoPointWorksheetName = this.comboBoxTwoPointSheetName.Text;
        }

        /// <summary>
        /// Builds the engine-side parameters from the controls, reading checkboxes through
        /// IsEffectiveChecked, and folds the transport choices into one number by adding a separate
        /// value for each option.
        /// </summary>
        private void CreateParam()
        {
            this.cmParam_ = new CmParam();

            // 計算の種類
            if (this.radioCalcKindTime.IsChecked.GetValueOrDefault())
            {
                // Any state other than time checked, including both radios unchecked, gives
                // distance (2).
                this.cmParam_.CalcKind = 1; // 時間短縮
            }
            else
            {
                this.cmParam_.CalcKind = 2; // 距離最短
            }

            // 交通パラメータ
            this.cmParam_.Transport = 0;

            // 高速道路
            if (this.checkBoxUseHighway.IsEffectiveChecked())
            {
                this.cmParam_.Transport += 1;
            }

            // 鉄道
            if (this.checkBoxUseRailroad.IsEffectiveChecked())
            {
                this.cmParam_.Transport += 8;
            }

            // 飛行機
            if (this.checkBoxUseAirway.IsEffectiveChecked())
            {
                this.cmParam_.Transport += 16;
            }

            // フェリー
            if (this.checkBoxUsePayRoadFr.IsEffectiveChecked() &&
                this.checkBoxUseFerry.IsEffectiveChecked())
            {
                this.cmParam_.Transport += 2;
            }
            else if (this.checkBoxUseFerry.IsEffectiveChecked())
            {
                this.cmParam_.Transport += 4;
            }

            // 船
            if (this.checkBoxUseShip.IsEffectiveChecked())
            {
                this.cmParam_.Transport += 64;
            }

            // 出力単位
            this.cmParam_.OutputUnitMeter = this.radioUnitMeter.IsChecked.GetValueOrDefault();

            // 逆方向
            this.cmParam_.OutputReverse = this.checkBoxOutputReverse.IsEffectiveChecked();

            // 時間を出力する。
            this.cmParam_.OutputTime = this.checkBoxOutputTime.IsEffectiveChecked();
            this.cmParam_.TimeFilePath = this.textBoxTimeFilePath.Text;
            this.cmParam_.TimeWorksheetName = this.comboBoxTimeSheetName.Text;

            // 距離を出力する。
            this.cmParam_.OutputDist = this.checkBoxOutputDist.IsEffectiveChecked();
            this.cmParam_.DistFilePath = this.textBoxDistFilePath.Text;
            this.cmParam_.DistWorksheetName = this.comboBoxDistSheetName.Text;

            // 2点間区間表を出力する。
            this.cmParam_.OutputTwoPoint = this.checkBoxOutputTwoPoint.IsEffectiveChecked();
            this.cmParam_.TwoPointFilePath = this.textBoxTwoPointFilePath.Text;
            this.cmParam_.TwoPointWorksheetName = this.comboBoxTwoPointSheetName.Text;
        }

        /// <summary>
        /// コントロールの状態を更新する。
        /// </summary>
        private void UpdateUI()
        {
            // Guards against the constructor's call order; once initialized_ is true every later
            // call runs in full.
            if (!this.initialized_)
            {
                return;
            }

            // 時間を出力する。
            this.textBoxTimeFilePath.IsEnabled =
                this.checkBoxOutputTime.IsChecked.GetValueOrDefault();
            this.buttonSelectTimeFile.IsEnabled =
                this.checkBoxOutputTime.IsChecked.GetValueOrDefault();
            // The sheet combo box is usable only when that output is on and its path ends in .xls
            // or .xlsx, which also decides whether ValidSheetNames checks it.
            this.comboBoxTimeSheetName.IsEnabled =
                this.checkBoxOutputTime.IsChecked.GetValueOrDefault() &&
                this.IsExcelFile(this.textBoxTimeFilePath.Text);

            // 距離を出力する。
            this.textBoxDistFilePath.IsEnabled =
                this.checkBoxOutputDist.IsChecked.GetValueOrDefault();
            this.buttonSelectDistFile.IsEnabled =
                this.checkBoxOutputDist.IsChecked.GetValueOrDefault();
            this.comboBoxDistSheetName.IsEnabled =
                this.checkBoxOutputDist.IsChecked.GetValueOrDefault() &&
                this.IsExcelFile(this.textBoxDistFilePath.Text);

            // 2点区間表を出力する。
            this.textBoxTwoPointFilePath.IsEnabled =
                this.checkBoxOutputTwoPoint.IsChecked.GetValueOrDefault();
            this.buttonSelectTwoPointFile.IsEnabled =
                this.checkBoxOutputTwoPoint.IsChecked.GetValueOrDefault();
            this.comboBoxTwoPointSheetName.IsEnabled =
                this.checkBoxOutputTwoPoint.IsChecked.GetValueOrDefault() &&
                this.IsExcelFile(this.textBoxTwoPointFilePath.Text);

            // 有効性チェック
            var isTimeOk = true;
            if (this.checkBoxOutputTime.IsChecked.GetValueOrDefault())
            {
                try
                {
                    var fileInfo = new FileInfo(this.textBoxTimeFilePath.Text);
                }
                catch
                {
                    isTimeOk = false;
                }
            }

            var isDistOk = true;
            if (this.checkBoxOutputDist.IsChecked.GetValueOrDefault())
            {
                try
                {
                    var fileInfo = new FileInfo(this.textBoxDistFilePath.Text);
                }
                catch
                {
                    isDistOk = false;
                }
            }

            var isTwoPointOk = true;
            if (this.checkBoxOutputTwoPoint.IsChecked.GetValueOrDefault())
            {
                try
                {
                    var fileInfo = new FileInfo(this.textBoxTwoPointFilePath.Text);
                }
                catch
                {
                    isTwoPointOk = false;
                }
            }

            // OK needs at least one output checked and no checked output with a path that FileInfo
            // rejects; for example, time on with an empty path disables OK.
            this.buttonOk.IsEnabled = (this.checkBoxOutputTime.IsChecked.GetValueOrDefault()
                || this.checkBoxOutputDist.IsChecked.GetValueOrDefault() ||
                this.checkBoxOutputTwoPoint.IsChecked.GetValueOrDefault()) &&
                isTimeOk && isDistOk && isTwoPointOk;
        }

        /// <summary>
        /// Maps an extension to the save dialog's 1-based filter index in the order the filters are
        /// built: .txt 1, .csv 2, .xls 3, .xlsx 4; unknown extensions fall back to 1.
        /// </summary>
        private int GetFilterIndex(string ext)
        {
            var defaultIndex = 1;
            switch (ext.ToLower())
            {
                case ".txt":
                    return defaultIndex;
                case ".csv":
                    return defaultIndex + 1;
                case ".xls":
                    return defaultIndex + 2;
                case ".xlsx":
                    return defaultIndex + 3;
                default:
                    return defaultIndex;
            }
        }

        /// <summary>
        /// Checks only the sheet boxes that UpdateUI left enabled, collects every problem into one
        /// message, shows it as a warning and returns false so OK stops before any overwrite
        /// prompt.
        /// </summary>
        private bool ValidSheetNames()
        {
            var errMsg = new StringBuilder();

            if (this.comboBoxTimeSheetName.IsEnabled)
            {
                errMsg.Append(this.ValidSheetName(Message.Time, comboBoxTimeSheetName.Text));
            }

            if (this.comboBoxDistSheetName.IsEnabled)
            {
                errMsg.Append(this.ValidSheetName(Message.Dist, comboBoxDistSheetName.Text));
            }

            if (this.comboBoxTwoPointSheetName.IsEnabled)
            {
                errMsg.Append(this.ValidSheetName(Message.TwoPoint, comboBoxTwoPointSheetName.Text));
            }

            if (errMsg.Length > 0)
            {
                // The forbidden-character message contains the Message.ForbiddenChar phrase, so
                // finding that text is how this decides to append the lists of characters Excel
                // rejects anywhere and at the start or end.
                if (errMsg.ToString().IndexOf(Message.ForbiddenChar) >= 0)
                {
                    Excel.GetSheetNameForbiddenChars(out string chars, out string startEndChars);
                    var forbiddenChars = $"{Message.SheetForbiddenChar}{Environment.NewLine}{chars}{Environment.NewLine}"
                        + $"{Message.SheetForbiddenCharStartEnd}{Environment.NewLine}{startEndChars}";
                    errMsg.AppendLine();
                    errMsg.AppendLine(forbiddenChars);
                }
                WpfUtilities.ShowWarningMessage(this, errMsg.ToString(), Title);
                return false;
            }

            return true;
        }

        private string ValidSheetName(string calcType, string sheetName)
        {
            // An empty sheet name is not an error; CreateOverwriteMessage treats it as writing a
            // default sheet.
            if (string.IsNullOrEmpty(sheetName))
            {
                return string.Empty;
            }
            
            // Returns an empty string when both checks pass, otherwise one line per failed check,
            // each prefixed by the output's display name such as 時間マトリクス.
            Excel.ValidateSheetNameEx(sheetName, out bool isValidLength, out bool isValidChars);
            var errMsg = new StringBuilder();
            if (sheetName.Length > 0 && !isValidLength)
            {
                var msgLen = calcType + "の" + Message.SheetLengthOver;
                errMsg.AppendLine(msgLen);
            }
            if (!isValidChars)
            {
                var msgChars = calcType + "の" + Message.SheetHasForbiddenChar;
                errMsg.AppendLine(msgChars);
            }

            return errMsg.ToString();
        }

        /// <summary>
        /// Decides Excel handling in UpdateUI, UpdateWorksheetComboBox and the combo box
        /// editability.
        /// </summary>
        private bool IsExcelFile(string path)
        {
            var extention = Path.GetExtension(path);
            return extention == ".xls" || extention == ".xlsx";
        }

        /// <summary>
        /// The three flags choose which outputs get their sheet list refreshed; paths that are not
        /// Excel are still refreshed so that their combo boxes are emptied and made read-only.
        /// </summary>
        private void UpdateWorksheetComboBox(bool time, bool dist, bool twoPoint)
        {
            var isTimeExcel = this.IsExcelFile(this.textBoxTimeFilePath.Text);
            var isDistExcel = this.IsExcelFile(this.textBoxDistFilePath.Text);
            var isTwoPointExcel = this.IsExcelFile(this.textBoxTwoPointFilePath.Text);

            var progressWindow = new ProgressWindow(false) { Owner = this };
            // Index order is time, distance, two-point and matches the paramList[0..2] reads
            // below; a null path means no workbook is read for that slot, but its empty list is
            // still used.
            var paramList = new List<(string path, List<string> sheets)>
            {
                (time && isTimeExcel ? this.textBoxTimeFilePath.Text : null, new List<string>()),
                (dist && isDistExcel ? this.textBoxDistFilePath.Text : null, new List<string>()),
                (twoPoint && isTwoPointExcel? this.textBoxTwoPointFilePath.Text : null, new List<string>()),
            };

            const int limitms = 500;                // 0.5秒
            // A progress dialog is used only when two or more workbooks must be read; a single
            // read runs under a wait cursor on the calling thread.
            if (paramList.Count((x) => !string.IsNullOrEmpty(x.path)) > 1)
            {
                progressWindow.Action = () =>
                {
                    progressWindow.UpdateProgress(-1, 0, Message.GettingWorksheet, false);

                    var sw = Stopwatch.StartNew();
                    WorkSheet();
                    sw.Stop();
                    // Pads the progress dialog to at least 500 ms so it does not flash; for
                    // example, a 120 ms read is followed by a 380 ms sleep.
                    if (sw.ElapsedMilliseconds < limitms)
                    {
                        Thread.Sleep(limitms - (int)sw.ElapsedMilliseconds);
                    }
                };
                progressWindow.ShowDialog();
            }
            else
            {
                using (new WaitCursor())
                {
                    WorkSheet();
                }
            }

            // Fills each slot's list in place, which is why the later UpdateSheet calls see the
            // results through paramList after either branch.
            void WorkSheet()
            {
                for (int i = 0; i < paramList.Count; i++)
                {
                    var (path, sheets) = paramList[i];
                    if (!string.IsNullOrEmpty(path))
                    {
                        var workSheet = Utilities.GetWorksheetNames(path);
                        if (workSheet.Count > 0)
                        {
                            sheets.AddRange(workSheet);
                        }
                    }
                }
            }

            // Items.Clear can change the combo box text, so the typed sheet name is captured first
            // and put back at the end, even when it matches none of the loaded sheets.
            void UpdateSheet(TextBox textBox, ComboBox comboBox, List<string> sheets)
            {
                var path = textBox.Text;
                var sheetName = comboBox.Text;
                comboBox.Items.Clear();
                if (this.IsExcelFile(path))
                {
                    if (sheets != null)
                    {
                        foreach (var item in sheets)
                        {
                            comboBox.Items.Add(item);
                        }
                    }

                    // Only Excel targets accept a typed sheet name; other paths make the combo box
                    // read-only.
                    comboBox.IsEditable = true;
                }
                else
                {
                    comboBox.IsEditable = false;
                }
                comboBox.Text = sheetName;
            }

            if (time)
            {
                UpdateSheet(this.textBoxTimeFilePath, this.comboBoxTimeSheetName, paramList[0].sheets);
            }
            if (dist)
            {
                UpdateSheet(this.textBoxDistFilePath, this.comboBoxDistSheetName, paramList[1].sheets);
            }
            if (twoPoint)
            {
                UpdateSheet(this.textBoxTwoPointFilePath, this.comboBoxTwoPointSheetName, paramList[2].sheets);
            }
        }

        /// <summary>
        /// Builds the save dialog starting from the current path; OverwritePrompt is off because
        /// ButtonOk_Click asks about overwriting, and FileOk rejects names whose extension differs
        /// from the chosen filter.
        /// </summary>
        private SafeSaveFileDialog CreateSafeSaveFileDialog(string typeName, string pathFile)
        {
            var initialDir = Path.GetDirectoryName(pathFile);
            var fileMame = Path.GetFileName(pathFile);
            var ssfd = new SafeSaveFileDialog
            {
                Title = typeName + Message.Title,
                InitialDirectory = initialDir,
                FileName = fileMame,
                Filter = "テキストファイル(*.txt)|*.txt|CSVファイル(*.csv)|*.csv",
                AddExtension = true,
                CheckPathExists = true,
                OverwritePrompt = false,
                RestoreDirectory = true,
            };

            // Excel filters are added only when ContentRendered found Excel, as the third and
            // fourth entries that GetFilterIndex and SaveFileDialog_FileOk expect.
            if (excelInstalled_)
            {
                ssfd.Filter += "|EXCEL97-2003ワークブック(*.xls)|*.xls|EXCELワークブック(*.xlsx)|*.xlsx";
            }

            var ext = Path.GetExtension(pathFile);
            ssfd.FilterIndex = this.GetFilterIndex(ext);

            ssfd.FileOk += this.SaveFileDialog_FileOk;

            return ssfd;
        }

        /// <summary>
        /// Returns an empty string when the output is off or the file does not exist; otherwise it
        /// returns a block headed by the title that says whether a whole file, a default sheet, a
        /// new sheet or an existing sheet will be written.
        /// </summary>
        private string CreateOverwriteMessage(CheckBox checkBoxOutput, TextBox textBoxPath, ComboBox comboBoxSheet, string title)
        {
            var message = new StringBuilder();
            if (checkBoxOutput.IsChecked.GetValueOrDefault())
            {
                if (File.Exists(textBoxPath.Text))
                {
                    message.AppendLine($"[{title}]");
                    var extension = Path.GetExtension(textBoxPath.Text).ToLower();
                    if (extension == ".xls" || extension == ".xlsx")
                    {
                        if (string.IsNullOrEmpty(comboBoxSheet.Text))
                        {
                            message.AppendLine(Message.OverWriteDefaultSheet);
                            message.AppendLine(textBoxPath.Text);
                        }
                        else
                        {
                            // Sheet names are compared using Japanese culture rules, ignoring case
                            // and character width, so a typed ＳＨＥＥＴ１ matches an existing Sheet1
                            // and the existing spelling is shown.
                            var ci = new CultureInfo("ja-JP");
                            var sheets = new List<string>();
                            foreach (var item in comboBoxSheet.Items)
                            {
                                sheets.Add(item.ToString());
                            }
                            var m = sheets.FindIndex((x) => string.Compare(x, comboBoxSheet.Text, ci, CompareOptions.IgnoreCase | CompareOptions.IgnoreWidth) == 0);
                            if (m < 0)
                            {
                                message.AppendLine(Message.OverWriteNewSheet);
                                message.AppendLine(textBoxPath.Text);
                                message.AppendLine("シート名：" + comboBoxSheet.Text);
                            }
                            else
                            {
                                message.AppendLine(Message.OverWriteUpdateSheet);
                                message.AppendLine(textBoxPath.Text);
                                message.AppendLine("シート名：" + sheets[m]);
                            }
                        }
                    }
                    else
                    {
                        message.AppendLine(Message.OverWriteFile);
                        message.AppendLine(textBoxPath.Text);
                    }
                }
            }

            return message.ToString();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Order matters: hiding comes first, the caller's values are then loaded, defaults
            // fill only what is still empty, and enablement is computed last from the final state.
            this.SetControlsByMode();
            this.SetControls();
            this.SetControlsDefaultState();
            this.UpdateUI();
        }

        private void Window_ContentRendered(object sender, EventArgs e)
        {
            // Runs once content is laid out: the height is fixed at its rendered size, only the
            // width can change and it cannot go below WindowMinWidth.
            this.ResizeMode = ResizeMode.CanResize;
            this.MinHeight = this.Height;
            this.MaxHeight = this.Height;
            this.MinWidth = WindowMinWidth;

            using (new WaitCursor())
            {
                // Must run before the sheet lists are loaded and before any save dialog is built,
                // since those depend on whether Excel is present.
                this.excelInstalled_ = Utilities.GetExcelVersion() > 0;
            }
            this.UpdateWorksheetComboBox(true, true, true);
            this.UpdateUI();

            // From here on, path edits trigger sheet reloads; the text set during Loaded did not,
            // because this sheet load covers it.
            shown_ = true;
        }

        #region ボタン・クリック時

        /// <summary>
        /// OKボタンでOKダイアログを閉じる。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            // Steps run in a fixed order: sheet names are checked, overwrites are confirmed, then
            // values are written; if any step stops early, neither the caller's parameter nor the
            // settings are changed.
            if (!this.ValidSheetNames())
            {
                return;
            }

            var isOverwite = false;
            // Each output that would overwrite an existing file adds its block below the shared
            // heading, and the user is asked only once for all of them.
            var variable = new StringBuilder(Message.CheckOverwrite);
            variable.AppendLine();

            // ファイル出力チェック
            var overwriteMessage = this.CreateOverwriteMessage(this.checkBoxOutputTime, this.textBoxTimeFilePath, this.comboBoxTimeSheetName, Message.Time);
            if (!string.IsNullOrEmpty(overwriteMessage))
            {
                variable.AppendLine(overwriteMessage);
                isOverwite = true;
            }

            overwriteMessage = this.CreateOverwriteMessage(this.checkBoxOutputDist, this.textBoxDistFilePath, comboBoxDistSheetName, Message.Dist);
            if (!string.IsNullOrEmpty(overwriteMessage))
            {
                variable.AppendLine(overwriteMessage);
                isOverwite = true;
            }

            overwriteMessage = this.CreateOverwriteMessage(this.checkBoxOutputTwoPoint, this.textBoxTwoPointFilePath, comboBoxTwoPointSheetName, Message.TwoPoint);
            if (!string.IsNullOrEmpty(overwriteMessage))
            {
                variable.AppendLine(overwriteMessage);
                isOverwite = true;
            }

            if (isOverwite)
            {
                // Anything except Yes leaves the dialog open with no changes.
                if (WpfUtilities.ShowYesNoMessage(this, variable.ToString(), "確認") != MessageBoxResult.Yes)
                {
                    return;
                }
            }

            // UpdateParam must not run before validation and confirmation pass, because it
            // overwrites the caller's object directly.
            this.UpdateParam();  // パラメータを書き戻す
            this.CreateParam();  // 自分用パラメータを用意する

            // 探索条件を出力する。
            Global.Settings.OutputCalcParam = this.checkBoxCalcInfo.IsChecked;

            // Saves the current width so that the next dialog opens at the same size through the
            // constructor.
            Global.Settings.WidthCalcMatrixParamWindow = this.Width;

            // Setting DialogResult closes the window and makes ShowDialog return true.
            this.DialogResult = true;
        }

        /// <summary>
        /// 在来線運行時は「船」は無効とする。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CheckBoxUseRailroad_ChangeCheck(object sender, RoutedEventArgs e)
        {
            // The ship box shows the express label in this mode, and it can be used only while
            // railroad is checked; its checked state is left as it is.
            if (this.mapMode_ == MapMode.PassengerTrain)
            {
                this.checkBoxUseShip.IsEnabled = this.checkBoxUseRailroad.IsChecked.GetValueOrDefault();
            }
        }

        /// <summary>
        /// 航路を使用しない時は「有料航路」は無効とする｡
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CheckBoxUseFerry_ChangeCheck(object sender, RoutedEventArgs e)
        {
            // Applies to Modal, which also includes any mode that SetControlsByMode replaced with
            // Modal.
            if (this.mapMode_ == MapMode.Modal)
            {
                this.checkBoxUsePayRoadFr.IsEnabled = this.checkBoxUseFerry.IsChecked.GetValueOrDefault();
            }
        }

        /// <summary>
        /// Turning an output on or off changes which controls are enabled and whether OK is
        /// allowed.
        /// </summary>
        private void CheckBoxOutputTime_CheckedChanged(object sender, RoutedEventArgs e) => this.UpdateUI();

        private void TextBoxTimeFilePath_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Ignores edits made before the first render, including those from SetControls and
            // SetControlsDefaultState, so a workbook is opened only for user changes.
            if (shown_)
            {
                this.UpdateWorksheetComboBox(true, false, false);
                this.UpdateUI();
            }
        }

        private void ButtonTimePath_Click(object sender, RoutedEventArgs e)
        {
            var ssfd = CreateSafeSaveFileDialog(Message.Time, this.textBoxTimeFilePath.Text);

            if (ssfd.ShowDialog(this) == true)
            {
                // Setting the text raises TextBoxTimeFilePath_TextChanged, which reloads the sheet
                // list and updates the controls.
                this.textBoxTimeFilePath.Text = ssfd.FileName;
            }
        }

        private void CheckBoxOutputDist_CheckedChanged(object sender, RoutedEventArgs e) => this.UpdateUI();

        private void TextBoxDistFilePath_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (shown_)
            {
                this.UpdateWorksheetComboBox(false, true, false);
                this.UpdateUI();
            }
        }

        private void ButtonDistPath_Click(object sender, RoutedEventArgs e)
        {
            var ssfd = CreateSafeSaveFileDialog(Message.Dist, this.textBoxDistFilePath.Text);

            if (ssfd.ShowDialog(this) == true)
            {
                this.textBoxDistFilePath.Text = ssfd.FileName;
            }
        }

        private void CheckBoxOutputTwoPoint_CheckedChanged(object sender, RoutedEventArgs e) => this.UpdateUI();

        private void TextBoxTwoPointFilePath_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (shown_)
            {
                this.UpdateWorksheetComboBox(false, false, true);
                this.UpdateUI();
            }
        }

        private void ButtonTwoPointPath_Click(object sender, RoutedEventArgs e)
        {
            var ssfd = CreateSafeSaveFileDialog(Message.TwoPoint, this.textBoxTwoPointFilePath.Text);

            if (ssfd.ShowDialog(this) == true)
            {
                this.textBoxTwoPointFilePath.Text = ssfd.FileName;
            }
        }

        /// <summary>
        /// Cancels the dialog's OK when the typed extension does not match the selected filter; for
        /// example, filter 2 (CSV) with out.txt is rejected and a warning is shown.
        /// </summary>
        private void SaveFileDialog_FileOk(object sender, CancelEventArgs e)
        {
            var sfd = (SaveFileDialog)sender;
            var isIncorrect = false;

            var extention = Path.GetExtension(sfd.FileName).ToLower();
            if (sfd.FilterIndex == 1 && extention != ".txt" ||
                sfd.FilterIndex == 2 && extention != ".csv" ||
                sfd.FilterIndex == 3 && extention != ".xls" ||
                sfd.FilterIndex == 4 && extention != ".xlsx")
            {
                isIncorrect = true;
                e.Cancel = true;
            }

            if (isIncorrect)
            {
                WpfUtilities.ShowWarningMessage(this, Message.NotSameExtension, "警告");
            }
        }

        /// <summary>
        /// User-facing texts; Time, Dist and TwoPoint serve both as message prefixes and as save
        /// dialog title prefixes, and ForbiddenChar is the substring ValidSheetNames searches for.
        /// </summary>
        private static class Message
        {
            public const string Time = "時間マトリクス";
            public const string Dist = "距離マトリクス";
            public const string TwoPoint = "2点区間表";
            public const string Title = "ファイル選択";
            public const string CheckOverwrite = "下のファイルは既に存在しています。ファイルを上書きしますか？\r\n";
            public const string ForbiddenChar = "使用できない文字";
            public const string SheetForbiddenChar = "[使用できない文字]";
            public const string SheetForbiddenCharStartEnd = "[先頭と末尾に使用できない文字]";
            public const string SheetLengthOver = "ワークシート名が31文字を超えています。";
            public const string SheetHasForbiddenChar = "ワークシート名に使用できない文字が含まれています。";
            public const string GettingWorksheet = "ワークシートを取得しています...";
            public const string NotSameExtension = "「ファイル名」の拡張子と「ファイルの種類」が異なっています。";
            public const string OverWriteDefaultSheet = "既に存在するファイルに既定のワークシートを作成します。";
            public const string OverWriteNewSheet = "既に存在するファイルに新規ワークシートを作成します。";
            public const string OverWriteUpdateSheet = "既に存在するファイルのワークシートを更新します。";
            public const string OverWriteFile = "指定されたファイルは既に存在します。";
        }
        #endregion
    }


}
