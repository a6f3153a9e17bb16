/*
 * Settings dialog for the default icon, label, polyline and polygon styles, plus label-colour and
 * workspace auto-save options. The constructor copies the current defaults from Global.Settings
 * into properties. Each edit button opens the map library's style dialog, stores the result in its
 * property, sets the matching Update flag and redraws that preview. The OK button validates,
 * copies control values into the properties and sets DialogResult, so the caller can read them
 * afterwards. Datum is edited live through the shared view model, so a snapshot taken at
 * construction lets UpdateDatum detect a change and Window_Closed restore it when the dialog is
 * not confirmed.
 */
namespace MeltaRio.Views
{
    using System;
    using System.Drawing;
    using System.IO;
    using System.Windows;
    using System.Windows.Interop;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using Microsoft.Win32;

    using ACT.ActMapIxtador;
    using MeltaRio.Models;
    using Datum = MeltaRio.Models.Datum;
    using MeltaRio.ViewModels;
    using ACT.Utilities;
    using ACT.Win32Api;

    /// <summary>
    /// 設定ウィンドウ
    /// </summary>
    public partial class SettingsWindow : Window
    {
        /// <summary>
        /// Shared main view model, also used as DataContext, so bindings in this window write into
        /// it directly while the dialog is open.
        /// </summary>
        private readonly MainViewModel viewModel_;
        /// <summary>
        /// Field initializers run before the constructor body, so this captures the datum as it was
        /// when the window was created. UpdateDatum compares against it and Window_Closed restores
        /// it on cancel.
        /// </summary>
        private readonly Datum oldDatum_ = (Datum)Global.Settings.Datum;

        /// <summary>
        /// 設定ウィンドウのインスタンスを生成する
        /// </summary>
        public SettingsWindow()
        {
            WpfUtilities.HideWindowIcon( this );

            this.InitializeComponent();

            // The "as" cast yields null if the entry is missing or of another type; UpdateDatum,
            // Window_Closed and the edit handlers would then throw NullReferenceException.
            this.viewModel_ = Application.Current.Properties[ "MainViewModel" ] as MainViewModel;
            this.DataContext = this.viewModel_;

            // Working copies of the defaults; the edit handlers replace only these properties, and
            // nothing in this class writes back to Global.Settings.
            this.IconStyle = Global.Settings.DefaultIconStyle.Style;
            this.LabelStyle = Global.Settings.DefaultLabelStyle.Style;
            this.PolylineStyle = Global.Settings.DefaultPolylineStyle.Style;
            this.PolygonLineStyle = Global.Settings.DefaultPolygonStyle.LineStyle;
            this.PolygonFillStyle = Global.Settings.DefaultPolygonStyle.FillStyle;

            // Seeds the properties so a caller sees the current values even without OK;
            // Button_Click overwrites them from the controls on confirmation.
            this.IsAutoSaveWorkspace = Global.Settings.IsAutoSaveWorkspace;
            this.AutoSaveWorkspaceFilePath = Global.Settings.AutoSaveWorkspaceFilePath;
        }

        /// <summary>
        /// アイコンスタイルを取得する
        /// </summary>
        public IconStyle IconStyle { get; private set; }

        /// <summary>
        /// アイコンスタイルを更新するか？
        /// </summary>
        public bool UpdateIconStyle { get; private set; }

        /// <summary>
        /// ラベルスタイルを取得する
        /// </summary>
        public LabelStyle LabelStyle { get; private set; }

        /// <summary>
        /// ラベルスタイルを更新するか？
        /// </summary>
        public bool UpdateLabelStyle { get; private set; }

        /// <summary>
        /// 折れ線スタイルを取得する
        /// </summary>
        public LineStyle PolylineStyle { get; private set; }

        /// <summary>
        /// 折れ線スタイルを更新するか？
        /// </summary>
        public bool UpdatePolylineStyle { get; private set; }

        /// <summary>
        /// 多角形スタイルを取得する
        /// </summary>
        public LineStyle PolygonLineStyle { get; private set; }

        /// <summary>
        /// 多角形スタイルを取得する
        /// </summary>
        public FillStyle PolygonFillStyle { get; private set; }

