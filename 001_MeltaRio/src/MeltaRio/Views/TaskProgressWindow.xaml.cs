/*
 * Runs a caller-supplied Action on a background task while this modal window shows progress, and
 * reports how the run ended through Result and Exception. The worker reaches the window through
 * the UpdateProgress and ShowMessageBox delegates and through EnableCancel and EnableExit. Each of
 * these queues its work on the UI scheduler and blocks until that work finishes. The Cancel and
 * Exit buttons and the window's close box only set flags, and the worker learns of them when
 * UpdateProgressBar returns false. idling_ is reset when the task starts and set when it ends, and
 * closing is refused in between.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

namespace MeltaRio.Views
{
    /// <summary>
    /// タスク進捗ウィンドウ
    /// </summary>
    public partial class TaskProgressWindow : Window
    {
        private readonly CancellationTokenSource cancelTokenSource_ = new CancellationTokenSource();
        /// <summary>
        /// Starts signalled. Loaded resets it before starting the task, and the continuation sets
        /// it again before closing, so Closing can tell whether the task is still running.
        /// </summary>
        private readonly ManualResetEvent idling_ = new ManualResetEvent(true);
        /// <summary>
        /// Captured in the field initializer, so the window must be constructed on a thread with a
        /// synchronization context, normally the WPF UI thread; FromCurrentSynchronizationContext
        /// throws otherwise.
        /// </summary>
        private readonly TaskScheduler uiScheduler = TaskScheduler.FromCurrentSynchronizationContext();

        private Action action_ = null;
        /// <summary>
        /// Set by the Cancel and Exit buttons and by a refused close, and cleared by CancelCancel.
        /// UpdateProgressBar returns its negation to the worker.
        /// </summary>
        private bool canceled_ = false;
        /// <summary>
        /// Stays None until a button, a refused close or the continuation changes it. The
        /// continuation turns None into Success but keeps Cancel or Exit.
        /// </summary>
        private TaskProgressFormResult result_ = TaskProgressFormResult.None;
        private AggregateException exception_ = null;

        public TaskProgressWindow()
        {
            WpfUtilities.HideWindowIcon(this);
            this.InitializeComponent();
            // The handler is static, so this subscription to the static event holds no reference
            // to the window.
            TaskScheduler.UnobservedTaskException += new EventHandler<UnobservedTaskExceptionEventArgs>(TaskScheduler_UnobservedTaskException);
        }

        /// <summary>
        /// Withdraws a pending cancel or exit request, so the next UpdateProgressBar call returns
        /// true again.
        /// </summary>
        public void CancelCancel()
        {
            this.result_ = TaskProgressFormResult.None;
            this.canceled_ = false;
        }

        public void EnableCancel(bool enable)
        {
            // Wait blocks the calling thread until the UI thread has applied the change.
            Task.Factory.StartNew(
                () =>
                {
                    this.ButtonCancel.IsEnabled = enable;
                },
                this.cancelTokenSource_.Token,
                TaskCreationOptions.None,
                this.uiScheduler).Wait();
        }

        public void EnableExit(bool enable)
        {
            Task.Factory.StartNew(
                () =>
                {
                    this.ButtonExit.IsEnabled = enable;
                },
                this.cancelTokenSource_.Token,
                TaskCreationOptions.None,
                this.uiScheduler).Wait();
        }

        public UpdateTaskProgressCallback UpdateProgress
        {
            get { return new UpdateTaskProgressCallback(this.UpdateProgressBar); }
        }

        public Action Action
        {
            get { return this.action_; }
            set { this.action_ = value; }
        }

        public TaskProgressFormResult Result
        {
            get { return this.result_; }
        }

        public AggregateException Exception
        {
            get { return this.exception_; }
        }

        public ShowMessageBoxCallback ShowMessageBox
        {
            get { return new ShowMessageBoxCallback(this.ShowMessageBoxSub); }
        }

        /// <summary>
        /// Returns true to let the worker continue, and false while a cancel or exit request
        /// stands.
        /// </summary>
        private bool UpdateProgressBar(int count, int currentPos, string message, string restTime, bool showCancelAlert)
        {
            Task.Factory.StartNew(
                () =>
                {
                    // A positive count gives a determinate bar: count 10 and currentPos 3 fill 3
                    // of 10 and show 3 / 10. A zero or negative count switches to an indeterminate
                    // bar and hides the counter.
                    if (count > 0)
                    {
                        this.ProgressBarRecord.IsIndeterminate = false;
                        this.ProgressBarRecord.Minimum = 0;
                        this.ProgressBarRecord.Maximum = count;
                        this.ProgressBarRecord.Value = currentPos;
                        this.labelCount.Visibility = Visibility.Visible;
                        this.labelCount.Content = string.Format("{0} / {1}", currentPos, count);

                        // The counter moves to the left when the Cancel button is visible, and is
                        // centred otherwise.
                        if (this.ButtonCancel.IsVisible)
                        {
                            this.labelCount.HorizontalAlignment = HorizontalAlignment.Left;
                        }
                        else
                        {
                            this.labelCount.HorizontalAlignment = HorizontalAlignment.Center;
                        }
                    }
                    else
                    {
                        this.ProgressBarRecord.IsIndeterminate = true;
                        this.labelCount.Visibility = Visibility.Collapsed;
                        this.labelCount.Content = "";
                    }

                    this.TextBoxMessage.Text = message;
                    this.labelRestTime.Content = restTime;

                    // The confirmation is asked only when the caller passes showCancelAlert;
                    // without it, a pending request is returned as false without asking.
                    if (showCancelAlert && this.canceled_)
                    {
                        MessageBoxResult resut;
                        if (this.result_ == TaskProgressFormResult.Cancel)
                        {
                            resut = MessageBox.Show(
                                this,
                                "キャンセルしますか？",
                                "確認",
                                MessageBoxButton.YesNo,
                                MessageBoxImage.Question,
                                MessageBoxResult.No);
                        }
                        else
                        {
                            resut = MessageBox.Show(
                                this,
                                "アプリケーションを終了しますか？" + Environment.NewLine
                                    + "アプリケーション終了後も距離計算サーバで計算は続けられ、" + Environment.NewLine
                                    + "次回起動時に計算を再開できます。",
                                "確認",
                                MessageBoxButton.YesNo,
                                MessageBoxImage.Question,
                                MessageBoxResult.No);
                        }

                        // Yes leaves the lambda with canceled_ still true, so the method returns
                        // false. No withdraws the request through CancelCancel, so the method
                        // returns true.
                        if (resut == MessageBoxResult.Yes)
                        {
                            return;
                        }

                        this.CancelCancel();
                    }
                },
                this.cancelTokenSource_.Token,
                TaskCreationOptions.None,
                this.uiScheduler).Wait();

            return !this.canceled_;
        }

        /// <summary>
        /// Runs the caller's dialog function on the UI thread and hands its result back to the
        /// waiting worker.
        /// </summary>
        private MessageBoxResult ShowMessageBoxSub(Func<MessageBoxResult> showFormFunc)
        {
            MessageBoxResult result = System.Windows.MessageBoxResult.None;
            Task.Factory.StartNew(
                () =>
                {
                    result = showFormFunc.Invoke();
                },
                this.cancelTokenSource_.Token,
                TaskCreationOptions.None,
                this.uiScheduler).Wait();
            return result;
        }

        private void TaskProgressWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // マウスカーソル制御
            if (!this.ButtonCancel.IsEnabled)
            {
                // The wait cursor is shown only when the Cancel button starts out disabled.
                this.Cursor = System.Windows.Input.Cursors.Wait;
            }

            this.idling_.Reset();
            
            // StartNew throws if Action was never set. The continuation runs on the UI scheduler,
            // so it can touch the window and call Close.
            Task.Factory.StartNew(this.action_, this.cancelTokenSource_.Token).ContinueWith((Task taskRef) =>
            {
                // A faulted task takes precedence over a pending cancel or exit; otherwise a
                // request already stored in result_ is kept.
                if (taskRef.IsFaulted)
                {
                    this.result_ = TaskProgressFormResult.Exception;
                    this.exception_ = taskRef.Exception;
                }
                else if (this.result_ == TaskProgressFormResult.None)
                {
                    this.result_ = TaskProgressFormResult.Success;
                }
                
                // Signalled before Close so that TaskProgressWindow_Closing lets this close go
                // through.
                this.idling_.Set();
                this.Close();
             },
             this.uiScheduler);
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            this.result_ = TaskProgressFormResult.Cancel;
            this.canceled_ = true;
        }

        private void ButtonExit_Click(object sender, RoutedEventArgs e)
        {
            this.result_ = TaskProgressFormResult.Exit;
            this.canceled_ = true;
        }

        private void TaskProgressWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // WaitOne(0) polls without blocking and is false while the task runs. In that case the
            // close attempt becomes a cancel request and the window stays open until the task
            // ends.
            if (!this.idling_.WaitOne(0))
            {
                this.result_ = TaskProgressFormResult.Cancel;
                this.canceled_ = true;
                e.Cancel = true;
            }
        }

        /// <summary>
        /// UnobservedTaskException event of the TaskScheduler.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// UnobservedTaskExceptionEventArgs e.
        /// </param>
        private static void TaskScheduler_UnobservedTaskException(object sender, UnobservedTaskExceptionEventArgs e)
        {
            // Flatten unwraps nested AggregateExceptions so that each inner exception is written
            // separately.
            foreach (var ex in e.Exception.Flatten().InnerExceptions)
            {
                Console.WriteLine(ex.ToString());
            }

            // The details have been written to the console; the exception is marked as observed.
            e.SetObserved();
        }
    }
}
