/*
 * Keeps the state of an area calculation document: center records, target records whose columns
 * carry time, distance and toll values, a list of polygons, label settings and the parameter
 * objects CaParam, CowParam and NwInfo. Load reads a serialized CalcAreaExp, validates it, gives
 * every polygon and record a fresh id from the shared nextId_ counter and, when a Layer is
 * attached, adds map markers. Save writes the same shape back, tagged with the current global
 * datum. Records added later go through the Create/Add method pairs, which draw ids from the same
 * counter and assign display numbers. A datum change converts every record and polygon point in
 * place, then moves markers and rebuilds labels.
 */
using MeltaRio.DcService;
using MeltaRio.SerializeData;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;

namespace MeltaRio.Models
{
    class CalcAreaDocument : BaseDocument
	{
		public CalcAreaDocument()
		{
			Polygons = new List<Polygon>();
			// Column indices are positions in TargetHeaders: 0 is the name, and 16, 17 and 18 are
			// its last three entries (longitude, latitude, node code).
			NameIndex = 0;
			LonIndex = 16;
			LatIndex = 17;
			NodeIndex = 18;
			// Headers receives the 19 target columns, and CreateTargetRecord sizes new records to
			// this count.
			Headers.AddRange(TargetHeaders);
			HasHeader = true;

			// Load clears and refills the Settings of these instances, so they come from
			// CreateClone rather than being the static defaults themselves.
			CenterLabelSettings = DefaultCenterLabelSettings.CreateClone();
			TargetLabelSettings = DefaultTargetLabelSettings.CreateClone();
		}

		/// <summary>
		/// The header arrays must stay declared above the default label settings: static
		/// initializers run in textual order, and the defaults read CenterHeaders[0] and
		/// TargetHeaders[n], which would still be null if declared below.
		/// </summary>
		public static readonly Header[] CenterHeaders = new Header[]
		{
			new Header() { Name = "地点名", Quote = true, ShowLabel = true, ShowColumn = true },
			new Header() { Name = "経度", Quote = true, ShowColumn = true },
			new Header() { Name = "緯度", Quote = true, ShowColumn = true },
			new Header() { Name = "ノードコード", Quote = true },
		};
		public static readonly Header[] TargetHeaders = new Header[]
		{
			new Header() { Name = "地点名", Quote = true, ShowLabel = true, ShowColumn = true },
			new Header() { Name = "所要時間(0.1秒)", Quote = true },
			new Header() { Name = "所要時間(分)", Quote = true },
			new Header() { Name = "所要時間(時:分)", Quote = true, ShowLabel = true, ShowColumn = true },
			new Header() { Name = "道のり(m)", Quote = true },
			new Header() { Name = "道のり(km)", Quote = true, ShowLabel = true, ShowColumn = true },
			new Header() { Name = "高速所要時間(0.1秒)", Quote = true },
			new Header() { Name = "高速所要時間(分)", Quote = true },
			new Header() { Name = "高速所要時間(時:分)", Quote = true },
			new Header() { Name = "高速道のり(m)", Quote = true },
			new Header() { Name = "高速道のり(km)", Quote = true },
			new Header() { Name = "二輪・軽料金(円)", Quote = true },
			new Header() { Name = "普通料金(円)", Quote = true, ShowColumn = true },
			new Header() { Name = "中型料金(円)", Quote = true },
			new Header() { Name = "大型料金(円)", Quote = true },
			new Header() { Name = "特大料金(円)", Quote = true },
			new Header() { Name = "経度", Quote = true },
			new Header() { Name = "緯度", Quote = true },
			new Header() { Name = "ノードコード", Quote = true },
		};
		public static readonly LabelTextSettings DefaultCenterLabelSettings = new LabelTextSettings()
		{
			Settings =
			{
				new LabelTextSetting()
				{
					FieldType = FieldType.Number,
					Name = "地点No.",
					Show = true,
				},
				new LabelTextSetting()
				{
					FieldType = FieldType.Name,
					Name = CenterHeaders[0].Name,
					Show = true,
				},
			},
		};
		/// <summary>
		/// Each entry takes its Name from TargetHeaders by position 0 to 5, so reordering
		/// TargetHeaders changes which column a label setting is named after. By default only
		/// Number, Name, the hour:minute time and the km distance are shown.
		/// </summary>
		public static readonly LabelTextSettings DefaultTargetLabelSettings = new LabelTextSettings()
		{
			Settings =
			{
				new LabelTextSetting()
				{
					FieldType = FieldType.Number,
					Name = "地点No.",
					Show = true,
				},
				new LabelTextSetting()
				{
					FieldType = FieldType.Name,
					Name = TargetHeaders[0].Name,
					Show = true,
				},
				new LabelTextSetting()
				{
					FieldType = FieldType.TimeDsec,
					Name = TargetHeaders[1].Name,
					Show = false,
				},
				new LabelTextSetting()
				{
					FieldType = FieldType.TimeMinute,
					Name = TargetHeaders[2].Name,
					Show = false,
				},
				new LabelTextSetting()
				{
					FieldType = FieldType.TimeHour,
					Name = TargetHeaders[3].Name,
					Show = true,
				},
				new LabelTextSetting()
				{
					FieldType = FieldType.DistMeter,
					Name = TargetHeaders[4].Name,
					Show = false,
				},
				new LabelTextSetting()
				{
					FieldType = FieldType.DistKilo,
					Name = TargetHeaders[5].Name,
					Show = true,
				},
			},
		};

