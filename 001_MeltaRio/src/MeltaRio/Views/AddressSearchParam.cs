namespace MeltaRio.Views {
    /// <summary>住所検索画面のチェック状態を保持するクラス</summary>
    public class AddressSearchParam {
        /// <summary>地点追加時に住所を登録する</summary>
        public bool IsAddAddressChecked { get; set; }
        /// <summary>地点追加時に郵便番号を登録する</summary>
        public bool IsAddZipChecked { get; set; }
        /// <summary>更新時に住所を更新する</summary>
        public bool IsUpdateAddressChecked { get; set; }
        /// <summary>更新時に郵便番号を更新する</summary>
        public bool IsUpdateZipChecked { get; set; }
    }
}
