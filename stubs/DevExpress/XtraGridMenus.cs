// Stand-in for DevExpress (continued): the grid view's unbound-column, selection and menu events,
// the image collection and the split container, on plain Windows Forms.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.Data
{
    public enum CollectionChangeAction
    {
        Add,
        Remove,
        Refresh
    }

    public class SelectionChangedEventArgs : EventArgs
    {
        public SelectionChangedEventArgs(CollectionChangeAction action, int controllerRow)
        {
            Action = action;
            ControllerRow = controllerRow;
        }

        public CollectionChangeAction Action { get; private set; }
        public int ControllerRow { get; private set; }
    }

    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);
}

namespace DevExpress.XtraGrid.Views.Base
{
    /// <summary>Asks for (IsGetData) or hands on (IsSetData) the value of an unbound column's cell.</summary>
    public class CustomColumnDataEventArgs : EventArgs
    {
        public CustomColumnDataEventArgs(GridColumn column, int rowHandle, object value, bool isGetData)
        {
            Column = column;
            RowHandle = rowHandle;
            Value = value;
            IsGetData = isGetData;
        }

        public GridColumn Column { get; private set; }
        public int RowHandle { get; private set; }
        public int ListSourceRowIndex { get { return RowHandle; } }
        public bool IsGetData { get; private set; }
        public bool IsSetData { get { return !IsGetData; } }
        public object Value { get; set; }
    }

    public delegate void CustomColumnDataEventHandler(object sender, CustomColumnDataEventArgs e);
}

namespace DevExpress.Utils.Menu
{
    public class DXMenuItem
    {
        public DXMenuItem()
        {
            Visible = true;
        }

        public string Caption { get; set; }
        public object Tag { get; set; }
        public bool Visible { get; set; }
    }

    public class DXMenuItemCollection : List<DXMenuItem>
    {
    }

    public class DXPopupMenu
    {
        private readonly DXMenuItemCollection items = new DXMenuItemCollection();

        public DXMenuItemCollection Items
        {
            get { return items; }
        }
    }
}

namespace DevExpress.XtraGrid.Localization
{
    /// <summary>The grid's own texts and menu entries.</summary>
    public enum GridStringId
    {
        MenuColumnSortAscending,
        MenuColumnSortDescending,
        MenuColumnClearSorting,
        MenuColumnGroup,
        MenuColumnUnGroup,
        MenuColumnColumnCustomization,
        MenuColumnBestFit,
        MenuColumnFilter,
        MenuColumnClearFilter,
        MenuColumnBestFitAllColumns
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public enum GridMenuType
    {
        User,
        Summary,
        Column,
        Group,
        Row
    }

    /// <summary>The menu the view is about to show.</summary>
    public class GridMenuEventArgs : EventArgs
    {
        public GridMenuEventArgs(GridMenuType menuType, DevExpress.Utils.Menu.DXPopupMenu menu)
        {
            MenuType = menuType;
            Menu = menu;
            Allow = true;
        }

        public GridMenuType MenuType { get; private set; }
        public DevExpress.Utils.Menu.DXPopupMenu Menu { get; private set; }
        public bool Allow { get; set; }
    }

    public delegate void GridMenuEventHandler(object sender, GridMenuEventArgs e);
}

namespace DevExpress.Utils
{
    /// <summary>The serialized images of an image collection (read from resources).</summary>
    [Serializable]
    public class ImageCollectionStreamer
    {
        private readonly List<Image> images = new List<Image>();

        public List<Image> Images
        {
            get { return images; }
        }
    }

    /// <summary>A list of images, as a Windows Forms ImageList.</summary>
    public class ImageCollection : Component, ISupportInitialize
    {
        private readonly ImageList imageList = new ImageList();

        public ImageCollection()
        {
        }

        public ImageCollection(IContainer container)
        {
            if (container != null)
                container.Add(this);
        }

        public ImageList.ImageCollection Images
        {
            get { return imageList.Images; }
        }

        public ImageList ImageList
        {
            get { return imageList; }
        }

        public ImageCollectionStreamer ImageStream
        {
            get
            {
                ImageCollectionStreamer streamer = new ImageCollectionStreamer();
                foreach (Image image in imageList.Images)
                    streamer.Images.Add(image);
                return streamer;
            }
            set
            {
                imageList.Images.Clear();
                if (value != null)
                {
                    foreach (Image image in value.Images)
                        imageList.Images.Add(image);
                }
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}

namespace DevExpress.XtraEditors
{
    public enum SplitPanelVisibility
    {
        Both,
        Panel1,
        Panel2
    }

    /// <summary>Two panels with a splitter, as a Windows Forms SplitContainer.</summary>
    public class SplitContainerControl : SplitContainer
    {
        private SplitPanelVisibility panelVisibility;

        /// <summary>True: the panels side by side; false: one above the other.</summary>
        public bool Horizontal
        {
            get { return Orientation == Orientation.Vertical; }
            set { Orientation = value ? Orientation.Vertical : Orientation.Horizontal; }
        }

        public int SplitterPosition
        {
            get { return SplitterDistance; }
            set { SplitterDistance = value; }
        }

        public SplitPanelVisibility PanelVisibility
        {
            get { return panelVisibility; }
            set
            {
                panelVisibility = value;
                Panel1Collapsed = value == SplitPanelVisibility.Panel2;
                Panel2Collapsed = value == SplitPanelVisibility.Panel1;
            }
        }
    }
}
