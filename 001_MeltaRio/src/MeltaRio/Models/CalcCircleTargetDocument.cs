/*
 * Maintains an editable point list in two ordered collections: center points numbered from 1 and
 * target points numbered from 2. Additions, removals and reordering are reflected onto the
 * optional map Layer as markers and labels. Ids combine the document Id with a counter shared by
 * both collections, and each Number is derived from its row index. Lookups by Id search center
 * points first, then targets. Insert, remove and the move methods recompute Number from the index
 * and then redraw labels using the settings object of the collection that holds the record.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Security.Policy;
using System.Windows.Data;

namespace MeltaRio.Models
{
    /// <summary>
    /// 集計対象リストのドキュメント情報
    /// </summary>
    internal class CalcCircleTargetDocument : EditableDocument
    {
        // ヘッダー情報。
        public static readonly Header[] ItemHeaders = new Header[]
        {
            new Header
            {
                // Header order sets the field indexes used in the constructor: name 0, longitude
                // 1, latitude 2, node code 3. All four entries have Quote true. Only the name is
                // marked ShowLabel, and only the node code has ShowColumn false.
                Name = "地点名",
                Quote = true,
                ShowLabel = true,
                ShowColumn = true
            },
            new Header
            {
                Name = "経度",
                Quote = true,
                ShowLabel = false,
                ShowColumn = true
            },
            new Header
            {
                Name = "緯度",
                Quote = true,
                ShowLabel = false,
                ShowColumn = true
            },
            new Header
            {
                Name = "ノードコード",
                Quote = true,
                ShowLabel = false,
                ShowColumn = false
            }
        };

        /// <summary>
        /// Counter for Ids across both collections. It only increases and Clear leaves it alone, so
        /// an Id is never handed out twice by one document.
        /// </summary>
        private int nextId_;
        /// <summary>
        /// Target rows in display order; index i holds Number i + NumberStartTarget.
        /// </summary>
        private ObservableCollection<Record> targetRecords_ = new ObservableCollection<Record>();
        /// <summary>
        /// Being readonly, this list instance is refilled by UpdateSelectedRecord rather than
        /// swapped.
        /// </summary>
        private readonly List<Record> selectedTargetRecords_ = new List<Record>();
        /// <summary>
        /// Center rows; index i holds Number i + NumberStartCenter.
        /// </summary>
        private ObservableCollection<Record> centerRecords_ = new ObservableCollection<Record>();
        /// <summary>
        /// Centers number from 1 and targets from 2, so targets follow a single center in one
        /// sequence. The index calculations in MoveUp, MoveDown and Move all subtract these
        /// offsets.
        /// </summary>
        private readonly int NumberStartCenter = 1;
        private readonly int NumberStartTarget = 2;

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        public CalcCircleTargetDocument()
        {
            // These values equal each header's position in ItemHeaders and are copied into new
            // records by CreateTargetRecord.
            NameIndex = 0;
            LonIndex = 1;
            LatIndex = 2;
            NodeIndex = 3;
            // RestoreStyle reads Headers[NameIndex].Name, so the headers must be added before it
            // is called.
            Headers.AddRange(ItemHeaders);
            RestoreStyle();
        }

        /// <summary>
        /// スタイルを既定に戻す。
        /// </summary>
        public void RestoreStyle()
        {
            {
                // 地点アイコンスタイル。
                IconStyle = null;
                // 地点ラベルスタイル。
                LabelStyle = null;
            }
            // 対象地点ラベル設定。
            TargetLabelSettings = new LabelTextSettings()
            {
                Settings =
                {
                    new LabelTextSetting()
                    {
                        // Target labels show the Number field, then the name field, which takes
                        // its display name from the name header.
                        FieldType = FieldType.Number,
                        Name      = "地点No.",
                        Show      = true
                    },
                    new LabelTextSetting()
                    {
                        FieldType = FieldType.Name,
                        Name      = Headers[NameIndex].Name,
                        Show      = true
                    }
                }
            };
            // 中心地点ラベル設定。
            CenterLabelSettings = new LabelTextSettings()
            {
                Settings =
                {
                    new LabelTextSetting()
                    {
                        // Center labels start with the same two fields, held in their own settings
                        // object so they can differ from target labels later.
                        FieldType = FieldType.Number,
                        Name      = "地点No.",
                        Show      = true
                    },
                    new LabelTextSetting()
                    {
                        FieldType = FieldType.Name,
                        Name      = Headers[NameIndex].Name,
                        Show      = true
                    }
                }
            };
        }

        /// <summary>
        /// 空の対象地点レコードを作成する。
        /// </summary>
        /// <returns>対象地点レコード</returns>
        public Record CreateTargetRecord()
        {
            // Creates a blank target row whose field list is sized to Headers.Count and which
            // carries the field indexes. Id and Number stay unset until it is added or inserted.
            var record = new Record()
            {
                LatIndex = LatIndex,
                LonIndex = LonIndex,
                NameIndex = NameIndex,
                NodeIndex = NodeIndex,
                Fields = Utilities.CreateEmptyStringList(Headers.Count),
            };
            return record;
        }

        /// <summary>
        /// 対象地点レコードを追加し、レイヤーに描画する。
        /// </summary>
        /// <param name="record">対象地点レコード</param>
        public string AddTargetRecord(Record record, bool a)
        {
            // The Id is the document Id, an underscore and the counter in seven digits; counter 3
            // gives _0000003.
            record.Id = $"{Id}_{nextId_:0000000}";
            // The new row goes at the end, so its index is the old count and its Number is count +
            // 2; with no targets yet, it is 2.
            record.Number = targetRecords_.Count + NumberStartTarget;
            targetRecords_.Add(record);
            ++nextId_;
            // 描画する。
            Layer?.AddMarker(record, TargetLabelSettings.CreateLabelText(record, false));
            return record.Id;
        }

        /// <summary>
        /// 対象地点レコードを挿入し、レイヤーに描画する。
        /// </summary>
        /// <param name="index">対象地点レコードのインデックス</param>
        /// <param name="record">対象地点レコード</param>
        public string InsertTargetRecord(int index, Record record, bool a)
        {
            // Same Id scheme and shared counter as AddTargetRecord.
            record.Id = $"{Id}_{nextId_:0000000}";
            record.Number = index + NumberStartTarget;
            targetRecords_.Insert(index, record);
            ++nextId_;
            // Every row from index onward moved down one place, so each is renumbered and
            // relabelled. For example, inserting at 0 into two targets gives Numbers 2, 3 and 4.
            for (int i = index; i < TargetRecords.Count; ++i)
            {
                TargetRecords[i].Number = i + NumberStartTarget;
                Layer?.UpdateLabelText(TargetRecords[i], TargetLabelSettings.CreateLabelText(TargetRecords[i], false));
            }
            // 描画する。
            Layer?.AddMarker(record, TargetLabelSettings.CreateLabelText(record, false));
            return record.Id;
        }

        /// <summary>
        /// 中心地点レコードを追加する。
        /// </summary>
        /// <param name="record">中心地点レコード</param>
        public void AddCenterRecord(Record record)
        {
            // The shared counter means a center Id cannot match any target Id from this document.
            record.Id = $"{Id}_{nextId_:0000000}";
            // The first center gets Number 1, the next 2, and so on.
            record.Number = CenterRecords.Count + NumberStartCenter;
            CenterRecords.Add(record);
            ++nextId_;
            // 描画する。
            Layer?.AddMarker(record, CenterLabelSettings.CreateLabelText(record, true));
        }

        /// <summary>
        /// レコードを削除する。
        /// </summary>
        /// <param name="record">削除するレコード</param>
        /// <returns>true = 削除した、 false = 削除しなかった</returns>
        public override bool Remove(Record record)
        {
            // A center with the Id is removed if present; only otherwise is the target list tried.
            if (RemoveCenter(record))
            {
                return true;
            }
            return RemoveTarget(record);
        }

        /// <summary>
        /// 全ての地点を消去する。
        /// </summary>
        public void Clear()
        {
            // Both collections are cleared in place, raising their change notifications, and all
            // layer objects are removed. The Id counter is not reset.
            TargetRecords.Clear();
            CenterRecords.Clear();
            Layer?.ClearObject();
        }

        /// <summary>
        /// 指定したレコードを全てのレコードから検索する
        /// </summary>
        /// <param name="id">検索するレコードのID</param>
        /// <returns>見つかったレコード。見つからなかった場合はnull</returns>
        public override Record Find(string id)
        {
            // Returns the center with the Id if there is one, else the target with it, else null.
            Record result = CenterRecords.Find(x => x.Id == id);
            if (result != null)
            {
                return result;
            }
            return TargetRecords.Find(x => x.Id == id);
        }

        /// <summary>
        /// 対象地点レコードの通し番号を再設定する。
        /// </summary>
        public void RenumberTargetRecord()
        {
            // Sets every target Number back to index + 2 and refreshes each label.
            for (int i = 0; i < TargetRecords.Count; ++i)
            {
                TargetRecords[i].Number = i + NumberStartTarget;
                Layer?.UpdateLabelText(TargetRecords[i], TargetLabelSettings.CreateLabelText(TargetRecords[i], false));
            }
        }

        /// <summary>
        /// ノードコードをクリアする。
        /// </summary>
        public override void ClearNode()
        {
            // Blanks the node code on every center and target; no layer update follows.
            foreach (Record record in CenterRecords)
            {
                record.Node = "";
            }
            foreach (Record record in TargetRecords)
            {
                record.Node = "";
            }
        }

        /// <summary>
        /// 経緯度の測地系切り替わり時の変換を行う
        /// </summary>
        /// <param name="oldDatum">切り替わり前の地図の測地系番号</param>
        /// <param name="newDatum">切り替わり後の地図の測地系番号</param>
        public override void UpdateDatum(int oldDatum, int newDatum)
        {
            // All coordinates are converted first. Then markers for centers and targets are moved,
            // and all labels are updated last.
            foreach (Record record in CenterRecords)
            {
                ConvertDatum(oldDatum, newDatum, record);
            }
            foreach (Record record in TargetRecords)
            {
                ConvertDatum(oldDatum, newDatum, record);
            }
            Layer?.MoveMarkers(CenterRecords);
            Layer?.MoveMarkers(TargetRecords);
            Layer?.UpdateAllLabel();
        }

        /// <summary>
        /// 地図オブジェクトを作成・追加する
        /// </summary>
        public override void AddAllMapObjects()
        {
            // Returns at once when no layer is attached.
            if (Layer == null)
            {
                return;
            }
            // Of the centers, only the one at index 0 is drawn here; all targets are drawn.
            if (CenterRecords.Count > 0)
            {
                Layer.AddMarker(CenterRecords[0], CenterLabelSettings.CreateLabelText(CenterRecords[0], true));
            }
            foreach (Record record in TargetRecords)
            {
                Layer.AddMarker(record, TargetLabelSettings.CreateLabelText(record, false));
            }
        }

        /// <summary>
        /// 地図オブジェクトへの表示情報を更新する
        /// </summary>
        /// <param name="record">更新するレコード</param>
        public override void UpdateLabelText(Record record)
        {
            if (Layer == null)
            {
                return;
            }
            // Uses center label settings when the Id is found among centers. Otherwise, including
            // for a record held by neither list, it uses target settings.
            if (CenterRecords.Exists(x => x.Id == record.Id))
            {
                Layer.UpdateLabelText(record, CenterLabelSettings.CreateLabelText(record, true));
            }
            else
            {
                Layer.UpdateLabelText(record, TargetLabelSettings.CreateLabelText(record, false));
            }
        }

        /// <summary>
        /// 個別に設定された地点アイコンのスタイルを削除する。
        /// </summary>
        public override void ClearIconStyle()
        {
            // Resets each record's own icon style; the document's IconStyle is not touched.
            for (int i = 0; i < TargetRecords.Count; ++i)
            {
                TargetRecords[i].IconStyle = null;
            }
            for (int i = 0; i < CenterRecords.Count; ++i)
            {
                CenterRecords[i].IconStyle = null;
            }
        }
        /// <summary>
        /// 個別に設定された地点ラベルのスタイルを削除する。
        /// </summary>
        public override void ClearLabelStyle()
        {
            // Resets each record's own label style; the document's LabelStyle is not touched.
            for (int i = 0; i < TargetRecords.Count; ++i)
            {
                TargetRecords[i].LabelStyle = null;
            }
            for (int i = 0; i < CenterRecords.Count; ++i)
            {
                CenterRecords[i].LabelStyle = null;
            }
        }

        /// <summary>
        /// 経緯度を設定する
        /// </summary>
        /// <param name="id">設定するレコードのID</param>
        /// <param name="lonLat">経緯度情報</param>
        public override void SetLonLat(string id, LonLat lonLat)
        {
            Record record = null;
            LabelTextSettings labelSettings = null;
            // Looks for the Id among centers, then targets, and keeps the matching label settings.
            // If neither matches, nothing below runs.
            var centerRecord = CenterRecords.Find(x => x.Id == id);
            if (centerRecord != null)
            {
                record = centerRecord;
                labelSettings = CenterLabelSettings;
            }
            else
            {
                var targetRecord = TargetRecords.Find(x => x.Id == id);
                if (targetRecord != null)
                {
                    record = targetRecord;
                    labelSettings = TargetLabelSettings;
                }
            }
            if (record != null)
            {
                // Six fixed decimals, so 35.5 is stored as "35.500000", formatted with the current
                // culture.
                record.Lon = lonLat.Lon.ToString("0.000000");
                record.Lat = lonLat.Lat.ToString("0.000000");
                // The node code, GeoLevel and ResultAddress are blanked every time a new position
                // is set.
                record.Node = "";
                record.GeoLevel = "";
                record.ResultAddress = "";
                // The marker is moved only with a layer present and when HasLonLat is true for the
                // record.
                if (Layer != null && record.HasLonLat)
                {
                    bool center = CenterRecords.Exists(x => x.Id == record.Id);
                    Layer.MoveMarker(record, labelSettings.CreateLabelText(record, center));
                    // With ShowLonLatNode on, the label is sent again after the marker moves.
                    if (labelSettings.ShowLonLatNode)
                    {
                        Layer.UpdateLabelText(record, labelSettings.CreateLabelText(record, center));
                    }
                }
            }
        }

        /// <summary>
        /// 地点情報を再表示させる
        /// </summary>
        public override void UpdateView()
        {
            // Calls Refresh on each collection's default view so bound lists rebuild their view of
            // the rows.
            CollectionViewSource.GetDefaultView(CenterRecords)?.Refresh();
            CollectionViewSource.GetDefaultView(TargetRecords)?.Refresh();
        }

        /// <summary>
        /// 選択上のレコードを更新する
        /// </summary>
        /// <param name="selectedRecords">選択されているレコードのリスト</param>
        public override void UpdateSelectedRecord(List<Record> selectedRecords)
        {
            // Keeps the same list object and swaps its contents, so existing references stay
            // current.
            SelectedTargetRecords.Clear();
            SelectedTargetRecords.AddRange(selectedRecords);
        }

        /// <summary>
        /// 指定したレコードを最上行方向に移動する
        /// </summary>
        /// <param name="records">移動するレコードの配列</param>
        public override void MoveUp(List<Record> records)
        {
            // Assumes target rows sorted by Number; a row's index is Number - 2. The selection is
            // packed from one row above its first member, so indexes 4 and 6 end at 3 and 4. A
            // selection already at the top does not move.
            if (records.Count > 0)
            {
                // The first Number - 3 gives the row above the first selected index; Math.Max
                // stops it at 0.
                int index = Math.Max(0, records[0].Number - 1 - 1 - (NumberStartTarget - 1));
                for (int i = 0; i < records.Count; ++i)
                {
                    // Numbers are read unchanged during the loop; later selected rows keep their
                    // index because every earlier removal and insert happens above them.
                    TargetRecords.RemoveAt(records[i].Number - 1 - (NumberStartTarget - 1));
                    TargetRecords.Insert(index + i, records[i]);
                }
                // Renumbers and relabels every row, since all rows in the moved range changed
                // index.
                for (int i = 0; i < TargetRecords.Count; ++i)
                {
                    TargetRecords[i].Number = i + NumberStartTarget;
                    Layer?.UpdateLabelText(TargetRecords[i], TargetLabelSettings.CreateLabelText(TargetRecords[i], false));
                }
            }
        }
        /// <summary>
        /// 指定したレコードを最下行方向に移動する
        /// </summary>
        /// <param name="records">移動するレコードの配列</param>
        public override void MoveDown(List<Record> records)
        {
            if (records.Count > 0)
            {
                // The last Number - 1 is the row below the last selected index, capped at the
                // bottom row. Working from the last row keeps earlier selected indexes valid. For
                // example, indexes 3 and 5 among ten rows move to 5 and 6.
                int index = Math.Min(TargetRecords.Count - 1, records[records.Count - 1].Number - (NumberStartTarget - 1));
                for (int i = records.Count - 1; i >= 0; --i)
                {
                    TargetRecords.RemoveAt(records[i].Number - 1 - (NumberStartTarget - 1));
                    TargetRecords.Insert(index - ((records.Count - 1) - i), records[i]);
                }
                // Renumbers and relabels every row after the downward move.
                for (int i = 0; i < TargetRecords.Count; ++i)
                {
                    TargetRecords[i].Number = i + NumberStartTarget;
                    Layer?.UpdateLabelText(TargetRecords[i], TargetLabelSettings.CreateLabelText(TargetRecords[i], false));
                }
            }
        }

        /// <summary>
        /// 指定したレコードを指定した位置に移動する
        /// </summary>
        /// <param name="index">移動先の位置</param>
        /// <param name="records">移動するレコードの配列</param>
        public override void Move(int index, List<Record> records)
        {
            if (records.Count > 0)
            {
                bool center = false;
                ObservableCollection<Record> records_ = TargetRecords;
                var numberStart = NumberStartTarget;
                LabelTextSettings settings = TargetLabelSettings;
                // A first record that is not a target switches the whole operation to the center
                // list, its numbering start and its label settings.
                if (!TargetRecords.Exists(x => x.Id == records[0].Id))
                {
                    center = true;
                    records_ = CenterRecords;
                    numberStart = NumberStartCenter;
                    settings = CenterLabelSettings;
                }
                // The index is clamped into the valid rows: negative values become 0, and values
                // past the end become the last index.
                int i = Math.Min(records_.Count - 1, Math.Max(0, index));
                // 選択で移動対象になっている行が上方にあるか、下方にあるか、含まれているかで3つに分類する。
                var movePrev = new List<Record>();
                // Selected rows are sorted against i by their index Number - numberStart: equal
                // sets included, greater goes to movePrev, smaller goes to moveCurrent.
                var moveCurrent = new List<Record>();
                bool included = false;
                foreach (Record record in records)
                {
                    if (i == record.Number - numberStart)
                    {
                        included = true;
                    }
                    else if (i < record.Number - numberStart)
                    {
                        movePrev.Add(record);
                    }
                    else
                    {
                        moveCurrent.Add(record);
                    }
                }
                // Rows from above are packed so the last one sits at prevIndex: immediately after
                // the target row when it is unselected, or immediately before it when it is
                // selected.
                int prevIndex = included ? i - 1 : i;
                // 選択行をすべて上に移動する
                for (int j = moveCurrent.Count - 1; j >= 0; --j)
                {
                    // Processing from the last row keeps the earlier ones at their Number-based
                    // index for ascending input, since changes happen below them.
                    records_.RemoveAt(moveCurrent[j].Number - 1 - (numberStart - 1));
                    records_.Insert(prevIndex - ((moveCurrent.Count - 1) - j), moveCurrent[j]);
                }
                // 番号を辻褄合わせる
                for (int j = 0; j < records_.Count; ++j)
                {
                    // This renumbering matters because the next loop locates each row from its
                    // Number.
                    records_[j].Number = j + numberStart;
                }
                // 選択した行を移動した場合は移動前の先頭の行（挿入位置）以降の行、移動していない場合は挿入位置を含む以降の行を下の動かしていく数
                int nextIndex = included || moveCurrent.Count > 0 ? i + 1 : i;
                // 対象行を下げる
                for (int j = 0; j < movePrev.Count; ++j)
                {
                    // Forward order works because each step removes and inserts above the
                    // remaining rows, so their Numbers still give their index.
                    records_.RemoveAt(movePrev[j].Number - 1 - (numberStart - 1));
                    records_.Insert(nextIndex + j, movePrev[j]);
                }
                // 番号を辻褄合わせる
                for (int j = 0; j < records_.Count; ++j)
                {
                    // A last full pass renumbers all rows and updates their labels using the
                    // chosen settings.
                    records_[j].Number = j + numberStart;
                    Layer?.UpdateLabelText(records_[j], settings.CreateLabelText(records_[j], center));
                }
            }
        }

        /// <summary>
        /// Assigning a new collection notifies listeners but does not renumber rows or redraw the
        /// layer.
        /// </summary>
        public ObservableCollection<Record> TargetRecords
        {
            get { return targetRecords_; }
            set { targetRecords_ = value; NotifyPropertyChanged("TargetRecords"); }
        }
        // 対象地点ラベル設定。
        public LabelTextSettings TargetLabelSettings { get; set; }
        /// <summary>
        /// This property is read-only; UpdateSelectedRecord changes its contents.
        /// </summary>
        public List<Record> SelectedTargetRecords
        {
            get { return selectedTargetRecords_; }
        }
        /// <summary>
        /// The setter swaps the collection and notifies, without layer or numbering work.
        /// </summary>
        public ObservableCollection<Record> CenterRecords
        {
            get { return centerRecords_; }
            set { centerRecords_ = value; NotifyPropertyChanged("CenterRecords"); }
        }
        // 中心地点ラベル設定。
        public LabelTextSettings CenterLabelSettings { get; set; }
        // 中心地点から削除する。
        private bool RemoveCenter(Record record)
        {
            bool result = false;
            // Matches by Id, so any instance with the same Id removes the stored center.
            int i = CenterRecords.FindIndex(x => x.Id == record.Id);
            if (i >= 0)
            {
                CenterRecords.RemoveAt(i);
                // Each later center moves up one index and gets Number j + 1.
                for (int j = i; j < CenterRecords.Count; ++j)
                {
                    CenterRecords[j].Number = j + NumberStartCenter;
                }
                Layer?.RemoveObject(record.Id);
                result = true;
            }
            return result;
        }
        /// <summary>
        /// 対象地点から削除する。
        /// </summary>
        private bool RemoveTarget(Record record)
        {
            bool result = false;
            // For example, removing index 2 from four targets leaves one row after it, which gets
            // Number 4.
            int i = TargetRecords.FindIndex(x => x.Id == record.Id);
            if (i >= 0)
            {
                TargetRecords.RemoveAt(i);
                for (int j = i; j < TargetRecords.Count; ++j)
                {
                    TargetRecords[j].Number = j + NumberStartTarget;
                }
                // Only rows from i onward are relabelled, because earlier rows keep their Number.
                if (Layer != null)
                {
                    Layer.RemoveObject(record.Id);
                    for (int j = i; j < TargetRecords.Count; ++j)
                    {
                        Layer.UpdateLabelText(TargetRecords[j], TargetLabelSettings.CreateLabelText(TargetRecords[j], false));
                    }
                }
                result = true;
            }
            return result;
        }

    }
}
