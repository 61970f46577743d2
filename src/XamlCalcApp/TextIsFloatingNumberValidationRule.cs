/*
 * Validates bound text as an unsigned decimal number. Only numeric characters and the decimal
 * separator of the given culture or of the invariant culture are allowed, with at most one
 * separator, and a lone separator fails. Failures carry the settable ErrorMessage, and empty input
 * passes.
 */
using System.Globalization;
using System.Windows.Controls;

namespace XamlCalcApp
{
    public class TextIsFloatingNumberValidationRule : ValidationRule
    {
        public const string CLASS_NAME = "TextIsFloatingNumberValidationRule";

        private string _errorMessage;
        private string _decimalDelimiter = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;

        public TextIsFloatingNumberValidationRule()
        { }

        public string ErrorMessage
        {
            get
            {
                return _errorMessage;
            }
            set
            {
                _errorMessage = value;
            }
        }

        /// <summary>
        /// Performs validation checks on a value.
        /// </summary>
        /// <param name="value">The value from the binding target to check.</param>
        /// <param name="cultureInfo">The culture to use in this rule.</param>
        /// <returns>
        /// A <see cref="T:System.Windows.Controls.ValidationResult"/> object.
        /// </returns>
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            // A null culture falls back to the current culture, so the separator lookup below
            // never dereferences null.
            if (cultureInfo == null)
                cultureInfo = CultureInfo.CurrentCulture;

            string cultureDelimiter = cultureInfo.NumberFormat.NumberDecimalSeparator;
            // Accepting the invariant separator too means that under a comma culture both "3.5"
            // and "3,5" pass, while "3.5,1" fails with two separators.
            string invariantDelimiter = CultureInfo.InvariantCulture.NumberFormat.NumberDecimalSeparator;
            // A null value becomes the empty string, which contains no characters and so passes.
            string strValue = (value ?? string.Empty).ToString();
            int delimiterCount = 0;

            for (int i = 0; i < strValue.Length; ++i)
            {
                char ch = strValue[i];
                // Only the first character of each separator is compared; char.IsNumber also
                // accepts non-ASCII numeric characters, while signs and spaces fail here.
                if (!char.IsNumber(ch) &&
                    cultureDelimiter[0] != ch &&
                    invariantDelimiter[0] != ch)
                    return new ValidationResult(false, ErrorMessage);
                // Any non-numeric character reaching this line matched a separator.
                if (!char.IsNumber(ch))
                    ++delimiterCount;
            }

            // A single "." gives count 1 equal to length 1 and fails, while ".5" and "5." pass.
            if (delimiterCount > 1 || (delimiterCount > 0 && delimiterCount == strValue.Length))
                return new ValidationResult(false, ErrorMessage);

            return new ValidationResult(true, null);
        }
    }
}
