using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// The data type of a simulated property. The names are those XMLMetaKey.Type and the CSV
    /// values carry (parsed by name); RuleVariable marks a rule variable listed beside the
    /// properties, whose value is only known at run time.
    /// </summary>
    public enum SimulationPropertyType
    {
        String = 0,
        Integer,
        Decimal,
        Double,
        Float,
        DateTime,
        RuleVariable
    }

    /// <summary>
    /// A sample value of a meta key (Name, e.g. "{Invoice.Number}" or "{$DocFileName}") that the
    /// expression editor and the simulation use in place of a real document's data. Value is kept
    /// as text; GetNativeValue gives it as its Type.
    /// </summary>
    [Serializable]
    public class SimulationProperty : CloningBase<SimulationProperty>
    {
        public SimulationProperty()
        {
            Type = SimulationPropertyType.String;
        }

        public string Name { get; set; }

        public string Value { get; set; }

        public SimulationPropertyType Type { get; set; }

        /// <summary>
        /// Value as a long (Integer), decimal, double, float or DateTime by Type, read in the
        /// invariant culture first (the form the program writes) and then in the current one.
        /// String and RuleVariable give the text; so does a value that cannot be read as its Type.
        /// A null Value gives null, an empty one of a number or date type gives null as well.
        /// </summary>
        public object GetNativeValue()
        {
            string text = Value;
            if (text == null)
                return null;
            if (Type == SimulationPropertyType.String || Type == SimulationPropertyType.RuleVariable)
                return text;
            if (text.Trim().Length == 0)
                return null;

            CultureInfo[] cultures = { CultureInfo.InvariantCulture, CultureInfo.CurrentCulture };
            foreach (CultureInfo culture in cultures)
            {
                switch (Type)
                {
                    case SimulationPropertyType.Integer:
                        long l;
                        if (long.TryParse(text, NumberStyles.Integer | NumberStyles.AllowThousands, culture, out l))
                            return l;
                        break;
                    case SimulationPropertyType.Decimal:
                        decimal m;
                        if (decimal.TryParse(text, NumberStyles.Number, culture, out m))
                            return m;
                        break;
                    case SimulationPropertyType.Double:
                        double d;
                        if (double.TryParse(text, NumberStyles.Float | NumberStyles.AllowThousands, culture, out d))
                            return d;
                        break;
                    case SimulationPropertyType.Float:
                        float f;
                        if (float.TryParse(text, NumberStyles.Float | NumberStyles.AllowThousands, culture, out f))
                            return f;
                        break;
                    case SimulationPropertyType.DateTime:
                        DateTime dt;
                        if (DateTime.TryParse(text, culture, DateTimeStyles.AllowWhiteSpaces, out dt))
                            return dt;
                        break;
                }
            }
            return text;
        }

        public override string ToString()
        {
            return Name + " = " + Value;
        }
    }

    /// <summary>
    /// The properties of one simulation property bag (also a grid's list).
    /// </summary>
    [Serializable]
    public class SimulationPropertyCollection : BindingList<SimulationProperty>
    {
        public SimulationPropertyCollection()
        {
        }

        /// <summary>
        /// Gives the property of that name (ignoring case) the value, or adds it as a String
        /// property when the bag has none of that name.
        /// </summary>
        public SimulationProperty Set(string name, string value)
        {
            if (name == null)
                throw new ArgumentNullException(nameof(name));

            SimulationProperty property = this.FirstOrDefault(i => i != null && string.Equals(i.Name, name, StringComparison.OrdinalIgnoreCase));
            if (property == null)
            {
                property = new SimulationProperty() { Name = name, Value = value };
                Add(property);
            }
            else
            {
                property.Value = value;
                ResetItem(IndexOf(property));
            }
            return property;
        }
    }
}
