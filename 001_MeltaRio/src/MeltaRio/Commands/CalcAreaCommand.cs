/*
 * Runs a reach-area or inflow-area calculation for the single chosen center point as a WPF
 * command. Execute asks for parameters in a dialog, checks the point counts, then runs the server
 * calls inside a ProgressWindow action: an optional polygon call (CalcArea3), then an optional
 * travel-time call (CalcOneWay3), both on one ActDcws2 client. The helper methods turn the target
 * document into request data and copy the results into a new CalcAreaDocument. That document joins
 * the model and the map only when the action set success.
 */
using System;
using System.Windows;
using System.Windows.Input;
using MeltaRio.AdminService;
using MeltaRio.DcService;
using NWInfo = MeltaRio.DcService.NWInfo;
using MeltaRio.Models;
using MeltaRio.ViewModels;
using MeltaRio.Views;
using ACT.Utilities;

namespace MeltaRio.Commands
{

  internal class CalcAreaCommand : ICommand
  {

    /// <summary>
    /// Ties re-querying to CommandManager.RequerySuggested, so WPF calls CanExecute again on its
    /// own input and focus changes.
    /// </summary>
    public event EventHandler CanExecuteChanged
    {
      add { CommandManager.RequerySuggested += value; }
      remove { CommandManager.RequerySuggested -= value; }
    }


    public bool CanExecute( object parameter )
    {
      // Enables the command once there is at least one center record, but Execute then refuses any
      // count other than exactly one.
      return ( Application.Current.Properties["MainViewModel"] as MainViewModel ).CalcAreaTarget.CenterRecords.Count >= 1 ? true : false;
    }


