/*
 * Edits an IP address limit's ranges through a grid. A CollectionMapper wraps the limit's Ranges
 * and exposes each IPRange's First and Last as string columns. Its GetValue handler formats
 * addresses as text, and its SetValue handler parses text back into addresses. OnLimitChanged
 * remaps after each limit change, and GetPropertyGroups hides the raw Ranges property and shows
 * the grid in its place.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZaltaVex.Licensing.v5;
using ZaltaVex.AppDom.v5;
using Infragistics.Win.UltraWinGrid;

namespace ZaltaVex.Licensing.EldeVan.v5
{
    public class IPAddressLimitEditor : SimpleLimitEditor
    {
        private Elrora.Shared.CollectionMapper _rangeCollection;
        private Grid _rangeList;

        public IPAddressLimitEditor(DocumentEditor documentEditor)
            : base(documentEditor)
        {
            InitializeComponent();
            ContextHelp = "IP Address Limit.html";
            ReferenceHelp = "garrovel-help://DLXL/5/html/Reference/Limits/IP Address Limit.html";
        }

        /// <summary>
        /// Binds the grid to the mapper, declares the two string columns and hooks the conversion
        /// handlers, all between BeginInit and EndInit. The constructor runs this before any limit
        /// is mapped.
        /// </summary>
        private void InitializeComponent()
        {
            Elrora.Shared.CollectionMapper.MappedProperty mappedProperty1 = new Elrora.Shared.CollectionMapper.MappedProperty();
            Elrora.Shared.CollectionMapper.MappedProperty mappedProperty2 = new Elrora.Shared.CollectionMapper.MappedProperty();
            _rangeList = new Grid();
            _rangeCollection = new Elrora.Shared.CollectionMapper();
            ((System.ComponentModel.ISupportInitialize)(_rangeList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_rangeCollection)).BeginInit();
            SuspendLayout();
            // 
            // _rangeList
            // 
            _rangeList.AutoDelete = true;
            _rangeList.DataSource = _rangeCollection;
            _rangeList.Location = new System.Drawing.Point(14, 27);
            _rangeList.Name = "_rangeList";
            _rangeList.Size = new System.Drawing.Size(550, 80);
            _rangeList.TabIndex = 0;
            // 
            // _rangeCollection
            // 
            _rangeCollection.CollectionType = typeof(IPRange);
            _rangeCollection.Name = "collectionMapper1";
            mappedProperty1.SourceProperty = "First";
            mappedProperty1.VirtualType = "System.String";
            mappedProperty2.SourceProperty = "Last";
            mappedProperty2.VirtualType = "System.String";
            _rangeCollection.Properties.AddRange(new Elrora.Shared.CollectionMapper.MappedProperty[] {
            mappedProperty1,
            mappedProperty2});
            _rangeCollection.WrapperType = typeof(DataChangeWrapper);
            _rangeCollection.GetValue += new Elrora.Shared.CollectionMapperEventHandler(_rangeCollection_GetValue);
            _rangeCollection.SetValue += new Elrora.Shared.CollectionMapperEventHandler(_rangeCollection_SetValue);
            // 
            // IPAddressLimitEditor
            // 
            Name = "IPAddressLimitEditor";
            ((System.ComponentModel.ISupportInitialize)(_rangeList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_rangeCollection)).EndInit();
            ResumeLayout(false);

        }

        protected override PropertyGroup[] GetPropertyGroups()
        {
            List<EditorProperty> important = new List<EditorProperty>();
            List<EditorProperty> other = new List<EditorProperty>();

            EditorProperty rangeListProperty = new EditorProperty(null);
            rangeListProperty.Control = _rangeList;
            rangeListProperty.Flags |= PropertyFlags.FullWidth | PropertyFlags.ExpandedFullWidth;
            important.Add(rangeListProperty);

            foreach (EditorProperty ep in GetLimitProperties())
            {
                switch (ep.Property.Name)
                {
                    // Skipped so the ranges appear only through the grid, not twice.
                    case "Ranges":
                        break;
                    default:
                        other.Add(ep);
                        break;
                }
            }
            return new PropertyGroup[] 
            {
                new PropertyGroup("IP Ranges", true, important.ToArray()),
                new PropertyGroup("Other Properties", false, other.ToArray()),
            }; 
        }

        protected override void OnLimitChanged(EventArgs e)
        {
            base.OnLimitChanged(e);
            // Remaps after the base has handled the change, so the grid shows the new limit's
            // ranges.
            MapRangeCollection();
        }

        private void MapRangeCollection()
        {
            // With no limit, the previous mapping stays in place. The cast below assumes the limit
            // is an IPAddressLimit.
            if (Limit == null)
                return;

            _rangeCollection.MapCollection((System.Collections.ICollection)((IPAddressLimit)Limit).Ranges);
        }

        private void _rangeCollection_SetValue(object sender, Elrora.Shared.CollectionMapperEventArgs e)
        {
            IPRange range = e.Instance as IPRange;
            System.Net.IPAddress ip = (e.Value == null) ? null : System.Net.IPAddress.Parse(e.Value as string);
            switch (e.Property)
            {
                case "First":
                    range.First = ip;
                    break;
                case "Last":
                    range.Last = ip;
                    break;
            }
            e.Handled = true;
        }

        private void _rangeCollection_GetValue(object sender, Elrora.Shared.CollectionMapperEventArgs e)
        {
            IPRange range = e.Instance as IPRange;
            switch (e.Property)
            {
                case "First":
                    // A missing address gives a null cell value instead of calling ToString on
                    // null.
                    e.Value = (range.First == null) ? null : range.First.ToString();
                    break;
                case "Last":
                    e.Value = (range.Last == null) ? null : range.Last.ToString();
                    break;
            }
            e.Handled = true;
        }
    }
}
