using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Xml.Serialization;
using Belveza.Forms.Attributes;
using Belveza.Utils;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using Newtonsoft.Json;

namespace Belveza.Forms.ControlBuilder
{
    /// <summary>
    /// Where the caption of an editor made by WinFormsControlBuilder.InstallEditors shows.
    /// </summary>
    public enum EditorLabelLocation
    {
        Default,
        Left,
        Top
    }

    /// <summary>
    /// Builds screens from the public properties of objects: labelled editors bound to an
    /// object's properties, grids over lists, and ribbon buttons for the DataActionAttributes of
    /// a type.
    /// </summary>
    public class WinFormsControlBuilder
    {
        private const int MaxNestingDepth = 3;
        private const int GridHeight = 160;

        private readonly List<object> m_contextObjects = new List<object>();

        /// <summary>
        /// Objects the built editors may pick values from: a property whose type is the item type
        /// of a context object that is a list (or of a list property of a context object) gets a
        /// lookup of those items.
        /// </summary>
        public List<object> ContextObjects
        {
            get { return m_contextObjects; }
        }

        #region editors

        /// <summary>
        /// Adds a labelled editor to the group for each browsable public property of data that its
        /// XML or JSON form keeps, bound to the property: a check box for bool, a drop-down for
        /// enums, a spin editor for numbers, a lookup for a type that ContextObjects hold, a grid
        /// for a list, a text editor for anything else that converts from text, and a nested group
        /// for an object property. Without allowEdit (and for properties without a setter) the
        /// editors are read-only.
        /// </summary>
        public void InstallEditors(LayoutControlGroup group, object data, bool allowEdit, EditorLabelLocation labelLocation)
        {
            if (group == null)
                throw new ArgumentNullException(nameof(group));
            if (data == null)
                return;

            var visited = new HashSet<object>(ReferenceComparer.Instance);
            InstallEditors(group, data, allowEdit, labelLocation, visited, 0);
        }

        private void InstallEditors(LayoutControlGroup group, object data, bool allowEdit, EditorLabelLocation labelLocation,
            HashSet<object> visited, int depth)
        {
            visited.Add(data);
            foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(data))
            {
                if (!property.IsBrowsable || IsNotSaved(property))
                    continue;

                Type type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                bool readOnly = !allowEdit || property.IsReadOnly;
                string caption = property.DisplayName;

                if (typeof(IList).IsAssignableFrom(type) && type != typeof(byte[]))
                {
                    IList list = property.GetValue(data) as IList;
                    if (list == null)
                        continue;
                    GridControl grid = InstallGrid(list, type.GetGenericListItemType(true), null, allowEdit);
                    grid.Name = "gc" + property.Name;
                    grid.Height = GridHeight;
                    LayoutControlItem gridItem = group.AddItem(caption, grid);
                    gridItem.TextLocation = Locations.Top;
                    continue;
                }

                BaseEdit editor = CreateEditor(type, property, readOnly);
                if (editor != null)
                {
                    editor.Name = "edit" + property.Name;
                    editor.DataBindings.Add(new Binding("EditValue", data, property.Name, true,
                        readOnly ? DataSourceUpdateMode.Never : DataSourceUpdateMode.OnPropertyChanged));
                    if (!string.IsNullOrEmpty(property.Description))
                        editor.ToolTip = property.Description;
                    LayoutControlItem item = group.AddItem(caption, editor);
                    item.TextLocation = ToLocation(labelLocation);
                    continue;
                }

                if (depth < MaxNestingDepth && type.IsClass && type != typeof(string) && !type.IsArray)
                {
                    object value = property.GetValue(data);
                    if (value == null || visited.Contains(value) || value is Type || value is Delegate)
                        continue;
                    LayoutControlGroup subGroup = group.AddGroup();
                    subGroup.Name = "grp" + property.Name;
                    subGroup.Text = caption;
                    InstallEditors(subGroup, value, allowEdit, labelLocation, visited, depth + 1);
                }
            }
        }

