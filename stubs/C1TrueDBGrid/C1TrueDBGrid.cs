// Stand-in for the commercial data grid C1.Win.C1TrueDBGrid, which no package registry here
// serves: a read-only grid on Windows Forms' DataGridView with the members this suite sets. The
// filter bar, group-by area, images, print preview and print settings and the saved layout
// (PropBag) are kept as set; no job of the suite uses them.
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace C1.Win.C1TrueDBGrid
{
    public class C1TrueDBGrid : DataGridView
    {
        private bool filterBar;
        private string groupByCaption;
        private List<Image> images = new List<Image>();
        private PreviewInfo previewInfo = new PreviewInfo();
        private PrintInfo printInfo = new PrintInfo();
        private string propBag;

        public C1TrueDBGrid()
        {
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
        }

        public bool AllowUpdate
        {
            get { return !ReadOnly; }
            set { ReadOnly = !value; }
        }

        public bool FilterBar
        {
            get { return filterBar; }
            set { filterBar = value; }
        }

        public string GroupByCaption
        {
            get { return groupByCaption; }
            set { groupByCaption = value; }
        }

        public List<Image> Images
        {
            get { return images; }
        }

        public PreviewInfo PreviewInfo
        {
            get { return previewInfo; }
        }

        public PrintInfo PrintInfo
        {
            get { return printInfo; }
        }

        public string PropBag
        {
            get { return propBag; }
            set { propBag = value; }
        }

        /// <summary>
        /// Binds the grid to its data source again, so that it shows the source's current rows.
        /// Mono's BindingSource keeps the list that a related source (the grid's DataMember)
        /// resolved before its parent's data source changed, so that source is set anew, and the
        /// grid's own binding too, which makes it generate its columns again.
        /// </summary>
        public void Rebind(bool holdFields)
        {
            object source = DataSource;
            string member = DataMember;
            if (source is BindingSource && !string.IsNullOrEmpty(member))
            {
                BindingSource related = (BindingSource)((BindingSource)source).GetRelatedCurrencyManager(member).List;
                related.DataSource = null;
                related.DataSource = source;
                related.DataMember = member;
            }
            DataSource = null;
            DataSource = source;
            DataMember = member;
        }
    }

    public class PreviewInfo
    {
        public Point Location;
        public Size Size;
        public int ZoomFactor;
    }

    public class PrintInfo
    {
        public PageSettings PageSettings;
    }
}
