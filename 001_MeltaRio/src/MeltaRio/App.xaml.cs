using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Threading;

using ACT.ActMapIxtador;
using MeltaRio.Views;
using ACT.Utilities;
using ACT.Win32Api;

namespace MeltaRio
{
    /// <summary>
    /// App.xaml の相互作用ロジック
    /// </summary>
    public partial class App : Application
    {
        private static class Message
        {
            public const string AnotherClientLoadFailed = "既に起動しているACT距離計算クライアントでファイルを読み込めませんでした。\r\n" +
                                                          "起動中や計算処理中などファイルを読み込めない状態です。";

            public const string ExistOther = "距離計算クライアントは既に起動しています。";

            public static readonly string UnhandledException = $"予期しないエラーが発生しました。{Environment.NewLine}" +
                                                               $"アプリケーションを終了します。";

            public static readonly string CreateCacheFolderFailed = $"地図用キャッシュフォルダの作成に失敗しました。{Environment.NewLine}" +
                                                                    $"アプリケーションを終了します。";

            public const string LoadFrd40Failed = "FRD40ライブラリのロードに失敗しました。";
        }

        private static class Caption
        {
            public const string StartUp = "起動";
            public const string Error = "エラー";
        }

        private static class Log
        {
            public const string UnhandledException = "未処理の例外を捕捉しました。";
            public const string Exist = "距離計算クライアントは既に起動しています。";
            public const string CreateCacheFolderFailed = "地図用キャッシュフォルダの作成に失敗しました。";
            public const string LoadFrd40Failed = "FRD40ライブラリのロードに失敗しました。";
            public const string OnStartupException = "OnStartupExceptionで例外が発生しました。";
            public const string OnExitException = "OnExitで例外が発生しました。";
            public const string SendArgsError = "起動引数の送信時に例外が発生しました。";
            public const string ReceiveArgsError = "起動引数の受信時に例外が発生しました。";
            public const string SignInCanceled = "サインインされなかったため終了します。";
        }

        private IntPtr token_;

        private Mutex mutex_;

        private NamedPipeMessenger messenger_;

        private const string PipeName = "DcwsClientIxtador.Args";

        protected override void OnStartup(StartupEventArgs e)
        {
            try
            {
                Global.StartUpPath = Path.GetDirectoryName(Environment.GetCommandLineArgs()[0]);
                Global.DocPath = Path.Combine(Global.StartUpPath, "Doc");
                Global.SamplePath = Path.Combine(Global.StartUpPath, "Sample");
                Global.LocalApplicationDataPath = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Sample Vendor,Inc"), "DCWSClientIXTADOR");
                Directory.CreateDirectory(Global.LocalApplicationDataPath);
                Global.Args = e.Args.ToList();

                Logger.Initialize(null, Path.Combine(Global.LocalApplicationDataPath, "Log"), false, 10, -1);
                AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

                // 設定ファイルのロード
                LoadSettings();

                // 多重起動チェック
                if (!CreateDuplicationMutex())
                {
                    ExitForDuplication(e);

                    Shutdown();

                    return;
                }

                // GDI+の起動
                GdiplusStartupInput gdiplusStartupInput = new GdiplusStartupInput
                {
                    GdiplusVersion = 1
                };
                GdiplusStartupOutput gdiplusStartupOutput = default(GdiplusStartupOutput);

                ApiMethods.GdiplusStartup(ref token_, ref gdiplusStartupInput, ref gdiplusStartupOutput);

                // 地図用キャッシュフォルダの作成
                try
                {
                    Global.CachePath = Path.Combine(Global.LocalApplicationDataPath, "Cache");
                    Directory.CreateDirectory(Global.CachePath);
                }
                catch (Exception ex)
                {
                    Logger.Write(LogEntryType.Error, 1005, Log.CreateCacheFolderFailed, ex);
                    WpfUtilities.ShowErrorMessage(null, Message.CreateCacheFolderFailed, Caption.Error);
                    Shutdown();
                    return;
                }

                // 地図ライブラリのロード
                var loaded = false;
                try
                {
                    Global.ActMapIxtador = new ActMapIxtadorLibrary(Global.StartUpPath);
                    loaded = Global.ActMapIxtador.InitializeLib();
                }
                catch (Exception ex)
                {
                    Logger.Write(LogEntryType.Error, 1006, Log.LoadFrd40Failed, ex);
                }
                if (!loaded)
                {
                    WpfUtilities.ShowErrorMessage(null, Message.LoadFrd40Failed, Caption.Error);
                    Shutdown();
                    return;
                }
                Global.ItrfObj = Global.ActMapIxtador.CreateItrfObject();

                // サインイン（利用情報の取得）。閉じられたか拒否されたときは設定も作業状態も保存せずに終了する
                // ダイアログが閉じてもアプリケーションが終了しないよう、メインウィンドウを表示するまで明示的な終了にする
                ShutdownMode = ShutdownMode.OnExplicitShutdown;
                if (new SignInWindow { WindowStartupLocation = WindowStartupLocation.CenterScreen, ShowInTaskbar = true }.ShowDialog() != true)
                {
                    Logger.Write(LogEntryType.Warning, 1002, Log.SignInCanceled);
                    Shutdown();
                    return;
                }

                base.OnStartup(e);
                MainWindow mainWindow = new MainWindow();
                this.MainWindow = mainWindow;
                ShutdownMode = ShutdownMode.OnLastWindowClose;
                mainWindow.Show();

                // 後から起動されたクライアントの起動引数を受け取り、読み込める状態ならファイルを開く
                messenger_ = new NamedPipeMessenger(PipeName);
                messenger_.StartPipeServer(
                    args => Dispatcher.Invoke(() => mainWindow.AllowDrop && mainWindow.OpenFile(args)),
                    ex => Logger.Write(LogEntryType.Error, 1007, Log.ReceiveArgsError, ex));
            }
            catch (Exception ex)
            {
                Logger.Write(LogEntryType.Error, 1003, Log.OnStartupException, ex);
#if DEBUG
                Debugger.Break();
#endif
                WpfUtilities.ShowErrorMessage(null, Message.UnhandledException, Caption.Error);
                Shutdown(1);
            }
        }

