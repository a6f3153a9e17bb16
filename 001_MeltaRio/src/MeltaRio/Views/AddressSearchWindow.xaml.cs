/*
 * Drives a modal WPF dialog that geocodes a typed address or postal code through gcService_ and
 * then lets the user refine the result level by level in five linked list views. Each nested
 * EnumGeoData holds one level's enumerated items, the filtered subset shown, the current pick, and
 * that level's ListView and filter box. enumGeoDataList_ keeps them in fixed order 0 to 4, the
 * same index used into AddressCodeLengths_ and AddressLevels_. SearchAddress sets resultGeoItem_.
 * Ticking checkBoxSelect splits its code into per-level prefixes, enumerates each level below the
 * previous current item and redraws all lists. Window_Loaded must run first, since it creates
 * gcService_.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Text.RegularExpressions;
using System.Xml.Serialization;


using Act.Dcws;
using ACT.Utilities;
using MeltaRio.ViewModels;

namespace MeltaRio.Views
{
	/// <summary>
	/// AddressSearchWindow.xaml の相互作用ロジック
	/// </summary>
	public partial class AddressSearchWindow : Window
	{
        #region Localクラス

        /// <summary>
        /// 住所列挙情報クラス
        /// </summary>
        /// <remarks>
        /// indow上の住所入力に関係するリストボックスとフィルタ条件コントロールをプロパティに持つ
        /// </remarks>
        private class EnumGeoData
        {
            #region フィールド

            /// <summary>
            /// 現在地住所項目
            /// </summary>
            private MeltaRio.GeoService.GeoItem currentGeoItem_;

            /// <summary>
            /// 列挙地住所項目
            /// </summary>
            private MeltaRio.GeoService.GeoItem[] enumGeoItems_;

            /// <summary>
            /// リストビューコントロールのインスタンス 
            /// </summary>
            private ListView listView_;

            /// <summary>
            /// 表示地住所項目
            /// </summary>
            private List<MeltaRio.GeoService.GeoItem> showGeoItems_ = new List<MeltaRio.GeoService.GeoItem>();

            /// <summary>
            /// リストビューのアイテムデータソース
            /// </summary>
            private readonly System.Collections.ObjectModel.ObservableCollection<GeoService.GeoItem> items_;

            /// <summary>
            /// フィルタコントロールのインスタンス 
            /// </summary>
            private TextBox filterTextBox_;

            #endregion

            #region コンストラクタ

            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="listView">リストビューコントロールのインスタンス</param>
            /// <param name="filterTextBox">フィルタコントロールのインスタンス </param>
            public EnumGeoData(ListView listView, TextBox filterTextBox, System.Collections.ObjectModel.ObservableCollection<GeoService.GeoItem> items)
            {
                // The three arguments fix which ListView, filter TextBox and item collection this
                // level drives. filterTextBox may be null, as for the prefecture entry: ClearAll
                // and ClearList check for that, and UpdateListViewFilter is only called for
                // indexes 1 to 4.
                ListView = listView;
                FilterTextBox = filterTextBox;
                // items_ is the very collection object taken from the view model, so
                // DisableListView's clearing of viewModel_'s collections also empties it.
                items_ = items;
            }

            #endregion

            #region 外部操作メソッド

            /// <summary>
            /// 全体クリア
            /// </summary>
            public void ClearAll()
            {
                // Resets the level completely, including the current pick; used when a new search
                // starts and for every level below a newly clicked one.
                items_.Clear();

                CurrentGeoItem = null;
                // An empty array rather than null lets UpdateListViewFilter's foreach run over it
                // without throwing.
                EnumGeoItems = new GeoService.GeoItem[0];
                ShowGeoItems.Clear();

                // The prefecture entry has no filter box, so the text reset is skipped there.
                if (FilterTextBox != null)
                {
                    FilterTextBox.Text = "";
                }
            }

            /// <summary>
            /// リスト部クリア
            /// </summary>
            public void ClearList()
            {
                // Same reset as ClearAll except that CurrentGeoItem is left as it was.
                items_.Clear();

                EnumGeoItems = new GeoService.GeoItem[0];
                ShowGeoItems.Clear();

                if (FilterTextBox != null)
                {
                    FilterTextBox.Text = "";
                }
            }

            /// <summary>
            /// 現在地クリア
            /// </summary>
            public void ClearCurrent()
            {
                CurrentGeoItem = null;
            }

            /// <summary>
            /// リストビュー再表示
            /// </summary>
            /// <param name="topItemIndex">トップアイテムインデックス(無効=-1)</param>
            public void RedrawListView(int topItemIndex)
            {
                // Stays -1 unless a shown item matches the current pick; it then holds that row's
                // position, e.g. 3 when the fourth shown item matches.
                int currentIndex = -1;

                // Rebuilt from ShowGeoItems on every call with one row per shown item in the same
                // order; ListView_SelectionChanged relies on that when it uses the selected row
                // index to index ShowGeoItems.
                items_.Clear();

                #region リストビュー再表示
                
                if (ShowGeoItems != null)
				{
                    foreach (GeoService.GeoItem geoItem in ShowGeoItems)
                    {
                        // The current pick is recognised by ResultCode, not by reference, so a
                        // field-by-field copy made by CopyToCurrentGeoItem still matches its list
                        // entry; both codes have been cut by TrimZeroAddressCode, so their lengths
                        // agree.
                        if ( CurrentGeoItem != null && geoItem.ResultCode == CurrentGeoItem.ResultCode )
						{
                            //
                            // カレントのGeoItemなので先頭に●を付加する
                            //
                            GeoService.GeoItem viewGeoItem =
                                new GeoService.GeoItem
                                {
                                    ResultAddress = "●" + geoItem.ResultAddress,
                                    ResultCode = geoItem.ResultCode,
                                };

                            //
                            // カレントアイテムのインデックスを記録する
                            //
                            currentIndex = items_.Count;

                            //
                            // リストビュー用データに追加する
                            //
                            items_.Add(viewGeoItem);
                        }
                        else
                        {
                            // Other rows get a full-width space in the marker's place. Only
                            // ResultAddress and ResultCode are copied into these display items, so
                            // the entries in ShowGeoItems keep their text without the prefix.
                            var viewGeoItem =
                                new GeoService.GeoItem
                                {
                                    ResultAddress = "　" + geoItem.ResultAddress,
                                    ResultCode = geoItem.ResultCode,
                                };

                            items_.Add(viewGeoItem);
                        }
                    }
                }
                
                #endregion


                #region トップインデックス指定の処理

                // No scrolling is attempted for a list with no items.
                if (ShowGeoItems != null && ListView.Items.Count > 0)
                {
                    if (topItemIndex >= 0)
                    {
                        // Scrolling first to the last row and then back up to topItemIndex makes
                        // ScrollIntoView, which moves only as far as needed, stop with the target
                        // at the top of the view when enough rows follow it; e.g. topItemIndex 40
                        // in a 100-row list leaves row 40 as the first visible row.
                        ListView.ScrollIntoView(items_[items_.Count - 1]);
                        ListView.ScrollIntoView(items_[topItemIndex]);
                    }
                    else
                    {
                        // With no requested top row, only the marked current row, if any, is
                        // brought into view.
                        if( currentIndex >= 0)
                        {
                            ListView.ScrollIntoView(items_[currentIndex]);
                        }
                    }
                }

				#endregion
			}

            /// <summary>
            /// リストビューフィルタの更新
            /// </summary>
            public void UpdateListViewFilter()
            {
                // Filtering always restarts from the full EnumGeoItems, so both narrowing and
                // widening the filter text work.
                items_.Clear();
                ShowGeoItems.Clear();

                // The box text is passed through Utilities.TryToWide before the match.
                string filterString = Utilities.TryToWide(FilterTextBox.Text);

                foreach (GeoService.GeoItem geoItem in EnumGeoItems )
                {
                    // An address is kept when the converted filter occurs anywhere in its
                    // ResultAddress, not only at the start.
                    if (geoItem.ResultAddress.IndexOf(filterString) != -1)
                    {
                        ShowGeoItems.Add(geoItem);
                    }
                }

                // -1 scrolls to the marked current row instead of a given top row.
                RedrawListView(-1);
            }

            /// <summary>
            /// 住所列挙配列にコピー
            /// </summary>
            /// <param name="srcGeoItems">コピー元</param>
            public void CopyToEnumGeoItems(GeoService.GeoItem[] srcGeoItems)
            {
                // 列挙情報の初期化
                EnumGeoItems = null;

                #region 列挙項目配列へのコピー
                
                // A null source leaves EnumGeoItems null.
                if (srcGeoItems != null)
                {
                    // GeoItemをコピーして表示地住所項目リストに追加
                    EnumGeoItems = new GeoService.GeoItem[srcGeoItems.Length];
                    for (int i = 0; i < srcGeoItems.Length; i++)
                    {
                        GeoService.GeoItem srcGeoItem = srcGeoItems[i];
                        // Each item is copied field by field with its ResultCode cut to the length
                        // for its ResultLevel, e.g. a level 2 item keeps 5 characters, so a later
                        // EnumLowerGeoItemsFromCode call on it picks the next level from that
                        // length.
                        EnumGeoItems[i] =
                            new GeoService.GeoItem
                            {
                                SearchString = srcGeoItem.SearchString,
                                ResultLevel = srcGeoItem.ResultLevel,
                                ResultCode = AddressSearchWindow.TrimZeroAddressCode(srcGeoItem.ResultCode, srcGeoItem.ResultLevel),
                                ResultAddress = srcGeoItem.ResultAddress,
                                ResultRestAddress = srcGeoItem.ResultRestAddress,
                                ResultZip = srcGeoItem.ResultZip,
                                Lon = srcGeoItem.Lon,
                                Lat = srcGeoItem.Lat,
                                Tag = srcGeoItem.Tag
                            };
                    }
                }
                
                #endregion

                // Every copied item starts out shown; a filter narrows them later.
                ShowGeoItems.AddRange(EnumGeoItems);
            }


            /// <summary>
            /// 現在地住所項目にコピー
            /// </summary>
            /// <param name="srcGeoItem">コピー元</param>
            public bool CopyToCurrentGeoItem(GeoService.GeoItem srcGeoItem)
            {
				// Returns false for a null source or when copying throws, e.g. when
				// TrimZeroAddressCode's Substring meets a code shorter than its level needs;
				// SearchAddressCodesByLevel stops on false.
				bool ret = true;
				try
				{
					if (srcGeoItem != null)
					{
						// GeoItemをコピーして現在地住所項目に設定
						if (CurrentGeoItem == null)
						{
							// An existing CurrentGeoItem is updated in place rather than replaced.
							// Because SelectCurrentGeoItem stores a ShowGeoItems element itself,
							// SearchAddressCodesByLevel calls ClearCurrent first so that a fresh
							// object is made here.
							CurrentGeoItem = new GeoService.GeoItem();
						}
						CurrentGeoItem.SearchString = srcGeoItem.SearchString;
						CurrentGeoItem.ResultLevel = srcGeoItem.ResultLevel;
						CurrentGeoItem.ResultCode = AddressSearchWindow.TrimZeroAddressCode(srcGeoItem.ResultCode, srcGeoItem.ResultLevel);
						CurrentGeoItem.ResultAddress = srcGeoItem.ResultAddress;
						CurrentGeoItem.ResultRestAddress = srcGeoItem.ResultRestAddress;
						CurrentGeoItem.ResultZip = srcGeoItem.ResultZip;
						CurrentGeoItem.Lon = srcGeoItem.Lon;
						CurrentGeoItem.Lat = srcGeoItem.Lat;
						CurrentGeoItem.Tag = srcGeoItem.Tag;
					}
					else
					{
						ret = false;
					}
				}
				catch
				{
					ret = false;
				}
				return ret;
			}

            /// <summary>
            /// 表示地住所項目からインデックス指定でカレント表示地住所項目を構築する
            /// </summary>
            /// <param name="index">インデックス</param>
            public void SelectCurrentGeoItem(int index)
            {
                // No copy is made: CurrentGeoItem becomes the same object as the shown entry, and
                // index is the selected row, which works because items_ mirrors ShowGeoItems row
                // for row.
                CurrentGeoItem = ShowGeoItems[index];
            }

            #endregion

            #region プロパティ
            
            /// <summary>
            /// 現在選択されている地住所項目
            /// </summary>
            public MeltaRio.GeoService.GeoItem CurrentGeoItem
            {
                get { return this.currentGeoItem_; }
                // Setters are private, so outside code changes this state only through the methods
                // above.
                private set { this.currentGeoItem_ = value; }
            }

            /// <summary>
            /// 住所列挙結果配列
            /// </summary>
            public MeltaRio.GeoService.GeoItem[] EnumGeoItems
            {
                get { return this.enumGeoItems_; }
                private set { this.enumGeoItems_ = value; }
            }

            /// <summary>
            /// リストビューコントロールのインスタンス 
            /// </summary>
            public ListView ListView
            {
                get { return this.listView_; }
                private set { this.listView_ = value; }
            }

			/// <summary>
            /// 表示対象の住所列挙項目
            /// </summary>
            public List<MeltaRio.GeoService.GeoItem> ShowGeoItems
            {
                get { return this.showGeoItems_; }
                private set { this.showGeoItems_ = value; }
            }

            /// <summary>
            /// フィルタコントロールのインスタンス 
            /// </summary>
            public TextBox FilterTextBox
            {
                get { return this.filterTextBox_; }
                private set { this.filterTextBox_ = value; }
            }

            #endregion
        }
        
        #endregion

        #region メンバ変数

        /// <summary>
        /// 行政区コード長 配列
        /// </summary>
        private readonly int[] AddressCodeLengths_ = {2, 5, 11, 16, 20};

        /// <summary>
        /// 住所レベル 配列
        /// </summary>
        private readonly int[] AddressLevels_ = {1, 2, 8, 16, 32};

        /// <summary>
        /// ViewModelのインスタンス
        /// </summary>
        private readonly ViewModels.AddressSearchViewModel viewModel_;

        /// <summary>
        /// 管理サーバー接続情報
        /// </summary>
        private MeltaRio.AdminService.Environ adminEnviron_;

		/// <summary>
		/// 住所検索GWS接続情報
		/// </summary>
		private readonly GeoService.Environ gcEnviron_ = new GeoService.Environ();

        /// <summary>
        /// 住所検索サービスインスタンス
        /// </summary>
        private BraveVio2 gcService_;

		/// <summary>
        /// 住所検索レベル
        /// </summary>
        private readonly Act.Dcws.AddressLevel maxSearchLevel_;

		/// <summary>
		/// 住所検索種別
		/// </summary>
		private readonly SearchMode searchMode_;

        /// <summary>
        /// 地点編集モード
        /// </summary>
        private readonly LocationEntryMode locationEntryMode_;

        /// <summary>
        /// 表示タイトル文字列
        /// </summary>
        private readonly string titleText_;

        /// <summary>
        /// 結果地住所項目
        /// </summary>
        private GeoService.GeoItem resultGeoItem_;

		/// <summary>
        /// 住所列挙データ配列
        /// </summary>
        private readonly List<EnumGeoData> enumGeoDataList_ = new List<EnumGeoData>();

        #endregion

        #region コンストラクタ

		/// <summary>
		/// 住所検索ダイアログ用コンストラクタ
		/// </summary>
		/// <param name="user">ログインユーザー情報</param>
		/// <param name="searchMode">検索モード</param>
		/// <param name="locationEntryMode">地点編集モード</param>
		/// <param name="titleText">表示タイトル文字列</param>
		/// <param name="showIgnore">「無視」ボタンを表示するか</param>
		public AddressSearchWindow(User user, SearchMode searchMode, LocationEntryMode locationEntryMode, string titleText, bool showIgnore)
        {
            WpfUtilities.HideWindowIcon(this);	// 閉じる風のアイコンを消す！

			InitializeComponent();

            // 管理サーバー接続情報を構築
            adminEnviron_ = new AdminService.Environ
            {
                UserID = user.UserID,
                UUID = user.Password,
            };

            // 住所検索レベル設定の取得
            maxSearchLevel_ = (AddressLevel)user.UserInfo.GeoMaxAddressLevel;

            // 検索モード、地点編集モードを内部変数へ設定
            this.searchMode_ = searchMode;
            this.locationEntryMode_ = locationEntryMode;

            // タイトル文字列を内部変数へ設定
            this.titleText_ = titleText;

            // The 無視 button is hidden unless showIgnore is set; ButtonIgnore_Click is what sets
            // Ignored.
            if (!showIgnore)
            {
                buttonIgnore.Visibility = Visibility.Collapsed;
            }

            // ビューモデルのインスタンス化
            viewModel_ = new AddressSearchViewModel();

            // データ連携
            this.DataContext = viewModel_;

			// The order matters: indexes 0 to 4 are the listViewPref, listViewCity,
			// listViewStreet, listViewBlock and listViewHouse levels, matching
			// AddressCodeLengths_, AddressLevels_, the filter handlers' fixed indexes 1 to 4 and
			// the parent-to-child walk in CheckBoxSelect_CheckedChanged. The first level gets no
			// filter box.
			this.enumGeoDataList_.Add(new EnumGeoData(listViewPref, null, viewModel_.PrefItems));
			this.enumGeoDataList_.Add(new EnumGeoData(listViewCity, textBoxFilterCity, viewModel_.CityItems));
			this.enumGeoDataList_.Add(new EnumGeoData(listViewStreet, textBoxFilterStreet, viewModel_.StreetItems));
			this.enumGeoDataList_.Add(new EnumGeoData(listViewBlock, textBoxFilterBlock, viewModel_.BlockItems));
			this.enumGeoDataList_.Add(new EnumGeoData(listViewHouse, textBoxFilterHouse, viewModel_.HouseItems));
		}

		#endregion

		#region プロパティ

		/// <summary>
		/// 地点名称
		/// </summary>
		public string PointName
        {
            // These properties read and write viewModel_ directly, so callers exchange values with
            // the dialog through the same object the window uses as its DataContext.
            get { return  viewModel_.LocationName; }
            set { viewModel_.LocationName = value; }
        }

		/// <summary>
		/// 検索対象漢字住所
		/// </summary>
		public string SearchString
        {
            get { return viewModel_.SearchString; }
            set { viewModel_.SearchString = value; }
        }

		/// <summary>
		/// 結果漢字住所
		/// </summary>
		public string ResultAddress
        {
            get { return viewModel_.ResultString; }
            set { viewModel_.ResultString = value; }
        }

		/// <summary>
		/// 行政区コード
		/// </summary>
		public string AddressCode
        {
            get { return viewModel_.AddressCode; }
			set { viewModel_.AddressCode = value; }
        }

		/// <summary>
		/// 経度
		/// </summary>
		public string Lon
        {
            get { return viewModel_.Lon; }
            set { viewModel_.Lon = value; }
        }

		/// <summary>
		/// 緯度
		/// </summary>
		public string Lat
        {
            get { return viewModel_.Lat; }
            set { viewModel_.Lat = value; }
        }

		/// <summary>
		/// 未解決アドレスとして登録するか
		/// </summary>
		public bool AddLocation
        {
            get { return viewModel_.AddLocation; }
            private set { viewModel_.AddLocation = value; }
        }

        /// <summary>
        /// 処理がスキップ対象となるかどうか。
        /// スキップされる場合は true。
        /// </summary>
        public bool Ignored { get; private set; }

        #endregion

        #region Localメソッド

        /// <summary>
        /// 住所連結（郵便番号レベルで半角に変換等があると専用メソッドを使用して住所連結する）
        /// </summary>
        /// <param name="address1">連結住所１</param>
        /// <param name="address2">連結住所２</param>
        /// <returns>連結後住所</returns>
        private static string ConcatenateAddress(string address1, string address2)
		{
            // 「…（地割なし）」は出力しないので何もつなげない
            Regex regexIgnore = new Regex(@"^（.+なし）$");
            // When the whole of address2 is a part in full-width parentheses ending in なし, such as
            // （地割なし）, address1 is returned unchanged.
            if (regexIgnore.IsMatch(address2))
			{
                return address1;
            }

            // 間に「－」が必要かチェックする
            Regex regexHyphen1 = new Regex(@"[0-9０-９]$");
            Regex regexHyphen2 = new Regex(@"^[0-9０-９]");
            string addressText;
            // A full-width hyphen is inserted only when address1 ends in a digit and address2
            // starts with one, narrow or full-width: ３ joined with １５ gives ３－１５, while 中央区 joined
            // with １ gives 中央区１.
            if (regexHyphen1.IsMatch(address1) && regexHyphen2.IsMatch(address2))
			{
                addressText = String.Format("{0}－{1}", address1, address2);
            }
			else
			{
                addressText = address1 + address2;
            }
            return addressText;
        }

        /// <summary>
        /// 行政区コードの末尾ゼロを削除
        /// </summary>
        /// <param name="addressCode">行政区コード</param>
        /// <param name="addressLevel">住所レベル</param>
        /// <returns>ゼロ削除後の行政区コード</returns>
        private static string TrimZeroAddressCode(string addressCode, int addressLevel)
        {
            string trimedCode;

            // Cuts a code to the length for its level, the same pairs as AddressLevels_ and
            // AddressCodeLengths_: level 8 keeps 11 characters, so a 20-character code at level 8
            // becomes its first 11. Substring throws when the code is shorter than that length.
            switch (addressLevel)
			{
                case 1:
                    trimedCode = addressCode.Substring(0, 2);
                    break;
                case 2:
                    trimedCode = addressCode.Substring(0, 5);
                    break;
                case 8:
                    trimedCode = addressCode.Substring(0, 11);
                    break;
                case 16:
                    trimedCode = addressCode.Substring(0, 16);
                    break;
                case 32:
                    trimedCode = addressCode.Substring(0, 20);
                    break;
                // An unrecognised level is logged and the code is returned whole, so its length
                // may later land in EnumLowerGeoItemsFromCode's default branch.
                default:
                    string message = String.Format(Message.InvalidAddressLevelFormat, addressLevel);
                    Logger.Write(LogEntryType.Error, 8002, message);
                    trimedCode = addressCode;
                    break;
            }

            return trimedCode;
        }

        /// <summary>
        /// 列幅の変更
        /// </summary>
        /// <param name="listView">リストビューのインスタンス</param>
        private static void ResizeColumnWidth(ListView listView)
        {
        }

        /// <summary>
        /// 現在値から都道府県～番地までの住所を再構築
        /// </summary>
        private void RedrawCurrentResult()
        {
            // 初期化
            viewModel_.ResultString = "";
            viewModel_.AddressCode = "";
            viewModel_.Lon = "";
            viewModel_.Lat = "";
            string resultAddress = "";

            // 都道府県～字・丁目の現在住所の連結
			foreach (EnumGeoData enumGeoData in enumGeoDataList_)
			{
                // Levels are joined top-down in list order, skipping any without a current pick.
                // Since ListView_SelectionChanged clears every level below the clicked one, the
                // text ends at the picked level.
                if (enumGeoData.CurrentGeoItem != null)
                {
                    // The first join is with an empty string, which gets no hyphen because it has
                    // no trailing digit.
                    resultAddress = ConcatenateAddress(resultAddress, enumGeoData.CurrentGeoItem.ResultAddress);
                }
            }

            // 住所レイアウト
            viewModel_.ResultString = resultAddress;

            // 住所レイアウト以外
            viewModel_.AddressCode = resultGeoItem_.ResultCode;
            // The code and coordinates come from resultGeoItem_ alone, which
            // ListView_SelectionChanged sets to the picked level's item before calling this.
            viewModel_.Lon = resultGeoItem_.Lon;
            viewModel_.Lat = resultGeoItem_.Lat;
        }

		/// <summary>
		/// 行政区より列挙
		/// </summary>
		/// <param name="addressCode">行政区コード </param>
		/// <param name="enumGeoData">列挙結果の格納先</param>
		/// <returns>結果(true=成功、false=失敗)</returns>
		private bool EnumLowerGeoItemsFromCode(string addressCode, EnumGeoData enumGeoData)
		{
			// Returns true on success, and also when the next level lies beyond maxSearchLevel_,
			// in which case no call is made and enumGeoData keeps what it had. Returns false for a
			// 20-character code, an unexpected length, a service error or an exception; the last
			// three also show an error box.
			bool ret = false;
			// The using block disposes the WaitCursor on every exit path, including the early
			// returns and the catch.
			using (new WaitCursor())
			{
                try
				{
					GeoService.GeoCommand geoCommand =
						new GeoService.GeoCommand
						{
							Environ = this.gcEnviron_,
							Param = new GeoService.Param
							{
								Datum = ActUtilities.ConvertDatum(Global.Settings.Datum),
							},
							Command = "ENUMLOWERADDRESSBYCODE"
						};

					// 住所列挙レベル決定
					switch (addressCode.Length)
					{
						// The code length decides what to list next: empty lists prefectures, 2
						// lists CityWard, 5 lists WardTown, 11 lists LotBlock and 16 lists
						// Section; these are the lengths TrimZeroAddressCode produces.
						case 0:
							// 都道府県まで戻ったら(空文字の時)、都道府県まで列挙する
							geoCommand.Param.AddressLevel = (int)AddressLevel.Prefecture;
							break;
						case 2:
							// 都道府県コードが入っていれば、市区町村を列挙する
							geoCommand.Param.AddressLevel = (int)AddressLevel.CityWard;
							break;
						case 5:
							// 市区町村コードが入っていれば、町域を列挙する
							geoCommand.Param.AddressLevel = (int)AddressLevel.WardTown;
							break;
						case 11:
							// 町域コードが入っていれば、字・丁目を列挙する
							geoCommand.Param.AddressLevel = (int)AddressLevel.LotBlock;
							break;
						case 16:
							// 字・丁目コードが入っていれば、番地を列挙する
							geoCommand.Param.AddressLevel = (int)AddressLevel.Section;
							break;
						// A full-length code has nothing below it; ret is still false here and no
						// message is shown.
						case 20:
							// 最下位行政区コードまで検索済みの場合は次のレベルで列挙する対象がない
							return ret;
						default:
							Logger.Write(LogEntryType.Error, 8001, string.Format(Message.InvalidAddressCodeFormat, addressCode, addressCode.Length));
							WpfUtilities.ShowErrorMessage(this, Message.EnumAddressFailed, Caption.ProcessError);
							return ret;
					}

					// Relies on AddressLevel values growing with depth: a user whose
					// maxSearchLevel_ is CityWard gets true without a call when WardTown would be
					// next.
					if( geoCommand.Param.AddressLevel > (int)this.maxSearchLevel_)
                    {
                        ret = true;
                        return ret;
                    }

					geoCommand.Param.SearchEnumString = addressCode;
					// gcService_ must already exist (see Window_Loaded); on success the listed
					// items are read back from geoCommand.GeoItems.
					if (this.gcService_.InvokeService(ref geoCommand))
					{
						// 成功の場合
						enumGeoData.CopyToEnumGeoItems(geoCommand.GeoItems);
						ret = true;
					}
					else
					{
						Logger.Write(LogEntryType.Error, 8000, geoCommand.ResultMessage);
						WpfUtilities.ShowErrorMessage(this, Message.EnumAddressFailed, Caption.ProcessError);
						return ret;
					}
				}
				catch (Exception ex)
				{
					Logger.Write(LogEntryType.Error, 8000, Message.EnumAddressFailed, ex);
					WpfUtilities.ShowErrorMessage(this, Message.EnumAddressFailed, Caption.ProcessError);
					ret = false;
				}
            }
			return ret;
		}

		/// <summary>
		/// 住所列挙直前行政区検索
		/// </summary>
		/// <returns>結果(true=成功、false=失敗)</returns>
		private bool SearchAddressCodesByLevel()
		{
			// Begins by clearing every level's current pick, so levels the service does not
			// confirm end up without one.
			bool ret = false;

			using (new WaitCursor())
			{
				try
				{
					// 住所検索結果の行政区をレベル別に検索する
					for (int i = 0; i < this.enumGeoDataList_.Count; i++)
					{
						this.enumGeoDataList_[i].ClearCurrent();
					}

					GeoService.GeoCommand geoCommand =
						new GeoService.GeoCommand
						{
							Environ = this.gcEnviron_,
							Param = new GeoService.Param
							{
								Datum = ActUtilities.ConvertDatum(Global.Settings.Datum),
								AddressLevel = 0,
								SearchEnumString = "",
							},
							Command = "SEARCHADDRESSCODE"
						};

					// 行政区コードからItemコレクションを構築
					List<GeoService.GeoItem> geoItemList = new List<GeoService.GeoItem>();
					// Builds one request item per prefix of resultGeoItem_.ResultCode and stops at
					// the first length the code does not reach: a 16-character code yields
					// prefixes of 2, 5, 11 and 16 characters, and an empty code yields none.
					foreach (int length in AddressCodeLengths_)
					{
						if (this.resultGeoItem_.ResultCode.Length >= length)
						{
							GeoService.GeoItem newItem =
								new GeoService.GeoItem
								{
									SearchString = this.resultGeoItem_.ResultCode.Substring(0, length)
								};
							geoItemList.Add(newItem);
						}
						else
						{
							break;
						}
					}
					geoCommand.GeoItems = geoItemList.ToArray();

					// With no prefixes, as after a search that found nothing, no call is made and
					// the method still returns true with every current pick cleared.
					if (geoCommand.GeoItems.Length != 0)
					{
						if (this.gcService_.InvokeService(ref geoCommand))
						{

							// 正常終了時はカレント値の表示地住所項目を構築する
							for (int i = 0; i < this.AddressLevels_.Length; i++)
							{
								// Reply items are matched to levels by position and accepted only
								// when their ResultLevel equals the expected level there; a
								// shorter reply or a mismatched level leaves that level without a
								// pick, while a false from CopyToCurrentGeoItem ends the method
								// with false.
								if (geoCommand.GeoItems.Length >= (i + 1)
									&& geoCommand.GeoItems[i].ResultLevel == AddressLevels_[i])
								{
									if (this.enumGeoDataList_[i].CopyToCurrentGeoItem(geoCommand.GeoItems[i]) == false)
									{
										return ret;
									}
								}
							}
						}
						else
						{
							Logger.Write(LogEntryType.Error, 8000, geoCommand.ResultMessage);
							WpfUtilities.ShowErrorMessage(this, Message.EnumAddressFailed, Caption.ProcessError);
							return ret;
						}
					}
					ret = true;
				}
				catch (Exception ex)
				{
					Logger.Write(LogEntryType.Error, 8000, Message.EnumAddressFailed, ex);
					WpfUtilities.ShowErrorMessage(this, Message.EnumAddressFailed, Caption.ProcessError);
					ret = false;
				}
			}
			return ret;
		}




		/// <summary>
		/// 住所検索実行
		/// </summary>
		/// <returns>結果(true=成功、false=失敗)</returns>
		private bool SearchAddress()
		{
			bool ret = false;

			//検索種別チェック 以下に限り、現在の会員種別で検索可能かを確認する
			if (searchMode_ == SearchMode.Zip || searchMode_ == SearchMode.EnumZip)
			{
				// Both postal-code modes are checked against maxSearchLevel_ before any work; when
				// Service.CanSearchZipCode refuses, a warning is shown and false returned.
				if (Service.CanSearchZipCode(maxSearchLevel_) == false)
				{
					WpfUtilities.ShowWarningMessage(this, Message.CanNotSearchZip, Caption.ServiceCode);
					return ret;
				}
			}

			using (new WaitCursor())
			{
				try
				{
					// 初期化
					viewModel_.ResultString = "";
					// Results, resultGeoItem_ and every level are wiped before the call, so a
					// failed search leaves resultGeoItem_ null and the fields empty.
					viewModel_.AddressCode = "";
					viewModel_.Lon = "";
					viewModel_.Lat = "";
					resultGeoItem_ = null;

					//------------------
					// 列挙項目のクリア
					//------------------
					for (int i = 0; i < this.enumGeoDataList_.Count; i++)
					{
						this.enumGeoDataList_[i].ClearAll();
					}

					GeoService.GeoCommand geoCommand;
					geoCommand = new GeoService.GeoCommand
					{
						Environ = this.gcEnviron_,
						Param  = new GeoService.Param
						{
							Datum = ActUtilities.ConvertDatum(Global.Settings.Datum),
						}
					};

					// Address mode sends the text as one item; Zip mode sends it in
					// SearchEnumString and, after Utilities.TryToNarrow, as the item; EnumZip
					// sends it only in SearchEnumString with no items. All three ask for results
					// down to maxSearchLevel_.
					switch (this.searchMode_)
					{
						//----------
						//住所検索
						//----------
						case SearchMode.Address:
							{
								// コマンド作成
								geoCommand.Command = "SEARCHADDRESS";

								// パラメータ作成
								geoCommand.Param.AddressLevel = (int)this.maxSearchLevel_;
								geoCommand.Param.SearchEnumString = "";

								// Itemコレクション作成
								geoCommand.GeoItems = new GeoService.GeoItem[1];
								geoCommand.GeoItems[0] =
									new GeoService.GeoItem
									{
										SearchString = this.viewModel_.SearchString
									};
							}
							break;
						//----------------
						//郵便番号検索
						//----------------
						case SearchMode.Zip:
							{
								// コマンド作成
								geoCommand.Command = "SEARCHZIP";

								// パラメータ作成
								geoCommand.Param.AddressLevel = (int)this.maxSearchLevel_;
								geoCommand.Param.SearchEnumString = this.viewModel_.SearchString;
								geoCommand.Param.SearchFlag = 16;

								// Itemコレクション作成
								geoCommand.GeoItems = new GeoService.GeoItem[1];
								geoCommand.GeoItems[0] =
									new GeoService.GeoItem
									{
										SearchString = Utilities.TryToNarrow(this.viewModel_.SearchString)
									};
							}
							break;
						//----------------
						//郵便番号列挙
						//----------------
						case SearchMode.EnumZip:
							{
								// コマンド作成
								geoCommand.Command = "ENUMADDRESSBYZIP";

								// パラメータ作成
								geoCommand.Param.AddressLevel = (int)this.maxSearchLevel_;
								geoCommand.Param.SearchEnumString = this.viewModel_.SearchString;

								// Itemコレクション作成
								geoCommand.GeoItems = new GeoService.GeoItem[0];
							}
							break;
					}

					//--------------------------------
					// 住所検索用サーバが未設定の場合
					//--------------------------------
                    if( string.IsNullOrEmpty(gcEnviron_.Host) )
                    {
                        //-----------------------
                        // 住所検索用サーバの取得
                        //-----------------------
                        DcAdmin2 adminService = new DcAdmin2();

                        // This block runs only while gcEnviron_.Host is null or empty; once it has
                        // been filled from adminEnviron_ here, later searches in this window reuse
                        // the same server.
                        if (!adminService.GetUsableGeoServer(ref adminEnviron_))
                        {
                            Logger.Write(LogEntryType.Error, 5003, Message.GetUsableGeoServerFailed);
                            WpfUtilities.ShowErrorMessage(this, Message.GetUsableGeoServerFailed, Caption.ProcessError);
                            return ret;
                        }

                        // The service URL and gcEnviron_ are both filled from adminEnviron_ as
                        // GetUsableGeoServer returned it by ref.
                        this.gcService_.SetUrl(adminEnviron_.WSURL);
                        // 住所検索サービスのURL、ホスト、ポート、HWUIDを設定する
                        this.gcEnviron_.WSURL = adminEnviron_.WSURL;
                        this.gcEnviron_.Host = adminEnviron_.Host;
                        this.gcEnviron_.Port = adminEnviron_.Port;
                        this.gcEnviron_.HWUID = adminEnviron_.HWUID;
                    }
					//--------------------------
					// 検索サービスコールおよび処理
					//--------------------------
					if (this.gcService_.InvokeService(ref geoCommand))
					{
						// Zero hits give a placeholder with empty address, code and coordinates
						// but the typed SearchString, so the caller sees an empty ResultString and
						// CheckBoxSelect_CheckedChanged does not repeat the search for the same
						// text.
						if (geoCommand.GeoItems.Length == 0)
						{
							// 0件の場合
							this.resultGeoItem_ = new GeoService.GeoItem
							{
								SearchString = this.viewModel_.SearchString,
								ResultAddress = "",
								ResultCode = "",
								Lon = "",
								Lat = ""
							};
						}
						else if (geoCommand.GeoItems.Length == 1)
						{
							// 1件の場合
							this.resultGeoItem_ = geoCommand.GeoItems[0];
						}
						else
						{
							// 2件以上なら選択対象リストを表示する
							AddressSelectWindow addressSelectWindow = new AddressSelectWindow(geoCommand.GeoItems);
							// Several hits open AddressSelectWindow as a modal child of this
							// window; cancelling it produces the same empty placeholder as zero
							// hits.
							addressSelectWindow.Owner = this;
							bool? dialogResult = addressSelectWindow.ShowDialog();
							if (dialogResult == true)
							{
								this.resultGeoItem_ = addressSelectWindow.SelectedGeoItem;
							}
							else
							{
								// ユーザがキャンセルした場合
								this.resultGeoItem_ = new GeoService.GeoItem
								{
									SearchString = this.viewModel_.SearchString,
									ResultAddress = "",
									ResultCode = "",
									Lon = "",
									Lat = ""
								};
							}
						}

						// 住所レイアウト
						this.viewModel_.ResultString = this.resultGeoItem_.ResultAddress;

						// 住所レイアウト以外
						this.viewModel_.AddressCode = this.resultGeoItem_.ResultCode;
						this.viewModel_.Lon = this.resultGeoItem_.Lon;
						this.viewModel_.Lat = this.resultGeoItem_.Lat;
					}
					else
					{
						// Failures are logged with 2008 for address search and 2009 for both
						// postal-code modes, each with its own message.
						if (this.searchMode_ == SearchMode.Address)
						{
							Logger.Write(LogEntryType.Error, 2008, geoCommand.ResultMessage);
							WpfUtilities.ShowErrorMessage(this, Message.SearchAddressFailed, Caption.ProcessError);
						}
						else
						{
							Logger.Write(LogEntryType.Error, 2009, geoCommand.ResultMessage);
							WpfUtilities.ShowErrorMessage(this, Message.SearchZipFailed, Caption.ProcessError);
						}
						return ret;
					}
					// Reached after any successful call, even one that found nothing; callers
					// detect an empty result through ResultString.
					ret = true;
				}
				catch (Exception ex)
				{
					if (this.searchMode_ == SearchMode.Address)
					{
						Logger.Write(LogEntryType.Error, 2008, Message.SearchAddressFailed, ex);
						WpfUtilities.ShowErrorMessage(this, Message.SearchAddressFailed, Caption.ProcessError);
					}
					else
					{
						Logger.Write(LogEntryType.Error, 2009, Message.SearchZipFailed, ex);
						WpfUtilities.ShowErrorMessage(this, Message.SearchZipFailed, Caption.ProcessError);
					}
				}
			}
			return ret;
		}

		/// <summary>
		/// リストビュー有効化
		/// </summary>
		private void EnableListView()
		{
			// Each level's controls are enabled only when maxSearchLevel_ reaches that level,
			// relying on AddressLevel ordering; the shared filter label and clear button follow
			// the city level, and the four splitters are enabled regardless.
			if( maxSearchLevel_ >= AddressLevel.Prefecture )
            {
				listViewPref.IsEnabled = true;
				labelPref.IsEnabled = true;
			}
			if (maxSearchLevel_ >= AddressLevel.CityWard)
			{
				listViewCity.IsEnabled = true;
				labelCity.IsEnabled = true;
				labelFilter.IsEnabled = true;
				buttonClearAllFilter.IsEnabled = true;
				textBoxFilterCity.IsEnabled = true;
			}
			if (maxSearchLevel_ >= AddressLevel.WardTown)
            {
				listViewStreet.IsEnabled = true;
				labelStreet.IsEnabled = true;
				textBoxFilterStreet.IsEnabled = true;
			}
			if (maxSearchLevel_ >= AddressLevel.LotBlock )
			{
				listViewBlock.IsEnabled = true;
				labelBlock.IsEnabled = true;
                textBoxFilterBlock.IsEnabled = true;
			}
			if (maxSearchLevel_ >= AddressLevel.Section)
			{
				listViewHouse.IsEnabled = true;
				labelHouse.IsEnabled = true;
                textBoxFilterHouse.IsEnabled = true;
			}
			splitter1.IsEnabled = true;
			splitter2.IsEnabled = true;
			splitter3.IsEnabled = true;
			splitter4.IsEnabled = true;
		}

		/// <summary>
		/// リストビュー無効化
		/// </summary>
		private void DisableListView()
		{
            // These are the same collections each EnumGeoData holds as items_; its EnumGeoItems,
            // ShowGeoItems and current pick are left as they were.
            viewModel_.PrefItems.Clear();
            viewModel_.CityItems.Clear();
            viewModel_.StreetItems.Clear();
            viewModel_.BlockItems.Clear();
            viewModel_.HouseItems.Clear();

            listViewPref.IsEnabled = false;
			listViewCity.IsEnabled = false;
			listViewStreet.IsEnabled = false;
			listViewBlock.IsEnabled = false;
			listViewHouse.IsEnabled = false;

			labelPref.IsEnabled = false;
			labelCity.IsEnabled = false;
			labelStreet.IsEnabled = false;
			labelBlock.IsEnabled = false;
			labelHouse.IsEnabled = false;

            labelFilter.IsEnabled = false;
			buttonClearAllFilter.IsEnabled = false;
			textBoxFilterCity.IsEnabled = false;
            textBoxFilterStreet.IsEnabled = false;
            textBoxFilterBlock.IsEnabled = false;
            textBoxFilterHouse.IsEnabled = false;

            viewModel_.FilterCity = "";
            viewModel_.FilterStreet = "";
            viewModel_.FilterBlock = "";
            viewModel_.FilterHouse = "";

            splitter1.IsEnabled = false;
			splitter2.IsEnabled = false;
			splitter3.IsEnabled = false;
			splitter4.IsEnabled = false;
		}
        #endregion

        #region コントロールイベント
        
        /// <summary>
		/// ウィンドウロードイベント
		/// </summary>
		/// <param name="sender">対象</param>
		/// <param name="e">イベント</param>
		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			try
            {
                // gcService_ is created here, not in the constructor, so the search methods must
                // not run before the window has loaded.
                gcService_ = new BraveVio2(null); // 通信制御

				// GeoServiceで使うEnvironの共通部をセットする
				this.gcEnviron_.UserID = this.adminEnviron_.UserID;
				// Host and Port come from adminEnviron_, which the constructor fills only with
				// UserID and UUID; if Host is still empty, SearchAddress fetches a server on first
				// use.
				this.gcEnviron_.UUID = this.adminEnviron_.UUID;
				this.gcEnviron_.Host = this.adminEnviron_.Host;
				this.gcEnviron_.Port = this.adminEnviron_.Port;

				// 検索種別に応じて設定
				bool isZip = false;
				// Both postal-code modes share one label and title; any other mode is treated as
				// an address search.
				if (searchMode_ == SearchMode.Zip || searchMode_ == SearchMode.EnumZip)
				{
					labelSearchString.Content = "検索対象７桁郵便番号";
					Title = "郵便番号検索";
					isZip = true;
				}
				else
				{
					labelSearchString.Content = "検索対象漢字住所";
					Title = "住所検索";
				}

				// タイトルテキストが存在すればウィンドウタイトルに連結
				if (titleText_ != null)
				{
					Title = Title + " " + titleText_;
				}

				// 地点編集モードに応じて設定
				bool isAddFlag = false;
				// In AddLocation mode the checkbox decides whether the name box is usable (see
				// CheckBoxAddLocation_CheckedChanged); in the other mode the name is shown
				// read-only.
				if (locationEntryMode_ == LocationEntryMode.AddLocation)
				{
					// 都以外検索時（地点追加モード）
					checkBoxAddLocation.Content = "この地点を登録する";
					textBoxLocationName.IsEnabled = false;
					isAddFlag = true;
				}
				else
				{
					// 都＝地点書換無(地点編集モード)
					checkBoxAddLocation.Content = "検索結果住所をリストの住所と置き換える";
					textBoxLocationName.IsEnabled = true;
					textBoxLocationName.IsReadOnly = true;
				}

				// 入力ステータスを環境プロパティから取得
				AddressSearchParam inputStatus = Global.Settings.AddressSearchParam;
				// The checkbox starts from one of four flags in
				// Global.Settings.AddressSearchParam, chosen by entry mode and by postal-code
				// versus address search; Window_Closing writes the same flag back.
				if (isAddFlag)
				{
					// 追加の時
					checkBoxAddLocation.IsChecked
						= isZip
						? inputStatus.IsAddZipChecked
						: inputStatus.IsAddAddressChecked;
				}
				else
				{
					// 編集の時
					checkBoxAddLocation.IsChecked
						= isZip
						? inputStatus.IsUpdateZipChecked
						: inputStatus.IsUpdateAddressChecked;
				}
				// The lists start disabled and empty until checkBoxSelect is ticked.
				DisableListView();
			}
			catch (Exception ex)
			{
				Logger.Write(LogEntryType.Error, 8003, Message.PrepareFailed, ex);
				WpfUtilities.ShowErrorMessage(this, Message.PrepareFailed, Caption.ProcessError);
				// Any setup error closes the dialog after the message.
				this.Close();
			}
		}

        /// <summary>
        /// OKボタンクリック
        /// </summary>
        /// <param name="sender">対象</param>
        /// <param name="e">イベント</param>
        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes the modal dialog, and Window_Closing then stores the
            // checkbox state.
            DialogResult = true;
        }

		/// <summary>
		/// ウィンドウ終了イベント
		/// </summary>
		/// <param name="sender">対象</param>
		/// <param name="e">イベント</param>
		private void Window_Closing(object sender, CancelEventArgs e)
		{
			// The checkbox state is saved only on OK; cancelling, the close box and 無視 leave the
			// settings untouched.
			if (DialogResult == true)
			{
                bool checkedFlag = checkBoxAddLocation.IsChecked.Value;
                if (locationEntryMode_ == LocationEntryMode.AddLocation)
                {
                    // 都以外検索時（地点追加モード）
                    if (searchMode_ == SearchMode.Zip || searchMode_ == SearchMode.EnumZip)
                    {
                        Global.Settings.AddressSearchParam.IsAddZipChecked = checkedFlag;
                    }
                    else
                    {
                        Global.Settings.AddressSearchParam.IsAddAddressChecked = checkedFlag;
                    }
                }
                else
                {
                    // 都＝地点書換無(地点編集モード)
                    if (searchMode_ == SearchMode.Zip || searchMode_ == SearchMode.EnumZip)
                    {
                        Global.Settings.AddressSearchParam.IsUpdateZipChecked = checkedFlag;
                    }
                    else
                    {
                        Global.Settings.AddressSearchParam.IsUpdateAddressChecked = checkedFlag;
                    }
                }
			}
		}

        /// <summary>
        /// 「無視」ボタンがクリックされた
        /// </summary>
        /// <param name="sender">対象</param>
		/// <param name="e">イベント</param>
        private void ButtonIgnore_Click(object sender, RoutedEventArgs e)
        {
            // DialogResult is left null rather than true, so Window_Closing skips saving, and
            // Ignored records that this button closed the dialog.
            DialogResult = null;
            this.Ignored = true;
            this.Close();
        }

		/// <summary>
		/// 検索ボタンクリック
		/// </summary>
		/// <param name="sender">対象</param>
		/// <param name="e">イベント</param>
		private void ButtonSearch_Click(object sender, RoutedEventArgs e)
		{
			try
            {
				buttonSearch.Focus();

				// 検索を実行する
				if (SearchAddress())
				{
					// 検索結果なしの時は検索を終了してメッセージ表示する
					if (viewModel_.ResultString == string.Empty)
					{
						// An empty ResultString after a successful call means nothing was found or
						// the user cancelled the choice, so list mode is switched off with a
						// message.
						checkBoxSelect.IsChecked = false;
						WpfUtilities.ShowInfoMessage(this, Message.ResultNotFound, Caption.ProcessInfo);
					}

                    // If list mode is still on, its handler is run directly to rebuild the lists
                    // for the new result, since IsChecked did not change and raises no event; the
                    // handler searches again only if resultGeoItem_.SearchString differs from the
                    // text.
                    if (checkBoxSelect.IsChecked.GetValueOrDefault())
                    {
                        CheckBoxSelect_CheckedChanged(new Object(), new RoutedEventArgs());
                    }
				}
				else
				{
					// Every false path of SearchAddress has already shown its own error or
					// warning; this adds the not-found notice.
					checkBoxSelect.IsChecked = false;
					WpfUtilities.ShowInfoMessage(this, Message.ResultNotFound, Caption.ProcessInfo);
				}
			}
			catch (Exception ex)
			{
				// Anything escaping is logged as an address-search failure with 2008, even in
				// postal-code modes.
				Logger.Write(LogEntryType.Error, 2008, Message.SearchAddressFailed, ex);
				WpfUtilities.ShowErrorMessage(this, Message.SearchAddressFailed, Caption.ProcessError);
			}
		}

		/// <summary>
		/// 選択チェックボックス変更
		/// </summary>
		/// <param name="sender">対象</param>
		/// <param name="e">イベント</param>
		private void CheckBoxSelect_CheckedChanged(object sender, RoutedEventArgs e)
		{
			try
            {
				if (checkBoxSelect.IsChecked.GetValueOrDefault())
				{
					EnableListView();

					//-----------------------------
					// 検索リストビューのクリア
					//-----------------------------
					for(int i=0; i<this.enumGeoDataList_.Count; i++)
					{
						// Lists and filters are reset, but current picks survive until
						// SearchAddressCodesByLevel clears them.
						this.enumGeoDataList_[i].ClearList();
					}

					//--------------------------
					// 検索に変更がある場合は住所検索する
					//--------------------------
					if (resultGeoItem_ == null || resultGeoItem_.SearchString != viewModel_.SearchString)
					{
						// A new search is needed only when none has been done or the text has
						// changed since resultGeoItem_ was set.
						if (SearchAddress() == false)
						{
							checkBoxSelect.IsChecked = false;
							WpfUtilities.ShowInfoMessage(this, Message.ResultNotFound, Caption.ProcessInfo);
							return;
						}
					}

					//------------------------------
					// 最下位行政区の検索と表示地項目に配置
					//------------------------------
					if (SearchAddressCodesByLevel() == false)
					{
						checkBoxSelect.IsChecked = false;
						WpfUtilities.ShowInfoMessage(this, Message.ResultNotFound, Caption.ProcessInfo);
						return;
					}

					//-----------------------------
					// 全住所列挙リストビューの再表示
					//-----------------------------
					bool ret = true;
					// Levels are filled top-down: index 0 always lists prefectures from an empty
					// code, and each lower level is listed from its parent's current code. A level
					// is skipped, keeping the previous ret, when its parent has no pick or a null
					// EnumGeoItems. Example: a result confirmed to the WardTown level lists
					// prefectures, its prefecture's cities, its city's towns and its town's
					// blocks, leaving the house list empty.
					for (int i=0; i< this.enumGeoDataList_.Count; i++)
					{
						if (i == 0)
						{
							ret = EnumLowerGeoItemsFromCode("", this.enumGeoDataList_[0]);
						}
						else if (this.enumGeoDataList_[i - 1].EnumGeoItems != null
							&& this.enumGeoDataList_[i - 1].CurrentGeoItem != null )
						{
							ret = EnumLowerGeoItemsFromCode(this.enumGeoDataList_[i - 1].CurrentGeoItem.ResultCode, this.enumGeoDataList_[i]);
						}

						if (ret == false)
						{
							checkBoxSelect.IsChecked = false;
							WpfUtilities.ShowInfoMessage(this, Message.ResultNotFound, Caption.ProcessInfo);
							return;
						}
					}


					//------------------
					// 再表示
					//------------------
					for (int i = 0; i < this.enumGeoDataList_.Count; i++)
					{
						// -1 makes each list scroll to its marked current row.
						this.enumGeoDataList_[i].RedrawListView(-1);
					}
				}
				else
				{
					DisableListView();
				}
			}
			catch (Exception ex)
			{
				Logger.Write(LogEntryType.Error, 8000, Message.EnumAddressFailed, ex);
				WpfUtilities.ShowErrorMessage(this, Message.EnumAddressFailed, Caption.ProcessError);
				// Any exception switches list mode back off.
				checkBoxSelect.IsChecked = false;
			}
		}

		/// <summary>
		/// リストビュー選択チェンジ
		/// </summary>
		/// <param name="sender">対象</param>
		/// <param name="e">イベントパラメータ</param>
		private void ListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			try
			{
				ListView selectListViw = (ListView)sender;

				// 選択１個以外受けない
				if (selectListViw.SelectedItems.Count != 1)
				{
					return;
				}

				// The row index also indexes ShowGeoItems, because RedrawListView builds items_ in
				// the same order.
				int sindex = selectListViw.SelectedIndex;
				int nowIndex = sindex;

				int nindex = 0;
				// One handler serves all five lists; the level is found by comparing control names
				// with each EnumGeoData's ListView.
				for (int i = 0; i < this.enumGeoDataList_.Count; i++)
				{
					if (this.enumGeoDataList_[i].ListView.Name == selectListViw.Name)
					{
						nindex = i;
						break;
					}
				}

				//-----------------------------
				// 現在の下位住所をクリア
				//-----------------------------
				for(int i = nindex + 1; i < this.enumGeoDataList_.Count; i++)
				{
					// Deeper levels are cleared completely, since their lists and picks depended
					// on the old selection.
					this.enumGeoDataList_[i].ClearAll();
				}

				//-----------------------------
				// レベルnの現在値構築
				//-----------------------------
				this.enumGeoDataList_[nindex].SelectCurrentGeoItem(sindex);
				// resultGeoItem_ now points to the picked level's item, so OK returns that level's
				// code and coordinates even if deeper levels exist.
				this.resultGeoItem_ = this.enumGeoDataList_[nindex].CurrentGeoItem;    // 検索データの住所コード(レベルn)保持


				//-----------------------------
				// （レベルnの現在値）より下位のリストを列挙する（選択レベルが下位レベル個数-1以下）
				//-----------------------------
				if (nindex < (this.enumGeoDataList_.Count -1))
				{

					// Only the next level is listed; levels further down stay empty until the user
					// picks in the new list, and the last level has nothing below it.
					if (this.enumGeoDataList_[nindex].CurrentGeoItem != null)
					{
						if(this.enumGeoDataList_[nindex].CurrentGeoItem !=null)
						{
							if(EnumLowerGeoItemsFromCode(this.enumGeoDataList_[nindex].CurrentGeoItem.ResultCode, this.enumGeoDataList_[nindex+1]) == false)
							{
								// A false from the listing turns list mode off; any error box has
								// already come from EnumLowerGeoItemsFromCode.
								checkBoxSelect.IsChecked = false;
								return;
							}
						}
					}

				}

				//------------------------------------------
				// 現在値から都道府県～番地までの住所を構築再表示
				//------------------------------------------
				RedrawCurrentResult();


				//-----------------------------
				// リストビューの再表示
				//-----------------------------
				for (int i = 0; i < (this.enumGeoDataList_.Count - nindex) ; i++)
				{
					// Lists are redrawn from the deepest up to the picked one: with five levels
					// and nindex 1, indexes 4, 3, 2 and 1 are redrawn, and only index 1 is
					// scrolled with the clicked row at the top.
					if( nindex == (this.enumGeoDataList_.Count - 1 - i))
					{
						// 選択箇所の場合はカレントインデックスをトップインデックスにする
						this.enumGeoDataList_[this.enumGeoDataList_.Count - 1 - i].RedrawListView(nowIndex);
					}
					else
					{
						// それ以外の場合はカレントの●を最上位レイヤから開く
						this.enumGeoDataList_[this.enumGeoDataList_.Count - 1 - i].RedrawListView(-1);
					}
				}

                // Focus returns to the clicked list after the redraw.
                this.enumGeoDataList_[nindex].ListView.Focus();

            }
            catch (Exception ex)
			{
				Logger.Write(LogEntryType.Error, 8000, Message.EnumAddressFailed, ex);
				WpfUtilities.ShowErrorMessage(this, Message.EnumAddressFailed, Caption.ProcessError);
			}
		}

		/// <summary>
		/// 行政区コードの内容によって結果ステータスボタン活性化を行う
		/// </summary>
        /// <param name="sender">対象</param>
		/// <param name="e">イベント</param>
		private void TextBoxAddressCode_TextChanged(object sender, TextChangedEventArgs e)
		{
			// OK is enabled only while the view model's AddressCode holds non-blank text, so a
			// result without a code cannot be confirmed.
			if (viewModel_.AddressCode.Trim().Length > 0)
			{
				buttonOk.IsEnabled = true;
			}
			else
			{
				buttonOk.IsEnabled = false;
			}
		}

		/// <summary>
		/// 市区町村名検索テキストの変更
		/// </summary>
		/// <param name="sender">対象</param>
		/// <param name="e">イベント</param>
		private void TextBoxFilterCity_TextChanged(object sender, TextChangedEventArgs e)
		{
			// Index 1 is the city level in enumGeoDataList_; each filter handler depends on the
			// order set in the constructor.
			this.enumGeoDataList_[1].UpdateListViewFilter();	// 添え字注意：リストのインデックス
		}

		/// <summary>
		/// 字検索テキストの変更
		/// </summary>
		/// <param name="sender">対象</param>
		/// <param name="e">イベント</param>
		private void TextBoxFilterStreet_TextChanged(object sender, TextChangedEventArgs e)
		{
			this.enumGeoDataList_[2].UpdateListViewFilter();	// 添え字注意：リストのインデックス
		}

		/// <summary>
		/// 字・丁目検索テキストの変更
		/// </summary>
		/// <param name="sender">対象</param>
		/// <param name="e">イベント</param>
		private void TextBoxFilterBlock_TextChanged(object sender, TextChangedEventArgs e)
		{
			this.enumGeoDataList_[3].UpdateListViewFilter();	// 添え字注意：リストのインデックス
		}

		/// <summary>
		/// 番地等検索テキストの変更
		/// </summary>
		/// <param name="sender">対象</param>
		/// <param name="e">イベント</param>
		private void TextBoxFilterHouse_TextChanged(object sender, TextChangedEventArgs e)
		{
			this.enumGeoDataList_[4].UpdateListViewFilter();  // 添え字注意：リストのインデックス
		}

		/// <summary>
		/// フィルタークリアボタンクリック
		/// </summary>
		/// <param name="sender">対象</param>
		/// <param name="e">イベント</param>
		private void ButtonClearAllFilter_Click(object sender, RoutedEventArgs e)
		{
			textBoxFilterCity.Text = "";
			textBoxFilterStreet.Text = "";
			textBoxFilterBlock.Text = "";
			textBoxFilterHouse.Text = "";
		}

		/// <summary>
        /// 「地点登録」チェックボックスのチェック状態が変更された時
        /// </summary>
        /// <param name="sender">対象</param>
		/// <param name="e">イベント</param>
        private void CheckBoxAddLocation_CheckedChanged(object sender, RoutedEventArgs e)
        {
            // Only in AddLocation mode does the checkbox control whether the name box is enabled;
            // in the other mode it stays enabled and read-only as set in Window_Loaded.
            if (locationEntryMode_ == LocationEntryMode.AddLocation)
            {
                // 追加モードの時のみ地点名称の入力可否を制御
                textBoxLocationName.IsEnabled = checkBoxAddLocation.IsChecked.GetValueOrDefault();
            }
        }
        /// <summary>
        /// スプリッターのサイズ変更時
        /// </summary>
        /// <param name="sender">対象</param>
        /// <param name="e">イベント</param>
        private void GridSplitter_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Each splitter passes the lists at and after its position to ResizeColumnWidth:
            // splitter1 all five, splitter2 from city down, splitter3 from street down and
            // splitter4 block and house.
            if( sender == splitter1)
            {
                ResizeColumnWidth(listViewPref);
                ResizeColumnWidth(listViewCity);
                ResizeColumnWidth(listViewStreet);
                ResizeColumnWidth(listViewBlock);
                ResizeColumnWidth(listViewHouse);
            }
            if (sender == splitter2)
            {
                ResizeColumnWidth(listViewCity);
                ResizeColumnWidth(listViewStreet);
                ResizeColumnWidth(listViewBlock);
                ResizeColumnWidth(listViewHouse);
            }
            if (sender == splitter3)
            {
                ResizeColumnWidth(listViewStreet);
                ResizeColumnWidth(listViewBlock);
                ResizeColumnWidth(listViewHouse);
            }
            if (sender == splitter4)
            {
                ResizeColumnWidth(listViewBlock);
                ResizeColumnWidth(listViewHouse);
            }
        }
	    #endregion
    }
}
