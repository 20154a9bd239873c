/*
 * Normalizes typed numeric text so it uses a comma decimal separator, and caps the value at
 * 100000.
 */
using System;

namespace Scout.Common.Libraries.Converting
{
    public static class SyntacticParser
    {
        public static string GetCorrectValueFrom(string text)
        {
            string textValue = text;
            textValue = textValue.Replace('.', ',').Replace(" ", string.Empty);

            // Only the first separator is kept: "12.3.4" becomes "1234" and then "12,34". A
            // leading one, as in ".5", becomes "0,5" and skips the cap.
            int separator = textValue.IndexOf(',', 0);
            if (separator == 0)
            {
                textValue = "0," + (textValue.Replace(",", string.Empty));
            }
            else if (separator > 0)
            {
                textValue = textValue.Replace(",", string.Empty);
                // A trailing separator is dropped, so "12." ends as "12".
                if (textValue.Length != separator)
                {
                    textValue = textValue.Insert(separator, ",");
                }
                textValue = GetCorrectValue(textValue);
            }
            else if (separator == -1)
            {
                textValue = GetCorrectValue(textValue);
            }
            return textValue;
        }

        private static string GetCorrectValue(string text)
        {
            double value;
            // double.TryParse and ToString use the current culture, so whether "12,34" is read as
            // a decimal depends on it. Text that does not parse, e.g. "abc", is returned
            // unchanged.
            if (!double.TryParse(text, out value))
            {
                return text;

            }
            // Anything above 100000 becomes "100000"; negative values pass through.
            if (value > 100000)
            {
                return "100000"; 
            }
            return value.ToString();
        }
    }
}
