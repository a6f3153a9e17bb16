/*
 * Converts a user's account limits into display strings for an information screen. The constructor
 * reads the User once and formats each number, mapping -1 to the unlimited text and, for
 * intervals, 0 to the continuous text; the properties only hold and announce the results.
 */
namespace MeltaRio.ViewModels
{
	class UserInformationViewModel : ViewModelBase
	{
		private string	userId_;			// 利用ユーザーID
		private string	adminUrl_;			// 管理者連絡先情報
		private string	memberKind_;		// 訪問者区分
		private string	expiryDate_;		// 有効期限
		private string	maxConnection_;		// 限界通信量
		private string	calcInterval_;		// 計算要求間隔制限
		private string	calcRouteMaxLocs_;	// 計算最大地点数
		private string	calcOptRouteMaxLocs_; // 最適計算最大地点数
		private string	calcAreaMaxTime_;	// 範囲探索最大所要時間
		private string	calcAreaMaxDist_;	// 範囲探索最大移動距離
		private string	calcAreaMaxLocs_;	// 範囲探索最大訪問数
		private string	calcOptPointMaxLocs_;// 最適配置計算最大地点数
		private string	geoMaxAddressLevel_; // 逆ジオコーダ最大検索範囲
		private string	geoInterval_;		// 逆ジオコーダ要求間隔制限
		private string	geoEnumInterval_;	// 逆ジオコーディング要求間隔制限
		private string	geoMaxLocs_;		// 逆ジオコーダ最大地点数
		private string	trialRest_;			// 残存計算回数

		/// <summary>
		/// Shared texts for the two special values: -1 for unlimited counts and 0 for intervals.
		/// </summary>
		const string Unlimited = "無制限";
		const string Continuation = "連続";
		const string Disable = "計算できません";

		public UserInformationViewModel( User user )
		{
			this.UserId = user.UserID;
			this.AdminUrl = user.AdminUrl;
			this.MemberKind = user.UserInfo.MemberKind;
			this.ExpiryDate = user.UserInfo.ExpiryDate;
			// Shown as the plain number, with no unit and no special value.
			this.MaxConnection = user.UserInfo.MaxConnection.ToString();

			if( user.UserInfo.CalcInterval == 0 )
			{
				this.CalcInterval = Continuation;
			}
			else
			{
				this.CalcInterval = user.UserInfo.CalcInterval.ToString() + " 秒";
			}

			if( user.UserInfo.CalcRouteMaxLocs == -1 )
			{
				this.CalcRouteMaxLocs = Unlimited;
			}
			else
			{
				this.CalcRouteMaxLocs = user.UserInfo.CalcRouteMaxLocs.ToString() + " 地点";
			}

			if( user.UserInfo.CalcOptRouteMaxLocs == -1 )
			{
				this.CalcOptRouteMaxLocs = Unlimited;
			}
			else
			{
				this.CalcOptRouteMaxLocs = user.UserInfo.CalcOptRouteMaxLocs.ToString() + " 地点";
			}

			if( user.UserInfo.CalcAreaMaxTime == -1)
			{
				this.CalcAreaMaxTime = Unlimited;
			}
			else
			{
				// The stored time is divided by 600 to give minutes, e.g. 18000 shows as 30
				// followed by the minutes unit.
				this.CalcAreaMaxTime = ( user.UserInfo.CalcAreaMaxTime / 600 ).ToString() + " 分";
			}

			if( user.UserInfo.CalcAreaMaxDist == -1 )
			{
				this.CalcAreaMaxDist = Unlimited;
			}
			else
			{
				// The stored distance is divided by 1000 to give kilometres, e.g. 25000 shows as
				// 25 km.
				this.CalcAreaMaxDist = ( user.UserInfo.CalcAreaMaxDist / 1000 ).ToString() + " km";
			}

			if( user.UserInfo.CalcAreaMaxLocs == -1 )
			{
				this.CalcAreaMaxLocs = Unlimited;
			}
			else
			{
				this.CalcAreaMaxLocs = user.UserInfo.CalcAreaMaxLocs.ToString() + " 地点";
			}

			// Unlike the other counts, 0 here has its own text saying the calculation cannot be
			// run.
			if( user.UserInfo.CalcOptPntMaxLocs == -1 )
			{
				this.CalcOptPointMaxLocs = Unlimited;
			}
			else if( user.UserInfo.CalcOptPntMaxLocs == 0 )
			{
				this.CalcOptPointMaxLocs = Disable;
			}
			else
			{
				this.CalcOptPointMaxLocs = user.UserInfo.CalcOptPntMaxLocs.ToString() + " 地点";
			}

			// Only the levels 0, 1, 2, 8, 16 and 32 have names; any other value shows the unknown
			// text.
			switch( user.UserInfo.GeoMaxAddressLevel )
			{
				case 0:
					this.GeoMaxAddressLevel = "なし";
					break;
				case 1:
					this.GeoMaxAddressLevel = "都道府県";
					break;
				case 2:
					this.GeoMaxAddressLevel = "市区町村";
					break;
				case 8:
					this.GeoMaxAddressLevel = "大字・丁目";
					break;
				case 16:
					this.GeoMaxAddressLevel = "街区";
					break;
				case 32:
					this.GeoMaxAddressLevel = "号";
					break;
				default:
					this.GeoMaxAddressLevel = "不明";
					break;
			}

			if( user.UserInfo.GeoInterval == 0 )
			{
				this.GeoInterval = Continuation;
			}
			else
			{
				this.GeoInterval = user.UserInfo.GeoInterval.ToString() + " 秒";
			}

			if( user.UserInfo.GeoEnumInterval == 0 )
			{
				this.GeoEnumInterval = Continuation;
			}
			else
			{
				this.GeoEnumInterval = user.UserInfo.GeoEnumInterval.ToString() + " 秒";
			}

			if( user.UserInfo.GeoMaxLocs == -1)
			{
				this.GeoMaxLocs = Unlimited;
			}
			else
			{
				this.GeoMaxLocs = user.UserInfo.GeoMaxLocs.ToString() + " 地点";
			}

			// With no call limit (-1) the notice is null; otherwise it shows the remaining count,
			// e.g. a limit of 100 with 30 used gives 70.
			if( user.UserInfo.MaxCalcCount == -1 )
			{
				this.TrialRest = null;
			}
			else
			{
				this.TrialRest = "※ 残存計算回数は、" + ( user.UserInfo.MaxCalcCount - user.UserInfo.CalcCount ).ToString() + " 回です。";
			}
		}

