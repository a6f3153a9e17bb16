/*
 * Lets the user set route-calculation options in a dialog and turns them into server request
 * parameters. The constructor stores the caller's CalcRouteParam and map mode. It also sets the
 * note, the title and whether the start/end fixing boxes are shown, depending on whether an
 * optimal visiting order is requested. On load, the controls are pruned by map mode, filled from
 * the param, and each radio pair gets a fallback selection. On OK, the control values are written
 * back into param_, then both a CRParam and a CORParam are built from the controls and exposed
 * through CrParam and CorParam.
 */
using System.Windows;
using MeltaRio.DcService;
using ACT.Utilities;

namespace MeltaRio.Views
{
    /// <summary>
    /// ルート検索パラメータウィンドウ
    /// </summary>
    /// <remarks>
    /// 経由地最適 ： true
    /// 決められた経路 ： false
    ///</remarks>
    internal partial class CalcRouteParamWindow : Window
    {
        /// <summary>
        /// Read by SetControls on load and updated in place by UpdateParam when OK is pressed.
        /// </summary>
        private readonly CalcRouteParam param_ = null;
        /// <summary>
        /// Assigned only in ButtonOk_Click, so it stays null if the dialog closes any other way;
        /// callers should check DialogResult before reading CrParam or CorParam.
        /// </summary>
        private CRParam crParam_ = null;
        private CORParam corParam_ = null;
        /// <summary>
        /// Defaults to Modal. SetControlsByMode also turns any unrecognised mode into Modal, and
        /// CheckBoxUseFerry_CheckedChanged relies on that value.
        /// </summary>
        private MapMode mapMode_ = MapMode.Modal;
        private readonly bool controlPosChanged_ = false;
        
