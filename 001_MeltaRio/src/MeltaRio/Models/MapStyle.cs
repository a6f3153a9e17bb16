/*
 * Wraps one MapStyleInfo struct from the map library in a bindable object. The constructor copies
 * the provider id, tile id, name, zoom range and printable flag into properties, and each property
 * setter stores its value and raises a change notification under its own name.
 */
using MeltaRio.ViewModels;

namespace MeltaRio.Models
{
  /// <summary>
  /// 地図タイル情報クラス
  /// 
  /// このクラスは、地理院地図タイル情報を操作するViewModelクラスです。<BR/>
  /// 表示状態にバインドされるもののみ<B>ViewModelBase</B>を継承します。<BR/>
  /// 直接データバインドは設定しません。<BR/>
  /// </summary>
  internal class MapStyle : ViewModelBase
  {
    #region 内部変数

    /// <summary>
    /// Backing fields; every setter below stores its value and then raises NotifyPropertyChanged
    /// with the property name.
    /// </summary>
    private int providerId_;
    private int id_;
    private string name_;
    private int minZoom_;
    private int maxZoom_;
    private bool printable_;
    #endregion

    #region "コンストラクタ"
    //////////////////////////////////////////////////
    // コンストラクタ
    //////////////////////////////////////////////////
    /// <summary>
    /// MapStyleInfo構造体を元に、地図タイル情報を作成する
    /// </summary>
    /// <param name="mapStyleInfo">地図タイル情報</param>
    public MapStyle( ACT.ActMapIxtador.MapStyleInfo mapStyleInfo )
    {
      // Assigning through the properties means construction raises one notification per field, six
      // in all, and the values are copied as given.
      ProviderId = mapStyleInfo.providerId;
      Id = mapStyleInfo.id;
      Name = mapStyleInfo.name;
      MinZoom = mapStyleInfo.minZoom;
      MaxZoom = mapStyleInfo.maxZoom;
      Printable = mapStyleInfo.printable;
    }
    #endregion


    #region "プロパティ(バインド設定変更可能)"

    /// <summary>
    /// プロバイダID
    /// </summary>
    public int ProviderId
    {
      get { return providerId_; }
      set
      {
        providerId_ = value;
        NotifyPropertyChanged( "ProviderId" );
      }
    }

    /// <summary>
    /// タイルID
    /// </summary>
    public int Id
    {
      get { return id_; }
      set
      {
        id_ = value;
        NotifyPropertyChanged( "Id" );
      }
    }

    /// <summary>
    /// タイル名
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
    /// 最低ズームレベル
    /// </summary>
    public int MinZoom
    {
      // The zoom bounds are kept as separate integers; nothing in this class relates MinZoom to
      // MaxZoom.
      get { return minZoom_; }
      set
      {
        minZoom_ = value;
        NotifyPropertyChanged( "MinZoom" );
      }
    }

    /// <summary>
    /// 最大ズームレベル
    /// </summary>
    public int MaxZoom
    {
      get { return maxZoom_; }
      set
      {
        maxZoom_ = value;
        NotifyPropertyChanged( "MaxZoom" );
      }
    }
    /// <summary>
    /// 印刷許可
    /// </summary>
    public bool Printable
    {
      // Copied from the struct's printable flag.
      get { return printable_; }
      set
      {
        printable_ = value;
        NotifyPropertyChanged( "Printable" );
      }
    }
    #endregion
  }
}
