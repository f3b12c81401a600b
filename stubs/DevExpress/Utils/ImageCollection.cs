// Stand-in for the DevExpress WinForms suite (DevExpress.Utils): an image list that holds images
// by index and key name, filled from a resource strip.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;

namespace DevExpress.Utils
{
    public class ImageCollection : Component, ISupportInitialize
    {
        private ImageCollectionStreamer m_imageStream;

        public ImageCollection()
        {
        }

        public ImageCollection(IContainer container)
        {
            container?.Add(this);
        }

        public Images Images { get; } = new Images();

        public Size ImageSize { get; set; } = new Size(16, 16);

        /// <summary>
        /// Setting it replaces the images by the tiles of the streamer's strip, each ImageSize wide.
        /// </summary>
        public ImageCollectionStreamer ImageStream
        {
            get => m_imageStream;
            set
            {
                m_imageStream = value;
                Images.Clear();
                if (value?.Strip != null)
                {
                    foreach (var image in value.Split(ImageSize))
                        Images.Add(image);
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

    /// <summary>
    /// The images of an ImageCollection. Key names may be given before the image at that index
    /// exists; an index or key with no image gives null.
    /// </summary>
    public class Images
    {
        private readonly List<Image> m_images = new List<Image>();
        private readonly Dictionary<int, string> m_keys = new Dictionary<int, string>();

        public int Count => m_images.Count;

        public Image this[int index] => index >= 0 && index < m_images.Count ? m_images[index] : null;

        public Image this[string name]
        {
            get
            {
                foreach (var pair in m_keys)
                {
                    if (string.Equals(pair.Value, name, StringComparison.Ordinal))
                        return this[pair.Key];
                }
                return null;
            }
        }

        internal void Add(Image image)
        {
            m_images.Add(image);
        }

        public void SetKeyName(int index, string name)
        {
            m_keys[index] = name;
        }

        internal void Clear()
        {
            m_images.Clear();
            m_keys.Clear();
        }
    }

    /// <summary>
    /// The stored images of an ImageCollection: one image file holding the images side by side.
    /// A resource gives it as the file's bytes or as their base64 text; empty text gives no images.
    /// </summary>
    [TypeConverter(typeof(ImageCollectionStreamerConverter))]
    public class ImageCollectionStreamer
    {
        internal ImageCollectionStreamer(Image strip)
        {
            Strip = strip;
        }

        internal Image Strip { get; }

        internal IEnumerable<Image> Split(Size size)
        {
            if (size.Width <= 0 || size.Height <= 0)
                yield break;
            for (int x = 0; x + size.Width <= Strip.Width; x += size.Width)
            {
                var tile = new Bitmap(size.Width, size.Height);
                using (var g = Graphics.FromImage(tile))
                    g.DrawImage(Strip, new Rectangle(0, 0, size.Width, size.Height), new Rectangle(x, 0, size.Width, Math.Min(size.Height, Strip.Height)), GraphicsUnit.Pixel);
                yield return tile;
            }
        }
    }

    internal sealed class ImageCollectionStreamerConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || sourceType == typeof(byte[]) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            byte[] data;
            if (value is string text)
                data = text.Trim().Length == 0 ? null : Convert.FromBase64String(text.Trim());
            else if (value is byte[] bytes)
                data = bytes;
            else
                return base.ConvertFrom(context, culture, value);
            if (data == null || data.Length == 0)
                return new ImageCollectionStreamer(null);
            using (var stream = new MemoryStream(data))
            using (var image = Image.FromStream(stream))
                return new ImageCollectionStreamer(new Bitmap(image));
        }
    }
}