        protected override void OnExit(ExitEventArgs e)
        {
            try
            {
                if (Global.ActMapIxtador != null)
                {
                    Global.ActMapIxtador.FinalizeLib();

                    if (Global.ItrfObj != IntPtr.Zero)
                    {
                        Global.ActMapIxtador.DeleteItrfObject(Global.ItrfObj);
                        Global.ItrfObj = IntPtr.Zero;
                    }

                    Global.ActMapIxtador.Dispose();
                    Global.ActMapIxtador = null;
                }

                messenger_?.Dispose();

                ApiMethods.GdiplusShutdown(token_);

                if (mutex_ != null)
                {
                    mutex_.ReleaseMutex();
                    mutex_.Close();
                }
            }
            catch (Exception ex)
            {
                Logger.Write(LogEntryType.Error, 1004, Log.OnExitException, ex);
#if DEBUG
                Debugger.Break();
#endif
            }

            AppDomain.CurrentDomain.UnhandledException -= CurrentDomain_UnhandledException;

            base.OnExit(e);
        }

        protected override void OnSessionEnding(System.Windows.SessionEndingCancelEventArgs e)
        {
            base.OnSessionEnding(e);
        }

        private void Application_DispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            WpfUtilities.ShowErrorMessage(null, Message.UnhandledException, Caption.Error);
            e.Handled = true;

            Logger.Write(LogEntryType.Error, 1000, Log.UnhandledException, e.Exception);
#if DEBUG
            Debugger.Break();
#endif
            Shutdown(1);
        }

        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            WpfUtilities.ShowErrorMessage(null, Message.UnhandledException, Caption.Error);

            Logger.Write(LogEntryType.Error, 1000, Log.UnhandledException, e.ExceptionObject as Exception);
#if DEBUG
            Debugger.Break();
#endif
            Shutdown(1);
        }

        private void LoadSettings()
        {
            Global.SettingsFilePath = Path.Combine(Global.LocalApplicationDataPath, "Settings.json");
            var oldXmlPath = Path.Combine(Global.LocalApplicationDataPath, "Settings.xml");
            if (File.Exists(Path.Combine(Global.SettingsFilePath)))
            {
                Global.Settings = Settings.LoadJson(Global.SettingsFilePath);
                return;
            }

            if (File.Exists(oldXmlPath))
            {
                Global.Settings = Settings.LoadXml(oldXmlPath);
                return;
            }

            Global.Settings = Settings.LoadJson(Global.SettingsFilePath);
        }

        private bool CreateDuplicationMutex()
        {
            var result = true;
            try
            {
                this.mutex_ = new Mutex(false, @"Global\DcwsClientIxtador.exe");
                if (!this.mutex_.WaitOne(0))
                {
                    result = false;
                }
            }
            catch
            {
                result = false;
            }

            return result;
        }

        private void ExitForDuplication(StartupEventArgs a)
        {
            try
            {
                // ファイルの指定があれば起動中のクライアントに渡す
                if (a.Args.Length > 0)
                {
                    using (var messenger = new NamedPipeMessenger(PipeName))
                    {
                        if (!messenger.SendArgs(a.Args[0], ex => Logger.Write(LogEntryType.Error, 1008, Log.SendArgsError, ex)))
                        {
                            WpfUtilities.ShowWarningMessage(null, Message.AnotherClientLoadFailed, Caption.StartUp);
                        }
                    }
                }
                else
                {
                    WpfUtilities.ShowWarningMessage(
                        null,
                        @"距離計算クライアントは既に起動しています。",
                        @"起動");
                }

                this.mutex_.Close();
                this.mutex_ = null;

                Logger.Write(
                    LogEntryType.Warning,
                    1001,
                    @"距離計算クライアントは既に起動しています。");
            }
            catch (Exception ex)
            {
                Logger.Write(LogEntryType.Error, 1003, Log.OnStartupException, ex);
#if DEBUG
                Debugger.Break();
#endif
            }

            this.Shutdown();
        }
    }
}
