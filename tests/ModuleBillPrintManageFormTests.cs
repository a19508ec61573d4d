/*
 * Drives ModuleBillPrintManageForm against the PrintTemplate table, reached through Generic, and
 * against the PrintSchema\ReportSchema folder. The tests check grid cells, file names, file
 * contents and the texts of the dialogs the form raises. Row writes a template to both the table
 * and the folder before Open builds the form. Click then runs one toolbar action while a timer
 * records each dialog in seen and answers it. Parallel runs are switched off for the assembly
 * because the tests share the database, both folders and Application.OpenForms.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Torvoza.Core;
using Torvoza.Fgs.Agent;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Torvoza.Eip.Tests
{
    /// <summary>
    /// Each test opens the real form for its own module, as Program does, clicks its bar items and
    /// answers its dialogs from a timer. Rows and files that a test made are removed after it.
    /// </summary>
    public sealed class ModuleBillPrintManageFormTests : IDisposable
    {
        private static readonly string Folder = Path.Combine(Application.StartupPath, "PrintSchema", "ReportSchema");
        private static readonly string Plugins = Path.Combine(Application.StartupPath, "Plugins");
        private static readonly Action<Form> Ok = f => f.DialogResult = DialogResult.OK;
        private static readonly Action<Form> Yes = f => f.DialogResult = DialogResult.Yes;
        private static readonly Action<Form> Cancel = f => f.DialogResult = DialogResult.Cancel;
        /// <summary>
        /// Listed when xUnit builds the instance for one test, so Dispose deletes only the files
        /// that appeared during that test.
        /// </summary>
        private readonly string[] shipped = Directory.GetFiles(Folder);
        /// <summary>
        /// Each module a test wrote or opened; Dispose clears all of its rows, including those the
        /// form added.
        /// </summary>
        private readonly HashSet<string> modules = new HashSet<string>();
        /// <summary>
        /// One entry per dialog, in the order each became the top form: its title, then the texts
        /// of all its controls.
        /// </summary>
        private readonly List<string> seen = new List<string>();
        private ModuleBillPrintManageForm form;

        public void Dispose()
        {
            if (form != null)
                form.Dispose();
            foreach (string file in Directory.GetFiles(Folder).Except(shipped))
                File.Delete(file);
            // Only the plugin test creates this folder; removing it keeps later tests from finding
            // Plugin.
            if (Directory.Exists(Plugins))
                Directory.Delete(Plugins, true);
            foreach (string module in modules)
                Generic.Execute("DELETE FROM PrintTemplate WHERE ModuleID = @p0", module);
        }

        [Theory]
        [InlineData("wpurchase", "单据打印管理 - 采购单")]
        [InlineData("location", "打印管理 - 默认")]
        [InlineData("t-open", "单据打印管理 - 默认")]
        public void OpenShowsTitleAndRowsInOrder(string module, string title)
        {
            // The rows are inserted out of order, so the expected 次 before 默认 shows the grid
            // sorted by OrderIndex.
            Row(module, "默认", "TOpen_02.repx", 2, 1);
            Row(module, "次", "TOpen_01.repx", 1);
            Open(module);
            Assert.Equal(title, form.Text);
            Assert.Equal(new[] { "次", "默认" }, Cells("TemplateName"));
            Assert.Equal(new[] { "编号", "模版名称", "模版文件名 " }, View.Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).Select(c => c.Caption));
        }

        [Fact]
        public void NewCopiesStockTemplateUnderNextNumber()
        {
            // Differs in case from the other tests' wpurchase, which gives this test its own rows
            // while still expecting the stock Purchase.repx.
            Open("WPurchase");
            Click("新建", Name("甲"));
            // With no rows, the first New is expected to give Purchase_01; a second New numbers
            // after it, giving Purchase_02, and copies Purchase.repx.
            View.FocusedRowHandle = 0;
            Click("新建", Name("乙"));
            Assert.Equal(new[] { "甲", "乙" }, Cells("TemplateName"));
            Assert.Equal(new[] { "Purchase_01.repx", "Purchase_02.repx" }, Cells("FileName"));
            Assert.Equal(File.ReadAllText(Path.Combine(Folder, "Purchase.repx")), File.ReadAllText(Path.Combine(Folder, "Purchase_02.repx")));
            Assert.Contains("新建模版", seen[0]);
        }

        [Fact]
        public void NewWithoutStockTemplateShowsMessage()
        {
            Open("t-nostock");
            // The name is asked for first, and only then is the missing stock file reported,
            // answered by Ok as seen[1].
            Click("新建", Name("甲"), Ok);
            Assert.Contains("不存在文件", seen[1]);
            Assert.Equal(0, View.RowCount);
        }

        [Fact]
        public void NewFileNamesAreNumberedAfterTheHighest()
        {
            Row(" wpurchase", "a", "Purchase_03.repx", 1);
            Row(" wpurchase", "b", "Purchase_12.repx", 2);
            Row(" wpurchase", "c", "A#NULL#NULL#.repx", 3);
            Open(" wpurchase");
            Click("新建", Name("d"));
            // The highest number, 12, makes New give Purchase_13. Copying the marked name, which
            // has no number, is expected to give #NULL#NULL#_01.repx, without the leading A.
            View.FocusedRowHandle = 2;
            Click("副本", Name("e"));
            Assert.Equal(new[] { "Purchase_03.repx", "Purchase_12.repx", "A#NULL#NULL#.repx", "Purchase_13.repx", "#NULL#NULL#_01.repx" }, Cells("FileName"));
        }

        [Fact]
        public void NameDialogRefusesEmptyName()
        {
            Open("wpurchase ");
            // Trace: the blank name makes OperatForm show its message, answered by Ok. The name
            // dialog is then the top form again and is noted a second time before Cancel closes
            // it, so three entries.
            Click("新建", Name("  "), Ok, Cancel);
            Assert.Contains("模版名称不能为空", seen[1]);
            Assert.Equal(3, seen.Count);
            Assert.Equal(0, View.RowCount);
        }

        [Fact]
        public void CopyAddsNumberedCopyOfFocusedTemplate()
        {
            Row("t-copy", "A", "TCopy.repx", 1, 1);
            Row("t-copy", "B", "TCopy_01.repx", 2);
            Open("t-copy");
            // Copy numbers after the highest TCopy file, giving TCopy_02, and copies the source's
            // text, which Row set to the template name A.
            Click("副本", Name("C"));
            Assert.Equal(new[] { "TCopy.repx", "TCopy_01.repx", "TCopy_02.repx" }, Cells("FileName"));
            Assert.Equal("C", Cells("TemplateName")[2]);
            Assert.Equal(2, View.FocusedRowHandle);
            Assert.Equal("A", File.ReadAllText(Path.Combine(Folder, "TCopy_02.repx")));
            Assert.Contains("复制模版", seen[0]);
            View.FocusedRowHandle = 1;
            // Copies of TCopy_01.repx are expected to number on that name: TCopy_01_02, then
            // TCopy_01_03.
            Click("副本", Name("D"));
            View.FocusedRowHandle = 1;
            Click("副本", Name("E"));
            Assert.Equal(new[] { "TCopy_01_02.repx", "TCopy_01_03.repx" }, Cells("FileName").Skip(3));
        }

        [Fact]
        public void RenameKeepsFocusOnRow()
        {
            Row("t-rename", "A", "TRename.repx", 1);
            Row("t-rename", "B", "TRename_01.repx", 2);
            Open("t-rename");
            View.FocusedRowHandle = 1;
            Click("重命名", Name("新名"));
            Assert.Equal(new[] { "A", "新名" }, Cells("TemplateName"));
            Assert.Equal(1, View.FocusedRowHandle);
            Assert.Contains("重命名模版", seen[0]);
        }

        [Fact]
        public void DeleteRemovesRowAndFileAndRefusesDefault()
        {
            Row("t-delete", "A", "TDelete.repx", 1, 1);
            Row("t-delete", "B", "TDelete_01.repx", 2);
            Row("t-delete", "C", "TDelete_02.repx", 3);
            Row("t-delete", "D", "TDelete_03.repx", 4);
            Open("t-delete");
            View.FocusedRowHandle = 1;
            // Deleting B at OrderIndex 2 moves C and D from 3 and 4 to 2 and 3, as
            // DeleteByModuleID renumbers, and removes B's file.
            Click("删除", Yes);
            Assert.Equal(new[] { "A", "C", "D" }, Cells("TemplateName"));
            Assert.Equal(new[] { "1", "2", "3" }, Cells("OrderIndex"));
            Assert.False(File.Exists(Path.Combine(Folder, "TDelete_01.repx")));
            // The default row A is expected to be focused now and refused; seen[0] was the delete
            // confirmation.
            Click("删除", Ok);
            Assert.Contains("默认模板无法删除", seen[1]);
            Assert.Equal(3, View.RowCount);
        }

        [Fact]
        public void MoveSwapsWithNeighbourAndStopsAtEnds()
        {
            Row("t-move", "A", "TMove.repx", 1);
            Row("t-move", "B", "TMove_01.repx", 2);
            Row("t-move", "C", "TMove_02.repx", 3);
            Open("t-move");
            View.FocusedRowHandle = 1;
            // Trace: up moves B before A, and a second up at the top is refused. Two downs then
            // carry B from the first row past A and C to the last.
            Click("上移");
            Assert.Equal(new[] { "B", "A", "C" }, Cells("TemplateName"));
            Assert.Equal(0, View.FocusedRowHandle);
            Click("上移", Ok);
            Assert.Contains("当前选中模板已经是第一个！", seen[0]);
            Click("下移");
            Click("下移");
            Assert.Equal(new[] { "A", "C", "B" }, Cells("TemplateName"));
            Assert.Equal(new[] { "1", "2", "3" }, Cells("OrderIndex"));
            Assert.Equal(2, View.FocusedRowHandle);
            Click("下移", Ok);
            Assert.Contains("当前选中模板已经是最后一个！", seen[1]);
        }

        [Fact]
        public void DesignOpensDesignerOnFocusedTemplate()
        {
            Row("t-design", "A", "TDesign.repx", 1);
            Open("t-design");
            // The designer window lists each table as name: columns, so "DS1: Field" shows which
            // data set it was given.
            form.DesignDataSource1 = Data("DS1");
            Click("设计", Ok);
            Assert.Contains("报表设计 - TDesign.repx", seen[0]);
            Assert.Contains("DS1: Field", seen[0]);
        }

        [Fact]
        public void DesignChoosesDataByMarkerEntryAndPlugin()
        {
            Row("WPURCHASE", "a", "P#NULL#NULL#.repx", 1);
            Row("WPURCHASE", "b", "Special_01.repx", 2);
            Row("WPURCHASE", "c", "TPlugin.repx", 3);
            Open("WPURCHASE");
            form.DesignDataSource1 = Data("DS1");
            form.DesignDataSource2 = Data("DS2");
            // Expected routing: the marked name gets DesignDataSource2, and Special_01.repx gets
            // the entry keyed by its name without _01. TPlugin.repx gets the plugin's data.
            form.DictExData = new Dictionary<string, DataSet> { { "Special.repx", Data("EX") } };
            Click("设计", Ok);
            // The plugin becomes available only after the first design, by copying this test
            // assembly, which holds Plugin, into Plugins.
            Directory.CreateDirectory(Plugins);
            File.Copy(typeof(Plugin).Assembly.Location, Path.Combine(Plugins, "Plugin.dll"));
            View.FocusedRowHandle = 1;
            Click("设计", Ok);
            View.FocusedRowHandle = 2;
            Click("设计", Ok);
            Assert.Contains("DS2: Field", seen[0]);
            Assert.Contains("EX: Field", seen[1]);
            Assert.Contains("PLUGIN: Field", seen[2]);
        }

        [Fact]
        public void RowActionWithoutRowAsksForTemplate()
        {
            Open("t-norow");
            Click("删除", Ok);
            Assert.Contains("请选择模版！", seen.Single());
        }

        [Fact]
        public void ExitClosesForm()
        {
            Open("t-exit");
            Click("退出");
            Assert.True(form.IsDisposed);
        }

        public static DataSet Data(string table)
        {
            // Public so Plugin can build its data: one table with the single column Field that the
            // designer assertions look for.
            DataSet ds = new DataSet();
            ds.Tables.Add(table).Columns.Add("Field");
            return ds;
        }

        private GridView View
        {
            get { return (GridView)form.Controls.OfType<GridControl>().Single().MainView; }
        }

        private string[] Cells(string field)
        {
            return Enumerable.Range(0, View.RowCount).Select(i => View.GetDataRow(i)[field].ToString()).ToArray();
        }

        private void Row(string module, string name, string file, int orderIndex, int isDefault = 0)
        {
            modules.Add(module);
            // VALUES without a column list fills the table's columns in their declared order.
            Generic.Execute("INSERT INTO PrintTemplate VALUES (@p0, @p1, @p2, @p3, @p4, @p5)", Guid.NewGuid(), module, name, file, orderIndex, isDefault);
            // An existing file, such as a stock template, is left as it is; a new file holds the
            // template name as its text.
            if (!File.Exists(Path.Combine(Folder, file)))
                File.WriteAllText(Path.Combine(Folder, file), name);
        }

        private void Open(string module)
        {
            modules.Add(module);
            form = new ModuleBillPrintManageForm { ModuleID = module };
            form.Show();
        }

        private static Action<Form> Name(string name)
        {
            return f =>
            {
                // OperatForm has exactly one TextBox; clicking the accept button goes through
                // btnOK_Click and its empty-name check.
                f.Controls.OfType<TextBox>().Single().Text = name;
                ((Button)f.AcceptButton).PerformClick();
            };
        }

        /// <summary>
        /// Clicks the bar item of that caption. Each dialog that opens over the form is noted in seen
        /// with its texts and answered by the next answer, or cancelled when there is none left.
        /// </summary>
        private void Click(string caption, params Action<Form>[] answers)
        {
            Queue<Action<Form>> queue = new Queue<Action<Form>>(answers);
            bool pending = false;
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += delegate
                {
                    // The last open form is the newest dialog. The tick skips the main form, a
                    // dialog not yet visible, one already answered, and one whose answer is still
                    // queued.
                    Form top = Application.OpenForms.Cast<Form>().Last();
                    if (pending || top == form || !top.Visible || top.DialogResult != DialogResult.None)
                        return;
                    pending = true;
                    // The answer is posted to run after this tick returns, so an answer that opens
                    // a nested modal box does not run inside the tick handler.
                    top.BeginInvoke((MethodInvoker)delegate
                    {
                        // Cleared before answering, so ticks during such a nested box can still
                        // answer it. A dialog with no planned answer left is cancelled, so the
                        // test cannot hang.
                        pending = false;
                        seen.Add(top.Text + " " + Texts(top));
                        (queue.Count > 0 ? queue.Dequeue() : Cancel)(top);
                    });
                };
                timer.Start();
                // PerformClick returns only after every modal dialog it opened has closed; First
                // throws when no item has that caption.
                form.Controls.OfType<Bar>().SelectMany(bar => bar.ItemLinks).First(link => link.Item.Caption == caption).Item.PerformClick();
            }
            Assert.Empty(queue);
        }

        private static string Texts(Control control)
        {
            // Recursive, so texts inside nested panels, such as a message box's label, are
            // included.
            return string.Join(" ", control.Controls.Cast<Control>().Select(c => c.Text + " " + Texts(c)));
        }
    }

    /// <summary>An outside module's design data, found in the Plugins folder.</summary>
    public class Plugin : IGetPrintDesignDataFrame
    {
        public DataSet GetPrintDesignDataFrame(string moduleID, string fileName)
        {
            // Gives null for other files, so only TPlugin.repx gets this data.
            return fileName.Contains("TPlugin") ? ModuleBillPrintManageFormTests.Data("PLUGIN") : null;
        }
    }
}
