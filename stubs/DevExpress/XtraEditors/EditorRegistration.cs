// Stand-in for the DevExpress WinForms suite (DevExpress.XtraEditors.Registrator): the registry of
// editor kinds, through which a custom editor gets its own repository item and painter.
using System;
using System.Collections.ObjectModel;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Registrator
{
    public class EditorClassInfo
    {
        /// <summary>
        /// designTimeVisible is ignored here, while DevExpress keeps it in the DesignTimeVisible
        /// property of the class info.
        /// </summary>
        public EditorClassInfo(string name, Type editorType, Type propertiesType, Type viewInfoType,
            BaseEditPainter painter, bool designTimeVisible)
        {
            Name = name;
            EditorType = editorType;
            PropertiesType = propertiesType;
            ViewInfoType = viewInfoType;
            Painter = painter;
        }

        public string Name { get; }

        public Type EditorType { get; }

        public Type PropertiesType { get; }

        public Type ViewInfoType { get; }

        public BaseEditPainter Painter { get; }
    }

    public class EditorClassInfoCollection : Collection<EditorClassInfo>
    {
        public EditorClassInfo this[string name]
        {
            get
            {
                foreach (var info in this)
                {
                    if (info.Name == name)
                        return info;
                }
                return null;
            }
        }

        public bool Contains(string name)
        {
            return this[name] != null;
        }
    }

    public class EditorRegistrationInfo
    {
        public static EditorRegistrationInfo Default { get; } = new EditorRegistrationInfo();

        public EditorClassInfoCollection Editors { get; } = new EditorClassInfoCollection();

        internal RepositoryItem CreateRepositoryItem(string editorTypeName)
        {
            var info = Editors[editorTypeName];
            return info?.PropertiesType == null ? null : (RepositoryItem)Activator.CreateInstance(info.PropertiesType);
        }
    }
}
