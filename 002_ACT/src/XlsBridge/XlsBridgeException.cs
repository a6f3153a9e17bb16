/*
 * Exception for this library that carries an integer ErrorCode alongside its message. The internal
 * constructors take an ErrorCode value, store it as an int, and build the message as
 * "(ErrorCode:n)" followed by the text from ErrorMessage.Get. The public constructors leave
 * ErrorCode at 0. Serialization writes the code under the key "ErrorCode", and the protected
 * constructor reads it back.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace ACT.XlsBridge
{
	/// <summary>XlsBridgeの処理中に発生した予期せぬエラーに対する例外です。</summary>
	[Serializable]
	public class XlsBridgeException : Exception
	{
		#region Constructor

		/// <summary>コンストラクタです。</summary>
		public XlsBridgeException() : base("XlsBridgeの処理中にエラーが発生しました。") { }

		/// <summary>コンストラクタです。</summary>
		/// <param name="message">エラーメッセージです。</param>
		public XlsBridgeException(string message) : base(message) { }

		/// <summary>コンストラクタです。</summary>
		/// <param name="message">エラーメッセージです。</param>
		/// <param name="innerException">この例外を発生させる原因となった例外を指定します。</param>
		public XlsBridgeException(string message, Exception innerException) : base(message, innerException) { }

		#endregion
		#region Protected Constructor

		/// <summary>
		/// シリアライズしたデータを使用して、クラスの新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="info">SerializationInfo</param>
		/// <param name="context">StreamingContext</param>
		protected XlsBridgeException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			// Must read the same key that GetObjectData writes. Data lacking that key makes
			// GetInt32 throw SerializationException.
			this.ErrorCode = info.GetInt32("ErrorCode");
		}

		#endregion
		#region Internal Constructor

		/// <summary>
		/// エラーコードを使用して、クラスの新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="errorCode">エラーコードです。</param>
		internal XlsBridgeException(ErrorCode errorCode) : base(string.Format("(ErrorCode:{0}){1}", (int)errorCode, ErrorMessage.Get(errorCode)))
		{
			// For a code of 12, the message begins "(ErrorCode:12)" and ErrorCode returns 12.
			this.ErrorCode = (int)errorCode;
		}

		/// <summary>
		/// エラーコードと内部例外を使用して、クラスの新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="errorCode">エラーコードです。</param>
		/// <param name="innerException">内部例外です。</param>
		internal XlsBridgeException(ErrorCode errorCode, Exception innerException)
			: base(string.Format("(ErrorCode:{0}){1}", (int)errorCode, ErrorMessage.Get(errorCode)), innerException)
		{
			this.ErrorCode = (int)errorCode;
		}

		#endregion
		#region GetObjectData - オーバーライド

		/// <summary>
		/// パラメータで指定された値で、SerializationInfoオブジェクトに、ターゲットオブジェクトをシリアル化するために必要なデータを設定します。
		/// </summary>
		/// <param name="info">SerializationInfo</param>
		/// <param name="context">StreamingContext</param>
		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			// Added after the base data so that the protected constructor can restore it with
			// GetInt32.
			info.AddValue("ErrorCode", this.ErrorCode);
		}

		#endregion
		#region プロパティ

		/// <summary>エラーコードです。</summary>
		public int ErrorCode { get; private set; }

		#endregion プロパティ
	}
}
