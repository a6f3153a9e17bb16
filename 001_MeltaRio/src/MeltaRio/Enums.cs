namespace MeltaRio
{
    /// <summary>
    /// 地図モード（計算用道路データの交通機関）
    /// </summary>
    public enum MapMode
    {
        /// <summary>自動車</summary>
        Car,
        /// <summary>徒歩</summary>
        Walker,
        /// <summary>旅客鉄道</summary>
        PassengerTrain,
        /// <summary>モーダル</summary>
        Modal,
    }

    /// <summary>
    /// 住所検索モード
    /// </summary>
    public enum SearchMode
    {
        /// <summary>住所</summary>
        Address,
        /// <summary>郵便番号</summary>
        Zip,
        /// <summary>郵便番号の住所一覧</summary>
        EnumZip,
    }

    /// <summary>
    /// 地点の登録モード
    /// </summary>
    public enum LocationEntryMode
    {
        /// <summary>地点追加</summary>
        AddLocation,
        /// <summary>更新</summary>
        Update,
    }

    /// <summary>
    /// 接続エラー種別
    /// </summary>
    public enum ConnectionErrorType
    {
        /// <summary>不明</summary>
        None,
        /// <summary>ネットワーク未接続</summary>
        Network,
        /// <summary>ユーザID・パスワード</summary>
        UserIdPassword,
        /// <summary>管理サーバURL</summary>
        ServerUrl,
        /// <summary>SSL</summary>
        Ssl,
        /// <summary>既定のプロキシ設定</summary>
        ProxyByDefault,
        /// <summary>指定されたプロキシ設定</summary>
        ProxyByUser,
        /// <summary>プロキシ認証</summary>
        ProxyAuthenticationRequired,
    }

    /// <summary>
    /// 実行中のタスク種別
    /// </summary>
    public enum TaskType
    {
        /// <summary>なし</summary>
        None,
        /// <summary>最適拠点立地計算</summary>
        CalcOptPoint,
    }

    /// <summary>
    /// ProgressWindow の実行結果
    /// </summary>
    public enum ProgressFormResult
    {
        /// <summary>未完了</summary>
        None,
        /// <summary>成功</summary>
        Success,
        /// <summary>キャンセル</summary>
        Cancel,
        /// <summary>例外発生</summary>
        Exception,
    }

    /// <summary>
    /// TaskProgressWindow の実行結果
    /// </summary>
    public enum TaskProgressFormResult
    {
        /// <summary>未完了</summary>
        None,
        /// <summary>成功</summary>
        Success,
        /// <summary>キャンセル</summary>
        Cancel,
        /// <summary>例外発生</summary>
        Exception,
        /// <summary>中断して終了</summary>
        Exit,
    }
}
