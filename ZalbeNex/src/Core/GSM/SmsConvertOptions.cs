using System.Text;

namespace ZalbeNex.Core.GSM
{
    /// <summary>
    /// How the SMS relay converts message texts: the code page they are encoded in, Cyrillic
    /// (1251) unless the settings name another.
    /// </summary>
    public class SmsConvertOptions
    {
        public SmsConvertOptions()
        {
            CodePage = 1251;
        }

        public int CodePage { get; set; }

        public Encoding GetSmsEncodingForConversion()
        {
            return Encoding.GetEncoding(CodePage);
        }
    }
}