    public void Execute( object parameter )
    {
      try
      {
        ProgressWindow prg;
        string name;
        int calcCount;
        MainViewModel model = Application.Current.Properties["MainViewModel"] as MainViewModel;
        try
        {
          if( Global.Settings.User.UserInfo == null )
          { WpfUtilities.ShowErrorMessage( model.Window, Message.UserInfoNotFound, Caption.Calc ); return; }
          var calcAreaParamWindow = new CalcAreaParamWindow( Global.Settings.CalcAreaParam,
            Service.GetRouteMapMode( Global.Settings.User.Road ), Global.Settings.User.UserInfo.CalcInterval,
            model.CalcAreaTarget.TargetRecords.Count )
          { Owner = model.Window };
          if( !calcAreaParamWindow.ShowDialog() .GetValueOrDefault() )
            return;

          CA3Param caParam = calcAreaParamWindow.CaParam;
          COW3Param cowParam = calcAreaParamWindow.CowParam;
          bool calcArea = Global.Settings.CalcAreaParam.PolygonOutput;
          // The travel-time step needs at least one target record as well as the DistOutput
          // setting; the polygon step needs only PolygonOutput.
          bool calcOneWay = model.CalcAreaTarget.TargetRecords.Count > 0 && Global.Settings.CalcAreaParam.DistOutput;
          name = ( caParam.AreaDirection == 0 ) ? "到達圏" : "流入圏";
          var caption = name + "計算";
          // Total progress steps: both outputs give 2, so the polygon call shows step 1 and the
          // travel-time call shows step 2 (calcCount); a single output gives 1 of 1.
          calcCount = ( calcArea && calcOneWay ) ? 2 : 1;
          if( model.CalcAreaTarget.CenterRecords.Count != 1 )
          {
            WpfUtilities.ShowInfoMessage( model.Window, Message.CenterLocCountNotEnough, caption );
            return;
          }
          // A negative CalcAreaMaxLocs turns the limit off; the +1 counts the center point. With a
          // limit of 10, 9 targets give 10 and pass, while 10 targets give 11 and are refused.
          if( calcOneWay
          && Global.Settings.User.UserInfo.CalcAreaMaxLocs >= 0
          && ( model.CalcAreaTarget.TargetRecords.Count + 1 ) > Global.Settings.User.UserInfo.CalcAreaMaxLocs )
          {
            WpfUtilities.ShowInfoMessage( model.Window,
              string.Format( Message.TargetLocCountOverFormat, Global.Settings.User.UserInfo.CalcAreaMaxLocs ), caption );
            return;
          }
          // The document is built before any calculation, but it is attached to the model only
          // when success is set, so an aborted run leaves it unused.
          CalcAreaDocument doc = model.DocumentManager.CreateCalcAreaDocument( null );
          doc.Name = model.CreateNextCalcDocumentName();
          bool success = false;
          prg = new ProgressWindow( true ) { Owner = model.Window, Title = caption };
          // Runs while the progress dialog is open; every early return leaves success false, and
          // whenever UpdateProgress returns false the action stops at that point.
          prg.Action = ()=>
          {
            if( !prg.UpdateProgress( calcCount, 1, name + Message.ProgressCreateCalcData, true ) )
              return;
            SetParam( model.CalcAreaTarget, caParam, cowParam );
            // Starts empty and is filled through ref by CalcArea3; nwInfo is passed by ref to both
            // calls, so the later call's value is the one kept.
            var pnts = new Pnt[] { };
            Loc[] locs = CreateLocs( model.CalcAreaTarget );
            var nwInfo = new NWInfo();
            // A negative MaxCalcCount skips the remaining-count check here and the check after the
            // calculation.
            if( Global.Settings.User.UserInfo.MaxCalcCount >= 0 )
            {
              if( !prg.UpdateProgress( calcCount, 1, Message.ProgressGetUserInfo, true ) )
                return;
              if( !Service.CheckUserInfoPrev( calcArea && calcOneWay, false, calcCount, prg ) )
                return;
            }
            if( !prg.UpdateProgress( calcCount, 1, Message.ProgressGetUsableServer, true ) )
              return;
            AdminService.Environ env;
            if( !Service.GetUsableDCServer( out env ) )
            {
              // The error dialog is raised through the progress window with prg as its owner, not
              // shown from inside the action directly.
              prg.ShowMessageBox(()=>
              { return WpfUtilities.ShowErrorMessage( prg, Message.GetUsableServerFailed, Caption.Admin ); } );
              return;
            }
            DcService.Environ dcEnv = Service.CreateDcEnviron( env );
            var dcws = new ActDcws2( env.WSURL );
            if( calcArea )
            {
              if( !Service.WaitDistCalcTime( calcCount, 1, null, prg ) )
                return;
              if( !prg.UpdateProgress( calcCount, 1, name + Message.ProgressCalcArea, true ) )
                return;
              // A return of 0 means success; the last-call time is recorded right after, whether
              // or not the call succeeded.
              int ret = dcws.CalcArea3( dcEnv, ref caParam, ref pnts, ref nwInfo );
              Global.Settings.User.UpdateLastDCTime();
              if( ret == 0 )
              {
                SetAreaResult( model.CalcAreaTarget, caParam, pnts, nwInfo, doc );
              }
              else
              {
                var message = Service.CreateFailMessage( dcws, dcEnv, ret, name + Message.CalcAreaFailed );
                // Polygon failures are logged with event id 6102, and travel-time failures below
                // with 6103.
                Logger.Write( LogEntryType.Error, 6102, message );
                prg.ShowMessageBox(()=>
                { return WpfUtilities.ShowErrorMessage( prg, message, caption ); } );
                return;
              }
            }
            if( calcOneWay )
            {
              // Both arguments are calcCount, so this is always the final step: 2 of 2 after a
              // polygon call, or 1 of 1 alone.
              if( !Service.WaitDistCalcTime( calcCount, calcCount, null, prg ) )
                return;
              if( !prg.UpdateProgress( calcCount, calcCount, name + Message.ProgressCalcOneWay, true ) )
                return;
              int ret = dcws.CalcOneWay3( dcEnv, cowParam, ref locs, ref nwInfo );
              Global.Settings.User.UpdateLastDCTime();
              if( ret == 0 )
              {
                SetOneWayResult( model.CalcAreaTarget, cowParam, locs, nwInfo, doc );
              }
              else
              {
                var message = Service.CreateFailMessage( dcws, dcEnv, ret, name + Message.CalcOneWayFailed );
                Logger.Write( LogEntryType.Error, 6103, message );
                prg.ShowMessageBox(()=>
                { return WpfUtilities.ShowErrorMessage( prg, message, caption ); } );
                return;
              }
            }
            // Set before the post-check, so a problem in CheckUserInfoAfter does not discard
            // results already stored in doc.
            success = true;
            if( Global.Settings.User.UserInfo.MaxCalcCount >= 0 )
            {
              prg.UpdateProgress( calcCount, calcCount, Message.ProgressGetUserInfo, false );
              Service.CheckUserInfoAfter( prg );
            }
            return;
          };
          // Blocks until the action ends; success and doc are captured by the lambda and read
          // afterwards.
          prg.ShowDialog();
          if( success )
          {
            // The map layer is created only for a successful result, just before the document is
            // added and the map redrawn.
            doc.Layer = new Layer( model.Map, doc );
            if( Global.Settings.ChangeLabelColor )
            {
              // One random color code goes to both labels and polygons, so one result draws in a
              // single color.
              string colorCode = ColorUtility.GetRandomColorCode();
              doc.SetLabelStyle( colorCode );
              doc.SetPolygonStyle( colorCode );
            }
            model.CalcResultNum++;
            model.AddCalcResultDocument( doc );
            model.SelectedDocument = doc;
            model.DrawMap();
          }
          else if( prg.Result == ProgressFormResult.Exception )
          {
            // The action threw an exception; the progress window keeps it, and it is logged and
            // reported here because it never reaches the outer catch.
            Logger.Write( LogEntryType.Error, 6102, Message.CalcException, prg.Exception );
            WpfUtilities.ShowErrorMessage( null, Message.CalcException, Caption.Calc );
          }
        }
        finally
        { model.Window.Activate(); }
      }
      catch( Exception ex )
      {
        // Catches failures outside the progress action, such as building the parameter dialog or
        // attaching the finished document.
        Logger.Write( LogEntryType.Error, 6102, Message.CalcException, ex );
        WpfUtilities.ShowErrorMessage( null, Message.CalcException, Caption.Calc );
      }
    }


