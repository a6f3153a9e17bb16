/*
 * Runs a modal dialog for choosing route calculation conditions. The constructor takes a
 * CalcOptPointParam holding earlier choices, plus a map mode. On load, controls are first hidden
 * or disabled for that mode, then filled from the CalcOptPointParam, then any radio pair with no
 * selection gets a default. Pressing OK writes the controls back into the same CalcOptPointParam
 * instance, so the caller sees the new choices. It then builds a COPParam with coded values for
 * the service and closes the dialog with a true result.
 */
using MeltaRio.Models;
using ACT.Utilities;
using ACT.Utilities.WpfControls;
using System.Windows;
using System.Windows.Controls;

using DcService = MeltaRio.DcService;

namespace MeltaRio.Views
{
	/// <summary>
	/// CalcOptPointParamWindow.xaml の相互作用ロジック
	/// </summary>
	public partial class CalcOptPointParamWindow : Window
	{
		/// <summary>
		/// Caller's object, read on load and overwritten on OK, so the caller's instance carries
		/// the choices into the next dialog.
		/// </summary>
		private readonly CalcOptPointParam param_;
		private COPParam copParam_;
		/// <summary>
		/// SetControlsByMode may change an unknown mode to Modal, and the checked-changed handlers
		/// read this field.
		/// </summary>
		private MapMode mapMode_;
		private readonly bool controlPosChanged_;

		/// <summary>
		/// Null until ButtonOk_Click runs CreateParam, so read it only after the dialog returns
		/// true.
		/// </summary>
		public COPParam Param
		{
			get { return copParam_; }
		}

		public CalcOptPointParamWindow( CalcOptPointParam param, MapMode mapMode )
		{
			WpfUtilities.HideWindowIcon( this );
			InitializeComponent();
			param_ = param;
			mapMode_ = mapMode;
		}

		private void Window_Loaded( object sender, RoutedEventArgs e )
		{
			// Mode setup runs before the stored values are applied, and defaults come last so they
			// only fill radio pairs still left empty.
			SetControlsByMode();
			SetControls();
			SetControlsDefaultState();
		}

		private void HideCalcFlagCheckBox( CheckBox checkBox )
		{
			// Hidden rather than Collapsed keeps the box's layout space while it is also cleared
			// and disabled.
			checkBox.Visibility = Visibility.Hidden;
			checkBox.IsChecked = false;
			checkBox.IsEnabled = false;
		}

		private void SetControlsDefaultState()
		{
			// Ensures each radio pair has a selection, falling back to time, distance-based ton-km
			// and fixed load.
			if( !radioCalcKindDist.IsChecked.GetValueOrDefault() &&
				!radioCalcKindTime.IsChecked.GetValueOrDefault() )
			{
				radioCalcKindTime.IsChecked = true;
			}

			if( !radioTonKmTypeDist.IsChecked.GetValueOrDefault() &&
				!radioTonKmTypeTime.IsChecked.GetValueOrDefault() )
			{
				radioTonKmTypeDist.IsChecked = true;
			}

			if( !radioLoadKindFixed.IsChecked.GetValueOrDefault() &&
				!radioLoadKindAverage.IsChecked.GetValueOrDefault() )
			{
				radioLoadKindFixed.IsChecked = true;
			}
		}

		/// <summary>地図表示モード毎にコントロールの状態を初期化する。</summary>
		private void SetControlsByMode()
		{
			if( !controlPosChanged_ )
			{
				switch( mapMode_ )
				{
					case MapMode.Car:
						HideCalcFlagCheckBox( checkBoxUseRailroad );
						HideCalcFlagCheckBox( checkBoxUseAirway );
						HideCalcFlagCheckBox( checkBoxUseShip );
						HideCalcFlagCheckBox( checkBoxUseFerry );
						HideCalcFlagCheckBox( checkBoxUsePayRoadFr );
						break;
					case MapMode.Walker:
						HideCalcFlagCheckBox( checkBoxUseHighway );
						HideCalcFlagCheckBox( checkBoxUseRailroad );
						HideCalcFlagCheckBox( checkBoxUseAirway );
						HideCalcFlagCheckBox( checkBoxUseShip );
						HideCalcFlagCheckBox( checkBoxUseFerry );
						HideCalcFlagCheckBox( checkBoxUsePayRoadFr );
						break;
					case MapMode.PassengerTrain:
						HideCalcFlagCheckBox( checkBoxUseHighway );
							HideCalcFlagCheckBox( checkBoxUseAirway );
							HideCalcFlagCheckBox( checkBoxUseFerry );
							HideCalcFlagCheckBox( checkBoxUsePayRoadFr );
							// Passenger-train mode reuses the ship box under a different label. It
							// starts disabled, and CheckBoxUseRailroad_CheckedChanged enables it
							// while railroad is checked.
							checkBoxUseShip.Content = "特急を使用する";
							checkBoxUseShip.IsEnabled = false;
						break;
					case MapMode.Modal:
						checkBoxUsePayRoadFr.IsEnabled = false;
						break;
					default:
						checkBoxUsePayRoadFr.IsEnabled = false;
						// Any other mode is treated as Modal from here on, so
						// CheckBoxUseFerry_CheckedChanged responds to it.
						mapMode_ = MapMode.Modal;
						break;
				}
			}
		}

