using System;
using System.Xml.Serialization;
using System.Text.Json.Serialization;
using MeltaRio.AdminService;
using MeltaRio.Models;
using ACT.Utilities;

namespace MeltaRio
{
    /// <summary>
    /// ユーザ情報
    /// </summary>
    public class User
    {
        /// <summary>
        /// ユーザID
        /// </summary>
        private string userID_;

        /// <summary>
        /// パスワード
        /// </summary>
        private string password_;

        /// <summary>
        /// 管理サーバのURL
        /// </summary>
        private string adminUrl_;

        /// <summary>
        /// SSL Mode
        /// </summary>
        private bool sslMode_ = true;

        /// <summary>
        /// 探索サーバの最終利用日
        /// </summary>
        private DateTime lastDCTime_;

        /// <summary>
        /// 地図サーバの最終利用日
        /// </summary>
        private DateTime lastGCTime_;
        /// <summary>
        /// ユーザの道路通行規制情報
        /// </summary>
        private Road road_;
        /// <summary>
        /// ログインの戻り値
        /// </summary>
        private UserInformation4 userInfo_;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public User()
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="userID">ユーザID</param>
        /// <param name="password">パスワード</param>
        /// <param name="adminUrl">管理サーバのURL</param>
        /// <param name="sslMode">SSL Mode</param>
        public User(string userID, string password, string adminUrl, bool sslMode)
        {
            userID_ = userID;
            password_ = password;
            adminUrl_ = adminUrl;
            sslMode_ = sslMode;
        }

        /// <summary>
        /// ユーザ情報(<see cref="Environ"/>)の取得
        /// </summary>
        /// <returns>ユーザ情報(<see cref="Environ"/>)</returns>
        public Environ GetAdminEnviron()
        {
            // The environ carries the password in its UUID field, taken from the in-memory
            // password.
            return new Environ()
            {
                UserID = userID_,
                UUID = password_,
            };
        }

        /// <summary>
        /// 探索サーバの最終利用日を更新
        /// </summary>
        public void UpdateLastDCTime()
        {
            // Local time. The last-use times are not serialized, so they restart on every run.
            lastDCTime_ = DateTime.Now;
        }

        /// <summary>
        /// 地図サーバの最終利用日を更新
        /// </summary>
        public void UpdateLastGCTime()
        {
            lastGCTime_ = DateTime.Now;
        }

        /// <summary>
        /// ユーザID
        /// </summary>
        public string UserID
        {
            get { return userID_; }
            set { userID_ = value; }
        }

        /// <summary>
        /// パスワード
        /// </summary>
        public string Password
        {
            get { return password_; }
            set { password_ = value; }
        }

        /// <summary>
        /// 管理サーバのURL
        /// </summary>
        public string AdminUrl
        {
            get
            {
                // The protocol is switched by the current SslMode on both read and write, so
                // changing SslMode after the URL has been set also changes the URL that is
                // returned.
                return adminUrl_.ChangeProtocol(sslMode_);
            }
            set
            {
                // Setting null here throws, whatever ChangeProtocol does with it.
                adminUrl_ = value.ChangeProtocol(sslMode_);
            }
        }

        /// <summary>
        /// SSL Mode
        /// </summary>
        public bool SslMode
        {
            // The XML and JSON serializers may set AdminUrl before SslMode, and the getter
            // switches the protocol again on read.
            get { return sslMode_; }
            set { sslMode_ = value; }
        }

        /// <summary>
        /// 探索サーバの最終利用日
        /// </summary>
        [XmlIgnore]
        [JsonIgnore]
        public DateTime LastDCTime
        {
            get { return lastDCTime_; }
        }

        /// <summary>
        /// 地図サーバの最終利用日
        /// </summary>
        [XmlIgnore]
        [JsonIgnore]
        public DateTime LastGCTime
        {
            get { return lastGCTime_; }
        }
        /// <summary>
        /// ユーザの道路通行規制情報
        /// </summary>
        public Road Road
        {
            get { return road_; }
            set { road_ = value; }
        }
        /// <summary>
        /// ログインの戻り値
        /// </summary>
        [XmlIgnore]
        [JsonIgnore]
        public UserInformation4 UserInfo
        {
            get { return userInfo_; }
            set { userInfo_ = value; }
        }
    }
}