    /// <summary>
    /// Both parameter objects get the current datum, the same coordinate format and a start point
    /// taken from the first center record; the two params are filled in place, not replaced.
    /// </summary>
    private static void SetParam( CalcAreaTargetDocument targetDoc, CA3Param caParam, COW3Param cowParam )
    {
      caParam.Datum = ActUtilities.ConvertDatum( Global.Settings.Datum );
      caParam.CoordinateFormat = 33554432;
      caParam.StartPnt = new NodePnt
      {
        Lon = targetDoc.CenterRecords[0].Lon, Lat = targetDoc.CenterRecords[0].Lat,
        Node = targetDoc.CenterRecords[0].Node
      };
      cowParam.Datum = caParam.Datum;
      cowParam.CoordinateFormat = caParam.CoordinateFormat;
      // cowParam gets its own NodePnt with copied values, not a reference to caParam's start
      // point.
      cowParam.StartPnt = new NodePnt
      {
        Lon = caParam.StartPnt.Lon, Lat = caParam.StartPnt.Lat, Node = caParam.StartPnt.Node
      };
    }


    private static Loc[] CreateLocs( CalcAreaTargetDocument targetDoc )
    {
      // One slot more than the targets: index 0 always holds the center and targets follow in list
      // order, so 3 targets give a 4-element array.
      var locs = new Loc[targetDoc.TargetRecords.Count + 1];
      locs[0] = new Loc
      {
        Lon = targetDoc.CenterRecords[0].Lon, Lat = targetDoc.CenterRecords[0].Lat,
        Tag = targetDoc.CenterRecords[0].Id, Node = targetDoc.CenterRecords[0].Node
      };
      for( int i = 0; i < targetDoc.TargetRecords.Count; i++ )
      {
        Record record = targetDoc.TargetRecords[i];
        Loc loc = new Loc { Lon = record.Lon, Lat = record.Lat, Tag = record.Id, Node = record.Node };
        locs[i + 1] = loc;
      }
      return locs;
    }


    /// <summary>
    /// Copies the center record into the result document, including its name, position, node and
    /// styles passed through CreateClone, then stores the returned polygon and network info.
    /// </summary>
    private static void SetAreaResult( CalcAreaTargetDocument targetDoc,
      CA3Param caParam, Pnt[] pnts, NWInfo nwInfo, CalcAreaDocument doc )
    {
      doc.CaParam = caParam;
      var record = doc.CreateCenterRecord();
      record.Name = targetDoc.CenterRecords[0].Name;
      record.Lon = targetDoc.CenterRecords[0].Lon;
      record.Lat = targetDoc.CenterRecords[0].Lat;
      record.Node = targetDoc.CenterRecords[0].Node;
      record.IconStyle = IconStyleHolder.CreateClone( targetDoc.CenterRecords[0].IconStyle );
      record.LabelStyle = LabelStyleHolder.CreateClone( targetDoc.CenterRecords[0].LabelStyle );
      doc.AddCenterRecord( record );
      doc.AddPolygon( pnts );
      doc.NwInfo = nwInfo;
      // The network note is replaced with the current road setting's note, not the one the server
      // sent.
      doc.NwInfo.Note = Global.Settings.User.Road.Note;
    }


