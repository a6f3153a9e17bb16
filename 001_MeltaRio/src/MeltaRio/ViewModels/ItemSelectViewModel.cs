/*
 * Keeps two item lists for a selection screen: the left list holds items marked Selected and the
 * right list holds the rest. Each item's position is carried by its Index value, not by its place
 * in the collection. InitializeItems splits the input by Selected. MoveLeft, MoveRight and
 * ReorderLeftItems change Index values or which list an item is in, and then call NumberingIndex.
 * That call rewrites left items as 0 to L-1 and lets right items continue from L, keeping their
 * previous Index order.
 */
namespace MeltaRio.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;

    /// <summary>
    /// アイテム取得方法選択画面のVM
    /// </summary>
    internal class ItemSelectViewModel : ViewModelBase
    {
        private string note_;

        /// <summary>
        /// Backing store for LeftItems. The methods below Clear and Add on this same instance, so
        /// only replacing it through the setter raises a LeftItems property change.
        /// </summary>
        private ObservableCollection<ItemData> selectedItems_ = new ObservableCollection<ItemData>();
        private ObservableCollection<ItemData> restItems_ = new ObservableCollection<ItemData>();

        #region プロパティ
        /// <summary>
        /// 備考
        /// </summary>
        public string Note
        {
            get
            {
                return this.note_;
            }

            set
            {
                this.note_ = value;
                this.NotifyPropertyChanged(nameof(this.Note));
            }
        }

        /// <summary>
        /// 左側のアイテムを取得する
        /// </summary>
        public ObservableCollection<ItemData> LeftItems
        { 
            get
            { 
                return this.selectedItems_; 
            }

            set
            {
                this.selectedItems_ = value;
                this.NotifyPropertyChanged(nameof(this.LeftItems));
            }
        }

        /// <summary>
        /// 右側のアイテムを取得する
        /// </summary>
        public ObservableCollection<ItemData> RightItems
        { 
            get
            {
                return this.restItems_;
            }

            set
            {
                this.restItems_ = value;
                this.NotifyPropertyChanged(nameof(this.RightItems));
            }
        }

        /// <summary>
        /// Idの昇順のリストを取得する
        /// </summary>
        /// <param name="items">対象アイテム</param>
        /// <returns>ソート済みリスト</returns>
        private List<ItemData> GetSortedItemsById(ObservableCollection<ItemData> items)
        {
            List<ItemData> tempItems = new List<ItemData>();

            foreach (ItemData item in items)
            {
                tempItems.Add(item);
            }

            // OrderBy is a stable sort, so items with equal Id keep their collection order.
            List<ItemData> sortedItems = tempItems.OrderBy(x => x.Id).ToList();

            return sortedItems;
        }

        private List<ItemData> GetSortedItemsByIndex(ObservableCollection<ItemData> items)
        {
            List<ItemData> tempItems = new List<ItemData>();

            foreach (ItemData item in items)
            {
                tempItems.Add(item);
            }

            // A stable sort, so items with equal Index keep their collection order;
            // ReorderLeftItems relies on the fractional values being distinct.
            List<ItemData> sortedItems = tempItems.OrderBy(x => x.Index).ToList();

            return sortedItems;
        }

        /// <summary>
        /// Items in removeItems that are not in the list are skipped without error.
        /// </summary>
        private void RemoveItems(IList<ItemData> items, List<ItemData> removeItems)
        {
            foreach (ItemData item in removeItems)
            {
                items.Remove(item);
            }
        }

        private void NumberingIndex()
        {
            // 左側番号付け
            List<ItemData> left = this.GetSortedItemsByIndex(LeftItems);

            // Only a sorted copy is used, so the collection order itself is unchanged and only
            // Index values are rewritten.
            for (int i = 0; i < left.Count; i++)
            {
                left[i].Index = i;
            }

            // 右側番号付け
            List<ItemData> right = this.GetSortedItemsByIndex(RightItems);

            for (int i = 0; i < right.Count; i++)
            {
                // Right numbering continues after the left side, e.g. with 3 left items the right
                // items get 3, 4, and so on.
                right[i].Index = this.LeftItems.Count + i;
            }
        }
        #endregion

        /// <summary>
        /// アイテムのデータを初期設定する
        /// </summary>
        /// <param name="items">対象アイテム</param>
        public void InitializeItems(List<ItemData> items)
        {
            this.LeftItems.Clear();
            this.RightItems.Clear();

            for (int i = 0; i < items.Count; i++)
            {
                if (items[i].Selected)
                {
                    this.LeftItems.Add(items[i]);
                }
                else
                {
                    this.RightItems.Add(items[i]);
                }
            }

            this.NumberingIndex();
        }

        /// <summary>
        /// 指定したアイテムを左側の指定位置に移動する
        /// </summary>
        /// <param name="items">対象アイテム</param>
        /// <param name="index">挿入位置</param>
        public void MoveLeft(List<ItemData> items, int index)
        {
            // Index再設定
            List<ItemData> itemsByIndex = this.GetSortedItemsByIndex(LeftItems);

            // index以降を後ろにずらす
            for (int i = index; i < itemsByIndex.Count; i++)
            {
                // Relies on list position equaling Index after the last NumberingIndex. For
                // example, inserting 2 items at index 1 into left 0,1,2 turns 1,2 into 3,4, and
                // the new items take 1,2, giving 0..4 after renumbering.
                itemsByIndex[i].Index += items.Count;
            }

            // 指定した場所に挿入
            for (int i = 0; i < items.Count; i++)
            {
                items[i].Index = index + i;
                // Keeps Selected in step with the side the item is on, as InitializeItems expects.
                items[i].Selected = true;

                // 左側に追加
                LeftItems.Add(items[i]);
            }

            // 右側のリストから削除する
            this.RemoveItems(this.RightItems, items);

            // Also closes the gaps the moved items leave in the right-side numbering.
            this.NumberingIndex();
        }

        /// <summary>
        /// 指定したアイテムを右側の末尾に移動する
        /// </summary>
        /// <param name="items">対象アイテム</param>
        public void MoveRight(List<ItemData> items)
        {
            foreach (ItemData item in items)
            {
                item.Selected = false;
                // L+R grows by one with each Add, so moved items get increasing values past every
                // existing Index and end up last on the right in the given order.
                item.Index = this.LeftItems.Count + this.RightItems.Count;
                RightItems.Add(item);
            }

            // Removal comes after the loop because the counts used above still include these
            // items; renumbering then compacts the values.
            this.RemoveItems(this.LeftItems, items);
            this.NumberingIndex();
        }

        /// <summary>
        /// 左側の指定したアイテムを指定したIndexの直後に並べ替える
        /// </summary>
        /// <param name="items">対象アイテム</param>
        /// <param name="index">挿入位置</param>
        public void ReorderLeftItems(List<ItemData> items, int index)
        {
            for (int i = 0; i < items.Count; i++)
            {
                // Fractions of 1/10000 put the items between index and index+1 in list order. For
                // example, index 2 with two items gives 2.0001 and 2.0002, which stays correct
                // while fewer than 10000 items move.
                items[i].Index = index + ((double)(i + 1) / 10000);
            }

            // Turns the fractional values back into consecutive whole numbers.
            this.NumberingIndex();
        }
    }
}
