// Stand-in for DevExpress's grid (DevExpress is served by no registry here): a GridControl holding a
// DataGridView that shows the bound rows, and a GridView that reads and focuses them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid
{
    public class GridControl : Control, ISupportInitialize
    {
        internal readonly DataGridView Grid = new DataGridView
        {
            Dock = DockStyle.Fill,
            AllowUserToAddRows = false,
            AllowUserToDeleteRows = false,
            MultiSelect = false,
            SelectionMode = DataGridViewSelectionMode.FullRowSelect,
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
        };
        private object dataSource;

        public GridControl()
        {
            Controls.Add(Grid);
        }

        /// <summary>
        /// Setting MainView or adding to ViewCollection does not link a view in this stub; the
        /// view's GridControl must also be set, or reading the view's Grid throws. DevExpress joins
        /// the view and the control itself.
        /// </summary>
        public BaseView MainView { get; set; }
        public List<BaseView> ViewCollection { get; } = new List<BaseView>();
        public event EventHandler DataSourceChanged;

        /// <summary>Binding rebuilds the columns from the data, then DataSourceChanged is raised.</summary>
        public object DataSource
        {
            get { return dataSource; }
            set
            {
                dataSource = value;
                Grid.DataSource = value;
                DataSourceChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public abstract class BaseView : Component, ISupportInitialize
    {
        public GridControl GridControl { get; set; }
        public string Name { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridView : BaseView
    {
        public GridView()
        {
            OptionsView = new GridOptionsView(this);
            OptionsBehavior = new GridOptionsBehavior(this);
        }

        internal DataGridView Grid { get { return GridControl.Grid; } }
        public GridOptionsView OptionsView { get; private set; }
        public GridOptionsBehavior OptionsBehavior { get; private set; }
        public GridColumnCollection Columns { get { return new GridColumnCollection(Grid); } }
        public int RowCount { get { return Grid.Rows.Count; } }

        /// <summary>The index of the focused row on screen; -1 when there is none.</summary>
        public int FocusedRowHandle
        {
            // The on-screen row index serves as the row handle here, so there are no group rows
            // with the negative handles DevExpress uses.
            get { return Grid.CurrentRow == null ? -1 : Grid.CurrentRow.Index; }
            set
            {
                if (value < 0 || value >= RowCount)
                    return;
                foreach (DataGridViewCell cell in Grid.Rows[value].Cells)
                    if (cell.Visible)
                    {
                        Grid.CurrentCell = cell;
                        break;
                    }
            }
        }

        public void BestFitColumns()
        {
            Grid.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
        }

        public DataRow GetDataRow(int rowHandle)
        {
            if (rowHandle < 0 || rowHandle >= RowCount)
                return null;
            DataRowView view = Grid.Rows[rowHandle].DataBoundItem as DataRowView;
            return view == null ? null : view.Row;
        }

        public DataRow GetFocusedDataRow()
        {
            return GetDataRow(FocusedRowHandle);
        }

        public object GetFocusedRowCellValue(string fieldName)
        {
            DataRow row = GetFocusedDataRow();
            return row == null ? null : row[fieldName];
        }
    }

    public class GridOptionsView
    {
        private readonly GridView view;
        internal GridOptionsView(GridView view) { this.view = view; }

        /// <summary>
        /// Only stored in this stub, which draws no group panel; in DevExpress it shows or hides
        /// the panel used for grouping by column.
        /// </summary>
        public bool ShowGroupPanel { get; set; }

        /// <summary>True stretches the columns over the grid's width; false keeps their own widths.</summary>
        public bool ColumnAutoWidth
        {
            get { return view.Grid.AutoSizeColumnsMode == DataGridViewAutoSizeColumnsMode.Fill; }
            set { view.Grid.AutoSizeColumnsMode = value ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None; }
        }
    }

    public class GridOptionsBehavior
    {
        private readonly GridView view;
        internal GridOptionsBehavior(GridView view) { this.view = view; }

        public bool Editable
        {
            get { return !view.Grid.ReadOnly; }
            set { view.Grid.ReadOnly = !value; }
        }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public class GridColumnCollection : IEnumerable<GridColumn>
    {
        private readonly DataGridView grid;
        internal GridColumnCollection(DataGridView grid) { this.grid = grid; }

        /// <summary>The column bound to that field; null when there is none.</summary>
        public GridColumn this[string fieldName]
        {
            get
            {
                foreach (GridColumn column in this)
                    if (column.FieldName == fieldName)
                        return column;
                return null;
            }
        }

        public IEnumerator<GridColumn> GetEnumerator()
        {
            foreach (DataGridViewColumn column in grid.Columns)
                yield return new GridColumn(column);
        }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class GridColumn
    {
        private readonly DataGridViewColumn column;
        internal GridColumn(DataGridViewColumn column) { this.column = column; }

        public string FieldName { get { return column.DataPropertyName; } }
        public string Caption { get { return column.HeaderText; } set { column.HeaderText = value; } }
        public bool Visible { get { return column.Visible; } set { column.Visible = value; } }
        /// <summary>
        /// Keeps DisplayIndex for hidden columns too, while DevExpress gives -1 as a hidden
        /// column's VisibleIndex.
        /// </summary>
        public int VisibleIndex { get { return column.DisplayIndex; } set { column.DisplayIndex = value; } }
    }
}
