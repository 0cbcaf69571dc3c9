// Stands in for ObjectListView (BrightIdeasSoftware; not served): the FastObjectListView,
// OLVColumn and OLVListItem members the program calls, built on a plain ListView in details view.
using System.Reflection;
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
    /// <summary>Returns an image for a row: a string key into SmallImageList, an int index (-1 = none), or null.</summary>
    public delegate object ImageGetterDelegate(object rowObject);

    /// <summary>A column whose text comes from the row object's member named by AspectName.</summary>
    public class OLVColumn : ColumnHeader
    {
        public string AspectName { get; set; }

        public ImageGetterDelegate ImageGetter { get; set; }

        internal string GetText(object rowObject)
        {
            if (rowObject == null || string.IsNullOrEmpty(AspectName)) return "";
            const BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase;
            System.Type type = rowObject.GetType();
            object value = null;
            PropertyInfo prop = type.GetProperty(AspectName, flags);
            if (prop != null && prop.GetIndexParameters().Length == 0)
                value = prop.GetValue(rowObject, null);
            else
            {
                FieldInfo field = type.GetField(AspectName, flags);
                if (field != null) value = field.GetValue(rowObject);
            }
            return value == null ? "" : value.ToString();
        }

        internal object GetImage(object rowObject)
        {
            return ImageGetter == null ? null : ImageGetter(rowObject);
        }
    }

    /// <summary>One row of the list; RowObject is the object it shows.</summary>
    public class OLVListItem : ListViewItem
    {
        public OLVListItem(object rowObject)
        {
            RowObject = rowObject;
        }

        public object RowObject { get; set; }
    }

    /// <summary>A details-view list that shows one row per added object.</summary>
    public class FastObjectListView : ListView
    {
        public FastObjectListView()
        {
            View = View.Details;
            FullRowSelect = true;
            HideSelection = false;
        }

        /// <summary>The object of the first selected row, or null when nothing is selected.</summary>
        public object SelectedObject
        {
            get
            {
                if (SelectedItems.Count == 0) return null;
                OLVListItem item = SelectedItems[0] as OLVListItem;
                return item == null ? null : item.RowObject;
            }
        }

        /// <summary>Adds a row for the object: one cell per column, the text from the column's AspectName.</summary>
        public void AddObject(object modelObject)
        {
            OLVListItem item = new OLVListItem(modelObject);
            for (int i = 0; i < Columns.Count; i++)
            {
                OLVColumn column = Columns[i] as OLVColumn;
                string text = column == null ? "" : column.GetText(modelObject);
                object image = column == null ? null : column.GetImage(modelObject);
                if (i == 0)
                {
                    item.Text = text;
                    if (image is string key) item.ImageKey = key;
                    else if (image is int index) item.ImageIndex = index;
                }
                else
                {
                    // A sub-item of a plain ListView shows no image; the getter's result is kept in its Tag.
                    ListViewItem.ListViewSubItem sub = item.SubItems.Add(text);
                    sub.Tag = image;
                }
            }
            Items.Add(item);
        }

        /// <summary>Removes every row.</summary>
        public void ClearObjects()
        {
            Items.Clear();
        }
    }
}
