// Stands in for DevExpress WinForms (a commercial control suite, not served by any registry):
// DevExpress.XtraGrid and its Columns and Views namespaces, only the members this tree uses:
// an editable DataGridView bound to the data source list, with the main view's columns.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Columns
{
    /// <summary>
    /// A column of the grid; Caption and ToolTip reach its header once it is shown.
    /// </summary>
    public class GridColumn : DevExpress.Utils.BoundColumn
    {
        private string caption;
        private string toolTip;
        internal DataGridViewColumn view;

        public string Caption
        {
            get { return caption; }
            set
            {
                caption = value;
                if (view != null)
                    view.HeaderText = value;
            }
        }

        public string ToolTip
        {
            get { return toolTip; }
            set
            {
                toolTip = value;
                if (view != null)
                    view.ToolTipText = value;
            }
        }

    }

    public class GridColumnCollection : List<GridColumn>
    {
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public class BaseView : Component, ISupportInitialize
    {
        public string Name { get; set; }

        public GridControl GridControl { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class ColumnView : BaseView
    {
        private readonly GridColumnCollection columns = new GridColumnCollection();

        public GridColumnCollection Columns
        {
            get { return columns; }
        }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridView : ColumnView
    {
    }
}

namespace DevExpress.XtraGrid.Views.Layout
{
    /// <summary>
    /// Shown as the same table as a GridView here; DevExpress lays its records out as cards.
    /// </summary>
    public class LayoutView : ColumnView
    {
    }
}

namespace DevExpress.XtraGrid
{
    public class ViewRepositoryCollection : List<BaseView>
    {
    }

    public class GridControlNavigator
    {
        public string Name { get; set; }
    }

    /// <summary>
    /// Shows the DataSource list in a DataGridView with the visible columns of MainView in
    /// VisibleIndex order; cells edit the rows' properties. RefreshDataSource rereads the list.
    /// </summary>
    public class GridControl : Control, ISupportInitialize
    {
        private readonly DataGridView grid = new DataGridView();
        private readonly BindingSource binding = new BindingSource();
        private readonly ViewRepositoryCollection views = new ViewRepositoryCollection();
        private readonly GridControlNavigator embeddedNavigator = new GridControlNavigator();
        private BaseView mainView;

        public GridControl()
        {
            grid.Dock = DockStyle.Fill;
            grid.AutoGenerateColumns = false;
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            grid.DataSource = binding;
            Controls.Add(grid);
        }

        public object DataSource
        {
            get { return binding.DataSource; }
            set { binding.DataSource = value; BuildColumns(); }
        }

        public BaseView MainView
        {
            get { return mainView; }
            set
            {
                mainView = value;
                if (value != null && !views.Contains(value))
                    views.Add(value);
                BuildColumns();
            }
        }

        public ViewRepositoryCollection ViewCollection
        {
            get { return views; }
        }

        public ViewRepositoryCollection Views
        {
            get { return views; }
        }

        public GridControlNavigator EmbeddedNavigator
        {
            get { return embeddedNavigator; }
        }

        public bool FormsUseDefaultLookAndFeel { get; set; }

        /// <summary>
        /// Stored only: this stub shows no navigator, unlike DevExpress, where true shows one.
        /// </summary>
        public bool UseEmbeddedNavigator { get; set; }

        public void RefreshDataSource()
        {
            binding.ResetBindings(false);
        }

        private void BuildColumns()
        {
            grid.DataSource = null;
            grid.Columns.Clear();
            ColumnView view = mainView as ColumnView;
            if (view != null)
            {
                List<GridColumn> shown = new List<GridColumn>();
                foreach (GridColumn column in view.Columns)
                {
                    column.view = null;
                    if (column.Visible)
                        shown.Add(column);
                }
                shown.Sort(delegate(GridColumn a, GridColumn b) { return a.VisibleIndex.CompareTo(b.VisibleIndex); });
                foreach (GridColumn column in shown)
                {
                    DataGridViewTextBoxColumn gridColumn = new DataGridViewTextBoxColumn();
                    gridColumn.Name = column.Name;
                    // Always a text box column, unlike DevExpress, which shows a bool field as a
                    // check box.
                    gridColumn.DataPropertyName = column.FieldName;
                    gridColumn.HeaderText = column.Caption;
                    gridColumn.ToolTipText = column.ToolTip;
                    column.view = gridColumn;
                    grid.Columns.Add(gridColumn);
                }
            }
            grid.DataSource = binding;
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            BuildColumns();
        }
    }
}
