/*
 * Manages an editable list of point records. It loads and saves them through a serialized document
 * object, keeps each record's 1-based Number equal to its list position plus one, and gives each
 * record a unique Id from a per-document counter. Every change is mirrored onto an optional map
 * Layer as markers whose label text comes from LabelSettings. Add, Insert, Remove and the Move
 * methods renumber records and, where a layer exists, add, remove or relabel markers so map labels
 * show current numbers. Load must assign column indexes and Headers before view columns are built,
 * and datum conversion runs last on records already added.
 */
using MeltaRio.SerializeData;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text.Json.Serialization;
using System.Windows.Data;

namespace MeltaRio.Models
{
    /// <summary>
    /// 地点リスト管理データ
    /// </summary>
    internal class LocationDocument : EditableDocument
    {
        /// <summary>
        /// データ検収用ラベル設定項目
        /// </summary>
        public static readonly LabelTextSetting[] Labels = new LabelTextSetting[] {
            new LabelTextSetting() { FieldType = FieldType.Number, Name = "地点No.", Show = true },
            new LabelTextSetting() { FieldType = FieldType.Name, Name = "地点名", Show = true },
            new LabelTextSetting() { FieldType = FieldType.Lon, Name = "経度" },
            new LabelTextSetting() { FieldType = FieldType.Lat, Name = "緯度" },
            new LabelTextSetting() { FieldType = FieldType.Node, Name = "ノードコード" },
        };

        /// <summary>
        /// イニシャライザです。
        /// </summary>
        public LocationDocument()
        {
            // ラベル設定
            this.CreateLabelTextSettings();
        }

        /// <summary>
        /// 読み込みます。
        /// </summary>
        /// <param name="filePath">ファイルパス</param>
        /// <param name="zip">圧縮ファイルかどうかを指定します。</param>
        public override void Load(
            string filePath,
            bool zip)
        {
            // The file is read (unzipped first when zip is true) and validated against the current
            // label settings before any state changes. A failed check throws with the message from
            // the second tuple item and leaves the document untouched.
            LocationDocumentExp locationDocumentExp = Utilities.ReadZipJson<LocationDocumentExp>(filePath, zip);
            var ret = locationDocumentExp.Validate(this.LabelSettings);
            if (!ret.Item1)
            {
                throw new Exception($"インポートデータの検証に失敗しました。({ret.Item2})");
            }
            // Only Name is taken from the file, and the document keeps its own Id. Each loaded
            // record gets a fresh Id from that Id and nextId_, and keeps the Number stored in the
            // file.
            this.Name = locationDocumentExp.Name;
            foreach (Record record in locationDocumentExp.Records)
            {
                record.Id = $"{this.Id}_{this.nextId_:0000000}";
                this.nextId_++;
                this.Records.Add(record);
                // Markers are added while records are read, so a document without a layer only
                // fills the list.
                this.Layer?.AddMarker(record, this.LabelSettings.CreateLabelText(record, false));
            }

            this.IconStyle = locationDocumentExp.IconStyle;
            this.LabelStyle = locationDocumentExp.LabelStyle;
            this.AddressCodeIndex = locationDocumentExp.AddressCodeIndex;
            this.AddressIndex = locationDocumentExp.AddressIndex;
            this.CanClose = locationDocumentExp.CanClose;
            this.CanRename = locationDocumentExp.CanRename;
            this.FilePath = locationDocumentExp.FilePath;
            this.FileType = locationDocumentExp.FileType;
            this.GeoLevelIndex = locationDocumentExp.GeoLevelIndex;
            this.HasHeader = locationDocumentExp.HasHeader;
            // Headers must be set before the view-column step below, because CreateViewColumns
            // sizes its columns from Headers.Count.
            this.Headers = locationDocumentExp.Headers;
            this.LatIndex = locationDocumentExp.LatIndex;
            this.LoadIndex = locationDocumentExp.LoadIndex;
            this.LonIndex = locationDocumentExp.LonIndex;
            this.NameIndex = locationDocumentExp.NameIndex;
            this.NodeIndex = locationDocumentExp.NodeIndex;
            this.Quote = locationDocumentExp.Quote;
            this.ResultAddressIndex = locationDocumentExp.ResultAddressIndex;
            this.StartColumn = locationDocumentExp.StartColumn;
            this.StartRow = locationDocumentExp.StartRow;
            this.Worksheet = locationDocumentExp.Worksheet;
            this.ZipIndex = locationDocumentExp.ZipIndex;
            if (locationDocumentExp.ViewColumns != null)
            {
                // Stored columns are appended to the existing list. Only a file without them gets
                // the default layout.
                this.viewColumns_.AddRange(locationDocumentExp.ViewColumns);
            }
            else
            {
                this.CreateViewColumns();
            }
            if (locationDocumentExp.LabelSettings != null)
            {
                // When the file has label settings they replace the constructor's two defaults
                // entirely; otherwise the defaults stay.
                this.LabelSettings.Settings.Clear();
                this.LabelSettings.Settings.AddRange(locationDocumentExp.LabelSettings);
            }
            // Coordinates are converted only when the datum in the file differs from the current
            // global datum. This step skips the layer when none exists.
            if (Global.Settings.Datum != locationDocumentExp.Datum)
            {
                // 世界測地系変換
                this.UpdateDatum(locationDocumentExp.Datum, Global.Settings.Datum);
            }
        }