        /// <summary>
        /// 距離計算のパラメータウインドウ
        /// </summary>
        public CalcRouteParamWindow(CalcRouteParam param, MapMode mapMode, bool isCalcOptRoute)
        {
            WpfUtilities.HideWindowIcon(this);
            this.InitializeComponent();
            this.param_ = param;
            this.mapMode_ = mapMode;

            // Collapsing the fixing boxes only hides them. SetControls still loads FixStart and
            // FixEnd into them, and UpdateParam and CreateCorParam still read them.
            if (isCalcOptRoute)
            {
                this.labelNote.Content = "目的地点の最短巡回順番を求めます。";
                this.Title = "最短ルート計算設定";
            }
            else
            {
                this.labelNote.Content = "「スタート地点と目的地点」の地点Noの順番で最短経路を求めます。";
                this.Title = "ルート計算設定";
                this.labelFix.Visibility = Visibility.Collapsed;
                this.checkBoxFixStart.Visibility = Visibility.Collapsed;
                this.checkBoxFixEnd.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// 距離計算のパラメータ
        /// </summary>
        public CRParam CrParam
        {
            get { return this.crParam_; }
        }

        /// <summary>
        /// 巡回計算のパラメータ
        /// </summary>
        public CORParam CorParam
        {
            get { return this.corParam_; }
        }

        /// <summary>
        /// 使用しない項目は非表示に
        /// </summary>
        /// <param name="checkBox"> チェックボックス</param>
        private void HideCalcFlagCheckBox(System.Windows.Controls.CheckBox checkBox)
        {
            // Unchecks and disables as well as collapsing, so a hidden option reads as off unless
            // SetControls, which runs after this on load, checks it again from the param.
            checkBox.Visibility = Visibility.Collapsed;
            checkBox.IsChecked = false;
            checkBox.IsEnabled = false;
        }

        /// <summary>
        /// 計算結果種別・計算ルート結果の種別を必ず一つ選択した状態とする
        /// </summary>
        private void SetControlsDefaultState()
        {
            // Fallbacks for when neither radio of a pair is checked: time for the calculation kind
            // and simple for the route kind. Window_Loaded calls this after SetControls, so it
            // only acts on pairs that are still empty.
            if ((this.radioCalcKindDist.IsChecked != true) && (this.radioCalcKindTime.IsChecked != true))
            {
                this.radioCalcKindTime.IsChecked = true;
            }

            if ((this.radioRouteKindSimple.IsChecked != true) && (this.radioRouteKindDetail.IsChecked != true))
            {
                this.radioRouteKindSimple.IsChecked = true;
            }
        }

        /// <summary>
        /// モードによってコントロール有効・無効設定を行う
        /// </summary>
        private void SetControlsByMode()
        {
            if (this.controlPosChanged_ == false)
            {
                // Each mode hides the options it does not offer. Car keeps highway and all output
                // boxes. Walker hides all six transport boxes plus the highway, toll and Trds
                // output boxes. Modal hides nothing and only disables the pay-road box.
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
                        this.HideCalcFlagCheckBox(this.checkBoxHighwayOutput);
                        this.HideCalcFlagCheckBox(this.checkBoxTollOutput);
                        this.HideCalcFlagCheckBox(this.checkBoxTrdsOutput);
                        break;
                    case MapMode.PassengerTrain:
                        this.HideCalcFlagCheckBox(this.checkBoxUseHighway);
                        this.HideCalcFlagCheckBox(this.checkBoxUseAirway);
                        this.HideCalcFlagCheckBox(this.checkBoxUseFerry);
                        this.HideCalcFlagCheckBox(this.checkBoxUsePayRoadFr);
                        this.HideCalcFlagCheckBox(this.checkBoxHighwayOutput);
                        this.HideCalcFlagCheckBox(this.checkBoxTollOutput);
                        this.HideCalcFlagCheckBox(this.checkBoxTrdsOutput);
                        // In this mode the ship box is reused for another option: it is relabelled
                        // and starts disabled, and CheckBoxUseRailroad_CheckedChanged enables it
                        // only while railroad is checked. Its value still goes to UseShip and adds
                        // 64 to Transport.
                        this.checkBoxUseShip.Content = "特急を使用する";
                        this.checkBoxUseShip.IsEnabled = false;
                        break;
                    case MapMode.Modal:
                        // The pay-road box starts disabled here. CheckBoxUseFerry_CheckedChanged
                        // enables it only while ferry is checked, which matches CreateCrParam,
                        // where it counts only together with ferry.
                        this.checkBoxUsePayRoadFr.IsEnabled = false;
                        break;
                    default:
                        {
                            this.checkBoxUsePayRoadFr.IsEnabled = false;
                            // From here on, an unknown mode is treated as Modal, so the ferry
                            // handler also toggles the pay-road box for it.
                            this.mapMode_ = MapMode.Modal;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// 計算ルートパラメータのセット
        /// </summary>
        private void SetControls()
        {
            // 計算タイプ
            if (this.param_.CalcKindTime == true)
            {
                this.radioCalcKindTime.IsChecked = true;
            }
            else
            {
                this.radioCalcKindDist.IsChecked = true;
            }

            // The fix flags are copied straight across, both true and false, unlike the transport
            // and output flags below.
            this.checkBoxFixStart.IsChecked = this.param_.FixStart;
            this.checkBoxFixEnd.IsChecked = this.param_.FixEnd;

            // 使用する交通機関
            if (this.param_.UseHighway == true)
            {
                // This and each flag below only checks the box when the flag is true and never
                // clears it, so a box that is already checked stays checked when the flag is
                // false.
                this.checkBoxUseHighway.IsChecked = true;
            }

            if (this.param_.UseRailroad == true)
            {
                this.checkBoxUseRailroad.IsChecked = true;
            }

            if (this.param_.UseAirway == true)
            {
                this.checkBoxUseAirway.IsChecked = true;
            }

            if (this.param_.UsePayRoadFerry == true)
            {
                this.checkBoxUsePayRoadFr.IsChecked = true;
            }

            if (this.param_.UseFerry == true)
            {
                this.checkBoxUseFerry.IsChecked = true;
            }

            if (this.param_.UseShip == true)
            {
                this.checkBoxUseShip.IsChecked = true;
            }

            if (this.param_.RouteOutput == true)
            {
                this.checkBoxRouteOutput.IsChecked = true;
            }

            // RouteKindSimple alone decides the pair: anything but true selects the detailed
            // radio, whatever RouteKindDetail holds.
            if (this.param_.RouteKindSimple == true)
            {
                this.radioRouteKindSimple.IsChecked = true;
            }
            else
            {
                this.radioRouteKindDetail.IsChecked = true;
            }

            if (this.param_.TollOutput == true)
            {
                this.checkBoxTollOutput.IsChecked = true;
            }

            if (this.param_.HighwayOutput == true)
            {
                this.checkBoxHighwayOutput.IsChecked = true;
            }

            if (this.param_.TrdsOutput == true)
            {
                this.checkBoxTrdsOutput.IsChecked = true;
            }

            if (this.param_.RnsOutput == true)
            {
                this.checkBoxRnsOutput.IsChecked = true;
            }
        }

        /// <summary>
        /// コントロールの値をパラメータコピー
        /// </summary>
        private void UpdateParam()
        {
            // 計算タイプ
            this.param_.CalcKindTime = this.radioCalcKindTime.IsChecked == true;
            // Each kind flag is written from its own radio, so exactly one is true as long as one
            // radio of the pair is checked, which SetControls and SetControlsDefaultState arrange
            // on load.
            this.param_.CalcKindDist = this.radioCalcKindDist.IsChecked == true;

            this.param_.FixStart = this.checkBoxFixStart.IsChecked == true;
            this.param_.FixEnd = this.checkBoxFixEnd.IsChecked == true;

            // 使用する交通機関
            this.param_.UseHighway = this.checkBoxUseHighway.IsChecked == true;
            this.param_.UseRailroad = this.checkBoxUseRailroad.IsChecked == true;
            this.param_.UseAirway = this.checkBoxUseAirway.IsChecked == true;
            this.param_.UseFerry = this.checkBoxUseFerry.IsChecked == true;
            // These reads take IsChecked as it is, with null counting as false. CreateCrParam and
            // CreateCorParam read the same boxes through IsEffectiveChecked instead.
            this.param_.UsePayRoadFerry = this.checkBoxUsePayRoadFr.IsChecked == true;
            this.param_.UseShip = this.checkBoxUseShip.IsChecked == true;

            // 出力
            this.param_.RouteOutput = this.checkBoxRouteOutput.IsChecked == true;
            this.param_.RouteKindSimple = this.radioRouteKindSimple.IsChecked == true;
            this.param_.RouteKindDetail = this.radioRouteKindDetail.IsChecked == true;
            this.param_.TollOutput = this.checkBoxTollOutput.IsChecked == true;
            this.param_.HighwayOutput = this.checkBoxHighwayOutput.IsChecked == true;
            this.param_.TrdsOutput = this.checkBoxTrdsOutput.IsChecked == true;
            this.param_.RnsOutput = this.checkBoxRnsOutput.IsChecked == true;
        }

        /// <summary>
        /// パラメータから距離計算サーバ利用時に使用するパラメータ作成
        /// </summary>
        private void CreateCrParam()
        {
            // Built from the controls rather than from param_, although UpdateParam has just
            // copied the same values into param_.
            this.crParam_ = new CRParam
            {
                Datum = ActUtilities.ConvertDatum(Global.Settings.Datum),
                CoordinateFormat = 33554432
            };

            // CalcKind is 1 when the time radio is checked and 2 otherwise, so the distance radio
            // itself is never read here.
            if (this.radioCalcKindTime.IsChecked == true)
            {
                this.crParam_.CalcKind = 1;       // 所要時間
            }
            else
            {
                this.crParam_.CalcKind = 2;       // 最短距離
            }

            // Transport is a sum of distinct powers of two, each added at most once, so every
            // combination gives its own value. For example, highway, ferry without pay road, and
            // ship give 1 + 4 + 64 = 69.
            this.crParam_.Transport = 0;
            if (WpfUtilities.IsEffectiveChecked(this.checkBoxUseHighway))
            {
                this.crParam_.Transport += 1;          // 高速自動車道を使用する
            }

            if (WpfUtilities.IsEffectiveChecked(this.checkBoxUseRailroad))
            {
                this.crParam_.Transport += 8;         // 鉄道を使用する
            }

            if (WpfUtilities.IsEffectiveChecked(this.checkBoxUseAirway))
            {
                this.crParam_.Transport += 16;           // 航空機を使用する
            }

            // The pay-road box counts only together with ferry. Both checked adds 2, ferry alone
            // adds 4, and pay road alone adds nothing.
            if (WpfUtilities.IsEffectiveChecked(this.checkBoxUsePayRoadFr) && WpfUtilities.IsEffectiveChecked(this.checkBoxUseFerry))
            {
                this.crParam_.Transport += 2;     // 有料道のみ使用する
            }
            else if (WpfUtilities.IsEffectiveChecked(this.checkBoxUseFerry))
            {
                this.crParam_.Transport += 4;  // 有料を使用しない
            }

            if (WpfUtilities.IsEffectiveChecked(this.checkBoxUseShip))
            {
                this.crParam_.Transport += 64;             // フェリーを使用する
            }

            // PntsOutput and RouteKind read IsChecked directly, while the remaining output flags
            // go through IsEffectiveChecked.
            if (this.checkBoxRouteOutput.IsChecked == true)
            {
                this.crParam_.PntsOutput = 1;     // 計算ルートを出力する(yes)
            }
            else
            {
                this.crParam_.PntsOutput = 0;     // 計算ルートを出力する(no)
            }

            // Any state other than the simple radio being checked, including neither radio
            // checked, gives route kind 1.
            if (this.radioRouteKindSimple.IsChecked == true)
            {
                this.crParam_.RouteKind = 0;      // 簡易ルート
            }
            else
            {
                this.crParam_.RouteKind = 1;      // 詳細ルート
            }

            if (WpfUtilities.IsEffectiveChecked(this.checkBoxTollOutput))
            {
                this.crParam_.TollOutput = 1;
            }
            else
            {
                this.crParam_.TollOutput = 0;
            }

            if (WpfUtilities.IsEffectiveChecked(this.checkBoxHighwayOutput))
            {
                this.crParam_.HighwayOutput = 1;
            }
            else
            {
                this.crParam_.HighwayOutput = 0;
            }

            if (WpfUtilities.IsEffectiveChecked(this.checkBoxRnsOutput))
            {
                this.crParam_.RnsOutput = 1;
            }
            else
            {
                this.crParam_.RnsOutput = 0;
            }

            if (WpfUtilities.IsEffectiveChecked(this.checkBoxTrdsOutput))
            {
                this.crParam_.TrdsOutput = 1;
            }
            else
            {
                this.crParam_.TrdsOutput = 0;
            }
        }

        /// <summary>
        /// パラメータから巡回計算サーバ利用時に使用するパラメータ作成
        /// </summary>
        private void CreateCorParam()
        {
            // Mirrors CreateCrParam field for field and adds FixStart and FixEnd. When the
            // transport or output encoding changes, both methods need the same change.
            this.corParam_ = new CORParam
            {
                Datum = ActUtilities.ConvertDatum(Global.Settings.Datum),
                CoordinateFormat = 33554432
            };

            if (this.radioCalcKindTime.IsChecked == true)
            {
                this.corParam_.CalcKind = 1;      // 所要時間
            }
            else
            {
                this.corParam_.CalcKind = 2;      // 最短距離
            }

            // FixStart and FixEnd are assigned 1 only when checked; otherwise they keep whatever
            // the new CORParam holds. The boxes are read even when the constructor hid them.
            if (this.checkBoxFixStart.IsChecked == true)
            {
                this.corParam_.FixStart = 1;      // スタート地点を配列最初に入れ替えるか
            }

            if (this.checkBoxFixEnd.IsChecked == true)
            {
                this.corParam_.FixEnd = 1;        //  終点地点を配列末尾に入れ替えるか
            }

            this.corParam_.Transport = 0;
            if (WpfUtilities.IsEffectiveChecked(this.checkBoxUseHighway))
            {
                this.corParam_.Transport += 1;          // 高速自動車道を使用する
            }

            if (WpfUtilities.IsEffectiveChecked(this.checkBoxUseRailroad))
            {
                this.corParam_.Transport += 8;         // 鉄道を使用する
            }

            if (WpfUtilities.IsEffectiveChecked(this.checkBoxUseAirway))
            {
                this.corParam_.Transport += 16;           // 航空機を使用する
            }

            if (WpfUtilities.IsEffectiveChecked(this.checkBoxUsePayRoadFr) && WpfUtilities.IsEffectiveChecked(this.checkBoxUseFerry))
            {
                this.corParam_.Transport += 2;     // 有料道のみ使用する
            }
            else if (WpfUtilities.IsEffectiveChecked(this.checkBoxUseFerry))
            {
                this.corParam_.Transport += 4;  // 有料を使用しない
            }

            if (WpfUtilities.IsEffectiveChecked(this.checkBoxUseShip))
            {
                this.corParam_.Transport += 64;             // フェリーを使用する
            }

            if (this.checkBoxRouteOutput.IsChecked == true)
            {
                this.corParam_.PntsOutput = 1;    // 計算ルートを出力する(yes)
            }
            else
            {
                this.corParam_.PntsOutput = 0;    // 計算ルートを出力する(no)
            }

            if (this.radioRouteKindSimple.IsChecked == true)
            {
                this.corParam_.RouteKind = 0;     // 簡易ルート
            }
            else
            {
                this.corParam_.RouteKind = 1;     // 詳細ルート
            }

            if (WpfUtilities.IsEffectiveChecked(this.checkBoxTollOutput))
            {
                this.corParam_.TollOutput = 1;
            }
            else
            {
                this.corParam_.TollOutput = 0;
            }

            if (WpfUtilities.IsEffectiveChecked(this.checkBoxHighwayOutput))
            {
                this.corParam_.HighwayOutput = 1;
            }
            else
            {
                this.corParam_.HighwayOutput = 0;
            }

            if (WpfUtilities.IsEffectiveChecked(this.checkBoxRnsOutput))
            {
                this.corParam_.RnsOutput = 1;
            }
            else
            {
                this.corParam_.RnsOutput = 0;
            }

            if (WpfUtilities.IsEffectiveChecked(this.checkBoxTrdsOutput))
            {
                this.corParam_.TrdsOutput = 1;
            }
            else
            {
                this.corParam_.TrdsOutput = 0;
            }
        }

        /// <summary>
        /// 表示イベント
        /// </summary>
        /// <param name="sender"> sender </param>
        /// <param name="e"> RoutedEventArgs </param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Order matters. Mode pruning runs first, then SetControls loads the saved values and
            // may re-check a box the mode just unchecked, and the radio fallbacks run last so they
            // see the loaded state.
            this.SetControlsByMode();
            this.SetControls();
            this.SetControlsDefaultState();
        }

        /// <summary>
        /// ＯＫボタン押下イベント
        /// </summary>
        /// <param name="sender"> sender </param>
        /// <param name="e"> RoutedEventArgs </param>
        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            // UpdateParam runs first so param_ is current. Both request objects are always built,
            // whichever calculation the dialog was opened for, and setting DialogResult closes the
            // dialog.
            this.UpdateParam();
            this.CreateCrParam();
            this.CreateCorParam();
            this.DialogResult = true;
        }

        /// <summary>
        /// CheckBoxUseRailroadチェックボックス変更時
        /// </summary>
        /// <param name="sender"> sender </param>
        /// <param name="e"> RoutedEventArgs </param>
        private void CheckBoxUseRailroad_CheckedChanged(object sender, RoutedEventArgs e)
        {
            // Only PassengerTrain links these boxes, because that mode reuses the ship box.
            // Unchecking railroad disables the ship box but leaves its checked state unchanged.
            if (this.mapMode_ == MapMode.PassengerTrain)
            {
                this.checkBoxUseShip.IsEnabled = this.checkBoxUseRailroad.IsChecked == true;
            }
        }

        /// <summary>
        /// CheckBoxUseFerryチェックボックス変更時
        /// </summary>
        /// <param name="sender"> sender </param>
        /// <param name="e"> RoutedEventArgs </param>
        private void CheckBoxUseFerry_CheckedChanged(object sender, RoutedEventArgs e)
        {
            // Applies to Modal, including modes normalised to Modal. Disabling the pay-road box
            // keeps its checked state, which CreateCrParam ignores anyway while ferry is
            // unchecked.
            if (this.mapMode_ == MapMode.Modal)
            {
                this.checkBoxUsePayRoadFr.IsEnabled = this.checkBoxUseFerry.IsChecked == true;
            }
        }
    }
}
