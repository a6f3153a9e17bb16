/*
 * Keeps the state of a circle calculation document: center records, target records holding
 * straight-line distance columns, at most one polygon, label settings and CcParam. Load reads a
 * CalcCircleExp, validates it, gives the polygon and every record a fresh id from nextId_ and,
 * with a Layer attached, adds markers; Save writes the same data back tagged with the current
 * global datum. New records go through the Create/Add pairs, which share the counter, and a datum
 * change converts all coordinates before markers and labels are refreshed.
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
    class CalcCircleDocument : BaseDocument
	{
		public CalcCircleDocument()
		{
			NameIndex = 0;
			LonIndex = 3;
			// Indices point into the six TargetHeaders: 0 is the name, and 3, 4 and 5 are the last
			// three columns.
			LatIndex = 4;
			NodeIndex = 5;
			Headers.AddRange(TargetHeaders);
			HasHeader = true;

			// These instances get their Settings cleared and refilled by Load, which is why they
			// are built with CreateClone.
			CenterLabelSettings = DefaultCenterLabelSettings.CreateClone();
			TargetLabelSettings = DefaultTargetLabelSettings.CreateClone();
		}
		/// <summary>
		/// Static initializers run top to bottom, so these arrays must stay above the default label
		/// settings that index into them.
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
			new Header() { Name = "直線距離(m)", Quote = true },
			new Header() { Name = "直線距離(km)", Quote = true, ShowLabel = true, ShowColumn = true },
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
		/// Names come from TargetHeaders by position 0 to 2; by default Number, Name and the km
		/// distance show, the metre distance does not.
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
					FieldType = FieldType.DistMeter,
					Name = TargetHeaders[1].Name,
					Show = false,
				},
				new LabelTextSetting()
				{
					FieldType = FieldType.DistKilo,
					Name = TargetHeaders[2].Name,
					Show = true,
				},
			},
		};

		/// <summary>
		/// Throws before any state changes if validation fails. The polygon is optional: a null one
		/// takes no id, so on an empty document the first center id ends in 0000001 with a polygon
		/// and 0000000 without.
		/// </summary>
		public override void Load(string filePath, bool zip)
		{
			var exp = Utilities.ReadZipJson<CalcCircleExp>(filePath, zip);
			(var result, string message) = exp.Validate(DefaultCenterLabelSettings, DefaultTargetLabelSettings);
			if (!result)
				throw new Exception($"インポートデータの検証に失敗しました。({message})");
			CcParam = exp.CcParam;
			this.Name = exp.Name;
			Polygon = exp.Polygon;
			if (Polygon != null)
			{
				Polygon.Id = $"{Id}_{nextId_:0000000}";
				nextId_++;
			}
			foreach (var rec in exp.CenterRecords)
			{
				rec.Id = $"{Id}_{nextId_:0000000}";
				nextId_++;
				CenterRecords.Add(rec);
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
			// A null list in the file keeps the defaults; a non-null one replaces them entirely.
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
			// Conversion runs after every record is added, so the markers just created are moved
			// as well.
			if (Global.Settings.Datum != exp.Datum)
			{
				this.UpdateDatum(exp.Datum, Global.Settings.Datum);
			}
		}

		/// <summary>
		/// The datum written is the current global one, the datum the in-memory coordinates are in.
		/// </summary>
		public override void Save(string filePath, bool zip)
		{
			var exp = new CalcCircleExp
			{
				Version = 1,
				DocumentType = (int)DocumentType.CalcCircle,
				CcParam = CcParam,
				CenterRecords = CenterRecords.ToList(),
				Datum = Global.Settings.Datum,
				Id = Id,
				Name = Name,
				Polygon = Polygon,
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
		/// Fields are sized by Headers.Count, six after construction; the id and number come from
		/// AddTargetRecord.
		/// </summary>
		public DistRecord CreateTargetRecord()
		{
			var rec = new DistRecord
			{
				Fields = Utilities.CreateEmptyStringList(Headers.Count),
			};
			return rec;
		}

		/// <summary>
		/// Id "B" with nextId_ 7 gives "B_0000007". Numbers start at 2, after the center's 1: with
		/// three targets already present the next gets 5.
		/// </summary>
		public string AddTargetRecord(DistRecord record)
		{
			record.Id = $"{Id}_{nextId_:0000000}";
			record.Number = targetRecords_.Count + NumberStartTarget;
			targetRecords_.Add(record);
			nextId_++;
			this.Layer?.AddMarker(record, TargetLabelSettings.CreateLabelText(record));

			return record.Id;
		}

		/// <summary>
		/// Uses the four-column CenterHeaders layout, so its indices differ from the document's
		/// target indices.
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
		/// No marker is added here, unlike AddTargetRecord.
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
		/// Centers are searched first, so an id in both lists resolves to the center.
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
		/// The polygon is optional, so its points are converted only when one is set.
		/// </summary>
		public override void UpdateDatum(int oldDatum, int newDatum)
		{
			foreach (var rec in CenterRecords)
				ConvertDatum(oldDatum, newDatum, rec);
			foreach (var targetRec in TargetRecords)
				ConvertDatum(oldDatum, newDatum, targetRec);
			if (Polygon != null)
			{
				foreach (var pnt in Polygon.Pnts)
					ConvertDatum(oldDatum, newDatum, pnt);
			}

			Layer?.MoveMarkers(CenterRecords);
			Layer?.MoveMarkers(TargetRecords);
			Layer?.UpdateAllLabel();
		}

		#endregion
		#region マップ関係

		/// <summary>
		/// Builds a single polygon from tuples, Item1 as longitude and Item2 as latitude, written
		/// with ToString under the current culture. It replaces any existing Polygon and takes one
		/// id; a null or empty list leaves Polygon and the counter unchanged.
		/// </summary>
		public void AddPolygon(List<Tuple<double, double>> points)
		{
			// 緯度経度が指定されていない場合は何もしない
			if (points == null || points.Count == 0) return;

			var polygon = new Polygon
			{
				Id = $"{Id}_{nextId_:0000000}",
			};
			foreach (var point in points)
			{
				polygon.Pnts.Add(new Pnt
				{
					Lon = point.Item1.ToString(),
					Lat = point.Item2.ToString(),
				});
			}
			Polygon = polygon;
			nextId_++;
		}

		/// <summary>
		/// Needs at least one center record and adds a marker only for the first; Polygon is passed
		/// to the layer whether or not one is set.
		/// </summary>
		public override void AddAllMapObjects()
		{
			if (Layer == null) return;
			Layer.AddPolygon(Polygon);
			Layer.AddMarker(CenterRecords[0], CenterLabelSettings.CreateLabelText(CenterRecords[0], true));
			foreach (var rec in TargetRecords)
				Layer.AddMarker(rec, TargetLabelSettings.CreateLabelText(rec));
        }

        /// <summary>
        /// Membership in CenterRecords decides the label settings; a record that is not a
        /// DistRecord reaches CreateLabelText as null.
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
                Layer.UpdateLabelText(record, TargetLabelSettings.CreateLabelText(record as DistRecord));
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
		/// Refresh re-runs sort and filter of the default WPF views after in-place edits; ?. skips
		/// a missing view.
		/// </summary>
		public override void UpdateView()
		{
			CollectionViewSource.GetDefaultView(CenterRecords)?.Refresh();
			CollectionViewSource.GetDefaultView(TargetRecords)?.Refresh();
		}

		/// <summary>
		/// Any record whose id is not among the centers, including one in neither list, goes to the
		/// target selection.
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

		public ObservableCollection<DistRecord> TargetRecords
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

		public Polygon Polygon { get; set; }

		public CcParam CcParam { get; set; }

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

		private ObservableCollection<DistRecord> targetRecords_ = new ObservableCollection<DistRecord>();
		private readonly List<Record> selectedTargetRecords_ = new List<Record>();
		private Tuple<double, double> scrollOffset1;
		private ObservableCollection<Record> centerRecords_ = new ObservableCollection<Record>();
		private readonly List<Record> selectedCenterRecords_ = new List<Record>();
		private SortDescription targetSortDescription_;
		/// <summary>
		/// One counter shared by the polygon, centers and targets; it only grows, keeping ids
		/// unique within the document.
		/// </summary>
		private int nextId_ = 0;
	}
}
