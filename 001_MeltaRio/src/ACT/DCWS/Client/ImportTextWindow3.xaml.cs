/*
 * Second step of a text-import wizard, in which the user assigns the columns of the imported file
 * to the roles Tag, Lon, Lat, Node, Address, ZIP code, AddressCode, NewAddress and Load, and then
 * moves back or forward. On load, GuessIndex fills unset role indices in the shared ULImpExp
 * object from the column names. CreateComboBoxItems then fills the view model's item lists, the
 * InitializeCombo methods pick starting selections, and SetIndex writes those selections back into
 * ULImpExp. After the first render, and again after every combo change, the preview table is
 * rebuilt from ULImpExp and CheckIndex sets the view model's Ok flag. The chosen datum is copied
 * into ULImpExp only when the next button is pressed.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Microsoft.VisualBasic;
using MeltaRio;
using MeltaRio.Models;
using MeltaRio.ViewModels;
using ACT.Utilities;

namespace ACT.DCWS.Client
{
    /// <summary>
    /// ImportTextWindow3.xaml の相互作用ロジック
    /// </summary>
    public partial class ImportTextWindow3 : Window
    {
        /// <summary>
        /// Bound as DataContext, so data_ holds the combo selections the user sees, while
        /// impExpData_ holds the mapping the import itself uses; SetIndex is the one step that
        /// copies the first into the second.
        /// </summary>
        private readonly ImportTextWindow3ViewModel data_ = new ImportTextWindow3ViewModel();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ImportTextWindow3(ULImpExp impExpData)
        {
            WpfUtilities.HideWindowIcon(this);
            InitializeComponent();
            // The argument may be null; Window_Loaded and Window_ContentRendered then return at
            // once, leaving the item lists unfilled.
            this.impExpData_ = impExpData;
            this.DataContext = this.data_;
        }

        /// <summary>
        /// 戻る・次へボタンの動作の指定
        /// </summary>
        public WizardResult Result
        {
            get
            {
                return this.result_;
            }
            private set
            {
                this.result_ = value;
            }
        }

        /// <summary>
        /// Keeps the default WizardResult value unless one of the two buttons sets it, for example
        /// when the window is closed any other way.
        /// </summary>
        private WizardResult result_;
        /// <summary>
        /// Shared import state passed in by the caller: the window reads its fields, records and
        /// indices, and writes the chosen indices and datum into it. It is set to null after an
        /// initialization error so later handlers skip their work.
        /// </summary>
        private ULImpExp impExpData_;
        /// <summary>
        /// Stays false throughout Window_Loaded, so SelectionChanged events raised while the
        /// initial indices are bound do not run SetIndex and the preview before setup is finished.
        /// </summary>
        private bool loaded_;

        #region 初期化

        /// <summary>
        /// ウインドウ初期化時の処理
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (this.impExpData_ == null)
            {
                return;
            }

            using (new WaitCursor())
            {
                try
                {
                    // Order matters here. The InitializeCombo calls read the guessed indices, and
                    // their defaults read the combo item counts, so guessing and filling the lists
                    // must both come first.
                    this.GuessIndex();
                    this.CreateComboBoxItems();
                    this.InitializeComboTag();
                    this.InitializeComboLon();
                    this.InitializeComboLat();
                    this.InitializeComboNode();
                    this.InitializeComboAddress();
                    this.InitializeComboZip();
                    this.InitializeComboAddressCode();
                    this.InitializeComboNewAddress();
                    this.InitializeComboLoad();
                    // Copies the initial selections into impExpData_, turning selections past the
                    // field names into -1 or -2, so the first preview in Window_ContentRendered
                    // uses the same mapping the combos show.
                    this.SetIndex();

                    // 読み込み完了
                    this.loaded_ = true;
                }
                catch (Exception ex)
                {
                    var s = string.Format("Window_Loadedでエラーが発生しました。{0}{1}", Environment.NewLine, ex);
                    WpfUtilities.ShowErrorMessage(this, s, "エラー");
                    // Clearing impExpData_ makes Window_ContentRendered and UpdatePreview return
                    // at their null checks if they still run after the close request.
                    this.impExpData_ = null;
                    this.Close();
                }
            }
        }

        /// <summary>
        /// インポート可否判定に使用する複数の名寄せ用項目を推定する。
        /// </summary>
        private void GuessIndex()
        {
            // Scans the fields in order. For each role whose index is still negative, the first
            // field whose name matches a keyword takes it, and later matches are ignored; indices
            // already zero or more on entry are kept. Matching is by substring and each role is
            // tested on its own, so a field named ADDRESSCODE found first would become both the
            // address column and the address-code column.
            for (var i = 0; i <= this.impExpData_.Field.Count - 1; i++)
            {
                if (this.impExpData_.TagIndex < 0)
                {
                    if (this.GuessIndexSub(this.impExpData_.Field[i].Name
                        , new string[] { "地点名", "名称" }
                        , new string[] { "TAG" }
                        ) == true)
                    {
                        this.impExpData_.TagIndex = i;
                    }
                }

                if (this.impExpData_.LonIndex < 0)
                {
                    if (this.GuessIndexSub(this.impExpData_.Field[i].Name
                        , new string[] { "経度", "Ｘ" }
                        , new string[] { "X", "LONGITUDE", "LON" }
                        ) == true)
                    {
                        this.impExpData_.LonIndex = i;
                    }
                }
                if (this.impExpData_.LatIndex < 0)
                {
                    if (this.GuessIndexSub(this.impExpData_.Field[i].Name
                        , new string[] { "緯度", "Ｙ" }
                        , new string[] { "Y", "LATITUDE", "LAT" }
                        ) == true)
                    {
                        this.impExpData_.LatIndex = i;
                    }
                }

                if (this.impExpData_.NodeIndex < 0)
                {
                    if (this.GuessIndexSub(this.impExpData_.Field[i].Name
                        , new string[] { "ノード" }
                        , new string[] { "NODE" }
                        ) == true)
                    {
                        this.impExpData_.NodeIndex = i;
                    }
                }
                // The address role can be moved, unlike the others: once an address column is
                // known, a later field named exactly 住所 replaces it. For fields 所在地 then 住所, index
                // 0 is taken first and then replaced by 1.
                if (this.impExpData_.AddressIndex < 0 && this.GuessIndexSub(this.impExpData_.Field[i].Name
                        , new string[] { "所在地", "住所" }
                        , new string[] { "ADDRESS" }
                        ) == true)
                {
                    this.impExpData_.AddressIndex = i;
                }
                else if (this.impExpData_.AddressIndex >= 0 && "住所".Equals(this.impExpData_.Field[i].Name))
                {
                    this.impExpData_.AddressIndex = i;

                }
                if (this.impExpData_.ZIPCodeIndex < 0)
                {
                    if (this.GuessIndexSub(this.impExpData_.Field[i].Name
                        , new string[] { "〒", "郵便", "郵便番号" }
                        , new string[] { "ZIP" }
                        ) == true)
                    {
                        this.impExpData_.ZIPCodeIndex = i;
                    }
                }
                if (this.impExpData_.AddressCodeIndex < 0)
                {
                    if (this.GuessIndexSub(this.impExpData_.Field[i].Name
                        , new string[] { "住所コード", "行政コード", "市区町村コード" }
                        , new string[] { "ADDRESSCODE" }
                        ) == true)
                    {
                        this.impExpData_.AddressCodeIndex = i;
                    }
                }

                if (this.impExpData_.NewAddressIndex < 0)
                {
                    if (this.GuessIndexSub(this.impExpData_.Field[i].Name
                        , new string[] { "解析住所" }
                        , new string[] { "NEWADDRESS" }
                        ) == true)
                    {
                        this.impExpData_.NewAddressIndex = i;
                    }
                }

                if (this.impExpData_.LoadIndex < 0)
                {
                    if (this.GuessIndexSub(this.impExpData_.Field[i].Name
                        , new string[] { "荷量" }
                        , new string[] { "LOAD" }
                        ) == true)
                    {
                        this.impExpData_.LoadIndex = i;
                    }
                }

                // Each field checked here either sets the level column to its own index or, when
                // its name does not match, sets it to -2. SetIndex, called at the end of
                // Window_Loaded, recomputes this value from the chosen address and ZIP columns.
                if (this.impExpData_.AddressIndex >= 0 || this.impExpData_.GeoLevelIndex >= 0)
                {
                    if (this.GuessIndexSub(this.impExpData_.Field[i].Name
                        , new string[] { "経緯度検索レベル" }
                        , new string[] { "ADDRESSLEVEL" }
                        ) == true)
                    {
                        this.impExpData_.GeoLevelIndex = i;
                    }
                    else
                    {
                        this.impExpData_.GeoLevelIndex = -2;
                    }
                }
            }
        }

        /// <summary>
        /// 指定した文字列が存在するかどうかを推定
        /// </summary>
        /// <param name="str">判定対象</param>
        /// <param name="strs">判定に用いる文字列（大文字小文字は無視。全角・半角は区別する。）</param>
        /// <param name="uppers">判定に用いる文字列（大文字小文字を無視し、半角と全角を区別しない。）</param>
        /// <returns></returns>
        private bool GuessIndexSub(string str, string[] strs, string[] uppers)
        {
            // Returns true when str contains any keyword. Entries of strs are compared after both
            // strings pass through MeltaRio.Utilities.TryToWideUpper, while entries of uppers are
            // compared with str.ToUpper() as given. Once a match is found the remaining keywords
            // are skipped; either array may be null, and with no match the result stays false.
            var ret = default(bool);
            if (strs != null)
            {
                for (var i = 0; i < strs.Length; i++)
                {
                    if (ret == false)
                    {
                        var s1 = MeltaRio.Utilities.TryToWideUpper(str);
                        var s2 = MeltaRio.Utilities.TryToWideUpper(strs[i]);
                        // Strings.InStr returns the 1-based position of s2 in s1, or 0 when it is
                        // absent, and CompareMethod.Text ignores case. Any value above zero is
                        // therefore a substring hit, e.g. 住所 inside 住所1.
                        if (Strings.InStr(s1, s2, CompareMethod.Text) > 0)
                        {
                            ret = true;
                        }
                    }
                }
            }

            if (uppers != null)
            {
                for (var i = 0; i < uppers.Length; i++)
                {
                    if (ret == false)
                    {
                        // This is a substring test on the upper-cased name: LON is found in
                        // LONGITUDE at position 1, and the one-letter keywords X and Y match any
                        // name containing those letters.
                        if (Strings.InStr(str.ToUpper(), uppers[i], CompareMethod.Text) > 0)
                        {
                            ret = true;
                        }
                    }
                }
            }

            return ret;
        }

        private void CreateComboBoxItems()
        {
            // All three lists begin with the field names in field order, so index i in each one is
            // field i, and a selection below Field.Count maps straight to a field. Clearing first
            // keeps a repeat call from duplicating entries.
            this.data_.RequiredFields.Clear();
            foreach (var field in this.impExpData_.Field)
            {
                this.data_.RequiredFields.Add(field.Name);
            }

            this.data_.CreatableRequiredFields.Clear();
            foreach (var field in this.impExpData_.Field)
            {
                this.data_.CreatableRequiredFields.Add(field.Name);
            }
            // With N fields this list has N+1 entries, and index N is the added (作成) entry.
            this.data_.CreatableRequiredFields.Add("(作成)");

            this.data_.CreatableFields.Clear();
            foreach (var field in this.impExpData_.Field)
            {
                this.data_.CreatableFields.Add(field.Name);
            }
            // With N fields, (なし) lands at index N and (作成) at N+1; SetIndex maps a selection of N
            // to -1 and N+1 to -2.
            this.data_.CreatableFields.Add("(なし)");
            this.data_.CreatableFields.Add("(作成)");
        }
        /// <summary>
        /// 名称の初期値を設定
        /// </summary>
        private void InitializeComboTag()
        {
            // The combo is disabled while its index is assigned, so ComboBox_SelectionChanged,
            // which returns for a disabled sender, ignores the change; it is enabled again
            // afterwards.
            this.comboTag.IsEnabled = false;

            if (this.impExpData_.TagIndex >= 0)
            {
                this.data_.TagIndex = this.impExpData_.TagIndex;
            }
            else
            {
                // Without a guessed name column, the first entry is preselected.
                this.data_.TagIndex = 0;
            }

            this.comboTag.IsEnabled = true;
        }
        /// <summary>
        /// 経度の初期値を設定
        /// </summary>
        private void InitializeComboLon()
        {
            this.comboLon.IsEnabled = false;

            if (this.impExpData_.LonIndex >= 0)
            {
                this.data_.LonIndex = this.impExpData_.LonIndex;
            }
            else
            {
                // Without a guessed longitude, the last item of the combo is chosen. SetIndex
                // turns any longitude or latitude selection outside the field range into -2.
                this.data_.LonIndex = this.comboLon.Items.Count - 1;
            }

            this.comboLon.IsEnabled = true;
        }
        /// <summary>
        /// 緯度の初期値を設定
        /// </summary>
        private void InitializeComboLat()
        {
            this.comboLat.IsEnabled = false;

            if (this.impExpData_.LatIndex >= 0)
            {
                this.data_.LatIndex = this.impExpData_.LatIndex;
            }
            else
            {
                this.data_.LatIndex = this.comboLat.Items.Count - 1;
            }

            this.comboLat.IsEnabled = true;
        }
        /// <summary>
        /// ノードの初期値を設定
        /// </summary>
        private void InitializeComboNode()
        {
            this.comboNode.IsEnabled = false;

            // Without a guessed node, the item second from the end is chosen. For 5 fields shown
            // in a list with two extras, Items.Count is 7 and index 5 is selected, which SetIndex
            // maps to -1 because it equals the field count. The address, ZIP, address code,
            // NewAddress and load combos below use the same default.
            if (this.impExpData_.NodeIndex >= 0)
            {
                this.data_.NodeIndex = this.impExpData_.NodeIndex;
            }
            else
            {
                // 入力フィールドがない場合や合計値が選択されていた場合の考慮
                this.data_.NodeIndex = this.comboNode.Items.Count - 2; // 「(作成)」
            }

            this.comboNode.IsEnabled = true;
        }
        /// <summary>
        /// 住所の初期値を設定
        /// </summary>
        private void InitializeComboAddress()
        {
            this.comboAddress.IsEnabled = false;

            if (this.impExpData_.AddressIndex >= 0)
            {
                this.data_.AddressIndex = this.impExpData_.AddressIndex;
            }
            else
            {
                // 入力フィールドがない場合や合計値が選択されていた場合の考慮
                this.data_.AddressIndex = this.comboAddress.Items.Count - 2; // 「(作成)」
            }

            this.comboAddress.IsEnabled = true;
        }
        /// <summary>
        /// 郵便番号の初期値を設定
        /// </summary>
        private void InitializeComboZip()
        {
            this.comboZip.IsEnabled = false;

            if (this.impExpData_.ZIPCodeIndex >= 0)
            {
                this.data_.ZipIndex = this.impExpData_.ZIPCodeIndex;
            }
            else
            {
                // 入力フィールドがない場合や合計値が選択されていた場合の考慮
                this.data_.ZipIndex = this.comboZip.Items.Count - 2; // 「(作成)」
            }

            this.comboZip.IsEnabled = true;
        }
        /// <summary>
        /// 行政コードの初期値を設定
        /// </summary>
        private void InitializeComboAddressCode()
        {
            this.comboAddressCode.IsEnabled = false;

            if (this.impExpData_.AddressCodeIndex >= 0)
            {
                this.data_.AddressCodeIndex = this.impExpData_.AddressCodeIndex;
            }
            else
            {
                // 入力フィールドがない場合や合計値が選択されていた場合の考慮
                this.data_.AddressCodeIndex = this.comboAddressCode.Items.Count - 2; // 「(作成)」
            }

            this.comboAddressCode.IsEnabled = true;
        }
        /// <summary>
        /// 解析住所の初期値を設定
        /// </summary>
        private void InitializeComboNewAddress()
        {
            this.comboNewAddress.IsEnabled = false;

            if (this.impExpData_.NewAddressIndex >= 0)
            {
                this.data_.NewAddressIndex = this.impExpData_.NewAddressIndex;
            }
            else
            {
                // 入力フィールドがない場合や合計値が選択されていた場合の考慮
                this.data_.NewAddressIndex = this.comboNewAddress.Items.Count - 2; // 「(作成)」
            }

            this.comboNewAddress.IsEnabled = true;
        }
        /// <summary>
        /// 荷量の初期値を設定
        /// </summary>
        private void InitializeComboLoad()
        {
            this.comboLoad.IsEnabled = false;

            if (this.impExpData_.LoadIndex >= 0)
            {
                this.data_.LoadIndex = this.impExpData_.LoadIndex;
            }
            else
            {
                // 入力フィールドがない場合や合計値が選択されていた場合の考慮
                this.data_.LoadIndex = this.comboLoad.Items.Count - 2; // 「(作成)」
            }

            this.comboLoad.IsEnabled = true;
        }

        /// <summary>
        /// 初期化の最後の処理。プレビュー表示。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_ContentRendered(object sender, EventArgs e)
        {
            if (this.impExpData_ == null)
            {
                return;
            }

            using (new WaitCursor())
            {
                try
                {
                    // The preview must be built before CheckIndex, which fails while the grid has
                    // no items or columns. The datum controls are enabled only when both longitude
                    // and latitude map to real fields.
                    this.UpdatePreview();
                    this.CheckIndex();
                    this.labelDatum.IsEnabled = this.HasLonLat();
                    this.comboDatum.IsEnabled = this.HasLonLat();
                }
                catch (Exception ex)
                {
                    var s = string.Format("Window_ContentRenderedでエラーが発生しました。{0}{1}", Environment.NewLine, ex);
                    WpfUtilities.ShowErrorMessage(this, s, "エラー");
                    this.impExpData_ = null;
                    this.Close();
                }
            }
        }

        #endregion

        /// <summary>
        /// プレビューを更新
        /// </summary>
        private void UpdatePreview()
        {
            // impExpData_ is null after an initialization error; the preview is then left as it
            // is.
            if (this.impExpData_ == null)
            {
                return;
            }

            using (new WaitCursor())
            {
                // ImportPreview is called with this window before UpdateDataContext reads Field
                // and Record from impExpData_. Any exception shows only its message and closes the
                // window.
                try
                {
                    // データ取り出し
                    this.impExpData_.ImportPreview(this);

                    // プレビュー表示
                    this.UpdateDataContext();
                }
                catch (Exception ex)
                {
                    var s = string.Format("プレビュー更新中にエラーが発生しました。{0}{1}", Environment.NewLine, ex.Message);
                    WpfUtilities.ShowErrorMessage(this, s, "エラー");

                    this.Close();
                }
            }
        }

        private void UpdateDataContext()
        {
            try
            {
                // Ok starts true. The finally block clears it when the grid ends up with no rows
                // or no columns, and it also runs when building the table throws, before the
                // exception reaches UpdatePreview.
                this.data_.Ok = true;

                var dt = new DataTable();

                // 列生成
                dt.Columns.Clear();
                // Creates one column per field, named column0, column1 and so on, with a caption
                // that puts the role label before the field name. The else-if chain gives each
                // column at most one label, so when two roles share a field only the earlier role
                // in the chain is shown; if longitude and latitude are both 2, column 2 reads (経度)
                // plus the name.
                for (var i = 0; i <= this.impExpData_.Field.Count - 1; i++)
                {
                    var s = string.Empty;
                    if (i == this.impExpData_.TagIndex)
                    {
                        s = "(名称)";
                    }
                    else if (i == this.impExpData_.LonIndex)
                    {
                        s = "(経度)";
                    }
                    else if (i == this.impExpData_.LatIndex)
                    {
                        s = "(緯度)";
                    }
                    else if (i == this.impExpData_.NodeIndex)
                    {
                        s = "(ノード)";
                    }
                    else if (i == this.impExpData_.AddressIndex)
                    {
                        s = "(住所)";
                    }
                    else if (i == this.impExpData_.ZIPCodeIndex)
                    {
                        s = "(郵便番号)";
                    }
                    else if (i == this.impExpData_.AddressCodeIndex)
                    {
                        s = "(住所コード)";
                    }
                    else if (i == this.impExpData_.NewAddressIndex)
                    {
                        s = "(解析住所)";
                    }
                    else if (i == this.impExpData_.LoadIndex)
                    {
                        s = "(荷量)";
                    }

                    dt.Columns.Add(string.Format("column{0}", i));
                    dt.Columns[i].Caption = s + this.impExpData_.Field[i].Name;
                }

                // 行生成
                dt.Rows.Clear();
                for (var i = 0; i <= this.impExpData_.Record.Count - 1; i++)
                {
                    // Copies records 0 to 100. If a 102nd record exists, it adds one marker row
                    // with （続く...） in the first column and blanks elsewhere, then stops. With 250
                    // records the table holds 101 data rows plus the marker.
                    if (i > 100)
                    {
                        // 行数が多すぎると表示に時間がかかるので、取り急ぎ制限。
                        var dr_ = dt.NewRow();
                        for (var j = 0; j < dt.Columns.Count; j++)
                        {
                            if (j == 0)
                            {
                                dr_[dt.Columns[j]] = "（続く...）";
                            }
                            else
                            {
                                dr_[dt.Columns[j]] = "";
                            }
                        }
                        dt.Rows.Add(dr_);
                        break;
                    }

                    var dr = dt.NewRow();
                    for (var j = 0; j < dt.Columns.Count; j++)
                    {
                        // Record values are read by column position up to the field count, so each
                        // record is expected to hold at least as many values as there are fields.
                        dr[dt.Columns[j]] = this.impExpData_.Record[i][j];
                    }
                    dt.Rows.Add(dr);
                }

                // プレビュー
                this.data_.Table = dt;

                // Grid columns are addressed by field position right after the table is assigned,
                // replacing their headers with the role-prefixed captions. This relies on the grid
                // holding one column per table column at this point.
                for (var i = 0; i <= this.impExpData_.Field.Count - 1; i++)
                {
                    this.dataGridPreview.Columns[i].Header = this.data_.Table.Columns[i].Caption;
                }
            }
            finally
            {
                if (this.dataGridPreview.Items.Count == 0)
                {
                    this.data_.Ok = false;
                }

                if (this.dataGridPreview.Columns.Count == 0)
                {
                    this.data_.Ok = false;
                }
            }
        }

        /// <summary>
        /// コンボボックスの設定を反映
        /// </summary>
        private void SetIndex()
        {
            // Maps each view-model selection onto impExpData_. An index inside the field range is
            // copied, an index equal to the field count (the first item after the names) becomes
            // -1, and anything else becomes -2. With 4 fields, selection 2 gives 2, 4 gives -1 and
            // 5 gives -2. The name index is copied without a range check.
            this.impExpData_.TagIndex = this.data_.TagIndex;

            // Longitude and latitude have no -1 case; every selection outside the fields gives -2.
            if (this.data_.LonIndex >= 0 && this.data_.LonIndex < this.data_.RequiredFields.Count)
            {
                this.impExpData_.LonIndex = this.data_.LonIndex;
            }
            else
            {
                this.impExpData_.LonIndex = -2;
            }

            if (this.data_.LatIndex >= 0 && this.data_.LatIndex < this.data_.RequiredFields.Count)
            {
                this.impExpData_.LatIndex = this.data_.LatIndex;
            }
            else
            {
                this.impExpData_.LatIndex = -2;
            }

            if (this.data_.NodeIndex >= 0 && this.data_.NodeIndex < this.data_.RequiredFields.Count)
            {
                this.impExpData_.NodeIndex = this.data_.NodeIndex;
            }
            else if (this.data_.NodeIndex == this.data_.RequiredFields.Count)
            {
                // 「(作成)」を選択している
                this.impExpData_.NodeIndex = -1;
            }
            else
            {
                this.impExpData_.NodeIndex = -2;
            }

            if (this.data_.AddressIndex >= 0 && this.data_.AddressIndex < this.data_.RequiredFields.Count)
            {
                this.impExpData_.AddressIndex = this.data_.AddressIndex;
            }
            else if (this.data_.AddressIndex == this.data_.RequiredFields.Count)
            {
                // 「(作成)」を選択している
                this.impExpData_.AddressIndex = -1;
            }
            else
            {
                this.impExpData_.AddressIndex = -2;
            }

            if (this.data_.ZipIndex >= 0 && this.data_.ZipIndex < this.data_.RequiredFields.Count)
            {
                this.impExpData_.ZIPCodeIndex = this.data_.ZipIndex;
            }
            else if (this.data_.ZipIndex == this.data_.RequiredFields.Count)
            {
                // 「(作成)」を選択している
                this.impExpData_.ZIPCodeIndex = -1;
            }
            else
            {
                this.impExpData_.ZIPCodeIndex = -2;
            }

            if (this.data_.AddressCodeIndex >= 0 && this.data_.AddressCodeIndex < this.data_.RequiredFields.Count)
            {
                this.impExpData_.AddressCodeIndex = this.data_.AddressCodeIndex;
            }
            else if (this.data_.AddressCodeIndex == this.data_.RequiredFields.Count)
            {
                // 「(作成)」を選択している
                this.impExpData_.AddressCodeIndex = -1;
            }
            else
            {
                this.impExpData_.AddressCodeIndex = -2;
            }

            if (this.data_.NewAddressIndex >= 0 && this.data_.NewAddressIndex < this.data_.RequiredFields.Count)
            {
                this.impExpData_.NewAddressIndex = this.data_.NewAddressIndex;
            }
            else if (this.data_.NewAddressIndex == this.data_.RequiredFields.Count)
            {
                // 「(作成)」を選択している
                this.impExpData_.NewAddressIndex = -1;
            }
            else
            {
                this.impExpData_.NewAddressIndex = -2;
            }

            if (this.data_.LoadIndex >= 0 && this.data_.LoadIndex < this.data_.RequiredFields.Count)
            {
                this.impExpData_.LoadIndex = this.data_.LoadIndex;
            }
            else if (this.data_.LoadIndex == this.data_.RequiredFields.Count)
            {
                // 「(作成)」を選択している
                this.impExpData_.LoadIndex = -1;
            }
            else
            {
                this.impExpData_.LoadIndex = -2;
            }

            // A level column is looked up only when an address or ZIP column is mapped. The first
            // field whose name matches takes the level index and ends SetIndex at once. Fields
            // before it set -2, so with no match the value is -2, and with no fields the previous
            // value stays. With neither column mapped, it becomes -1.
            if (this.impExpData_.AddressIndex >= 0 || this.impExpData_.ZIPCodeIndex >= 0)
            {
                // "経緯度検索レベル"が存在していれば使用する。
                for (var i = 0; i <= this.impExpData_.Field.Count - 1; i++)
                {
                    if (this.GuessIndexSub(this.impExpData_.Field[i].Name
                        , new string[] { "経緯度検索レベル" }
                        , new string[] { "ADDRESSLEVEL" }) == true)
                    {
                        this.impExpData_.GeoLevelIndex = i;
                        return;
                    }
                    else
                    {
                        this.impExpData_.GeoLevelIndex = -2;
                    }
                }
            }
            else
            {
                this.impExpData_.GeoLevelIndex = -1;
            }
        }

        /// <summary>
        /// インポート可能かどうかをチェックする。
        /// </summary>
        private bool CheckIndex()
        {
            var ret = default(bool);

            // Ok is cleared first so every early return leaves the mapping marked unusable.
            // Window_ContentRendered and ComboBox_SelectionChanged ignore the return value, so the
            // outcome reaches the view only through Ok.
            this.data_.Ok = false;

            if (this.dataGridPreview.Items.Count == 0)
            {
                this.data_.Ok = false;
                return ret;
            }

            if (this.dataGridPreview.Columns.Count == 0)
            {
                this.data_.Ok = false;
                return ret;
            }

            // Counts how many roles point at each field. Selections outside the field range, such
            // as the extra list items, are not counted, so several roles may choose them at the
            // same time.
            var IndexAry = new int[this.data_.RequiredFields.Count];

            if (this.data_.TagIndex >= 0 && this.data_.TagIndex < this.data_.RequiredFields.Count)
            {
                IndexAry[this.data_.TagIndex]++;
            }

            if (this.data_.LonIndex >= 0 && this.data_.LonIndex < this.data_.RequiredFields.Count)
            {
                IndexAry[this.data_.LonIndex]++;
            }

            if (this.data_.LatIndex >= 0 && this.data_.LatIndex < this.data_.RequiredFields.Count)
            {
                IndexAry[this.data_.LatIndex]++;
            }

            if (this.data_.NodeIndex >= 0 && this.data_.NodeIndex < this.data_.RequiredFields.Count)
            {
                IndexAry[this.data_.NodeIndex]++;
            }

            if (this.data_.AddressIndex >= 0 && this.data_.AddressIndex < this.data_.RequiredFields.Count)
            {
                IndexAry[this.data_.AddressIndex]++;
            }

            if (this.data_.ZipIndex >= 0 && this.data_.ZipIndex < this.data_.RequiredFields.Count)
            {
                IndexAry[this.data_.ZipIndex]++;
            }

            if (this.data_.AddressCodeIndex >= 0 && this.data_.AddressCodeIndex < this.data_.RequiredFields.Count)
            {
                IndexAry[this.data_.AddressCodeIndex]++;
            }

            if (this.data_.NewAddressIndex >= 0 && this.data_.NewAddressIndex < this.data_.RequiredFields.Count)
            {
                IndexAry[this.data_.NewAddressIndex]++;
            }

            if (this.data_.LoadIndex >= 0 && this.data_.LoadIndex < this.data_.RequiredFields.Count)
            {
                IndexAry[this.data_.LoadIndex]++;
            }

            // A field claimed by two roles makes the mapping unusable: if longitude and latitude
            // both select field 3, IndexAry[3] is 2 and Ok stays false.
            if (Array.Exists(IndexAry, (x) => { return x > 1; } ))
            {
                return ret;
            }

            this.data_.Ok = true;

            ret = true;
            return ret;
        }

        private bool HasLonLat()
        {
            // Reads impExpData_ rather than data_, so it reflects the last SetIndex call; it is
            // true only when both longitude and latitude lie within the field range.
            return this.impExpData_.LonIndex >= 0 && this.impExpData_.LonIndex < this.data_.RequiredFields.Count &&
                   this.impExpData_.LatIndex >= 0 && this.impExpData_.LatIndex < this.data_.RequiredFields.Count ? true : false;
        }

        #region イベント

        private void ButtonPrev_Click(object sender, RoutedEventArgs e)
        {
            // Setting Result to Prev is what tells going back apart from closing the window, since
            // both end with a false dialog result.
            this.Result = WizardResult.Prev;
            this.DialogResult = false;
            this.Close();
        }

        /// <summary>
        /// 次へボタンに対する処理
        /// </summary>
        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            // The datum is stored into impExpData_ only here, cast from the combo's selected index
            // to Datum, so going back or closing leaves ImportDatum as it was.
            this.impExpData_.ImportDatum = (Datum)this.data_.Datum;
            this.Result = WizardResult.OK;
            this.DialogResult = true;
            this.Close();
        }

        /// <summary>
        /// コンボボックスの値が変更されたときの処理
        /// </summary>
        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // 初期化が終わったかどうか
            if (this.loaded_ == true)
            {
                // Skips changes from a disabled combo, which is how the InitializeCombo methods
                // silence their own assignments.
                if (((ComboBox)sender).IsEnabled == false)
                {
                    return;
                }

                // SetIndex must run first so the captions built in UpdateDataContext and HasLonLat
                // see the new mapping. CheckIndex comes after the preview because it reads the
                // grid's row and column counts.
                this.SetIndex();
                this.UpdatePreview();
                this.CheckIndex();
                this.labelDatum.IsEnabled = this.HasLonLat();
                this.comboDatum.IsEnabled = this.HasLonLat();
            }
        }

        #endregion
    }
}
