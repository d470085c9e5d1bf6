using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ZenveFen
{
    // Converts Roman input to Telugu using base mappings and contextual hotstrings.
    public sealed class TeluguRomaProcessor
    {
        private readonly TeluguMappingEngine engine = new TeluguMappingEngine();

        /// <summary>
        /// input must not be null, since the foreach would throw.
        /// </summary>
        public string Convert(string input)
        {
            var sb = new StringBuilder();
            // Holds every typed character and is never cleared, so a hotstring can span earlier
            // words and spaces.
            var matchBuffer = new StringBuilder();

            foreach (var c in input)
            {
                matchBuffer.Append(c);

                // Determine if the incoming character is a direct base trigger
                var lookup = char.IsUpper(c) ? "+" + char.ToLowerInvariant(c) : c.ToString();
                var baseTelugu = engine.GetBaseOutput(lookup);

                if (baseTelugu != null)
                {
                    sb.Append(baseTelugu);
                }
                else
                {
                    // No base mapping exists (e.g., punctuation or space), so append normally
                    sb.Append(c);
                }

                // Evaluate contextual hotstrings
                string remainingBuffer = matchBuffer.ToString();
                // Suffixes run from the whole buffer down to the last character, so the longest
                // suffix with a hotstring fires.
                for (int i = 0; i < remainingBuffer.Length; i++)
                {
                    string suffix = remainingBuffer.Substring(i);
                    var hs = engine.GetHotstring(suffix);

                    if (hs != null)
                    {
                        // deleteKeys counts UTF-16 characters of output, so a consonant with a
                        // vowel sign counts as two. It is capped at the output length.
                        int deleteCount = hs.Value.deleteKeys;
                        if (deleteCount > sb.Length) deleteCount = sb.Length; // Safety bound

                        // Backspace equivalents
                        if (deleteCount > 0)
                        {
                            sb.Remove(sb.Length - deleteCount, deleteCount);
                        }

                        sb.Append(hs.Value.replacement);
                        break; // Exactly one hotstring can fire per stroke
                    }
                }
            }

            return sb.ToString();
        }
    }
}
