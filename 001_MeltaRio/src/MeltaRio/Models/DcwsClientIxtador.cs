/*
 * Two model classes live here. LabelTextSettings keeps an ordered list of LabelTextSetting entries
 * and turns a Record, LocRecord or DistRecord into a space-separated label built from the shown
 * entries. It stops at the OutOfArea text when a measure field holds it, and it keeps alternative
 * units of the same measure from being shown together. LayerManager keeps an ObservableCollection
 * of Layer objects whose index is meant to equal each layer's ZOrder, with index 0 at the front;
 * every add, remove, move or import renumbers the whole collection through UpdateOrder, which
 * pushes marker and line layer orders to the map referenced by Map through Global.ActMapIxtador.
 * Map must be assigned before Initialize or Add, since both hand it to map calls or new layers,
 * and Save and Load round-trip each layer's visibility, label visibility and order as JSON,
 * optionally zipped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace MeltaRio.Models
{
    internal class LabelTextSettings
    {
        /// <summary>
        /// Compared by value against measure strings in AppendMeasure, and appended as the closing
        /// text of a label when a measure matches it.
        /// </summary>
        private const string OutOfArea = "圏外";

        /// <summary>
        /// The order of this list is the order fields appear in labels; SortSettings replaces it
        /// with a reordered list.
        /// </summary>
        public System.Collections.Generic.List<MeltaRio.Models.LabelTextSetting> Settings { get; set; }

        public bool ShowLonLatNode
        {
            get
            {
                // Checks the field type of all entries, whether or not their Show flag is set.
                return Settings.Exists(x => x.FieldType == FieldType.Lon || x.FieldType == FieldType.Lat || x.FieldType == FieldType.Node);
            }
        }

        public LabelTextSettings()
        {
            Settings = new List<LabelTextSetting>();
        }

        public MeltaRio.Models.LabelTextSettings CreateClone()
        {
            // Each entry is copied into a new LabelTextSetting, so toggling Show on the clone
            // leaves this instance untouched.
            var clone = new LabelTextSettings();
            foreach (var setting in Settings)
            {
                clone.Settings.Add(new LabelTextSetting { FieldType = setting.FieldType, Name = setting.Name, Show = setting.Show });
            }
            return clone;
        }

        /// <summary>
        /// Shown fields are joined by single spaces in list order. With isCenter set, the Name
        /// field is followed by a space and a fixed suffix. Only number, name, lon, lat, node and
        /// load fields are handled; any time, distance or toll field type throws.
        /// </summary>
        public string CreateLabelText(MeltaRio.Models.Record record, bool isCenter = false)
        {
            var text = new StringBuilder();
            foreach (var setting in Settings)
            {
                if (!setting.Show)
                {
                    continue;
                }
                // A separator is written only once something is already in the text, so the label
                // never starts with a space; an empty value between two fields still leaves two
                // adjacent spaces.
                if (text.Length > 0)
                {
                    text.Append(" ");
                }
                switch (setting.FieldType)
                {
                    case FieldType.Number:
                        text.Append(record.Number);
                        break;
                    case FieldType.Name:
                        text.Append(record.Name);
                        if (isCenter)
                        {
                            // Length is 0 here only when Name is empty and it is the first shown
                            // field, in which case the suffix is written without a leading space.
                            if (text.Length > 0)
                            {
                                text.Append(" ");
                            }
                            text.Append("基準点");
                        }
                        break;
                    case FieldType.Lon:
                        text.Append(record.Lon);
                        break;
                    case FieldType.Lat:
                        text.Append(record.Lat);
                        break;
                    case FieldType.Node:
                        text.Append(record.Node);
                        break;
                    case FieldType.Load:
                        text.Append(record.Load);
                        break;
                    default:
                        throw new Exception();
                }
            }
            return text.ToString();
        }

        /// <summary>
        /// Follows the same joining rules as the Record overload, but measure fields go through
        /// AppendMeasure. Once a measure equals OutOfArea, that text is appended and the loop ends,
        /// so later fields are dropped; e.g. shown Name "A", DistKilo holding OutOfArea, then Node
        /// gives "A " followed by OutOfArea, with no Node. Toll values are appended as they are,
        /// without a unit.
        /// </summary>
        public string CreateLabelText(MeltaRio.Models.LocRecord record)
        {
            var text = new StringBuilder();
            foreach (var setting in Settings)
            {
                if (!setting.Show)
                {
                    continue;
                }
                if (text.Length > 0)
                {
                    text.Append(" ");
                }
                bool outOfArea = false;
                switch (setting.FieldType)
                {
                    case FieldType.Number:
                        text.Append(record.Number);
                        break;
                    case FieldType.Name:
                        text.Append(record.Name);
                        break;
                    case FieldType.TimeDsec:
                        outOfArea = AppendMeasure(text, record.TimeDsec, "(0.1秒)");
                        break;
                    case FieldType.TimeMinute:
                        outOfArea = AppendMeasure(text, record.TimeMinute, "分");
                        break;
                    case FieldType.TimeHour:
                        // Passing null writes the hour value with no unit suffix.
                        outOfArea = AppendMeasure(text, record.TimeHour, null);
                        break;
                    case FieldType.HighwayTimeDsec:
                        outOfArea = AppendMeasure(text, record.HighwayTimeDsec, "(0.1秒)");
                        break;
                    case FieldType.HighwayTimeMinute:
                        outOfArea = AppendMeasure(text, record.HighwayTimeMinute, "分");
                        break;
                    case FieldType.HighwayTimeHour:
                        outOfArea = AppendMeasure(text, record.HighwayTimeHour, null);
                        break;
                    case FieldType.DistMeter:
                        outOfArea = AppendMeasure(text, record.DistMeter, "m");
                        break;
                    case FieldType.DistKilo:
                        outOfArea = AppendMeasure(text, record.DistKilo, "km");
                        break;
                    case FieldType.HighwayDistMeter:
                        outOfArea = AppendMeasure(text, record.HighwayDistMeter, "m");
                        break;
                    case FieldType.HighwayDistKilo:
                        outOfArea = AppendMeasure(text, record.HighwayDistKilo, "km");
                        break;
                    case FieldType.TollSS:
                        text.Append(record.TollSS);
                        break;
                    case FieldType.TollS:
                        text.Append(record.TollS);
                        break;
                    case FieldType.TollM:
                        text.Append(record.TollM);
                        break;
                    case FieldType.TollL:
                        text.Append(record.TollL);
                        break;
                    case FieldType.TollLL:
                        text.Append(record.TollLL);
                        break;
                    case FieldType.Lon:
                        text.Append(record.Lon);
                        break;
                    case FieldType.Lat:
                        text.Append(record.Lat);
                        break;
                    case FieldType.Node:
                        text.Append(record.Node);
                        break;
                    default:
                        throw new Exception();
                }
                // The separator was already written before this field, so the OutOfArea text
                // follows a space unless it belongs to the first shown field.
                if (outOfArea)
                {
                    text.Append(OutOfArea);
                    // This breaks out of the foreach, not just the switch, which ends the label.
                    break;
                }
            }
            return text.ToString();
        }

        /// <summary>
        /// Handles only number, name, distance, lon, lat and node fields; any time, toll or highway
        /// field type throws.
        /// </summary>
        public string CreateLabelText(MeltaRio.Models.DistRecord record)
        {
            var text = new StringBuilder();
            foreach (var setting in Settings)
            {
                if (!setting.Show)
                {
                    continue;
                }
                if (text.Length > 0)
                {
                    text.Append(" ");
                }
                bool outOfArea = false;
                switch (setting.FieldType)
                {
                    case FieldType.Number:
                        text.Append(record.Number);
                        break;
                    case FieldType.Name:
                        text.Append(record.Name);
                        break;
                    case FieldType.DistMeter:
                        outOfArea = AppendMeasure(text, record.DistMeter, "m");
                        break;
                    case FieldType.DistKilo:
                        outOfArea = AppendMeasure(text, record.DistKilo, "km");
                        break;
                    case FieldType.Lon:
                        text.Append(record.Lon);
                        break;
                    case FieldType.Lat:
                        text.Append(record.Lat);
                        break;
                    case FieldType.Node:
                        text.Append(record.Node);
                        break;
                    default:
                        throw new Exception();
                }
                if (outOfArea)
                {
                    text.Append(OutOfArea);
                    break;
                }
            }
            return text.ToString();
        }

        /// <summary>
        /// HideExclusiveFields runs even when value is false, so clearing an entry also clears the
        /// other units of the same measure.
        /// </summary>
        public void SetShow(int index, bool value)
        {
            Settings[index].Show = value;
            HideExclusiveFields(Settings[index].FieldType);
        }

        /// <summary>
        /// Unlike SetShow, sibling units are hidden only when the entry is being turned on; turning
        /// it off leaves them as they are.
        /// </summary>
        public void SetShow2(int index, bool value)
        {
            Settings[index].Show = value;
            if (!Settings[index].Show)
            {
                return;
            }
            HideExclusiveFields(Settings[index].FieldType);
        }

        /// <summary>
        /// LINQ Join yields results in the order of items, so Settings takes the order of the item
        /// names. Entries with no matching name are dropped, and a name appearing twice in either
        /// list produces repeated entries. The existing LabelTextSetting objects are reused, not
        /// copied.
        /// </summary>
        public void SortSettings(System.Collections.Generic.List<MeltaRio.Models.LabelItem> items)
        {
            Settings = items.Join(Settings, item => item.Name, setting => setting.Name, (item, setting) => setting).ToList();
        }

        /// <summary>
        /// Returns true without writing anything when value equals OutOfArea, leaving the caller to
        /// write that text and stop. Otherwise it writes the value and the optional unit and
        /// returns false.
        /// </summary>
        private static bool AppendMeasure(StringBuilder text, string value, string unit)
        {
            if (value == OutOfArea)
            {
                return true;
            }
            text.Append(value);
            if (unit != null)
            {
                text.Append(unit);
            }
            return false;
        }

        /// <summary>
        /// Defines groups of alternative units for one measure: general time, highway time,
        /// distance and highway distance. Showing one member hides the others in its group. The
        /// shown type is not in its own array, so its Show flag is left alone, and types outside
        /// these groups change nothing.
        /// </summary>
        private void HideExclusiveFields(FieldType shownType)
        {
            FieldType[] exclusive;
            switch (shownType)
            {
                case FieldType.TimeDsec:
                    exclusive = new[] { FieldType.TimeMinute, FieldType.TimeHour };
                    break;
                case FieldType.TimeMinute:
                    exclusive = new[] { FieldType.TimeDsec, FieldType.TimeHour };
                    break;
                case FieldType.TimeHour:
                    exclusive = new[] { FieldType.TimeDsec, FieldType.TimeMinute };
                    break;
                case FieldType.HighwayTimeDsec:
                    exclusive = new[] { FieldType.HighwayTimeMinute, FieldType.HighwayTimeHour };
                    break;
                case FieldType.HighwayTimeMinute:
                    exclusive = new[] { FieldType.HighwayTimeDsec, FieldType.HighwayTimeHour };
                    break;
                case FieldType.HighwayTimeHour:
                    exclusive = new[] { FieldType.HighwayTimeDsec, FieldType.HighwayTimeMinute };
                    break;
                case FieldType.DistMeter:
                    exclusive = new[] { FieldType.DistKilo };
                    break;
                case FieldType.DistKilo:
                    exclusive = new[] { FieldType.DistMeter };
                    break;
                case FieldType.HighwayDistMeter:
                    exclusive = new[] { FieldType.HighwayDistKilo };
                    break;
                case FieldType.HighwayDistKilo:
                    exclusive = new[] { FieldType.HighwayDistMeter };
                    break;
                default:
                    return;
            }
            foreach (var setting in Settings)
            {
                if (exclusive.Contains(setting.FieldType))
                {
                    setting.Show = false;
                }
            }
        }
    }
}
namespace MeltaRio.Models
{
    internal class LayerManager : MeltaRio.ViewModels.ViewModelBase
    {
        /// <summary>
        /// Handle passed to every Global.ActMapIxtador call and to each new Layer.
        /// </summary>
        private nint map_;
        /// <summary>
        /// Index 0 is the front. After UpdateOrder each layer's ZOrder equals its index, and
        /// MoveTop, MoveZOrder and MoveLayer rely on that when they locate layers by ZOrder.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<MeltaRio.Models.Layer> layers_ = new System.Collections.ObjectModel.ObservableCollection<MeltaRio.Models.Layer>();

        public nint Map
        {
            get { return map_; }
            set { map_ = value; }
        }

        public System.Collections.ObjectModel.ObservableCollection<MeltaRio.Models.Layer> Layers
        {
            get { return layers_; }
            // Only replacing the whole collection raises PropertyChanged; Add, Remove and most
            // moves change it in place and rely on the collection's own change events.
            set
            {
                layers_ = value;
                NotifyPropertyChanged("Layers");
            }
        }

        public LayerManager() { }

        /// <summary>
        /// Registers the system layer on the map, so Map has to be assigned first.
        /// </summary>
        public void Initialize()
        {
            Global.ActMapIxtador.AddLayer(Map, "system", "system", 0, true, false, true);
        }

        public MeltaRio.Models.Layer Add(MeltaRio.Models.BaseDocument document)
        {
            // A document that already owns a layer keeps it; otherwise a new layer is made for the
            // current map. The layer goes to the front, and the whole list is renumbered.
            Layer layer = document.Layer ?? new Layer(map_, document);
            layers_.Insert(0, layer);
            UpdateOrder(layers_);
            document.Layer = layer;
            return layer;
        }

        public bool Remove(string layerId)
        {
            bool removed = false;
            int index = FindIndex(layerId);
            if (index >= 0)
            {
                // The map-side layer is removed before the list entry, then the remaining layers
                // are renumbered so that indexes and ZOrder match again.
                layers_[index].RemoveMapLayer();
                layers_.RemoveAt(index);
                UpdateOrder(layers_);
                removed = true;
            }
            return removed;
        }

        public MeltaRio.Models.Layer Find(string layerId)
        {
            int index = FindIndex(layerId);
            if (index >= 0)
            {
                return layers_[index];
            }
            return null;
        }

        public int FindIndex(string layerId)
        {
            return ObservableCollectionExtensions.FindIndex<Layer>(layers_, x => x.Id == layerId);
        }

        /// <summary>
        /// Rebuilds the collection with the chosen layer first and the rest in their previous
        /// order, e.g. A, B, C with C moved gives C, A, B, then swaps it in through Layers so
        /// PropertyChanged fires. Returns false for an unknown id, and true without changes when
        /// the layer is already at ZOrder 0.
        /// </summary>
        public bool MoveTop(string id)
        {
            int index = FindIndex(id);
            if (index < 0)
            {
                return false;
            }
            if (layers_[index].ZOrder == 0)
            {
                return true;
            }
            var ordered = new System.Collections.ObjectModel.ObservableCollection<Layer>();
            int zOrder = 0;
            layers_[index].ZOrder = zOrder++;
            ordered.Add(layers_[index]);
            for (int i = 0; i < layers_.Count; i++)
            {
                if (i != index)
                {
                    layers_[i].ZOrder = zOrder++;
                    ordered.Add(layers_[i]);
                }
            }
            // Reassigns the ZOrder values already set above and sends the new order to the map.
            UpdateOrder(ordered);
            Layers = ordered;
            return true;
        }

        /// <summary>
        /// Uses layer.ZOrder as the layer's current index, so it needs the numbering left by
        /// UpdateOrder. Returns true only when the layer is already at zOrder; after an actual move
        /// it returns false.
        /// </summary>
        public bool MoveZOrder(MeltaRio.Models.Layer layer, int zOrder)
        {
            bool result = false;
            if (layer.ZOrder == zOrder)
            {
                result = true;
            }
            else
            {
                layers_.RemoveAt(layer.ZOrder);
                layers_.Insert(zOrder, layer);
                UpdateOrder(layers_);
            }
            return result;
        }

        /// <summary>
        /// Moves the given layers into a contiguous block around index, which is clamped to
        /// 0..Count-1. Layers in front of the target are packed to end at the target position, or
        /// just before it when the target itself is selected. Layers behind it follow right after.
        /// Example: with A..F at 0..5, selecting B and F with index 3 first reinserts B at 3,
        /// giving A C D B E F, then F at 4, giving A C D B F E.
        /// </summary>
        public void MoveLayer(int index, System.Collections.Generic.List<MeltaRio.Models.Layer> layers)
        {
            if (layers.Count <= 0)
            {
                return;
            }
            int target = Math.Min(Layers.Count - 1, Math.Max(0, index));
            var below = new List<Layer>();
            var above = new List<Layer>();
            bool containsTarget = false;
            foreach (var layer in layers)
            {
                // below collects layers at larger indexes than the target, and above collects
                // those at smaller ones.
                if (target == layer.ZOrder)
                {
                    containsTarget = true;
                }
                else if (target < layer.ZOrder)
                {
                    below.Add(layer);
                }
                else
                {
                    above.Add(layer);
                }
            }
            int aboveEnd = containsTarget ? target - 1 : target;
            // With the selected layers in ascending ZOrder, walking from last to first keeps
            // earlier above entries at their recorded ZOrder, because each removal and reinsertion
            // only shifts positions at or after the removed index.
            for (int i = above.Count - 1; i >= 0; i--)
            {
                Layers.RemoveAt(above[i].ZOrder);
                Layers.Insert(aboveEnd - (above.Count - 1 - i), above[i]);
            }
            int belowStart = containsTarget || above.Count > 0 ? target + 1 : target;
            // Each below layer is reinserted at or before its old index, so later below entries,
            // which have larger ZOrder values, are still at their recorded positions.
            for (int i = 0; i < below.Count; i++)
            {
                Layers.RemoveAt(below[i].ZOrder);
                Layers.Insert(belowStart + i, below[i]);
            }
            // ZOrder values are stale during the loops above and are only corrected here.
            UpdateOrder(Layers);
        }

        /// <summary>
        /// Sets Visible on every layer and always returns true; HideAllLayers does the same with
        /// false.
        /// </summary>
        public bool ShowAllLayers()
        {
            foreach (var layer in layers_)
            {
                layer.Visible = true;
            }
            return true;
        }

        public bool HideAllLayers()
        {
            foreach (var layer in layers_)
            {
                layer.Visible = false;
            }
            return true;
        }

        /// <summary>
        /// Applies an exported layer list to layers that already exist. Entries are taken in
        /// ascending ZOrder, and each matching layer is moved to the next front position with its
        /// visibility and label flags restored. Layers not named in the file end up behind all
        /// named ones in their old relative order. Gaps in the exported ZOrder values, such as
        /// those left by layers Save skips, do not matter because only the sort order is used.
        /// </summary>
        public void Load(string filePath, bool zip)
        {
            var data = Utilities.ReadZipJson<MeltaRio.SerializeData.LayerExp>(filePath, zip);
            var (valid, message) = data.Validate();
            if (!valid)
            {
                throw new Exception("インポートデータの検証に失敗しました。(" + message + ")");
            }
            var items = data.LayerItems.OrderBy(x => x.ZOrder);
            int position = 0;
            foreach (var item in items)
            {
                int index = FindIndex(item.Id);
                if (index < 0)
                {
                    // An unknown id stops the import; layers already moved keep their new
                    // positions and flags, and UpdateOrder is not run.
                    throw new Exception("レイヤーのIDが見つかりませんでした。");
                }
                Layer layer = layers_[index];
                layer.Visible = item.IsVisible;
                layer.ShowLabel = item.IsLabelVisible;
                layers_.RemoveAt(index);
                layers_.Insert(position, layer);
                position++;
            }
            UpdateOrder(layers_);
        }

        /// <summary>
        /// Writes every layer's id, name, flags and current ZOrder as they are, so the layers
        /// skipped below leave gaps in the exported numbering.
        /// </summary>
        public void Save(string filePath, bool zip)
        {
            var data = new MeltaRio.SerializeData.LayerExp
            {
                Version = 1,
                DocumentType = 5,
                LayerItems = new List<MeltaRio.SerializeData.LayerExportItem>()
            };
            foreach (var layer in Layers)
            {
                // Layers with these fixed ids are left out of the export.
                if (layer.Id == "calcAreaTarget" || layer.Id == "calcCircleTarget" || layer.Id == "calcMatrixTarget"
                    || layer.Id == "calcOptPointTarget" || layer.Id == "calcRouteTarget")
                {
                    continue;
                }
                data.LayerItems.Add(new MeltaRio.SerializeData.LayerExportItem
                {
                    Id = layer.Id,
                    Name = layer.Name,
                    IsLabelVisible = layer.ShowLabel,
                    IsVisible = layer.Visible,
                    ZOrder = layer.ZOrder
                });
            }
            Utilities.WriteZipJson<MeltaRio.SerializeData.LayerExp>(filePath, data, zip);
        }

        /// <summary>
        /// Sets each ZOrder to its index and gives marker layers map orders 1..n, then line layers
        /// n+1..2n, so every marker layer is numbered before any line layer. With three layers,
        /// markers get 1, 2 and 3 and lines get 4, 5 and 6. A layer with no LineLayerId still uses
        /// up its number. Always returns true.
        /// </summary>
        private bool UpdateOrder(System.Collections.ObjectModel.ObservableCollection<MeltaRio.Models.Layer> layers)
        {
            int order = 0;
            foreach (var layer in layers)
            {
                layer.ZOrder = order;
                Global.ActMapIxtador.SetLayerZOrder(map_, layer.MarkerLayerId, order + 1);
                order++;
            }
            foreach (var layer in layers)
            {
                if (!string.IsNullOrEmpty(layer.LineLayerId))
                {
                    Global.ActMapIxtador.SetLayerZOrder(map_, layer.LineLayerId, order + 1);
                }
                order++;
            }
            return true;
        }
    }
}
