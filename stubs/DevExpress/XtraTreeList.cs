// Stands in for DevExpress WinForms (a commercial control suite, not served by any registry):
// DevExpress.XtraTreeList, only the members this tree uses: a plain TreeView whose nodes are
// built from a list of records linked by key and parent properties, read by reflection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList.Columns
{
    public class TreeListColumn : DevExpress.Utils.BoundColumn
    {
        public string Caption { get; set; }
        public int Width { get; set; }
    }

    public class TreeListColumnCollection : List<TreeListColumn>
    {
    }
}

namespace DevExpress.XtraTreeList.Nodes
{
    public class TreeListNode : TreeNode
    {
        internal TreeListNode(TreeList treeList, object record, string text)
            : base(text)
        {
            TreeList = treeList;
            Record = record;
        }

        public TreeList TreeList { get; private set; }

        internal object Record { get; private set; }
    }
}

namespace DevExpress.XtraTreeList
{
    public class TreeListOptionsBehavior
    {
        public TreeListOptionsBehavior()
        {
            AllowExpandOnDblClick = true;
            Editable = true;
        }

        public bool AllowExpandOnDblClick { get; set; }
        /// <summary>
        /// Never read here, and nodes cannot be edited, unlike DevExpress, where true lets cells be
        /// edited in place.
        /// </summary>
        public bool Editable { get; set; }
    }

    public class TreeListHitInfo
    {
        public TreeListNode Node { get; internal set; }
    }

    /// <summary>
    /// Each record of DataSource is a node; a record whose ParentFieldName value equals another
    /// record's KeyFieldName value is that record's child, every other record is a root. A node
    /// shows its visible columns' values in VisibleIndex order (or the record's ToString when
    /// there are none). RefreshDataSource rebuilds the nodes, all expanded, and keeps the focus
    /// on the same key (else on the first node).
    /// </summary>
    public class TreeList : TreeView, ISupportInitialize
    {
        private const int WM_LBUTTONDBLCLK = 0x0203;
        private readonly TreeListColumnCollection columns = new TreeListColumnCollection();
        private readonly TreeListOptionsBehavior optionsBehavior = new TreeListOptionsBehavior();
        private object dataSource;
        /// <summary>
        /// Empty, so records stay unlinked until both names are set; DevExpress starts them at ID
        /// and ParentID.
        /// </summary>
        private string keyFieldName = string.Empty;
        private string parentFieldName = string.Empty;
        private bool doubleClicking;

        public TreeList()
        {
            HideSelection = false;
        }

        public TreeListColumnCollection Columns
        {
            get { return columns; }
        }

        public TreeListOptionsBehavior OptionsBehavior
        {
            get { return optionsBehavior; }
        }

        public object DataSource
        {
            get { return dataSource; }
            set { dataSource = value; RefreshDataSource(); }
        }

        public string KeyFieldName
        {
            get { return keyFieldName; }
            set { keyFieldName = value; RefreshDataSource(); }
        }

        public string ParentFieldName
        {
            get { return parentFieldName; }
            set { parentFieldName = value; RefreshDataSource(); }
        }

        public TreeListNode FocusedNode
        {
            get { return SelectedNode as TreeListNode; }
            set { SelectedNode = value; }
        }

        public object GetDataRecordByNode(TreeListNode node)
        {
            return node == null ? null : node.Record;
        }

        public TreeListHitInfo CalcHitInfo(Point point)
        {
            TreeListHitInfo info = new TreeListHitInfo();
            info.Node = GetNodeAt(point) as TreeListNode;
            return info;
        }

        public void RefreshDataSource()
        {
            object focusedKey = FocusedNode == null ? null : GetValue(FocusedNode.Record, keyFieldName);
            TreeListNode focus = null;

            BeginUpdate();
            Nodes.Clear();
            IEnumerable records = dataSource as IEnumerable;
            if (records != null)
            {
                List<TreeListColumn> shown = columns.FindAll(delegate(TreeListColumn column) { return column.Visible; });
                shown.Sort(delegate(TreeListColumn a, TreeListColumn b) { return a.VisibleIndex.CompareTo(b.VisibleIndex); });

                List<TreeListNode> nodes = new List<TreeListNode>();
                Dictionary<object, TreeListNode> byKey = new Dictionary<object, TreeListNode>();
                foreach (object record in records)
                {
                    TreeListNode node = new TreeListNode(this, record, GetText(record, shown));
                    nodes.Add(node);
                    object key = GetValue(record, keyFieldName);
                    if (key != null && !byKey.ContainsKey(key))
                        byKey.Add(key, node);
                    if (focus == null && key != null && key.Equals(focusedKey))
                        focus = node;
                }
                foreach (TreeListNode node in nodes)
                {
                    object parent = GetValue(node.Record, parentFieldName);
                    TreeListNode parentNode;
                    if (parent != null && byKey.TryGetValue(parent, out parentNode) && parentNode != node)
                        parentNode.Nodes.Add(node);
                    else
                        Nodes.Add(node);
                }
                ExpandAll();
            }
            if (focus == null && Nodes.Count > 0)
                focus = (TreeListNode)Nodes[0];
            SelectedNode = focus;
            EndUpdate();
        }

        private static object GetValue(object record, string field)
        {
            if (record == null || string.IsNullOrEmpty(field))
                return null;
            PropertyInfo property = record.GetType().GetProperty(field);
            return property == null ? null : property.GetValue(record, null);
        }

        private static string GetText(object record, List<TreeListColumn> shown)
        {
            if (shown.Count == 0)
                return Convert.ToString(record);
            string[] values = new string[shown.Count];
            for (int i = 0; i < shown.Count; i++)
                values[i] = Convert.ToString(GetValue(record, shown[i].FieldName));
            // One text per node; DevExpress gives each visible column its own cell.
            return string.Join(" | ", values);
        }

        protected override void WndProc(ref Message m)
        {
            if (m.Msg != WM_LBUTTONDBLCLK)
            {
                base.WndProc(ref m);
                return;
            }
            // A double click toggles the node inside the base call; AllowExpandOnDblClick decides.
            doubleClicking = true;
            try
            {
                base.WndProc(ref m);
            }
            finally
            {
                doubleClicking = false;
            }
        }

        protected override void OnBeforeExpand(TreeViewCancelEventArgs e)
        {
            if (doubleClicking && !optionsBehavior.AllowExpandOnDblClick)
                e.Cancel = true;
            base.OnBeforeExpand(e);
        }

        protected override void OnBeforeCollapse(TreeViewCancelEventArgs e)
        {
            if (doubleClicking && !optionsBehavior.AllowExpandOnDblClick)
                e.Cancel = true;
            base.OnBeforeCollapse(e);
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            RefreshDataSource();
        }
    }
}
