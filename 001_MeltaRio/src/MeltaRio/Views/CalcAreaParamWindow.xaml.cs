using System.Windows;
using System.Windows.Controls;
using MeltaRio.DcService;

namespace MeltaRio.Views
{
    /// <summary>
    /// 到達圏・流入圏計算パラメータウィンドウ
    /// </summary>
    internal partial class CalcAreaParamWindow : Window
    {
        private readonly CalcAreaParam param_ = null;
        private readonly MapMode mapMode_ = MapMode.Modal;
        private CA3Param caParam_ = null;
        private COW3Param cowParam_ = null;

        /// <summary>
        /// 到達圏・流入圏計算パラメータウィンドウ コンストラクタ
        /// </summary>
        /// <param name="param">計算パラメータ（OK時に書き換える）</param>
        /// <param name="mapMode">計算用道路データの地図モード</param>
        /// <param name="calcInterval">計算間隔（秒）</param>
        /// <param name="targetCount">計算の対象にする地点数</param>
        public CalcAreaParamWindow(CalcAreaParam param, MapMode mapMode, int calcInterval, int targetCount)
        {
            WpfUtilities.HideWindowIcon(this);
            this.InitializeComponent();
            this.param_ = param;
            this.mapMode_ = mapMode;

            // With no targets there is nothing for the one-way calculation to reach.
            this.checkBoxDistOutput.IsEnabled = targetCount > 0;
            if (calcInterval > 0)
            {
                this.labelNote.Text = string.Format(Message.CalcIntervalFormat, calcInterval);
            }
        }

        /// <summary>
        /// 到達圏・流入圏計算のパラメータ
        /// </summary>
        public CA3Param CaParam
        {
            get { return this.caParam_; }
        }

        /// <summary>
        /// 片道一括計算のパラメータ
        /// </summary>
        public COW3Param CowParam
        {
            get { return this.cowParam_; }
        }

        /// <summary>
        /// 使用しない項目は非表示に
        /// </summary>
        /// <param name="checkBox"> チェックボックス</param>
        private void HideCalcFlagCheckBox(CheckBox checkBox)
        {
            // Hidden boxes are also unchecked and disabled, so IsEffectiveChecked treats them as off.
            checkBox.Visibility = Visibility.Collapsed;
            checkBox.IsChecked = false;
            checkBox.IsEnabled = false;
        }

        /// <summary>
        /// モードによって使用しない交通機関を非表示にする
        /// </summary>
        private void SetControlsByMode()
        {
            // The same rules as CalcRouteParamWindow.SetControlsByMode for the transport boxes.
            switch (this.mapMode_)
            {
                case MapMode.Car:
                    this.HideCalcFlagCheckBox(this.checkBoxUseRailroad);
                    this.HideCalcFlagCheckBox(this.checkBoxUseAirway);
                    this.HideCalcFlagCheckBox(this.checkBoxUseShip);
                    this.HideCalcFlagCheckBox(this.checkBoxUseFerry);
                    this.HideCalcFlagCheckBox(this.checkBoxUsePayRoadFr);
                    break;
                case MapMode.Walker:
                    this.HideCalcFlagCheckBox(this.checkBoxUseHighway);
                    this.HideCalcFlagCheckBox(this.checkBoxUseRailroad);
                    this.HideCalcFlagCheckBox(this.checkBoxUseAirway);
                    this.HideCalcFlagCheckBox(this.checkBoxUseShip);
                    this.HideCalcFlagCheckBox(this.checkBoxUseFerry);
                    this.HideCalcFlagCheckBox(this.checkBoxUsePayRoadFr);
                    break;
                case MapMode.PassengerTrain:
                    this.HideCalcFlagCheckBox(this.checkBoxUseHighway);
                    this.HideCalcFlagCheckBox(this.checkBoxUseAirway);
                    this.HideCalcFlagCheckBox(this.checkBoxUseFerry);
                    this.HideCalcFlagCheckBox(this.checkBoxUsePayRoadFr);
                    // In train mode this box stands for the express (Transport value 64).
                    this.checkBoxUseShip.Content = "特急を使用する";
                    break;
            }
        }