        /// <summary>
        /// A property that the object's XML or JSON form leaves out (back references to a parent,
        /// values worked out from others) is not part of its data and gets no editor.
        /// </summary>
        private static bool IsNotSaved(PropertyDescriptor property)
        {
            return property.Attributes[typeof(XmlIgnoreAttribute)] != null
                || property.Attributes[typeof(JsonIgnoreAttribute)] != null;
        }

        private BaseEdit CreateEditor(Type type, PropertyDescriptor property, bool readOnly)
        {
            BaseEdit editor = null;
            if (type == typeof(bool))
            {
                editor = new CheckEdit { Text = string.Empty };
            }
            else if (type.IsEnum && !type.IsDefined(typeof(FlagsAttribute), false))
            {
                var combo = new ComboBoxEdit();
                combo.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
                foreach (object value in Enum.GetValues(type))
                    combo.Properties.Items.Add(value);
                editor = combo;
            }
            else if (IsIntegral(type) || type == typeof(decimal) || type == typeof(double) || type == typeof(float))
            {
                var spin = new SpinEdit();
                spin.Properties.IsFloatValue = !IsIntegral(type);
                spin.Properties.MinValue = GetMinimum(type);
                spin.Properties.MaxValue = GetMaximum(type);
                editor = spin;
            }
            else
            {
                IList choices = FindContextItems(type);
                if (choices != null)
                {
                    var lookUp = new LookUpEdit();
                    lookUp.Properties.DataSource = choices;
                    lookUp.Properties.NullText = string.Empty;
                    editor = lookUp;
                }
                else if (type == typeof(string) || (!type.IsClass || type == typeof(Uri))
                    && TypeDescriptor.GetConverter(type).CanConvertFrom(typeof(string)))
                {
                    var text = new TextEdit();
                    PasswordPropertyTextAttribute password = property.Attributes.OfType<PasswordPropertyTextAttribute>().FirstOrDefault();
                    if (password != null && password.Password)
                        text.Properties.UseSystemPasswordChar = true;
                    editor = text;
                }
            }
            if (editor != null)
                editor.Properties.ReadOnly = readOnly;
            return editor;
        }

