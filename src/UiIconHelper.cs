using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Resources;
using DevExpress.Utils.Svg;
using DevExpress.XtraBars;

namespace Belveza.Ftp4Elo.Configuration.UI
{
    /// <summary>
    /// The icons of the dashboard tree, of the common list/ribbon commands and of the data-action
    /// buttons, looked up by key. The art comes from the TreeIcons and ActionIcons resources (the
    /// action-type icons themselves are ActionIconHelper's); missing art is a blank placeholder.
    /// </summary>
    public static class UiIconHelper
    {
        #region Tree icons
        /// <summary>
        /// Tree node image keys (the dashboard's keys: given, or the caption in lower case without
        /// blanks and dashes) and their icons.
        /// </summary>
        private static readonly Dictionary<string, Func<Image>> m_treeIcons = new Dictionary<string, Func<Image>>(StringComparer.OrdinalIgnoreCase)
        {
            { "environment",          () => ToBitmap(TreeIcons.environment_svgrepo_com) },
            { "repositories",         () => ToBitmap(TreeIcons.database_position_svgrepo_com) },
            { "importjobs",           () => TreeIcons.folder_page },
            { "datasources",          () => TreeIcons.database },
            { "dataqueries",          () => TreeIcons.database },
            { "importrules",          () => TreeIcons.script_code },
            { "keywording",           () => TreeIcons.keywording },
            { "mail",                 () => ToBitmap(ActionIcons.mail_svgrepo_com) },
            { "printer",              () => TreeIcons.printer },
            { "monitoring",           () => TreeIcons.monitoring },
            { "alerts",               () => TreeIcons.alert },
            { "sources",              () => ToBitmap(TreeIcons.monitoring_eye_svgrepo_com) },
            { "backup",               () => TreeIcons.backup },
            { "tasks",                () => TreeIcons.tasks },
            { "webserver",            () => TreeIcons.webserver },
            { "ftpserver",            () => ToBitmap(TreeIcons.ftp_upload_svgrepo_com) },
            { "sftpserver",           () => TreeIcons.server_connect },
            { "logs",                 () => TreeIcons.logs },
            { "metaformats",          () => ToBitmap(TreeIcons.code_file_svgrepo_com) },
            { "regex",                () => ToBitmap(TreeIcons.regex_svgrepo_com) },
            { "servicepools",         () => ToBitmap(TreeIcons.business_service_svgrepo_com) },
            { "serviceinstances",     () => ToBitmap(TreeIcons.middleware_svgrepo_com) },
            { "webapps",              () => ToBitmap(TreeIcons.architecture_svgrepo_com) },
            { "security",             () => ToBitmap(TreeIcons.security_svgrepo_com) },
            { "sec_api_keys",         () => ToBitmap(TreeIcons.key_svgrepo_com__1_) },
            { "sec_ai_endpoints",     () => ToBitmap(TreeIcons.azure_svgrepo_com) },
            { "sec_client_roles",     () => ToBitmap(TreeIcons.security_user_svgrepo_com) },
            { "sec_client_secrets",   () => TreeIcons.key },
            { "sec_user_credentials", () => ToBitmap(TreeIcons.user_svgrepo_com) },
            { "sec_trusted_hosts",    () => ToBitmap(TreeIcons.certified_svgrepo_com) },
            { "sidebar",              () => ToBitmap(TreeIcons.window_with_side_bar_selection_svgrepo_com) },
            { "sidebar_pages",        () => ToBitmap(TreeIcons.page_template_svgrepo_com) },
            { "sidebar_tilesets",     () => ToBitmap(TreeIcons.tile_view_svgrepo_com) },
            { "sidebar_tiles",        () => ToBitmap(TreeIcons.tile_view_svgrepo_com) },
            { "functional_roles",     () => ToBitmap(TreeIcons.security_user_svgrepo_com) },
            { "mandatories",          () => ToBitmap(TreeIcons.checked_success_svgrepo_com) },
            { "sidebar_profiles",     () => ToBitmap(TreeIcons.user_svgrepo_com) },
            { "sidebar_scripts",      () => ToBitmap(TreeIcons.powershell_svgrepo_com) },
        };

        /// <summary>
        /// The key under which an unknown tree key's image is kept.
        /// </summary>
        private const string GENERIC_TREE_KEY = "generic";

        /// <summary>
        /// Adds every tree icon that the image list does not hold yet, under its key. A null list
        /// (a tree without images) is left alone.
        /// </summary>
        public static void EnsureTreeIcons(System.Windows.Forms.ImageList imageList)
        {
            if (imageList == null)
                return;

            foreach (string key in m_treeIcons.Keys)
                EnsureImageIndex(imageList, key);
        }

        /// <summary>
        /// The index of the image for the key in the list, adding it first if missing. A key
        /// without an icon of its own gets the generic image; a null list gives -1 (no image).
        /// </summary>
        public static int EnsureImageIndex(System.Windows.Forms.ImageList imageList, string imageKey)
        {
            if (imageList == null)
                return -1;

            string key = string.IsNullOrEmpty(imageKey) ? GENERIC_TREE_KEY : imageKey;
            int index = imageList.Images.IndexOfKey(key);
            if (index >= 0)
                return index;

            Func<Image> icon;
            if (m_treeIcons.TryGetValue(key, out icon) == false)
            {
                key = GENERIC_TREE_KEY;
                index = imageList.Images.IndexOfKey(key);
                if (index >= 0)
                    return index;
                icon = () => ToBitmap(TreeIcons.settings_svgrepo_com);
            }

            imageList.Images.Add(key, icon() ?? CreateBlank(imageList.ImageSize.Width, imageList.ImageSize.Height));
            return imageList.Images.IndexOfKey(key);
        }
        #endregion

