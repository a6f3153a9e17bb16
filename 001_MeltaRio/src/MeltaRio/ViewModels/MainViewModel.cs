/*
 * Acts as the view model behind the main map window. It holds the open documents, the map layers
 * and five calculation target documents, and it turns grid selections and dialog results into
 * changes on them. Most copy methods follow the same path: check the selected records, copy each
 * one into a target document, bring that document's layer to the top and redraw through the native
 * map handle. The Map property must be set before drawing, zooming or switching mouse modes,
 * because those calls pass map_ to Global.ActMapIxtador. The five calculation mode flags exclude
 * each other: switching one on switches the others off and empties their targets.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using ACT.ActMapIxtador;
using MeltaRio.Commands;
using MeltaRio.Models;
using MeltaRio.Views;

namespace MeltaRio.ViewModels
{
    /// <summary>
    /// MainViewModel
    /// </summary>
    internal class MainViewModel : ViewModelBase
    {
        #region Message

        /// <summary>
        /// Texts for the message boxes raised by the copy and centering methods. Entries ending in
        /// Format are string.Format templates, and their placeholders are filled with limits read
        /// from Global.Settings.User.UserInfo.
        /// </summary>
        private static class Message
        {
            /// <summary>
            /// Shown before an existing calculation center is replaced, since the area and circle
            /// targets hold only one center.
            /// </summary>
            public static readonly string AskCopyCenter =
                "計算の基準にする地点は1箇所だけ指定できます。" + Environment.NewLine +
                "入れ替えますか？";

            /// <summary>
            /// Shown when any selected record lacks longitude or latitude; the copy is then
            /// cancelled for the whole selection.
            /// </summary>
            public static readonly string CopyNoLonLat =
                "経緯度が設定されていないデータが含まれるため、コピーを実行しませんでした。" + Environment.NewLine +
                "住所検索または郵便番号検索を行って、経緯度を設定してください。";

            /// <summary>
            /// Takes two values: {0} receives CalcRouteMaxLocs, the limit the route copy checks,
            /// and {1} receives CalcOptRouteMaxLocs, which is only displayed.
            /// </summary>
            public static readonly string CopyMaxRouteLocOverFormat =
                "ルート計算の計算可能地点数は {0} 地点までです。" + Environment.NewLine +
                "(最短ルート計算は {1} 地点までです。)";

            /// <summary>
            /// Filled with CalcAreaMaxLocs; the area target checks use one less than this value
            /// because the center takes one slot.
            /// </summary>
            public static readonly string CopyMaxAreaLocOverFormat =
                "到達圏／流入圏計算の計算可能地点数は、" + Environment.NewLine +
                "計算の基準にする地点を含めて {0} 地点までです。";

            /// <summary>
            /// {0} appears twice because the start list and the end list are each checked against
            /// the same single limit.
            /// </summary>
            public static readonly string CopyMaxMatrixLocOverFormat =
                "発着マトリクス計算の計算可能地点数は、" + Environment.NewLine +
                "発地 {0} 地点×着地 {0} 地点までです。";

            /// <summary>
            /// Filled with CalcAreaMaxLocs, which the circle target checks share with the area
            /// target.
            /// </summary>
            public static readonly string CopyMaxCircleLocOverFormat =
                "直線距離圏計算の計算可能地点数は、" + Environment.NewLine +
                "計算の対象にする地点を含めて {0} 地点までです。";

            /// <summary>
            /// Filled with CalcOptPntMaxLocs, the limit for the optimal point target list.
            /// </summary>
            public static readonly string CopyMaxOptPointLocOverFormat =
                "最適拠点立地計算の計算可能地点数は {0} 地点までです。";

            /// <summary>
            /// Used when centering the map on a record or selection that has no coordinates.
            /// </summary>
            public static readonly string ShowMapCenterHasNotLonLat =
                "地点に経緯度が設定されていません。" + Environment.NewLine +
                "住所検索または郵便番号検索を行い、経緯度を設定してください。";
        }

        /// <summary>
        /// Caption shared by all copy related message boxes.
        /// </summary>
        private static class Caption
        {
            /// <summary>
            /// Caption for every error and warning box raised during copy operations.
            /// </summary>
            public const string Copy = "コピー";
        }

        #endregion

        #region Command

        /// <summary>
        /// The commands are static fields, so every binding to them shares one WrapCommand instance
        /// per command.
        /// </summary>
        public static readonly WrapCommand CalcRouteCommand = new WrapCommand(new CalcRouteCommand());

        public static readonly WrapCommand CalcOptRouteCommand = new WrapCommand(new CalcOptRouteCommand());

        public static readonly WrapCommand CalcAreaCommand = new WrapCommand(new CalcAreaCommand());

        public static readonly WrapCommand CalcMatrixCommand = new WrapCommand(new CalcMatrixCommand());

        public static readonly WrapCommand CalcCircleCommand = new WrapCommand(new CalcCircleCommand());

        public static readonly WrapCommand CalcOptPointCommand = new WrapCommand(new CalcOptPointCommand());

        public static readonly WrapCommand ShowAllLayersCommand = new WrapCommand(new ShowAllLayersCommand());

        public static readonly WrapCommand HideAllLayersCommand = new WrapCommand(new HideAllLayersCommand());

        public static readonly WrapCommand MoveTopLayerCommand = new WrapCommand(new MoveTopLayerCommand());

        public static readonly WrapCommand ImportCommand = new WrapCommand(new ImportCommand());

        public static readonly WrapCommand ExportCommand = new WrapCommand(new ExportCommand());

        public static readonly WrapCommand LoadDocumentCommand = new WrapCommand(new LoadDocumentCommand());

        public static readonly WrapCommand SaveDocumentCommand = new WrapCommand(new SaveDocumentCommand());

        public static readonly WrapCommand ClearCommand = new WrapCommand(new ClearWorkspaceCommand());

        public static readonly WrapCommand LoadCommand = new WrapCommand(new LoadWorkspaceCommand());

        public static readonly WrapCommand SaveCommand = new WrapCommand(new SaveWorkspaceCommand());

        public static readonly WrapCommand CloseDocumentCommand = new WrapCommand(new CloseDocumentCommand());

        #endregion

        #region Field

        /// <summary>
        /// Owner window; it is the parent of the message boxes, and its native handle is the owner
        /// of the style dialogs.
        /// </summary>
        private readonly MainWindow window_;

        /// <summary>
        /// Native map handle. It is zero until the Map property is set, and the mouse mode setters
        /// return false while it is still zero.
        /// </summary>
        private nint map_;

        /// <summary>
        /// Next number CreateNextCalcDocumentName tries; CloseDocuments sets it back to 1.
        /// </summary>
        private int calcResultNum_ = 1;

        /// <summary>
        /// Owns the list of open documents that FindDocument, IsNoData and the naming loop search.
        /// </summary>
        private readonly DocumentManager documentManager_ = new DocumentManager();

        private BaseDocument selectedDocument_;

        /// <summary>
        /// Holds one layer per document or calculation target; MoveTop on it decides which layer is
        /// drawn last.
        /// </summary>
        private readonly LayerManager layerManager_ = new LayerManager();

        private ObservableCollection<MapStyle> mapStyles_ = new ObservableCollection<MapStyle>();

        private MapStyle selectedMapStyle_;

        /// <summary>
        /// Starts true, so the layer panel is shown when the window opens.
        /// </summary>
        private bool showLayerView_ = true;

        /// <summary>
        /// Initial width of the layer panel: 200 device-independent pixels.
        /// </summary>
        private GridLength layerViewWidth_ = new GridLength(200);

        /// <summary>
        /// Starts true, so the standard mouse operation counts as active before any mode setter has
        /// run.
        /// </summary>
        private bool operationDefault_ = true;

        private bool operationSelectMarker_;

        private bool operationMoveMarker_;

        private bool operationMoveLabel_;

        private bool operationSelectRectangle_;

        private bool operationSelectCircle_;

        private bool operationZoomIn_;

        private bool operationZoomOut_;

        /// <summary>
        /// These five flags are kept exclusive by their property setters; more than one of them is
        /// never true after a setter has run.
        /// </summary>
        private bool calcRouteMode_;

        private bool calcAreaMode_;

        private bool calcMatrixMode_;

        private bool calcCircleMode_;

        private bool calcOptPointMode_;

        /// <summary>
        /// Cached copy of the map's zoom. The zoom methods refresh it from GetZoom after each
        /// successful change.
        /// </summary>
        private int zoomLevel_;

        /// <summary>
        /// The fixed Id values of the five target documents are the strings FindDocument matches
        /// against the first part of an object id. Changing one here means changing it there as
        /// well.
        /// </summary>
        private CalcRouteTargetDocument calcRouteTarget_ = new CalcRouteTargetDocument()
                                                           { Id = "calcRouteTarget", Name = "最短経路計算地点" };

        private CalcAreaTargetDocument calcAreaTarget_ = new CalcAreaTargetDocument()
                                                         { Id = "calcAreaTarget", Name = "到達圏計算地点" };

        private CalcMatrixTargetDocument calcMatrixTarget_ = new CalcMatrixTargetDocument()
                                                             { Id = "calcMatrixTarget", Name = "発着マトリクス計算地点" };

        private CalcCircleTargetDocument calcCircleTarget_ = new CalcCircleTargetDocument()
                                                             { Id = "calcCircleTarget", Name = "直線距離圏計算地点" };

        private CalcOptPointTargetDocument calcOptPointTarget_ = new CalcOptPointTargetDocument()
                                                                 { Id = "calcOptPointTarget", Name = "最適拠点立地計算地点" };

        /// <summary>
        /// Exposed through the CalcId property, which raises a change notification; this class
        /// itself does not read it.
        /// </summary>
        private string calcId_;

        private string roadName_;

        private string mapSizeMessage_ = "地図画面サイズ";

        /// <summary>
        /// Selects an entry of Datums by its Id value. The constructor copies it from
        /// Global.Settings when settings are loaded.
        /// </summary>
        private int datum_;

        private ObservableCollection<DatumData> datums_ = new ObservableCollection<DatumData>();

        private string datumMessage_ = "測地系";

        /// <summary>
        /// Public counter that CloseDocuments resets to 1. It raises no change notification.
        /// </summary>
        public int LocationNum { get; set; } = 1;

        #endregion

        #region Constructor

        /// <summary>
        /// Fills Datums with two entries whose Id values 0 and 1 are the values Datum switches
        /// between. It then copies the saved datum from Global.Settings if settings are loaded;
        /// otherwise Datum stays 0.
        /// </summary>
        public MainViewModel(MainWindow window)
        {
            window_ = window;

            datums_.Add(new DatumData { Id = 0, Name = "日本測地系（旧日本測地系）" });
            datums_.Add(new DatumData { Id = 1, Name = "世界測地系（JGD2000）" });

            if (Global.Settings != null)
            {
                datum_ = Global.Settings.Datum;
            }
        }

        #endregion

        #region Public method

        /// <summary>
        /// Builds a result name unique among open documents by raising CalcResultNum until no
        /// document has that name. Example: with documents named for 1 and 2 and CalcResultNum at
        /// 1, the loop tries 2 and then 3, and returns the name with 3, leaving CalcResultNum at 3.
        /// The counter is not moved past the returned number, so a second call made before a
        /// document with that name is added returns the same name.
        /// </summary>
        public string CreateNextCalcDocumentName()
        {
            string name = string.Format("計算結果 {0}", CalcResultNum);
            // Names are compared exactly, so a document named with a different spacing or number
            // format does not block a candidate.
            while (DocumentManager.Documents.Exists(x => x.Name == name))
            {
                name = string.Format("計算結果 {0}", ++CalcResultNum);
            }
            return name;
        }

        /// <summary>
        /// Passes point creation to DocumentManager and returns its result unchanged. Raising
        /// "Documents" afterwards lets bound document lists pick up the new entry.
        /// </summary>
        public string AddPoint(string id, string name, LonLat lonLat, Window window)
        {
            string ret = DocumentManager.AddPoint(id, name, lonLat, window);
            NotifyPropertyChanged("Documents");

            return ret;
        }

        /// <summary>
        /// Registers the document with DocumentManager and then with the layer manager, raising a
        /// notification after each. Only after both does it ask the document to add all its objects
        /// to the map.
        /// </summary>
        public void AddDocument(BaseDocument document)
        {
            this.DocumentManager.Add(document);
            NotifyPropertyChanged("Documents");

            layerManager_.Add(document);
            NotifyPropertyChanged("Layers");

            document.AddAllMapObjects();
        }

        /// <summary>
        /// Runs the same three steps as AddDocument for a document produced by a calculation.
        /// </summary>
        public void AddCalcResultDocument(BaseDocument document)
        {
            this.DocumentManager.Add(document);
            NotifyPropertyChanged("Documents");

            layerManager_.Add(document);
            NotifyPropertyChanged("Layers");

            document.AddAllMapObjects();
        }

        /// <summary>
        /// Collects every id first, because removing entries from DocumentManager.Documents inside
        /// a foreach over it would change the collection being enumerated. For each id the layer is
        /// removed before the document. Both counters then return to 1, so numbering of new
        /// locations and results starts over.
        /// </summary>
        public void CloseDocuments()
        {
            var keys = new List<string>();
            foreach (var doc in DocumentManager.Documents)
            {
                keys.Add(doc.Id);
            }
            foreach (var key in keys)
            {
                LayerManager.Remove(key);
                DocumentManager.Remove(key);
            }

            LocationNum = 1;
            CalcResultNum = 1;
        }

        /// <summary>
        /// Switches off whichever calculation mode is on. Setting a mode to false only stores the
        /// flag, so the target document contents stay in place; they are cleared only when another
        /// mode is switched on.
        /// </summary>
        public void CloseCalcTargetWindow()
        {
            if (CalcRouteMode)
            {
                CalcRouteMode = false;
            }
            if (CalcAreaMode)
            {
                CalcAreaMode = false;
            }
            if (CalcMatrixMode)
            {
                CalcMatrixMode = false;
            }
            if (CalcCircleMode)
            {
                CalcCircleMode = false;
            }
            if (CalcOptPointMode)
            {
                CalcOptPointMode = false;
            }
        }

        /// <summary>
        /// Adds the route target document to the layer manager and then links the created layer
        /// back to it through its Layer property. The document is not added to DocumentManager,
        /// which is why FindDocument looks up target documents separately.
        /// </summary>
        public void AddCalcRouteTargetLayer()
        {
            layerManager_.Add(CalcRouteTarget);
            CalcRouteTarget.Layer = layerManager_.Find(CalcRouteTarget.Id);
        }

        /// <summary>
        /// Clears the document's link to its layer before the layer is removed, then redraws the
        /// map.
        /// </summary>
        public void RemoveCalcRouteTargetLayer()
        {
            CalcRouteTarget.Layer = null;
            LayerManager.Remove(CalcRouteTarget.Id);
            DrawMap();
        }

        /// <summary>
        /// Same pairing as AddCalcRouteTargetLayer, for the area target document.
        /// </summary>
        public void AddCalcAreaTargetLayer()
        {
            layerManager_.Add(CalcAreaTarget);
            CalcAreaTarget.Layer = layerManager_.Find(CalcAreaTarget.Id);
        }

        /// <summary>
        /// Unlinks, removes and redraws in the same order as RemoveCalcRouteTargetLayer.
        /// </summary>
        public void RemoveCalcAreaTargetLayer()
        {
            CalcAreaTarget.Layer = null;
            LayerManager.Remove(CalcAreaTarget.Id);
            DrawMap();
        }

        /// <summary>
        /// Same pairing as AddCalcRouteTargetLayer, for the matrix target document.
        /// </summary>
        public void AddCalcMatrixTargetLayer()
        {
            layerManager_.Add(CalcMatrixTarget);
            CalcMatrixTarget.Layer = layerManager_.Find(CalcMatrixTarget.Id);
        }

        public void RemoveCalcMatrixTargetLayer()
        {
            CalcMatrixTarget.Layer = null;
            LayerManager.Remove(CalcMatrixTarget.Id);
            DrawMap();
        }

        /// <summary>
        /// Same pairing as AddCalcRouteTargetLayer, for the circle target document.
        /// </summary>
        public void AddCalcCircleTargetLayer()
        {
            layerManager_.Add(CalcCircleTarget);
            CalcCircleTarget.Layer = layerManager_.Find(CalcCircleTarget.Id);
        }

        public void RemoveCalcCircleTargetLayer()
        {
            CalcCircleTarget.Layer = null;
            LayerManager.Remove(CalcCircleTarget.Id);
            DrawMap();
        }

        /// <summary>
        /// Same pairing as AddCalcRouteTargetLayer, for the optimal point target document.
        /// </summary>
        public void AddCalcOptPointTargetLayer()
        {
            layerManager_.Add(CalcOptPointTarget);
            CalcOptPointTarget.Layer = layerManager_.Find(CalcOptPointTarget.Id);
        }

        public void RemoveCalcOptPointTargetLayer()
        {
            CalcOptPointTarget.Layer = null;
            LayerManager.Remove(CalcOptPointTarget.Id);
            DrawMap();
        }

        #endregion

        #region Utility method

        /// <summary>
        /// Object ids are split at '_' and the first part is taken as the owning document id:
        /// "docA_12" looks up "docA", and an id with no '_' is used whole. Documents in
        /// DocumentManager are checked first, so one of them with a target's fixed id would win
        /// over the target. After that the five target documents are compared by their fixed ids.
        /// Returns null when nothing matches.
        /// </summary>
        public BaseDocument FindDocument(string objectId)
        {
            var ids = objectId.Split('_');
            var index = DocumentManager.FindIndex(ids[0]);
            if (index >= 0)
            {
                return DocumentManager.Documents[index];
            }
            if (ids[0] == "calcRouteTarget")
            {
                return CalcRouteTarget;
            }
            if (ids[0] == "calcAreaTarget")
            {
                return CalcAreaTarget;
            }
            if (ids[0] == "calcMatrixTarget")
            {
                return CalcMatrixTarget;
            }
            if (ids[0] == "calcCircleTarget")
            {
                return CalcCircleTarget;
            }
            if (ids[0] == "calcOptPointTarget")
            {
                return CalcOptPointTarget;
            }
            return null;
        }

        /// <summary>
        /// Does nothing when no row is selected; otherwise reads the selected rows as Record
        /// objects and passes them to the list overload.
        /// </summary>
        public void AddCalcRouteTarget(DataGrid view)
        {
            if (view.SelectedItems.Count > 0)
            {
                var selectedRecords = WpfUtilities.GetSelectedItems<Record>(view);
                AddCalcRouteTarget(selectedRecords);
            }
        }

        /// <summary>
        /// Appends copies of the records to the route target. Every record must have coordinates;
        /// otherwise an error is shown and nothing is copied, even if earlier records were valid.
        /// The combined count is then checked against CalcRouteMaxLocs. Example: with a limit of 10
        /// and 8 locations already present, adding 2 passes (10 is not above 10), and adding 3 is
        /// refused with a warning.
        /// </summary>
        public void AddCalcRouteTarget(List<Record> selectedRecords)
        {
            var userInfo = Global.Settings.User.UserInfo;

            foreach (var record in selectedRecords)
            {
                if (!record.HasLonLat)
                {
                    WpfUtilities.ShowErrorMessage(Window, Message.CopyNoLonLat, Caption.Copy);
                    return;
                }
            }

            if (CalcRouteTarget.LocRecords.Count + selectedRecords.Count > userInfo.CalcRouteMaxLocs)
            {
                WpfUtilities.ShowWarningMessage(Window,
                                                string.Format(Message.CopyMaxRouteLocOverFormat, userInfo.CalcRouteMaxLocs, userInfo.CalcOptRouteMaxLocs),
                                                Caption.Copy);
                return;
            }

            // Each copy takes name, coordinates and node from the source. The style holders go
            // through CreateClone rather than being assigned by reference.
            foreach (var record in selectedRecords)
            {
                var newRecord = CalcRouteTarget.CreateLocRecord();
                newRecord.Name = record.Name;
                newRecord.Lon = record.Lon;
                newRecord.Lat = record.Lat;
                newRecord.Node = record.Node;
                newRecord.IconStyle = IconStyleHolder.CreateClone(record.IconStyle);
                newRecord.LabelStyle = LabelStyleHolder.CreateClone(record.LabelStyle);
                CalcRouteTarget.AddLocRecord(newRecord);
            }

            // Brings the target's layer to the top of the layer order and then redraws.
            LayerManager.MoveTop(CalcRouteTarget.Id);
            DrawMap();
        }

        /// <summary>
        /// Same checks as AddCalcRouteTarget, but the copies are inserted at index instead of
        /// appended.
        /// </summary>
        public void InsertCalcRouteTarget(int index, List<Record> selectedRecords)
        {
            var userInfo = Global.Settings.User.UserInfo;

            foreach (var record in selectedRecords)
            {
                if (!record.HasLonLat)
                {
                    WpfUtilities.ShowErrorMessage(Window, Message.CopyNoLonLat, Caption.Copy);
                    return;
                }
            }

            if (CalcRouteTarget.LocRecords.Count + selectedRecords.Count > userInfo.CalcRouteMaxLocs)
            {
                WpfUtilities.ShowWarningMessage(Window,
                                                string.Format(Message.CopyMaxRouteLocOverFormat, userInfo.CalcRouteMaxLocs, userInfo.CalcOptRouteMaxLocs),
                                                Caption.Copy);
                return;
            }

            // Each record is inserted at the same index in reverse order, which keeps the
            // selection order. Example: for A, B, C at index 2, C goes in first, then B and A each
            // push the earlier ones down, leaving A, B, C at positions 2, 3 and 4.
            foreach (var record in selectedRecords.Reverse<Record>())
            {
                var newRecord = CalcRouteTarget.CreateLocRecord();
                newRecord.Name = record.Name;
                newRecord.Lon = record.Lon;
                newRecord.Lat = record.Lat;
                newRecord.Node = record.Node;
                newRecord.IconStyle = IconStyleHolder.CreateClone(record.IconStyle);
                newRecord.LabelStyle = LabelStyleHolder.CreateClone(record.LabelStyle);
                CalcRouteTarget.InsertLocRecord(index, newRecord, true);
            }

            LayerManager.MoveTop(CalcRouteTarget.Id);
            DrawMap();
        }

        /// <summary>
        /// Forwards the grid selection to the list overload when at least one row is selected.
        /// </summary>
        public void AddCalcAreaCenter(DataGrid view)
        {
            if (view.SelectedItems.Count > 0)
            {
                var selectedRecords = WpfUtilities.GetSelectedItems<Record>(view);
                AddCalcAreaCenter(selectedRecords);
            }
        }

        /// <summary>
        /// Sets the area center from the first selected record only; the other records are checked
        /// for coordinates but not copied. The list must hold at least one record, which the
        /// DataGrid overload guarantees. No count limit applies to the center.
        /// </summary>
        public void AddCalcAreaCenter(List<Record> selectedRecords)
        {
            foreach (var record in selectedRecords)
            {
                if (!record.HasLonLat)
                {
                    WpfUtilities.ShowErrorMessage(Window, Message.CopyNoLonLat, Caption.Copy);
                    return;
                }
            }

            // The target holds a single center. If one exists, the user is asked before it is
            // removed, and answering no leaves the target unchanged.
            if (CalcAreaTarget.CenterRecords.Count > 0)
            {
                if (WpfUtilities.ShowYesNoMessage(Window, Message.AskCopyCenter, "確認") == MessageBoxResult.Yes)
                {
                    CalcAreaTarget.Remove(CalcAreaTarget.CenterRecords[0]);
                }
                else
                {
                    return;
                }
            }

            var newRecord = CalcAreaTarget.CreateTargetRecord();
            newRecord.Name = selectedRecords[0].Name;
            newRecord.Lon = selectedRecords[0].Lon;
            newRecord.Lat = selectedRecords[0].Lat;
            newRecord.Node = selectedRecords[0].Node;
            newRecord.IconStyle = IconStyleHolder.CreateClone(selectedRecords[0].IconStyle);
            newRecord.LabelStyle = LabelStyleHolder.CreateClone(selectedRecords[0].LabelStyle);
            CalcAreaTarget.AddCenterRecord(newRecord);

            LayerManager.MoveTop(CalcAreaTarget.Id);
            DrawMap();
        }

        /// <summary>
        /// Forwards the grid selection to the list overload when at least one row is selected.
        /// </summary>
        public void AddCalcAreaTarget(DataGrid view)
        {
            if (view.SelectedItems.Count > 0)
            {
                var selectedRecords = WpfUtilities.GetSelectedItems<Record>(view);
                AddCalcAreaTarget(selectedRecords);
            }
        }

        /// <summary>
        /// Appends copies of the records to the area target after the same coordinate check used by
        /// the other copy methods.
        /// </summary>
        public void AddCalcAreaTarget(List<Record> selectedRecords)
        {
            foreach (var record in selectedRecords)
            {
                if (!record.HasLonLat)
                {
                    WpfUtilities.ShowErrorMessage(Window, Message.CopyNoLonLat, Caption.Copy);
                    return;
                }
            }

            var userInfo = Global.Settings.User.UserInfo;
            // One slot of CalcAreaMaxLocs is kept for the center, so targets may fill only the
            // limit minus one. Example: with a limit of 10 and 7 targets present, adding 2 gives 9
            // and passes, while adding 3 gives 10, which is above 9, and is refused.
            if (CalcAreaTarget.TargetRecords.Count + selectedRecords.Count > userInfo.CalcAreaMaxLocs - 1)
            {
                WpfUtilities.ShowWarningMessage(Window,
                                                string.Format(Message.CopyMaxAreaLocOverFormat, userInfo.CalcAreaMaxLocs),
                                                Caption.Copy);
                return;
            }

            foreach (var record in selectedRecords)
            {
                var newRecord = CalcAreaTarget.CreateTargetRecord();
                newRecord.Name = record.Name;
                newRecord.Lon = record.Lon;
                newRecord.Lat = record.Lat;
                newRecord.Node = record.Node;
                newRecord.IconStyle = IconStyleHolder.CreateClone(record.IconStyle);
                newRecord.LabelStyle = LabelStyleHolder.CreateClone(record.LabelStyle);
                CalcAreaTarget.AddTargetRecord(newRecord, true);
            }

            LayerManager.MoveTop(CalcAreaTarget.Id);
            DrawMap();
        }

        /// <summary>
        /// Inserts at index with the same checks as AddCalcAreaTarget; reverse iteration keeps the
        /// selected order at the insertion point.
        /// </summary>
        public void InsertCalcAreaTarget(int index, List<Record> selectedRecords)
        {
            var userInfo = Global.Settings.User.UserInfo;

            foreach (var record in selectedRecords)
            {
                if (!record.HasLonLat)
                {
                    WpfUtilities.ShowErrorMessage(Window, Message.CopyNoLonLat, Caption.Copy);
                    return;
                }
            }

            if (CalcAreaTarget.TargetRecords.Count + selectedRecords.Count > userInfo.CalcAreaMaxLocs - 1)
            {
                WpfUtilities.ShowWarningMessage(Window,
                                                string.Format(Message.CopyMaxAreaLocOverFormat, userInfo.CalcAreaMaxLocs),
                                                Caption.Copy);
                return;
            }

            foreach (var record in selectedRecords.Reverse<Record>())
            {
                var newRecord = CalcAreaTarget.CreateTargetRecord();
                newRecord.Name = record.Name;
                newRecord.Lon = record.Lon;
                newRecord.Lat = record.Lat;
                newRecord.Node = record.Node;
                newRecord.IconStyle = IconStyleHolder.CreateClone(record.IconStyle);
                newRecord.LabelStyle = LabelStyleHolder.CreateClone(record.LabelStyle);
                CalcAreaTarget.InsertTargetRecord(index, newRecord, true);
            }

            LayerManager.MoveTop(CalcAreaTarget.Id);
            DrawMap();
        }

        /// <summary>
        /// Forwards the grid selection to the list overload when at least one row is selected.
        /// </summary>
        public void AddCalcMatrixStart(DataGrid view)
        {
            if (view.SelectedItems.Count > 0)
            {
                var selectedRecords = WpfUtilities.GetSelectedItems<Record>(view);
                AddCalcMatrixStart(selectedRecords);
            }
        }

        /// <summary>
        /// Appends copies to the matrix start list. The start count is checked on its own against
        /// CalcAreaMaxLocs, with no slot reserved.
        /// </summary>
        public void AddCalcMatrixStart(List<Record> selectedRecords)
        {
            var userInfo = Global.Settings.User.UserInfo;

            foreach (var record in selectedRecords)
            {
                if (!record.HasLonLat)
                {
                    WpfUtilities.ShowErrorMessage(Window, Message.CopyNoLonLat, Caption.Copy);
                    return;
                }
            }

            // Only StartRecords are counted here; end points are limited separately by the same
            // value.
            if (CalcMatrixTarget.StartRecords.Count + selectedRecords.Count > userInfo.CalcAreaMaxLocs)
            {
                WpfUtilities.ShowWarningMessage(Window,
                                                string.Format(Message.CopyMaxMatrixLocOverFormat, userInfo.CalcAreaMaxLocs),
                                                Caption.Copy);
                return;
            }

            foreach (var record in selectedRecords)
            {
                var newRecord = CalcMatrixTarget.CreateRecord();
                newRecord.Name = record.Name;
                newRecord.Lon = record.Lon;
                newRecord.Lat = record.Lat;
                newRecord.Node = record.Node;
                newRecord.IconStyle = IconStyleHolder.CreateClone(record.IconStyle);
                newRecord.LabelStyle = LabelStyleHolder.CreateClone(record.LabelStyle);
                CalcMatrixTarget.AddStartRecord(newRecord, true);
            }

            LayerManager.MoveTop(CalcMatrixTarget.Id);
            DrawMap();
        }

        /// <summary>
        /// Inserts at index with the same checks as AddCalcMatrixStart, iterating in reverse to
        /// keep the selected order.
        /// </summary>
        public void InsertCalcMatrixStart(int index, List<Record> selectedRecords)
        {
            var userInfo = Global.Settings.User.UserInfo;

            foreach (var record in selectedRecords)
            {
                if (!record.HasLonLat)
                {
                    WpfUtilities.ShowErrorMessage(Window, Message.CopyNoLonLat, Caption.Copy);
                    return;
                }
            }

            if (CalcMatrixTarget.StartRecords.Count + selectedRecords.Count > userInfo.CalcAreaMaxLocs)
            {
                WpfUtilities.ShowWarningMessage(Window,
                                                string.Format(Message.CopyMaxMatrixLocOverFormat, userInfo.CalcAreaMaxLocs),
                                                Caption.Copy);
                return;
            }

            foreach (var record in selectedRecords.Reverse<Record>())
            {
                var newRecord = CalcMatrixTarget.CreateRecord();
                newRecord.Name = record.Name;
                newRecord.Lon = record.Lon;
                newRecord.Lat = record.Lat;
                newRecord.Node = record.Node;
                newRecord.IconStyle = IconStyleHolder.CreateClone(record.IconStyle);
                newRecord.LabelStyle = LabelStyleHolder.CreateClone(record.LabelStyle);
                CalcMatrixTarget.InsertStartRecord(index, newRecord, true);
            }

            LayerManager.MoveTop(CalcMatrixTarget.Id);
            DrawMap();
        }

        /// <summary>
        /// Forwards the grid selection to the list overload when at least one row is selected.
        /// </summary>
        public void AddCalcMatrixEnd(DataGrid view)
        {
            if (view.SelectedItems.Count > 0)
            {
                var selectedRecords = WpfUtilities.GetSelectedItems<Record>(view);
                AddCalcMatrixEnd(selectedRecords);
            }
        }

        /// <summary>
        /// Appends copies to the matrix end list. The end count is checked against CalcAreaMaxLocs
        /// independently of the start list.
        /// </summary>
        public void AddCalcMatrixEnd(List<Record> selectedRecords)
        {
            var userInfo = Global.Settings.User.UserInfo;

            foreach (var record in selectedRecords)
            {
                if (!record.HasLonLat)
                {
                    WpfUtilities.ShowErrorMessage(Window, Message.CopyNoLonLat, Caption.Copy);
                    return;
                }
            }

            if (CalcMatrixTarget.EndRecords.Count + selectedRecords.Count > userInfo.CalcAreaMaxLocs)
            {
                WpfUtilities.ShowWarningMessage(Window,
                                                string.Format(Message.CopyMaxMatrixLocOverFormat, userInfo.CalcAreaMaxLocs),
                                                Caption.Copy);
                return;
            }

            foreach (var record in selectedRecords)
            {
                var newRecord = CalcMatrixTarget.CreateRecord();
                newRecord.Name = record.Name;
                newRecord.Lon = record.Lon;
                newRecord.Lat = record.Lat;
                newRecord.Node = record.Node;
                newRecord.IconStyle = IconStyleHolder.CreateClone(record.IconStyle);
                newRecord.LabelStyle = LabelStyleHolder.CreateClone(record.LabelStyle);
                CalcMatrixTarget.AddEndRecord(newRecord);
            }

            LayerManager.MoveTop(CalcMatrixTarget.Id);
            DrawMap();
        }

        /// <summary>
        /// Inserts into the end list at index with the same checks as AddCalcMatrixEnd, reversing
        /// to preserve the selected order.
        /// </summary>
        public void InsertCalcMatrixEnd(int index, List<Record> selectedRecords)
        {
            var userInfo = Global.Settings.User.UserInfo;

            foreach (var record in selectedRecords)
            {
                if (!record.HasLonLat)
                {
                    WpfUtilities.ShowErrorMessage(Window, Message.CopyNoLonLat, Caption.Copy);
                    return;
                }
            }

            if (CalcMatrixTarget.EndRecords.Count + selectedRecords.Count > userInfo.CalcAreaMaxLocs)
            {
                WpfUtilities.ShowWarningMessage(Window,
                                                string.Format(Message.CopyMaxMatrixLocOverFormat, userInfo.CalcAreaMaxLocs),
                                                Caption.Copy);
                return;
            }

            foreach (var record in selectedRecords.Reverse<Record>())
            {
                var newRecord = CalcMatrixTarget.CreateRecord();
                newRecord.Name = record.Name;
                newRecord.Lon = record.Lon;
                newRecord.Lat = record.Lat;
                newRecord.Node = record.Node;
                newRecord.IconStyle = IconStyleHolder.CreateClone(record.IconStyle);
                newRecord.LabelStyle = LabelStyleHolder.CreateClone(record.LabelStyle);
                CalcMatrixTarget.InsertEndRecord(index, newRecord);
            }

            LayerManager.MoveTop(CalcMatrixTarget.Id);
            DrawMap();
        }

        /// <summary>
        /// Forwards the grid selection to the list overload when at least one row is selected.
        /// </summary>
        public void AddCalcCircleCenter(DataGrid view)
        {
            if (view.SelectedItems.Count > 0)
            {
                var selectedRecords = WpfUtilities.GetSelectedItems<Record>(view);
                AddCalcCircleCenter(selectedRecords);
            }
        }

        /// <summary>
        /// Replaces or sets the circle center from the first selected record, asking first when a
        /// center already exists, following the same steps as AddCalcAreaCenter. The list must not
        /// be empty.
        /// </summary>
        public void AddCalcCircleCenter(List<Record> selectedRecords)
        {
            foreach (var record in selectedRecords)
            {
                if (!record.HasLonLat)
                {
                    WpfUtilities.ShowErrorMessage(Window, Message.CopyNoLonLat, Caption.Copy);
                    return;
                }
            }

            if (CalcCircleTarget.CenterRecords.Count > 0)
            {
                if (WpfUtilities.ShowYesNoMessage(Window, Message.AskCopyCenter, "確認") == MessageBoxResult.Yes)
                {
                    CalcCircleTarget.Remove(CalcCircleTarget.CenterRecords[0]);
                }
                else
                {
                    return;
                }
            }

            var newRecord = CalcCircleTarget.CreateTargetRecord();
            newRecord.Name = selectedRecords[0].Name;
            newRecord.Lon = selectedRecords[0].Lon;
            newRecord.Lat = selectedRecords[0].Lat;
            newRecord.Node = selectedRecords[0].Node;
            newRecord.IconStyle = IconStyleHolder.CreateClone(selectedRecords[0].IconStyle);
            newRecord.LabelStyle = LabelStyleHolder.CreateClone(selectedRecords[0].LabelStyle);
            CalcCircleTarget.AddCenterRecord(newRecord);

            LayerManager.MoveTop(CalcCircleTarget.Id);
            DrawMap();
        }

        /// <summary>
        /// Forwards the grid selection to the list overload when at least one row is selected.
        /// </summary>
        public void AddCalcCircleTarget(DataGrid view)
        {
            if (view.SelectedItems.Count > 0)
            {
                var selectedRecords = WpfUtilities.GetSelectedItems<Record>(view);
                AddCalcCircleTarget(selectedRecords);
            }
        }

        /// <summary>
        /// Appends copies to the circle target list after the coordinate check.
        /// </summary>
        public void AddCalcCircleTarget(List<Record> selectedRecords)
        {
            var userInfo = Global.Settings.User.UserInfo;

            foreach (var record in selectedRecords)
            {
                if (!record.HasLonLat)
                {
                    WpfUtilities.ShowErrorMessage(Window, Message.CopyNoLonLat, Caption.Copy);
                    return;
                }
            }

            // As for the area target, one slot of CalcAreaMaxLocs is kept for the center. With a
            // limit of 5 and 4 targets present, adding even one is refused.
            if (CalcCircleTarget.TargetRecords.Count + selectedRecords.Count > userInfo.CalcAreaMaxLocs - 1)
            {
                WpfUtilities.ShowWarningMessage(Window,
                                                string.Format(Message.CopyMaxCircleLocOverFormat, userInfo.CalcAreaMaxLocs),
                                                Caption.Copy);
                return;
            }

            foreach (var record in selectedRecords)
            {
                var newRecord = CalcCircleTarget.CreateTargetRecord();
                newRecord.Name = record.Name;
                newRecord.Lon = record.Lon;
                newRecord.Lat = record.Lat;
                newRecord.Node = record.Node;
                newRecord.IconStyle = IconStyleHolder.CreateClone(record.IconStyle);
                newRecord.LabelStyle = LabelStyleHolder.CreateClone(record.LabelStyle);
                CalcCircleTarget.AddTargetRecord(newRecord, true);
            }

            LayerManager.MoveTop(CalcCircleTarget.Id);
            DrawMap();
        }

        /// <summary>
        /// Inserts at index with the same checks as AddCalcCircleTarget, reversing to keep the
        /// selected order.
        /// </summary>
        public void InsertCalcCircleTarget(int index, List<Record> selectedRecords)
        {
            var userInfo = Global.Settings.User.UserInfo;

            foreach (var record in selectedRecords)
            {
                if (!record.HasLonLat)
                {
                    WpfUtilities.ShowErrorMessage(Window, Message.CopyNoLonLat, Caption.Copy);
                    return;
                }
            }

            if (CalcCircleTarget.TargetRecords.Count + selectedRecords.Count > userInfo.CalcAreaMaxLocs - 1)
            {
                WpfUtilities.ShowWarningMessage(Window,
                                                string.Format(Message.CopyMaxCircleLocOverFormat, userInfo.CalcAreaMaxLocs),
                                                Caption.Copy);
                return;
            }

            foreach (var record in selectedRecords.Reverse<Record>())
            {
                var newRecord = CalcCircleTarget.CreateTargetRecord();
                newRecord.Name = record.Name;
                newRecord.Lon = record.Lon;
                newRecord.Lat = record.Lat;
                newRecord.Node = record.Node;
                newRecord.IconStyle = IconStyleHolder.CreateClone(record.IconStyle);
                newRecord.LabelStyle = LabelStyleHolder.CreateClone(record.LabelStyle);
                CalcCircleTarget.InsertTargetRecord(index, newRecord, true);
            }

            LayerManager.MoveTop(CalcCircleTarget.Id);
            DrawMap();
        }

        /// <summary>
        /// Forwards the grid selection to the list overload when at least one row is selected.
        /// </summary>
        public void AddCalcOptPointTarget(DataGrid view)
        {
            if (view.SelectedItems.Count > 0)
            {
                var selectedRecords = WpfUtilities.GetSelectedItems<Record>(view);
                AddCalcOptPointTarget(selectedRecords);
            }
        }

        /// <summary>
        /// Appends copies to the optimal point target, checked against CalcOptPntMaxLocs with no
        /// reserved slot.
        /// </summary>
        public void AddCalcOptPointTarget(List<Record> selectedRecords)
        {
            var userInfo = Global.Settings.User.UserInfo;

            foreach (var record in selectedRecords)
            {
                if (!record.HasLonLat)
                {
                    WpfUtilities.ShowErrorMessage(Window, Message.CopyNoLonLat, Caption.Copy);
                    return;
                }
            }

            if (CalcOptPointTarget.TargetRecords.Count + selectedRecords.Count > userInfo.CalcOptPntMaxLocs)
            {
                WpfUtilities.ShowWarningMessage(Window,
                    string.Format(Message.CopyMaxOptPointLocOverFormat, userInfo.CalcOptPntMaxLocs),
                    Caption.Copy);
                return;
            }

            foreach (var record in selectedRecords)
            {
                var newRecord = CalcOptPointTarget.CreateTargetRecord();
                newRecord.Name = record.Name;
                newRecord.Lon = record.Lon;
                newRecord.Lat = record.Lat;
                newRecord.Node = record.Node;
                // Only the optimal point copies carry Load over from the source record.
                newRecord.Load = record.Load;
                newRecord.IconStyle = IconStyleHolder.CreateClone(record.IconStyle);
                newRecord.LabelStyle = LabelStyleHolder.CreateClone(record.LabelStyle);
                CalcOptPointTarget.AddTargetRecord(newRecord, true);
            }

            LayerManager.MoveTop(CalcOptPointTarget.Id);
            DrawMap();
        }

        /// <summary>
        /// Inserts at index with the same checks as AddCalcOptPointTarget, reversing to keep the
        /// selected order.
        /// </summary>
        public void InsertCalcOptPointTarget(int index, List<Record> selectedRecords)
        {
            var userInfo = Global.Settings.User.UserInfo;

            foreach (var record in selectedRecords)
            {
                if (!record.HasLonLat)
                {
                    WpfUtilities.ShowErrorMessage(Window, Message.CopyNoLonLat, Caption.Copy);
                    return;
                }
            }

            if (CalcOptPointTarget.TargetRecords.Count + selectedRecords.Count > userInfo.CalcOptPntMaxLocs)
            {
                WpfUtilities.ShowWarningMessage(Window,
                    string.Format(Message.CopyMaxOptPointLocOverFormat, userInfo.CalcOptPntMaxLocs),
                    Caption.Copy);
                return;
            }

            foreach (var record in selectedRecords.Reverse<Record>())
            {
                var newRecord = CalcOptPointTarget.CreateTargetRecord();
                newRecord.Name = record.Name;
                newRecord.Lon = record.Lon;
                newRecord.Lat = record.Lat;
                newRecord.Node = record.Node;
                newRecord.Load = record.Load;
                newRecord.IconStyle = IconStyleHolder.CreateClone(record.IconStyle);
                newRecord.LabelStyle = LabelStyleHolder.CreateClone(record.LabelStyle);
                CalcOptPointTarget.InsertTargetRecord(index, newRecord, true);
            }

            LayerManager.MoveTop(CalcOptPointTarget.Id);
            DrawMap();
        }

        /// <summary>
        /// Forwards the grid selection to the list overload when at least one row is selected.
        /// </summary>
        public void CopyRecords(DataGrid view, LocationDocument docTo)
        {
            if (view.SelectedItems.Count > 0)
            {
                var selectedRecords = WpfUtilities.GetSelectedItems<Record>(view);
                CopyRecords(selectedRecords, docTo);
            }
        }

        /// <summary>
        /// Copies records into another location document. Unlike the target copies, it also carries
        /// the address, address code, geo level, result address and postal code, and no count limit
        /// is checked. Every record must have coordinates, or nothing is copied.
        /// </summary>
        public void CopyRecords(List<Record> records, LocationDocument docTo)
        {
            foreach (var record in records)
            {
                if (!record.HasLonLat)
                {
                    WpfUtilities.ShowErrorMessage(Window, Message.CopyNoLonLat, Caption.Copy);
                    return;
                }
            }

            foreach (var record in records)
            {
                var newRecord = docTo.CreateRecord();
                newRecord.Address = record.Address;
                newRecord.AddressCode = record.AddressCode;
                newRecord.GeoLevel = record.GeoLevel;
                newRecord.Lon = record.Lon;
                newRecord.Lat = record.Lat;
                newRecord.Name = record.Name;
                newRecord.Node = record.Node;
                newRecord.ResultAddress = record.ResultAddress;
                newRecord.Zip = record.Zip;
                newRecord.IconStyle = IconStyleHolder.CreateClone(record.IconStyle);
                newRecord.LabelStyle = LabelStyleHolder.CreateClone(record.LabelStyle);
                docTo.Add(newRecord);
            }

            // The destination's layer is brought to the top so the copied points are drawn last,
            // then the map is redrawn.
            LayerManager.MoveTop(docTo.Id);
            DrawMap();
        }

        /// <summary>
        /// Ignores a null record. Lon and Lat are stored as strings and parsed with double.Parse,
        /// which uses the current culture. SetMapCenter redraws once; if the record has an id, the
        /// existing selection is then cleared, only that id is selected and the map is drawn again.
        /// A record without an id is centered but not selected.
        /// </summary>
        public void ShowMapCenter(Record record)
        {
            if (record != null)
            {
                if (record.HasLonLat)
                {
                    // Centers the map on the parsed coordinates; the setter redraws only when the
                    // map accepts the new center.
                    SetMapCenter(new LonLat(double.Parse(record.Lon), double.Parse(record.Lat)));
                    if (!string.IsNullOrEmpty(record.Id))
                    {
                        Global.ActMapIxtador.DeselectObjects(Map, null, 0);
                        var ids = new string[] { record.Id };
                        Global.ActMapIxtador.SelectObjects(Map, ids, ids.Length);
                        DrawMap();
                    }
                }
                else
                {
                    WpfUtilities.ShowErrorMessage(Window, Message.ShowMapCenterHasNotLonLat, "エラー");
                }
            }
        }

        /// <summary>
        /// Fits the map to the bounding box of the selected records and selects them all.
        /// </summary>
        public void ShowMapCenter(DataGrid view)
        {
            if (view.SelectedItems.Count > 0)
            {
                // The 999 and -999 starting values lie outside any valid longitude or latitude, so
                // the first record replaces all four edges.
                var leftTop = new IxtadorPoint { lon = 999, lat = -999, next = IntPtr.Zero };
                var rightBottom = new IxtadorPoint { lon = -999, lat = 999, next = IntPtr.Zero };
                var enableFlag = false;
                var ids = new List<string>();

                foreach (Record record in view.SelectedItems)
                {
                    if (record.HasLonLat)
                    {
                        enableFlag = true;

                        var lon = double.Parse(record.Lon);
                        var lat = double.Parse(record.Lat);

                        // The box grows with each record. Example: points (139.7, 35.6) and
                        // (135.5, 34.7) give a top left corner of (135.5, 35.6) and a bottom right
                        // corner of (139.7, 34.7).
                        if (lon < leftTop.lon)
                        {
                            leftTop.lon = lon;
                        }
                        if (lat > leftTop.lat)
                        {
                            leftTop.lat = lat;
                        }
                        if (lon > rightBottom.lon)
                        {
                            rightBottom.lon = lon;
                        }
                        if (lat < rightBottom.lat)
                        {
                            rightBottom.lat = lat;
                        }
                        ids.Add(record.Id);
                    }
                    else
                    {
                        // A record without coordinates stops the whole operation after the error,
                        // so nothing is fitted or selected even if earlier records were valid.
                        WpfUtilities.ShowErrorMessage(Window, Message.ShowMapCenterHasNotLonLat, "エラー");
                        return;
                    }
                }

                if (enableFlag)
                {
                    // The map is fitted before the selection changes; the old selection is cleared
                    // and replaced by the ids collected above, then the map is redrawn.
                    Global.ActMapIxtador.FitBounds(Map, leftTop, rightBottom);
                    Global.ActMapIxtador.DeselectObjects(Map, null, 0);
                    Global.ActMapIxtador.SelectObjects(Map, ids.ToArray(), ids.Count);
                    DrawMap();
                }
            }
        }

        /// <summary>
        /// Chooses the dialog's starting style from the first selected record: its own icon style,
        /// else its document layer's style, else the global default. When the dialog is confirmed,
        /// every selected record gets a new holder with the edited style and is updated through
        /// that first record's document layer. Cancelling changes nothing and does not redraw.
        /// </summary>
        public void EditIconStyle(DataGrid view)
        {
            if (view.SelectedItems.Count > 0)
            {
                var selectedRecords = new List<Record>();
                foreach (Record item in view.SelectedItems)
                {
                    selectedRecords.Add(item);
                }

                // Sorting by Number makes the first record the lowest numbered row rather than the
                // first one clicked.
                selectedRecords.Sort((x, y) => { return x.Number.CompareTo(y.Number); });

                int index = 0;
                var document = FindDocument(selectedRecords[index].Id);
                bool enable = false;
                var iconStyle = new IconStyle();
                if (index >= 0 && selectedRecords[index].IconStyle != null)
                {
                    iconStyle = selectedRecords[index].IconStyle.Style;
                    enable = true;
                }
                if (!enable && document.Layer.IconStyle != null)
                {
                    iconStyle = document.Layer.IconStyle.Style;
                    enable = true;
                }
                if (!enable)
                {
                    iconStyle = Global.Settings.DefaultIconStyle.Style;
                }

                // The dialog is parented to the window's native handle and returns the edited
                // style through ref. Each record receives its own holder wrapping that style.
                if (Global.ActMapIxtador.ShowIconStyleDialog(Map, new WindowInteropHelper(Window).Handle, ref iconStyle))
                {
                    foreach (var record in selectedRecords)
                    {
                        record.IconStyle = new IconStyleHolder { Style = iconStyle };
                        document.Layer.UpdateIconStyle(record);
                    }
                    DrawMap();
                }
            }
        }

        /// <summary>
        /// Follows the same lookup order and apply step as EditIconStyle, for label styles: record
        /// style, then layer style, then global default.
        /// </summary>
        public void EditLabelStyle(DataGrid view)
        {
            if (view.SelectedItems.Count > 0)
            {
                var selectedRecords = new List<Record>();
                foreach (Record item in view.SelectedItems)
                {
                    selectedRecords.Add(item);
                }

                selectedRecords.Sort((x, y) => { return x.Number.CompareTo(y.Number); });

                int index = 0;
                var document = FindDocument(selectedRecords[index].Id);
                bool enable = false;
                var labelStyle = new LabelStyle();
                if (index >= 0 && selectedRecords[index].LabelStyle != null)
                {
                    labelStyle = selectedRecords[index].LabelStyle.Style;
                    enable = true;
                }
                if (!enable && document.Layer.LabelStyle != null)
                {
                    labelStyle = document.Layer.LabelStyle.Style;
                    enable = true;
                }
                if (!enable)
                {
                    labelStyle = Global.Settings.DefaultLabelStyle.Style;
                }

                // Confirmed changes are written to every selected record and pushed through the
                // first record's document layer before one redraw.
                if (Global.ActMapIxtador.ShowLabelStyleDialog(Map, new WindowInteropHelper(Window).Handle, ref labelStyle))
                {
                    foreach (var record in selectedRecords)
                    {
                        record.LabelStyle = new LabelStyleHolder { Style = labelStyle };
                        document.Layer.UpdateLabelStyle(record);
                    }
                    DrawMap();
                }
            }
        }

        /// <summary>
        /// Acts only when exactly one row is selected. A confirmed name updates the record,
        /// refreshes the grid and updates the map label through doc. The map is redrawn whether or
        /// not the dialog was confirmed.
        /// </summary>
        public void EditName(DataGrid view, BaseDocument doc)
        {
            if (view.SelectedItems.Count == 1)
            {
                var record = view.SelectedItem as Record;
                var dialog = new EditWindow(record.Name, -1)
                {
                    Title = "地点名変更",
                    Owner = System.Windows.Window.GetWindow(view)
                };
                if (dialog.ShowDialog().GetValueOrDefault())
                {
                    record.Name = dialog.NewText;
                    view.Items.Refresh();
                    doc.UpdateLabelText(record);
                }
                DrawMap();
            }
        }

        /// <summary>
        /// Empties Node on each selected record and refreshes the grid; the map is not redrawn.
        /// </summary>
        public void ClearNodeCode(DataGrid view, BaseDocument a)
        {
            if (view.SelectedItems.Count > 0)
            {
                foreach (Record item in view.SelectedItems)
                {
                    item.Node = string.Empty;
                }
                view.Items.Refresh();
            }
        }

        /// <summary>
        /// The dialog starts from the Load of the grid's current item and accepts integers from 1
        /// to int.MaxValue. The confirmed value is stored as a string on every selected record. The
        /// map is redrawn even after cancel.
        /// </summary>
        public void EditLoad(DataGrid view, BaseDocument a)
        {
            if (view.SelectedItems.Count > 0)
            {
                var dialog = new EditIntegerWindow((view.SelectedItem as Record).Load, 1, int.MaxValue)
                {
                    Title = "荷量変更",
                    Owner = System.Windows.Window.GetWindow(view)
                };
                if (dialog.ShowDialog().GetValueOrDefault())
                {
                    foreach (Record record in view.SelectedItems)
                    {
                        record.Load = dialog.NewValue.ToString();
                    }
                    view.Items.Refresh();
                }
                DrawMap();
            }
        }

        /// <summary>
        /// Acts only when exactly one row is selected; a confirmed address changes the record and
        /// the grid but does not redraw the map.
        /// </summary>
        public void EditAddress(DataGrid view, LocationDocument a)
        {
            if (view.SelectedItems.Count == 1)
            {
                var record = view.SelectedItem as Record;
                var dialog = new EditWindow(record.Address, -1)
                {
                    Title = "住所変更",
                    Owner = System.Windows.Window.GetWindow(view)
                };
                if (dialog.ShowDialog().GetValueOrDefault())
                {
                    record.Address = dialog.NewText;
                    view.Items.Refresh();
                }
            }
        }

        /// <summary>
        /// Acts only when exactly one row is selected; a confirmed postal code changes the record
        /// and the grid, with no map redraw.
        /// </summary>
        public void EditZip(DataGrid view, LocationDocument a)
        {
            if (view.SelectedItems.Count == 1)
            {
                var record = view.SelectedItem as Record;
                var dialog = new EditWindow(record.Zip, -1)
                {
                    Title = "郵便番号変更",
                    Owner = System.Windows.Window.GetWindow(view)
                };
                if (dialog.ShowDialog().GetValueOrDefault())
                {
                    record.Zip = dialog.NewText;
                    view.Items.Refresh();
                }
            }
        }

        /// <summary>
        /// Removes the selected rows one at a time from the front of the selection. The loop ends
        /// only because each doc.Remove takes that record out of the grid's SelectedItems.
        /// </summary>
        public void DeletePoint(DataGrid view, EditableDocument doc)
        {
            if (view.SelectedItems.Count > 0)
            {
                while (view.SelectedItems.Count > 0)
                {
                    var record = view.SelectedItems[0] as Record;
                    doc.Remove(record);
                }
                DrawMap();
            }
        }

        /// <summary>
        /// Finds each marker's document through the id prefix. Markers whose document is not an
        /// EditableDocument are skipped, and LocRecord entries such as route target locations are
        /// never removed here. A null array does nothing; otherwise the map is redrawn once after
        /// all markers are handled.
        /// </summary>
        public void DeletePoint(IxtadorMarker[] markers)
        {
            if (markers != null)
            {
                foreach (var marker in markers)
                {
                    var doc = FindDocument(marker.id) as EditableDocument;
                    if (doc != null)
                    {
                        var record = doc.Find(marker.id);
                        if (!(record is LocRecord))
                        {
                            doc.Remove(record);
                        }
                    }
                }
                DrawMap();
            }
        }

        /// <summary>
        /// Hands the selected records, sorted by Number, to the document to move up. It then adds
        /// them back to the grid selection so the moved rows stay selected.
        /// </summary>
        public void MoveUp(DataGrid view, EditableDocument doc)
        {
            if (view.SelectedItems.Count > 0)
            {
                var records = new List<Record>();
                foreach (var record in view.SelectedItems)
                {
                    records.Add((Record)record);
                }

                // The document receives rows in display order regardless of the order they were
                // selected in.
                records.Sort((x, y) => { return x.Number.CompareTo(y.Number); });

                doc.MoveUp(records);

                foreach (var item in records)
                {
                    view.SelectedItems.Add(item);
                }

                DrawMap();
            }
        }

        /// <summary>
        /// Same steps as MoveUp, moving the sorted records down instead.
        /// </summary>
        public void MoveDown(DataGrid view, EditableDocument doc)
        {
            if (view.SelectedItems.Count > 0)
            {
                var records = new List<Record>();
                foreach (var record in view.SelectedItems)
                {
                    records.Add((Record)record);
                }

                records.Sort((x, y) => { return x.Number.CompareTo(y.Number); });

                doc.MoveDown(records);

                foreach (var item in records)
                {
                    view.SelectedItems.Add(item);
                }

                DrawMap();
            }
        }

        /// <summary>
        /// Same steps as MoveUp, moving the sorted records to index.
        /// </summary>
        public void Move(DataGrid view, EditableDocument doc, int index)
        {
            if (view.SelectedItems.Count > 0)
            {
                var records = new List<Record>();
                foreach (var record in view.SelectedItems)
                {
                    records.Add((Record)record);
                }

                records.Sort((x, y) => { return x.Number.CompareTo(y.Number); });

                doc.Move(index, records);

                foreach (var item in records)
                {
                    view.SelectedItems.Add(item);
                }

                DrawMap();
            }
        }

        /// <summary>
        /// Redraws through the native handle and returns the map's success flag. Most methods that
        /// change data or layers end by calling it.
        /// </summary>
        public bool DrawMap()
        {
            return Global.ActMapIxtador.DrawMap(map_);
        }

        /// <summary>
        /// Targets the level one above ZoomLevel, clamped to the selected style's MinZoom and
        /// MaxZoom. Example: at MaxZoom 18 with ZoomLevel 18, the target stays 18, so it returns
        /// true without touching the map. Otherwise ZoomLevel is refreshed from GetZoom, ignoring
        /// negative answers, and the result is the redraw's success. A refused SetZoom returns
        /// false.
        /// </summary>
        public bool ZoomIn()
        {
            bool ret = false;

            int index = Math.Max(ZoomLevel + 1, SelectedMapStyle.MinZoom);
            index = Math.Min(index, SelectedMapStyle.MaxZoom);
            if (ZoomLevel == index)
            {
                ret = true;
            }
            else if (Global.ActMapIxtador.SetZoom(map_, index))
            {
                var result = Global.ActMapIxtador.GetZoom(map_);
                if (result >= 0)
                {
                    ZoomLevel = result;
                }

                ret = DrawMap();
            }

            return ret;
        }

        /// <summary>
        /// Mirror of ZoomIn one level down. At MinZoom 5 with ZoomLevel 5, the clamped target
        /// equals the current level, so it returns true with no map call.
        /// </summary>
        public bool ZoomOut()
        {
            bool ret = false;

            int index = Math.Max(ZoomLevel - 1, SelectedMapStyle.MinZoom);
            index = Math.Min(index, SelectedMapStyle.MaxZoom);
            if (ZoomLevel == index)
            {
                ret = true;
            }
            else if (Global.ActMapIxtador.SetZoom(map_, index))
            {
                var result = Global.ActMapIxtador.GetZoom(map_);
                if (result >= 0)
                {
                    ZoomLevel = result;
                }

                ret = DrawMap();
            }

            return ret;
        }

        /// <summary>
        /// Returns -1 when no map style is selected. Otherwise it clamps the request to the style's
        /// range, for example 25 with a range of 5 to 18 becomes 18. SetZoom is called only when
        /// the map's current zoom differs. The clamped level is returned even if SetZoom refused
        /// it.
        /// </summary>
        public int SetZoomLevel(int zoomLevel)
        {
            if (SelectedMapStyle == null)
            {
                return -1;
            }

            var level = Math.Max(zoomLevel, SelectedMapStyle.MinZoom);
            level = Math.Min(level, SelectedMapStyle.MaxZoom);
            if (Global.ActMapIxtador.GetZoom(map_) != level && 
                Global.ActMapIxtador.SetZoom(map_, level))
            {
                var result = Global.ActMapIxtador.GetZoom(map_);
                if (result >= 0)
                {
                    ZoomLevel = result;
                }
                DrawMap();
            }

            return level;
        }

        /// <summary>
        /// Each mode setter returns false while no map is attached. The matching flag is set to
        /// true only when the map accepts the mode, and the other flags are not reset here.
        /// </summary>
        public bool SetDefaultMode()
        {
            if (map_ == IntPtr.Zero) return false;

            bool ret = Global.ActMapIxtador.SetOperationMode(map_, MouseOperationMode.Standard);
            if (ret)
            {
                OperationDefault = true;
            }
            return ret;
        }

        /// <summary>
        /// Marker selection uses the map's Standard mode, the same as the default mode; only
        /// OperationSelectMarker tells them apart.
        /// </summary>
        public bool SetSelectMarkerMode()
        {
            if (map_ == IntPtr.Zero) return false;

            var ret = Global.ActMapIxtador.SetOperationMode(map_, MouseOperationMode.Standard);
            if (ret)
            {
                OperationSelectMarker = true;
            }
            return ret;
        }

        /// <summary>
        /// Also uses Standard mode; OperationMoveMarker is the only difference from the default.
        /// </summary>
        public bool SetMoveMarkerMode()
        {
            if (map_ == IntPtr.Zero) return false;

            var ret = Global.ActMapIxtador.SetOperationMode(map_, MouseOperationMode.Standard);
            if (ret)
            {
                OperationMoveMarker = true;
            }
            return ret;
        }

        /// <summary>
        /// Also uses Standard mode; OperationMoveLabel is the only difference from the default.
        /// </summary>
        public bool SetMoveLabelMode()
        {
            if (map_ == IntPtr.Zero) return false;

            var ret = Global.ActMapIxtador.SetOperationMode(map_, MouseOperationMode.Standard);
            if (ret)
            {
                OperationMoveLabel = true;
            }
            return ret;
        }

        /// <summary>
        /// The rectangle and circle selection modes and the zoom modes each map to their own
        /// MouseOperationMode value.
        /// </summary>
        public bool SetSelectRectangleMode()
        {
            if (map_ == IntPtr.Zero) return false;

            var ret = Global.ActMapIxtador.SetOperationMode(map_, MouseOperationMode.SelectRectangle);
            if (ret)
            {
                OperationSelectRectangle = true;
            }
            return ret;
        }

        public bool SetSelectCircleMode()
        {
            if (map_ == IntPtr.Zero) return false;

            var ret = Global.ActMapIxtador.SetOperationMode(map_, MouseOperationMode.SelectCircle);
            if (ret)
            {
                OperationSelectCircle = true;
            }
            return ret;
        }

        public bool SetZoomInMode()
        {
            if (map_ == IntPtr.Zero) return false;

            var ret = Global.ActMapIxtador.SetOperationMode(map_, MouseOperationMode.ZoomIn);
            if (ret)
            {
                OperationZoomIn = true;
            }
            return ret;
        }

        public bool SetZoomOutMode()
        {
            if (map_ == IntPtr.Zero) return false;

            var ret = Global.ActMapIxtador.SetOperationMode(map_, MouseOperationMode.ZoomOut);
            if (ret)
            {
                OperationZoomOut = true;
            }
            return ret;
        }

        /// <summary>
        /// Redraws only when the map accepts the style id, and returns the redraw's result in that
        /// case.
        /// </summary>
        public bool SetMapStyle(int id)
        {
            var result = Global.ActMapIxtador.SetMapStyle(map_, id);
            if (result)
            {
                result = DrawMap();
            }

            return result;
        }

        /// <summary>
        /// Moves the map center and redraws only on success; ShowMapCenter relies on this redraw.
        /// </summary>
        public bool SetMapCenter(LonLat lonLat)
        {
            var result = Global.ActMapIxtador.SetCenter(map_, lonLat.Lon, lonLat.Lat);
            if (result)
            {
                result = DrawMap();
            }

            return result;
        }

        /// <summary>
        /// Scrolls one page in the given direction and redraws only when the scroll succeeds.
        /// </summary>
        public bool PageScroll(ScrollDirection scrollDirection)
        {
            var result = Global.ActMapIxtador.PageScroll(map_, scrollDirection);
            if (result)
            {
                result = DrawMap();
            }

            return result;
        }

        #endregion

        #region Property

        public MainWindow Window => window_;

        /// <summary>
        /// Setting the handle also hands it to the layer manager, so layers and drawing work on the
        /// same map.
        /// </summary>
        public nint Map
        {
            get => map_;

            set
            {
                map_ = value;
                layerManager_.Map = map_;
            }
        }

        /// <summary>
        /// Raises no change notification; only CreateNextCalcDocumentName and CloseDocuments change
        /// it here.
        /// </summary>
        public int CalcResultNum
        {
            get => calcResultNum_;
            set { calcResultNum_ = value; }
        }

        public DocumentManager DocumentManager => documentManager_;

        public BaseDocument SelectedDocument
        {
            get => selectedDocument_;
            set
            {
                selectedDocument_ = value;
                NotifyPropertyChanged(nameof(SelectedDocument));
            }
        }

        public LayerManager LayerManager => layerManager_;

        public ObservableCollection<MapStyle> MapStyles
        {
            get => mapStyles_;

            set
            {
                mapStyles_ = value;
                NotifyPropertyChanged(nameof(MapStyles));
            }
        }

        public MapStyle SelectedMapStyle
        {
            get => selectedMapStyle_;

            set
            {
                selectedMapStyle_ = value;
                NotifyPropertyChanged(nameof(SelectedMapStyle));
            }
        }

        public bool ShowLayerView
        {
            get => showLayerView_;

            set
            {
                showLayerView_ = value;
                NotifyPropertyChanged(nameof(ShowLayerView));
            }
        }

        /// <summary>
        /// Plain property with no change notification.
        /// </summary>
        public GridLength LayerViewWidth
        {
            get => layerViewWidth_;
            set { layerViewWidth_ = value; }
        }

        public bool OperationDefault
        {
            get => operationDefault_;

            set
            {
                operationDefault_ = value;
                NotifyPropertyChanged(nameof(OperationDefault));
            }
        }

        public bool OperationSelectMarker
        {
            get => operationSelectMarker_;

            set
            {
                operationSelectMarker_ = value;
                NotifyPropertyChanged(nameof(OperationSelectMarker));
            }
        }

        public bool OperationMoveMarker
        {
            get => operationMoveMarker_;

            set
            {
                operationMoveMarker_ = value;
                NotifyPropertyChanged(nameof(OperationMoveMarker));
            }
        }

        public bool OperationMoveLabel
        {
            get => operationMoveLabel_;

            set
            {
                operationMoveLabel_ = value;
                NotifyPropertyChanged(nameof(OperationMoveLabel));
            }
        }

        public bool OperationSelectRectangle
        {
            get => operationSelectRectangle_;

            set
            {
                operationSelectRectangle_ = value;
                NotifyPropertyChanged(nameof(OperationSelectRectangle));
            }
        }

        public bool OperationSelectCircle
        {
            get => operationSelectCircle_;

            set
            {
                operationSelectCircle_ = value;
                NotifyPropertyChanged(nameof(OperationSelectCircle));
            }
        }

        public bool OperationZoomIn
        {
            get => operationZoomIn_;

            set
            {
                operationZoomIn_ = value;
                NotifyPropertyChanged(nameof(OperationZoomIn));
            }
        }

        public bool OperationZoomOut
        {
            get => operationZoomOut_;

            set
            {
                operationZoomOut_ = value;
                NotifyPropertyChanged(nameof(OperationZoomOut));
            }
        }

        /// <summary>
        /// Switching route mode on first switches the other four modes off and clears their target
        /// documents, then stores the flag. The nested setters receive false, so they clear nothing
        /// further and cannot start a loop. Setting false stores the flag only.
        /// </summary>
        public bool CalcRouteMode
        {
            get => calcRouteMode_;

            set
            {
                if (value)
                {
                    CalcAreaMode = false;
                    CalcAreaTarget.Clear();
                    CalcMatrixMode = false;
                    CalcMatrixTarget.Clear();
                    CalcCircleMode = false;
                    CalcCircleTarget.Clear();
                    CalcOptPointMode = false;
                    CalcOptPointTarget.Clear();
                }

                calcRouteMode_ = value;
                NotifyPropertyChanged(nameof(CalcRouteMode));
            }
        }

        /// <summary>
        /// Switching area mode on switches off and clears the route, matrix, circle and optimal
        /// point targets before storing the flag.
        /// </summary>
        public bool CalcAreaMode
        {
            get => calcAreaMode_;

            set
            {
                if (value)
                {
                    CalcRouteMode = false;
                    CalcRouteTarget.Clear();
                    CalcMatrixMode = false;
                    CalcMatrixTarget.Clear();
                    CalcCircleMode = false;
                    CalcCircleTarget.Clear();
                    CalcOptPointMode = false;
                    CalcOptPointTarget.Clear();
                }

                calcAreaMode_ = value;
                NotifyPropertyChanged(nameof(CalcAreaMode));
            }
        }

        /// <summary>
        /// Switching matrix mode on switches off and clears the four other modes and their targets.
        /// </summary>
        public bool CalcMatrixMode
        {
            get => calcMatrixMode_;

            set
            {
                if (value)
                {
                    CalcRouteMode = false;
                    CalcRouteTarget.Clear();
                    CalcAreaMode = false;
                    CalcAreaTarget.Clear();
                    CalcCircleMode = false;
                    CalcCircleTarget.Clear();
                    CalcOptPointMode = false;
                    CalcOptPointTarget.Clear();
                }

                calcMatrixMode_ = value;
                NotifyPropertyChanged(nameof(CalcMatrixMode));
            }
        }

        /// <summary>
        /// Switching circle mode on switches off and clears the four other modes and their targets.
        /// </summary>
        public bool CalcCircleMode
        {
            get => calcCircleMode_;

            set
            {
                if (value)
                {
                    CalcRouteMode = false;
                    CalcRouteTarget.Clear();
                    CalcAreaMode = false;
                    CalcAreaTarget.Clear();
                    CalcMatrixMode = false;
                    CalcMatrixTarget.Clear();
                    CalcOptPointMode = false;
                    CalcOptPointTarget.Clear();
                }

                calcCircleMode_ = value;
                NotifyPropertyChanged(nameof(CalcCircleMode));
            }
        }

        /// <summary>
        /// Switching optimal point mode on switches off and clears the four other modes and their
        /// targets.
        /// </summary>
        public bool CalcOptPointMode
        {
            get => calcOptPointMode_;

            set
            {
                if (value)
                {
                    CalcRouteMode = false;
                    CalcRouteTarget.Clear();
                    CalcAreaMode = false;
                    CalcAreaTarget.Clear();
                    CalcMatrixMode = false;
                    CalcMatrixTarget.Clear();
                    CalcCircleMode = false;
                    CalcCircleTarget.Clear();
                }

                calcOptPointMode_ = value;
                NotifyPropertyChanged(nameof(CalcOptPointMode));
            }
        }

        /// <summary>
        /// Cached zoom. The zoom methods set it from the map's GetZoom answer, and ZoomIn and
        /// ZoomOut step from it.
        /// </summary>
        public int ZoomLevel
        {
            get => zoomLevel_;

            set
            {
                zoomLevel_ = value;
                NotifyPropertyChanged(nameof(ZoomLevel));
            }
        }

        /// <summary>
        /// The target document properties are used by the copy methods, FindDocument and the layer
        /// methods, and each setter raises its own notification.
        /// </summary>
        public CalcRouteTargetDocument CalcRouteTarget
        {
            get => calcRouteTarget_;

            set
            {
                calcRouteTarget_ = value;
                NotifyPropertyChanged(nameof(CalcRouteTarget));
            }
        }

        public CalcAreaTargetDocument CalcAreaTarget
        {
            get => calcAreaTarget_;

            set
            {
                calcAreaTarget_ = value;
                NotifyPropertyChanged(nameof(CalcAreaTarget));
            }
        }

        public CalcMatrixTargetDocument CalcMatrixTarget
        {
            get => calcMatrixTarget_;

            set
            {
                calcMatrixTarget_ = value;
                NotifyPropertyChanged(nameof(CalcMatrixTarget));
            }
        }

        public CalcCircleTargetDocument CalcCircleTarget
        {
            get => calcCircleTarget_;

            set
            {
                calcCircleTarget_ = value;
                NotifyPropertyChanged(nameof(CalcCircleTarget));
            }
        }

        public CalcOptPointTargetDocument CalcOptPointTarget
        {
            get => calcOptPointTarget_;

            set
            {
                calcOptPointTarget_ = value;
                NotifyPropertyChanged(nameof(CalcOptPointTarget));
            }
        }

        public string CalcId
        {
            get => calcId_;

            set
            {
                calcId_ = value;
                NotifyPropertyChanged(nameof(CalcId));
            }
        }

        public string RoadName
        {
            get => roadName_;

            set
            {
                roadName_ = value;
                NotifyPropertyChanged(nameof(RoadName));
            }
        }

        public string MapSizeMessage
        {
            get => mapSizeMessage_;

            set
            {
                mapSizeMessage_ = value;
                NotifyPropertyChanged(nameof(MapSizeMessage));
            }
        }

        /// <summary>
        /// Selects the entry of Datums whose Id matches, 0 or 1 as filled in the constructor.
        /// </summary>
        public int Datum
        {
            get => datum_;

            set
            {
                datum_ = value;
                NotifyPropertyChanged(nameof(Datum));
            }
        }

        public ObservableCollection<DatumData> Datums
        {
            get => datums_;

            set
            {
                datums_ = value;
                NotifyPropertyChanged(nameof(Datums));
            }
        }

        public string DatumMessage
        {
            get => datumMessage_;

            set
            {
                datumMessage_ = value;
                NotifyPropertyChanged(nameof(DatumMessage));
            }
        }

        /// <summary>
        /// True when no document is open, or when the only document has the id "default", is a
        /// LocationDocument and has no records. Example: a single empty "default" document gives
        /// true, while one record in it or a second document gives false.
        /// </summary>
        public bool IsNoData
        {
            get
            {
                var ret = false;

                if (DocumentManager.Documents.Count <= 1)
                {
                    var doc = DocumentManager.Documents.FirstOrDefault();
                    if (doc == null || 
                        (doc.Id == "default" && doc is LocationDocument location && location.Records.Count == 0))
                    {
                        ret = true;
                    }
                }

                return ret;
            }
        }

        #endregion
    }
}
