// Stands in for Resco MobileForms' AdvancedList (namespace Resco.Controls.AdvancedList): a list
// control that draws each row with a template of cells, bound to a List<T> data source or to
// rows of strings. Only the members the program uses are here, built on Windows Forms.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Resco.Controls.AdvancedList
{
    /// <summary>
    /// Draws a scrollable list on a Windows Forms control. Each Row takes its height and cells from
    /// the RowTemplate at its index, and the selected row switches to its selected template if one
    /// is set. Each Cell gets its value through its CellSource: a constant, a property of the bound
    /// item, or a string of the row. Setting DataSource rebuilds DataRows from an IList, and every
    /// change to the collection redraws the list. Painting resizes the scroll bar from the summed
    /// row heights, then draws rows downward from the scroll offset. A release without a drag
    /// selects the row under the pointer and raises RowSelect.
    /// </summary>
    public enum Alignment { MiddleLeft, MiddleRight }

    /// <summary>
    /// None: clicks do nothing. The other modes select the clicked row and raise RowSelect; a list
    /// selects unless told None.
    /// </summary>
    public enum SelectionMode { None, Select, One, Single }

    public delegate void RowEventHandler(object sender, RowEventArgs e);

    public class RowEventArgs : EventArgs
    {
        public RowEventArgs(int rowIndex) { RowIndex = rowIndex; }

        /// <summary>Index of the row in DataRows.</summary>
        public int RowIndex { get; private set; }
    }

    public class ValidateDataArgs : EventArgs
    {
    }

    public class AdvancedList : Control
    {
        private readonly VScrollBar scrollBar = new VScrollBar();
        private readonly RowCollection dataRows;
        private readonly Collection<RowTemplate> templates = new Collection<RowTemplate>();
        private object dataSource;
        private Row selectedRow;
        private int scrollOffset;
        private int designWidth = -1;
        private int dragStartY = -1;
        private bool dragged;

        public AdvancedList()
        {
            dataRows = new RowCollection(this);
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer
                | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            GridColor = Color.Gray;
            GridLines = true;
            ShowScrollbar = true;
            SelectedTemplateIndex = -1;
            SelectionMode = SelectionMode.Select;
            scrollBar.Dock = DockStyle.Right;
            scrollBar.Visible = false;
            scrollBar.ValueChanged += delegate { SetScrollOffset(scrollBar.Value); };
            Controls.Add(scrollBar);
        }

        public event RowEventHandler RowSelect;
        public event EventHandler Scroll;

        public bool AutoSelectRow { get; set; }
        /// <summary>Rows are always read from the data source only when drawn.</summary>
        public bool DelayLoad { get; set; }
        public bool FocusOnClick { get; set; }
        public Color GridColor { get; set; }
        public bool GridLines { get; set; }
        public HeaderRow HeaderRow { get; set; }
        public bool KeyNavigation { get; set; }
        /// <summary>Template for the selected row; -1 keeps the row's own.</summary>
        public int SelectedTemplateIndex { get; set; }
        public SelectionMode SelectionMode { get; set; }
        public bool ShowHeader { get; set; }
        public bool ShowScrollbar { get; set; }
        /// <summary>Template given to rows made from the data source.</summary>
        public int TemplateIndex { get; set; }
        /// <summary>Dragging the list with the pointer scrolls it.</summary>
        public bool TouchScrolling { get; set; }
        public int ScrollbarWidth { get { return scrollBar.Width; } set { scrollBar.Width = value; } }
        public RowCollection DataRows { get { return dataRows; } }
        public Collection<RowTemplate> Templates { get { return templates; } }

        /// <summary>A list of items; each becomes a row whose cells read the item's properties.</summary>
        public object DataSource
        {
            get { return dataSource; }
            set
            {
                dataSource = value;
                selectedRow = null;
                dataRows.Clear();
                IList items = value as IList;
                if (items != null)
                {
                    foreach (object item in items)
                    {
                        dataRows.Add(new Row(item, TemplateIndex));
                    }
                }
                if (AutoSelectRow && dataRows.Count > 0)
                {
                    selectedRow = dataRows[0];
                }
            }
        }

        public Row SelectedRow
        {
            get { return selectedRow; }
            set { selectedRow = value; Invalidate(); }
        }

        internal RowTemplate GetTemplate(int index)
        {
            return index >= 0 && index < templates.Count ? templates[index] : null;
        }

        private int RowHeight(Row row)
        {
            RowTemplate template = GetTemplate(TemplateOf(row));
            return template == null ? 0 : template.Height;
        }

        private int TemplateOf(Row row)
        {
            if (row == selectedRow)
            {
                if (row.SelectedTemplateIndex >= 0) return row.SelectedTemplateIndex;
                if (SelectedTemplateIndex >= 0) return SelectedTemplateIndex;
            }
            return row.TemplateIndex;
        }

        private int HeaderHeight
        {
            get { return ShowHeader && HeaderRow != null ? RowHeight(HeaderRow) : 0; }
        }

        private void SetScrollOffset(int offset)
        {
            int max = Math.Max(0, ContentHeight() - ClientSize.Height);
            offset = Math.Max(0, Math.Min(offset, max));
            if (offset != scrollOffset)
            {
                scrollOffset = offset;
                if (scrollBar.Value != offset) scrollBar.Value = offset;
                Invalidate();
                if (Scroll != null) Scroll(this, EventArgs.Empty);
            }
        }

        private int ContentHeight()
        {
            int height = HeaderHeight;
            foreach (Row row in dataRows) height += RowHeight(row);
            return height;
        }

        /// <summary>Shows the scroll bar only when the rows are taller than the list.</summary>
        private void UpdateScrollBar()
        {
            int content = ContentHeight();
            bool show = ShowScrollbar && content > ClientSize.Height;
            if (scrollBar.Visible != show) scrollBar.Visible = show;
            if (show)
            {
                scrollBar.Maximum = content - 1;
                scrollBar.LargeChange = Math.Max(1, ClientSize.Height);
                scrollBar.SmallChange = 16;
            }
            SetScrollOffset(scrollOffset);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            // The first size given is the one the templates' cells were laid out for.
            if (designWidth < 0 && Width > 0) designWidth = Width;
            base.OnSizeChanged(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            UpdateScrollBar();
            int width = ClientSize.Width - (scrollBar.Visible ? scrollBar.Width : 0);
            int widthDelta = designWidth < 0 ? 0 : width - designWidth;
            int y = -scrollOffset;
            if (ShowHeader && HeaderRow != null)
            {
                y += DrawRow(e.Graphics, HeaderRow, y, width, widthDelta);
            }
            foreach (Row row in dataRows)
            {
                if (y > ClientSize.Height) break;
                y += DrawRow(e.Graphics, row, y, width, widthDelta);
            }
            base.OnPaint(e);
        }

        private int DrawRow(Graphics g, Row row, int y, int width, int widthDelta)
        {
            RowTemplate template = GetTemplate(TemplateOf(row));
            if (template == null) return 0;
            Rectangle bounds = new Rectangle(0, y, width, template.Height);
            if (bounds.Bottom >= 0)
            {
                if (template.BackColor.A > 0)
                {
                    using (Brush brush = new SolidBrush(template.BackColor)) g.FillRectangle(brush, bounds);
                }
                foreach (Cell cell in template.CellTemplates)
                {
                    cell.Parent = this;
                    cell.CurrentRow = row;
                    cell.Draw(g, cell.GetBounds(bounds, widthDelta), cell.CellSource.GetData(row));
                }
                if (GridLines && GridColor.A > 0)
                {
                    using (Pen pen = new Pen(GridColor)) g.DrawLine(pen, 0, bounds.Bottom - 1, width, bounds.Bottom - 1);
                }
            }
            return template.Height;
        }

        private Row RowAt(int y)
        {
            int top = HeaderHeight - scrollOffset;
            foreach (Row row in dataRows)
            {
                int height = RowHeight(row);
                if (y >= top && y < top + height) return row;
                top += height;
            }
            return null;
        }

        private void SelectRow(Row row)
        {
            if (row == null || SelectionMode == SelectionMode.None) return;
            SelectedRow = row;
            if (RowSelect != null) RowSelect(this, new RowEventArgs(dataRows.IndexOf(row)));
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (FocusOnClick) Focus();
            dragStartY = e.Y + scrollOffset;
            dragged = false;
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (TouchScrolling && dragStartY >= 0 && (dragged || Math.Abs(dragStartY - scrollOffset - e.Y) > 4))
            {
                dragged = true;
                SetScrollOffset(dragStartY - e.Y);
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (dragStartY >= 0 && !dragged) SelectRow(RowAt(e.Y));
            dragStartY = -1;
            base.OnMouseUp(e);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            SetScrollOffset(scrollOffset - e.Delta / 4);
            base.OnMouseWheel(e);
        }

        protected override bool IsInputKey(Keys keyData)
        {
            return (KeyNavigation && (keyData == Keys.Up || keyData == Keys.Down)) || base.IsInputKey(keyData);
        }

        /// <summary>With KeyNavigation, Up and Down pick the neighbouring row.</summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (KeyNavigation && dataRows.Count > 0 && (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down))
            {
                int index = dataRows.IndexOf(selectedRow) + (e.KeyCode == Keys.Up ? -1 : 1);
                SelectRow(dataRows[Math.Max(0, Math.Min(index, dataRows.Count - 1))]);
            }
            base.OnKeyDown(e);
        }

        public class RowCollection : Collection<Row>
        {
            private readonly AdvancedList owner;

            internal RowCollection(AdvancedList owner) { this.owner = owner; }

            protected override void InsertItem(int index, Row item)
            {
                item.Owner = owner;
                base.InsertItem(index, item);
                owner.Invalidate();
            }

            protected override void RemoveItem(int index)
            {
                if (this[index] == owner.selectedRow) owner.selectedRow = null;
                base.RemoveItem(index);
                owner.Invalidate();
            }

            protected override void ClearItems()
            {
                base.ClearItems();
                owner.Invalidate();
            }
        }
    }

    public class Row
    {
        private int templateIndex;

        /// <summary>A row of strings; cells read them by CellSource.ColumnIndex. -1 leaves a template unset.</summary>
        public Row(int templateIndex, int selectedTemplateIndex, int alternateTemplateIndex, int alternateSelectedTemplateIndex, string[] data)
        {
            this.templateIndex = templateIndex;
            SelectedTemplateIndex = selectedTemplateIndex;
            Data = data;
        }

        internal Row(object item, int templateIndex)
        {
            Item = item;
            this.templateIndex = templateIndex;
            SelectedTemplateIndex = -1;
        }

        internal AdvancedList Owner { get; set; }
        internal object Item { get; private set; }
        internal string[] Data { get; private set; }
        internal int SelectedTemplateIndex { get; private set; }

        public int TemplateIndex
        {
            get { return templateIndex; }
            set { templateIndex = value; Update(); }
        }

        public void Delete()
        {
            if (Owner != null) Owner.DataRows.Remove(this);
        }

        /// <summary>Redraws the list, so this row (and any other visible row) reads its data again.</summary>
        public void Update()
        {
            if (Owner != null) Owner.Invalidate();
        }
    }

    public class HeaderRow : Row
    {
        public HeaderRow(int templateIndex, string[] data) : base(templateIndex, -1, -1, -1, data) { }
    }

    public class RowTemplate
    {
        private readonly Collection<Cell> cellTemplates = new Collection<Cell>();

        public Color BackColor { get; set; }
        public Collection<Cell> CellTemplates { get { return cellTemplates; } }
        public int Height { get; set; }
        public string Name { get; set; }
    }

    /// <summary>Where a cell's data comes from: a constant, a property of the item, or a string of the row.</summary>
    public class CellSource
    {
        public CellSource() { ColumnIndex = -1; }

        public int ColumnIndex { get; set; }
        public string ColumnName { get; set; }
        public object ConstantData { get; set; }

        internal object GetData(Row row)
        {
            if (ConstantData != null) return ConstantData;
            if (ColumnName != null && row.Item != null)
            {
                PropertyDescriptor property = TypeDescriptor.GetProperties(row.Item).Find(ColumnName, true);
                return property == null ? null : property.GetValue(row.Item);
            }
            if (ColumnIndex >= 0 && row.Data != null && ColumnIndex < row.Data.Length) return row.Data[ColumnIndex];
            return null;
        }
    }

    /// <summary>A rectangle of a row template; the plain cell only fills its BackColor.</summary>
    public class Cell : Component
    {
        private readonly CellSource cellSource = new CellSource();

        public Cell()
        {
            Anchor = AnchorStyles.Top | AnchorStyles.Left;
            BackColor = Color.Transparent;
        }

        public AnchorStyles Anchor { get; set; }
        public Color BackColor { get; set; }
        public bool CustomizeCell { get; set; }
        public string DesignName { get; set; }
        public Point Location { get; set; }
        public string Name { get; set; }
        /// <summary>A width or height of -1 reaches the row's right or bottom edge.</summary>
        public Size Size { get; set; }
        public CellSource CellSource { get { return cellSource; } }
        /// <summary>The list that last drew this cell.</summary>
        public AdvancedList Parent { get; internal set; }
        /// <summary>The row this cell drew last.</summary>
        public Row CurrentRow { get; internal set; }

        /// <summary>
        /// Place in the row: a cell anchored right moves, and one anchored left and right grows, by
        /// as much as the list is wider than when it was laid out; no cell passes the row's right
        /// edge.
        /// </summary>
        internal Rectangle GetBounds(Rectangle row, int widthDelta)
        {
            int x = Location.X, width = Size.Width;
            bool left = (Anchor & AnchorStyles.Left) != 0, right = (Anchor & AnchorStyles.Right) != 0;
            if (right && left) width += widthDelta;
            else if (right) x += widthDelta;
            if (Size.Width < 0 || x + width > row.Width) width = row.Width - x;
            int height = Size.Height < 0 ? row.Height - Location.Y : Size.Height;
            return new Rectangle(row.X + x, row.Y + Location.Y, width, height);
        }

        protected internal virtual void Draw(Graphics g, Rectangle bounds, object data)
        {
            if (BackColor.A > 0)
            {
                using (Brush brush = new SolidBrush(BackColor)) g.FillRectangle(brush, bounds);
            }
        }
    }

    /// <summary>Draws its data as text, wrapped within the cell.</summary>
    public class TextCell : Cell
    {
        public TextCell() { ForeColor = Color.Black; }

        public Alignment Alignment { get; set; }
        public Color ForeColor { get; set; }
        public Font TextFont { get; set; }

        protected internal override void Draw(Graphics g, Rectangle bounds, object data)
        {
            base.Draw(g, bounds, data);
            if (data == null) return;
            using (StringFormat format = new StringFormat())
            using (Brush brush = new SolidBrush(ForeColor))
            {
                format.LineAlignment = StringAlignment.Center;
                format.Alignment = Alignment == Alignment.MiddleRight ? StringAlignment.Far : StringAlignment.Near;
                format.Trimming = StringTrimming.EllipsisWord;
                g.DrawString(data.ToString(), TextFont ?? Parent.Font, brush, bounds, format);
            }
        }
    }

    /// <summary>Draws an image: its data is an Image or an index into ImageList.</summary>
    public class ImageCell : Cell
    {
        public ImageCell()
        {
            ImageIndex = -1;
        }

        public Alignment Alignment { get; set; }
        /// <summary>Scales the image to the cell's height, keeping its proportions.</summary>
        public bool AutoHeight { get; set; }
        /// <summary>Stretches the image over the whole cell.</summary>
        public bool AutoResize { get; set; }
        /// <summary>Treats the colour of the image's top left pixel as transparent.</summary>
        public bool AutoTransparent { get; set; }
        /// <summary>Image used when the data names none.</summary>
        public int ImageIndex { get; set; }
        public ImageList ImageList { get; set; }
        public Color TransparentColor { get; set; }

        protected virtual Image GetImage(object data)
        {
            Image image = data as Image;
            if (image != null) return image;
            int index;
            if (data == null || !int.TryParse(data.ToString(), out index)) index = ImageIndex;
            return ImageList != null && index >= 0 && index < ImageList.Images.Count ? ImageList.Images[index] : null;
        }

        protected internal override void Draw(Graphics g, Rectangle bounds, object data)
        {
            base.Draw(g, bounds, data);
            Image image = GetImage(data);
            if (image == null) return;
            Size size = image.Size;
            if (AutoResize) size = bounds.Size;
            else if (AutoHeight && size.Height > 0) size = new Size(size.Width * bounds.Height / size.Height, bounds.Height);
            int x = Alignment == Alignment.MiddleRight ? bounds.Right - size.Width : bounds.X;
            Rectangle target = new Rectangle(x, bounds.Y + (bounds.Height - size.Height) / 2, size.Width, size.Height);
            Color key = TransparentColor;
            if (key.IsEmpty && AutoTransparent && image is Bitmap) key = ((Bitmap)image).GetPixel(0, 0);
            using (ImageAttributes attributes = new ImageAttributes())
            {
                if (!key.IsEmpty) attributes.SetColorKey(key, key);
                g.DrawImage(image, target, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attributes);
            }
        }
    }
}
