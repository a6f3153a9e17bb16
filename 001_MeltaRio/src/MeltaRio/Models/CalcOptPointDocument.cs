/*
 * Holds a document with two point lists, center records and target records with a load column,
 * plus analysis parameters, network info and polygons, and keeps map markers in step through an
 * optional layer. Load and Save move the whole state through Utilities' zip/JSON helpers as a
 * CalcOptPointExp. Load validates before changing anything, gives every polygon and record a fresh
 * id from the shared nextId_ counter, and converts coordinates when the file's datum differs from
 * the global one. Centers are numbered from 1 and targets from 2. A record's list decides which
 * label settings render it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using MeltaRio.DcService;
using Microsoft.Win32;
using static System.Linq.Enumerable;

namespace MeltaRio.Models
{
	/// <summary>
	/// 配置最適地点分析ドキュメントモデルクラス
	/// </summary>
	internal class CalcOptPointDocument : BaseDocument
	{
		/// <summary>
		/// Column order matches the fixed indexes in CreateCenterRecord; the node code column is
		/// not flagged for display.
		/// </summary>
		public static readonly Header[] CenterHeaders = new Header[]
		{
			new Header()
			{
				Name = "地点名",
				Quote = true,
				ShowLabel = true,
				ShowColumn = true,
			},
			new Header()
			{
				Name = "経度",
				Quote = true,
				ShowColumn = true,
			},
			new Header()
			{
				Name = "緯度",
				Quote = true,
				ShowColumn = true,
			},
			new Header()
			{
				Name = "ノードコード",
				Quote = true,
			},
		};

		/// <summary>
		/// Column order matches the indexes set in the constructor, with the load at position 1.
		/// </summary>
		public static readonly Header[] TargetHeaders = new Header[]
		{
			new Header()
			{
				Name = "地点名",
				Quote = true,
				ShowLabel = true,
				ShowColumn = true,
			},
			new Header()
			{
				Name = "荷量",
				Quote = true,
				ShowColumn = true,
			},
			new Header()
			{
				Name = "経度",
				Quote = true,
				ShowColumn = true,
			},
			new Header()
			{
				Name = "緯度",
				Quote = true,
				ShowColumn = true,
			},
			new Header()
			{
				Name = "ノードコード",
				Quote = true,
			},
		};

		/// <summary>
		/// Static default shared by all documents and also passed to Load's validation; the
		/// constructor clones it so per-document edits leave it untouched.
		/// </summary>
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
			}
		};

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
			}
		};

		public CalcOptPointDocument()
		{
			Polygons = new List<Polygon>();
			NameIndex = 0;
			LoadIndex = 1;
			LonIndex = 2;
			LatIndex = 3;
			NodeIndex = 4;
			// Headers holds the target columns, so CreateRecord builds five-field records.
			Headers.AddRange(TargetHeaders);
			HasHeader = true;
			CenterLabelSettings = DefaultCenterLabelSettings.CreateClone();
			TargetLabelSettings = DefaultTargetLabelSettings.CreateClone();
		}

		///<inheritdoc/>
		public override void Load(string filePath, bool zip)
		{
			var exp = Utilities.ReadZipJson<SerializeData.CalcOptPointExp>(filePath, zip);
			var (result, message) = exp.Validate(DefaultCenterLabelSettings, DefaultTargetLabelSettings);
			if (result == false)
			{
				// The throw happens before any field is assigned, so a failed import leaves the
				// document as it was.
				throw new Exception(String.Concat("インポートデータの検証に失敗しました。(", message, ")"));
			}
			Param = exp.Param;
			NwInfo = exp.NwInfo;

			Name = exp.Name;

			Polygons = exp.Polygons;
			foreach (var poly in Polygons)
			{
				// Ids from the file are replaced with new ones from nextId_; record Numbers are
				// kept as stored.
				poly.Id = String.Format("{0}_{1:0000000}", Id, nextId_++);
			}

			foreach (var record in exp.TargetRecords)
			{
				record.Id = String.Format("{0}_{1:0000000}", Id, nextId_++);
				TargetRecords.Add(record);
				Layer?.AddMarker(record, TargetLabelSettings.CreateLabelText(record));
			}

			foreach (var record in exp.CenterRecords)
			{
				record.Id = String.Format("{0}_{1:0000000}", Id, nextId_++);
				CenterRecords.Add(record);
				Layer?.AddMarker(record, CenterLabelSettings.CreateLabelText(record));
			}

			IconStyle = exp.IconStyle;
			LabelStyle = exp.LabelStyle;
			PolygonStyle = exp.PolygonStyle;

			// Label settings from the file replace the cloned defaults only when present.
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

			// Runs last so every loaded record and polygon point is converted, e.g. a file saved
			// under one datum and opened under another.
			if (Global.Settings.Datum != exp.Datum)
			{
				UpdateDatum(exp.Datum, Global.Settings.Datum);
			}
		}

		///<inheritdoc/>
		public override void Save(string filePath, bool zip)
		{
			// The current global datum is stored so Load can tell whether conversion is needed;
			// Load reads back Name but not Id.
			var exp = new SerializeData.CalcOptPointExp()
			{
				Version = 1,
				DocumentType = (int)SerializeData.DocumentType.CalcOptPoint,
				Param = Param,
				CenterRecords = CenterRecords.ToList(),
				Datum = Global.Settings.Datum,
				Id = Id,
				Name = Name,
				NwInfo = NwInfo,
				Polygons = Polygons,
				TargetRecords = TargetRecords.ToList(),
				IconStyle = IconStyle,
				LabelStyle = LabelStyle,
				PolygonStyle = PolygonStyle,
				CenterLabelSettings = CenterLabelSettings.Settings,
				TargetLabelSettings = TargetLabelSettings.Settings,
			};
			Utilities.WriteZipJson(filePath, exp, zip);
		}

		public ObservableCollection<Record> TargetRecords
		{
			get => targetRecords_;
			set
			{
				targetRecords_ = value;
				NotifyPropertyChanged("TargetRecords");
			}
		}
		public LabelTextSettings TargetLabelSettings { get; set; }

		public List<Record> SelectedTargetRecords
		{
			get => selectedTargetRecords_;
		}
		public Tuple<double, double> ScrollOffset1
		{
			get => scrollOffset1;
			set => scrollOffset1 = value;
		}

		public ObservableCollection<Record> CenterRecords
		{
			get => centerRecords_;
			set
			{
				centerRecords_ = value;
				NotifyPropertyChanged("CenterRecords");
			}
		}

		public List<Polygon> Polygons { get; set; }

		public COPParam Param { get; set; }
		public NWInfo NwInfo { get; set; }

		public LabelTextSettings CenterLabelSettings { get; set; }
		public List<Record> SelectedCenterRecords
		{
			get => selectedCenterRecords_;
		}

		public Record CreateRecord()
		{
			// Indexes follow TargetHeaders, including LoadIndex.
			return new Record()
			{
				LatIndex = LatIndex,
				LonIndex = LonIndex,
				NameIndex = NameIndex,
				NodeIndex = NodeIndex,
				LoadIndex = LoadIndex,
				Fields = Utilities.CreateEmptyStringList(Headers.Count),
			};
		}

		///<inheritdoc/>
		public string AddTargetRecord(Record record)
		{
			record.Id = String.Format("{0}_{1:0000000}", Id, nextId_);
			// Targets start at NumberStartTarget, so the first target gets 2 and the second 3.
			record.Number = targetRecords_.Count + NumberStartTarget;
			targetRecords_.Add(record);

			nextId_++;

			Layer?.AddMarker(record, TargetLabelSettings.CreateLabelText(record));
			return record.Id;
		}

		public Record CreateCenterRecord()
		{
			// Fixed indexes follow CenterHeaders order; center records have no load index.
			return new Record()
			{
				LatIndex = 2,
				LonIndex = 1,
				NameIndex = 0,
				NodeIndex = 3,
				Fields = Utilities.CreateEmptyStringList(CenterHeaders.Length),
			};
		}

		///<inheritdoc/>
		public void AddCenterRecord(Record record)
		{
			record.Id = String.Format("{0}_{1:0000000}", Id, nextId_);
			// No marker is added here, unlike AddTargetRecord.
			record.Number = centerRecords_.Count + NumberStartCenter;
			centerRecords_.Add(record);

			nextId_++;
		}

		///<inheritdoc/>
		public override Record Find(string id)
		{
			// Centers are searched before targets.
			var res = CenterRecords.Find(x => x.Id == id);
			if (res != null)
			{
				return res;
			}
			return TargetRecords.Find(x => x.Id == id);
		}

		///<inheritdoc/>
		public override void ClearNode()
		{
			foreach (var v in CenterRecords)
			{
				v.Node = "";
			}
			foreach (var v in TargetRecords)
			{
				v.Node = "";
			}
		}

		/// <summary>
		/// Splits the point sequence into polygons at separator points, e.g. P1,P2,(0,0),P3,P4
		/// gives [P1,P2] and [P3,P4]; leading or repeated separators produce no empty polygon.
		/// </summary>
		public void AddPolygon(Pnt[] pnts)
		{
			var p = new List<Pnt>();
			for (int i = 0; i < pnts.Length; i++)
			{
				if (Double.TryParse(pnts[i].Lon, out double lon) == false)
				{
					lon = 0.0;
				}
				if (Double.TryParse(pnts[i].Lat, out double lat) == false)
				{
					lat = 0.0;
				}
				// A point whose coordinates both fail to parse also counts as a separator, since
				// failures become 0.
				if (lon == 0 && lat == 0)
				{
					if (p.Count > 0)
					{
						Polygons.Add(
							new Polygon()
							{
								Id = String.Format("{0}_{1:0000000}", Id, nextId_),
								Pnts = new List<Pnt>(p),
							}
						);
						nextId_++;
						p.Clear();
					}
				}
				else
				{
					p.Add(pnts[i]);
				}
			}
			// Points after the last separator form a final polygon.
			if (p.Count > 0)
			{
				Polygons.Add(
					new Polygon()
					{
						Id = String.Format("{0}_{1:0000000}", Id, nextId_),
						Pnts = new List<Pnt>(p),
					}
				);
				nextId_++;
				p.Clear();
			}
		}

		///<inheritdoc/>
		public override void UpdateDatum(int oldDatum, int newDatum)
		{
			foreach (var record in CenterRecords)
			{
				ConvertDatum(oldDatum, newDatum, record);
			}
			foreach (var record in TargetRecords)
			{
				ConvertDatum(oldDatum, newDatum, record);
			}
			// Polygon points are converted too, but only the markers are moved on the layer.
			foreach (var poly in Polygons)
			{
				foreach (var pnt in poly.Pnts)
				{
					ConvertDatum(oldDatum, newDatum, pnt);
				}
			}

			Layer?.MoveMarkers(CenterRecords);
			Layer?.MoveMarkers(TargetRecords);
			Layer?.UpdateAllLabel();
		}

		///<inheritdoc/>
		public override void AddAllMapObjects()
		{
			if (Layer == null)
			{
				return;
			}

			foreach (var x in Polygons)
			{
				Layer.AddPolygon(x);
			}

			// Only the first center record gets a marker, so at least one center record must exist
			// here.
			Layer.AddMarker(CenterRecords[0], CenterLabelSettings.CreateLabelText(CenterRecords[0]));
			foreach (var x in TargetRecords)
			{
				Layer.AddMarker(x, TargetLabelSettings.CreateLabelText(x));
			}
		}

		///<inheritdoc/>
		public override void UpdateLabelText(Record record)
		{
			if (Layer == null)
			{
				return;
			}

			// A record not among the centers is labeled as a target.
			if (CenterRecords.Exists(x => x.Id == record.Id))
			{
				Layer.UpdateLabelText(record, CenterLabelSettings.CreateLabelText(record));
			}
			else
			{
				Layer.UpdateLabelText(record, TargetLabelSettings.CreateLabelText(record));
			}
		}

		///<inheritdoc/>
		public override void ClearIconStyle()
		{
			for (var i = 0; i < TargetRecords.Count; i++)
			{
				TargetRecords[i].IconStyle = null;
			}
			for (var i = 0; i < CenterRecords.Count; i++)
			{
				CenterRecords[i].IconStyle = null;
			}
		}

		///<inheritdoc/>
		public override void ClearLabelStyle()
		{
			for (var i = 0; i < TargetRecords.Count; i++)
			{
				TargetRecords[i].LabelStyle = null;
			}
			for (var i = 0; i < CenterRecords.Count; i++)
			{
				CenterRecords[i].LabelStyle = null;
			}
		}

		///<inheritdoc/>
		public override void UpdateView()
		{
			System.Windows.Data.CollectionViewSource.GetDefaultView(CenterRecords)?.Refresh();
			System.Windows.Data.CollectionViewSource.GetDefaultView(TargetRecords)?.Refresh();
		}

		///<inheritdoc/>
		public override void UpdateSelectedRecord(List<Record> records)
		{
			// Each selected record goes to the center or target selection by membership in
			// CenterRecords.
			SelectedTargetRecords.Clear();
			SelectedCenterRecords.Clear();
			foreach (var record in records)
			{
				if (CenterRecords.Exists(x => x.Id == record.Id))
				{
					SelectedCenterRecords.Add(record);
				}
				else
				{
					SelectedTargetRecords.Add(record);
				}
			}
		}

		private ObservableCollection<Record> targetRecords_ = new ObservableCollection<Record>();

		private readonly List<Record> selectedTargetRecords_ = new List<Record>();

		private Tuple<double, double> scrollOffset1;

		private ObservableCollection<Record> centerRecords_ = new ObservableCollection<Record>();

		private readonly List<Record> selectedCenterRecords_ = new List<Record>();

		public System.ComponentModel.SortDescription TargetSortDescription
		{
			get => targetSortDescription_;
			set => targetSortDescription_ = value;
		}

		private System.ComponentModel.SortDescription targetSortDescription_;

		/// <summary>
		/// Shared by polygons and both record lists, so ids never collide within the document.
		/// </summary>
		private int nextId_;

		private readonly int NumberStartCenter = 1;

		private readonly int NumberStartTarget = 2;
	}
}
