// Stand-in for the SuperScrollView list plug-in (LoopListView2 and its items), written for this project.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SuperScrollView
{
    public enum ItemCornerEnum { LeftBottom, LeftTop }

    public class LoopListViewInitParam
    {
        public float mSnapVecThreshold = 145;
        public static LoopListViewInitParam CopyDefaultInitParam() { return new LoopListViewInitParam(); }
    }

    public class LoopListViewItem2 : MonoBehaviour
    {
        public int ItemIndex { get; set; } = -1;
        public bool IsInitHandlerCalled { get; set; }
        public string ItemPrefabName { get; set; }
    }

    /// <summary>Shows ViewportItemCount (5) items from the current index by calling the code's
    /// onGetItemByIndex; items shown before go back to a pool per template (inactive) and are handed
    /// out again by NewListViewItem. The snap item is the first shown item, or the second one in an
    /// unlimited list (count &lt; 0, the wheel pickers, whose value sits in the second row); an Update
    /// calls mOnSnapNearestChanged when it changed, and after each init/move/drag mOnSnapItemFinished.</summary>
    public class LoopListView2 : MonoBehaviour
    {
        public Action<LoopListView2, LoopListViewItem2> mOnSnapItemFinished;
        public Action<LoopListView2, LoopListViewItem2> mOnSnapNearestChanged;
        public Action mOnEndDragAction;

        const int ViewportItemCount = 5;

        Func<LoopListView2, int, LoopListViewItem2> mOnGetItemByIndex;
        int mItemTotalCount, mFirst, mDragIn, mLastNearest = int.MinValue;
        bool mSnapPending;
        List<LoopListViewItem2> mItemList = new List<LoopListViewItem2>();
        Dictionary<string, List<LoopListViewItem2>> mPool = new Dictionary<string, List<LoopListViewItem2>>();

        public ScrollRect ScrollRect { get { return GetComponent<ScrollRect>(); } }
        Transform ContainerTrans { get { return transform.Find("Viewport/Content") ?? transform; } }
        public int ShownItemCount { get { return mItemList.Count; } }
        int SnapRow { get { return mItemTotalCount < 0 ? 1 : 0; } }

        public void InitListView(int itemTotalCount, Func<LoopListView2, int, LoopListViewItem2> onGetItemByIndex, LoopListViewInitParam initParam = null, int startIndex = 0)
        {
            mItemTotalCount = itemTotalCount;
            mOnGetItemByIndex = onGetItemByIndex;
            mLastNearest = int.MinValue;
            MovePanelToItemIndex(startIndex, 0);
        }

        public LoopListViewItem2 NewListViewItem(string itemPrefabName, string itemName = null)
        {
            LoopListViewItem2 item = null;
            if (mPool.TryGetValue(itemPrefabName, out var pool))
                while (pool.Count > 0 && item == null) { item = pool[pool.Count - 1]; pool.RemoveAt(pool.Count - 1); if (!item) item = null; }
            if (item == null)
            {
                var content = ContainerTrans;
                Transform tpl = null;
                foreach (Transform c in content) if (c.name == itemPrefabName && c.GetComponent<LoopListViewItem2>() == null) { tpl = c; break; }
                if (tpl == null) tpl = FindDeep(transform, itemPrefabName) ?? content.Find(itemPrefabName);
                if (tpl == null) { Debug.LogError("LoopListView2: no item template named " + itemPrefabName); return null; }
                tpl.gameObject.SetActive(false);
                var go = Instantiate(tpl.gameObject, content);
                item = go.GetComponent<LoopListViewItem2>() ?? go.AddComponent<LoopListViewItem2>();
                item.ItemPrefabName = itemPrefabName;
                item.IsInitHandlerCalled = false;
            }
            if (itemName != null) item.gameObject.name = itemName;
            item.gameObject.SetActive(true);
            return item;
        }

        static Transform FindDeep(Transform t, string n)
        {
            foreach (Transform c in t)
            {
                if (c.name == n && c.GetComponent<LoopListViewItem2>() == null) return c;
                var hit = FindDeep(c, n);
                if (hit != null) return hit;
            }
            return null;
        }

        /// <summary>Shows again from itemIndex (clamped to 0..count-1 in a limited list).</summary>
        public void MovePanelToItemIndex(int itemIndex, float offset, float speed = 0)
        {
            if (mItemTotalCount >= 0) itemIndex = Math.Max(0, Math.Min(itemIndex, mItemTotalCount - 1));
            mFirst = itemIndex;
            Refresh(false);
            mSnapPending = true;
        }

        /// <summary>keep: items still in the window stay as they are (a snap scrolls, it does not rebuild).</summary>
        void Refresh(bool keep)
        {
            var kept = new Dictionary<int, LoopListViewItem2>();
            foreach (var it in mItemList)
            {
                if (!it) continue;
                if (keep && it.ItemIndex >= mFirst + Math.Min(mDragIn, 0) && it.ItemIndex < mFirst + ViewportItemCount + Math.Max(mDragIn, 0)) { kept[it.ItemIndex] = it; continue; }
                it.gameObject.SetActive(false);
                if (!mPool.TryGetValue(it.ItemPrefabName ?? "", out var pool)) mPool[it.ItemPrefabName ?? ""] = pool = new List<LoopListViewItem2>();
                pool.Add(it);
            }
            mItemList.Clear();
            if (mOnGetItemByIndex == null) return;
            for (int i = mFirst + Math.Min(mDragIn, 0); i < mFirst + ViewportItemCount + Math.Max(mDragIn, 0); i++)
            {
                if (mItemTotalCount >= 0 && i >= mItemTotalCount) break;
                var item = kept.TryGetValue(i, out var k) ? k : mOnGetItemByIndex(this, i);
                if (item == null) break;
                item.ItemIndex = i;
                item.transform.SetAsLastSibling();
                mItemList.Add(item);
            }
        }

        public LoopListViewItem2 GetShownItemByIndex(int index) { return index >= 0 && index < mItemList.Count ? mItemList[index] : null; }
        public LoopListViewItem2 GetShownItemByItemIndex(int itemIndex) { return mItemList.Find(x => x.ItemIndex == itemIndex); }
        public int GetIndexInShownItemList(LoopListViewItem2 item) { return item == null ? -1 : mItemList.IndexOf(item); }

        public int CurSnapNearestItemIndex
        {
            get
            {
                int i = mFirst + SnapRow;
                return mItemTotalCount > 0 ? Math.Min(i, mItemTotalCount - 1) : i;
            }
        }
        public void SetSnapTargetItemIndex(int itemIndex)
        {
            itemIndex -= SnapRow;
            if (mItemTotalCount >= 0) itemIndex = Math.Max(0, Math.Min(itemIndex, mItemTotalCount - 1));
            mFirst = itemIndex;
            Refresh(true);
            mSnapPending = true;
        }
        public void ClearSnapData() { mSnapPending = false; }

        /// <summary>A finger's drag by n items (negative: back), in steps the caller runs frames between:
        /// the next item is built as it comes into view, it becomes the nearest item a step later; on
        /// release mOnEndDragAction runs and the list snaps.</summary>
        public IEnumerable<int> Drag(int n)
        {
            int step = Math.Sign(n);
            for (int k = 0; k < Math.Abs(n) && (mItemTotalCount < 0 || mFirst + step >= 0 && mFirst + step < mItemTotalCount); k++)
            {
                mDragIn = step;
                Refresh(true);
                yield return k;
                mDragIn = 0;
                mFirst += step;
                Refresh(true);
                yield return k;
            }
            mOnEndDragAction?.Invoke();
            mSnapPending = true;
        }

        /// <summary>The snap item sits at x = 0; others 100 units per item away.</summary>
        public Vector3 GetItemCornerPosInViewPort(LoopListViewItem2 item, ItemCornerEnum corner = ItemCornerEnum.LeftBottom)
        {
            if (item == null) return Vector3.zero;
            return new Vector3((item.ItemIndex - CurSnapNearestItemIndex) * 100f, 0, 0);
        }

        void Update()
        {
            int idx = CurSnapNearestItemIndex;
            var item = GetShownItemByItemIndex(idx);
            if (item != null && idx != mLastNearest) { mLastNearest = idx; mOnSnapNearestChanged?.Invoke(this, item); }
            if (!mSnapPending) return;
            mSnapPending = false;
            if (item != null) mOnSnapItemFinished?.Invoke(this, item);
        }

        internal override void OnCloned()
        {
            base.OnCloned();
            mItemList = new List<LoopListViewItem2>();
            mPool = new Dictionary<string, List<LoopListViewItem2>>();
            mLastNearest = int.MinValue;
            mSnapPending = false;
        }
    }
}