        /// <summary>
        /// 保存します。
        /// </summary>
        /// <param name="filePath">ファイルパス</param>
        /// <param name="zip">圧縮ファイルかどうかを指定します。</param>
        public override void Save(
            string filePath,
            bool zip)
        {
            // Version and DocumentType are fixed values written into every save. Datum stores the
            // current global datum, so Load can convert if the setting later differs. Records is
            // copied into a new list holding the same record objects.
            LocationDocumentExp locationDocumentExp = new LocationDocumentExp()
            {
                Version = 1,
                DocumentType = 6,

                Datum = Global.Settings.Datum,

                Id = this.Id,
                Name = this.Name,
                Records = this.Records.ToList(),
                IconStyle = this.IconStyle,
                LabelStyle = this.LabelStyle,
                AddressCodeIndex = this.AddressCodeIndex,
                AddressIndex = this.AddressIndex,
                CanClose = this.CanClose,
                CanRename = this.CanRename,
                FilePath = this.FilePath,
                FileType = this.FileType,
                GeoLevelIndex = this.GeoLevelIndex,
                HasHeader = this.HasHeader,
                Headers = this.Headers,
                LatIndex = this.LatIndex,
                LoadIndex = this.LoadIndex,
                LonIndex = this.LonIndex,
                NameIndex = this.NameIndex,
                NodeIndex = this.NodeIndex,
                Quote = this.Quote,
                ResultAddressIndex = this.ResultAddressIndex,
                StartColumn = this.StartColumn,
                StartRow = this.StartRow,
                Worksheet = this.Worksheet,
                ZipIndex = this.ZipIndex,
                ViewColumns = this.viewColumns_,
                LabelSettings = this.LabelSettings.Settings
            };
            // Saving mirrors Load: the same zip flag decides whether the JSON is compressed.
            Utilities.WriteZipJson<LocationDocumentExp>(filePath, locationDocumentExp, zip);
        }

        /// <summary>
        /// レコードを作成します。
        /// </summary>
        /// <returns>新規レコードのインスタンス</returns>
        public Record CreateRecord()
        {
            // Builds a blank record that carries this document's column index mapping. Fields
            // holds Headers.Count entries, so each header has a slot.
            return new Record()
            {
                AddressCodeIndex = this.AddressCodeIndex,
                AddressIndex = this.AddressIndex,
                GeoLevelIndex = this.GeoLevelIndex,
                LatIndex = this.LatIndex,
                LonIndex = this.LonIndex,
                NameIndex = this.NameIndex,
                NodeIndex = this.NodeIndex,
                ResultAddressIndex = this.ResultAddressIndex,
                ZipIndex = this.ZipIndex,
                LoadIndex = this.LoadIndex,
                Fields = Utilities.CreateEmptyStringList(this.Headers.Count)
            };
        }

