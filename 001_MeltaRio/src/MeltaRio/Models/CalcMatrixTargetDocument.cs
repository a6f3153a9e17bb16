/*
 * Keeps two ordered lists of point records, start records and end records, and mirrors additions,
 * removals, moves and coordinate changes onto an optional map layer. Records come from
 * CreateRecord and are then added or inserted, which stamps an id from the shared nextId_ counter
 * and a display Number equal to list position plus NumberStart. Every method that changes order
 * rewrites Number for the rows that shifted and refreshes their labels. The move methods locate
 * rows by Number, so Number must match list position whenever they run. Start records are labeled
 * through StartLabelSettings and end records through EndLabelSettings, both rebuilt by
 * RestoreStyle.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using MeltaRio.DcService;
using Microsoft.Win32;

namespace MeltaRio.Models
{
	/// <summary>
	/// 調査対象地点情報作成ドキュメントモデルクラス
	/// </summary>
	internal class CalcMatrixTargetDocument : EditableDocument
	{
		/// <summary>
		/// Column order here must match the indexes the constructor assigns: name 0, longitude 1,
		/// latitude 2, node code 3.
		/// </summary>
		public static readonly Header[] ItemHeaders = new Header[]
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
				ShowColumn = true,
			},
			new Header()
			{
				Name = "緯度",
				ShowColumn = true,
			},
			new Header()
			{
				Name = "ノードコード",
				Quote = true,
				ShowColumn = true,
			},
		};

		public CalcMatrixTargetDocument()
		{
			// The indexes and Headers must be set before RestoreStyle, which reads
			// Headers[NameIndex] to name the label field.
			NameIndex = 0;
			LonIndex = 1;
			LatIndex = 2;
			NodeIndex = 3;
			Headers.AddRange(ItemHeaders);
			RestoreStyle();
		}

		/// <summary>
		/// Clears the document-level icon and label styles and gives both lists the same default
		/// label: the point number followed by the name column.
		/// </summary>
		public void RestoreStyle()
		{
			IconStyle = null;
			LabelStyle = null;
			StartLabelSettings = new LabelTextSettings()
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
						Name = Headers[NameIndex].Name,
						Show = true,
					},
				}
			};
			EndLabelSettings = new LabelTextSettings()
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
						Name = Headers[NameIndex].Name,
						Show = true,
					},
				}
			};
		}

		public Record CreateRecord()
		{
			// Fields gets one empty string per header (four here), and the column indexes are
			// copied from the document.
			return new Record()
			{
				LatIndex = LatIndex,
				LonIndex = LonIndex,
				NameIndex = NameIndex,
				NodeIndex = NodeIndex,
				Fields = Utilities.CreateEmptyStringList(Headers.Count),
			};
		}

		///<inheritdoc/>
		public string AddStartRecord(Record record, bool zero)
		{
			// The id joins the document Id and the counter padded to seven digits, e.g. counter 5
			// gives "<Id>_0000005"; the counter is shared with end records, so ids are unique
			// across both lists.
			record.Id = String.Format("{0}_{1:0000000}", Id, nextId_);
			// Number is the count before adding plus NumberStart, so the third record gets 3.
			record.Number = startRecords_.Count + NumberStart;
			startRecords_.Add(record);

			nextId_++;

			// A marker is drawn only when a layer is attached.
			Layer?.AddMarker(record, StartLabelSettings.CreateLabelText(record));
			return record.Id;
		}
		///<inheritdoc/>
		public string InsertStartRecord(int index, Record record, bool zero)
		{
			record.Id = String.Format("{0}_{1:0000000}", Id, nextId_);
			record.Number = index + NumberStart;
			startRecords_.Insert(index, record);

			nextId_++;

			// Every record from the insert point onward moves down one place, e.g. inserting at 1
			// into [A,B,C] numbers A=1, new=2, B=3, C=4.
			for (var i = index; i < StartRecords.Count; i++)
			{
				StartRecords[i].Number = i + NumberStart;
				Layer?.UpdateLabelText(StartRecords[i], StartLabelSettings.CreateLabelText(StartRecords[i]));
			}
			Layer?.AddMarker(record, StartLabelSettings.CreateLabelText(record));
			return record.Id;
		}
		///<inheritdoc/>
		public void AddEndRecord(Record record)
		{
			// Unlike AddStartRecord this returns nothing; the number is count plus 1.
			record.Id = String.Format("{0}_{1:0000000}", Id, nextId_);
			record.Number = endRecords_.Count + 1;
			endRecords_.Add(record);

			nextId_++;

			Layer?.AddMarker(record, EndLabelSettings.CreateLabelText(record));
		}
		///<inheritdoc/>
		public string InsertEndRecord(int index, Record record)
		{
			record.Id = String.Format("{0}_{1:0000000}", Id, nextId_);
			record.Number = index + NumberStart;
			endRecords_.Insert(index, record);

			nextId_++;

			// Records after the insert point are renumbered and relabeled, as in
			// InsertStartRecord.
			for (var i = index; i < EndRecords.Count; i++)
			{
				EndRecords[i].Number = i + NumberStart;
				Layer?.UpdateLabelText(EndRecords[i], EndLabelSettings.CreateLabelText(EndRecords[i]));
			}
			Layer?.AddMarker(record, EndLabelSettings.CreateLabelText(record));
			return record.Id;
		}

		///<inheritdoc/>
		public override bool Remove(Record record)
		{
			// The start list is searched first; the end list only if the record was not there, and
			// false means it was in neither.
			bool r = RemoveStartRecord(record);
			if (r)
			{
				return r;
			}
			return RemoveEndRecord(record);
		}

		///<inheritdoc/>
		public void Clear()
		{
			// nextId_ is not reset, so ids given after a clear never repeat earlier ones.
			StartRecords.Clear();
			EndRecords.Clear();
			Layer?.ClearObject();
		}

		///<inheritdoc/>
		public override Record Find(string id)
		{
			// Start records take precedence; a miss falls through to the end list.
			var r = StartRecords.Find(x => x.Id == id);
			if (r != null)
			{
				return r;
			}
			return EndRecords.Find(x => x.Id == id);
		}

		///<inheritdoc/>
		public void RenumberStartRecord()
		{
			// Rewrites each start record's Number from its position and refreshes its label.
			for (var i = 0; i < StartRecords.Count; i++)
			{
				StartRecords[i].Number = i + NumberStart;
				Layer?.UpdateLabelText(StartRecords[i], StartLabelSettings.CreateLabelText(StartRecords[i]));
			}
		}

		///<inheritdoc/>
		public void RenumberEndRecord()
		{
			for (var i = 0; i < EndRecords.Count; i++)
			{
				EndRecords[i].Number = i + NumberStart;
				Layer?.UpdateLabelText(EndRecords[i], EndLabelSettings.CreateLabelText(EndRecords[i]));
			}
		}

		///<inheritdoc/>
		public override void ClearNode()
		{
			// Only the node code is cleared; no map update is made.
			foreach (var v in StartRecords)
			{
				v.Node = "";
			}
			foreach (var v in EndRecords)
			{
				v.Node = "";
			}
		}

		///<inheritdoc/>
		public override void UpdateDatum(int oldDatum, int newDatum)
		{
			// Coordinates are converted first so that the marker moves and label refresh below use
			// the new values.
			foreach (var record in StartRecords)
			{
				ConvertDatum(oldDatum, newDatum, record);
			}
			foreach (var record in EndRecords)
			{
				ConvertDatum(oldDatum, newDatum, record);
			}

			Layer?.MoveMarkers(StartRecords);
			Layer?.MoveMarkers(EndRecords);
			Layer?.UpdateAllLabel();
		}

		///<inheritdoc/>
		public override void AddAllMapObjects()
		{
			// Without a layer there is nothing to draw, so the call does nothing.
			if (Layer == null)
			{
				return;
			}

			foreach (var x in StartRecords)
			{
				Layer.AddMarker(x, StartLabelSettings.CreateLabelText(x));
			}
			foreach (var x in EndRecords)
			{
				Layer.AddMarker(x, EndLabelSettings.CreateLabelText(x));
			}
		}

		///<inheritdoc/>
		public override void UpdateLabelText(Record record)
		{
			if (Layer == null)
			{
				return;
			}

			// A record not found among start records is labeled as an end record.
			if (StartRecords.Exists(x => x.Id == record.Id))
			{
				Layer.UpdateLabelText(record, StartLabelSettings.CreateLabelText(record));
			}
			else
			{
				Layer.UpdateLabelText(record, EndLabelSettings.CreateLabelText(record));
			}
		}

		///<inheritdoc/>
		public override void ClearIconStyle()
		{
			// Only per-record overrides are cleared; the document-level IconStyle stays.
			for (var i = 0; i < StartRecords.Count; i++)
			{
				StartRecords[i].IconStyle = null;
			}
			for (var i = 0; i < EndRecords.Count; i++)
			{
				EndRecords[i].IconStyle = null;
			}
		}

		///<inheritdoc/>
		public override void ClearLabelStyle()
		{
			for (var i = 0; i < StartRecords.Count; i++)
			{
				StartRecords[i].LabelStyle = null;
			}
			for (var i = 0; i < EndRecords.Count; i++)
			{
				EndRecords[i].LabelStyle = null;
			}
		}

		///<inheritdoc/>
		public override void SetLonLat(string id, LonLat lonLat)
		{
			// settings remembers which list matched; if the id is in neither, nothing changes.
			Record record = null;
			LabelTextSettings settings = null;

			var tmp = StartRecords.Find(x => x.Id == id);
			if (tmp != null)
			{
				record = tmp;
				settings = StartLabelSettings;
			}
			else
			{
				tmp = EndRecords.Find(x => x.Id == id);
				if (tmp != null)
				{
					record = tmp;
					settings = EndLabelSettings;
				}
			}

			if (record != null)
			{
				//座標を変更するのでノード番号、ジオレベル、住所は削除
				record.Lon = lonLat.Lon.ToString("0.000000");
				record.Lat = lonLat.Lat.ToString("0.000000");
				record.Node = "";
				record.GeoLevel = "";
				record.ResultAddress = "";

				// The marker moves only when the record reports usable coordinates.
				if (Layer != null && record.HasLonLat)
				{
					Layer.MoveMarker(record, settings.CreateLabelText(record));
					// The label is refreshed again only when it shows longitude, latitude or node,
					// since those values just changed.
					if (settings.ShowLonLatNode)
					{
						Layer.UpdateLabelText(record, settings.CreateLabelText(record));
					}
				}
			}
		}

		///<inheritdoc/>
		public override void UpdateView()
		{
			// Refreshing the default WPF collection views makes bound views re-apply sorting and
			// filtering.
			System.Windows.Data.CollectionViewSource.GetDefaultView(StartRecords)?.Refresh();
			System.Windows.Data.CollectionViewSource.GetDefaultView(EndRecords)?.Refresh();
		}

		///<inheritdoc/>
		public override void UpdateSelectedRecord(List<Record> selectedRecords)
		{
			// Every selected record is stored as a start selection, whichever list it is in.
			SelectedStartRecords.Clear();
			SelectedStartRecords.AddRange(selectedRecords);
		}

		///<inheritdoc/>
		public override void MoveUp(List<Record> records)
		{
			// Expects records in ascending Number, all from the same list as records[0], with
			// Numbers matching positions.
			if (records.Count > 0)
			{
				var row = StartRecords;
				var settings = StartLabelSettings;
				if (!StartRecords.Exists(x => x.Id == records[0].Id))
				{
					row = EndRecords;
					settings = EndLabelSettings;
				}

				// The target slot is one above the first record, clamped at 0, e.g. moving C,D
				// (numbers 3,4) in [A,B,C,D] gives index 1.
				var index = Math.Max(0, records[0].Number - 1 - (NumberStart - 1) - 1);
				for (var i = 0; i < records.Count; i++)
				{
					// The old Number still gives the current position because renumbering waits
					// until after the loop; the example ends as [A,C,D,B].
					row.RemoveAt(records[i].Number - 1 - (NumberStart - 1));
					row.Insert(index + i, records[i]);
				}
				// Positions changed, so every Number and label in the list is rewritten.
				for (var i = 0; i < row.Count; i++)
				{
					row[i].Number = i + NumberStart;
					Layer?.UpdateLabelText(row[i], settings.CreateLabelText(row[i]));
				}
			}
		}

		///<inheritdoc/>
		public override void MoveDown(List<Record> records)
		{
			if (records.Count > 0)
			{
				var row = StartRecords;
				var settings = StartLabelSettings;
				if (!StartRecords.Exists(x => x.Id == records[0].Id))
				{
					row = EndRecords;
					settings = EndLabelSettings;
				}

				// The block's last slot is one below the last record, capped at the final
				// position, e.g. moving A,B (numbers 1,2) in [A,B,C,D] gives index 2.
				var index = Math.Min(row.Count - 1, records[records.Count - 1].Number - (NumberStart - 1));
				// Working from the last record backward keeps earlier records' old Numbers valid;
				// the example ends as [C,A,B,D].
				for (var i = records.Count - 1; i >= 0; i--)
				{
					row.RemoveAt(records[i].Number - 1 - (NumberStart - 1));
					row.Insert(index - ((records.Count - 1) - i), records[i]);
				}
				for (var i = 0; i < row.Count; i++)
				{
					row[i].Number = i + NumberStart;
					Layer?.UpdateLabelText(row[i], settings.CreateLabelText(row[i]));
				}
			}
		}

		///<inheritdoc/>
		public override void Move(int index, List<Record> records)
		{
			if (records.Count > 0)
			{
				var row = StartRecords;
				var settings = StartLabelSettings;
				if (!StartRecords.Exists(x => x.Id == records[0].Id))
				{
					row = EndRecords;
					settings = EndLabelSettings;
				}

				// The drop position is clamped into the list, so -3 becomes 0 and any value past
				// the end becomes the last position.
				var i = Math.Min(row.Count - 1, Math.Max(0, index));
				var ups = new List<Record>();
				var downs = new List<Record>();
				var overlap = false;
				// Records already at the drop position stay put and set overlap; those below it
				// move up and those above it move down.
				foreach (var record in records)
				{
					if (i == record.Number - NumberStart)
					{
						overlap = true;
						continue;
					}
					else if (i < record.Number - NumberStart)
					{
						ups.Add(record);
					}
					else
					{
						downs.Add(record);
					}
				}

				// If a moved record already sits at the drop position, the records from above stop
				// just before it.
				var aIndex = overlap ? i - 1 : i;
				// Example: [A,B,C,D,E], index 2, moving A and E; A is removed from 0 and inserted
				// at 2, giving [B,C,A,D,E].
				for (var j = downs.Count - 1; j >= 0; j--)
				{
					row.RemoveAt(downs[j].Number - 1 - (NumberStart - 1));
					row.Insert(aIndex - ((downs.Count - 1) - j), downs[j]);
				}
				// Renumbering between the passes lets the second pass find records by their
				// current Numbers.
				for (var j = 0; j < row.Count; j++)
				{
					row[j].Number = j + NumberStart;
				}

				// Records from below go right after the drop position when something already
				// occupies it; the example continues with E inserted at 3, giving [B,C,A,E,D].
				var bIndex = overlap || downs.Count > 0 ? i + 1 : i;
				for (var j = 0; j < ups.Count; j++)
				{
					row.RemoveAt(ups[j].Number - 1 - (NumberStart - 1));
					row.Insert(bIndex + j, ups[j]);
				}
				for (var j = 0; j < row.Count; j++)
				{
					row[j].Number = j + NumberStart;
					Layer?.UpdateLabelText(row[j], settings.CreateLabelText(row[j]));
				}
			}
		}

		/// <summary>
		/// Replacing the collection raises a change notification but does not rebuild map markers.
		/// </summary>
		public ObservableCollection<Record> StartRecords
		{
			get => startRecords_;
			set
			{
				startRecords_ = value;
				NotifyPropertyChanged("StartRecords");
			}
		}

		public LabelTextSettings StartLabelSettings { get; set; }

		/// <summary>
		/// Filled by UpdateSelectedRecord.
		/// </summary>
		public List<Record> SelectedStartRecords
		{
			get => selectedStartRecords_;
		}

		public ObservableCollection<Record> EndRecords
		{
			get => endRecords_;
			set
			{
				endRecords_ = value;
				NotifyPropertyChanged("EndRecords");
			}
		}

		public LabelTextSettings EndLabelSettings { get; set; }

		/// <summary>
		/// Returns true when the record was found; later rows are renumbered, its marker removed
		/// and the shifted labels refreshed, e.g. removing B from [A,B,C] leaves C numbered 2.
		/// </summary>
		private bool RemoveStartRecord(Record record)
		{
			var r = false;
			var index = StartRecords.FindIndex(x => x.Id == record.Id);
			if (index >= 0)
			{
				StartRecords.RemoveAt(index);
				for (var i = index; i < StartRecords.Count; i++)
				{
					StartRecords[i].Number = i + NumberStart;
				}
				if (Layer != null)
				{
					Layer.RemoveObject(record.Id);
					for (var i = index; i < StartRecords.Count; i++)
					{
						Layer.UpdateLabelText(StartRecords[i], StartLabelSettings.CreateLabelText(StartRecords[i]));
					}
				}
				r = true;
			}
			return r;
		}

		/// <summary>
		/// Same steps as RemoveStartRecord for the end list, numbering from 1.
		/// </summary>
		private bool RemoveEndRecord(Record record)
		{
			var r = false;
			var index = EndRecords.FindIndex(x => x.Id == record.Id);
			if (index >= 0)
			{
				EndRecords.RemoveAt(index);
				for (var i = index; i < EndRecords.Count; i++)
				{
					EndRecords[i].Number = i + 1;
				}
				if (Layer != null)
				{
					Layer.RemoveObject(record.Id);
					for (var i = index; i < EndRecords.Count; i++)
					{
						Layer.UpdateLabelText(EndRecords[i], EndLabelSettings.CreateLabelText(EndRecords[i]));
					}
				}
				r = true;
			}
			return r;
		}

		private ObservableCollection<Record> startRecords_ = new ObservableCollection<Record>();

		private readonly List<Record> selectedStartRecords_ = new List<Record>();

		private ObservableCollection<Record> endRecords_ = new ObservableCollection<Record>();

		/// <summary>
		/// Never decremented, so ids stay unique within one document instance.
		/// </summary>
		private int nextId_;

		private readonly int NumberStart = 1;
	}
}
