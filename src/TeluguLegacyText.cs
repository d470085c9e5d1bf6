using System;
using System.Linq;
using System.Text;

namespace ZenveFen
{
    public static class TeluguLegacyText
    {
        static TeluguLegacyText()
        {
            // Code page 1252 exists on .NET only once the code-page provider is registered.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        }

        public static string DecodeStoredText(string text)
        {
            // Null, empty and pure-ASCII text are returned unchanged, because ASCII bytes are
            // identical in both encodings.
            if (string.IsNullOrEmpty(text) || IsPlainAscii(text))
            {
                return text;
            }

            try
            {
                // Convert back to the original encoding and treat it as UTF-8. This allows
                // recognizing older mojibake formats while staying future-proof for UTF-8 raw text.
                // A character outside code page 1252, as in Unicode Telugu, throws and is kept.
                byte[] bytes = Encoding.GetEncoding(1252, EncoderFallback.ExceptionFallback, DecoderFallback.ReplacementFallback).GetBytes(text);
                string converted = Encoding.UTF8.GetString(bytes);
                // U+FFFD means the bytes were not valid UTF-8, so the input is kept.
                return converted.Contains('\uFFFD') ? text : converted;
            }
            catch
            {
                return text;
            }
        }

        private static bool IsPlainAscii(string text)
        {
            return text.All(ch => ch <= 127);
        }
    }
}
