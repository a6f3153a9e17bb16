/*
 * Keeps the application's documents in an ObservableCollection and creates typed documents with
 * ids. The Create methods only build documents, and callers must Add them. Generated ids come from
 * a static counter shared by all instances that skips ids already present. CalcResultDocuments
 * returns a new filtered collection on each call.
 */
using System.Linq;
using System.Windows;

namespace MeltaRio.Models
{
	using ObservableDocuments = System.Collections.ObjectModel.ObservableCollection<BaseDocument>;

	/// <summary>
	/// ドキュメントを管理するクラスです。
	/// </summary>
	internal class DocumentManager
	{

		/// <summary>
		/// ドキュメントを取得または設定します。
		/// </summary>
		public ObservableDocuments Documents
		{
			get { return documents_; }
			set { documents_ = value; }
		}

		/// <summary>
		/// 読み込んだ計算結果ドキュメントを取得します。
		/// </summary>
		public ObservableDocuments CalcResultDocuments
		{
			get
			{
				// A new collection is built on every get. Adding to or removing from it does not
				// change documents_, and it does not track later changes.
				ObservableDocuments documents = new ObservableDocuments(
					documents_.Where(
						x => x is CalcRouteDocument
							|| x is CalcAreaDocument
							|| x is CalcCircleDocument
							|| x is CalcOptPointDocument).ToList());
				return documents;
			}
		}

		/// <summary>
		/// 管理しているドキュメントのリスト。
		/// </summary>
		private ObservableDocuments documents_ = new ObservableDocuments();

		/// <summary>
		/// 新規作成時次に振られる番号。
		/// </summary>
		private static int nextId_ = 0;

		/// <summary>
		/// 「登録した地点」ドキュメントを作成します。
		/// </summary>
		public LocationDocument CreateDefaultLocationDocument()
		{
			// 緯度経度の列は必ず作る。
			LocationDocument doc = new LocationDocument()
			{
				Id = "default",
				Name = "登録した地点",
				CanClose = false,
				HasHeader = true,
				NameIndex = 0,
				LonIndex = 1,
				LatIndex = 2,
			};
			// The header order matches NameIndex 0, LonIndex 1 and LatIndex 2. CreateViewColumns
			// runs after the headers exist.
			doc.Headers.Add(new Header { Name = "地点名", Quote = true, ShowLabel = true });
			doc.Headers.Add(new Header { Name = "経度", Quote = false });
			doc.Headers.Add(new Header { Name = "緯度", Quote = false });
			doc.CreateViewColumns();

			return doc;
		}

		/// <summary>
		/// ドキュメントを作成します。
		/// </summary>
		/// <param name="id">ドキュメントID。nullの場合は採番します。</param>
		public LocationDocument CreateLocationDocument(string id)
		{
			LocationDocument doc = new LocationDocument();
			if (id != null)
			{
				doc.Id = id;
			}
			else
			{
				doc.Id = GetDocumentId().ToString();
			}
			return doc;
		}

		/// <summary>
		/// ドキュメントを作成します。
		/// </summary>
		/// <param name="id">ドキュメントID。nullの場合は採番します。</param>
		public CalcRouteDocument CreateCalcRouteDocument(string id)
		{
			CalcRouteDocument doc = new CalcRouteDocument();
			if (id != null)
			{
				doc.Id = id;
			}
			else
			{
				doc.Id = GetDocumentId().ToString();
			}
			return doc;
		}

		/// <summary>
		/// ドキュメントを作成します。
		/// </summary>
		/// <param name="id">ドキュメントID。nullの場合は採番します。</param>
		public CalcAreaDocument CreateCalcAreaDocument(string id)
		{
			CalcAreaDocument doc = new CalcAreaDocument();
			if (id != null)
			{
				doc.Id = id;
			}
			else
			{
				doc.Id = GetDocumentId().ToString();
			}
			return doc;
		}

		/// <summary>
		/// ドキュメントを作成します。
		/// </summary>
		/// <param name="id">ドキュメントID。nullの場合は採番します。</param>
		public CalcCircleDocument CreateCalcCircleDocument(string id)
		{
			CalcCircleDocument doc = new CalcCircleDocument();
			if (id != null)
			{
				doc.Id = id;
			}
			else
			{
				doc.Id = GetDocumentId().ToString();
			}
			return doc;
		}

		/// <summary>
		/// ドキュメントを作成します。
		/// </summary>
		/// <param name="id">ドキュメントID。nullの場合は採番します。</param>
		public CalcOptPointDocument CreateCalcOptPointDocument(string id)
		{
			CalcOptPointDocument doc = new CalcOptPointDocument();
			if (id != null)
			{
				doc.Id = id;
			}
			else
			{
				doc.Id = GetDocumentId().ToString();
			}
			return doc;
		}

		/// <summary>
		/// ドキュメントを追加します。
		/// </summary>
		/// <param name="document">ドキュメント。</param>
		public void Add(BaseDocument document)
		{
			documents_.Add(document);
		}

		/// <summary>
		/// 指定したドキュメントIDの位置インデックスを取得します。
		/// </summary>
		/// <param name="id">ドキュメントID。</param>
		/// <returns>インデックス。見つからない場合は-1。</returns>
		public int FindIndex(string id)
		{
			// Remove relies on the -1 result to ignore an unknown id.
			return documents_.FindIndex(x => x.Id == id);
		}

		/// <summary>
		/// 指定したドキュメントIDのドキュメントを削除します。
		/// </summary>
		/// <param name="id">ドキュメントID。</param>
		public void Remove(string id)
		{
			int index = FindIndex(id);
			if (index >= 0)
			{
				documents_.RemoveAt(index);
			}
		}

		/// <summary>
		/// 指定したドキュメントに地点を追加します。
		/// </summary>
		/// <param name="docId">対象のドキュメント</param>
		/// <param name="name">地点の名称</param>
		/// <param name="lonLat">地点の経緯度</param>
		/// <param name="window">メッセージの親ウィンドウ</param>
		public string AddPoint(string docId, string name, LonLat lonLat, Window window)
		{
			// When docId is found but is not a LocationDocument, the point goes to the document at
			// index 0 after a warning. An unknown docId returns null without any message.
			int index = -1;
			for (int i = 0; i < documents_.Count; i++)
			{
				if (documents_[i].Id == docId)
				{
					index = i;
					break;
				}
			}
			if (index >= 0)
			{
				LocationDocument document = documents_[index] as LocationDocument;
				if (document == null)
				{
					// エラー、「登録した地点」に追加する。
					WpfUtilities.ShowWarningMessage(
						window,
						"計算結果には地点を登録することができないので、「登録した地点」に追加します。",
						"地点追加");
					document = this.documents_[0] as LocationDocument;
				}
				return document.Add(name, lonLat);
			}
			return null;
		}

		/// <summary>
		/// 既存のドキュメントと重ならないIDに利用可能な数字を返します。
		/// </summary>
		/// <returns></returns>
		private int GetDocumentId()
		{
			// An id passed explicitly to a Create method bypasses this check. For example, with
			// ids "0" and "1" present and nextId_ at 0, the loop stops at 2, returns 2 and leaves
			// nextId_ at 3. The counter is static and never decreases.
			while (documents_.Exists(x => x.Id == nextId_.ToString()))
			{
				nextId_++;
			}
			return nextId_++;
		}

	}

}
