/*
 * Keeps one record document in step with the map through Global.ActMapIxtador. The constructor
 * picks the label settings for the document's type and creates a marker layer. Route, area, circle
 * and optimal-point documents also get a second layer for lines. The add, move, relabel and remove
 * methods then push markers, polylines and polygons into those layers, keyed by record or shape
 * Id. The Update*Style methods read objects back, overwrite only the style field named in the mask
 * and write them back. The Visible, Selectable and ShowLabel setters pass their values to the
 * layer API and raise change notifications, while styles fall back from record to document to
 * global default.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using MeltaRio.ViewModels;

namespace MeltaRio.Models
{
  /// <summary>
  /// 地理院地図からレイヤ情報を操作するクラス
  /// 
  /// このクラスは、地理院地図のレイヤを操作するViewModelクラスです。<BR/>
  /// 表示状態にバインドされるもののみ<B>ViewModelBase</B>を継承します。<BR/>
  /// 直接データバインドは設定しません。<BR/>
  /// </summary>
  internal class Layer : ViewModelBase
  {
    #region 内部変数

    /// <summary>
    /// Handle of the map all layer calls go to. It is passed unchanged to every Global.ActMapIxtador
    /// call.
    /// </summary>
    private IntPtr map_;

    /// <summary>
    /// Backing fields for the notifying properties below; the setters behind visible_, selectable_
    /// and showLabel_ also push the new value to the map layers, so writing these fields directly
    /// would skip both the map call and the notification.
    /// </summary>
    private string id_;
    private string name_;
    private int zOrder_;
    private bool visible_;
    private bool selectable_;
    private bool showLabel_;
    #endregion

    #region "コンストラクタ"
    //////////////////////////////////////////////////
    // コンストラクタ
    //////////////////////////////////////////////////
    public Layer( IntPtr map, BaseDocument doc )
    {
      // Assigning through the properties rather than the fields raises a change notification for
      // each one, and the Visible, Selectable and ShowLabel setters also call the layer API.
      Id = doc.Id;
      Name = doc.Name;
      Visible = true;
      Selectable = true;
      ShowLabel = true;
      Map = map;
      // The marker layer reuses the document Id as its layer id, so a document and its marker
      // layer share one key.
      MarkerLayerId = Id;
      Doc = doc;

      // Types that draw shapes get LineLayerId = Id + "_line", so a route document with Id "A"
      // gets layers "A" and "A_line". The *Target variants and plain location documents leave it
      // null, which later methods read as having no line layer.
      if( Doc is CalcRouteDocument )
      {
        LineLayerId = Id + "_line";
        CalcRouteDocument routeDoc = Doc as CalcRouteDocument;
        // A route document has only one label set, for its location records; LabelTextSettings2
        // stays null.
        LabelTextSettings = routeDoc.LocLabelSettings;
      }
      else if( Doc is CalcRouteTargetDocument )
      {
        CalcRouteTargetDocument routeDoc = Doc as CalcRouteTargetDocument;
        LabelTextSettings = routeDoc.LocLabelSettings;
      }
      else if( Doc is CalcAreaDocument )
      {
        LineLayerId = Id + "_line";
        CalcAreaDocument areaDoc = Doc as CalcAreaDocument;
        LabelTextSettings = areaDoc.TargetLabelSettings;
        // LabelTextSettings2 holds the second label set (center points here, end points for matrix
        // documents). UpdateAllLabel reads it only for the types that assign it.
        LabelTextSettings2 = areaDoc.CenterLabelSettings;
      }
      else if( Doc is CalcAreaTargetDocument )
      {
        CalcAreaTargetDocument areaDoc = Doc as CalcAreaTargetDocument;
        LabelTextSettings = areaDoc.TargetLabelSettings;
        LabelTextSettings2 = areaDoc.CenterLabelSettings;
      }
      else if( Doc is CalcMatrixTargetDocument )
      {
        CalcMatrixTargetDocument matrixDoc = Doc as CalcMatrixTargetDocument;
        // For matrix documents the pair is start and end labels, not target and center;
        // UpdateAllLabel uses them in that order.
        LabelTextSettings = matrixDoc.StartLabelSettings;
        LabelTextSettings2 = matrixDoc.EndLabelSettings;
      }
      else if( Doc is CalcCircleDocument )
      {
        LineLayerId = Id + "_line";
        CalcCircleDocument areaDoc = Doc as CalcCircleDocument;
        LabelTextSettings = areaDoc.TargetLabelSettings;
        LabelTextSettings2 = areaDoc.CenterLabelSettings;
      }
      else if( Doc is CalcCircleTargetDocument )
      {
        CalcCircleTargetDocument areaDoc = Doc as CalcCircleTargetDocument;
        LabelTextSettings = areaDoc.TargetLabelSettings;
        LabelTextSettings2 = areaDoc.CenterLabelSettings;
      }
      else if( Doc is CalcOptPointDocument )
      {
        LineLayerId = Id + "_line";
        CalcOptPointDocument optDoc = Doc as CalcOptPointDocument;
        LabelTextSettings = optDoc.TargetLabelSettings;
        LabelTextSettings2 = optDoc.CenterLabelSettings;
      }
      else if( Doc is CalcOptPointTargetDocument )
      {
        CalcOptPointTargetDocument optDoc = Doc as CalcOptPointTargetDocument;
        // The optimal-point target document has only a target label set, matching the single loop
        // in UpdateAllLabel.
        LabelTextSettings = optDoc.TargetLabelSettings;
      }
      else
      {
        // Any document of a type not listed above is cast directly to LocationDocument, so a
        // document that is not one throws InvalidCastException here.
        LabelTextSettings = ( ( LocationDocument )( doc ) ).LabelSettings;
      }

      //地理院地図にMarker用のレイヤを作る
      Global.ActMapIxtador.AddLayer( Map, MarkerLayerId, Name, 1, Visible, Selectable, ShowLabel );

      //経路の場合は、専用の経路線レイヤを作る
      if( !String.IsNullOrEmpty( LineLayerId ) )
      {
        Global.ActMapIxtador.AddLayer( Map, LineLayerId, Name, 2, Visible, false, false );
      }
    }
    #endregion


    #region "メソッド"
    //////////////////////////////////////////////////
    // メソッド
    //////////////////////////////////////////////////

    //--------------------------------------------------
    // 地理院地図操作メソッド群
    //--------------------------------------------------
    /// <summary>
    /// 地理院地図からレイヤを削除する
    /// </summary>
    /// <returns>削除に成功した場合はtrue</returns>
    public bool RemoveMapLayer()
    {
      //関連する地理院地図のレイヤを削除する
      bool result = true;
      // Both removals are attempted even if the first one fails, and result becomes false if
      // either fails, so a partial removal still reports failure.
      if( !Global.ActMapIxtador.RemoveLayer( Map, MarkerLayerId ) )
      {
        result = false;
      }
      // LineLayerId is either null or Id + "_line", so the null check is enough to skip documents
      // that have no line layer.
      if( ( LineLayerId != null ) && !Global.ActMapIxtador.RemoveLayer( Map, LineLayerId ) )
      {
        result = false;
      }
      return result;
    }

    /// <summary>
    /// レコードを元に、地理院地図にマーカーを追加する
    /// </summary>
    /// <param name="record">追加するレコード</param>
    /// <param name="labelText">表示テキスト（ラベル表示設定に依存する）</param>
    /// <returns>追加に成功した場合はtrue</returns>
    public bool AddMarker( Record record, string labelText )
    {
      // A record with no longitude or latitude is not placed, but it returns true without touching
      // the map.
      if( String.IsNullOrEmpty( record.Lon ) || String.IsNullOrEmpty( record.Lat ) )
      {
        return true;
      }

      ACT.ActMapIxtador.IxtadorMarker marker = new ACT.ActMapIxtador.IxtadorMarker();
      marker.id = record.Id;
      marker.text = Utilities.TrimLabelString( labelText );
      // Double.Parse throws FormatException on a non-numeric coordinate string, and nothing here
      // catches it.
      marker.lon = Double.Parse( record.Lon );
      marker.lat = Double.Parse( record.Lat );
      // Styles resolve per record first, then per document, then from the global defaults (see
      // GetIconStyle and GetLabelStyle).
      marker.iconStyle = GetIconStyle( record );
      marker.labelStyle = GetLabelStyle( record );
      return Global.ActMapIxtador.AddMarker( Map, MarkerLayerId, ref marker );
    }

    /// <summary>
    /// 地理院地図にポリラインを追加する
    /// </summary>
    /// <param name="polyline">追加するポリライン</param>
    public bool AddPolyline( Polyline polyline )
    {
      bool result = false;
      // Without a line layer nothing is drawn and false is returned.
      if( !String.IsNullOrEmpty( LineLayerId ) )
      {
        ACT.ActMapIxtador.IxtadorPolyline polylineLink = new ACT.ActMapIxtador.IxtadorPolyline();
        polylineLink.id = polyline.Id;
        polylineLink.lineStyle = GetPolylineStyle();
        // Coordinates are flattened into lon,lat pairs. Two points (135.0, 35.0) and (136.0, 36.0)
        // become [135.0, 35.0, 136.0, 36.0] with count 4, so the count passed on is the number of
        // doubles, not points.
        List<double> points = new List<double>();
        foreach( DcService.Pnt pnt in polyline.Pnts )
        {
          points.Add( Double.Parse( pnt.Lon ) );
          points.Add( Double.Parse( pnt.Lat ) );
        }
        // Order matters: the points are attached to the struct before AddPolyline receives it, and
        // ClearPolylinePoint runs on the local struct only after that call.
        Global.ActMapIxtador.AddPolylinePoints( ref polylineLink, points.ToArray(), points.Count );
        Global.ActMapIxtador.AddPolyline( Map, LineLayerId, ref polylineLink );
        Global.ActMapIxtador.ClearPolylinePoint( ref polylineLink );
        // True here means a line layer existed; the return values of the three map calls do not
        // affect the result.
        result = true;
      }
      return result;
    }

    /// <summary>
    /// 地理院地図にポリゴンを追加する
    /// </summary>
    /// <param name="polygon">追加するポリゴン</param>
    public bool AddPolygon( Polygon polygon )
    {
      bool result = false;
      if( !String.IsNullOrEmpty( LineLayerId ) )
      {
        // A null polygon counts as success only when a line layer exists; on a document without
        // one, false is returned before this check.
        if( polygon == null )
        {
          return true;
        }

        ACT.ActMapIxtador.IxtadorPolygon polygonLink = new ACT.ActMapIxtador.IxtadorPolygon();
        polygonLink.id = polygon.Id;
        polygonLink.lineStyle = GetPolygonLineStyle();
        polygonLink.fillStyle = GetPolygonFillStyle();
        List<double> points = new List<double>();
        foreach( DcService.Pnt pnt in polygon.Pnts )
        {
          points.Add( Double.Parse( pnt.Lon ) );
          points.Add( Double.Parse( pnt.Lat ) );
        }
        // Same flat lon,lat array and the same attach, add, clear order as AddPolyline, but with
        // the polygon calls.
        Global.ActMapIxtador.AddPolygonPoints( ref polygonLink, points.ToArray(), points.Count );
        Global.ActMapIxtador.AddPolygon( Map, LineLayerId, ref polygonLink );
        Global.ActMapIxtador.ClearPolygonPoint( ref polygonLink );
        result = true;
      }
      return result;
    }

    /// <summary>
    /// 地理院地図から指定のオブジェクトを削除する
    /// </summary>
    /// <param name="objectId"></param>
    /// <returns></returns>
    public bool RemoveObject( string objectId )
    {
      // The single Id is wrapped in a one-element array with count 1; only the map and the object
      // Id are passed, not a layer id.
      string[] objectIds = { objectId };
      return Global.ActMapIxtador.RemoveObjects( Map, objectIds, 1 );
    }

    /// <summary>
    /// 地理院地図のラベルテキストを更新する
    /// </summary>
    /// <param name="record">更新するラベルのレコード</param>
    /// <param name="text">ラベル文字列</param>
    /// <returns>更新に成功した場合はtrue</returns>
    public bool UpdateLabelText( Record record, string text )
    {
      if( String.IsNullOrEmpty( record.Lon ) || String.IsNullOrEmpty( record.Lat ) )
      {
        return true;
      }
      // Only id, text and the TEXT mask bit are filled in, and the mask names text as the field to
      // change; the other fields stay at their defaults.
      ACT.ActMapIxtador.IxtadorMarker[] markers = { new ACT.ActMapIxtador.IxtadorMarker() };
      ACT.ActMapIxtador.IxtadorMarker marker = new ACT.ActMapIxtador.IxtadorMarker();
      marker.mask = ( int )ACT.ActMapIxtador.IxtadorMarker.MaskType.TEXT;
      marker.id = record.Id;
      marker.text = Utilities.TrimLabelString( text );
      markers[0] = marker;
      return Global.ActMapIxtador.SetMarkers( Map, markers, 1 );
    }

    /// <summary>
    /// 地理院地図の単一マーカー位置を変更する
    /// </summary>
    /// <param name="record">移動するマーカーのレコード</param>
    /// <param name="labelText">表示テキスト（ラベル表示設定に依存する）</param>
    /// <returns>成功時はtrue</returns>
    public bool MoveMarker( Record record, string labelText )
    {
      if( String.IsNullOrEmpty( record.Lon ) || String.IsNullOrEmpty( record.Lat ) )
      {
        return true;
      }
      ACT.ActMapIxtador.IxtadorMarker[] ixtadorMarkers = { new ACT.ActMapIxtador.IxtadorMarker() };
      // GetMarkers is asked for at most one marker with this Id, with a null layer argument. A
      // return of exactly 1 means the marker exists, and the fetched struct is then edited in
      // place.
      if( Global.ActMapIxtador.GetMarkers( Map, record.Id, null, ixtadorMarkers, 1 ) == 1 )
      {
        // Mask LON_LAT names the position as the changed field, so labelText is not used here; it
        // is needed only when the marker has to be created.
        ixtadorMarkers[0].mask = ( int )ACT.ActMapIxtador.IxtadorMarker.MaskType.LON_LAT;
        ixtadorMarkers[0].id = record.Id;
        ixtadorMarkers[0].lon = Double.Parse( record.Lon );
        ixtadorMarkers[0].lat = Double.Parse( record.Lat );
        return Global.ActMapIxtador.SetMarkers( map_, ixtadorMarkers, ixtadorMarkers.Length );
      }
      else
      {
        //ないもの場合は、新規追加する
        return AddMarker( record, labelText );
      }
    }

    /// <summary>
    /// 地理院地図のマーカー位置を変更する
    /// </summary>
    /// <param name="records">移動するマーカーのレコード</param>
    /// <returns>成功時はtrue</returns>
    public bool MoveMarkers<T>( Collection<T> records ) where T : Record
    {
      // All placeable records go into a single SetMarkers call. Records with an empty Lon or Lat
      // are skipped, and an empty collection leads to a call with count 0. Unlike MoveMarker,
      // markers that are missing are not added.
      List<ACT.ActMapIxtador.IxtadorMarker> ixtadorMarkers = new List<ACT.ActMapIxtador.IxtadorMarker>();
      foreach( T record in records )
      {
        if( !String.IsNullOrEmpty( record.Lon ) && !String.IsNullOrEmpty( record.Lat ) )
        {
          ACT.ActMapIxtador.IxtadorMarker marker = new ACT.ActMapIxtador.IxtadorMarker();
          marker.mask = ( int )ACT.ActMapIxtador.IxtadorMarker.MaskType.LON_LAT;
          marker.id = record.Id;
          marker.lon = Double.Parse( record.Lon );
          marker.lat = Double.Parse( record.Lat );
          ixtadorMarkers.Add( marker );
        }
      }
      return Global.ActMapIxtador.SetMarkers( map_, ixtadorMarkers.ToArray(), ixtadorMarkers.Count );
    }

    /// <summary>
    /// 地理院地図からすべてのマーカーを削除する
    /// </summary>
    /// <returns>成功時はtrue</returns>
    public bool ClearObject()
    {
      //関係するすべてのレイヤのオブジェクトを削除する
      bool result = true;
      // Clears the objects but keeps both layers. Like RemoveMapLayer, it tries both layers and
      // reports false if either call fails.
      if( !Global.ActMapIxtador.ClearObject( map_, MarkerLayerId ) )
      {
        result = false;
      }
      if( !String.IsNullOrEmpty( LineLayerId ) && !Global.ActMapIxtador.ClearObject( map_, LineLayerId ) )
      {
        result = false;
      }

      return result;
    }

    /// <summary>
    /// すべてのラベルテキストを地理院地図に反映する
    /// </summary>
    /// <returns>成功時はtrue</returns>
    public bool UpdateAllLabel()
    {
      //レイヤ種別ごとにラベルテキストを取得し地理院地図に反映する
      if( Doc is CalcRouteDocument )
      {
        foreach( LocRecord record in ( Doc as CalcRouteDocument ).LocRecords )
        {
          // The one-argument CreateLabelText is used for LocRecord and DistRecord loops. The other
          // loops pass a bool, which is true for center records of area and circle documents and
          // false everywhere else, OptPoint centers included.
          string labelText = LabelTextSettings.CreateLabelText( record );
          ACT.ActMapIxtador.IxtadorMarker[] markers = { new ACT.ActMapIxtador.IxtadorMarker() };
          ACT.ActMapIxtador.IxtadorMarker marker = new ACT.ActMapIxtador.IxtadorMarker();
          marker.mask = ( int )ACT.ActMapIxtador.IxtadorMarker.MaskType.TEXT;
          marker.id = record.Id;
          marker.text = Utilities.TrimLabelString( labelText );
          markers[0] = marker;
          Global.ActMapIxtador.SetMarkers( Map, markers, 1 );
        }
        Global.ActMapIxtador.DrawMap( Map );
        return true;
      }
      else if( Doc is CalcRouteTargetDocument )
      {
        CalcRouteTargetDocument routeDoc = Doc as CalcRouteTargetDocument;
        foreach( Record record in routeDoc.LocRecords )
        {
          // Route target documents have no line layer and a single label set, so only the location
          // records are relabelled.
          string labelText = LabelTextSettings.CreateLabelText( record, false );
          ACT.ActMapIxtador.IxtadorMarker[] markers = { new ACT.ActMapIxtador.IxtadorMarker() };
          ACT.ActMapIxtador.IxtadorMarker marker = new ACT.ActMapIxtador.IxtadorMarker();
          marker.mask = ( int )ACT.ActMapIxtador.IxtadorMarker.MaskType.TEXT;
          marker.id = record.Id;
          marker.text = Utilities.TrimLabelString( labelText );
          markers[0] = marker;
          Global.ActMapIxtador.SetMarkers( Map, markers, 1 );
        }
        Global.ActMapIxtador.DrawMap( Map );
        return true;
      }
      else if( Doc is CalcAreaDocument )
      {
        CalcAreaDocument calcDoc = Doc as CalcAreaDocument;


        // Center records take LabelTextSettings2 (CenterLabelSettings) and targets take
        // LabelTextSettings. Both loops address markers by record Id only, with no layer id.
        foreach( Record record in calcDoc.CenterRecords )
        {
          string labelText = LabelTextSettings2.CreateLabelText( record, true );
          ACT.ActMapIxtador.IxtadorMarker[] markers = { new ACT.ActMapIxtador.IxtadorMarker() };
          ACT.ActMapIxtador.IxtadorMarker marker = new ACT.ActMapIxtador.IxtadorMarker();
          marker.mask = ( int )ACT.ActMapIxtador.IxtadorMarker.MaskType.TEXT;
          marker.id = record.Id;
          marker.text = Utilities.TrimLabelString( labelText );
          markers[0] = marker;
          Global.ActMapIxtador.SetMarkers( Map, markers, 1 );
        }
        foreach( LocRecord record in calcDoc.TargetRecords )
        {
          string labelText = LabelTextSettings.CreateLabelText( record );
          ACT.ActMapIxtador.IxtadorMarker[] markers = { new ACT.ActMapIxtador.IxtadorMarker() };
          ACT.ActMapIxtador.IxtadorMarker marker = new ACT.ActMapIxtador.IxtadorMarker();
          marker.mask = ( int )ACT.ActMapIxtador.IxtadorMarker.MaskType.TEXT;
          marker.id = record.Id;
          marker.text = Utilities.TrimLabelString( labelText );
          markers[0] = marker;
          Global.ActMapIxtador.SetMarkers( Map, markers, 1 );
        }
        Global.ActMapIxtador.DrawMap( Map );
        return true;
      }
      else if( Doc is CalcAreaTargetDocument )
      {
        CalcAreaTargetDocument calcDoc = Doc as CalcAreaTargetDocument;


        foreach( Record record in calcDoc.CenterRecords )
        {
          string labelText = LabelTextSettings2.CreateLabelText( record, true );
          ACT.ActMapIxtador.IxtadorMarker[] markers = { new ACT.ActMapIxtador.IxtadorMarker() };
          ACT.ActMapIxtador.IxtadorMarker marker = new ACT.ActMapIxtador.IxtadorMarker();
          marker.mask = ( int )ACT.ActMapIxtador.IxtadorMarker.MaskType.TEXT;
          marker.id = record.Id;
          marker.text = Utilities.TrimLabelString( labelText );
          markers[0] = marker;
          Global.ActMapIxtador.SetMarkers( Map, markers, 1 );
        }
        foreach( Record record in calcDoc.TargetRecords )
        {
          string labelText = LabelTextSettings.CreateLabelText( record, false );
          ACT.ActMapIxtador.IxtadorMarker[] markers = { new ACT.ActMapIxtador.IxtadorMarker() };
          ACT.ActMapIxtador.IxtadorMarker marker = new ACT.ActMapIxtador.IxtadorMarker();
          marker.mask = ( int )ACT.ActMapIxtador.IxtadorMarker.MaskType.TEXT;
          marker.id = record.Id;
          marker.text = Utilities.TrimLabelString( labelText );
          markers[0] = marker;
          Global.ActMapIxtador.SetMarkers( Map, markers, 1 );
        }
        Global.ActMapIxtador.DrawMap( Map );
        return true;
      }
      else if( Doc is CalcMatrixTargetDocument )
      {
        CalcMatrixTargetDocument calcDoc = Doc as CalcMatrixTargetDocument;
        // Start records use StartLabelSettings and end records use EndLabelSettings
        // (LabelTextSettings2), both with false.
        foreach( Record record in calcDoc.StartRecords )
        {
          string labelText = LabelTextSettings.CreateLabelText( record, false );
          ACT.ActMapIxtador.IxtadorMarker[] markers = { new ACT.ActMapIxtador.IxtadorMarker() };
          ACT.ActMapIxtador.IxtadorMarker marker = new ACT.ActMapIxtador.IxtadorMarker();
          marker.mask = ( int )ACT.ActMapIxtador.IxtadorMarker.MaskType.TEXT;
          marker.id = record.Id;
          marker.text = Utilities.TrimLabelString( labelText );
          markers[0] = marker;
          Global.ActMapIxtador.SetMarkers( Map, markers, 1 );
        }
        foreach( Record record in calcDoc.EndRecords )
        {
          string labelText = LabelTextSettings2.CreateLabelText( record, false );
          ACT.ActMapIxtador.IxtadorMarker[] markers = { new ACT.ActMapIxtador.IxtadorMarker() };
          ACT.ActMapIxtador.IxtadorMarker marker = new ACT.ActMapIxtador.IxtadorMarker();
          marker.mask = ( int )ACT.ActMapIxtador.IxtadorMarker.MaskType.TEXT;
          marker.id = record.Id;
          marker.text = Utilities.TrimLabelString( labelText );
          markers[0] = marker;
          Global.ActMapIxtador.SetMarkers( Map, markers, 1 );
        }
        Global.ActMapIxtador.DrawMap( Map );
        return true;
      }
      else if( Doc is CalcCircleDocument )
      {
        CalcCircleDocument calcDoc = Doc as CalcCircleDocument;

        foreach( Record record in calcDoc.CenterRecords ) //中心点場所
        {
          string labelText = LabelTextSettings2.CreateLabelText( record, true );
          ACT.ActMapIxtador.IxtadorMarker[] markers = { new ACT.ActMapIxtador.IxtadorMarker() };
          ACT.ActMapIxtador.IxtadorMarker marker = new ACT.ActMapIxtador.IxtadorMarker();
          marker.mask = ( int )ACT.ActMapIxtador.IxtadorMarker.MaskType.TEXT;
          marker.id = record.Id;
          marker.text = Utilities.TrimLabelString( labelText );
          markers[0] = marker;
          Global.ActMapIxtador.SetMarkers( Map, markers, 1 );
        }

        // The loop variable is typed DistRecord, so every item in TargetRecords must be one or the
        // cast in foreach throws.
        foreach( DistRecord record in calcDoc.TargetRecords ) //目標場所
        {
          string labelText = LabelTextSettings.CreateLabelText( record );
          ACT.ActMapIxtador.IxtadorMarker[] markers = { new ACT.ActMapIxtador.IxtadorMarker() };
          ACT.ActMapIxtador.IxtadorMarker marker = new ACT.ActMapIxtador.IxtadorMarker();
          marker.mask = ( int )ACT.ActMapIxtador.IxtadorMarker.MaskType.TEXT;
          marker.id = record.Id;
          marker.text = Utilities.TrimLabelString( labelText );
          markers[0] = marker;
          Global.ActMapIxtador.SetMarkers( Map, markers, 1 );
        }
        Global.ActMapIxtador.DrawMap( Map );
        return true;
      }
      else if( Doc is CalcCircleTargetDocument )
      {
        CalcCircleTargetDocument calcDoc = Doc as CalcCircleTargetDocument;

        foreach( Record record in calcDoc.CenterRecords ) //中心点場所
        {
          string labelText = LabelTextSettings2.CreateLabelText( record, true );
          ACT.ActMapIxtador.IxtadorMarker[] markers = { new ACT.ActMapIxtador.IxtadorMarker() };
          ACT.ActMapIxtador.IxtadorMarker marker = new ACT.ActMapIxtador.IxtadorMarker();
          marker.mask = ( int )ACT.ActMapIxtador.IxtadorMarker.MaskType.TEXT;
          marker.id = record.Id;
          marker.text = Utilities.TrimLabelString( labelText );
          markers[0] = marker;
          Global.ActMapIxtador.SetMarkers( Map, markers, 1 );
        }

        foreach( Record record in calcDoc.TargetRecords ) //目標場所
        {
          string labelText = LabelTextSettings.CreateLabelText( record, false );
          ACT.ActMapIxtador.IxtadorMarker[] markers = { new ACT.ActMapIxtador.IxtadorMarker() };
          ACT.ActMapIxtador.IxtadorMarker marker = new ACT.ActMapIxtador.IxtadorMarker();
          marker.mask = ( int )ACT.ActMapIxtador.IxtadorMarker.MaskType.TEXT;
          marker.id = record.Id;
          marker.text = Utilities.TrimLabelString( labelText );
          markers[0] = marker;
          Global.ActMapIxtador.SetMarkers( Map, markers, 1 );
        }
        Global.ActMapIxtador.DrawMap( Map );
        return true;
      }
      else if( Doc is CalcOptPointDocument )
      {
        CalcOptPointDocument calcDoc = Doc as CalcOptPointDocument;

        // Unlike the area and circle branches, optimal-point center labels are built with false.
        foreach( Record record in calcDoc.CenterRecords ) //中心点場所
        {
          string labelText = LabelTextSettings2.CreateLabelText( record, false );
          ACT.ActMapIxtador.IxtadorMarker[] markers = { new ACT.ActMapIxtador.IxtadorMarker() };
          ACT.ActMapIxtador.IxtadorMarker marker = new ACT.ActMapIxtador.IxtadorMarker();
          marker.mask = ( int )ACT.ActMapIxtador.IxtadorMarker.MaskType.TEXT;
          marker.id = record.Id;
          marker.text = Utilities.TrimLabelString( labelText );
          markers[0] = marker;
          Global.ActMapIxtador.SetMarkers( Map, markers, 1 );
        }

        foreach( Record record in calcDoc.TargetRecords ) //目標場所
        {
          string labelText = LabelTextSettings.CreateLabelText( record, false );
          ACT.ActMapIxtador.IxtadorMarker[] markers = { new ACT.ActMapIxtador.IxtadorMarker() };
          ACT.ActMapIxtador.IxtadorMarker marker = new ACT.ActMapIxtador.IxtadorMarker();
          marker.mask = ( int )ACT.ActMapIxtador.IxtadorMarker.MaskType.TEXT;
          marker.id = record.Id;
          marker.text = Utilities.TrimLabelString( labelText );
          markers[0] = marker;
          Global.ActMapIxtador.SetMarkers( Map, markers, 1 );
        }
        Global.ActMapIxtador.DrawMap( Map );
        return true;
      }
      else if( Doc is CalcOptPointTargetDocument )
      {
        CalcOptPointTargetDocument calcDoc = Doc as CalcOptPointTargetDocument;

        foreach( Record record in calcDoc.TargetRecords ) //目標場所
        {
          string labelText = LabelTextSettings.CreateLabelText( record, false );
          ACT.ActMapIxtador.IxtadorMarker[] markers = { new ACT.ActMapIxtador.IxtadorMarker() };
          ACT.ActMapIxtador.IxtadorMarker marker = new ACT.ActMapIxtador.IxtadorMarker();
          marker.mask = ( int )ACT.ActMapIxtador.IxtadorMarker.MaskType.TEXT;
          marker.id = record.Id;
          marker.text = Utilities.TrimLabelString( labelText );
          markers[0] = marker;
          Global.ActMapIxtador.SetMarkers( Map, markers, 1 );
        }
        Global.ActMapIxtador.DrawMap( Map );
        return true;
      }
      else
      {
        // The same fallback as the constructor: a document of no listed type is read as a
        // LocationDocument, and all of its Records are relabelled.
        LocationDocument locDoc = Doc as LocationDocument;
        foreach( Record record in locDoc.Records )
        {
          string labelText = LabelTextSettings.CreateLabelText( record, false );
          ACT.ActMapIxtador.IxtadorMarker[] markers = { new ACT.ActMapIxtador.IxtadorMarker() };
          ACT.ActMapIxtador.IxtadorMarker marker = new ACT.ActMapIxtador.IxtadorMarker();
          marker.mask = ( int )ACT.ActMapIxtador.IxtadorMarker.MaskType.TEXT;
          marker.id = record.Id;
          marker.text = Utilities.TrimLabelString( labelText );
          markers[0] = marker;
          Global.ActMapIxtador.SetMarkers( Map, markers, 1 );
        }

        Global.ActMapIxtador.DrawMap( Map );
        return true;
      }
    }

    /// <summary>
    /// すべてのマーカーアイコンのスタイルを地理院地図に反映する
    /// </summary>
    public void UpdateIconStyle()
    {
      // The markers are read in two passes. A call with a null buffer and capacity 0 returns how
      // many markers the marker layer holds; a buffer of that size is then filled by a second
      // call, which returns the number copied. For example, 3 markers give an array of 3, and the
      // second call returns 3.
      int count = Global.ActMapIxtador.GetMarkers( Map, null, MarkerLayerId, null, 0 );
      if( count > 0 )
      {
        ACT.ActMapIxtador.IxtadorMarker[] ixtadorMarkers = new ACT.ActMapIxtador.IxtadorMarker[count];
        count = Global.ActMapIxtador.GetMarkers( Map, null, MarkerLayerId, ixtadorMarkers, count );
        if( count > 0 )
        {
          for( int i = 0; i < ixtadorMarkers.Length; i++ )
          {
            // Each fetched marker keeps its id, and mask ICON_STYLE limits the write to the icon.
            // Every marker gets the document style, which replaces any per-record style set by
            // AddMarker. There is no fallback here as in GetIconStyle, so IconStyle must not be
            // null.
            ixtadorMarkers[i].mask = ( int )ACT.ActMapIxtador.IxtadorMarker.MaskType.ICON_STYLE;
            ixtadorMarkers[i].iconStyle = IconStyle.Style;
          }
          // All markers are written in one call, followed by a single DrawMap.
          Global.ActMapIxtador.SetMarkers( Map, ixtadorMarkers, count );
          Global.ActMapIxtador.DrawMap( Map );
        }
      }
    }

    /// <summary>
    /// Sets one marker's icon to the record's own style, found by Id with mask ICON_STYLE.
    /// record.IconStyle must not be null, and no DrawMap is called here, so the caller decides when
    /// to redraw.
    /// </summary>
    public void UpdateIconStyle( Record record )
    {
      ACT.ActMapIxtador.IxtadorMarker[] ixtadorMarkers = { new ACT.ActMapIxtador.IxtadorMarker() };
      ixtadorMarkers[0].id = record.Id;
      ixtadorMarkers[0].mask = ( int )ACT.ActMapIxtador.IxtadorMarker.MaskType.ICON_STYLE;
      ixtadorMarkers[0].iconStyle = record.IconStyle.Style;
      Global.ActMapIxtador.SetMarkers( Map, ixtadorMarkers, 1 );
    }

    /// <summary>
    /// すべてのマーカーラベルのスタイルを地理院地図に反映する
    /// </summary>
    public void UpdateLabelStyle()
    {
      // The same two-pass count-then-fill read as UpdateIconStyle, applying the document label
      // style to every marker in the marker layer.
      int count = Global.ActMapIxtador.GetMarkers( Map, null, MarkerLayerId, null, 0 );
      if( count > 0 )
      {
        ACT.ActMapIxtador.IxtadorMarker[] ixtadorMarkers = new ACT.ActMapIxtador.IxtadorMarker[count];
        count = Global.ActMapIxtador.GetMarkers( Map, null, MarkerLayerId, ixtadorMarkers, count );
        if( count > 0 )
        {
          for( int i = 0; i < ixtadorMarkers.Length; i++ )
          {
            ixtadorMarkers[i].mask = ( int )ACT.ActMapIxtador.IxtadorMarker.MaskType.LABEL_STYLE;
            ixtadorMarkers[i].labelStyle = LabelStyle.Style;
          }
          Global.ActMapIxtador.SetMarkers( Map, ixtadorMarkers, count );
          Global.ActMapIxtador.DrawMap( Map );
        }
      }
    }

    /// <summary>
    /// The per-record label counterpart of UpdateIconStyle(Record). It needs a non-null
    /// record.LabelStyle and does not redraw.
    /// </summary>
    public void UpdateLabelStyle( Record record )
    {
      ACT.ActMapIxtador.IxtadorMarker[] ixtadorMarkers = { new ACT.ActMapIxtador.IxtadorMarker() };
      ixtadorMarkers[0].id = record.Id;
      ixtadorMarkers[0].mask = ( int )ACT.ActMapIxtador.IxtadorMarker.MaskType.LABEL_STYLE;
      ixtadorMarkers[0].labelStyle = record.LabelStyle.Style;
      Global.ActMapIxtador.SetMarkers( Map, ixtadorMarkers, 1 );
    }

    /// <summary>
    /// すべてのポリラインのスタイルを地理院地図に反映する
    /// </summary>
    public void UpdatePolylineStyle()
    {
      // The same two-pass read, but for polylines in the line layer; each one gets the document's
      // PolylineStyle, which must not be null here.
      int count = Global.ActMapIxtador.GetPolylines( Map, null, LineLayerId, null, 0 );
      if( count > 0 )
      {
        ACT.ActMapIxtador.IxtadorPolyline[] ixtadorLines = new ACT.ActMapIxtador.IxtadorPolyline[count];
        count = Global.ActMapIxtador.GetPolylines( Map, null, LineLayerId, ixtadorLines, count );
        if( count > 0 )
        {
          for( int i = 0; i < ixtadorLines.Length; i++ )
          {
            ixtadorLines[i].mask = ( int )ACT.ActMapIxtador.IxtadorPolyline.MaskType.LINE_STYLE;
            ixtadorLines[i].lineStyle = PolylineStyle.Style;
          }
          Global.ActMapIxtador.SetPolylines( Map, ixtadorLines, count );
          // ClearPolylinePoint runs on each fetched struct after SetPolylines, in the same
          // add-then-clear order that AddPolyline uses.
          for( int i = 0; i < ixtadorLines.Length; i++ )
          {
            Global.ActMapIxtador.ClearPolylinePoint( ref ixtadorLines[i] );
          }
          Global.ActMapIxtador.DrawMap( Map );
        }
      }
    }

    /// <summary>
    /// すべてのポリゴンのスタイルを地理院地図に反映する
    /// </summary>
    public void UpdatePolygonStyle()
    {
      int count = Global.ActMapIxtador.GetPolygons( Map, null, LineLayerId, null, 0 );
      if( count > 0 )
      {
        ACT.ActMapIxtador.IxtadorPolygon[] ixtadorPolygons = new ACT.ActMapIxtador.IxtadorPolygon[count];
        count = Global.ActMapIxtador.GetPolygons( Map, null, LineLayerId, ixtadorPolygons, count );
        if( count > 0 )
        {
          for( int i = 0; i < ixtadorPolygons.Length; i++ )
          {
            // Both mask bits are OR-ed together so that line and fill style are written in the
            // same SetPolygons call.
            ixtadorPolygons[i].mask = ( int )( ACT.ActMapIxtador.IxtadorPolygon.MaskType.LINE_STYLE | ACT.ActMapIxtador.IxtadorPolygon.MaskType.FILL_STYLE );
            ixtadorPolygons[i].lineStyle = PolygonStyle.LineStyle;
            ixtadorPolygons[i].fillStyle = PolygonStyle.FillStyle;
          }
          Global.ActMapIxtador.SetPolygons( Map, ixtadorPolygons, count );
          for( int i = 0; i < ixtadorPolygons.Length; i++ )
          {
            // As with polylines, each fetched polygon struct has ClearPolygonPoint run on it only
            // after SetPolygons.
            Global.ActMapIxtador.ClearPolygonPoint( ref ixtadorPolygons[i] );
          }
          Global.ActMapIxtador.DrawMap( Map );
        }
      }
    }
    /// <summary>
    /// 記録文書
    /// </summary>
    public BaseDocument Doc { get; set; } //情報元の記録文書

    /// <summary>
    /// ラベル文字列作成設定
    /// </summary>
    public LabelTextSettings LabelTextSettings { get; set; }

    /// <summary>
    /// ラベル文字列作成設定
    /// </summary>
    public LabelTextSettings LabelTextSettings2 { get; set; }

    #endregion

    #region "プロパティ(Xml共通)"

    /// <summary>
    /// 地理院地図
    /// </summary>
    public IntPtr Map
    {
      get { return map_; }
      set { map_ = value; }
    }

    /// <summary>
    /// 記録文書ID
    /// </summary>
    public string Id
    {
      get { return id_; }
      set
      {
        id_ = value;
        NotifyPropertyChanged( "Id" );
      }
    }

    /// <summary>
    /// 記録文書名
    /// </summary>
    public string Name
    {
      get { return name_; }
      set
      {
        name_ = value;
        NotifyPropertyChanged( "Name" );
      }
    }

    /// <summary>
    /// 記録文書Z順序
    /// </summary>
    public int ZOrder
    {
      get { return zOrder_; }
      set
      {
        zOrder_ = value;
        NotifyPropertyChanged( "ZOrder" );
      }
    }

    /// <summary>
    /// 記録文書Visible
    /// </summary>
    public bool Visible
    {
      get { return visible_; }
      set
      {
        visible_ = value;

        //非表示の場合は、選択不可にする
        if( map_ != null )
        {
          Global.ActMapIxtador.SetLayerVisible( Map, MarkerLayerId, value );
          // Hiding also makes the marker layer unselectable. Showing it again restores
          // selectability only when Selectable is true, and selectable_ itself is never changed
          // here. For example, with Selectable true, setting Visible false turns selection off,
          // and setting Visible true turns it back on.
          if( !value )
          {
            Global.ActMapIxtador.SetLayerSelectable( Map, MarkerLayerId, false );
          }
          else if( Selectable )
          {
            Global.ActMapIxtador.SetLayerSelectable( Map, MarkerLayerId, Selectable );
          }

          // The line layer only follows visibility; it was created non-selectable and is never
          // made selectable.
          if( !String.IsNullOrEmpty( LineLayerId ) )
          {
            Global.ActMapIxtador.SetLayerVisible( map_, LineLayerId, value );
          }
        }
        NotifyPropertyChanged( "Visible" );
      }
    }

    /// <summary>
    /// 記録文書Selectable
    /// </summary>
    public bool Selectable
    {
      get { return selectable_; }
      set
      {
        selectable_ = value;
        if( map_ != null )
        {
          // The setter does not consult Visible: it passes the value to the marker layer even
          // while the layer is hidden.
          Global.ActMapIxtador.SetLayerSelectable( map_, MarkerLayerId, value );
        }
        NotifyPropertyChanged( "Selectable" );
      }
    }

    /// <summary>
    /// 記録文書ラベル表示
    /// </summary>
    public bool ShowLabel
    {
      get { return showLabel_; }
      set
      {
        showLabel_ = value;
        if( map_ != null )
        {
          // The label flag is sent to both layers when a line layer exists, even though the line
          // layer was created with labels off.
          Global.ActMapIxtador.SetLayerShowLabel( map_, MarkerLayerId, value );
          if( !String.IsNullOrEmpty( LineLayerId ) )
          {
            Global.ActMapIxtador.SetLayerShowLabel( map_, LineLayerId, value );
          }
        }
        NotifyPropertyChanged( "ShowLabel" );
      }
    }

    /// <summary>
    /// マーカーアイコンスタイル（元文書とバインドする）
    /// </summary>
    public IconStyleHolder IconStyle
    {
      // The style properties have no storage of their own: they read and write the holders on Doc.
      // A change made through Layer therefore changes the document, and Doc must be set before any
      // of them is used.
      get { return Doc.IconStyle; }
      set { Doc.IconStyle = value; }
    }

    /// <summary>
    /// マーカーラベルスタイル（元文書とバインドする）
    /// </summary>
    public LabelStyleHolder LabelStyle
    {
      get { return Doc.LabelStyle; }
      set { Doc.LabelStyle = value; }
    }

    /// <summary>
    /// ポリラインスタイル（元文書とバインドする）
    /// </summary>
    public PolylineStyleHolder PolylineStyle
    {
      get { return Doc.PolylineStyle; }
      set { Doc.PolylineStyle = value; }
    }

    /// <summary>
    /// ポリゴンスタイル（元文書とバインドする）
    /// </summary>
    public PolygonStyleHolder PolygonStyle
    {
      get { return Doc.PolygonStyle; }
      set { Doc.PolygonStyle = value; }
    }

    #endregion

    #region "プロパティ(内部用)"
    public string MarkerLayerId { get; set; }
    /// <summary>
    /// LineLayerId being null or empty means the document has no line layer. AddPolyline,
    /// AddPolygon, RemoveMapLayer, ClearObject, Visible and ShowLabel all check it before touching
    /// the line layer.
    /// </summary>
    public string LineLayerId { get; set; }
    #endregion

    #region "プロパティ(内部用スタイル参照メソッド)"
    /// <summary>
    /// Resolution order is the record's own style, then the document style, then
    /// Global.Settings.DefaultIconStyle. A record without its own style in a document that has one
    /// gets the document's style.
    /// </summary>
    private ACT.ActMapIxtador.IconStyle GetIconStyle( Record record )
    {
      if( record.IconStyle != null )
      {
        return record.IconStyle.Style;
      }
      else if( IconStyle != null )
      {
        return IconStyle.Style;
      }
      else
      {
        return Global.Settings.DefaultIconStyle.Style;
      }
    }

    /// <summary>
    /// The same three-level fallback as GetIconStyle, applied to label styles.
    /// </summary>
    private ACT.ActMapIxtador.LabelStyle GetLabelStyle( Record record )
    {
      if( record.LabelStyle != null )
      {
        return record.LabelStyle.Style;
      }
      else if( LabelStyle != null )
      {
        return LabelStyle.Style;
      }
      else
      {
        return Global.Settings.DefaultLabelStyle.Style;
      }
    }

    /// <summary>
    /// Polylines have no per-record style level, only the document style and then the global
    /// default.
    /// </summary>
    private ACT.ActMapIxtador.LineStyle GetPolylineStyle()
    {
      if( PolylineStyle != null )
      {
        return PolylineStyle.Style;
      }
      else
      {
        return Global.Settings.DefaultPolylineStyle.Style;
      }
    }

    /// <summary>
    /// Line and fill are resolved separately but test the same PolygonStyle holder, so both always
    /// come from the same source.
    /// </summary>
    private ACT.ActMapIxtador.LineStyle GetPolygonLineStyle()
    {
      if( PolygonStyle != null )
      {
        return PolygonStyle.LineStyle;
      }
      else
      {
        return Global.Settings.DefaultPolygonStyle.LineStyle;
      }
    }

    private ACT.ActMapIxtador.FillStyle GetPolygonFillStyle()
    {
      if( PolygonStyle != null )
      {
        return PolygonStyle.FillStyle;
      }
      else
      {
        return Global.Settings.DefaultPolygonStyle.FillStyle;
      }
    }
    #endregion
  }
}
