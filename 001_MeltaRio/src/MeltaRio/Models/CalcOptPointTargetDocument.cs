/*
 * Keeps an ordered list of target point records, each with a generated Id and a Number equal to
 * its position plus NumberStart, and mirrors changes onto an optional map Layer as markers and
 * label text. A caller builds a blank record with CreateTargetRecord, fills its fields, then adds
 * or inserts it; that step assigns the Id and Number and adds the marker. Remove,
 * RenumberTargetRecord and the move methods rewrite Numbers after reordering and rebuild labels,
 * because the default label settings put the Number in each label. The move methods find records
 * by their Number, so Numbers must match positions when they are called. Every map call is skipped
 * when Layer is null.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Data;

namespace MeltaRio.Models
{
    class CalcOptPointTargetDocument:EditableDocument
    {
        private ObservableCollection<Record> targetRecords_ = new ObservableCollection<Record>();
        private readonly List<Record> selectedTargetRecords_ = new List<Record>();

        /// <summary>
        /// Counter for the numeric part of record Ids; it is only ever incremented, never reset or
        /// decremented.
        /// </summary>
        private int nextId_;
        /// <summary>
        /// Offset between a zero-based position and a Number; each Number - 1 - (NumberStart - 1)
        /// below reduces to Number - NumberStart, the record's current index.
        /// </summary>
        private readonly int NumberStart = 1;
        /// <summary>
        /// Column layout of every record here; the index assignments in the constructor must follow
        /// this order.
        /// </summary>
        public static readonly Header[] ItemHeaders = new Header[]
        {
            new Header() {Name =  "地点名", Quote = true, ShowLabel = true, ShowColumn = true},
            new Header() {Name =  "荷量", ShowColumn = true},
            new Header() {Name =  "経度", ShowColumn = true},
            new Header() {Name =  "緯度", ShowColumn = true},
            new Header() { Name = "ノードコード", Quote = true, ShowColumn = true},
        };
        /// <summary>
        /// Replacing the collection raises NotifyPropertyChanged for bindings; markers already on
        /// Layer are left as they are.
        /// </summary>
        public ObservableCollection<Record> TargetRecords
        {
            get => targetRecords_;
            set
            {
                targetRecords_ = value;
                NotifyPropertyChanged(nameof(TargetRecords));
            }
        }

        public LabelTextSettings TargetLabelSettings { get; set; }


        /// <summary>
        /// The same list instance for the document's whole lifetime; UpdateSelectedRecord refills
        /// it in place.
        /// </summary>
        public List<Record> SelectedTargetRecords => selectedTargetRecords_;

        public CalcOptPointTargetDocument()
        {
            NameIndex = 0;
            LoadIndex = 1;
            LonIndex = 2;
            LatIndex = 3;
            NodeIndex = 4;
            Headers.AddRange(ItemHeaders);
            // RestoreStyle reads Headers[NameIndex], so it must run after the headers are added.
            RestoreStyle();
        }
        /// <summary>
        /// Drops the document-wide icon and label styles and rebuilds the label settings: the
        /// record's Number first, then its name field captioned with the header at NameIndex.
        /// </summary>
        public void RestoreStyle()
        {
            IconStyle = null;
            LabelStyle = null;
            TargetLabelSettings = new LabelTextSettings
            {
                Settings =
                {
                    new LabelTextSetting()
                    {
                        FieldType = FieldType.Number,
                        Name = "地点No.",
                        Show = true
                    },
                    new LabelTextSetting()
                    {
                        FieldType = FieldType.Name,
                        Name = Headers[NameIndex].Name,
                        Show = true
                    },
                }
            };
        }
        /// <summary>
        /// Returns a blank record with one empty string per header, so every index set here points
        /// inside Fields; it is not yet in the collection or on the map.
        /// </summary>
        public Record CreateTargetRecord()
        {
            return new Record
            {
                LatIndex = LatIndex,
                LonIndex = LonIndex,
                NameIndex = NameIndex,
                NodeIndex = NodeIndex,
                LoadIndex = LoadIndex,
                Fields = Utilities.CreateEmptyStringList(Headers.Count)
            };
        }
        public string AddTargetRecord(Record record, bool useGeoInfo)
        {
            // Id is the document Id, an underscore and a seven-digit zero-padded counter, e.g.
            // document Id D with nextId_ 12 gives D_0000012.
            record.Id = $"{Id}_{nextId_:0000000}";
            // An appended record takes the next Number, e.g. three existing records give Number 4.
            record.Number = targetRecords_.Count + NumberStart;
            targetRecords_.Add(record);
            ++nextId_;

            Layer?.AddMarker(record, TargetLabelSettings.CreateLabelText(record));
            return record.Id;
        }

        /// <summary>
        /// Index is zero-based and must lie between 0 and Count, or Insert throws.
        /// </summary>
        public string InsertTargetRecord(int index, Record record, bool useGeoInfo)
        {
            record.Id = $"{Id}_{nextId_:0000000}";
            record.Number = index + NumberStart;
            targetRecords_.Insert(index, record);
            ++nextId_;

            // Records from index onward each move down one place, so their Numbers and labels are
            // rewritten; the new record's own marker is added after this loop.
            for (int i = index; i < TargetRecords.Count; ++i)
            {
                TargetRecords[i].Number = i + NumberStart;
                Layer?.UpdateLabelText(TargetRecords[i], TargetLabelSettings.CreateLabelText(TargetRecords[i]));
            }

            Layer?.AddMarker(record, TargetLabelSettings.CreateLabelText(record));

            return record.Id;
        }
        /// <summary>
        /// Matches by Id, not by reference; returns false and changes nothing when no record has
        /// that Id.
        /// </summary>
        public override bool Remove(Record record)
        {
            bool removed = false;
            var target = TargetRecords.FindIndex(x => x.Id == record.Id);
            if (target >= 0)
            {
                TargetRecords.RemoveAt(target);
                // Only records after the removed position change Number; those before it keep
                // theirs.
                for (int i = target; i < TargetRecords.Count; ++i)
                {
                    TargetRecords[i].Number = i + NumberStart;
                }
                if (Layer != null)
                {
                    Layer.RemoveObject(record.Id);

                    for (int i = target; i < TargetRecords.Count; ++i)
                    {
                        Layer.UpdateLabelText(TargetRecords[i], TargetLabelSettings.CreateLabelText(TargetRecords[i]));
                    }
                }
                removed = true;
            }

            return removed;
        }
        /// <summary>
        /// nextId_ is left as is, so records added later get Ids not used before in this document.
        /// </summary>
        public void Clear()
        {
            TargetRecords.Clear();
            Layer?.ClearObject();
        }
        public override Record Find(string id)
        {
            return TargetRecords.Find(x => x.Id == id);
        }
        /// <summary>
        /// Rewrites every Number from its position and refreshes all labels, e.g. after items were
        /// reordered directly on TargetRecords.
        /// </summary>
        public void RenumberTargetRecord()
        {
            for (int i = 0; i < TargetRecords.Count; ++i)
            {
                TargetRecords[i].Number = i + NumberStart;
                Layer?.UpdateLabelText(TargetRecords[i], TargetLabelSettings.CreateLabelText(TargetRecords[i]));
            }
        }
        /// <summary>
        /// Blanks the node code on every record; labels on the map are not refreshed here.
        /// </summary>
        public override void ClearNode()
        {
            foreach (var target in TargetRecords)
            {
                target.Node = "";
            }
        }
        /// <summary>
        /// Like the other map updates, this skips the map when no Layer is attached.
        /// </summary>
        public override void UpdateDatum(int oldDatum, int newDatum)
        {
            // Coordinates are converted in place on each record, then all markers are moved in one
            // call.
            foreach (var target in TargetRecords)
            {
                ConvertDatum(oldDatum, newDatum, target);
            }

            Layer?.MoveMarkers(TargetRecords);
            Layer?.UpdateAllLabel();
        }

        /// <summary>
        /// Creates one marker per current record, e.g. when a Layer is attached after records
        /// already exist.
        /// </summary>
        public override void AddAllMapObjects()
        {
            if (Layer == null)
                return;

            foreach (var target in TargetRecords)
            {
                Layer.AddMarker(target, TargetLabelSettings.CreateLabelText(target));
            }
        }
        public override void UpdateLabelText(Record record)
        {
            if (Layer == null)
                return;

            Layer.UpdateLabelText(record, TargetLabelSettings.CreateLabelText(record));
        }
        public override void ClearIconStyle()
        {
            for (int i = 0; i < TargetRecords.Count; ++i)
            {
                TargetRecords[i].IconStyle = null;
            }
        }

        public override void ClearLabelStyle()
        {
            for (int i = 0; i < TargetRecords.Count; ++i)
            {
                TargetRecords[i].LabelStyle = null;
            }
        }

        /// <summary>
        /// Writes new coordinates into the record found by Id; an unknown Id is ignored.
        /// </summary>
        public override void SetLonLat(string id, LonLat lonLat)
        {
            var target = Find(id);
            var labelSetting = TargetLabelSettings;
            if (target != null)
            {
                // Coordinates are stored as strings with six decimal places, e.g. 139.7 becomes
                // 139.700000.
                target.Lon = lonLat.Lon.ToString("0.000000");
                target.Lat = lonLat.Lat.ToString("0.000000");
                // Node, GeoLevel and ResultAddress are emptied whenever coordinates are set
                // through this method.
                target.Node = "";
                target.GeoLevel = "";
                target.ResultAddress = "";
                if (Layer != null && target.HasLonLat)
                {
                    Layer.MoveMarker(target, labelSetting.CreateLabelText(target));
                    // A second label refresh is made only when ShowLonLatNode is set.
                    if (labelSetting.ShowLonLatNode)
                        Layer.UpdateLabelText(target, labelSetting.CreateLabelText(target));
                }
            }
        }
        /// <summary>
        /// Makes bound views re-read the items, e.g. after Numbers were changed in place on
        /// existing records.
        /// </summary>
        public override void UpdateView()
        {
            CollectionViewSource.GetDefaultView(TargetRecords)?.Refresh();
        }
        /// <summary>
        /// Copies the given records into the document's own list, so later changes to the caller's
        /// list do not reach it.
        /// </summary>
        public override void UpdateSelectedRecord(List<Record> selectedRecords)
        {
            SelectedTargetRecords.Clear();
            SelectedTargetRecords.AddRange(selectedRecords);
        }

        /// <summary>
        /// Moves the records one place up as a block; they must be sorted by ascending Number, with
        /// each Number matching its position.
        /// </summary>
        public override void MoveUp(List<Record> records)
        {
            if (records.Count > 0)
            {
                // Target is the slot just above the first selected record, e.g. Number 3 gives
                // index 1; a first record already at Number 1 gives 0 and stays.
                int insertIndex = System.Math.Max(0, records[0].Number - 1 - 1 - (NumberStart - 1));
                // Ascending order keeps each original Number valid, since every earlier move only
                // shifts items before it. E.g. A B C D E with C and D selected: C goes to 1, D to
                // 2, giving A C D B E; selected records that are not adjacent end up grouped.
                for (int i = 0; i < records.Count; ++i)
                {
                    TargetRecords.RemoveAt(records[i].Number - 1 - (NumberStart - 1));
                    TargetRecords.Insert(insertIndex + i, records[i]);
                }

                for (int i = 0; i < TargetRecords.Count; ++i)
                {
                    TargetRecords[i].Number = i + NumberStart;
                    Layer?.UpdateLabelText(TargetRecords[i], TargetLabelSettings.CreateLabelText(TargetRecords[i]));
                }

            }
        }
        /// <summary>
        /// Moves the records one place down as a block, with the same preconditions as MoveUp.
        /// </summary>
        public override void MoveDown(List<Record> records)
        {
            if (records.Count > 0)
            {
                // Target is the slot of the record right after the last selected one, clamped to
                // the last index, e.g. last Number 3 gives 3; a last record already at the bottom
                // stays.
                int insertIndex = System.Math.Min(TargetRecords.Count - 1, records[records.Count - 1].Number - (NumberStart - 1));
                // Walking back from the last record keeps each original Number valid. E.g. A B C D
                // E with B and C selected: C goes to 3, then B to 2, giving A D B C E.
                for (int i = records.Count - 1; i >= 0; --i)
                {
                    TargetRecords.RemoveAt(records[i].Number - 1 - (NumberStart - 1));
                    TargetRecords.Insert(insertIndex - ((records.Count - 1) - i), records[i]);
                }

                for (int i = 0; i < TargetRecords.Count; ++i)
                {
                    TargetRecords[i].Number = i + NumberStart;
                    Layer?.UpdateLabelText(TargetRecords[i], TargetLabelSettings.CreateLabelText(TargetRecords[i]));
                }
            }
        }
        /// <summary>
        /// Places the records around a zero-based index clamped into the list; records must be in
        /// ascending Number order with Numbers matching positions.
        /// </summary>
        public override void Move(int index, List<Record> records)
        {
            if (records.Count > 0)
            {
                int insertIndex = System.Math.Min(TargetRecords.Count - 1, System.Math.Max(0, index));
                var preRecord = new List<Record>();
                var postRecord = new List<Record>();
                var selfInsert = false;

                // Records above the target go to postRecord and records below it to preRecord; one
                // already at the target only sets selfInsert and is not moved.
                foreach (var r in records)
                {
                    if (insertIndex == r.Number - NumberStart)
                    {
                        selfInsert = true;
                    }
                    else if (insertIndex < r.Number - NumberStart)
                    {
                        preRecord.Add(r);
                    }
                    else
                    {
                        postRecord.Add(r);
                    }
                }
                // Records from above are moved back to front so the last one ends at insertIndex,
                // or one slot higher when the target record is itself selected.
                var preInsertIndex = selfInsert ? insertIndex - 1 : insertIndex;
                for (int i = postRecord.Count - 1; i >= 0; --i)
                {
                    TargetRecords.RemoveAt(postRecord[i].Number - 1 - (NumberStart - 1));
                    TargetRecords.Insert(preInsertIndex - ((postRecord.Count - 1) - i), postRecord[i]);
                }
                for (int i = 0; i < TargetRecords.Count; ++i)
                {
                    TargetRecords[i].Number = i + NumberStart;
                }
                // Records from below go in ascending order starting at insertIndex, or one slot
                // later when the first pass or a selected target already holds insertIndex. E.g. A
                // B C D E F, B and E selected, index 3: B moves to 3 giving A C D B E F, then E
                // goes to 4, so B and E follow D.
                var postInsertIndex = (selfInsert || postRecord.Count > 0) ? insertIndex + 1 : insertIndex;
                for (int i = 0; i < preRecord.Count; ++i)
                {
                    TargetRecords.RemoveAt(preRecord[i].Number - 1 - (NumberStart - 1));
                    TargetRecords.Insert(postInsertIndex + i, preRecord[i]);
                }
                for (int i = 0; i < TargetRecords.Count; ++i)
                {
                    TargetRecords[i].Number = i + NumberStart;
                    Layer?.UpdateLabelText(TargetRecords[i], TargetLabelSettings.CreateLabelText(TargetRecords[i]));
                }
            }
        }

    }
}
