/*
 * Runs the straight-line distance calculation on the main view model's circle target. It asks for
 * parameters in a dialog, checks the center and target counts, picks an ellipsoid from the datum
 * setting, and can build a circle polygon. It then fills a new circle document with a copy of the
 * center record and one distance record per target. The finished document gets a map layer and an
 * optional shared random colour, is added to the result list and selected, and the map is redrawn.
 * Any exception is logged and shown without an owner window.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;

using MeltaRio.Models;
using MeltaRio.ViewModels;
using MeltaRio.Views;
using ACT.Utilities;
using ACT.Utilities.Distance;

namespace MeltaRio.Commands
{
	/// <summary>
	/// 直線距離圏取得/中止コマンド。
	/// </summary>
	internal class CalcCircleCommand : ICommand
	{

		/// <summary>
		/// ダイアログのキャプション。
		/// </summary>
		private static class Caption
		{
			internal const string Calc = "直線距離圏計算";
		}

		/// <summary>
		/// 計算時に表示するメッセージ。
		/// </summary>
		private static class Message
		{
			// 直線距離圏計算
			
			internal const string CenterLocCountNotEnough
				= "計算の基準にする地点を指定して下さい。";
				
			internal static readonly string TargetLocCountOverFormat
			= "計算の基準にする地点と計算の対象にする地点の合計が" + Environment.NewLine +
				 "計算可能最大地点数({0})を超えています。";
			
			internal const string CalcException = "直線距離圏計算中にエラーが発生しました。";

			// 周辺ポリゴン作成
			
			internal static readonly string CalcAreaFailedFormat
				= "直線距離圏のポリゴンの計算に失敗しました。" + Environment.NewLine +
					"東経 {0} 度から西経 {0} 度、北緯 {1} 度から南緯 {1} 度の範囲内に" + Environment.NewLine +
					"収まらないポリゴンは計算できまん。";
		}

		/// <summary>
		/// CanExecuteChangedイベントハンドラです。
		/// </summary>
		public event EventHandler CanExecuteChanged
		{
			// CanExecuteChanged forwards to CommandManager.RequerySuggested, so WPF re-queries
			// CanExecute on its own input events and the command never raises the event itself.
			add { CommandManager.RequerySuggested += value; }
			remove { CommandManager.RequerySuggested -= value; }
		}
		
		/// <summary>
		/// コマンドを実行できるかどうかを表すブール値を取得します。
		/// </summary>
		/// <param name="parameter">パラメータとして引き渡されるオブジェクト。</param>
		/// <returns>実行できる場合はtrue、できない場合はfalse。</returns>
		public bool CanExecute(object parameter)
		{
			var viewModel = Application.Current.Properties["MainViewModel"] as MainViewModel;
			// One or more center records enable the command, but Execute accepts exactly one. With
			// two centers the command is enabled and then stops at the CenterLocCountNotEnough
			// message.
			if (viewModel.CalcCircleTarget.CenterRecords.Count >= 1)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// 計算ウィンドウを作成して、OKボタンが押された場合のみCalcCircleDocumentを作成/ドキュメントに紐付けます。
		/// </summary>
		/// <param name="parameter">未使用。</param>
		public void Execute(object parameter)
		{
			try
			{
				var viewModel = Application.Current.Properties["MainViewModel"] as MainViewModel;
				try
				{
					var dialog = new CalcCircleParamWindow(Global.Settings.CalcCircleParam, viewModel.CalcCircleTarget.TargetRecords.Count)
					{
						Owner = viewModel.Window
					};
					bool? res = dialog.ShowDialog();
					// A null dialog result is treated the same as Cancel.
					if (!(res ?? false))
					{
						return;
					}

					CcParam param = dialog.CcParam;

					// 直線距離圏計算リクエストを作る
					if (viewModel.CalcCircleTarget.CenterRecords.Count != 1)
					{
						WpfUtilities.ShowInfoMessage(
							viewModel.Window,
							Message.CenterLocCountNotEnough,
							Caption.Calc);

						return;
					}
					// The limit applies only when distances are requested, and a negative maximum
					// turns it off. The +1 counts the center point: with a maximum of 100, 100
					// targets give 101 and are refused, while 99 targets pass.
					if (param.DistanceOutput
						&& Global.Settings.User.UserInfo.CalcAreaMaxLocs >= 0
						&& viewModel.CalcCircleTarget.TargetRecords.Count+1 > Global.Settings.User.UserInfo.CalcAreaMaxLocs)
					{
						// メッセージボックスを開く
						WpfUtilities.ShowInfoMessage(
							viewModel.Window,
							string.Format(
								Message.TargetLocCountOverFormat,
								Global.Settings.User.UserInfo.CalcAreaMaxLocs),
							Caption.Calc);

						return;
					}
					// 楕円体のサブクラスのインスタンスを作る(現状ここからは値を変更できない)
					IEllipsoid ellipsoid;
					// GRS80Lon and WorldCoordinateLon both map to Grs80. Default and any other
					// datum value map to Bessel.
					switch (Global.Settings.Datum)
					{
						case (int)GeodeticDatum.GRS80Lon:
							ellipsoid = new Grs80();
							break;
						case (int)GeodeticDatum.WorldCoordinateLon:
							ellipsoid = new Grs80();
							break;
						case (int)GeodeticDatum.Default:
						default:
							ellipsoid = new Bessel();
							break;
					}

					// 基準地点の経緯度
					double centerLon = double.Parse(viewModel.CalcCircleTarget.CenterRecords[0].Lon);
					// The coordinates are stored as strings. double.Parse uses the current
					// culture, and a non-numeric value throws into the outer catch.
					double centerLat = double.Parse(viewModel.CalcCircleTarget.CenterRecords[0].Lat);

					// Creating the document already takes an id from the manager's counter. The
					// document is only listed by AddCalcResultDocument at the end, so the early
					// returns below leave it unlisted.
					var doc = viewModel.DocumentManager.CreateCalcCircleDocument(null);

					// ドキュメント作成時にドキュメント名を採番する。
					doc.Name = viewModel.CreateNextCalcDocumentName();
						
					Record rec;
					if (param.PolygonOutput)
					{
						// 周辺ポリゴンを作成する（ここで負荷を食う） 
						List<Tuple<double, double>> polygon
							= DistanceCalculator.CreateDistanceCircle(ellipsoid, centerLon, centerLat, param.AreaRange);
						// A null polygon means CreateDistanceCircle gave up. The 180 and 80 fill
						// the longitude and latitude bounds placeholders in the message.
						if (polygon == null)
						{
							// ここでCreateDistanceCircle側に断念された時のメッセージ。
							string mmm = string.Format(
								Message.CalcAreaFailedFormat,
								180,
								80);

							Logger.Write(LogEntryType.Error, 6105, mmm);

							WpfUtilities.ShowErrorMessage(
								viewModel.Window,
								mmm,
								Caption.Calc);

							return;
						}

						doc.AddPolygon(polygon);
					}

					doc.CcParam = param;
					// 基準地点
					rec = doc.CreateCenterRecord();
					rec.Name = viewModel.CalcCircleTarget.CenterRecords[0].Name;
					rec.Lon = viewModel.CalcCircleTarget.CenterRecords[0].Lon;
					rec.Lat = viewModel.CalcCircleTarget.CenterRecords[0].Lat;
					rec.Node = viewModel.CalcCircleTarget.CenterRecords[0].Node;
					rec.IconStyle = IconStyleHolder.CreateClone(viewModel.CalcCircleTarget.CenterRecords[0].IconStyle);
					rec.LabelStyle = LabelStyleHolder.CreateClone(viewModel.CalcCircleTarget.CenterRecords[0].LabelStyle);
					doc.AddCenterRecord(rec);
					if (param.DistanceOutput)
					{
						// Each target gets a Vincenty distance from the center. A distance over
						// AreaRange is kept as -1 rather than dropped: with AreaRange 5000, 3000
						// stays 3000 and 7200 becomes -1.
						foreach (Record record in viewModel.CalcCircleTarget.TargetRecords)
						{
							// レコードごとに距離を求める。
							double dist = DistanceCalculator.GetDistanceByVincenty(
								ellipsoid,
								centerLon,
								centerLat,
								double.Parse(record.Lon),
								double.Parse(record.Lat)
								);
							// 距離が求められなかった時のメッセージ。
							if (dist == double.NaN)
							{
								string mmm = string.Format(
										Message.CalcAreaFailedFormat,
										180,
										80);
								
								Logger.Write(LogEntryType.Error, 6105, mmm);

								WpfUtilities.ShowErrorMessage(
									viewModel.Window,
									mmm,
									Caption.Calc);

								return;
							}
							// 指定半径を超えている場合、距離を-1としてレコードを作成する。
							dist =
								dist != double.NaN
								&& dist <= param.AreaRange
								? dist
								: -1;

							// レコードを作る
							DistRecord recTarget = doc.CreateTargetRecord();
							recTarget.Id = record.Id;
							recTarget.Name = record.Name;
							recTarget.SetLoc(record, dist, true);
							recTarget.IconStyle = IconStyleHolder.CreateClone(record.IconStyle);
							recTarget.LabelStyle = LabelStyleHolder.CreateClone(record.LabelStyle);

							// ドキュメントに入れておく
							doc.AddTargetRecord(recTarget);
						}
					}

					doc.Layer = new Layer(viewModel.Map, doc);


					// 重なりにくいランダム色を利用する
					if (Global.Settings.ChangeLabelColor)
					{
						// A single colour code feeds both the label and polygon styles, so the two
						// match.
						string _colorCode = ColorUtility.GetRandomColorCode();

						doc.SetLabelStyle(_colorCode);
						doc.SetPolygonStyle(_colorCode);
					}

					// リストに表示する
					viewModel.AddCalcResultDocument(doc);
					viewModel.SelectedDocument = doc;


					// 最後に地図の再描画
					viewModel.CalcResultNum += 1;
					viewModel.DrawMap();
				}
				finally
				{
					// The main window is reactivated whether the flow completes or returns early
					// after a cancel or failed check.
					viewModel.Window.Activate();
				}
			}
			catch (Exception ex)
			{
				// The view model is scoped inside the try, so this handler has no window to own
				// the message box and passes null.
				Logger.Write(LogEntryType.Error, 6105, Message.CalcException, ex);

				WpfUtilities.ShowErrorMessage(
					null,
					Message.CalcException,
					Caption.Calc);
			}


		}
	}
}