        /// <summary>
        /// 地物を追加します。
        /// </summary>
        /// <param name="name">地物名</param>
        /// <param name="lonLat">経度緯度</param>
        /// <returns>追加された地物のIDです。</returns>
        public string Add(string name, LonLat lonLat)
        {
            // The Id joins the document Id and a seven-digit zero-padded counter, so counter 12
            // gives "<Id>_0000012". nextId_ only grows, so Ids are not reused after removal.
            Record record = this.CreateRecord();
            record.Id = $"{this.Id}_{this.nextId_:0000000}";
            // Numbering is 1-based: with three records already present the new one gets 4.
            record.Number = this.records_.Count + this.NumberStart;
            record.Name = name;
            // Coordinates are written with six decimals, so 139.7 becomes "139.700000".
            record.Lon = lonLat.Lon.ToString("0.000000");
            record.Lat = lonLat.Lat.ToString("0.000000");
            this.records_.Add(record);
            this.nextId_++;

            if (this.Layer != null)
            {
                // Only a layer whose Id is "default" triggers the per-document random label
                // colour, and it is applied before the marker is drawn.
                if (this.Layer.Id == "default")
                {
                    this.SetLabelRandomColorSetting();
                }

                this.Layer.AddMarker(record, this.LabelSettings.CreateLabelText(record, false));
            }
            return record.Id;
        }

        /// <summary>
        /// 地物を追加します。
        /// </summary>
        /// <param name="record">地物情報</param>
        /// <returns>追加された地物のIDです。</returns>
        public string Add(Record record)
        {
            // The record's own Id and Number are overwritten, so callers must use the returned Id
            // rather than any value set beforehand.
            record.Id = $"{this.Id}_{this.nextId_:0000000}";
            record.Number = this.records_.Count + this.NumberStart;
            this.records_.Add(record);
            this.nextId_++;

            if (this.Layer != null)
            {
                if (this.Layer.Id == "default")
                {
                    this.SetLabelRandomColorSetting();
                }

                this.Layer.AddMarker(record, this.LabelSettings.CreateLabelText(record, false));
            }
            return record.Id;
        }

        /// <summary>
        /// 地物を挿入します。
        /// </summary>
        /// <param name="index">インデックス</param>
        /// <param name="record">地物情報</param>
        /// <param name="refresh">表示を更新するかどうかを指定します。</param>
        /// <returns>挿入された地物のIDです。</returns>
        /// <remarks>指定されたインデックスに地物を挿入します。</remarks>
        public string Insert(int index, Record record, bool refresh)
        {
            // index is a 0-based list position, so Number becomes index + 1.
            record.Id = $"{this.Id}_{this.nextId_:0000000}";
            record.Number = index + this.NumberStart;
            this.records_.Insert(index, record);
            this.nextId_++;

            // Noを更新
            for (int i = index; i < this.Records.Count; i++)
            {
                // Renumbering starts at the inserted position: inserting at 1 into A,B,C gives
                // A,new,B,C numbered 1 to 4.
                this.Records[i].Number = i + this.NumberStart;
            }

            // A marker is added for the new record only.
            this.Layer?.AddMarker(record, this.LabelSettings.CreateLabelText(record, false));

            return record.Id;
        }