		/// <summary>
		/// Throws before any state changes if validation fails. Ids continue from nextId_, so they
		/// stay unique even if the document already holds records; Number values are kept as read
		/// from the file.
		/// </summary>
		public override void Load(string filePath, bool zip)
		{
			var exp = Utilities.ReadZipJson<CalcAreaExp>(filePath, zip);
			(var result, string message) = exp.Validate(DefaultCenterLabelSettings, DefaultTargetLabelSettings);
			if(!result)
				throw new Exception($"インポートデータの検証に失敗しました。({message})");
			CaParam = exp.CaParam;
			CowParam = exp.CowParam;
			NwInfo = exp.NwInfo;
			Name = exp.Name;
			Polygons = exp.Polygons;
			foreach (var polygon in Polygons)
			{
				polygon.Id = $"{Id}_{nextId_:0000000}";
				nextId_++;
			}
			foreach (var rec in exp.CenterRecords)
			{
				rec.Id = $"{Id}_{nextId_:0000000}";
				nextId_++;
				CenterRecords.Add(rec);
				// With no Layer attached no marker is made here; AddAllMapObjects can add them
				// once a layer exists.
				Layer?.AddMarker(rec, CenterLabelSettings.CreateLabelText(rec, true));
			}
			foreach (var rec in exp.TargetRecords)
			{
				rec.Id = $"{Id}_{nextId_:0000000}";
				nextId_++;
				TargetRecords.Add(rec);
				Layer?.AddMarker(rec, TargetLabelSettings.CreateLabelText(rec));
			}
			this.IconStyle = exp.IconStyle;
			this.LabelStyle = exp.LabelStyle;
			this.PolygonStyle = exp.PolygonStyle;
			// A null list in the file keeps the constructor's defaults; a non-null list, even an
			// empty one, replaces them entirely.
			if (exp.CenterLabelSettings != null)
			{
				CenterLabelSettings.Settings.Clear();
				CenterLabelSettings.Settings.AddRange(exp.CenterLabelSettings);
			}
			if (exp.TargetLabelSettings != null)
			{
				TargetLabelSettings.Settings.Clear();
				TargetLabelSettings.Settings.AddRange(exp.TargetLabelSettings);
			}
			// Coordinates are in the datum recorded at save time. When it differs from the current
			// global datum, every point is converted after all records are loaded, so the markers
			// just added are moved as well.
			if (Global.Settings.Datum != exp.Datum)
			{
				this.UpdateDatum(exp.Datum, Global.Settings.Datum);
			}
		}

		/// <summary>
		/// Datum is written as the current global setting, the datum the in-memory coordinates are
		/// in and what Load compares against.
		/// </summary>
		public override void Save(string filePath, bool zip)
		{
			var exp = new CalcAreaExp
			{
				Version = 1,
				DocumentType = (int)DocumentType.CalcArea,
				CaParam = CaParam,
				CenterRecords = CenterRecords.ToList(),
				CowParam = CowParam,
				Datum = Global.Settings.Datum,
				Id = Id,
				Name = Name,
				NwInfo = NwInfo,
				Polygons = Polygons,
				TargetRecords = TargetRecords.ToList(),
				IconStyle = this.IconStyle,
				LabelStyle = this.LabelStyle,
				PolygonStyle = this.PolygonStyle,
				CenterLabelSettings = CenterLabelSettings.Settings,
				TargetLabelSettings = TargetLabelSettings.Settings,
			};
			Utilities.WriteZipJson(filePath, exp, zip);
		}

		#region レコード操作

