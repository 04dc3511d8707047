/*
 * A tree of report nodes, each holding its children, a parent link, its depth (Level, 1 at a root)
 * and the height of its subtree (Levels, 1 for a leaf). Add, Insert, Remove, RemoveAt and Clear
 * keep these in step: they set the parent link, renumber the depths under the moved node with
 * reSubLevel, and push height changes up the parent chain through AddLevels or DecLevels. RowCount
 * and getLeaf treat the leaves, in child order, as rows. Setting Data, Level, Levels or parentData
 * directly skips that bookkeeping.
 */
namespace Pas_Stat
{
    using System;
    using System.Collections.Generic;

    public class NodeData
    {
        private List<NodeData> _Data = new List<NodeData>();
        private string _code = "";
        private bool _goPrev = false;
        private int[] _IvalueList;
        private int[] _ItotalValue;
        /// <summary>
        /// Depth: 1 for a node without a parent, and the parent's depth + 1 below it.
        /// </summary>
        private int _level;
        /// <summary>
        /// Height: 1 for a leaf, otherwise 1 + the height of the tallest child.
        /// </summary>
        private int _levels;
        private int _intCode;
        private object _oData;
        private int _ordInt;
        private string _ordStr;
        private NodeData _parentData;
        /// <summary>
        /// No method of this class reads or sets it; it is reached only through childData.
        /// </summary>
        private NodeData _childData;
        private string _text;
        private decimal[] _totalValue;
        private decimal[] _valueList;

        public NodeData()
        {
            this._level = 1;
            this._levels = 1;
        }

        public void Add(NodeData o)
        {
            o._parentData = this;
            this.AddLevels(o);
            this._Data.Add(o);
            // o's Level is set before reSubLevel because reSubLevel numbers o's children from it.
            o._level = this._level + 1;
            this.reSubLevel(o);
        }

        /// <summary>
        /// Raises this height when the child's subtree is now the tallest, and carries the rise up
        /// the chain, stopping at the first ancestor that is already tall enough. E.g. a root of
        /// height 2 whose leaf child gets a child: the leaf becomes 2, then the root, with 2 &lt;
        /// 3, becomes 3.
        /// </summary>
        private void AddLevels(NodeData o)
        {
            if (this._levels < (o._levels + 1))
            {
                this._levels = o._levels + 1;
                if (this._parentData != null)
                {
                    this._parentData.AddLevels(this);
                }
            }
        }

        public void Clear()
        {
            // Each child becomes a root of depth 1, with its subtree renumbered from there.
            foreach (NodeData data in this._Data)
            {
                data._parentData = null;
                data._level = 1;
                this.reSubLevel(data);
            }
            this._Data.Clear();
            int levels = this._levels;
            this._levels = 1;
            // After clearing, this node is a leaf of height 1; the parent recomputes its height
            // from its children, this one included.
            if (this._parentData != null)
            {
                this._parentData.DecLevels(-1, levels);
            }
        }

        /// <summary>
        /// Fits Comparison&lt;NodeData&gt;, so a child list can be sorted with
        /// Data.Sort(node.CompareNode); a null Text on node1 throws NullReferenceException, the
        /// same as a null OrdStr does in CompareNodeString.
        /// </summary>
        public int CompareNode(NodeData node1, NodeData node2)
        {
            return node1.Text.CompareTo(node2.Text);
        }

        public int CompareNodeInt(NodeData node1, NodeData node2)
        {
            return node1._ordInt.CompareTo(node2._ordInt);
        }

        public int CompareNodeString(NodeData node1, NodeData node2)
        {
            return node1._ordStr.CompareTo(node2._ordStr);
        }

        /// <summary>
        /// Looks at direct children only; IndexOf and LastIndexOf likewise search only this node's
        /// own list.
        /// </summary>
        public bool Contains(NodeData o)
        {
            return this._Data.Contains(o);
        }

