using System.Windows;
using MeltaRio.GeoService;

namespace MeltaRio.Views
{
    /// <summary>
    /// 住所選択ウィンドウ
    /// </summary>
    internal partial class AddressSelectWindow : Window
    {
        /// <summary>
        /// 住所選択ウィンドウ コンストラクタ
        /// </summary>
        /// <param name="geoItems">住所検索の結果</param>
        public AddressSelectWindow(GeoItem[] geoItems)
        {
            WpfUtilities.HideWindowIcon(this);
            this.InitializeComponent();
            this.listBoxGeoItems.ItemsSource = geoItems;
            // The first hit starts selected, so OK always returns an item.
            this.listBoxGeoItems.SelectedIndex = 0;
        }

        /// <summary>
        /// 選択された住所
        /// </summary>
        public GeoItem SelectedGeoItem { get; private set; }

        /// <summary>
        /// OKボタンクリックイベントハンドラ
        /// </summary>
        /// <param name="sender"> sender</param>
        /// <param name="e"> RoutedEventArgs </param>
        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            this.SelectedGeoItem = this.listBoxGeoItems.SelectedItem as GeoItem;
            this.DialogResult = true;
        }
    }
}
