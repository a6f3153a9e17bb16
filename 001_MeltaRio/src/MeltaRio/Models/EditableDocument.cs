/*
 * Declares the editing operations, record removal, position update by ID, and reordering of
 * selected records, that documents editable in place must supply on top of BaseDocument.
 */
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Windows.Controls;
using System.Xml.Serialization;

namespace MeltaRio.Models
{
    /// <summary>
    /// 編集可能なデータドキュメント基底クラス
    /// </summary>
    abstract class EditableDocument : BaseDocument
    {
        public abstract bool Remove(Record record);

        public abstract void SetLonLat(string id, LonLat lonLat);

        public abstract void MoveUp(List<Record> records);
        public abstract void MoveDown(List<Record> records);
        public abstract void Move(int index, List<Record> records);
    }
}