        private void DecLevels(int pIndex)
        {
            this.DecLevels(pIndex, 0);
        }

        /// <summary>
        /// Lowers this height after a child of height removedLevels leaves. If any other child is
        /// at least that tall the height still holds and it returns at once; otherwise the height
        /// becomes the tallest other child + 1, or 1 when none is left. E.g. children of heights 3
        /// and 2 under a node of height 4: losing the 3 gives max 2 and height 3, while losing the
        /// 2 returns at the 3 and the height stays 4.
        /// </summary>
        private void DecLevels(int pIndex, int pLevels)
        {
            int removedLevels;
            // A pLevels above 0 means the caller passes the old height itself, with pIndex -1 so
            // that no child is skipped; otherwise the child at pIndex is the one leaving.
            if (pLevels > 0)
            {
                removedLevels = pLevels;
            }
            else
            {
                removedLevels = this._Data[pIndex]._levels;
            }
            int maxLevels = 0;
            int i = 0;
            while (i < this._Data.Count)
            {
                if (i != pIndex)
                {
                    if (this._Data[i]._levels >= removedLevels)
                    {
                        return;
                    }
                    if (this._Data[i]._levels > maxLevels)
                    {
                        maxLevels = this._Data[i]._levels;
                    }
                }
                i++;
            }
            // The parent is told this node's old height once the new one is set, and skips no
            // child, so this node counts with its new height.
            int levels = this._levels;
            this._levels = maxLevels + 1;
            if (this._parentData != null)
            {
                this._parentData.DecLevels(-1, levels);
            }
        }

        /// <summary>
        /// Returns a direct child; an out-of-range index throws ArgumentOutOfRangeException from
        /// the list.
        /// </summary>
        public NodeData get(int index)
        {
            return this._Data[index];
        }

        /// <summary>
        /// The leaf at position pIndex (from 0) when the leaves are listed in child order, as the
        /// report lists them one row each; null past the last leaf.
        /// </summary>
        public NodeData getLeaf(int pIndex)
        {
            if (this._Data.Count == 0)
            {
                // A leaf is its own only row, whatever pIndex is, so a negative pIndex ends at the
                // first leaf.
                return this;
            }
            // Each child's RowCount rows are skipped in turn: with children A of 2 leaves and B of
            // 1, pIndex 2 fails 2 < 2 at A, drops to 0, and returns B's first leaf.
            foreach (NodeData data in this._Data)
            {
                if (pIndex < data.RowCount)
                {
                    return data.getLeaf(pIndex);
                }
                pIndex -= data.RowCount;
            }
            return null;
        }

        public int IndexOf(NodeData o)
        {
            return this._Data.IndexOf(o);
        }

        /// <summary>
        /// Same bookkeeping as Add, but the child goes in at index instead of at the end.
        /// </summary>
        public void Insert(int index, NodeData element)
        {
            element._parentData = this;
            this.AddLevels(element);
            this._Data.Insert(index, element);
            element._level = this._level + 1;
            this.reSubLevel(element);
        }

        public int LastIndexOf(NodeData o)
        {
            return this._Data.LastIndexOf(o);
        }

        /// <summary>
        /// Renumbers every descendant of o from o's current Level, one deeper per generation; only
        /// the parameter is used, so it makes no difference which node calls it.
        /// </summary>
        private void reSubLevel(NodeData o)
        {
            foreach (NodeData data in o._Data)
            {
                data._level = o._level + 1;
                if (data.Count > 0)
                {
                    o.reSubLevel(data);
                }
            }
        }

        public bool Remove(NodeData o)
        {
            // When o is not a direct child nothing changes and false is returned.
            if (this._Data.Remove(o))
            {
                o.parentData = null;
                o._level = 1;
                // o is already out of the list, so DecLevels is given its height directly and
                // checks all remaining children.
                this.DecLevels(-1, o._levels);
                this.reSubLevel(o);
                return true;
            }
            return false;
        }