		/// <summary>保持していた計算条件からコントロールの状態を初期化する。</summary>
		private void SetControls()
		{
			// Flags only ever check boxes and never clear them. Because this runs after
			// SetControlsByMode, a stored true flag re-checks a box that the mode hid.
			if( param_.CalcKindTime )
			{
				radioCalcKindTime.IsChecked = true;
			}
			else
			{
				radioCalcKindDist.IsChecked = true;
			}

			if( param_.UseHighway )
			{
				checkBoxUseHighway.IsChecked = true;
			}

			if( param_.UseRailroad )
			{
				checkBoxUseRailroad.IsChecked = true;
			}

			if( param_.UseAirway )
			{
				checkBoxUseAirway.IsChecked = true;
			}

			if( param_.UsePayRoadFerry )
			{
				checkBoxUsePayRoadFr.IsChecked = true;
			}

			if( param_.UseFerry )
			{
				checkBoxUseFerry.IsChecked = true;
			}

			if( param_.UseShip )
			{
				checkBoxUseShip.IsChecked = true;
			}

			if( param_.TonKmTypeTime )
			{
				radioTonKmTypeTime.IsChecked = true;
			}
			else
			{
				radioTonKmTypeDist.IsChecked = true;
			}

			if( param_.LoadKindFixed )
			{
				radioLoadKindFixed.IsChecked = true;
			}
			else
			{
				radioLoadKindAverage.IsChecked = true;
			}

			upDownFixedLoad.Value = param_.FixedLoad;

			if( param_.PolygonOutput )
			{
				checkBoxPolygonOutput.IsChecked = true;
			}
		}

		/// <summary>
		/// COPParamオブジェクト作成用に、
		/// ウィンドウのコントロールから計算条件を取得し保持しておく。
		/// </summary>
		private void UpdateParam()
		{
			// Reads raw IsChecked rather than IsEffectiveChecked as CreateParam does, so the
			// stored flags keep the check state of hidden or disabled boxes.
			param_.CalcKindTime = radioCalcKindTime.IsChecked.GetValueOrDefault();
			param_.CalcKindDist = radioCalcKindDist.IsChecked.GetValueOrDefault();
			param_.UseHighway = checkBoxUseHighway.IsChecked.GetValueOrDefault();
			param_.UseRailroad = checkBoxUseRailroad.IsChecked.GetValueOrDefault();
			param_.UseAirway = checkBoxUseAirway.IsChecked.GetValueOrDefault();
			param_.UseFerry = checkBoxUseFerry.IsChecked.GetValueOrDefault();
			param_.UsePayRoadFerry = checkBoxUsePayRoadFr.IsChecked.GetValueOrDefault();
			param_.UseShip = checkBoxUseShip.IsChecked.GetValueOrDefault();
			param_.PolygonOutput = checkBoxPolygonOutput.IsChecked.GetValueOrDefault();
			param_.TonKmTypeTime = radioTonKmTypeTime.IsChecked.GetValueOrDefault();
			param_.TonKmTypeDist = radioTonKmTypeDist.IsChecked.GetValueOrDefault();
			param_.LoadKindFixed = radioLoadKindFixed.IsChecked.GetValueOrDefault();
			param_.LoadKindAverage = radioLoadKindAverage.IsChecked.GetValueOrDefault();
			param_.FixedLoad = upDownFixedLoad.Value;
		}

