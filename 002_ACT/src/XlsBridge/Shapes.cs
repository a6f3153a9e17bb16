/*
 * Wraps a worksheet's shape collection for adding pictures and fetching shapes by index. Each
 * returned Shape wraps a new COM object registered as a child of this collection's wrapper.
 */
namespace ACT.XlsBridge
{
	internal sealed class Shapes : ComObjectContainer
	{
		public static Shapes Create(ComObject comObject)
		{
			try {
				return new Shapes(comObject);
			}
			catch {
				// On failure the given wrapper is disposed before the error is rethrown.
				comObject.Dispose();
				throw;
			}
		}

		public Shape AddPicture(string path, bool link, int imageWidth, int imageHeight)
		{
			// Link and save are opposites: a linked picture is not stored in the file, and an
			// unlinked one is embedded. The picture is placed at 0,0 with the given width and
			// height.
			var lnk = link ? MsoTriState.msoTrue : MsoTriState.msoFalse;
			var save = link ? MsoTriState.msoFalse : MsoTriState.msoTrue;
			return Shape.Create(ComObject.Create(ComObject.InvokeMethod("AddPicture", new object[] { path, lnk, save, 0, 0, imageWidth, imageHeight }), ComObject));
		}

		public int GetCount()
		{
			return System.Convert.ToInt32(ComObject.GetProperty("Count"));
		}

		public Shape GetItem(int index)
		{
			return Shape.Create(ComObject.Create(ComObject.InvokeMethod("Item", new object[] { index }), ComObject));
		}

		private Shapes(ComObject comObject) : base(comObject)
		{ }
	}
}
