// Stand-in for DevExpress's reports (DevExpress is served by no registry here). The report designer
// is not rebuilt: its window shows the layout file's name and text and the data source's tables
// with their columns, and closes.
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraReports.UI
{
    public class XtraReport : Component
    {
        public string LayoutFile { get; private set; }
        public string Layout { get; private set; }
        public object DataSource { get; set; }

        public void LoadLayout(string fileName)
        {
            Layout = File.ReadAllText(fileName);
            LayoutFile = fileName;
        }
    }

    public class ReportDesignTool
    {
        private readonly XtraReport report;
        public ReportDesignTool(XtraReport report) { this.report = report; }

        public void ShowDesignerDialog()
        {
            string text = report.LayoutFile + "\r\n\r\n" + report.Layout + "\r\n";
            DataSet dataSet = report.DataSource as DataSet;
            if (dataSet != null)
                foreach (DataTable table in dataSet.Tables)
                    text += "\r\n" + table.TableName + ": " + string.Join(", ", table.Columns.Cast<DataColumn>().Select(column => column.ColumnName));
            using (Form form = new Form { Text = "报表设计 - " + Path.GetFileName(report.LayoutFile), ClientSize = new Size(600, 400) })
            {
                form.Controls.Add(new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill, Text = text });
                form.ShowDialog();
            }
        }
    }
}