		/// <summary>
		/// Returns a record with one empty field per header and no id or number; those are set only
		/// by AddTargetRecord.
		/// </summary>
		public LocRecord CreateTargetRecord()
		{
			var rec = new LocRecord
			{
				Fields = Utilities.CreateEmptyStringList(Headers.Count),
			};
			return rec;
		}

		/// <summary>
		/// Ids join the document Id and the zero-padded counter: Id "A" with nextId_ 42 gives
		/// "A_0000042". Target numbers start at 2 while centers start at 1: with no targets the
		/// first added gets 2, the third gets 4. Returns the new id.
		/// </summary>
		public string AddTargetRecord(LocRecord record)
		{
			record.Id = $"{Id}_{nextId_:0000000}";
			record.Number = targetRecords_.Count + NumberStartTarget;
			targetRecords_.Add(record);
			nextId_++;
			Layer?.AddMarker(record, TargetLabelSettings.CreateLabelText(record));

			return record.Id;
		}

		/// <summary>
		/// Center records use the four-column CenterHeaders layout, so their indices (name 0, lon
		/// 1, lat 2, node 3) differ from the document's target indices.
		/// </summary>
		public Record CreateCenterRecord()
		{
			var rec = new Record
			{
				LatIndex = 2,
				LonIndex = 1,
				NameIndex = 0,
				NodeIndex = 3,
				Fields = Utilities.CreateEmptyStringList(CenterHeaders.Length),
			};
			return rec;
		}

		/// <summary>
		/// Unlike AddTargetRecord, no marker is added and no id is returned.
		/// </summary>
		public void AddCenterRecord(Record record)
		{
			record.Id = $"{Id}_{nextId_:0000000}";
			record.Number = CenterRecords.Count + NumberStartCenter;

			CenterRecords.Add(record);
			nextId_++;
		}

		private readonly int NumberStartCenter = 1;
		private readonly int NumberStartTarget = 2;

		/// <summary>
		/// Center records are searched first, so an id present in both lists resolves to the center
		/// record.
		/// </summary>
		public override Record Find(string id)
		{
			var res = CenterRecords.Find(x => x.Id == id);
			if (res != null)
				return res;
			return TargetRecords.Find(x => x.Id == id);
		}

		public override void ClearNode()
		{
			foreach (var rec in CenterRecords)
				rec.Node = "";
			foreach (var targetRec in TargetRecords)
				targetRec.Node = "";
		}

		/// <summary>
		/// Converts centers, targets and every polygon point from oldDatum to newDatum, then moves
		/// the markers and rebuilds all labels.
		/// </summary>
		public override void UpdateDatum(int oldDatum, int newDatum)
		{
			foreach (var rec in CenterRecords)
				ConvertDatum(oldDatum, newDatum, rec);
			foreach (var targetRec in TargetRecords)
				ConvertDatum(oldDatum, newDatum, targetRec);
			foreach (var polygon in Polygons)
				foreach (var pnt in polygon.Pnts)
					ConvertDatum(oldDatum, newDatum, pnt);

			Layer?.MoveMarkers(CenterRecords);
			Layer?.MoveMarkers(TargetRecords);
			Layer?.UpdateAllLabel();
		}

		#endregion
		#region マップ関係

		/// <summary>
		/// Splits a flat point array into polygons at (0, 0) separators. For A, B, (0,0), C, D it
		/// adds [A, B] and [C, D]; leading or repeated separators add nothing, and the last run is
		/// flushed after the loop. Lon and Lat go through double.Parse under the current culture
		/// and throw on non-numeric text.
		/// </summary>
		public void AddPolygon(Pnt[] pnts)
		{
			var points = new List<Pnt>();
			for (int i = 0; i < pnts.Length; i++)
			{
				double lon = double.Parse(pnts[i].Lon);
				double lat = double.Parse(pnts[i].Lat);

				if (lon == 0 && lat == 0)
				{
					if (points.Count > 0)
					{
						Polygons.Add(new Polygon
						{
							Id = $"{Id}_{nextId_:0000000}",
							Pnts = new List<Pnt>(points),
						});
						nextId_++;
						points.Clear();
					}
				}
				else
				{
					points.Add(pnts[i]);
				}
			}
			if (points.Count > 0)
			{
				Polygons.Add(new Polygon
				{
					Id = $"{Id}_{nextId_:0000000}",
					Pnts = new List<Pnt>(points),
				});
				nextId_++;
				points.Clear();
			}
		}

