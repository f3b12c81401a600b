/*
 * Shows an import rule's business objects in a master grid, with each object's Properties as a
 * detail grid whose type and validity columns use lookup editors. The constructor fills the type
 * lookup from the enum once. Setting DataSource then binds the rule's validity checks and business
 * objects, or clears the grid binding when given null.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using System.Data;

namespace Belveza.Ftp4Elo.Configuration.UI.Controls
{
    public partial class BusinessObjectListControl : ListControl, IDataSourceControl
    {
        ImportRule m_importRule = null;

        public BusinessObjectListControl()
        {
            InitializeComponent();
            this.Caption = "Edit business objects";
            this.Description = "Business objects";
       
            // Pairs each enum name with its integer value, so a stored TypeInt shows as its enum
            // name.
            DataTable dtPropType = new DataTable();
            dtPropType.Columns.Add("Name", typeof(string));
            dtPropType.Columns.Add("Value", typeof(int));

            foreach (BusinessPropertyType propType in Enum.GetValues(typeof(BusinessPropertyType)))
            {
                dtPropType.Rows.Add(new object[] { propType.ToString(), (int)propType });
            }

            lePropType.DataSource = dtPropType;

            HookGridControl(gcBusinessObjects, null, null);
            DisableEdit();           
            DisableNew();
        }

        #region IDataSourceControl Member

        public object DataSource
        {
            get
            {
                return m_importRule;
            }

            set
            {
                // A non-null value that is not an ImportRule makes this cast throw
                // InvalidCastException.
                m_importRule = (ImportRule)value;
                
                if (m_importRule != null)
                {
                    // On null only the grid binding is cleared, so the validity lookup keeps its
                    // previous list.
                    leValidityCheck.DataSource = m_importRule.ValidityChecks;                    
                    bindingSource1.DataSource = m_importRule.BusinessObjects;
                }
                else
                    bindingSource1.DataSource = null;
            }
        }

        #endregion
    }
}