        /// <summary>
        /// 地物を削除します。
        /// </summary>
        /// <param name="record">地物情報</param>
        /// <returns>true なら正常に削除、false ならエラー</returns>
        public override bool Remove(Record record)
        {
            bool ret = false;
            // Records are matched by Id, not by reference. With no match the method returns false
            // and changes nothing.
            int index = this.Records.FindIndex(x => x.Id == record.Id);
            if (index >= 0)
            {
                this.Records.RemoveAt(index);
                for (int i = index; i < this.Records.Count; i++)
                {
                    // Records after the gap move up one place and take Number = position + 1.
                    this.Records[i].Number = i + this.NumberStart;
                }

                if (this.Layer != null)
                {
                    // The marker is removed by Id. Labels of the shifted records are then rebuilt
                    // because their label text includes the changed number.
                    this.Layer.RemoveObject(record.Id);
                    for (int i = index; i < this.Records.Count; i++)
                    {
                        this.Layer.UpdateLabelText(this.Records[i], this.LabelSettings.CreateLabelText(this.Records[i], false));
                    }
                }
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// レコードを全てクリアします。
        /// </summary>
        public void Clear()
        {
            // Removes all records and markers. nextId_ is not reset, so later Ids continue from
            // the last counter value.
            this.Records.Clear();
            this.Layer?.ClearObject();
        }

        /// <summary>
        /// 指定したIDの地物情報を検索して返します。
        /// </summary>
        /// <param name="id">ID</param>
        /// <returns>地物情報</returns>
        public override Record Find(string id)
        {
            // SetLonLat treats a null result from this lookup as no such record.
            return this.Records.Find(x => x.Id == id);
        }

        /// <summary>
        /// 全てのレコードのノード情報を初期化します。
        /// </summary>
        public override void ClearNode()
        {
            foreach (var record in this.Records)
            {
                // Node codes are blanked with an empty string rather than null.
                record.Node = "";
            }
        }

        /// <summary>
        /// レイヤの経緯度情報を更新します。
        /// </summary>
        /// <param name="oldDatum">変換前のDatum</param>
        /// <param name="newDatum">変換後のDatum</param>
        public override void UpdateDatum(int oldDatum, int newDatum)
        {
            // ConvertDatum rewrites each record's coordinates. Markers are moved and labels
            // refreshed only after every record is converted.
            foreach (Record record in this.records_)
            {
                ConvertDatum(oldDatum, newDatum, record);
            }

            // Layer may be missing here, as in the other layer calls.
            this.Layer?.MoveMarkers(this.records_);
            this.Layer?.UpdateAllLabel();
        }

        /// <summary>
        /// 全てのオブジェクトを表示します。
        /// </summary>
        public override void AddAllMapObjects()
        {
            // Without a layer there is nothing to draw, so the method returns early.
            if (this.Layer == null) return;

            foreach (Record record in this.Records)
            {
                // Adds one marker per record in list order, each labelled from the current
                // settings.
                this.Layer.AddMarker(record, this.LabelSettings.CreateLabelText(record, false));
            }
        }

        /// <summary>
        /// 指定したオブジェクトのラベルテキストを更新します。
        /// </summary>
        /// <param name="record">地物情報</param>
        public override void UpdateLabelText(Record record)
        {
            if (this.Layer == null) return;
            // Label text is rebuilt from the current settings, so number, name or coordinate
            // changes show on the map.
            this.Layer.UpdateLabelText(record, this.LabelSettings.CreateLabelText(record, false));
        }

        /// <summary>
        /// アイコンスタイルを初期化します。
        /// </summary>
        public override void ClearIconStyle()
        {
            for (int i = 0; i < this.Records.Count; i++)
            {
                // Setting each record's style to null clears any per-record icon override.
                this.Records[i].IconStyle = null;
            }
        }

        /// <summary>
        /// ラベルスタイルを初期化します。
        /// </summary>
        public override void ClearLabelStyle()
        {
            for (int i = 0; i < this.Records.Count; i++)
            {
                // Setting each record's style to null clears any per-record label override.
                this.Records[i].LabelStyle = null;
            }
        }

        /// <summary>
        /// 指定した地物の経緯度を書き換えます。
        /// </summary>
        /// <param name="id">地物ID</param>
        /// <param name="lonLat">経緯度情報</param>
        public override void SetLonLat(string id, LonLat lonLat)
        {
            Record record = this.Find(id);
            if (record != null)
            {
                // Coordinates use the same six-decimal format as Add. Node, geo level and result
                // address are blanked together with the move.
                record.Lon = lonLat.Lon.ToString("0.000000");
                record.Lat = lonLat.Lat.ToString("0.000000");
                record.Node = "";
                record.GeoLevel = "";
                record.ResultAddress = "";

                this.SetLonLat(record);
            }
        }

        /// <summary>
        /// 地物の経緯度に合わせてマーカーを移動します。
        /// </summary>
        /// <param name="record">地物情報</param>
        public void SetLonLat(Record record)
        {
            // Nothing moves when there is no layer or the record has no coordinates (HasLonLat
            // false).
            if (this.Layer != null && record.HasLonLat)
            {
                this.Layer.MoveMarker(record, this.LabelSettings.CreateLabelText(record, false));
                if (this.LabelSettings.ShowLonLatNode)
                {
                    // When labels show coordinates and node, the label is rebuilt again after the
                    // move so it shows the new values.
                    this.Layer.UpdateLabelText(record, this.LabelSettings.CreateLabelText(record, false));
                }
            }
        }

        /// <summary>
        /// 表示を更新します。
        /// </summary>
        public override void UpdateView()
        {
            // Refreshing the default collection view reapplies its sort and filter after in-place
            // changes such as Number updates.
            CollectionViewSource.GetDefaultView(this.Records)?.Refresh();
        }

        /// <summary>
        /// 選択行を保存します。
        /// </summary>
        /// <param name="selectedRecords">選択行</param>
        public override void UpdateSelectedRecord(List<Record> selectedRecords)
        {
            // Copies the caller's list into the document's own list, so later changes to the
            // caller's list do not affect it.
            this.SelectedRecords.Clear();
            this.SelectedRecords.AddRange(selectedRecords);
        }

        /// <summary>
        /// 地物を上に移動します。
        /// </summary>
        /// <param name="records">地物情報</param>
        public override void MoveUp(List<Record> records)
        {
            if (records.Count > 0)
            {
                // records is expected in ascending Number order. With NumberStart 1 the formula is
                // Number - 2, the position just above the first selected record, clamped to 0 at
                // the top.
                int index = Math.Max(0, records[0].Number - 1 - 1 - (this.NumberStart - 1));
                for (int i = 0; i < records.Count; i++)
                {
                    // Number still holds the old value inside the loop, so Number - 1 is the
                    // record's current position. Records moved earlier went above it and did not
                    // shift it. Moving [B,D] in A,B,C,D: index 0; B goes to 0 giving B,A,C,D; D is
                    // removed at 3 and inserted at 1, giving B,D,A,C.
                    this.Records.RemoveAt(records[i].Number - 1 - (this.NumberStart - 1));
                    this.Records.Insert(index + i, records[i]);
                }
                for (int i = 0; i < this.Records.Count; i++)
                {
                    // After all moves, every Number is reset to position + 1.
                    this.Records[i].Number = i + this.NumberStart;
                }
            }
        }

        /// <summary>
        /// 地物を下に移動します。
        /// </summary>
        /// <param name="records">地物情報</param>
        public override void MoveDown(List<Record> records)
        {
            if (records.Count > 0)
            {
                // The target is just below the last selected record, because with NumberStart 1
                // its Number equals its position + 1. The target is clamped to the last position.
                int index = Math.Min(this.Records.Count - 1, records[records.Count - 1].Number - (this.NumberStart - 1));
                for (int i = records.Count - 1; i >= 0; i--)
                {
                    // Working from the last record back keeps records not yet moved at their
                    // original positions. Moving [B] in A,B,C,D: index 2; removing at 1 gives
                    // A,C,D; inserting at 2 gives A,C,B,D. Moving [D] clamps index to 3 and leaves
                    // the list unchanged.
                    this.Records.RemoveAt(records[i].Number - 1 - (this.NumberStart - 1));
                    this.Records.Insert(index - (records.Count - 1 - i), records[i]);
                }
                for (int i = 0; i < this.Records.Count; i++)
                {
                    this.Records[i].Number = i + this.NumberStart;
                }
            }
        }

        /// <summary>
        /// 地物を移動します。
        /// </summary>
        /// <param name="index">挿入先</param>
        /// <param name="records">地物情報</param>
        public override void Move(int index, List<Record> records)
        {
            if (records.Count > 0)
            {
                // toIndex is a 0-based drop position clamped into the list. Selected records are
                // split by current position: those above the target move down, those below move
                // up, and one already at the target sets wasted.
                int toIndex = Math.Min(this.Records.Count - 1, Math.Max(0, index));
                var topRecords = new List<Record>();
                var bottomRecords = new List<Record>();
                bool wasted = false;
                foreach (Record record in records)
                {
                    if (toIndex == record.Number - this.NumberStart)
                    {
                        wasted = true;
                    }
                    else if (toIndex < record.Number - this.NumberStart)
                    {
                        topRecords.Add(record);
                    }
                    else
                    {
                        bottomRecords.Add(record);
                    }
                }

                // Records moving down end at toIndex, or one above it when a selected record
                // already sits there. They are placed last to first, as in MoveDown.
                int topIndex = wasted ? toIndex - 1 : toIndex;
                for (int i = bottomRecords.Count - 1; i >= 0; i--)
                {
                    this.Records.RemoveAt(bottomRecords[i].Number - 1 - (this.NumberStart - 1));
                    this.Records.Insert(topIndex - (bottomRecords.Count - 1 - i), bottomRecords[i]);
                }
                // Numbers must be refreshed before the second pass, because that pass finds the
                // upward-moving records by Number.
                for (int i = 0; i < this.Records.Count; i++)
                {
                    this.Records[i].Number = i + this.NumberStart;
                }

                // Records moving up start just below whatever the first pass placed, or at toIndex
                // when nothing is there. Move(2,[A,E]) on A,B,C,D,E: A moves down giving
                // B,C,A,D,E; after renumbering, E is removed at 4 and inserted at 3, giving
                // B,C,A,E,D.
                int bottomIndex = wasted || bottomRecords.Count > 0 ? toIndex + 1 : toIndex;
                for (int i = 0; i < topRecords.Count; i++)
                {
                    this.Records.RemoveAt(topRecords[i].Number - 1 - (this.NumberStart - 1));
                    this.Records.Insert(bottomIndex + i, topRecords[i]);
                }
                for (int i = 0; i < this.Records.Count; i++)
                {
                    // The final pass renumbers every record and refreshes every label, since any
                    // number may have changed.
                    this.Records[i].Number = i + this.NumberStart;

                    // ラベルを更新する
                    this.Layer?.UpdateLabelText(this.Records[i], this.LabelSettings.CreateLabelText(this.Records[i], false));
                }
            }
        }

        /// <summary>
        /// テーブルの列を構築します。
        /// </summary>
        public void CreateViewColumns()
        {
            // Adds a leading column with Id 0 and width 60, then one column per header with Ids 1
            // to n and width 100. Three headers yield four columns.
            this.ViewColumns.Add(new ViewColumnData() { Id = 0, Index = 0, Width = 60, Show = true });
            for (int i = 0; i < this.Headers.Count; i++)
            {
                this.ViewColumns.Add(new ViewColumnData() { Id = i + 1, Index = i + 1, Width = 100, Show = true });
            }
        }

        /// <summary>
        /// 地物リストを取得または設定します。
        /// </summary>
        public ObservableCollection<Record> Records
        {
            get
            {
                // Returns the backing collection itself, so callers edit the live list that the
                // Add and Move methods renumber.
                return this.records_;
            }
            set
            {
                // Replacing the collection raises a change notification so bound views pick up the
                // new list.
                this.records_ = value;
                this.NotifyPropertyChanged("Records");
            }
        }

        /// <summary>
        /// ラベルの書式情報を取得または設定します。
        /// </summary>
        public LabelTextSettings LabelSettings { get; set; }

        /// <summary>
        /// テーブルの列情報を記憶するクラスのインスタンスを取得します。
        /// </summary>
        public List<ViewColumnData> ViewColumns
        {
            get
            {
                // The same list object is filled by Load and written by Save.
                return this.viewColumns_;
            }
        }

        /// <summary>
        /// 現在選択されている地物リストを取得します。
        /// </summary>
        public List<Record> SelectedRecords
        {
            get
            {
                // Holds whatever UpdateSelectedRecord last copied in.
                return this.selectedRecords_;
            }
        }
        /// <summary>
        /// スクロールオフセット情報を取得または設定します。
        /// </summary>
        public Tuple<double, double> ScrollOffset1
        {
            get
            {
                return this.scrollOffset1;
            }
            set
            {
                // The offset is stored as given, with no notification.
                this.scrollOffset1 = value;
            }
        }

        /// <summary>
        /// ソート情報を取得または設定します。
        /// </summary>
        public SortDescription SortDescription
        {
            get
            {
                return this.sortDescription_;
            }
            set
            {
                // The sort is stored as given, with no notification.
                this.sortDescription_ = value;
            }
        }

        /// <summary>
        /// 地物の移動を許可するかどうかを取得または設定します。
        /// </summary>
        [JsonIgnore]
        public bool AllowDrop
        {
            get
            {
                return this.allowDrop_;
            }
            set
            {
                // JsonIgnore keeps this flag out of System.Text.Json output. The setter notifies
                // so a bound view can enable or disable dropping.
                this.allowDrop_ = value;
                this.NotifyPropertyChanged("AllowDrop");
            }
        }

        /// <summary>
        /// ラベル設定情報を作成します。
        /// </summary>
        private void CreateLabelTextSettings()
        {
            // Default labels show only number and name, matching the two shown entries of Labels.
            this.LabelSettings = new LabelTextSettings();
            this.LabelSettings.Settings.Add(new LabelTextSetting() { FieldType = FieldType.Number, Name = "地点No.", Show = true });
            this.LabelSettings.Settings.Add(new LabelTextSetting() { FieldType = FieldType.Name, Name = "地点名", Show = true });
        }

        /// <summary>
        /// ラベル色の変更が有効な場合はラベルスタイルの色をランダムに設定します。
        /// </summary>
        private void SetLabelRandomColorSetting()
        {
            // ラベル色変更の設定を保存する
            if (!this.ChangeLabelColor.HasValue)
            {
                // The global setting is copied the first time it is needed, so this document keeps
                // that choice even if the global setting changes later.
                this.ChangeLabelColor = Global.Settings.ChangeLabelColor;
            }

            // A colour is chosen once: after ColorCode is set, later calls leave the label style
            // alone.
            if (this.ChangeLabelColor.GetValueOrDefault() && this.ColorCode is null)
            {
                this.ColorCode = ColorUtility.GetRandomColorCode();
                this.SetLabelStyle(this.ColorCode);
            }
        }

        /// <summary>
        /// Scroll offsets kept for the view to read back.
        /// </summary>
        private Tuple<double, double> scrollOffset1;
        /// <summary>
        /// Sort state kept for the view to read back.
        /// </summary>
        private SortDescription sortDescription_;
        /// <summary>
        /// Backing list for Records; its setter can replace it.
        /// </summary>
        private ObservableCollection<Record> records_ = new ObservableCollection<Record>();
        private readonly List<ViewColumnData> viewColumns_ = new List<ViewColumnData>();
        private readonly List<Record> selectedRecords_ = new List<Record>();
        /// <summary>
        /// Counter used for record Ids. It starts at 0 and only increases.
        /// </summary>
        private int nextId_;
        /// <summary>
        /// Starts true, so dropping is allowed until changed.
        /// </summary>
        private bool allowDrop_ = true;
        /// <summary>
        /// Numbering base. The Move formulas take a record's position to be Number - NumberStart.
        /// </summary>
        private readonly int NumberStart = 1;

    }
}
