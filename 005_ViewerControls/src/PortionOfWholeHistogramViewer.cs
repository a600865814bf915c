/*
 * Shows a chart that fills the control, with a right-click menu to copy the chart, save it as an
 * image, export its data to CSV, set up the page, print it, or adjust its properties. Callers
 * supply the data through the Chart property; the export reads series 0 as reads and series 1 as
 * writes of the first chart group. Save As and Export share one SaveFileDialog. Save As only opens
 * the dialog, and the file is written by the dialog's FileOk handler, which picks the format from
 * the chosen extension.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Drawing.Imaging;

using TraceData;
using C1.Win.C1Chart;

namespace ViewerControls
{
    /// <summary>
    /// Summary description for PortionOfWholeHistogramViewer.
    /// </summary>
    public class PortionOfWholeHistogramViewer : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Created on the first Properties click and kept, so later clicks show the same
        /// ChartProperties window bound to chart again.
        /// </summary>
        private ChartProperties propertiesDialog = null;
        private System.ComponentModel.IContainer components;
        private C1.Win.C1Chart.C1Chart chart;
        private System.Windows.Forms.ContextMenuStrip contextMenu;
        private System.Windows.Forms.ToolStripMenuItem menuItemCopy;
        private System.Windows.Forms.ToolStripMenuItem menuItemSaveAs;
        private System.Windows.Forms.ToolStripMenuItem menuItemExport;
        private System.Windows.Forms.ToolStripMenuItem menuItemPageSetup;
        private System.Windows.Forms.ToolStripMenuItem menuItemPrint;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem menuItemProperties;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private System.Windows.Forms.ToolStripMenuItem menuItemDesigner;

        public PortionOfWholeHistogramViewer()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            // Keeps the Designer item, which opens the chart's own property editor, out of the
            // menu; the designer code also hides it.
            menuItemDesigner.Visible = false;
        }

        public C1.Win.C1Chart.C1Chart Chart
        {
            get
            {
                return chart;
            }
        }

        #region Context Menu Handlers

        private void MenuItemCopy_Click(object sender, System.EventArgs e)
        {
            chart.SaveImage(ImageFormat.Emf);
        }

        /// <summary>
        /// Only opens the dialog; SaveFileDialog_OK writes the image once a name is accepted, so
        /// the extension the user types or picks decides the format.
        /// </summary>
        private void MenuItemSaveAs_Click(object sender, System.EventArgs e)
        {
            saveFileDialog.Filter = "Bitmap (bmp)|*.bmp|Windows Metafile (wmf)|*.wmf|Enhanced Metafile (emf)|*.emf|Portable Network Graphics Format (png)|*.png";
            saveFileDialog.FileName = chart.Name;
            saveFileDialog.ShowDialog();
        }

        /// <summary>
        /// The extension is lowercased first, so "Chart.PNG" saves as PNG. This handler also runs
        /// when the export dialog is accepted; a .csv name matches no branch, so no image is
        /// written then, and neither is one for any other extension.
        /// </summary>
        private void SaveFileDialog_OK(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ImageFormat itemFormat = ImageFormat.Bmp;
            string ext = Path.GetExtension(saveFileDialog.FileName);
            ext = ext.ToLower();

            if (ext.EndsWith("bmp"))
            {
                itemFormat = ImageFormat.Bmp;
                chart.SaveImage(saveFileDialog.FileName, itemFormat);
            }
            else if (ext.EndsWith("emf"))
            {
                itemFormat = ImageFormat.Emf;
                chart.SaveImage(saveFileDialog.FileName, itemFormat);
            }
            else if (ext.EndsWith("wmf"))
            {
                itemFormat = ImageFormat.Wmf;
                chart.SaveImage(saveFileDialog.FileName, itemFormat);
            }
            else if (ext.EndsWith("png"))
            {
                itemFormat = ImageFormat.Png;
                chart.SaveImage(saveFileDialog.FileName, itemFormat);
            }
        }

        private void MenuItemExport_Click(object sender, System.EventArgs e)
        {

            // Filter, name and default extension are set again each time because Save As uses the
            // same dialog and leaves its own image filter set.
            this.saveFileDialog.Filter = "CSV files|*.csv";
            this.saveFileDialog.FileName = "trace";
            this.saveFileDialog.DefaultExt = ".csv";
            if (this.saveFileDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            // Append is false, so an existing file is replaced; the file is created even when
            // there turns out to be nothing to export.
            StreamWriter textOut = new StreamWriter(this.saveFileDialog.FileName, false);

            // Each series is copied out as X,Y pairs; series 0 is written under READS and series 1
            // under WRITES.
            PointF[] data = (PointF[])chart.ChartGroups[0].ChartData.SeriesList[0].PointData.CopyDataOut(typeof(PointF));
            PointF[] data2 = (PointF[])chart.ChartGroups[0].ChartData.SeriesList[1].PointData.CopyDataOut(typeof(PointF));

            if ((data == null || data.Length == 0) &&
                (data2 == null || data2.Length == 0))
            {
                textOut.WriteLine("No data to export.");
                textOut.Close();
                return;
            }

            if (data != null)
            {
                // The string already ends in a newline, so WriteLine leaves an empty line after
                // the header.
                textOut.WriteLine("READS\n");

                foreach (PointF point in data)
                {
                    // Each point becomes one line, e.g. the point (0.5, 12) is written as 0.5,12.
                    textOut.WriteLine("{0},{1}", point.X.ToString(), point.Y.ToString());
                }
            }

            textOut.WriteLine("");
            if (data2 != null)
            {
                textOut.WriteLine("WRITES\n");

                foreach (PointF point in data2)
                {
                    textOut.WriteLine("{0},{1}", point.X.ToString(), point.Y.ToString());
                }
            }

            textOut.Close();
        }
        #endregion
        #region Other Handlers
        private void MenuItemPageSetup_Click(object sender, System.EventArgs e)
        {
            chart.PageSetup();
        }

        private void MenuItemPrint_Click(object sender, System.EventArgs e)
        {
            chart.PrintChart();
        }

        private void MenuItemProperties_Click(object sender, System.EventArgs e)
        {
            if (propertiesDialog == null)
            {
                propertiesDialog = new ChartProperties(chart);
            }
            propertiesDialog.Show();
        }

        private void MenuItemDesigner_Click(object sender, System.EventArgs e)
        {
            chart.ShowProperties();
        }
        #endregion
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PortionOfWholeHistogramViewer));
            this.chart = new C1.Win.C1Chart.C1Chart();
            this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuItemCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemSaveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemExport = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemPageSetup = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemPrint = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItemProperties = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemDesigner = new System.Windows.Forms.ToolStripMenuItem();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.chart)).BeginInit();
            this.contextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // chart
            // 
            this.chart.BackColor = System.Drawing.SystemColors.Control;
            this.chart.ContextMenuStrip = this.contextMenu;
            this.chart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chart.ForeColor = System.Drawing.Color.Black;
            this.chart.Location = new System.Drawing.Point(0, 0);
            this.chart.Name = "chart";
            this.chart.PropBag = resources.GetString("chart.PropBag");
            this.chart.Size = new System.Drawing.Size(443, 283);
            this.chart.TabIndex = 0;
            // 
            // contextMenu
            // 
            this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemCopy,
            this.menuItemSaveAs,
            this.menuItemExport,
            this.menuItemPageSetup,
            this.menuItemPrint,
            this.toolStripSeparator1,
            this.menuItemProperties,
            this.menuItemDesigner});
            this.contextMenu.Name = "contextMenu";
            this.contextMenu.ShowImageMargin = false;
            this.contextMenu.Size = new System.Drawing.Size(136, 186);
            // 
            // menuItemCopy
            // 
            this.menuItemCopy.Name = "menuItemCopy";
            this.menuItemCopy.Size = new System.Drawing.Size(135, 22);
            this.menuItemCopy.Text = "&Copy to Clipboard";
            this.menuItemCopy.ToolTipText = "Copy this image to the clipboard for pasting to another program.";
            this.menuItemCopy.Click += new System.EventHandler(this.MenuItemCopy_Click);
            // 
            // menuItemSaveAs
            // 
            this.menuItemSaveAs.Name = "menuItemSaveAs";
            this.menuItemSaveAs.Size = new System.Drawing.Size(135, 22);
            this.menuItemSaveAs.Text = "Save Image &As...";
            this.menuItemSaveAs.ToolTipText = "Save image to disk in a variety of image formats.";
            this.menuItemSaveAs.Click += new System.EventHandler(this.MenuItemSaveAs_Click);
            // 
            // menuItemExport
            // 
            this.menuItemExport.Name = "menuItemExport";
            this.menuItemExport.Size = new System.Drawing.Size(135, 22);
            this.menuItemExport.Text = "E&xport Data...";
            this.menuItemExport.ToolTipText = "Export data as comma-separate values text file.";
            this.menuItemExport.Click += new System.EventHandler(this.MenuItemExport_Click);
            // 
            // menuItemPageSetup
            // 
            this.menuItemPageSetup.Name = "menuItemPageSetup";
            this.menuItemPageSetup.Size = new System.Drawing.Size(135, 22);
            this.menuItemPageSetup.Text = "Page &Setup...";
            this.menuItemPageSetup.Click += new System.EventHandler(this.MenuItemPageSetup_Click);
            // 
            // menuItemPrint
            // 
            this.menuItemPrint.Name = "menuItemPrint";
            this.menuItemPrint.Size = new System.Drawing.Size(135, 22);
            this.menuItemPrint.Text = "&Print...";
            this.menuItemPrint.Click += new System.EventHandler(this.MenuItemPrint_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(132, 6);
            // 
            // menuItemProperties
            // 
            this.menuItemProperties.Name = "menuItemProperties";
            this.menuItemProperties.Size = new System.Drawing.Size(135, 22);
            this.menuItemProperties.Text = "Pr&operties...";
            this.menuItemProperties.ToolTipText = "Adjust the chart properties.";
            this.menuItemProperties.Click += new System.EventHandler(this.MenuItemProperties_Click);
            // 
            // menuItemDesigner
            // 
            this.menuItemDesigner.Name = "menuItemDesigner";
            this.menuItemDesigner.Size = new System.Drawing.Size(135, 22);
            this.menuItemDesigner.Text = "Designer...";            
            this.menuItemDesigner.Visible = false;
            this.menuItemDesigner.Click += new System.EventHandler(this.MenuItemDesigner_Click);
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.FileOk += new System.ComponentModel.CancelEventHandler(this.SaveFileDialog_OK);
            // 
            // PortionOfWholeHistogramViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chart);
            this.Name = "PortionOfWholeHistogramViewer";
            this.Size = new System.Drawing.Size(443, 283);
            ((System.ComponentModel.ISupportInitialize)(this.chart)).EndInit();
            this.contextMenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
