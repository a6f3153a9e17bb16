/*
 * Holds one route-search result as a document: location records shown as map markers, passing-road
 * and toll-section records, one route polyline, and the search parameters and network info. Load
 * reads a serialized CalcRouteExp, validates it, gives the polyline and each location record a new
 * ID, adds markers when a layer is attached, and converts coordinates if the file's datum differs
 * from the current setting. Save writes the same shape back, stamped with the current datum. IDs
 * come from the shared counter nextId_ as "{Id}_{counter}", and every assignment is followed by an
 * increment so IDs stay unique within the document. Selection lists, scroll offsets, sort
 * descriptions and the tab index hold view state for the three tabs.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Xml.Serialization;

namespace MeltaRio.Models
{
    /// <summary>
    /// 経路探索ドキュメント
    /// </summary>
    class CalcRouteDocument : BaseDocument
    {
        /// <summary>
        /// Column order matters. The constructor sets NameIndex 0, LonIndex 16, LatIndex 17 and
        /// NodeIndex 18 against this array, and DefaultLocLabelSettings reads entries 0 to 5 by
        /// position. Inserting or reordering headers shifts all of those.
        /// </summary>
        public static readonly Header[] LocHeaders = new Header[]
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
            new Header() { Name = "ノードコード", Quote = true }
        };

        /// <summary>
        /// Its length (9) fixes how many empty fields CreateTrdRecord gives a new toll-section
        /// record.
        /// </summary>
        public static readonly Header[] TrdHeaders = new Header[]
        {
            new Header() { Name = "入口道路名", Quote = true, ShowColumn = true },
            new Header() { Name = "入口IC", Quote = true, ShowColumn = true },
            new Header() { Name = "出口道路名", Quote = true, ShowColumn = true },
            new Header() { Name = "出口IC", Quote = true, ShowColumn = true },
            new Header() { Name = "二輪・軽料金(円)", Quote = true },
            new Header() { Name = "普通料金(円)", Quote = true, ShowColumn = true },
            new Header() { Name = "中型料金(円)", Quote = true },
            new Header() { Name = "大型料金(円)", Quote = true },
            new Header() { Name = "特大料金(円)", Quote = true }
        };

        /// <summary>
        /// Its length (15) fixes how many empty fields CreateRnRecord gives a new passing-road
        /// record.
        /// </summary>
        public static readonly Header[] RnHeaders = new Header[]
        {
            new Header() { Name = "区分", Quote = true, ShowColumn = true },
            new Header() { Name = "名称", Quote = true, ShowColumn = true },
            new Header() { Name = "所要時間(0.1秒)", Quote = true },
            new Header() { Name = "所要時間(分)", Quote = true },
            new Header() { Name = "所要時間(時:分)", Quote = true, ShowColumn = true },
            new Header() { Name = "道のり(m)", Quote = true },
            new Header() { Name = "道のり(km)", Quote = true, ShowColumn = true },
            new Header() { Name = "二輪・軽料金(円)", Quote = true },
            new Header() { Name = "普通料金(円)", Quote = true, ShowColumn = true },
            new Header() { Name = "中型料金(円)", Quote = true },
            new Header() { Name = "大型料金(円)", Quote = true },
            new Header() { Name = "特大料金(円)", Quote = true },
            new Header() { Name = "経度", Quote = true },
            new Header() { Name = "緯度", Quote = true },
            new Header() { Name = "ノードコード", Quote = true }
        };

        /// <summary>
        /// Static initializers run in textual order, so this field must stay below LocHeaders;
        /// otherwise LocHeaders is still null when its names are read. Only the first entry,
        /// "地点No.", is not a header name. This instance is the template that the constructor copies
        /// from and that Load passes to Validate.
        /// </summary>
        public static readonly LabelTextSettings DefaultLocLabelSettings = new LabelTextSettings()
        {
            Settings =
            {
                new LabelTextSetting() { FieldType = FieldType.Number, Name = "地点No.", Show = true },
                new LabelTextSetting() { FieldType = FieldType.Name, Name = LocHeaders[0].Name, Show = true },
                new LabelTextSetting() { FieldType = FieldType.TimeDsec, Name = LocHeaders[1].Name, Show = false },
                new LabelTextSetting() { FieldType = FieldType.TimeMinute, Name = LocHeaders[2].Name, Show = false },
                new LabelTextSetting() { FieldType = FieldType.TimeHour, Name = LocHeaders[3].Name, Show = true },
                new LabelTextSetting() { FieldType = FieldType.DistMeter, Name = LocHeaders[4].Name, Show = false },
                new LabelTextSetting() { FieldType = FieldType.DistKilo, Name = LocHeaders[5].Name, Show = true },
            },
        };

        /// <summary>
        /// Each pair of doubles is stored and returned as given. It raises no change notification
        /// and is not written by Save.
        /// </summary>
        Tuple<double, double> scrollOffset1;
        Tuple<double, double> scrollOffset2;
        Tuple<double, double> scrollOffset3;
        /// <summary>
        /// Backing field for SelectedTabIndex, whose setter raises change notification.
        /// </summary>
        int selectedTabIndex_;
        /// <summary>
        /// Sort state for the location, toll and passing-road tabs. It is kept only in memory and
        /// is not part of Save.
        /// </summary>
        System.ComponentModel.SortDescription locSortDescription_;
        System.ComponentModel.SortDescription trdSortDescription_;
        System.ComponentModel.SortDescription rnSortDescription_;

        /// <summary>
        /// Starts at 0 and only ever increases. Load does not reset it. The format pads it to seven
        /// digits, so with Id "X" and counter 5 the ID is "X_0000005".
        /// </summary>
        int nextId_;
        ObservableCollection<LocRecord> locRecords_ = new ObservableCollection<LocRecord>();
        /// <summary>
        /// Read-only reference. UpdateSelectedRecord replaces its contents, so anything holding the
        /// list from SelectedLocRecords sees the change.
        /// </summary>
        readonly List<Record> selectedRecords_ = new List<Record>();
        ObservableCollection<TrdRecord> trdRecords_ = new ObservableCollection<TrdRecord>();
        ObservableCollection<RnRecord> rnRecords_ = new ObservableCollection<RnRecord>();
        readonly List<Record> selectedTrdsRecords_ = new List<Record>();
        readonly List<Record> selectedRnsRecords_ = new List<Record>();
        /// <summary>
        /// AddLocRecord numbers records from this base: with two records present, the next gets
        /// Number 3.
        /// </summary>
        readonly int NumberStart = 1;


        /// <summary>
        /// ロケーションレコード
        /// </summary>
        public ObservableCollection<LocRecord> LocRecords
        {
            get => locRecords_;
            // Replacing the collection raises notification for bindings but adds no markers to
            // Layer. AddLocRecord writes to locRecords_, so it always targets the current
            // collection.
            set
            {
                locRecords_ = value;
                NotifyPropertyChanged(nameof(LocRecords));
            }
        }

        /// <summary>
        /// ロケーションラベル設定セット
        /// </summary>
        public LabelTextSettings LocLabelSettings { get; set; }

        /// <summary>
        /// 選択しているレコードリスト
        /// </summary>
        public List<Record> SelectedLocRecords
        {
            // Getter only. The same list instance is returned every time.
            get => selectedRecords_;
        }

        /// <summary>
        /// 表示座標
        /// </summary>
        public Tuple<double, double> ScrollOffset1
        {
            // The three ScrollOffset properties store and return values with no notification or
            // checks. A null pair is stored as given.
            get { return scrollOffset1; }
            set
            {
                scrollOffset1 = value;
            }
        }

        /// <summary>
        /// 表示座標
        /// </summary>
        public Tuple<double, double> ScrollOffset2
        {
            get { return scrollOffset2; }
            set
            {
                scrollOffset2 = value;
            }
        }

        /// <summary>
        /// 表示座標
        /// </summary>
        public Tuple<double, double> ScrollOffset3
        {
            get { return scrollOffset3; }
            set
            {
                scrollOffset3 = value;
            }
        }

        /// <summary>
        /// 区間レコード
        /// </summary>
        public ObservableCollection<TrdRecord> TrdRecords
        {
            get => trdRecords_;
            // Same pattern as LocRecords: the whole collection is swapped and bindings are
            // notified.
            set
            {
                trdRecords_ = value;
                NotifyPropertyChanged(nameof(TrdRecords));
            }
        }

        /// <summary>
        /// 通過道路レコード
        /// </summary>
        public ObservableCollection<RnRecord> RnRecords
        {
            get => rnRecords_;
            // Same pattern as LocRecords: the whole collection is swapped and bindings are
            // notified.
            set
            {
                rnRecords_ = value;
                NotifyPropertyChanged(nameof(RnRecords));
            }
        }

        /// <summary>
        /// 経路線
        /// </summary>
        public Polyline Polyline { get; private set; }

        /// <summary>
        /// CRパラメータ
        /// </summary>
        public DcService.CRParam CrParam { get; set; }

        /// <summary>
        /// 経路探索パラメータ
        /// </summary>
        public DcService.CORParam CorParam { get; set; }

        /// <summary>
        /// ネットワーク情報
        /// </summary>
        public DcService.NWInfo NwInfo { get; set; }

        /// <summary>
        /// 選択タブインデックス
        /// </summary>
        public int SelectedTabIndex
        {
            // Notifies on every set, even when the value is unchanged.
            get => selectedTabIndex_;
            set
            {
                selectedTabIndex_ = value;
                NotifyPropertyChanged(nameof(SelectedTabIndex));
            }
        }
        /// <summary>
        /// Plain flag. Save does not include it in the exported data.
        /// </summary>
        public bool CalcOptRoute { get; set; }

        /// <summary>
        /// 選択中の有料道路リスト
        /// </summary>
        public List<Record> SelectedTrdRecords
        {
            // Getter only. Cleared by UpdateSelectedRecord.
            get => selectedTrdsRecords_;
        }

        /// <summary>
        /// 選択中の経路リスト
        /// </summary>
        public List<Record> SelectedRnRecords
        {
            // Getter only. Cleared by UpdateSelectedRecord.
            get => selectedRnsRecords_;
        }

        /// <summary>
        /// 地点タブソート記述
        /// </summary>
        public System.ComponentModel.SortDescription LocSortDescription
        {
            // The sort description setters store the value without notification. Applying the sort
            // to a view is left to the caller.
            get => locSortDescription_;
            set
            {
                locSortDescription_ = value;
            }
        }

        /// <summary>
        /// 有料タブソート記述
        /// </summary>
        public System.ComponentModel.SortDescription TrdSortDescription
        {
            get => trdSortDescription_;
            set
            {
                trdSortDescription_ = value;
            }
        }

        /// <summary>
        /// 経路タブソート記述
        /// </summary>
        public System.ComponentModel.SortDescription RnSortDescription
        {
            get => rnSortDescription_;
            set
            {
                rnSortDescription_ = value;
            }
        }


        /// <summary>
        /// Sets up the location table layout. Headers gets the 19 location headers, so CreateRecord
        /// makes 19-field records.
        /// </summary>
        public CalcRouteDocument()
        {
            // 列設定
            NameIndex = 0;
            // 16, 17 and 18 point at "経度", "緯度" and "ノードコード" in LocHeaders.
            LonIndex = 16;
            LatIndex = 17;
            NodeIndex = 18;

            // AddRange copies references, so Headers shares the static Header objects. Changing a
            // Header's properties through Headers changes LocHeaders for every document.
            Headers.AddRange(LocHeaders);
            HasHeader = true;

            // Load clears and refills LocLabelSettings.Settings. This is therefore given the
            // result of CreateClone, not the static template that Load uses for validation.
            LocLabelSettings = DefaultLocLabelSettings.CreateClone();
        }

        /// <summary>
        /// ファイルから読み込み
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="zip"></param>
        public override void Load(string filePath, bool zip)
        {
            // The zip flag is passed through, so the same method reads compressed and plain JSON
            // files.
            var exp = Utilities.ReadZipJson<SerializeData.CalcRouteExp>(filePath, zip);
            // Validation runs before anything is assigned. A failed import throws with the
            // validator's message and leaves this document unchanged.
            var (vr, msg) = exp.Validate(DefaultLocLabelSettings);
            if (!vr)
            {
                throw new Exception($"インポートデータの検証に失敗しました。({msg})");
            }

            this.CorParam = exp.CorParam;
            this.CrParam = exp.CrParam;
            this.NwInfo = exp.NwInfo;
            Name = exp.Name;
            Polyline = exp.Polyline;
            // The imported polyline must be non-null, since its Id is overwritten directly. It
            // takes the first counter value in this load.
            Polyline.Id = $"{Id}_{nextId_:0000000}";
            nextId_++;

            // Location records get new IDs but keep the Number stored in the file, unlike
            // AddLocRecord. Markers are added only when Layer is set.
            foreach (var r in exp.LocRecords)
            {
                r.Id = $"{Id}_{nextId_:0000000}";
                nextId_++;
                LocRecords.Add(r);
                Layer?.AddMarker(r, LocLabelSettings.CreateLabelText(r));
            }
            // Passing-road and toll records are added as stored, with no new ID, no renumbering
            // and no marker.
            foreach (var r in exp.RnRecords)
            {
                RnRecords.Add(r);
            }
            foreach (var r in exp.TrdRecords)
            {
                TrdRecords.Add(r);
            }
            IconStyle = exp.IconStyle;
            LabelStyle = exp.LabelStyle;
            PolylineStyle = exp.PolylineStyle;

            // When the file has label settings, they replace the contents of the existing settings
            // object. When it has none, the cloned defaults stay.
            if (exp.LocLabelSettings != null)
            {
                LocLabelSettings.Settings.Clear();
                LocLabelSettings.Settings.AddRange(exp.LocLabelSettings);
            }

            // 測地系変更 
            if (Global.Settings.Datum != exp.Datum)
            {
                // Runs after all records and the polyline are in place, so the conversion reaches
                // every one of them. The markers added above are then moved by UpdateDatum.
                UpdateDatum(exp.Datum, Global.Settings.Datum);
            }
        }

        /// <summary>
        /// ファイルに保存
        /// </summary>
        /// <param name="filePath"></param>
        public override void Save(string filePath, bool zip)
        {
            // Version and DocumentType are written as the constants 1 and 1. Datum records the
            // current setting, so a later Load converts only if that setting has changed since.
            var exp = new SerializeData.CalcRouteExp()
            {
                Version = 1,
                DocumentType = 1,
                CorParam = CorParam,
                CrParam = CrParam,
                Datum = Global.Settings.Datum,
                Id = this.Id,
                LocRecords = LocRecords.ToList(),
                Name = Name,
                NwInfo = NwInfo,
                Polyline = Polyline,
                RnRecords = RnRecords.ToList(),
                TrdRecords = TrdRecords.ToList(),
                IconStyle = IconStyle,
                LabelStyle = LabelStyle,
                PolylineStyle = PolylineStyle,
                LocLabelSettings = LocLabelSettings.Settings,
            };
            // The zip flag chooses compressed or plain output, matching what Load accepts.
            Utilities.WriteZipJson(filePath, exp, zip);
        }

        /// <summary>
        /// ロケーションレコード作成
        /// </summary>
        /// <returns></returns>
        public LocRecord CreateRecord()
        {
            // The record is only created, not added. Its field count follows Headers.Count (19
            // after the constructor). The caller passes it to AddLocRecord to get an ID, a Number
            // and a marker.
            return new LocRecord()
            {
                Fields = Utilities.CreateEmptyStringList(Headers.Count),
            };
        }

        /// <summary>
        /// 区間レコード作成
        /// </summary>
        /// <returns></returns>
        public TrdRecord CreateTrdRecord()
        {
            // The field count comes from the static TrdHeaders array, not from Headers.
            return new TrdRecord()
            {
                Fields = Utilities.CreateEmptyStringList(TrdHeaders.Length),
            };
        }

        /// <summary>
        /// 経路レコード作成
        /// </summary>
        /// <returns></returns>
        public RnRecord CreateRnRecord()
        {
            // The field count comes from the static RnHeaders array, not from Headers.
            return new RnRecord()
            {
                Fields = Utilities.CreateEmptyStringList(RnHeaders.Length),
            };
        }

        /// <summary>
        /// ロケーションレコード追加
        /// </summary>
        /// <param name="record"></param>
        public string AddLocRecord(LocRecord record)
        {
            // The ID is taken before the counter increments. Number is computed before Add, so an
            // empty document's first record gets 1.
            record.Id = $"{Id}_{nextId_:0000000}";
            record.Number = locRecords_.Count + NumberStart;
            locRecords_.Add(record);
            nextId_++;

            // The marker is added only when a layer is attached. Its label uses the document's
            // current label settings.
            Layer?.AddMarker(record, LocLabelSettings.CreateLabelText(record));

            // The returned ID is the one Find later matches.
            return record.Id;
        }

        /// <summary>
        /// 区間レコード追加
        /// </summary>
        /// <param name="record"></param>
        public void AddTrdRecord(TrdRecord record)
        {
            // Numbered from 1 by position at the time of adding. No ID is assigned and no marker
            // is created.
            record.Number = TrdRecords.Count + 1;
            TrdRecords.Add(record);
        }

        /// <summary>
        /// 経路レコード追加
        /// </summary>
        /// <param name="record"></param>
        public void AddRnRecord(RnRecord record)
        {
            // Numbered from 1 by position at the time of adding. No ID is assigned and no marker
            // is created.
            record.Number = RnRecords.Count + 1;
            RnRecords.Add(record);
        }

        /// <summary>
        /// 座標系更新
        /// </summary>
        /// <param name="oldDatum"></param>
        /// <param name="newDatum"></param>
        public override void UpdateDatum(int oldDatum, int newDatum)
        {
            // 地点
            foreach (var r in LocRecords)
            {
                // Each record and polyline point is converted through the inherited ConvertDatum
                // overloads. Polyline must be non-null for the last loop.
                ConvertDatum(oldDatum, newDatum, r);
            }
            // 通過道路
            foreach (var r in RnRecords)
            {
                ConvertDatum(oldDatum, newDatum, r);
            }
            // 有料道路
            foreach (var r in TrdRecords)
            {
                ConvertDatum(oldDatum, newDatum, r);
            }
            // 経路線
            foreach (var p in Polyline.Pnts)
            {
                ConvertDatum(oldDatum, newDatum, p);
            }

            // Only location records have markers, so only they are moved. All labels are then
            // rebuilt.
            Layer?.MoveMarkers(LocRecords);
            Layer?.UpdateAllLabel();
        }

        /// <summary>
        /// 地図にアイテムを追加
        /// </summary>
        public override void AddAllMapObjects()
        {
            // Without a layer there is nothing to draw. The polyline is added before the markers.
            if (Layer == null)
            {
                return;
            }

            // 経路線
            Layer.AddPolyline(Polyline);

            // 地点
            foreach (var r in LocRecords)
            {
                Layer.AddMarker(r, LocLabelSettings.CreateLabelText(r));
            }
        }

        /// <summary>
        /// 指定したIDのレコードを取得
        /// </summary>
        /// <param name="id">取得したいID</param>
        /// <returns></returns>
        public override Record Find(string id)
        {
            // Only location records are searched. The polyline's ID and passing-road or toll
            // records are never found here.
            return LocRecords.Find((x) => x.Id == id);
        }

        /// <summary>
        /// ラベルテキスト更新
        /// </summary>
        /// <param name="record"></param>
        public override void UpdateLabelText(Record record)
        {
            if (Layer == null)
            {
                return;
            }

            // The record is expected to be a location record; the as-cast gives null for any other
            // type.
            Layer.UpdateLabelText(record, LocLabelSettings.CreateLabelText(record as LocRecord));
        }

        /// <summary>
        /// ノードをクリア
        /// </summary>
        public override void ClearNode()
        {
            // Clears the node code on location records only. Passing-road and toll records are
            // untouched.
            for (int i = 0; i < LocRecords.Count; i++)
            {
                LocRecords[i].Node = "";
            }
        }

        /// <summary>
        /// 経路線を追加
        /// </summary>
        /// <param name="polyline"></param>
        public void AddPolyline(Polyline polyline)
        {
            // Replaces any previous polyline and consumes one counter value. Layer is not updated
            // here.
            polyline.Id = $"{Id}_{nextId_:0000000}";
            Polyline = polyline;
            nextId_++;
        }

        /// <summary>
        /// スタイルをクリア
        /// </summary>
        public override void ClearIconStyle()
        {
            for (int i = 0; i < LocRecords.Count; i++)
            {
                // Per-record icon styles are cleared. The document-level IconStyle is untouched.
                LocRecords[i].IconStyle = null;
            }
        }

        /// <summary>
        /// スタイルをクリア
        /// </summary>
        public override void ClearLabelStyle()
        {
            for (int i = 0; i < LocRecords.Count; i++)
            {
                // Per-record label styles are cleared. The document-level LabelStyle is untouched.
                LocRecords[i].LabelStyle = null;
            }
        }

        /// <summary>
        /// ビューを更新
        /// </summary>
        public override void UpdateView()
        {
            // Refreshing the default WPF collection view re-applies its sort and filter. This is
            // done for the location list only.
            System.Windows.Data.CollectionViewSource.GetDefaultView(LocRecords)?.Refresh();
        }

        /// <summary>
        /// 選択したレコードを更新
        /// </summary>
        /// <param name="records"></param>
        public override void UpdateSelectedRecord(List<Record> records)
        {
            // All three selection lists are emptied, but only the location list is refilled.
            // Selections on the toll and passing-road tabs are dropped by every call.
            SelectedLocRecords.Clear();
            SelectedTrdRecords.Clear();
            SelectedRnRecords.Clear();
            SelectedLocRecords.AddRange(records);
        }
    }
}
