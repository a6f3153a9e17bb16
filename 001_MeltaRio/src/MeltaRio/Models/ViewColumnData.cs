/*
 * Stores the column layout of a WPF DataGrid, covering display position, width, visibility and
 * header text, and copies it between the stored list and the grid in either direction. Each entry
 * finds its grid column through Id, used as an index into view.Columns. Id must therefore be set
 * to a valid index before any method here uses the entry, since it defaults to -1.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;

namespace MeltaRio.Models
{
    /// <summary>
    /// 列データ
    /// </summary>
    public class ViewColumnData
    {
        /// <summary>
        /// Applies the stored layout to the grid. The header is changed only when Name is non-null.
        /// Name is excluded from JSON, so entries read back from JSON leave the grid's own headers
        /// in place.
        /// </summary>
        public static void UpdateViewColumns(
            List<ViewColumnData> viewColumnList,
            DataGrid view)
        {
            for (int i = 0; i < viewColumnList.Count; i++)
            {
                var c = viewColumnList[i];
                var column = view.Columns[c.Id];
                if (c.Name != null) { column.Header = c.Name; }
                column.DisplayIndex = c.Index;
                column.Visibility = (c.Show) ? Visibility.Visible : Visibility.Collapsed;
                column.Width = c.Width;
            }
        }

        /// <summary>
        /// Same as UpdateViewColumns but never touches headers, so renamed headers in the list are
        /// not applied.
        /// </summary>
        public static void EditColumn(
            DataGrid view,
            List<ViewColumnData> viewColumnList)
        {
            for (int i = 0; i < viewColumnList.Count; i++)
            {
                var c = viewColumnList[i];
                var column = view.Columns[c.Id];
                column.DisplayIndex = c.Index;
                column.Visibility = (c.Show) ? Visibility.Visible : Visibility.Collapsed;
                column.Width = c.Width;
            }
        }

        /// <summary>
        /// Builds new entries with all five properties copied, so editing the copy, for example in
        /// a column dialog, leaves the original list unchanged.
        /// </summary>
        public static List<ViewColumnData> DeepCopyColumns(List<ViewColumnData> viewColumnList)
        {
            var copy = new List<ViewColumnData>();
            foreach (var c in viewColumnList)
            {
                var data = new ViewColumnData()
                {
                    Id = c.Id,
                    Index = c.Index,
                    Name = c.Name,
                    Width = c.Width,
                    Show = c.Show,
                };
                copy.Add(data);
            }
            return copy;
        }

        public static void SetColumnWidthToActualWidth(
            DataGrid view,
            List<ViewColumnData> viewColumnList,
            bool useAuto = false)
        {
            for (int i = 0; i < viewColumnList.Count; i++)
            {
                var c = view.Columns[viewColumnList[i].Id];
                // With useAuto true, Auto-width columns keep their stored width. Otherwise the
                // rendered pixel width replaces it, so an Auto column drawn 120 wide is stored as
                // 120 and later applied as a fixed width.
                if (!(c.Width.UnitType == DataGridLengthUnitType.Auto && useAuto))
                {
                    viewColumnList[i].Width = c.ActualWidth;
                }
            }
        }

        public static void SetColumnName(
            DataGrid view,
            List<ViewColumnData> viewColumnList)
        {
            for (int i = 0; i < viewColumnList.Count; i++)
            {
                var c = view.Columns[viewColumnList[i].Id];
                // Reads back the grid's current header text. Each column's Header must be non-null
                // for ToString to succeed.
                viewColumnList[i].Name = c.Header.ToString();
            }
        }

        /// <summary>
        /// 列のIndex
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// 列のId
        /// </summary>
        public int Id { get; set; } = -1;

        /// <summary>
        /// 列の名前
        /// </summary>
        [JsonIgnore]
        public string Name { get; set; }

        /// <summary>
        /// 列の横幅
        /// </summary>
        public double Width { get; set; }

        /// <summary>
        /// 列を表示するかどうか
        /// </summary>
        public bool Show { get; set; }
    }
}