        #region Action icons
        /// <summary>
        /// Gives the common list and ribbon commands (New, Edit, Delete, Clone, Sync doc types)
        /// their 16x16 image; the command is told by its item name (btnNew, miEdit, mnuNew ...)
        /// or, failing that, its caption. Null items and other commands are skipped.
        /// </summary>
        public static void ApplyCommonActionIcons(params BarItem[] items)
        {
            if (items == null)
                return;

            foreach (BarItem item in items)
            {
                if (item == null)
                    continue;

                Image image = GetCommonActionImage(CommandOf(item.Name) ?? CommandOf(item.Caption));
                if (image != null)
                    item.ImageOptions.Image = image;
            }
        }

        private static string CommandOf(string nameOrCaption)
        {
            if (string.IsNullOrEmpty(nameOrCaption))
                return null;

            string s = nameOrCaption.Replace("&", "").Replace(".", "").Replace(" ", "").ToLowerInvariant();
            foreach (string prefix in new[] { "btn", "mnu", "mi" })
            {
                if (s.StartsWith(prefix, StringComparison.Ordinal) && s.Length > prefix.Length)
                {
                    s = s.Substring(prefix.Length);
                    break;
                }
            }
            foreach (string command in new[] { "new", "edit", "delete", "clone", "createmasks", "syncdoctypes" })
            {
                if (s.StartsWith(command, StringComparison.Ordinal))
                    return command;
            }
            return null;
        }

        private static Image GetCommonActionImage(string command)
        {
            switch (command)
            {
                case "new": return Resize(TreeIcons.star, 16, 16);
                case "edit": return ToBitmap(TreeIcons.settings_svgrepo_com);
                case "delete": return ToBitmap(ActionIcons.garbage_recycle_svgrepo_com);
                case "clone": return ToBitmap(ActionIcons.export_svgrepo_com);
                case "createmasks":
                case "syncdoctypes": return ToBitmap(ActionIcons.refresh_circle_svgrepo_com);
                default: return null;
            }
        }

        /// <summary>
        /// The vector image of a [DataAction] button by its ImageName: the resource of that name
        /// when one holds an SvgImage, else a blank placeholder (one per name). Null for no name.
        /// </summary>
        public static SvgImage GetDataActionSvgImage(string imageName)
        {
            if (string.IsNullOrEmpty(imageName))
                return null;

            lock (m_svgImages)
            {
                SvgImage image;
                if (m_svgImages.TryGetValue(imageName, out image) == false)
                {
                    image = FindResource(ResourceNameOf(imageName)) as SvgImage ?? new SvgImage();
                    m_svgImages[imageName] = image;
                }
                return image;
            }
        }

        private static readonly Dictionary<string, SvgImage> m_svgImages = new Dictionary<string, SvgImage>(StringComparer.OrdinalIgnoreCase);
        #endregion

        #region Page icons
        /// <summary>
        /// A page or tab image of the given size from an icon or image file name such as
        /// "invoice-ticket-svgrepo-com.ico": the TreeIcons/ActionIcons resource of that name
        /// (dashes and blanks as underscores, no extension), else the file beside the program
        /// (or in its Resources folder), else a blank placeholder.
        /// </summary>
        public static Image LoadBitmap(string fileName, int width, int height)
        {
            if (string.IsNullOrEmpty(fileName))
                return CreateBlank(width, height);

            object resource = FindResource(ResourceNameOf(fileName));
            if (resource is Icon)
                return ToBitmap((Icon)resource, width, height);
            if (resource is Image)
                return Resize((Image)resource, width, height);

            string baseDir = AppDomain.CurrentDomain.BaseDirectory;
            foreach (string path in new[] { Path.Combine(baseDir, fileName), Path.Combine(baseDir, "Resources", fileName) })
            {
                if (File.Exists(path) == false)
                    continue;

                if (string.Equals(Path.GetExtension(path), ".ico", StringComparison.OrdinalIgnoreCase))
                {
                    using (Icon icon = new Icon(path, width, height))
                    {
                        return ToBitmap(icon, width, height);
                    }
                }
                using (Image image = Image.FromFile(path))
                {
                    return Resize(image, width, height);
                }
            }

            return CreateBlank(width, height);
        }
        #endregion

        #region Helpers
        private static string ResourceNameOf(string fileName)
        {
            string name = Path.GetFileNameWithoutExtension(fileName);
            return name.Replace('-', '_').Replace(' ', '_').Replace('.', '_');
        }

        /// <summary>
        /// The resource of that name in TreeIcons, then ActionIcons; null when neither has it.
        /// </summary>
        private static object FindResource(string name)
        {
            foreach (ResourceManager rm in new[] { TreeIcons.ResourceManager, ActionIcons.ResourceManager })
            {
                object o = rm.GetObject(name);
                if (o != null)
                    return o;
            }
            return null;
        }

        private static Image ToBitmap(Icon icon)
        {
            return ToBitmap(icon, 16, 16);
        }

        private static Image ToBitmap(Icon icon, int width, int height)
        {
            if (icon == null)
                return CreateBlank(width, height);
            return Resize(icon.ToBitmap(), width, height);
        }

        private static Image Resize(Image image, int width, int height)
        {
            if (image == null)
                return CreateBlank(width, height);
            if (image.Width == width && image.Height == height)
                return image;
            return new Bitmap(image, width, height);
        }

        private static Image CreateBlank(int width, int height)
        {
            return new Bitmap(Math.Max(width, 1), Math.Max(height, 1));
        }
        #endregion
    }
}
