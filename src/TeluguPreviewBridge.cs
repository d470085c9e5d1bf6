using System.Text;

namespace ZenveFen
{
    public static class TeluguPreviewBridge
    {
        // ToPua reads code page 1252 too, and may run before TeluguLegacyText is first used.
        static TeluguPreviewBridge()
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        }

        /// <summary>
        /// Every character ends up in the U+F0xx private-use range, so the output is never shorter
        /// than the input.
        /// </summary>
        public static string ToPua(string legacyText)
        {
            if (string.IsNullOrEmpty(legacyText)) return string.Empty;
            var sb = new StringBuilder(legacyText.Length);
            foreach (var ch in legacyText)
            {
                // Line breaks and tabs stay as they are, so the preview keeps its layout.
                if (ch == '\r' || ch == '\n' || ch == '\t')
                {
                    sb.Append(ch);
                    continue;
                }

                switch (ch)
                {
                    // All three space forms become U+F020, so converting the output again leaves
                    // spaces unchanged.
                    case ' ':
                    case '\u00A0':
                    case '\uF020':
                        sb.Append('\uF020');
                        continue;
                }

                // Legacy font glyph codes in U+F000..U+F0FF must be preserved.
                // Re-encoding via Windows-1252 corrupts these into unrelated Unicode chars.
                if (ch >= '\uF000' && ch <= '\uF0FF')
                {
                    sb.Append(ch);
                    continue;
                }

                // Encode WPF Unicode text as PUA F0xx so WebView2 displays legacy font glyphs correctly.
                if (ch <= 255)
                {
                    // 'A' (0x41) becomes U+F041.
                    sb.Append((char)(0xF000 + ch));
                    continue;
                }

                // Code page 1252 turns '€' into byte 0x80, giving U+F080.
                var bytes = Encoding.GetEncoding(1252).GetBytes(ch.ToString());
                foreach (var b in bytes)
                {
                    sb.Append((char)(0xF000 + b));
                }
            }
            return sb.ToString();
        }
    }
}