		public string UserId
		{
			get
			{
				return this.userId_;
			}
			set
			{
				this.userId_ = value;
				this.NotifyPropertyChanged( "UserId" );
			}
		}

		public string AdminUrl
		{
			get
			{
				return this.adminUrl_;
			}
			set
			{
				this.adminUrl_ = value;
				this.NotifyPropertyChanged( "AdminUrl" );
			}
		}

		public string MemberKind
		{
			get
			{
				return this.memberKind_;
			}
			set
			{
				this.memberKind_ = value;
				this.NotifyPropertyChanged( "MemberKind" );
			}
		}

		public string ExpiryDate
		{
			get
			{
				return this.expiryDate_;
			}
			set
			{
				this.expiryDate_ = value;
				this.NotifyPropertyChanged( "ExpiryDate" );
			}
		}

		public string MaxConnection
		{
			get
			{
				return this.maxConnection_;
			}
			set
			{
				this.maxConnection_ = value;
				this.NotifyPropertyChanged( "MaxConnection" );
			}
		}

		public string CalcInterval
		{
			get
			{
				return this.calcInterval_;
			}
			set
			{
				this.calcInterval_ = value;
				this.NotifyPropertyChanged( "CalcInterval" );
			}
		}

		public string CalcRouteMaxLocs
		{
			get
			{
				return this.calcRouteMaxLocs_;
			}
			set
			{
				this.calcRouteMaxLocs_ = value;
				this.NotifyPropertyChanged( "CalcRouteMaxLocs" );
			}
		}

		public string CalcOptRouteMaxLocs
		{
			get
			{
				return this.calcOptRouteMaxLocs_;
			}
			set
			{
				this.calcOptRouteMaxLocs_ = value;
				this.NotifyPropertyChanged( "CalcOptRouteMaxLocs" );
			}
		}

		public string CalcAreaMaxTime
		{
			get
			{
				return this.calcAreaMaxTime_;
			}
			set
			{
				this.calcAreaMaxTime_ = value;
				this.NotifyPropertyChanged( "CalcAreaMaxTime" );
			}
		}

		public string CalcAreaMaxDist
		{
			get
			{
				return this.calcAreaMaxDist_;
			}
			set
			{
				this.calcAreaMaxDist_ = value;
				this.NotifyPropertyChanged( "CalcAreaMaxDist" );
			}
		}

		public string CalcAreaMaxLocs
		{
			get
			{
				return this.calcAreaMaxLocs_;
			}
			set
			{
				this.calcAreaMaxLocs_ = value;
				this.NotifyPropertyChanged( "CalcAreaMaxLocs" );
			}
		}

		public string CalcOptPointMaxLocs
		{
			get
			{
				return this.calcOptPointMaxLocs_;
			}
			set
			{
				this.calcOptPointMaxLocs_ = value;
				this.NotifyPropertyChanged( "CalcOptPointMaxLocs" );
			}
		}

		public string GeoMaxAddressLevel
		{
			get
			{
				return this.geoMaxAddressLevel_;
			}
			set
			{
				this.geoMaxAddressLevel_ = value;
				this.NotifyPropertyChanged( "GeoMaxAddressLevel" );
			}
		}

		public string GeoInterval
		{
			get
			{
				return this.geoInterval_;
			}
			set
			{
				this.geoInterval_ = value;
				this.NotifyPropertyChanged( "GeoInterval" );
			}
		}

		public string GeoEnumInterval
		{
			get
			{
				return this.geoEnumInterval_;
			}
			set
			{
				this.geoEnumInterval_ = value;
				this.NotifyPropertyChanged( "GeoEnumInterval" );
			}
		}

		public string GeoMaxLocs
		{
			get
			{
				return this.geoMaxLocs_;
			}
			set
			{
				this.geoMaxLocs_ = value;
				this.NotifyPropertyChanged( "GeoMaxLocs" );
			}
		}

		public string TrialRest
		{
			get
			{
				return this.trialRest_;
			}
			set
			{
				this.trialRest_ = value;
				this.NotifyPropertyChanged( "TrialRest" );
			}
		}
	}
}
