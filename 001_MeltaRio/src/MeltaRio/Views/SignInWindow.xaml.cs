using System.Collections.Generic;
using System.Linq;
using System.Windows;
using MeltaRio.AdminService;
using MeltaRio.Models;

namespace MeltaRio.Views
{
    /// <summary>
    /// サインインウィンドウ
    /// </summary>
    internal partial class SignInWindow : Window
    {
        /// <summary>
        /// サインインウィンドウ コンストラクタ
        /// </summary>
        public SignInWindow()
        {
            WpfUtilities.HideWindowIcon(this);
            this.InitializeComponent();

            // The fields start from the saved settings.
            var user = Global.Settings.User;
            var proxy = Global.Settings.Proxy;
            this.textBoxUserId.Text = user.UserID;
            this.passwordBoxPassword.Password = user.Password;
            this.textBoxAdminUrl.Text = user.AdminUrl;
            this.checkBoxSslMode.IsChecked = user.SslMode;
            this.checkBoxUseProxy.IsChecked = proxy.UseProxy;
            this.radioProxyDefault.IsChecked = proxy.UseDefault;
            this.radioProxyUser.IsChecked = !proxy.UseDefault;
            this.textBoxProxyHost.Text = proxy.Host;
            this.upDownProxyPort.Value = proxy.Port;
            this.textBoxProxyUserId.Text = proxy.UserId;
            this.passwordBoxProxyPassword.Password = proxy.Password;
        }

        /// <summary>
        /// 次へボタンクリックイベントハンドラ
        /// </summary>
        /// <param name="sender"> sender</param>
        /// <param name="e"> RoutedEventArgs </param>
        private void ButtonNext_Click(object sender, RoutedEventArgs e)
        {
            // The entries are tried on their own objects; the settings change only on OK.
            var user = new User(this.textBoxUserId.Text, this.passwordBoxPassword.Password, this.textBoxAdminUrl.Text, this.checkBoxSslMode.IsChecked == true);
            var proxy = new Proxy(this.checkBoxUseProxy.IsChecked == true, this.radioProxyDefault.IsChecked == true,
                                  this.textBoxProxyHost.Text, this.upDownProxyPort.Value, this.textBoxProxyUserId.Text, this.passwordBoxProxyPassword.Password);

            UserInformation4 userInfo;
            string message;
            if (!Service.GetUserInformation(user, proxy, out userInfo, out message))
            {
                // Service gives no message when both the user ID and the password are empty.
                WpfUtilities.ShowErrorMessage(this, message ?? Message.InputUserIdPassword, Caption.SignIn);
                return;
            }

            List<NWInfo> nwInfos;
            if (!Service.GetNwInfos(user, proxy, out nwInfos, out message))
            {
                WpfUtilities.ShowErrorMessage(this, message, Caption.SignIn);
                return;
            }

            // Back, like a close, returns to this window.
            var roadSelectWindow = new RoadSelectWindow(nwInfos.Select(x => new Road(x)).ToList(), Global.Settings.User.Road) { Owner = this };
            if (!roadSelectWindow.ShowDialog().GetValueOrDefault())
            {
                return;
            }

            // SslMode goes first, because the AdminUrl setter changes the protocol by it.
            Global.Settings.User.UserID = user.UserID;
            Global.Settings.User.Password = user.Password;
            Global.Settings.User.SslMode = user.SslMode;
            Global.Settings.User.AdminUrl = user.AdminUrl;
            Global.Settings.User.UserInfo = userInfo;
            Global.Settings.User.Road = roadSelectWindow.SelectedRoad;
            Global.Settings.Proxy = proxy;
            Global.Settings.Save(Global.SettingsFilePath);
            this.DialogResult = true;
        }

        /// <summary>
        /// 情報メッセージで使用する定数の定義
        /// </summary>
        private static class Message
        {
            public const string InputUserIdPassword = "ユーザIDとパスワードを入力してください。";
        }

        /// <summary>
        /// キャプションで使用する定数の定義
        /// </summary>
        private static class Caption
        {
            public const string SignIn = "サインイン";
        }
    }
}