		private void CreateParam()
		{
			// A new object is built on each OK, so a previously returned Param is not altered.
			copParam_ = new COPParam();
			copParam_.Param = new DcService.COPParam();
			copParam_.Param.Datum = ActUtilities.ConvertDatum( Global.Settings.Datum );
			copParam_.Param.CoordinateFormat = 0x02000000;

			if( radioCalcKindTime.IsChecked.GetValueOrDefault() )
			{
				copParam_.Param.CalcKind = 1;
			}
			else
			{
				copParam_.Param.CalcKind = 2;
			}

			// Transport is a sum of distinct powers of two, one per flag. For example, highway and
			// railroad give 1 + 8 = 9.
			copParam_.Param.Transport = 0;

			if( WpfUtilities.IsEffectiveChecked( checkBoxUseHighway ) )
			{
				copParam_.Param.Transport += 1;
			}

			if( WpfUtilities.IsEffectiveChecked( checkBoxUseRailroad ) )
			{
				copParam_.Param.Transport += 8;
			}

			if( WpfUtilities.IsEffectiveChecked( checkBoxUseAirway ) )
			{
				copParam_.Param.Transport += 16;
			}

			// Ferry adds 2 when pay-road is also effectively checked, and 4 otherwise; pay-road
			// alone adds nothing. For example, highway, ferry and pay-road give 1 + 2 = 3, while
			// highway and ferry alone give 1 + 4 = 5.
			if( WpfUtilities.IsEffectiveChecked( checkBoxUsePayRoadFr ) &&
				WpfUtilities.IsEffectiveChecked( checkBoxUseFerry ) )
			{
				copParam_.Param.Transport += 2;
			}
			else if( WpfUtilities.IsEffectiveChecked( checkBoxUseFerry ) )
			{
				copParam_.Param.Transport += 4;
			}

			if( WpfUtilities.IsEffectiveChecked( checkBoxUseShip ) )
			{
				copParam_.Param.Transport += 64;
			}

			if( radioTonKmTypeTime.IsChecked.GetValueOrDefault() )
			{
				copParam_.Param.TonKmType = 1;
			}
			else
			{
				copParam_.Param.TonKmType = 2;
			}

			if( radioLoadKindFixed.IsChecked.GetValueOrDefault() )
			{
				copParam_.LoadKind = LoadKind.Fixed;
			}
			else
			{
				copParam_.LoadKind = LoadKind.Average;
			}

			// Copied whether or not the fixed load kind is selected.
			copParam_.FixedLoad = upDownFixedLoad.Value;

			if( checkBoxPolygonOutput.IsChecked.GetValueOrDefault() )
			{
				copParam_.Param.PntsOutput = 1;
			}
			else
			{
				copParam_.Param.PntsOutput = 0;
			}
		}

		private void ButtonOk_Click( object sender, RoutedEventArgs e )
		{
			// UpdateParam and CreateParam each read the controls independently, and setting
			// DialogResult closes the dialog.
			UpdateParam();
			CreateParam();

			DialogResult = true;
		}

		private void CheckBoxUseRailroad_CheckedChanged( object sender, RoutedEventArgs e )
		{
			// Other modes ignore this event, leaving the ship box as SetControlsByMode left it.
			if( mapMode_ != MapMode.PassengerTrain )
				return;

			checkBoxUseShip.IsEnabled = checkBoxUseRailroad.IsChecked.GetValueOrDefault();
		}

		private void CheckBoxUseFerry_CheckedChanged( object sender, RoutedEventArgs e )
		{
			// Only Modal mode ties pay-road availability to the ferry box, and unknown modes were
			// converted to Modal on load.
			if( mapMode_ != MapMode.Modal )
				return;

			checkBoxUsePayRoadFr.IsEnabled = checkBoxUseFerry.IsChecked.GetValueOrDefault();
		}
	}

	/// <summary>
	/// 計算条件パラメータ。
	/// CalcOptPointラッパーに計算条件を渡す。
	/// </summary>
	public class COPParam
	{
		/// <summary>
		/// Holds the service codes: CalcKind is 1 for time or 2 for distance, TonKmType is 1 or 2,
		/// PntsOutput is 1 or 0, and Transport is the flag sum.
		/// </summary>
		public DcService.COPParam Param { get; set; }

		public LoadKind LoadKind { get; set; }

		public int FixedLoad { get; set; }
	}

	/// <summary>
	/// 計算条件保持用
	/// </summary>
	public class CalcOptPointParam
	{
		/// <summary>
		/// Defaults used before any OK: time calculation, distance ton-km, a fixed load of 1, no
		/// extra transport, and polygon output on.
		/// </summary>
		public CalcOptPointParam()
		{
			CalcKindTime = true;
			CalcKindDist = false;
			TonKmTypeTime = false;
			TonKmTypeDist = true;
			LoadKindFixed = true;
			LoadKindAverage = false;
			FixedLoad = 1;
			UseHighway = false;
			UseRailroad = false;
			UseAirway = false;
			UseFerry = false;
			UsePayRoadFerry = false;
			UseShip = false;
			PolygonOutput = true;
		}

		/// <summary>
		/// Each pair is stored as two flags, but SetControls reads only CalcKindTime, TonKmTypeTime
		/// and LoadKindFixed to choose a radio button.
		/// </summary>
		public bool CalcKindTime { get; set; }

		public bool CalcKindDist { get; set; }

		public bool TonKmTypeTime { get; set; }

		public bool TonKmTypeDist { get; set; }

		public bool LoadKindFixed { get; set; }

		public bool LoadKindAverage { get; set; }

		public int FixedLoad { get; set; }

		public bool UseHighway { get; set; }

		public bool UseRailroad { get; set; }

		public bool UseAirway { get; set; }

		public bool UseFerry { get; set; }

		public bool UsePayRoadFerry { get; set; }

		public bool UseShip { get; set; }

		public bool PolygonOutput { get; set; }
	}
}
