/*
 * Runs a caller-supplied Action on a background task while a progress window is shown, records how
 * it ended, then closes itself. The worker reports back through the UpdateProgress and
 * ShowMessageBox delegates, each of which queues work on the UI scheduler and blocks until that
 * work is done. Cancelling only raises a flag, which the worker sees as a false return from
 * UpdateProgress. The idling_ event is reset while the action runs, so the Closing handler can
 * refuse to close mid-run. Action must be set before the window loads, and Result and Exception
 * are read after it closes.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

using ACT.Win32Api;

namespace MeltaRio.Views {
    /// <summary>進行ウインドウとその機能を表す クラス</summary>
    public partial class ProgressWindow : Window {
        #region onにイベント
        /// <summary>
        /// Signalled means no action is running. It starts signalled so that closing before Loaded
        /// is allowed, and it is reset in Loaded and set again in the continuation.
        /// </summary>
        private readonly ManualResetEvent idling_ = new ManualResetEvent(true);
        /// <summary>
        /// Captured when the field initialisers run, on the thread that constructs the window.
        /// Every callback queued on it therefore runs on that thread, which must have a
        /// synchronization context or FromCurrentSynchronizationContext throws.
        /// </summary>
        private readonly TaskScheduler uiScheduler = TaskScheduler.FromCurrentSynchronizationContext();
        #endregion

        #region フィールド

        /// <summary>実行する処理を表すオブジェクト</summary>
        private Action action_;

        /// <summary>キャンセルするか否かを示す論理値</summary>
        private bool canceled_;

        /// <summary>ProgressWindowの実行結果</summary>
        private ProgressFormResult result_;

        /// <summary>ProgressWindowの処理におけるException</summary>
        private AggregateException exception_;

        /// <summary>非同期操作のキャンセルを通知するオブジェクト</summary>
        private readonly CancellationTokenSource cancelTokenSource_ =
            new CancellationTokenSource();

        #endregion

        #region メソッド

        /// <summary>コンストラクタ</summary>
        /// <param name="allowCancel">キャンセルするかどうか</param>
        public ProgressWindow(bool allowCancel = true) {
            WpfUtilities.HideWindowIcon(this);
            if (!allowCancel) {
                WpfUtilities.DisableCloseButton(this);
            }

            InitializeComponent();

            // 未処理の Task 例外を処理する
            TaskScheduler.UnobservedTaskException +=
                new EventHandler<UnobservedTaskExceptionEventArgs>(TaskScheduler_UnobservedTaskException);


            // Without cancelling, the Cancel button is collapsed and the close item of the system
            // menu is greyed, but only when GetSystemMenu returns a non-zero menu handle.
            if (!allowCancel) {
                ButtonCancel.Visibility = Visibility.Collapsed;

                // バツボタンを使用不可に
                IntPtr hWnd =
                    new System.Windows.Interop.WindowInteropHelper(this).Handle;

                IntPtr hMenu = ApiMethods.GetSystemMenu(hWnd, false);
                if (hMenu != IntPtr.Zero) {
                    // SC_CLOSE, MF_GRAYED
                    ApiMethods.EnableMenuItem(hMenu, 0xF060u, 0x1u);
                }
            }
        }

        /// <summary>キャンセルフラグを落とす</summary>
        public void CancelCancel() {
            // Clears both the Cancel result recorded by the button or close box and the flag that
            // UpdateProgress reports, so the worker carries on as if no cancel had been asked for.
            this.result_ = ProgressFormResult.None;
            this.canceled_ = false;
        }

        /// <summary>プログレスバーを更新する際のデリゲート</summary>
        public UpdateProgressCallback UpdateProgress {
            get {
                // Exposes UpdateProgressBar as a delegate the worker can call from its own thread;
                // each call blocks the worker until the UI update has run.
                return this.UpdateProgressBar;
            }
        }

        /// <summary>ProgressWindowで実行する処理を表すデリゲート</summary>
        public Action Action {
            get {
                return this.action_;
            }
            set {
                this.action_ = value;
            }
        }

        /// <summary>ProgressWindowの実行結果</summary>
        public ProgressFormResult Result {
            get {
                return this.result_;
            }
        }

        /// <summary>ProgressWindowでの処理の結果Exceptionが発生した場合の情報</summary>
        public AggregateException Exception {
            get {
                // Stays null unless the action faulted; it is set in the Loaded continuation
                // together with a Result of Exception.
                return this.exception_;
            }
        }

        /// <summary>別スレッドからMessageBoxを発生させるデリゲート</summary>
        public ShowMessageBoxCallback ShowMessageBox {
            get {
                // Lets the worker run a dialog on the UI thread and get its answer back
                // synchronously.
                return this.ShowMessageBoxSub;
            }
        }

        /// <summary>プログレスバーを更新する</summary>
        /// <param name="count">登録件数</param>
        /// <param name="currentPos">現在位置</param>
        /// <param name="message">表示メッセージ</param>
        /// <param name="showCancelAlert">キャンセルアラート表示フラグ</param>
        /// <returns>処理結果</returns>
        private bool UpdateProgressBar(int count, int currentPos, string message, bool showCancelAlert) {
            // Wait() blocks the worker until the queued UI work has finished, so the return value
            // below reflects any change to canceled_ made by the confirm dialog.
            Task.Factory.StartNew(() => {
                // A positive count gives a determinate bar with an "n / count" label: count 200
                // and currentPos 50 show "50 / 200" and a quarter-full bar. A count of zero or
                // less switches to an indeterminate bar and hides the label.
                if (count > 0) {
                    // 最大件数を指定している場合
                    this.ProgressBarRecord.IsIndeterminate = false;
                    this.ProgressBarRecord.Minimum = 0;
                    this.ProgressBarRecord.Maximum = count;
                    this.ProgressBarRecord.Value = currentPos;
                    this.labelCount.Visibility = System.Windows.Visibility.Visible;
                    this.labelCount.Content = string.Format("{0} / {1}", currentPos, count);
                    if (this.ButtonCancel.IsVisible) {
                        this.labelCount.HorizontalAlignment = HorizontalAlignment.Left;
                    } else {
                        this.labelCount.HorizontalAlignment = HorizontalAlignment.Center;
                    }
                } else {
                    this.ProgressBarRecord.IsIndeterminate = true;
                    this.labelCount.Visibility = System.Windows.Visibility.Collapsed;
                    this.labelCount.Content = "";
                }
                this.TextBoxMessage.Text = message;

                // The user is asked only when the caller requests the alert and a cancel is
                // pending. Yes leaves canceled_ set. No clears it through CancelCancel.
                if (showCancelAlert && this.canceled_) {
                    if (MessageBox.Show(this, "キャンセルしますか？", "確認",
                        MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) ==
                        System.Windows.MessageBoxResult.Yes) {
                        return; // 処理中止
                    } else {
                        this.CancelCancel();
                    }
                }
            }, this.cancelTokenSource_.Token, TaskCreationOptions.None, this.uiScheduler)
            .Wait();

            // Returns false while a cancel is pending, and true otherwise. When showCancelAlert is
            // false, a pending cancel is reported with no prompt.
            return this.canceled_ == false;
        }

        /// <summary>UIスレッド以外から指定した Func の戻り値（表示結果）を得る</summary>
        /// <param name="showFormFunc">表示処理</param>
        /// <returns>表示結果</returns>
        private MessageBoxResult ShowMessageBoxSub(Func<MessageBoxResult> showFormFunc) {
            // The lambda writes result on the UI thread, and it is read only after Wait() returns,
            // so the worker receives the value that showFormFunc returned.
            MessageBoxResult result = MessageBoxResult.None;
            Task.Factory.StartNew(() => {
                result = showFormFunc();
            },
            this.cancelTokenSource_.Token,
            TaskCreationOptions.None,
            this.uiScheduler)
            .Wait();
            return result;
        }

        /// <summary>ロード時に指定したアクションを実行する</summary>
        /// <param name="sender">イベント発生原のオブジェクト</param>
        /// <param name="e">RoutedEventArgs</param>
        private void ProgressWindow_Loaded(object sender, System.Windows.RoutedEventArgs e) {
            if (this.ButtonCancel.IsEnabled == false) {
                this.Cursor = Cursors.Wait;
            }
            // Marks the action as running before it is started, so from now on any close attempt
            // is caught by the Closing handler.
            this.idling_.Reset();

            // action_ runs on the default scheduler, off the UI thread. The continuation is queued
            // on uiScheduler because it calls Close.
            Task
                .Factory
                .StartNew(action_, this.cancelTokenSource_.Token)
                .ContinueWith((taskRef) => {
                    // A fault overrides any earlier result. Otherwise a Cancel set by the button
                    // or close box is kept, and only a result still at None becomes Success.
                    if (taskRef.IsFaulted) {
                        // エラーあり
                        this.result_ = ProgressFormResult.Exception;
                        this.exception_ = taskRef.Exception;

                    } else if (this.result_ == ProgressFormResult.None) {
                        // エラー無し、実行結果未設定の場合は正常終了と判断
                        this.result_ = ProgressFormResult.Success;
                    }
                    // Set before Close so that the Closing handler sees the action as finished and
                    // lets the window close.
                    this.idling_.Set();

                    this.Close();

                }, this.uiScheduler);
        }

        /// <summary>キャンセルボタンが押下された際の処理</summary>
        /// <param name="sender">イベント発生原のオブジェクト</param>
        /// <param name="e">RoutedEventArgs</param>
        private void ButtonCancel_Click(object sender, RoutedEventArgs e) {
            // Only records the request. The action keeps running until its next UpdateProgress
            // call returns false.
            this.result_ = ProgressFormResult.Cancel;

            this.canceled_ = true;
        }

        /// <summary>クローズイベント</summary>
        /// <param name="sender">イベント発生原のオブジェクト</param>
        /// <param name="e">CancelEventArgs</param>
        private void ProgressWindow_Closing(object sender, CancelEventArgs e) {
            // WaitOne(0) tests the event without blocking. While the action runs, every close is
            // refused. When cancelling is enabled, the attempt also counts as a cancel request,
            // just as the Cancel button does.
            if (this.idling_.WaitOne(0) == false) {// Task_actionが動作中
                if (this.ButtonCancel.IsEnabled == false) {
                    e.Cancel = true;
                } else {
                    this.result_ = ProgressFormResult.Cancel;

                    this.canceled_ = true;
                    e.Cancel = true;
                }
            }
        }

        /// <summary>未処理の非同期例外を受け取る</summary>
        /// <param name="sender">イベント発生原のオブジェクト</param>
        /// <param name="e">UnobservedTaskExceptionEventArgs</param>
        private static void TaskScheduler_UnobservedTaskException(object sender, UnobservedTaskExceptionEventArgs e) {
            // Each inner exception is written out, and then the aggregate is marked as observed.
            foreach (var ex in e.Exception.Flatten().InnerExceptions) {
                System.Console.WriteLine(ex.ToString());
            }
            // Marking the aggregate observed stops the runtime from treating it as unhandled when
            // the task is finalised.
            e.SetObserved();
        }

        #endregion


    }
}