		/// <summary>
		/// Expects at least one center record and adds a marker only for the first;
		/// CenterRecords[0] throws on an empty list.
		/// </summary>
		public override void AddAllMapObjects()
		{
			if (Layer == null) return;
			foreach (var polygon in Polygons)
				Layer.AddPolygon(polygon);
			Layer.AddMarker(CenterRecords[0], CenterLabelSettings.CreateLabelText(CenterRecords[0], true));
			foreach (var rec in TargetRecords)
				Layer.AddMarker(rec, TargetLabelSettings.CreateLabelText(rec));
        }

        /// <summary>
        /// A record counts as a center only if its id is in CenterRecords; anything else is
        /// labelled as a target, and a record that is not a LocRecord reaches CreateLabelText as
        /// null.
        /// </summary>
        public override void UpdateLabelText(Record record)
        {
            if (Layer == null) return;
            if (CenterRecords.Exists(x => x.Id == record.Id))
            {
                Layer.UpdateLabelText(record, CenterLabelSettings.CreateLabelText(record, true));
            }
            else
            {
                Layer.UpdateLabelText(record, TargetLabelSettings.CreateLabelText(record as LocRecord));
            }
        }

        #endregion

        #region 属性

        public override void ClearIconStyle()
        {
			for (int i = 0; i < TargetRecords.Count; ++i)
				TargetRecords[i].IconStyle = null;
			for (int i = 0; i < CenterRecords.Count; ++i)
				CenterRecords[i].IconStyle = null;
		}
		public override void ClearLabelStyle()
		{
			for (int i = 0; i < TargetRecords.Count; ++i)
				TargetRecords[i].LabelStyle = null;
			for (int i = 0; i < CenterRecords.Count; ++i)
				CenterRecords[i].LabelStyle = null;
		}

		#endregion

		#region ビュー操作

		/// <summary>
		/// Refresh makes the default WPF views re-run sort and filter after record values change in
		/// place; ?. skips a missing view.
		/// </summary>
		public override void UpdateView()
		{
			CollectionViewSource.GetDefaultView(CenterRecords)?.Refresh();
			CollectionViewSource.GetDefaultView(TargetRecords)?.Refresh();
		}

		/// <summary>
		/// Rebuilds both selection lists from scratch; a record whose id is not in CenterRecords,
		/// including one in neither list, lands in the target selection.
		/// </summary>
		public override void UpdateSelectedRecord(List<Record> records)
		{
			SelectedTargetRecords.Clear();
			SelectedCenterRecords.Clear();
			foreach (var rec in records)
			{
				if (CenterRecords.Exists(x => x.Id == rec.Id))
				{
					// 中心地点
					SelectedCenterRecords.Add(rec);
				}
				else
				{
					// 目的地
					SelectedTargetRecords.Add(rec);
				}
			}
		}

		#endregion

		public ObservableCollection<LocRecord> TargetRecords
		{
			get { return this.targetRecords_; }
			set
			{
				this.targetRecords_ = value;
				NotifyPropertyChanged(nameof(TargetRecords));
			}
		}

		public LabelTextSettings TargetLabelSettings { get; set; }

		public List<Record> SelectedTargetRecords
		{
			get { return this.selectedTargetRecords_; }
		}

		public Tuple<double, double> ScrollOffset1 { get => scrollOffset1; set => scrollOffset1 = value; }

		public ObservableCollection<Record> CenterRecords
		{
			get { return this.centerRecords_; }
			set
			{
				this.centerRecords_ = value;
				NotifyPropertyChanged(nameof(CenterRecords));
			}
		}

		public List<Polygon> Polygons { get; set; }

		public CA3Param CaParam { get; set; }

		public COW3Param CowParam { get; set; }

		public NWInfo NwInfo { get; set; }

		public LabelTextSettings CenterLabelSettings { get; set; }

		public List<Record> SelectedCenterRecords
		{
			get { return this.selectedCenterRecords_; }
		}

		public SortDescription TargetSortDescription
		{
			get { return this.targetSortDescription_; }
			set { this.targetSortDescription_ = value; }
		}

		private ObservableCollection<LocRecord> targetRecords_ = new ObservableCollection<LocRecord>();
		private readonly List<Record> selectedTargetRecords_ = new List<Record>();
		private Tuple<double, double> scrollOffset1;
		private ObservableCollection<Record> centerRecords_ = new ObservableCollection<Record>();
		private readonly List<Record> selectedCenterRecords_ = new List<Record>();
		private SortDescription targetSortDescription_;
		/// <summary>
		/// Shared id counter for polygons, centers and targets of this instance; it only grows, so
		/// ids stay unique within the document.
		/// </summary>
		private int nextId_ = 0;
	}
}
