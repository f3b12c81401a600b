// Stand-in for the DevExpress WinForms suite (DevExpress.XtraEditors): an image editor; the editor
// shows the picture (an Image, or the bytes of an image file) and its popup loads or clears it.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// The picture is painted by the painter registered for EditorTypeName (a BlobBaseEditPainter),
    /// so a custom editor kind paints with its own. A value loaded in the popup keeps the type of the
    /// value it replaces: bytes (PNG) for bytes, an Image otherwise.
    /// </summary>
    public class ImageEdit : PopupBaseEdit
    {
        private readonly GlyphBox m_glyph;

        public ImageEdit() : this(null)
        {
        }

        protected internal ImageEdit(RepositoryItemImageEdit properties) : base(properties)
        {
            m_glyph = new GlyphBox(this) { Dock = DockStyle.Fill };
            m_glyph.Click += (s, e) =>
            {
                if (IsPopupOpen)
                    ClosePopup(false);
                else
                    ShowPopup();
            };
            Controls.Add(m_glyph);
            Size = new Size(100, 60);
            RefreshDisplay();
        }

        public new RepositoryItemImageEdit Properties => (RepositoryItemImageEdit)base.Properties;

        protected override bool AcceptsOnClickOutside => false;

        /// <summary>
        /// Without Properties given, those registered for EditorTypeName, else plain image settings.
        /// </summary>
        protected override RepositoryItem CreateRepositoryItem()
        {
            return base.CreateRepositoryItem() ?? new RepositoryItemImageEdit();
        }

        protected override void UpdateDisplay()
        {
            base.UpdateDisplay();
            if (m_glyph == null)
                return;
            TextBox.Visible = false;
            Controls.SetChildIndex(m_glyph, 0);
            m_glyph.Invalidate();
        }

        protected override Control CreatePopupControl()
        {
            var picture = new PictureBox
            {
                Dock = DockStyle.Fill,
                SizeMode = PictureBoxSizeMode.Zoom,
                BackColor = SystemColors.Window,
                Image = new ImageEditViewInfo(Properties) { EditValue = EditValue }.Image
            };
            bool changed = false;
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 30 };
            var cancel = new Button { Text = "Cancel", Width = 70 };
            var ok = new Button { Text = "OK", Width = 70 };
            var clear = new Button { Text = "Clear", Width = 70 };
            // Only Load and Clear are offered here, while the DevExpress image popup also has a
            // context menu (RepositoryItemImageEdit.ShowMenu) for cutting, copying, pasting and
            // saving the image.
            var load = new Button { Text = "Load...", Width = 70 };
            cancel.Click += (s, e) => ClosePopup(false);
            ok.Click += (s, e) => ClosePopup(true);
            clear.Click += (s, e) =>
            {
                picture.Image = null;
                changed = true;
            };
            load.Click += (s, e) =>
            {
                using (var dialog = new OpenFileDialog { Filter = "Images|*.bmp;*.gif;*.jpg;*.jpeg;*.png;*.ico;*.tif;*.tiff|All files|*.*" })
                {
                    if (ShowDialogFromPopup(dialog, FindForm()) != DialogResult.OK)
                        return;
                    try
                    {
                        using (var stream = new MemoryStream(File.ReadAllBytes(dialog.FileName)))
                            picture.Image = new Bitmap(Image.FromStream(stream));
                        changed = true;
                    }
                    catch (Exception ex) when (ex is IOException || ex is ArgumentException || ex is UnauthorizedAccessException)
                    {
                        MessageBox.Show(FindForm(), ex.Message, "Load image", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            };
            buttons.Controls.AddRange(new Control[] { cancel, ok, clear, load });

            var panel = new Panel { Size = new Size(Math.Max(Width, 300), 240) };
            panel.Controls.Add(picture);
            panel.Controls.Add(buttons);
            panel.Tag = new Func<(bool, Image)>(() => (changed, picture.Image));
            return panel;
        }

        protected override void AcceptPopupValue(Control content)
        {
            var (changed, image) = ((Func<(bool, Image)>)content.Tag)();
            if (!changed)
                return;
            if (image != null && EditValue is byte[])
            {
                using (var stream = new MemoryStream())
                {
                    image.Save(stream, ImageFormat.Png);
                    ChangeEditValue(stream.ToArray());
                }
            }
            else
            {
                ChangeEditValue(image);
            }
        }

        private void PaintGlyph(PaintEventArgs e, Rectangle bounds)
        {
            if (bounds.Width <= 0 || bounds.Height <= 0)
                return;
            var painter = EditorRegistrationInfo.Default.Editors[EditorTypeName]?.Painter as BlobBaseEditPainter ?? s_defaultPainter;
            var viewInfo = new ImageEditViewInfo(Properties) { EditValue = EditValue, GlyphBounds = bounds };
            using (var cache = new GraphicsCache(e.Graphics))
                painter.DrawGlyph(new ControlGraphicsInfoArgs(cache, bounds), viewInfo);
        }

        private static readonly BlobBaseEditPainter s_defaultPainter = new BlobBaseEditPainter();

        /// <summary>
        /// The area that shows the picture.
        /// </summary>
        private sealed class GlyphBox : Control
        {
            private readonly ImageEdit m_owner;

            public GlyphBox(ImageEdit owner)
            {
                m_owner = owner;
                SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint, true);
                BackColor = SystemColors.Window;
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                base.OnPaint(e);
                ControlPaint.DrawBorder(e.Graphics, ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
                Rectangle bounds = ClientRectangle;
                bounds.Inflate(-2, -2);
                m_owner.PaintGlyph(e, bounds);
            }
        }
    }
}
