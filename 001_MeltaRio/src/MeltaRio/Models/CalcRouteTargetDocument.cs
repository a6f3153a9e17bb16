/*
 * Holds the ordered location records for a route calculation, each with a generated Id and a
 * Number that tracks its position from NumberStart, and keeps an optional map Layer in step with
 * markers and labels. New records come from CreateLocRecord, are filled by the caller and then
 * added or inserted, which sets Id and Number and places a marker. Removing, renumbering and every
 * move method recompute Numbers from positions and refresh labels, since the default label
 * settings show the Number. The move methods locate each record through its Number, so those
 * Numbers must be current on entry. All map work is skipped while Layer is null.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Data;

namespace MeltaRio.Models
{
    class CalcRouteTargetDocument : EditableDocument
    {
        private ObservableCollection<Record> locRecords_ = new ObservableCollection<Record>();
        private readonly List<Record> selectedLocRecords_ = new List<Record>();

        /// <summary>
        /// Source of the counter in each record Id; only incremented, so Ids do not repeat within
        /// this document, even after Remove or Clear.
        /// </summary>
        private int nextId_;
        /// <summary>
        /// Number of the first record; Number - 1 - (NumberStart - 1) throughout reduces to Number
        /// - NumberStart, the zero-based position.
        /// </summary>
        private readonly int NumberStart = 1;
        /// <summary>
        /// Field order of every record; the index values set in the constructor depend on it.
        /// </summary>
        public static readonly Header[] ItemHeaders = new Header[]
        {
            new Header() {Name =  "地点名", Quote = true, ShowLabel = true, ShowColumn = true},
            new Header() {Name =  "経度", ShowColumn = true},
            new Header() {Name =  "緯度", ShowColumn = true},
            new Header() { Name = "ノードコード", Quote = true, ShowColumn = true},
        };

        /// <summary>
        /// Setting a new collection notifies bindings only; existing markers on Layer are not
        /// rebuilt.
        /// </summary>
        public ObservableCollection<Record> LocRecords
        {
            get => locRecords_;
            set
            {
                locRecords_ = value;
                NotifyPropertyChanged(nameof(LocRecords));
            }
        }

        public LabelTextSettings LocLabelSettings { get; set; }


        /// <summary>
        /// Exposes one list kept for the document's lifetime; UpdateSelectedRecord replaces its
        /// contents, not the list.
        /// </summary>
        public List<Record> SelectedLocRecords => selectedLocRecords_;

        public CalcRouteTargetDocument()
        {
            NameIndex = 0;
            LonIndex = 1;
            LatIndex = 2;
            NodeIndex = 3;
            // Headers must be in place before RestoreStyle, which captions a label field with
            // Headers[NameIndex].
            Headers.AddRange(ItemHeaders);
            RestoreStyle();
        }
        /// <summary>
        /// Clears document-wide icon and label styles and resets label settings to two shown
        /// fields: the Number, then the name field under the header at NameIndex.
        /// </summary>
        public void RestoreStyle()
        {
            IconStyle = null;
            LabelStyle = null;
            LocLabelSettings = new LabelTextSettings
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
        /// Builds an empty record whose Fields hold one empty string per header, matching the index
        /// properties it sets; nothing is added to the list or map.
        /// </summary>
        public Record CreateLocRecord()
        {
            return new Record
            {
                LatIndex = LatIndex,
                LonIndex = LonIndex,
                NameIndex = NameIndex,
                NodeIndex = NodeIndex,
                Fields = Utilities.CreateEmptyStringList(Headers.Count)
            };
        }
        public string AddLocRecord(Record record)
        {
            // Id joins the document Id and the counter padded to seven digits, e.g. counter 5
            // gives the suffix _0000005.
            record.Id = $"{Id}_{nextId_:0000000}";
            // Appending gives the count before the add plus NumberStart, e.g. an empty list gives
            // Number 1.
            record.Number = locRecords_.Count + NumberStart;
            locRecords_.Add(record);
            ++nextId_;

            Layer?.AddMarker(record, LocLabelSettings.CreateLabelText(record));
            return record.Id;
        }

        /// <summary>
        /// Zero-based index in the range 0 to Count; outside it Insert throws.
        /// </summary>
        public string InsertLocRecord(int index, Record record, bool useGeoInfo)
        {
            record.Id = $"{Id}_{nextId_:0000000}";
            record.Number = index + NumberStart;
            locRecords_.Insert(index, record);
            ++nextId_;

            // Every record from index on has moved down one place, so its Number and label text
            // are rebuilt before the new marker is added.
            for (int i = index; i < LocRecords.Count; ++i)
            {
                LocRecords[i].Number = i + NumberStart;
                Layer?.UpdateLabelText(LocRecords[i], LocLabelSettings.CreateLabelText(LocRecords[i]));
            }

            Layer?.AddMarker(record, LocLabelSettings.CreateLabelText(record));

            return record.Id;
        }
        /// <summary>
        /// Looks the record up by Id; a record with no match leaves the list unchanged and returns
        /// false.
        /// </summary>
        public override bool Remove(Record record)
        {
            bool removed = false;
            var target = LocRecords.FindIndex(x => x.Id == record.Id);
            if (target >= 0)
            {
                LocRecords.RemoveAt(target);
                // Records before the removed one keep their Numbers; only the ones that moved up
                // are renumbered.
                for (int i = target; i < LocRecords.Count; ++i)
                {
                    LocRecords[i].Number = i + NumberStart;
                }
                if (Layer != null)
                {
                    Layer.RemoveObject(record.Id);

                    for (int i = target; i < LocRecords.Count; ++i)
                    {
                        Layer.UpdateLabelText(LocRecords[i], LocLabelSettings.CreateLabelText(LocRecords[i]));
                    }
                }
                removed = true;
            }

            return removed;
        }
        /// <summary>
        /// Empties the list and the layer but keeps nextId_, so new records still get Ids unused
        /// before in this document.
        /// </summary>
        public void Clear()
        {
            LocRecords.Clear();
            Layer?.ClearObject();
        }
        public override Record Find(string id)
        {
            return LocRecords.Find(x => x.Id == id);
        }
        /// <summary>
        /// Renumbers every record from its position and rebuilds every label, e.g. after the
        /// collection was reordered outside these methods.
        /// </summary>
        public void RenumberLocRecord()
        {
            for (int i = 0; i < LocRecords.Count; ++i)
            {
                LocRecords[i].Number = i + NumberStart;
                Layer?.UpdateLabelText(LocRecords[i], LocLabelSettings.CreateLabelText(LocRecords[i]));
            }
        }
        /// <summary>
        /// Sets Node to an empty string on every record and leaves labels on the map as they were.
        /// </summary>
        public override void ClearNode()
        {
            foreach (var target in LocRecords)
            {
                target.Node = "";
            }
        }
        /// <summary>
        /// The map is touched only if a layer exists.
        /// </summary>
        public override void UpdateDatum(int oldDatum, int newDatum)
        {
            // Each record's coordinates are converted in place before one MoveMarkers call
            // repositions them all.
            foreach (var target in LocRecords)
            {
                ConvertDatum(oldDatum, newDatum, target);
            }

            Layer?.MoveMarkers(LocRecords);
            Layer?.UpdateAllLabel();
        }

        /// <summary>
        /// Places a marker for every record now in the list, e.g. after a Layer is attached to a
        /// document that already has records.
        /// </summary>
        public override void AddAllMapObjects()
        {
            if (Layer == null)
                return;

            foreach (var target in LocRecords)
            {
                Layer.AddMarker(target, LocLabelSettings.CreateLabelText(target));
            }
        }
        public override void UpdateLabelText(Record record)
        {
            if (Layer == null)
                return;

            Layer.UpdateLabelText(record, LocLabelSettings.CreateLabelText(record));
        }
        public override void ClearIconStyle()
        {
            for (int i = 0; i < LocRecords.Count; ++i)
            {
                LocRecords[i].IconStyle = null;
            }
        }

        public override void ClearLabelStyle()
        {
            for (int i = 0; i < LocRecords.Count; ++i)
            {
                LocRecords[i].LabelStyle = null;
            }
        }

        /// <summary>
        /// Sets coordinates on the record with the given Id; nothing happens when no record has it.
        /// </summary>
        public override void SetLonLat(string id, LonLat lonLat)
        {
            var target = Find(id);
            var labelSetting = LocLabelSettings;
            if (target != null)
            {
                // Stored as text with six decimals, e.g. 35.68 becomes 35.680000.
                target.Lon = lonLat.Lon.ToString("0.000000");
                target.Lat = lonLat.Lat.ToString("0.000000");
                // Node, GeoLevel and ResultAddress are cleared on every coordinate change made
                // here.
                target.Node = "";
                target.GeoLevel = "";
                target.ResultAddress = "";
                // Needs both a Layer and a record for which HasLonLat is true before the marker
                // moves.
                if (Layer != null && target.HasLonLat)
                {
                    Layer.MoveMarker(target, LocLabelSettings.CreateLabelText(target));
                    // The label gets a second refresh only when ShowLonLatNode is set.
                    if (LocLabelSettings.ShowLonLatNode)
                        Layer.UpdateLabelText(target, LocLabelSettings.CreateLabelText(target));
                }
            }
        }

        /// <summary>
        /// Forces controls bound to LocRecords to re-read the items, e.g. when Numbers changed on
        /// existing records.
        /// </summary>
        public override void UpdateView()
        {
            CollectionViewSource.GetDefaultView(LocRecords)?.Refresh();
        }
        /// <summary>
        /// Copies the caller's records, so the document's selection does not follow later edits to
        /// the passed list.
        /// </summary>
        public override void UpdateSelectedRecord(List<Record> selectedRecords)
        {
            SelectedLocRecords.Clear();
            SelectedLocRecords.AddRange(selectedRecords);
        }

        /// <summary>
        /// Shifts the records up one place together; they must be in ascending Number order and
        /// their Numbers must match positions.
        /// </summary>
        public override void MoveUp(List<Record> records)
        {
            if (records.Count > 0)
            {
                // Destination is the index just above the first selected record, e.g. Number 4
                // gives 2; at Number 1 it is 0 and nothing moves.
                int insertIndex = System.Math.Max(0, records[0].Number - 1 - 1 - (NumberStart - 1));
                // Each record is taken out at its original index and placed after the ones already
                // moved. E.g. A B C D with B and D selected: B goes to 0, then D to 1, giving B D
                // A C.
                for (int i = 0; i < records.Count; ++i)
                {
                    LocRecords.RemoveAt(records[i].Number - 1 - (NumberStart - 1));
                    LocRecords.Insert(insertIndex + i, records[i]);
                }

                for (int i = 0; i < LocRecords.Count; ++i)
                {
                    LocRecords[i].Number = i + NumberStart;
                    Layer?.UpdateLabelText(LocRecords[i], LocLabelSettings.CreateLabelText(LocRecords[i]));
                }

            }
        }
        /// <summary>
        /// Shifts the records down one place together, with the same preconditions as MoveUp.
        /// </summary>
        public override void MoveDown(List<Record> records)
        {
            if (records.Count > 0)
            {
                // Destination is the index just below the last selected record, limited to the
                // last index, e.g. last Number 2 in four records gives 2.
                int insertIndex = System.Math.Min(LocRecords.Count - 1, records[records.Count - 1].Number - (NumberStart - 1));
                // Going from last to first keeps the earlier records at their original indexes.
                // E.g. A B C D with A and B selected: B goes to 2, then A to 1, giving C A B D.
                for (int i = records.Count - 1; i >= 0; --i)
                {
                    LocRecords.RemoveAt(records[i].Number - 1 - (NumberStart - 1));
                    LocRecords.Insert(insertIndex - ((records.Count - 1) - i), records[i]);
                }

                for (int i = 0; i < LocRecords.Count; ++i)
                {
                    LocRecords[i].Number = i + NumberStart;
                    Layer?.UpdateLabelText(LocRecords[i], LocLabelSettings.CreateLabelText(LocRecords[i]));
                }
            }
        }
        /// <summary>
        /// Gathers the records at a zero-based index limited to the list bounds; records must be in
        /// ascending Number order with current Numbers.
        /// </summary>
        public override void Move(int index, List<Record> records)
        {
            if (records.Count > 0)
            {
                int insertIndex = System.Math.Min(LocRecords.Count - 1, System.Math.Max(0, index));
                var preRecord = new List<Record>();
                var postRecord = new List<Record>();
                var selfInsert = false;

                // Sorts each record by its position relative to the target: above it into
                // postRecord, below it into preRecord, at it into selfInsert.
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
                // Records from above are placed back to front, ending at insertIndex, or one slot
                // higher when the target record is among those selected.
                var preInsertIndex = selfInsert ? insertIndex - 1 : insertIndex;
                for (int i = postRecord.Count - 1; i >= 0; --i)
                {
                    LocRecords.RemoveAt(postRecord[i].Number - 1 - (NumberStart - 1));
                    LocRecords.Insert(preInsertIndex - ((postRecord.Count - 1) - i), postRecord[i]);
                }
                for (int i = 0; i < LocRecords.Count; ++i)
                {
                    LocRecords[i].Number = i + NumberStart;
                }
                // Records from below follow in order from insertIndex, or from one slot past it
                // when the first pass or a selected target holds that slot. E.g. A B C D E with E
                // selected and index 1: E goes to 1, giving A E B C D.
                var postInsertIndex = (selfInsert || postRecord.Count > 0) ? insertIndex + 1 : insertIndex;
                for (int i = 0; i < preRecord.Count; ++i)
                {
                    LocRecords.RemoveAt(preRecord[i].Number - 1 - (NumberStart - 1));
                    LocRecords.Insert(postInsertIndex + i, preRecord[i]);
                }
                for (int i = 0; i < LocRecords.Count; ++i)
                {
                    LocRecords[i].Number = i + NumberStart;
                    Layer?.UpdateLabelText(LocRecords[i], LocLabelSettings.CreateLabelText(LocRecords[i]));
                }
            }
        }
    }
}
