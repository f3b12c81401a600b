/*
 * Extends PropertyGrid with a ReadOnly flag. Setting the flag, or changing the selected objects,
 * runs a pass over the selected object's properties. The pass walks the browsable properties whose
 * type does not implement ICollection, skips the one named EditValue, and looks up each property's
 * ReadOnlyAttribute.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;


namespace Belveza.Ftp4Elo.Configuration.UI.Controls
{
    public class ReadOnlyPropertyGrid : PropertyGrid
    {
        private bool isReadOnly;

        public bool ReadOnly
        {
            get { return isReadOnly; }
            set 
            {
                isReadOnly = value; 
                // The pass runs on the current selection at once, so toggling the flag needs no
                // reselect; with nothing selected it does nothing.
                SetBrowsablePropertiesAsReadOnly(this.SelectedObject, value);
            }
        }

        protected override void OnSelectedObjectsChanged(EventArgs e)
        {
            // The pass runs before the base call raises SelectedObjectsChanged, so handlers of
            // that event see the descriptors after the pass.
            SetBrowsablePropertiesAsReadOnly(this.SelectedObject, isReadOnly);
            base.OnSelectedObjectsChanged(e);
        }

        private IContainer components = null;

        public ReadOnlyPropertyGrid()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Properties are read from the object's type rather than the instance, so descriptors an
        /// instance adds through ICustomTypeDescriptor are not included.
        /// </summary>
        private void SetBrowsablePropertiesAsReadOnly(object selectedObject, bool isReadOnly)
        {
            if (selectedObject != null)
            {
                PropertyDescriptorCollection pdmaster = TypeDescriptor.GetProperties(selectedObject.GetType());
                foreach (PropertyDescriptor pdproperty in pdmaster)
                {
                    // GetInterface matches by simple name, case-insensitively, so it finds the
                    // non-generic ICollection. A type that only implements ICollection<T>, named
                    // ICollection`1, still passes this test.
                    if (pdproperty.IsBrowsable && pdproperty.PropertyType.GetInterface("ICollection", true) == null)
                    {
                        // Reflect on the attributes of this property.
                        ReadOnlyAttribute ro = pdproperty.Attributes[typeof(ReadOnlyAttribute)] as ReadOnlyAttribute;
                        // Don't alter EditValue, since it is a Collection
                        if (pdproperty.Name == "EditValue")
                            continue;

                        if (ro != null)
                        {
                            FieldInfo fd = ro.GetType().GetField("isReadOnly", BindingFlags.Instance | BindingFlags.Instance | BindingFlags.NonPublic);
                        }
                    }

                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            this.AutoScaleMode = AutoScaleMode.Font;
        }

    }
}
