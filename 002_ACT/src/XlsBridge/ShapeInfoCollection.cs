/*
 * ShapeInfo pairs a shape type with a name, both fixed by its internal constructor.
 * ShapeInfoCollection exposes a list of them in the order given through ReadOnlyCollection, which
 * offers no members to add, remove or replace items.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace ACT.XlsBridge
{
	/// <summary>
	/// シェイプ情報を保持するクラスです。
	/// </summary>
	public sealed class ShapeInfo
	{
		/// <summary>図形の種類です。</summary>
		public ShapeType Type { get; private set; }

		/// <summary>図形の名称です。</summary>
		public String Name { get; private set; }

		/// <summary>コンストラクタです。</summary>
		/// <param name="shapeType">種類を指定します。</param>
		/// <param name="name">名称を指定します。</param>
		internal ShapeInfo(ShapeType shapeType, String name)
		{
			this.Type = shapeType;
			this.Name = name;
		}
	}

	/// <summary>
	/// シェイプ情報を特定の順序でセットしたものを、編集できないようにするクラスです。
	/// </summary>
	public sealed class ShapeInfoCollection : ReadOnlyCollection<ShapeInfo>
	{
		/// <summary>コンストラクタです。</summary>
		/// <param name="shapeInfos">ShapeInfoクラスのリストを指定します。</param>
		internal ShapeInfoCollection(IList<ShapeInfo> shapeInfos) : base(shapeInfos) { }
	}
}