        /// <summary>
        /// 計算パラメータをコントロールに設定する
        /// </summary>
        private void SetControls()
        {
            // Each radio pair keeps one button selected, even when the stored pair has both false.
            this.radioDirectionReach.IsChecked = this.param_.AreaDirectionReach;
            this.radioDirectionInflow.IsChecked = !this.param_.AreaDirectionReach;
            this.radioAreaKindTime.IsChecked = this.param_.AreaKindTime;
            this.radioAreaKindDist.IsChecked = !this.param_.AreaKindTime;
            this.upDownAreaRange.Value = this.param_.AreaRange;
            this.radioCalcKindTime.IsChecked = this.param_.CalcKindTime;
            this.radioCalcKindDist.IsChecked = !this.param_.CalcKindTime;

            // Hidden boxes are disabled, so a stored choice is not restored into them.
            this.checkBoxUseHighway.IsChecked = this.checkBoxUseHighway.IsEnabled && this.param_.UseHighway;
            this.checkBoxUseRailroad.IsChecked = this.checkBoxUseRailroad.IsEnabled && this.param_.UseRailroad;
            this.checkBoxUseAirway.IsChecked = this.checkBoxUseAirway.IsEnabled && this.param_.UseAirway;
            this.checkBoxUseFerry.IsChecked = this.checkBoxUseFerry.IsEnabled && this.param_.UseFerry;
            this.checkBoxUsePayRoadFr.IsChecked = this.checkBoxUsePayRoadFr.IsEnabled && this.param_.UsePayRoadFerry;
            this.checkBoxUseShip.IsChecked = this.checkBoxUseShip.IsEnabled && this.param_.UseShip;

            // With no targets the polygon is the only output left, so it is forced on.
            this.checkBoxPolygonOutput.IsChecked = this.param_.PolygonOutput || !this.checkBoxDistOutput.IsEnabled;
            this.checkBoxDistOutput.IsChecked = this.checkBoxDistOutput.IsEnabled && this.param_.DistOutput;
            this.UpdateUI();
        }

        /// <summary>
        /// 出力が一つも選ばれていない時はOKできないようにする
        /// </summary>
        private void UpdateUI()
        {
            this.buttonOk.IsEnabled = WpfUtilities.IsEffectiveChecked(this.checkBoxPolygonOutput) ||
                                      WpfUtilities.IsEffectiveChecked(this.checkBoxDistOutput);
        }

        /// <summary>
        /// コントロールの値をパラメータにコピーする
        /// </summary>
        private void UpdateParam()
        {
            this.param_.AreaDirectionReach = this.radioDirectionReach.IsChecked == true;
            this.param_.AreaDirectionInflow = this.radioDirectionInflow.IsChecked == true;
            this.param_.AreaKindTime = this.radioAreaKindTime.IsChecked == true;
            this.param_.AreaKindDist = this.radioAreaKindDist.IsChecked == true;
            this.param_.AreaRange = this.upDownAreaRange.Value;
            this.param_.CalcKindTime = this.radioCalcKindTime.IsChecked == true;
            this.param_.CalcKindDist = this.radioCalcKindDist.IsChecked == true;
            this.param_.UseHighway = this.checkBoxUseHighway.IsChecked == true;
            this.param_.UseRailroad = this.checkBoxUseRailroad.IsChecked == true;
            this.param_.UseAirway = this.checkBoxUseAirway.IsChecked == true;
            this.param_.UseFerry = this.checkBoxUseFerry.IsChecked == true;
            this.param_.UsePayRoadFerry = this.checkBoxUsePayRoadFr.IsChecked == true;
            this.param_.UseShip = this.checkBoxUseShip.IsChecked == true;
            this.param_.PolygonOutput = this.checkBoxPolygonOutput.IsChecked == true;
            this.param_.DistOutput = WpfUtilities.IsEffectiveChecked(this.checkBoxDistOutput);
        }