        /// <summary>
        /// 多角形スタイルを更新するか？
        /// </summary>
        public bool UpdatePolygonStyle { get; private set; }

        /// <summary>
        /// 測地系を更新するか？
        /// </summary>
        public bool UpdateDatum
        {
            get
            {
                // The view model holds the datum as an int, so it is cast before comparing. After
                // a cancel, Window_Closed has restored the old value, so this reads false.
                return this.oldDatum_ != (Datum)this.viewModel_.Datum;
            }
        }

        /// <summary>
        /// ラベルの色をサーバデータに合わせて変更するか？
        /// </summary>
        public bool ChangeLabelColor { get; private set; }

        /// <summary>
        /// 計算パラメータを出力するか？
        /// </summary>
        public bool OutputCalcParam { get; private set; }

        /// <summary>
        /// 自動保存する？
        /// </summary>
        public bool IsAutoSaveWorkspace { get; private set; }

        /// <summary>
        /// 自動保存するワークスペースファイルのパス
        /// </summary>
        public string AutoSaveWorkspaceFilePath { get; private set; }

        /// <summary>
        /// アイコンのイメージを生成する
        /// </summary>
        /// <param name="rect">描画範囲</param>
        /// <returns>生成したイメージ</returns>
        public BitmapSource CreateIconSource( System.Windows.Rect rect )
        {
            // Fixed 130x100 surface, matching the rect every caller passes; a larger rect would
            // draw outside the bitmap and be cut off.
            var bitmap = new System.Drawing.Bitmap( 130, 100 );
            var graphics = System.Drawing.Graphics.FromImage( bitmap );
            // While the HDC is held, the Graphics object cannot be used, and the bitmap must not
            // be read until ReleaseHdc is called.
            var hdc = graphics.GetHdc();

            // Opaque light-grey background colour (#F0F0F0) applied to the DC before the library
            // draws into it.
            ApiMethods.SetBkColor( hdc, Win32ApiHelper.ToColorRef(
                (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString( "#FFF0F0F0" ) ) );

            // WPF Rect doubles are truncated to the integer RECT the native drawing call expects.
            var r = new ACT.Win32Api.RECT
            {
                top = (int)rect.Top,
                left = (int)rect.Left,
                bottom = (int)rect.Bottom,
                right = (int)rect.Right,
            };

            // The drawing call takes the style by ref, and a property cannot be passed by ref, so
            // it goes through a local.
            var style = this.IconStyle;
            Global.ActMapIxtador.DrawSampleIcon( hdc, ref r, ref style );

            // Releasing the DC ends native drawing so that GetHbitmap below reads the finished
            // image.
            graphics.ReleaseHdc( hdc );

            // GetHbitmap creates a new GDI bitmap owned by the caller; it is deleted below once
            // WPF has copied it.
            var hbmp = bitmap.GetHbitmap();

            // CreateBitmapSourceFromHBitmap copies the pixels; Int32Rect.Empty takes the whole
            // bitmap. That copy is what makes the DeleteObject call afterwards possible.
            var source = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(
                hbmp,
                IntPtr.Zero,
                Int32Rect.Empty,
                BitmapSizeOptions.FromEmptyOptions() );

            ApiMethods.DeleteObject( hbmp );

            return source;
        }

        /// <summary>
        /// ラベルのイメージを生成する
        /// </summary>
        /// <param name="rect">描画範囲</param>
        /// <returns>生成したイメージ</returns>
        public BitmapSource CreateLabelSource( System.Windows.Rect rect )
        {
            // Same steps as CreateIconSource; only the drawing call differs.
            var bitmap = new System.Drawing.Bitmap( 130, 100 );
            var graphics = System.Drawing.Graphics.FromImage( bitmap );
            var hdc = graphics.GetHdc();

            ApiMethods.SetBkColor( hdc, Win32ApiHelper.ToColorRef(
                (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString( "#FFF0F0F0" ) ) );

            var r = new ACT.Win32Api.RECT
            {
                top = (int)rect.Top,
                left = (int)rect.Left,
                bottom = (int)rect.Bottom,
                right = (int)rect.Right,
            };

            var style = this.LabelStyle;
            // Draws the label style with a fixed sample text.
            Global.ActMapIxtador.DrawSampleLabel( hdc, ref r, ref style, "サンプル" );

            graphics.ReleaseHdc( hdc );

            var hbmp = bitmap.GetHbitmap();

            var source = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(
                hbmp,
                IntPtr.Zero,
                Int32Rect.Empty,
                BitmapSizeOptions.FromEmptyOptions() );

            ApiMethods.DeleteObject( hbmp );

            return source;
        }

        /// <summary>
        /// 折れ線のイメージを生成する
        /// </summary>
        /// <param name="rect">描画範囲</param>
        /// <returns>生成したイメージ</returns>
        public BitmapSource CreateRouteSource( System.Windows.Rect rect )
        {
            // Same steps as CreateIconSource, drawing with the polyline style.
            var bitmap = new System.Drawing.Bitmap( 130, 100 );
            var graphics = System.Drawing.Graphics.FromImage( bitmap );
            var hdc = graphics.GetHdc();

            ApiMethods.SetBkColor( hdc, Win32ApiHelper.ToColorRef(
                (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString( "#FFF0F0F0" ) ) );

            var r = new ACT.Win32Api.RECT
            {
                top = (int)rect.Top,
                left = (int)rect.Left,
                bottom = (int)rect.Bottom,
                right = (int)rect.Right,
            };

            var style = this.PolylineStyle;
            Global.ActMapIxtador.DrawSamplePolyline( hdc, ref r, ref style );

            graphics.ReleaseHdc( hdc );

            var hbmp = bitmap.GetHbitmap();

            var source = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(
                hbmp,
                IntPtr.Zero,
                Int32Rect.Empty,
                BitmapSizeOptions.FromEmptyOptions() );

            ApiMethods.DeleteObject( hbmp );

            return source;
        }

        /// <summary>
        /// 多角形のイメージを生成する
        /// </summary>
        /// <param name="rect">描画範囲</param>
        /// <returns>生成したイメージ</returns>
        public BitmapSource CreatePolygonSource( System.Windows.Rect rect )
        {
            // Same steps as CreateIconSource, except both polygon styles are passed to the drawing
            // call.
            var bitmap = new System.Drawing.Bitmap( 130, 100 );
            var graphics = System.Drawing.Graphics.FromImage( bitmap );
            var hdc = graphics.GetHdc();

            ApiMethods.SetBkColor( hdc, Win32ApiHelper.ToColorRef(
                (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString( "#FFF0F0F0" ) ) );

            var r = new ACT.Win32Api.RECT
            {
                top = (int)rect.Top,
                left = (int)rect.Left,
                bottom = (int)rect.Bottom,
                right = (int)rect.Right,
            };

            // Both styles go by ref, so each is copied into its own local.
            var lineStyle = this.PolygonLineStyle;
            var fillStyle = this.PolygonFillStyle;
            Global.ActMapIxtador.DrawSamplePolygon( hdc, ref r, ref lineStyle, ref fillStyle );

            graphics.ReleaseHdc( hdc );

            var hbmp = bitmap.GetHbitmap();

            var source = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(
                hbmp,
                IntPtr.Zero,
                Int32Rect.Empty,
                BitmapSizeOptions.FromEmptyOptions() );

            ApiMethods.DeleteObject( hbmp );

            return source;
        }

        #region イベント処理 - Window

        /// <summary>
        /// Renders all four previews once the named image controls exist. The rects equal the
        /// 130x100 bitmap size. The check boxes and path text are filled from Global.Settings, not
        /// from the properties.
        /// </summary>
        private void Window_Loaded( object sender, RoutedEventArgs e )
        {
            this.imageIconSample.Source = this.CreateIconSource(
                new System.Windows.Rect( 0, 0, 130, 100 ) );

            this.imageLabelSample.Source = this.CreateLabelSource(
                new System.Windows.Rect( 0, 0, 130, 100 ) );

            this.imageRouteSample.Source = this.CreateRouteSource(
                new System.Windows.Rect( 0, 0, 130, 100 ) );

            this.imagePolygonSample.Source = this.CreatePolygonSource(
                new System.Windows.Rect( 0, 0, 130, 100 ) );

            this.checkBoxChangeLabelColor.IsChecked =
                Global.Settings.ChangeLabelColor;

            this.checkBoxWorkspaceAutoSave.IsChecked =
                Global.Settings.IsAutoSaveWorkspace;

            this.textBoxAutoSaveWorkspaceFilePath.Text =
                Global.Settings.AutoSaveWorkspaceFilePath;
        }

        /// <summary>
        /// OK handler: validates first, then copies control values into the properties, then sets
        /// DialogResult. A validation failure leaves the properties untouched.
        /// </summary>
        private void Button_Click( object sender, RoutedEventArgs e )
        {
            // 自動保存時はファイルパスが必須
            if( this.checkBoxWorkspaceAutoSave.IsChecked.GetValueOrDefault() &&
                string.IsNullOrWhiteSpace( this.textBoxAutoSaveWorkspaceFilePath.Text ) )
            {
                WpfUtilities.ShowWarningMessage(
                    this,
                    Message.AutoSaveWorkspacePathEmpty,
                    "警告" );
                // Returning without setting DialogResult keeps the dialog open so the user can
                // enter a path.
                return;
            }

            // .Value throws InvalidOperationException if a check box is in the indeterminate
            // (null) state.
            this.ChangeLabelColor = this.checkBoxChangeLabelColor.IsChecked.Value;
            this.IsAutoSaveWorkspace = this.checkBoxWorkspaceAutoSave.IsChecked.Value;
            this.AutoSaveWorkspaceFilePath = this.textBoxAutoSaveWorkspaceFilePath.Text;

            // Setting DialogResult on a window shown with ShowDialog closes it, and ShowDialog
            // then returns true.
            this.DialogResult = true;
        }

        private void Window_Closed( object sender, EventArgs e )
        {
            // Closed fires on both OK and cancel. A null or false result means the datum picked
            // through the bindings is rolled back to the snapshot.
            if( !this.DialogResult.GetValueOrDefault() )
            {
                this.viewModel_.Datum = (int)this.oldDatum_;
            }
        }

        #endregion イベント処理 - Window

        #region イベント処理 - アイコン

        /// <summary>
        /// Edit handlers share one pattern. Copy the style, open the library dialog owned by this
        /// window, and on true store the style, set the Update flag and redraw the preview. Cancel
        /// leaves both the style and the flag unchanged.
        /// </summary>
        private void ButtonEditIcon_Click( object sender, RoutedEventArgs e )
        {
            var style = this.IconStyle;
            // Native handle of this window, used as owner so the library dialog is modal to it.
            var owner = new System.Windows.Interop.WindowInteropHelper( this ).Handle;

            if( Global.ActMapIxtador.ShowIconStyleDialog(
                this.viewModel_.Map,
                owner,
                ref style ) )
            {
                this.IconStyle = style;
                // The flag stays true once set, even if a later edit returns the original style.
                this.UpdateIconStyle = true;

                this.imageIconSample.Source = this.CreateIconSource(
                    new System.Windows.Rect( 0, 0, 130, 100 ) );
            }
        }

        #endregion イベント処理 - アイコン

        #region イベント処理 - ラベル

        private void ButtonEditLabel_Click( object sender, RoutedEventArgs e )
        {
            var style = this.LabelStyle;
            var owner = new System.Windows.Interop.WindowInteropHelper( this ).Handle;

            if( Global.ActMapIxtador.ShowLabelStyleDialog(
                this.viewModel_.Map,
                owner,
                ref style ) )
            {
                this.LabelStyle = style;
                // Marks the label style as edited for the caller; the preview is redrawn from the
                // new LabelStyle.
                this.UpdateLabelStyle = true;

                this.imageLabelSample.Source = this.CreateLabelSource(
                    new System.Windows.Rect( 0, 0, 130, 100 ) );
            }
        }

        #endregion イベント処理 - ラベル

        #region イベント処理 - 折れ線、線、円、半円、矩形の線

        private void ButtonEditRoute_Click( object sender, RoutedEventArgs e )
        {
            var style = this.PolylineStyle;
            var owner = new System.Windows.Interop.WindowInteropHelper( this ).Handle;

            if( Global.ActMapIxtador.ShowPolylineStyleDialog(
                this.viewModel_.Map,
                owner,
                ref style ) )
            {
                this.PolylineStyle = style;
                // Marks the polyline style as edited for the caller; the preview is redrawn from
                // the new PolylineStyle.
                this.UpdatePolylineStyle = true;

                this.imageRouteSample.Source = this.CreateRouteSource(
                    new System.Windows.Rect( 0, 0, 130, 100 ) );
            }
        }

        /// <summary>
        /// Line and fill styles are edited in one dialog and share the single UpdatePolygonStyle
        /// flag.
        /// </summary>
        private void ButtonEditPolygon_Click( object sender, RoutedEventArgs e )
        {
            var lineStyle = this.PolygonLineStyle;
            var fillStyle = this.PolygonFillStyle;
            var owner = new System.Windows.Interop.WindowInteropHelper( this ).Handle;

            if( Global.ActMapIxtador.ShowPolygonStyleDialog(
                this.viewModel_.Map,
                owner,
                ref lineStyle,
                ref fillStyle ) )
            {
                this.PolygonLineStyle = lineStyle;
                this.PolygonFillStyle = fillStyle;
                this.UpdatePolygonStyle = true;

                this.imagePolygonSample.Source = this.CreatePolygonSource(
                    new System.Windows.Rect( 0, 0, 130, 100 ) );
            }
        }

        #endregion イベント処理 - 折れ線、線、円、半円、矩形の線

        #region イベント処理 - 自動保存

        /// <summary>
        /// Lets the user choose the auto-save file. Only the text box is changed here; the property
        /// is updated in Button_Click.
        /// </summary>
        private void ButtonSelectAutoSaveWorkspaceFile_Click(
            object sender,
            RoutedEventArgs e )
        {
            // CheckFileExists is false so a new file name can be chosen, and OverwritePrompt asks
            // before reusing an existing one.
            var sfd = new SafeSaveFileDialog()
            {
                Filter = "ワークスペース(*.dcwork)|*.dcwork",
                FilterIndex = 1,
                Title = "自動保存するファイルを指定してください",
                RestoreDirectory = true,
                CheckFileExists = false,
                CheckPathExists = true,
                OverwritePrompt = true,
                AddExtension = true,
            };

            // This uses IsNullOrEmpty while Button_Click uses IsNullOrWhiteSpace, so
            // whitespace-only text takes the else branch.
            if( string.IsNullOrEmpty( this.textBoxAutoSaveWorkspaceFilePath.Text ) )
            {
                sfd.FileName = string.Empty;
                // GetDirectoryName returns the parent of the Personal folder. For example,
                // C:\Users\x\Documents gives C:\Users\x.
                sfd.InitialDirectory = Path.GetDirectoryName(
                    Environment.GetFolderPath( Environment.SpecialFolder.Personal ) );
            }
            else
            {
                // Splits the current path so the dialog opens in its folder with the name
                // preselected. For example, D:\w\a.dcwork gives the name a.dcwork and the folder
                // D:\w.
                sfd.FileName = Path.GetFileName( this.textBoxAutoSaveWorkspaceFilePath.Text );
                sfd.InitialDirectory = Path.GetDirectoryName( this.textBoxAutoSaveWorkspaceFilePath.Text );
            }

            // A cancelled or closed dialog leaves the existing text as it is.
            if( !sfd.ShowDialog( this ).GetValueOrDefault() )
            {
                return;
            }

            this.textBoxAutoSaveWorkspaceFilePath.Text = sfd.FileName;
        }

        #endregion イベント処理 - 自動保存

        /// <summary>
        /// User-facing message strings used by this window.
        /// </summary>
        private static class Message
        {
            public const string AutoSaveWorkspacePathEmpty = "自動保存するワークスペースファイルが未入力です。";
        }
    }
}
