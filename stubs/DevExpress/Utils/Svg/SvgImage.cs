// Stand-in for the DevExpress WinForms suite (DevExpress.Utils.Svg): a vector image, kept as a plain
// holder (the stand-in controls do not draw it).
using System;
using System.ComponentModel;
using System.Globalization;

namespace DevExpress.Utils.Svg
{
    /// <summary>
    /// A resource gives it as the SVG file's bytes or text.
    /// </summary>
    [TypeConverter(typeof(SvgImageConverter))]
    public class SvgImage
    {
    }

    internal sealed class SvgImageConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || sourceType == typeof(byte[]) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string || value is byte[])
                return new SvgImage();
            return base.ConvertFrom(context, culture, value);
        }
    }
}