        public void RemoveAt(int index)
        {
            NodeData data = this._Data[index];
            data.parentData = null;
            data._level = 1;
            // DecLevels runs while the child is still in the list, reading its height by index and
            // skipping it; the list removal has to come after.
            this.DecLevels(index);
            this.reSubLevel(data);
            this._Data.RemoveAt(index);
        }

        public override string ToString()
        {
            string parentCode;
            if (this._parentData == null)
            {
                parentCode = "null";
            }
            else
            {
                parentCode = this._parentData.Code;
            }
            // Prints one line per node in pre-order, with the parent's Code, or "null" for a root.
            string str = string.Concat(new object[] { "IntCode:", this._intCode, ";Code:", this._code, ";Text:", this._text, ";Level:", this._level, ";Levels:", this._levels, ";Count:", this._Data.Count, ";parentData:", parentCode });
            foreach (NodeData data in this._Data)
            {
                str = str + "\r\n" + data.ToString();
            }
            return str;
        }

        public int Count
        {
            get
            {
                return this._Data.Count;
            }
        }

        /// <summary>
        /// Assigning a new list sets no parent link, Level or Levels on its nodes.
        /// </summary>
        public List<NodeData> Data
        {
            get
            {
                return this._Data;
            }
            set
            {
                this._Data = value;
            }
        }

        public string Code
        {
            get
            {
                return this._code;
            }
            set
            {
                this._code = value;
            }
        }

        public bool goPrev
        {
            get
            {
                return this._goPrev;
            }
            set
            {
                this._goPrev = value;
            }
        }

        public bool hasChild
        {
            get
            {
                return (this._Data.Count > 0);
            }
        }

        public int intCode
        {
            get
            {
                return this._intCode;
            }
            set
            {
                this._intCode = value;
            }
        }

        public int[] ItotalValue
        {
            get
            {
                return this._ItotalValue;
            }
            set
            {
                this._ItotalValue = value;
            }
        }

        public int[] IvalueList
        {
            get
            {
                return this._IvalueList;
            }
            set
            {
                this._IvalueList = value;
            }
        }

        public int Level
        {
            get
            {
                return this._level;
            }
            set
            {
                this._level = value;
            }
        }

        public int Levels
        {
            get
            {
                return this._levels;
            }
            set
            {
                this._levels = value;
            }
        }

        public object oData
        {
            get
            {
                return this._oData;
            }
            set
            {
                this._oData = value;
            }
        }

        public int OrdInt
        {
            get
            {
                return this._ordInt;
            }
            set
            {
                this._ordInt = value;
            }
        }

        public string OrdStr
        {
            get
            {
                return this._ordStr;
            }
            set
            {
                this._ordStr = value;
            }
        }

        /// <summary>
        /// 获取一个值，该值表示记录数。
        /// </summary>
        public int RowCount
        {
            get
            {
                // A leaf counts as one row, so a node's RowCount is the number of leaves under it;
                // e.g. children with 2 and 1 leaves give 3. The subtree is walked again on every
                // read, and getLeaf reads this value at each level it passes.
                if (this._Data.Count == 0)
                {
                    return 1;
                }
                int rowCount = 0;
                foreach (NodeData data in this._Data)
                {
                    rowCount += data.RowCount;
                }
                return rowCount;
            }
        }


        /// <summary>
        /// Setting it neither adds the node to nor removes it from any child list.
        /// </summary>
        public NodeData parentData
        {
            set { this._parentData = value; }
            get { return this._parentData; }
        }

        public NodeData childData
        {
            set { this._childData = value; }
            get { return this._childData; }
        }

        public string Text
        {
            set { this._text = value; }
            get { return this._text; }
        }

        public decimal[] totalValue
        {
            set { this._totalValue = value; }
            get { return this._totalValue; }
        }

        public decimal[] valueList
        {
            set { this._valueList = value; }
            get { return this._valueList; }
        }
    }
}