        /// <summary>
        /// The items of the type that the context objects hold: a context object that is a list of
        /// the type, or a list property of a context object. Null when none holds such items.
        /// </summary>
        private IList FindContextItems(Type type)
        {
            if (type == typeof(string) || !type.IsClass)
                return null;

            var items = new List<object>();
            bool found = false;
            foreach (object context in m_contextObjects)
            {
                if (context == null)
                    continue;
                if (AddItemsOfType(context as IList, type, items))
                {
                    found = true;
                    continue;
                }
                foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(context))
                {
                    if (!typeof(IList).IsAssignableFrom(property.PropertyType))
                        continue;
                    Type itemType = property.PropertyType.GetGenericListItemType(true);
                    if (itemType == null || !type.IsAssignableFrom(itemType))
                        continue;
                    found |= AddItemsOfType(property.GetValue(context) as IList, type, items);
                }
            }
            return found ? items : null;
        }

        private static bool AddItemsOfType(IList list, Type type, List<object> items)
        {
            if (list == null)
                return false;
            Type itemType = list.GetType().GetGenericListItemType(true);
            if (itemType == null || !type.IsAssignableFrom(itemType))
                return false;
            foreach (object item in list)
            {
                if (item != null && !items.Contains(item))
                    items.Add(item);
            }
            return true;
        }

        private static Locations ToLocation(EditorLabelLocation labelLocation)
        {
            switch (labelLocation)
            {
                case EditorLabelLocation.Left:
                    return Locations.Left;
                case EditorLabelLocation.Top:
                    return Locations.Top;
                default:
                    return Locations.Default;
            }
        }

        private static bool IsIntegral(Type type)
        {
            return type == typeof(byte) || type == typeof(sbyte) || type == typeof(short) || type == typeof(ushort)
                || type == typeof(int) || type == typeof(uint) || type == typeof(long) || type == typeof(ulong);
        }

        private static decimal GetMinimum(Type type)
        {
            if (type == typeof(byte) || type == typeof(ushort) || type == typeof(uint) || type == typeof(ulong))
                return 0;
            if (type == typeof(sbyte))
                return sbyte.MinValue;
            if (type == typeof(short))
                return short.MinValue;
            if (type == typeof(int))
                return int.MinValue;
            if (type == typeof(long))
                return long.MinValue;
            return decimal.MinValue;
        }

        private static decimal GetMaximum(Type type)
        {
            if (type == typeof(byte))
                return byte.MaxValue;
            if (type == typeof(sbyte))
                return sbyte.MaxValue;
            if (type == typeof(short))
                return short.MaxValue;
            if (type == typeof(ushort))
                return ushort.MaxValue;
            if (type == typeof(int))
                return int.MaxValue;
            if (type == typeof(uint))
                return uint.MaxValue;
            if (type == typeof(long))
                return long.MaxValue;
            if (type == typeof(ulong))
                return ulong.MaxValue;
            return decimal.MaxValue;
        }

        #endregion

        #region grid

        /// <summary>
        /// A grid over the list. The columns are those of the DataViewAttribute (given, or put on
        /// the item type), or else every browsable property of the items that is not a list.
        /// With canEdit the cells are editable, rows can be deleted and, when the list can grow
        /// and the item type has a public parameterless constructor, added in a new-item row;
        /// without it (false or null) the grid only shows the list.
        /// </summary>
        public GridControl InstallGrid(IList list, Type itemType, DataViewAttribute view, bool? canEdit)
        {
            if (itemType == null && list != null)
            {
                itemType = list.GetType().GetGenericListItemType(true)
                    ?? list.Cast<object>().Where(i => i != null).Select(i => i.GetType()).FirstOrDefault();
            }
            if (view == null && itemType != null)
                view = itemType.GetCustomAttributes(typeof(DataViewAttribute), true).OfType<DataViewAttribute>().FirstOrDefault();

            bool editable = canEdit ?? false;
            bool canGrow = list != null && !list.IsFixedSize && !list.IsReadOnly;
            bool canAdd = editable && canGrow && itemType != null && !itemType.IsAbstract
                && (itemType.IsValueType || itemType.GetConstructor(Type.EmptyTypes) != null);

            var grid = new GridControl();
            var gridView = new GridView(grid);
            grid.MainView = gridView;
            gridView.OptionsBehavior.Editable = editable;
            gridView.OptionsBehavior.AllowAddRows = canAdd ? DefaultBoolean.True : DefaultBoolean.False;
            gridView.OptionsBehavior.AllowDeleteRows = editable && canGrow ? DefaultBoolean.True : DefaultBoolean.False;
            gridView.OptionsView.NewItemRowPosition = canAdd ? NewItemRowPosition.Bottom : NewItemRowPosition.None;
            gridView.OptionsView.ShowGroupPanel = false;

            if (view != null && view.Columns.Length > 0)
            {
                PropertyDescriptorCollection properties = itemType != null ? TypeDescriptor.GetProperties(itemType) : null;
                foreach (string column in view.Columns)
                {
                    PropertyDescriptor property = properties?.Find(column, false);
                    gridView.Columns.AddVisible(column, property != null ? property.DisplayName : column);
                }
            }

            grid.DataSource = list;
            return grid;
        }

        #endregion

        #region action buttons

        /// <summary>
        /// Adds to the page a group for the data type (its Tag the type) with a button for each
        /// DataActionAttribute of the type (its Tag the attribute). A click executes the action on
        /// the object of the type that is focused in a grid of the active window. A group the page
        /// already has for the type is reused; a type without actions gets no group. Returns the
        /// group, or nothing.
        /// </summary>
        public IEnumerable<RibbonPageGroup> InstallActionButtons(RibbonPage page, Type dataType)
        {
            var groups = new List<RibbonPageGroup>();
            if (page == null || dataType == null)
                return groups;

            DataActionAttribute[] actions = dataType.GetCustomAttributes(typeof(DataActionAttribute), true)
                .OfType<DataActionAttribute>()
                .Where(i => i.ActionType != null)
                .ToArray();
            if (actions.Length == 0)
                return groups;

            RibbonPageGroup group = page.Groups.FirstOrDefault(i => Equals(i.Tag, dataType));
            if (group == null)
            {
                DisplayNameAttribute displayName = dataType.GetCustomAttributes(typeof(DisplayNameAttribute), true)
                    .OfType<DisplayNameAttribute>().FirstOrDefault();
                group = new RibbonPageGroup
                {
                    Name = "rpgDataActions_" + dataType.Name,
                    Text = displayName != null ? displayName.DisplayName : dataType.Name,
                    Tag = dataType
                };
                foreach (DataActionAttribute action in actions)
                {
                    var button = new BarButtonItem
                    {
                        Caption = string.IsNullOrWhiteSpace(action.Caption) ? action.ActionType.Name : action.Caption,
                        Hint = action.Tooltip,
                        Name = "btnDataAction_" + action.ActionType.Name,
                        Tag = action,
                        PaintStyle = BarItemPaintStyle.CaptionGlyph,
                        RibbonStyle = RibbonItemStyles.Large
                    };
                    button.ItemClick += (s, e) => ExecuteDataAction(action, dataType);
                    group.ItemLinks.Add(button);
                }
                page.Groups.Add(group);
            }
            groups.Add(group);
            return groups;
        }

        private static void ExecuteDataAction(DataActionAttribute action, Type dataType)
        {
            object data = FindFocusedObject(dataType);
            if (data == null)
            {
                DialogTools.ShowInfoBox("Select a record first.");
                return;
            }

            var instance = Activator.CreateInstance(action.ActionType) as IDataAction;
            if (instance == null)
                return;
            try
            {
                instance.Execute(data);
            }
            catch (Exception ex)
            {
                DialogTools.ShowAlertBox(ex.Message, action.Caption, false);
            }
        }

        /// <summary>
        /// The focused row of a visible grid whose rows are of the type: in the active window
        /// first, then in the other open windows, last opened first.
        /// </summary>
        private static object FindFocusedObject(Type dataType)
        {
            var forms = new List<Form>();
            if (Form.ActiveForm != null)
                forms.Add(Form.ActiveForm);
            for (int i = Application.OpenForms.Count - 1; i >= 0; i--)
            {
                if (!forms.Contains(Application.OpenForms[i]))
                    forms.Add(Application.OpenForms[i]);
            }

            foreach (Form form in forms)
            {
                object row = FindFocusedObject(form, dataType);
                if (row != null)
                    return row;
            }
            return null;
        }

        private static object FindFocusedObject(Control parent, Type dataType)
        {
            foreach (Control control in parent.Controls)
            {
                if (!control.Visible)
                    continue;
                var grid = control as GridControl;
                if (grid != null)
                {
                    object row = (grid.FocusedView as ColumnView)?.GetFocusedRow();
                    if (row != null && dataType.IsInstanceOfType(row))
                        return row;
                }
                object found = FindFocusedObject(control, dataType);
                if (found != null)
                    return found;
            }
            return null;
        }

        #endregion

        private sealed class ReferenceComparer : IEqualityComparer<object>
        {
            public static readonly ReferenceComparer Instance = new ReferenceComparer();

            public new bool Equals(object x, object y)
            {
                return ReferenceEquals(x, y);
            }

            public int GetHashCode(object obj)
            {
                return RuntimeHelpers.GetHashCode(obj);
            }
        }
    }
}
