using System.Data;
using DevExpress.XtraReports.UI;

namespace ReportManager
{
    public static class SizeManager
    {
        /// <summary>
        /// Loads the template file as a report layout and opens the report designer on it, with the
        /// data set as its data source.
        /// </summary>
        public static void DesignReport(string fileName, DataSet dataSource)
        {
            using (XtraReport report = new XtraReport())
            {
                report.LoadLayout(fileName);
                report.DataSource = dataSource;
                new ReportDesignTool(report).ShowDesignerDialog();
            }
        }
    }
}
