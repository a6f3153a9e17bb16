/*
 * Holds one road network entry built from either an AdminService or a DcService NWInfo, and
 * converts back to the AdminService form only. Assigning NetworkId recomputes the transport-mode
 * flags from hex characters of the id's string form. It also picks a tooltip from a table keyed by
 * the id's first eight characters, falling back to Note. The flags and tooltip are skipped by XML
 * and JSON serialization and are rebuilt whenever the NetworkId setter runs, including when a
 * deserializer assigns it.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Text.Json.Serialization;

namespace MeltaRio.Models
{
	using AdminNwInfo = AdminService.NWInfo;
	using DcNwInfo = DcService.NWInfo;

	/// <summary>
	/// 道路ネットワークを表すクラスです。
	/// </summary>
	public class Road
	{

		/// <summary>
		/// JsonSerializer用のインスタンスを生成します。
		/// </summary>
		public Road()
		{
		}

		/// <summary>
		/// 管理用DCネットワークIDからインスタンスを生成します。
		/// </summary>
		/// <param name="nwInfo">管理用DCネットワークID。</param>
		public Road(AdminNwInfo nwInfo)
		{
			// Note is assigned before NetworkId because the NetworkId setter calls SetTooltip,
			// which falls back to Note.
			Note = nwInfo.Note;
			Folder = nwInfo.Folder;
			IsDetailExist = nwInfo.IsDetailExist;
			IsTollExist = nwInfo.IsTollExist;
			NetworkId = nwInfo.NWID;
			NetworkIdNoSpeed = nwInfo.NWID_WithoutSpeed;
			UpdateFlags();
		}

		/// <summary>
		/// 認証用DCネットワークIDからインスタンスを生成します。
		/// </summary>
		/// <param name="nwInfo">認証用DCネットワークID。</param>
		public Road(DcNwInfo nwInfo)
		{
			Note = nwInfo.Note;
			Folder = nwInfo.Folder;
			IsDetailExist = nwInfo.IsDetailExist;
			IsTollExist = nwInfo.IsTollExist;
			NetworkId = nwInfo.NWID;
			NetworkIdNoSpeed = nwInfo.NWID_WithoutSpeed;
			UpdateFlags();
		}

		/// <summary>
		/// 管理用のDCネットワークIDに変換します。
		/// </summary>
		/// <returns>管理用のDCネットワークIDを返します。</returns>
		public AdminNwInfo ToAdminNwInfo()
		{
			// Every field is copied back except the derived flags and ToolTip.
			return new AdminNwInfo()
			{
				Note = this.Note,
				Folder = this.Folder,
				IsDetailExist = this.IsDetailExist,
				IsTollExist = this.IsTollExist,
				NWID = this.NetworkId,
				NWID_WithoutSpeed = this.NetworkIdNoSpeed,
			};
		}

		/// <summary>
		/// Note。
		/// </summary>
		public string Note { get; set; }

		/// <summary>
		/// 網フォルダ名。
		/// </summary>
		public string Folder { get; set; }

		/// <summary>
		/// 道路幅員情報。
		/// </summary>
		public bool IsDetailExist { get; set; }

		/// <summary>
		/// 料金情報。
		/// </summary>
		public bool IsTollExist { get; set; }

		/// <summary>
		/// DCネットワークID。
		/// </summary>
		public Guid NetworkId
		{
			get { return this.networkId_; }
			set
			{
				// The setter stores the value first because UpdateFlags and SetTooltip both read
				// it through NetworkId.
				this.networkId_ = value;
				this.UpdateFlags();
				this.SetTooltip();
			}
		}
		private Guid networkId_;

		/// <summary>
		/// DCネットワークID。(速度なし)
		/// </summary>
		public Guid NetworkIdNoSpeed { get; set; }

		#region ネットワークの種類

		/// <summary>
		/// NetworkIdに対し自動車ネットワークか否かを取得します。
		/// </summary>
		[XmlIgnore]
		[JsonIgnore]
		public bool Car { get; private set; }

		/// <summary>
		/// NetworkIdに対し徒歩ネットワークか否かを取得します。
		/// </summary>
		[XmlIgnore]
		[JsonIgnore]
		public bool Walk { get; private set; }

		/// <summary>
		/// NetworkIdに対しフェリーネットワークか否かを取得します。
		/// </summary>
		[XmlIgnore]
		[JsonIgnore]
		public bool Ferry { get; private set; }

		/// <summary>
		/// NetworkIdに対し航空ネットワークか否かを取得します。
		/// </summary>
		[XmlIgnore]
		[JsonIgnore]
		public bool Airway { get; private set; }

		/// <summary>
		/// NetworkIdに対し鉄道ネットワークか否かを取得します。
		/// </summary>
		[XmlIgnore]
		[JsonIgnore]
		public bool Railroad { get; private set; }

		/// <summary>
		/// NetworkIdに対し貨物鉄道ネットワークか否かを取得します。
		/// </summary>
		[XmlIgnore]
		[JsonIgnore]
		public bool RailroadFreight { get; private set; }

		/// <summary>
		/// NetworkIdに対し国際船ネットワークか否かを取得します。
		/// </summary>
		[XmlIgnore]
		[JsonIgnore]
		public bool Ship { get; private set; }
		
		/// <summary>
		/// ツールチップを表示するメッセージ。
		/// </summary>
		[XmlIgnore]
		[JsonIgnore]
		public string ToolTip { get; private set; }

		#endregion


		/// <summary>
		/// ネットワークの種類に関するprivate変数を更新します。
		/// </summary>
		private void UpdateFlags()
		{
			if (
				NetworkId != null
				&& !String.IsNullOrEmpty(this.NetworkId.ToString()))
			{
				// In Guid's default string form, characters 5 to 7 lie in the first 8-digit hex
				// group and are parsed as hex. For an id starting "00f00100" they are "100",
				// giving 256, and each flag is tested against that number with a bitwise AND.
				int flgs = Convert.ToInt32(NetworkId.ToString().Substring(5, 3), 16);
				this.Car = (flgs & Convert.ToInt32(Act.Dcws.NwidClassA.自動車計算対象)) != 0;
				this.Walk = (flgs & Convert.ToInt32(Act.Dcws.NwidClassA.歩行者計算対象)) != 0;
				this.Airway = (flgs & Convert.ToInt32(Act.Dcws.NwidClassA.航空計算対象)) != 0;
				this.Ferry = (flgs & Convert.ToInt32(Act.Dcws.NwidClassA.フェリー計算対象)) != 0;
				this.Railroad = (flgs & Convert.ToInt32(Act.Dcws.NwidClassA.鉄道計算対象)) != 0;
				this.RailroadFreight = (flgs & Convert.ToInt32(Act.Dcws.NwidClassA.貨物鉄道計算対象)) != 0;
				this.Ship = (flgs & Convert.ToInt32(Act.Dcws.NwidClassA.国際船計算対象)) != 0;
			}
			else
			{
				this.Car = false;
				this.Walk = false;
				this.Airway = false;
				this.Ferry = false;
				this.Railroad = false;
				this.RailroadFreight = false;
				this.Ship = false;
			}
		}

		/// <summary>
		/// ツールチップに説明を表示します。
		/// </summary>
		private void SetTooltip()
		{
			// Guid.ToString gives lowercase hex, so the first eight characters match the lowercase
			// keys below exactly. An id missing from the table shows Note.
			string nwBase = this.NetworkId.ToString().Substring(0, 8);
			this.ToolTip =
				toolTips_.ContainsKey(nwBase)
				? toolTips_[nwBase] : this.Note;
		}

		/// <summary>
		/// ツールチップメッセージ用。
		/// </summary>
		private static readonly Dictionary<string, string> toolTips_ = new Dictionary<string, string>()
		{
			{ "00100001", "幅員5.5m以上の道路を抜き出した、大型車両向けの自動車用道路地図です。"},
			{ "00000001", "自動車用道路地図です。"},
			{ "00f00100", "歩行速度（80m／分）に設定した道路地図です。"},
			{ "00f00108", "関東の歩行者用道路データに関東地方の旅客鉄道を加えた道路地図です。"},
			{ "00200001", "特殊車両通行許可制度で指定された、重さ指定道路です。"},
			{ "00300001",
				"幅員5.5m以上の道路を抜き出した、大型車両向けの自動車用道路地図です。\r\n" +
				"危険物積載車両の通行禁止に対応。"},
			{ "00400001",
				"特殊車両通行許可制度で指定された、重さ指定道路です。\r\n" +
				"危険物積載車両の通行禁止に対応。"},
		};

	}
}