    private static void SetOneWayResult( CalcAreaTargetDocument targetDoc,
      COW3Param cowParam, Loc[] locs, NWInfo nwInfo, CalcAreaDocument doc )
    {
      doc.CowParam = cowParam;
      // When the polygon step ran first the center record already exists, so only its Node is
      // updated from the value the service sent back in locs[0].
      if( doc.CenterRecords.Count == 0 )
      {
        Record record = doc.CreateCenterRecord();
        record.Name = targetDoc.CenterRecords[0].Name;
        record.Lon = targetDoc.CenterRecords[0].Lon;
        record.Lat = targetDoc.CenterRecords[0].Lat;
        record.Node = targetDoc.CenterRecords[0].Node;
        record.IconStyle = IconStyleHolder.CreateClone( targetDoc.CenterRecords[0].IconStyle );
        record.LabelStyle = LabelStyleHolder.CreateClone( targetDoc.CenterRecords[0].LabelStyle );
        doc.AddCenterRecord( record );
      }
      else doc.CenterRecords[0].Node = locs[0].Node;
      // Starts at 1 to skip the center entry that CreateLocs put at index 0.
      for( int i = 1; i < locs.Length; i++ )
      {
        // Finds the source target by the Tag set in CreateLocs, to copy its Id, name and styles
        // onto the new result record.
        Record record = targetDoc.Find( locs[i].Tag );
        LocRecord locRecord = doc.CreateTargetRecord();
        locRecord.Id = record.Id;
        locRecord.Name = record.Name;
        // Position and node come from the Loc sent back by the service, not from the source
        // record.
        locRecord.SetLoc( locs[i], true );
        locRecord.IconStyle = IconStyleHolder.CreateClone( record.IconStyle );
        locRecord.LabelStyle = LabelStyleHolder.CreateClone( record.LabelStyle );
        doc.AddTargetRecord( locRecord );
      }
      doc.NwInfo = nwInfo;
      doc.NwInfo.Note = Global.Settings.User.Road.Note;
    }


    #region メッセージ

    /// <summary>
    /// User-facing texts for dialogs and progress; the failure texts are appended to the
    /// calculation name built in Execute.
    /// </summary>
    private static class Message
    {
      public const string UserInfoNotFound = "ユーザ情報がないため、計算できません。";

      public static readonly string RestCountNotEnough = "ポリゴン計算表示と所要時間と道のり表示を同時に行うためには、" + Environment.NewLine
        + "残存計算回数が 2 回以上必要です。";

      public const string CenterLocCountNotEnough = "計算の基準にする地点を指定して下さい。";

      public static readonly string TargetLocCountOverFormat
        = "計算の基準にする地点と計算の対象にする地点の合計が" + Environment.NewLine
        + "計算可能最大地点数({0})を超えています。";

      public const string CalcAreaFailed = "のポリゴンの計算に失敗しました。";

      public const string CalcOneWayFailed = "の所要時間と道のりの計算に失敗しました。";

      public const string CalcException = "到達圏 / 流入圏計算中にエラーが発生しました。";

      public const string ProgressCreateCalcData = "計算用データ作成中...";

      public static readonly string GetUsableServerFailed = "距離計算サーバ情報の取得に失敗しました。" + Environment.NewLine
        + "計算用道路データ選択の設定を確認してください。";

      public const string ProgressGetUserInfo = "ユーザー情報取得中...";

      public const string ProgressGetUsableServer = "使用可能距離計算サーバ取得中...";

      public const string ProgressCalcArea = " ポリゴンを計算中...";

      public const string ProgressCalcOneWay = " 所要時間と道のりを計算中...";

      public const string ProgressCalcResult = "計算結果処理中...";
    }

    /// <summary>
    /// Dialog titles; Calc is used for errors outside a named calculation and Admin for the server
    /// lookup failure.
    /// </summary>
    private static class Caption
    {
      public const string Admin = "管理サーバ";
      public const string Trial = "試用会員";
      public const string Calc = "到達圏 / 流入圏計算";
    }


    private static class Log
    {
      public const string GetDCWSMessageFailed = "GetDCWSMessageに失敗しました。";
    }

    #endregion

  }

}
