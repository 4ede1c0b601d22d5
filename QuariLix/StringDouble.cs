using System;
using System.Globalization;

namespace QuariLix
{
    public class OperationProhibitedForNonDoubleValueException : Exception
    {
        public OperationProhibitedForNonDoubleValueException(string message = null)
            : base(message) { }
    }

    /// <summary>
    /// The default value (new StringDouble() or an array element) has a null svalue and a zero
    /// dvalue, so it is the number zero rather than text. The rule throughout is that a null svalue
    /// means the value is a number.
    /// </summary>
    public struct StringDouble
    {
        private static readonly IFormatProvider invariantCultureInfo = CultureInfo.InvariantCulture;
        private const bool throwExceptionIfNaNValueRequested = false;
        /// <summary>
        /// These parsing rules apply to every string conversion, including the re-parse of joined
        /// text in operator +.
        /// </summary>
        private const NumberStyles numberStyle =
            NumberStyles.AllowLeadingWhite |
            NumberStyles.AllowTrailingWhite |
            NumberStyles.AllowLeadingSign |
            NumberStyles.AllowDecimalPoint |
            NumberStyles.AllowThousands |
            NumberStyles.AllowExponent;

        private string svalue;
        private double dvalue;

        public static readonly StringDouble Empty = new StringDouble(string.Empty);
        public static readonly StringDouble Zero = new StringDouble(0);

        /// <summary>
        /// Zwraca wartość true, jeżeli wartością klasy jest liczba.
        /// </summary>
        public bool HasDoubleValue { get { return svalue == null; } }

        /// <summary>
        /// Zwraca wartość true, jeżeli wartością klasy jest pusty łańuch znaków (string.Empty).
        /// </summary>
        public bool IsEmpty()
        {
            return svalue == string.Empty;
        }

        /// <summary>
        /// Tworzy obiekt bezpośrednio na podstawie liczby.
        /// </summary>
        /// <param name="value">Liczba, którą zostanie zainicjowany obiekt.</param>
        public StringDouble(double value)
        {
            svalue = null;
            dvalue = value;
        }

        /// <summary>
        /// Tworzy obiekt na podstawie wartości przekazanej do parametru value. Jeżeli łańcuch znaków zostanie rozpoznany
        /// jako liczba przy użyciu formatu przekazanego w parametrze formatProvider, to stanie się wartością obiektu.
        /// W przeciwnym wypadku obiekt będzie zainicjowany na wartość łańcucha znaków przekazanego w parametrze value.
        /// </summary>
        /// <param name="value">Wartość inicjująca obiekt. Może zostać rozpoznana jako liczba.</param>
        /// <param name="formatProvider">Format, według którego może zostać rozpoznany ciąg znaków przekazany w parametrze value.
        /// Jeżeli przyjmie wartość null, będzie używany format kultury niezmiennej.</param>
        public StringDouble(string value, IFormatProvider formatProvider = null)
        {
            svalue = value;
            dvalue = double.NaN;

            if (formatProvider == null)
                formatProvider = CultureInfo.InvariantCulture;

            // TryParse always overwrites dvalue, so the NaN assigned above never survives. A null
            // value fails to parse and leaves svalue null and dvalue 0, so null becomes the number
            // zero. No hex style is allowed, and with the invariant culture a comma counts as a
            // thousands separator, so "1,000" becomes 1000.
            if (double.TryParse(value, numberStyle, formatProvider,  out dvalue))
                svalue = null;
        }

        public override string ToString()
        {
            if (HasDoubleValue)
                return dvalue.ToString(invariantCultureInfo);

            return svalue;
        }
        /// <summary>
        /// A null formatProvider makes double.ToString use the current culture, not the invariant
        /// one.
        /// </summary>
        public string ToString(IFormatProvider formatProvider)
        {
            if (HasDoubleValue)
                return dvalue.ToString(formatProvider);

            return svalue;
        }
        public double ToDouble()
        {
            if (HasDoubleValue)
                return dvalue;

            // Text always converts to NaN, and so does a number whose value is NaN. Use
            // HasDoubleValue to tell them apart.
            return double.NaN;
        }

        public static explicit operator double (StringDouble sd)
        {
            return sd.ToDouble();
        }

        public static implicit operator StringDouble (double value)
        {
            return new StringDouble(value);
        }
        public static implicit operator StringDouble(string value)
        {
            return new StringDouble(value);
        }

        public static StringDouble operator +(StringDouble value1, StringDouble value2)
        {
            if (value1.HasDoubleValue && value2.HasDoubleValue)
                return new StringDouble(value1.ToDouble() + value2.ToDouble());

            // The joined text goes through the string conversion and is parsed again, so the
            // result may become a number. For example, 1 + "e5" gives "1e5", which is 100000.
            return (StringDouble) (value1.ToString() + value2.ToString());
        }

        public static StringDouble operator -(StringDouble value1, StringDouble value2)
        {
            if (value1.HasDoubleValue && value2.HasDoubleValue)
                return new StringDouble(value1.ToDouble() - value2.ToDouble());

            throw new OperationProhibitedForNonDoubleValueException();
        }

        public static StringDouble operator *(StringDouble value1, StringDouble value2)
        {
            if (value1.HasDoubleValue && value2.HasDoubleValue)
                return new StringDouble(value1.ToDouble() * value2.ToDouble());

            throw new OperationProhibitedForNonDoubleValueException();
        }

        public static StringDouble operator /(StringDouble value1, StringDouble value2)
        {
            // Dividing by zero does not throw: it gives infinity or NaN, and that result still
            // counts as a number.
            if (value1.HasDoubleValue && value2.HasDoubleValue)
                return new StringDouble(value1.ToDouble() / value2.ToDouble());

            throw new OperationProhibitedForNonDoubleValueException();
        }
    }
}