        /// <summary>
        /// 交通機関の組み合わせ値を作成する
        /// </summary>
        /// <returns>交通機関</returns>
        private int CreateTransport()
        {
            // The same flag values as CalcRouteParamWindow.CreateCrParam.
            int transport = 0;
            if (WpfUtilities.IsEffectiveChecked(this.checkBoxUseHighway))
            {
                transport += 1;         // 高速自動車道を使用する
            }

            if (WpfUtilities.IsEffectiveChecked(this.checkBoxUseRailroad))
            {
                transport += 8;         // 鉄道を使用する
            }

            if (WpfUtilities.IsEffectiveChecked(this.checkBoxUseAirway))
            {
                transport += 16;        // 航空機を使用する
            }

            if (WpfUtilities.IsEffectiveChecked(this.checkBoxUsePayRoadFr) && WpfUtilities.IsEffectiveChecked(this.checkBoxUseFerry))
            {
                transport += 2;         // 有料道のみ使用する
            }
            else if (WpfUtilities.IsEffectiveChecked(this.checkBoxUseFerry))
            {
                transport += 4;         // 有料を使用しない
            }

            if (WpfUtilities.IsEffectiveChecked(this.checkBoxUseShip))
            {
                transport += 64;        // フェリーを使用する
            }
            return transport;
        }

        /// <summary>
        /// パラメータから計算サーバ利用時に使用するパラメータを作成する
        /// </summary>
        private void CreateParams()
        {
            // The range is sent in 1/10 seconds for time and in metres for distance: 30 minutes is
            // 18000 and 25 km is 25000. Datum, coordinate format and start point are set by
            // CalcAreaCommand.
            int areaKind = this.param_.AreaKindTime ? 1 : 2;
            int areaRange = this.param_.AreaKindTime ? this.param_.AreaRange * 600 : this.param_.AreaRange * 1000;
            int areaDirection = this.param_.AreaDirectionReach ? 0 : 0x1000;
            int calcKind = this.param_.CalcKindTime ? 1 : 2;
            int transport = this.CreateTransport();
            int highwayOutput = WpfUtilities.IsEffectiveChecked(this.checkBoxUseHighway) ? 1 : 0;
            this.caParam_ = new CA3Param
            {
                CalcKind = calcKind,
                Transport = transport,
                AreaKind = areaKind,
                AreaRange = areaRange,
                AreaDirection = areaDirection,
                PolygonKind = 1,
                PolygonLevel = 1,
                DonutPolygonLevel = 0,
                PolygonDetail = 0,
            };
            this.cowParam_ = new COW3Param
            {
                CalcKind = calcKind,
                Transport = transport,
                AreaKind = areaKind,
                AreaRange = areaRange,
                AreaDirection = areaDirection,
                HighwayOutput = highwayOutput,
                TollOutput = highwayOutput,
            };
        }

        /// <summary>
        /// 表示イベント
        /// </summary>
        /// <param name="sender"> sender </param>
        /// <param name="e"> RoutedEventArgs </param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Mode rules first, so SetControls sees which boxes are hidden.
            this.SetControlsByMode();
            this.SetControls();
        }

        /// <summary>
        /// ＯＫボタン押下イベント
        /// </summary>
        /// <param name="sender"> sender </param>
        /// <param name="e"> RoutedEventArgs </param>
        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            this.UpdateParam();
            this.CreateParams();
            this.DialogResult = true;
        }

        /// <summary>
        /// 出力チェックボックス変更時
        /// </summary>
        /// <param name="sender"> sender </param>
        /// <param name="e"> RoutedEventArgs </param>
        private void CheckBoxOutput_CheckedChanged(object sender, RoutedEventArgs e)
        {
            this.UpdateUI();
        }

        /// <summary>
        /// 情報メッセージで使用する定数の定義
        /// </summary>
        private static class Message
        {
            public const string CalcIntervalFormat = "計算と計算の間は {0} 秒の間隔をあけて実行されます。";
        }
    }
}
