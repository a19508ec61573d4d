/*
 * Manages the list of print templates for one module: a grid shows the template rows, toolbar
 * commands add, copy, rename, delete, reorder or design them, and each command updates both the
 * database rows and the report files in the PrintSchema\ReportSchema folder under the application
 * directory. On load, the module ID picks a stock template file and a title, and then the grid is
 * filled. New and Copy first show a dialog whose TemplateName is kept on the form, then build a
 * fresh numbered file name and copy a source file to it. Design picks a DataSet from several
 * sources in turn, letting later sources override earlier ones, and opens the chosen file in the
 * report designer. ModuleID must be set before the form loads, because the load handler and every
 * command read it.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Collections.Generic;

using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors;

using Torvoza.Core;
using Torvoza.Common;
using Torvoza.Controls;
using Torvoza.Eip.Properties;

namespace Torvoza.Eip
{
    public class ModuleBillPrintManageForm : FormBill
    {
        /// <summary>
        /// Marker text for file names. Copy reuses it as the key, so the copy's name keeps the
        /// marker, and Design then uses DesignDataSource2 for that file in the listed modules.
        /// </summary>
        public string defaultTemplate2FileName = "#NULL#NULL#";

        private string _ModuleID;
        public string ModuleID
        {
            get { return _ModuleID; }
            set { _ModuleID = value; }
        }
        /// <summary>
        /// Keys are template file names. Design strips ".repx" from each key and switches to its
        /// DataSet when the selected file name contains the rest.
        /// </summary>
        public Dictionary<string, DataSet> DictExData;
        /// <summary>
        /// Data Design uses unless the marker rule, DictExData or a plugin supplies another
        /// DataSet.
        /// </summary>
        public DataSet DesignDataSource1;
        public DataSet DesignDataSource2;
        /// <summary>
        /// Set by ShowOperatForm when its dialog returns OK. CopyTemplate and Rename then read it,
        /// so the dialog must come first.
        /// </summary>
        public string TemplateName = string.Empty;
        /// <summary>
        /// 工具栏
        /// </summary>
        private ToolbarManager _BarManager = null;
        /// <summary>
        /// Stock template for the module, chosen on load. New copies it, and its base name seeds
        /// the new file's numbering.
        /// </summary>
        private string defaultFileName = "";
        private string formText = "";
        private System.ComponentModel.IContainer components = null;
        public ModuleBillPrintManageForm()
        {
            InitializeComponent();
            // The grid is read-only, so every change goes through the toolbar commands.
            devGridView.OptionsBehavior.Editable = false;
            // RefreshData replaces the DataSource each time, so this handler sets the captions and
            // layout again after every refresh.
            devGridControl.DataSourceChanged += new EventHandler(devGridControl_DataSourceChanged);
            this.StartPosition = FormStartPosition.CenterParent;
        }

        /// <summary>
        /// Sets the column captions, sizes the columns to their content, and moves OrderIndex to
        /// the first position.
        /// </summary>
        void devGridControl_DataSourceChanged(object sender, EventArgs e)
        {
            Dictionary<string, string> colDictionary = new Dictionary<string, string>()
            {
                {"OrderIndex","编号"},
                {"TemplateName","模版名称"},
                {"FileName","模版文件名 "}
            };

            LanguageManager.GridViewSetCaption(devGridView, "", colDictionary, true);
            devGridView.BestFitColumns();
            // Auto width is turned off after BestFitColumns so the fitted widths stay as they are
            // and aren't stretched to the grid's width.
            devGridView.OptionsView.ColumnAutoWidth = false;
            devGridView.Columns["OrderIndex"].VisibleIndex = 0;
        }

        #region 窗体加载

        /// <summary>
        /// The toolbar is built before the data is loaded. Module IDs are trimmed and lower-cased
        /// before matching, so "WPurchase " still selects Purchase.repx.
        /// </summary>
        private void ModuleBillPrintManageForm_Load(object sender, EventArgs e)
        {
            ToolbarSetting();
            switch (_ModuleID.Trim().ToLower())
            {
                // Some modules share a stock file, for example orderfutures and reneworder both
                // use Orders.repx, and only the title differs.
                case "wpurchase":
                    defaultFileName = "Purchase.repx";
                    formText = "采购单";
                    break;
                case "orderfutures":
                    defaultFileName = "Orders.repx";
                    formText = "期货订单";
                    break;
                case "reneworder":
                    defaultFileName = "Orders.repx";
                    formText = "补货订单";
                    break;

                case "wsorting":
                    defaultFileName = "Sorting.repx";
                    formText = "配货单";
                    break;

                case "renotice":
                    defaultFileName = "Renotice.repx";
                    formText = "退货通知";
                    break;

                case "wout":
                    defaultFileName = "WareDelivery.repx";
                    formText = "仓库出货";
                    break;

                case "wmoveout":
                    defaultFileName = "WareLoadOut.repx";
                    formText = "仓库调出";
                    break;

                case "wmovein":
                    defaultFileName = "WareLoadIn.repx";
                    formText = "仓库调入";
                    break;

                case "wreceipt":
                    defaultFileName = "PuReceipt.repx";
                    formText = "厂家来货";
                    break;
                case "wreturn":
                    defaultFileName = "WareReceiveReturn.repx";
                    formText = "仓库收退货";
                    break;
                case "wpurchasertn":
                    defaultFileName = "Pureturn.repx";
                    formText = "采购退货";
                    break;
                case "wpdstock":
                    defaultFileName = "WarePdStock.repx";
                    formText = "仓库盘点";
                    break;
                case "arrival":
                    defaultFileName = "WareArrival.repx";
                    formText = "厂家到货通知单";
                    break;
                case "warepurenotice":
                    defaultFileName = "WarePuRenotice.repx";
                    formText = "采购退货通知单";
                    break;

                case "crecive":
                    defaultFileName = "ShopReceive.repx";
                    formText = "渠道收货";
                    break;

                case "cshoprtn":
                    defaultFileName = "ShopDealereturn.repx";
                    formText = "渠道退货";
                    break;

                case "cmovein":
                    defaultFileName = "ShopLoadIn.repx";
                    formText = "渠道调入";
                    break;

                case "cmoveout":
                    defaultFileName = "ShopTout.repx";
                    formText = "渠道调出";
                    break;

                case "cpdstock":
                    defaultFileName = "ShopPdStock.repx";
                    formText = "渠道盘点";
                    break;
                case "shopreceivebysupply":
                    defaultFileName = "ShopReceiveBySupply.repx";
                    formText = "渠道采购收货";
                    break;
                case "shopreturnbysupply":
                    defaultFileName = "ShopReturnBySupply.repx";
                    formText = "渠道采购退货";
                    break;
                case "shoparrivalbysupply":
                    defaultFileName = "ShopArrival.repx";
                    formText = "渠道采购到货通知";
                    break;
                case "shoprenoticebysupply":
                    defaultFileName = "ShopPuRenotice.repx";
                    formText = "渠道采购退货通知";
                    break;
                default:
                    // Any other module reads its default template from the PrintTemplate table,
                    // filtered by module and IsDefault = 1. Single quotes in the ID are doubled so
                    // it fits inside the quoted filter. If no row comes back, defaultFileName and
                    // formText stay empty.
                    DataTable dtTemplate = Torvoza.Fgs.Agent.Generic.GetTableData("PrintTemplate", "FileName,TemplateName", "AND ModuleID='" + ModuleID.Replace("'", "''") + "' AND IsDefault = 1").Tables[0];
                    if (GenericCommon.IsHasRow(dtTemplate))
                    {
                        defaultFileName = dtTemplate.Rows[0]["FileName"].ToString().Trim();
                        formText = dtTemplate.Rows[0]["TemplateName"].ToString().Trim();
                    }
                    break;
            }
            // "location" isn't a case above, so it gets its file and title from the default branch
            // and only the title prefix differs.
            if (_ModuleID.Trim().ToLower() == "location")
            {
                this.Text = "打印管理 - " + formText.Trim();
            }
            else
            {
                this.Text = "单据打印管理 - " + formText.Trim();
            }

            // Loading the grid also triggers devGridControl_DataSourceChanged, which sets the
            // captions.
            RefreshData();
        }
        #endregion

        #region 工具栏
        /// <summary>
        /// 工具栏显示初始化
        /// </summary>
        private void ToolbarSetting()
        {
            // The first array lists the bar items to create. The second array holds only Exit.
            _BarManager = new ToolbarManager(barNavigation, imageList1, barStatus);
            _BarManager.InitToolbar(new ToolbarItems[]
                {	
					ToolbarItems.New,
                    ToolbarItems.Copy,
                    ToolbarItems.Modify,
                    ToolbarItems.Delete,
                    ToolbarItems.Up,
                    ToolbarItems.Down,
                    ToolbarItems.Design,
					ToolbarItems.Exit
                },
                new ToolbarItems[] {
					ToolbarItems.Exit
				});
            // The stock Copy and Modify items are relabelled to act as "copy" and "rename", and
            // Design gets its own caption and icon from the image list keys.
            _BarManager.GetBarItem(ToolbarItems.Copy).Caption = "副本";
            _BarManager.GetBarItem(ToolbarItems.Copy).Glyph = imageList1.Images["Copy"];
            _BarManager.GetBarItem(ToolbarItems.Modify).Caption = "重命名";
            _BarManager.GetBarItem(ToolbarItems.Up).Glyph = Resources.moveup_16x16;
            _BarManager.GetBarItem(ToolbarItems.Down).Glyph = Resources.movedown_16x16;
            _BarManager.GetBarItem(ToolbarItems.Design).Caption = "设计";
            _BarManager.GetBarItem(ToolbarItems.Design).Glyph = imageList1.Images["Charge"];

            _BarManager.GetBarItem(ToolbarItems.New).ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(ToolbarNew_Click);
            _BarManager.GetBarItem(ToolbarItems.Copy).ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(ToolbarCopy_Click);
            _BarManager.GetBarItem(ToolbarItems.Modify).ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(ToolbarModify_Click);
            _BarManager.GetBarItem(ToolbarItems.Delete).ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(ToolbarDelete_Click);
            _BarManager.GetBarItem(ToolbarItems.Up).ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(ToolbarUp_Click);
            _BarManager.GetBarItem(ToolbarItems.Down).ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(ToolbarDown_Click);
            _BarManager.GetBarItem(ToolbarItems.Design).ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(ToolbarDesign_Click);
            // BeginGroup puts a separator before Up and before Design, which sets the move buttons
            // and Design apart from the edit buttons.
            _BarManager.GetBarItem(ToolbarItems.Up).Links[0].BeginGroup = true;
            _BarManager.GetBarItem(ToolbarItems.Design).Links[0].BeginGroup = true;
        }

        /// <summary>
        /// 数据刷新
        /// </summary>
        private void RefreshData(int rowHandle = 0)
        {
            // The grid is filled with a fresh table for the module, and focus goes back to
            // rowHandle, which is the first row by default. Focus isn't set when the table is
            // empty.
            devGridControl.DataSource = Torvoza.Fgs.Agent.BillPrintManage.SelectByModuleID(_ModuleID);
            if (devGridView.RowCount > 0)
                devGridView.FocusedRowHandle = rowHandle;
        }

        /// <summary>
        /// 工具栏新建被点击
        /// </summary>
        private void ToolbarNew_Click(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Nothing is created unless the name dialog returns OK. The source is the module's
            // stock template, so a module whose defaultFileName stayed empty gets the "file not
            // found" message from CopyTemplate.
            if (!ShowOperatForm(OperatType.NewAdd))
                return;
            string path = Application.StartupPath + string.Format("\\PrintSchema\\ReportSchema\\{0}", defaultFileName);
            CopyTemplate(path, false);
        }

        /// <summary>
        /// 工具栏副本被点击
        /// </summary>
        private void ToolbarCopy_Click(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (!HasSelectedRowOnGridView())
                return;

            // The focused row's ID is passed to the dialog. The source is that row's own file, so
            // the copy starts from the current design and not from the stock one.
            if (!ShowOperatForm(OperatType.Copy, devGridView.GetFocusedRowCellValue("ID")))
                return;
            string strPath = Application.StartupPath + string.Format("\\PrintSchema\\ReportSchema\\{0}", ConvertService.ConvertToString(devGridView.GetFocusedRowCellValue("FileName")).Trim());
            CopyTemplate(strPath, true);
        }

        /// <summary>
        /// 工具栏重命名被点击
        /// </summary>
        private void ToolbarModify_Click(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // The focused row is saved before the dialog so the grid can focus the same position
            // again after the refresh.
            var newRowHandle = devGridView.FocusedRowHandle;
            if (!HasSelectedRowOnGridView())
                return;

            if (!ShowOperatForm(OperatType.Rename, devGridView.GetFocusedRowCellValue("ID")))
                return;
            Torvoza.Fgs.Agent.BillPrintManage.Rename(_ModuleID, ConvertService.ConvertToGuid(devGridView.GetFocusedRowCellValue("ID")), TemplateName);
            RefreshData(newRowHandle);
        }
        /// <summary>
        /// 工具栏删除被点击
        /// </summary>
        private void ToolbarDelete_Click(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (!HasSelectedRowOnGridView())
                return;

            // A row flagged IsDefault is refused before the confirmation prompt, so the module's
            // default template always keeps its row and file.
            if (ConvertService.ConvertToBool(devGridView.GetFocusedRowCellValue("IsDefault")))
            {
                BusinessCommon.ShowMessage("默认模板无法删除", "", MessageBoxIcon.Warning);
                return;
            }

            if (DialogResult.Yes == XtraMessageBox.Show("确定删除当前模版吗？", "删除模板",
                     MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2))
            {
                // The database row goes first. FileName is still read from the focused row here
                // because the grid keeps the old data until RefreshData runs two lines later.
                Torvoza.Fgs.Agent.BillPrintManage.DeleteByModuleID(_ModuleID, ConvertService.ConvertToGuid(devGridView.GetFocusedRowCellValue("ID")), ConvertService.ConvertToInt(devGridView.GetFocusedRowCellValue("OrderIndex")));
                string strFileName = Application.StartupPath + "\\PrintSchema\\ReportSchema\\" + ConvertService.ConvertToString(devGridView.GetFocusedRowCellValue("FileName")).Trim();
                DeleteTemplate(strFileName);
                RefreshData();
            }
        }

        /// <summary>
        /// 工具栏上移被点击
        /// </summary>
        private void ToolbarUp_Click(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (!HasSelectedRowOnGridView())
                return;

            // Row handle 0 is the first visible row, so there's nothing above it to swap with.
            if (devGridView.FocusedRowHandle == 0)
            {
                BusinessCommon.ShowMessage("当前选中模板已经是第一个！", "");
                return;
            }
            int intIndex = devGridView.FocusedRowHandle;
            DataRow drNew = devGridView.GetDataRow(intIndex - 1);
            // The focused row's OrderIndex and ID and those of the row above are sent together so
            // the two can swap places. After the refresh, focus moves to the row's new position
            // one step up.
            Torvoza.Fgs.Agent.BillPrintManage.MoveOrderIndex(ConvertService.ConvertToInt(devGridView.GetFocusedRowCellValue("OrderIndex")), ConvertService.ConvertToGuid(devGridView.GetFocusedRowCellValue("ID")), ConvertService.ConvertToInt(drNew["OrderIndex"]), ConvertService.ConvertToGuid(drNew["ID"]), _ModuleID);
            RefreshData();
            devGridView.FocusedRowHandle = intIndex - 1;
        }

        /// <summary>
        /// 工具栏下移被点击
        /// </summary>
        private void ToolbarDown_Click(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (!HasSelectedRowOnGridView())
                return;

            // The focused handle equals RowCount - 1 only on the last row.
            if (devGridView.RowCount - 1 == devGridView.FocusedRowHandle)
            {
                BusinessCommon.ShowMessage("当前选中模板已经是最后一个！", "");
                return;
            }
            int intIndex = devGridView.FocusedRowHandle;
            DataRow drNew = devGridView.GetDataRow(intIndex + 1);
            // Same swap as Up, with the row below. Focus follows the moved row down one position.
            Torvoza.Fgs.Agent.BillPrintManage.MoveOrderIndex(ConvertService.ConvertToInt(devGridView.GetFocusedRowCellValue("OrderIndex")), ConvertService.ConvertToGuid(devGridView.GetFocusedRowCellValue("ID")), ConvertService.ConvertToInt(drNew["OrderIndex"]), ConvertService.ConvertToGuid(drNew["ID"]), _ModuleID);
            RefreshData();
            devGridView.FocusedRowHandle = intIndex + 1;
        }

        /// <summary>
        /// 工具栏设计被点击
        /// </summary>
        private void ToolbarDesign_Click(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (!HasSelectedRowOnGridView())
                return;
            string strSelectFileName = ConvertService.ConvertToString(devGridView.GetFocusedRowCellValue("FileName"));
            // Picking the DataSet runs in steps, and each later step can replace the choice:
            // DesignDataSource1 first, then DesignDataSource2 for the listed modules when the file
            // name contains the marker, then any matching DictExData entry, then a plugin result
            // that isn't null.
            DataSet ds = DesignDataSource1;
            switch (_ModuleID.Trim().ToLower())
            {
                case "wmoveout":
                case "wmovein":
                case "crecive":
                case "cshoprtn":
                case "cmovein":
                case "cmoveout":
                case "wpurchase":
                case "wreceipt":
                case "carton":
                case "cpdstock":
                case "scbackstore":
                    if (strSelectFileName.Contains(defaultTemplate2FileName)) ds = DesignDataSource2;
                    break;
                default:
                    break;
            }
            //处理新模版dll 固定字段
            if (DictExData != null)
            {
                foreach (var entry in DictExData)
                {
                    // Every key is tested, so when several keys match the entry met last in the
                    // loop wins.
                    if (strSelectFileName.Contains(entry.Key.Replace(".repx", "")))
                    {
                        ds = entry.Value;
                    }
                }
            }

            //处理外部模块数据
            //取出外部dll中的函数
            object obj = new PluginManager.PluginManager().GetPluginFunction(typeof(IGetPrintDesignDataFrame).Name);
            if (obj != null)
            {
                IGetPrintDesignDataFrame PrintTempDesignProvider = (IGetPrintDesignDataFrame)obj;
                // If the plugin returns a DataSet for this module and file, it replaces every
                // choice made above.
                DataSet dsPlugin = PrintTempDesignProvider.GetPrintDesignDataFrame(_ModuleID, strSelectFileName);
                if (dsPlugin != null)
                {
                    ds = dsPlugin;
                }
            }
            string strPath = Application.StartupPath + "\\PrintSchema\\ReportSchema\\" + ConvertService.ConvertToString(devGridView.GetFocusedRowCellValue("FileName")).Trim();
            // The designer opens the file with the chosen data. Changes are written by the
            // designer itself, so the grid isn't refreshed here.
            ReportManager.SizeManager.DesignReport(strPath, ds);
        }
        /// <summary>
        /// 显示表单
        /// 如果是新增操作 其上下文一定是对应主模块的所属单
        /// </summary>
        /// <param name="operatType">复制 编辑 新增</param>
        /// <param name="guid">选择行的ID(新增时为null)</param>
        /// <returns></returns>
        private bool ShowOperatForm(OperatType operatType, object guid = null)
        {
            // The dialog is disposed when the using block ends, so its TemplateName is copied to
            // the form before the method returns.
            using (OperatForm frm = new OperatForm())
            {
                frm.Type = operatType;
                frm.ID = ConvertService.ConvertToGuid(guid);
                // Only Copy and Rename start from an existing name. NewAdd opens with no ID and no
                // name, because a null guid goes through ConvertToGuid.
                if (operatType != OperatType.NewAdd)
                {
                    if (!HasSelectedRowOnGridView())
                        return false;
                    frm.TemplateName = ConvertService.ConvertToString(devGridView.GetFocusedRowCellValue("TemplateName")).Trim();
                }
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    this.TemplateName = frm.TemplateName;
                    return true;
                }
                else
                    return false;
            }
        }

        /// <summary>
        /// 是否有选中的行
        /// </summary>
        /// <returns></returns>
        public bool HasSelectedRowOnGridView()
        {
            // A missing focused data row means no selection, for example an empty grid. The
            // message is shown here, so callers just return.
            if (devGridView.GetFocusedDataRow() == null)
            {
                BusinessCommon.ShowMessage("请选择模版！", "");
                return false;
            }
            else
                return true;
        }
        /// <summary>
        /// 删除模版
        /// </summary>
        /// <param name="fileName"></param>
        private void DeleteTemplate(string fileName)
        {
            // A file that is already missing is skipped quietly, so deleting a row whose file is
            // gone still succeeds.
            if (System.IO.File.Exists(fileName))
            {
                System.IO.File.Delete(fileName);
            }
        }

        /// <summary>
        /// Both "New" and "Copy" reach this method, and fileName is the source that gets copied.
        /// The new file name is built from the focused row's FileName for a copy, and from the
        /// module's stock template for a new one. The database row is added before the file is
        /// copied, and the copy overwrites any file with the same name.
        /// </summary>
        private void CopyTemplate(string fileName, bool isCopy)
        {
            // A missing source file stops the command with a message before any database row is
            // added.
            if (System.IO.File.Exists(fileName))
            {
                string strCopyFileName = "";
                // This is an if/else nested inside another. A copy of a file carrying the marker
                // builds its name from the marker itself, any other copy uses the row's file name,
                // and New uses the module's stock file name.
                if (isCopy)
                    if (ConvertService.ConvertToString(devGridView.GetFocusedRowCellValue("FileName")).Contains(defaultTemplate2FileName))
                        strCopyFileName = GetNewFileName(defaultTemplate2FileName, true);
                    else
                        strCopyFileName = GetNewFileName(devGridView.GetFocusedRowCellValue("FileName").ToString(), false);
                else
                    strCopyFileName = GetNewFileName(defaultFileName, false);

                DataTable dtNewTemplate = new DataTable("NewTemplate");
                dtNewTemplate.Columns.Add("ID", typeof(Guid));
                dtNewTemplate.Columns.Add("ModuleID", typeof(string));
                dtNewTemplate.Columns.Add("TemplateName", typeof(string));
                dtNewTemplate.Columns.Add("FileName", typeof(string));
                dtNewTemplate.Columns.Add("OrderIndex", typeof(int));
                // The new row goes after the current largest OrderIndex: with 1, 2 and 5 in the
                // grid, it gets 6.
                int intNewOrderIndex = 1 + ConvertService.ConvertToInt(((DataTable)devGridControl.DataSource).Compute("MAX(OrderIndex)", ""));

                dtNewTemplate.Rows.Add(new object[]
                {
                    Guid.NewGuid(),
                    _ModuleID,
                    TemplateName,
                    strCopyFileName,
                    intNewOrderIndex
                });
                Torvoza.Fgs.Agent.BillPrintManage.AddTemplate(dtNewTemplate);

                string strPath = Application.StartupPath + string.Format("\\PrintSchema\\ReportSchema\\{0}", strCopyFileName);
                // Overwrite is true, so a file that already has the generated name is replaced.
                System.IO.File.Copy(fileName, strPath, true);
                RefreshData();
                // The new row is expected at the end of the refreshed list, so the last row is
                // focused.
                devGridView.FocusedRowHandle = devGridView.RowCount - 1;
            }
            else
            {
                BusinessCommon.ShowMessage("不存在文件：" + fileName, "");
            }
        }

        /// <summary>
        /// 返回新的文件名 旧文件名 XXXX.Repx
        /// </summary>
        /// <param name="strKey"></param>
        /// <param name="File">文件名是否可识别 0:不可识别 1：可识别</param>
        private string GetNewFileName(string strKey, bool File)
        {
            if (File)
            {
                // When File is true, ".repx", "ReportSchema" and backslashes are removed, so a
                // path-like key such as ReportSchema\Purchase.repx becomes Purchase.
                strKey = strKey.Replace(".repx", "").Replace("ReportSchema", "").Replace(@"\", "");
            }
            else
            {
                strKey = strKey.Replace(".repx", "");
            }
            string strOldNumber = string.Empty;
            int intMax = 0;
            string[] strArr = null;
            DirectoryInfo dir = new DirectoryInfo(Application.StartupPath + "\\PrintSchema\\ReportSchema\\");
            FileInfo[] fileInfolist = dir.GetFiles();
            // Every file in the schema folder whose name contains the key and has a "_" counts.
            // Only the text after the last "_" is read as a number, so copies of Purchase_01 are
            // numbered Purchase_01_02, Purchase_01_03 and so on.
            for (int i = 0; i < fileInfolist.Length; i++)
            {
                if (fileInfolist[i].Name.Contains(strKey))
                {
                    strArr = fileInfolist[i].Name.Split('_');
                    if (strArr.Length > 1)
                    {
                        strOldNumber = strArr[strArr.Length - 1].Replace(".repx", "");
                        // A file matches when its name contains the key, so Orders_02.repx and
                        // Orders_05.repx both count, and Orders.repx is skipped because it has no
                        // "_".
                        intMax = ConvertService.ConvertToInt(strOldNumber) > intMax ? ConvertService.ConvertToInt(strOldNumber) : intMax;
                    }
                }
            }
            //新的值
            intMax += 1;//加1
            // One is added to the largest suffix, and numbers below 10 get a leading zero:
            // suffixes 02 and 05 give Orders_06.repx, and a suffix of 9 gives Orders_10.repx.
            return strKey + "_" + (intMax > 9 ? intMax.ToString() : "0" + intMax.ToString()) + ".repx";
        }

        #endregion

        #region Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer's component container is disposed here. The rest is left to the
            // base form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ModuleBillPrintManageForm));
            this.devGridControl = new DevExpress.XtraGrid.GridControl();
            this.devGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuContext)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.devGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.devGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.Images.SetKeyName(0, "First");
            this.imageList1.Images.SetKeyName(1, "Previous");
            this.imageList1.Images.SetKeyName(2, "Next");
            this.imageList1.Images.SetKeyName(3, "Last");
            this.imageList1.Images.SetKeyName(4, "New");
            this.imageList1.Images.SetKeyName(5, "Modify");
            this.imageList1.Images.SetKeyName(6, "Delete");
            this.imageList1.Images.SetKeyName(7, "Save");
            this.imageList1.Images.SetKeyName(8, "Cancel");
            this.imageList1.Images.SetKeyName(9, "Find");
            this.imageList1.Images.SetKeyName(10, "Print");
            this.imageList1.Images.SetKeyName(11, "Post");
            this.imageList1.Images.SetKeyName(12, "Exit");
            this.imageList1.Images.SetKeyName(13, "GoodsSize");
            this.imageList1.Images.SetKeyName(14, "Info");
            this.imageList1.Images.SetKeyName(15, "Barcode");
            this.imageList1.Images.SetKeyName(16, "Copy");
            this.imageList1.Images.SetKeyName(17, "Export");
            this.imageList1.Images.SetKeyName(18, "Import");
            this.imageList1.Images.SetKeyName(19, "AssignSize");
            this.imageList1.Images.SetKeyName(20, "Disabled");
            this.imageList1.Images.SetKeyName(21, "Charge");
            // 
            // devGridControl
            // 
            this.devGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.devGridControl.Location = new System.Drawing.Point(0, 31);
            this.devGridControl.MainView = this.devGridView;
            this.devGridControl.Name = "devGridControl";
            this.devGridControl.Size = new System.Drawing.Size(634, 454);
            this.devGridControl.TabIndex = 4;
            this.devGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.devGridView});
            // 
            // devGridView
            // 
            this.devGridView.GridControl = this.devGridControl;
            this.devGridView.Name = "devGridView";
            this.devGridView.OptionsView.ShowGroupPanel = false;
            // 
            // ModuleBillPrintManageForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(634, 512);
            this.Controls.Add(this.devGridControl);
            this.Name = "ModuleBillPrintManageForm";
            this.Text = "BillPrintManageModuleForm";
            this.Load += new System.EventHandler(this.ModuleBillPrintManageForm_Load);
            this.Controls.SetChildIndex(this.devGridControl, 0);
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuContext)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.devGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.devGridView)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
        /// <summary>
        /// The template grid and its main view, created in InitializeComponent. They are read by
        /// every command above.
        /// </summary>
        private GridControl devGridControl;
        private GridView devGridView;
    }
}
