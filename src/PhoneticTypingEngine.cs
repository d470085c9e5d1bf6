using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ZenveFen
{
    /// <summary>
    /// The word being typed in direct-typing mode, which KeyboardHook drives key by key: the held
    /// romanized letters, their Telugu preview and suggestions, and the characters to send once
    /// the word is committed.
    /// </summary>
    public class PhoneticTypingEngine
    {
        private readonly StringBuilder _word = new StringBuilder();

        /// <summary>
        /// The held romanized word.
        /// </summary>
        public string Word => _word.ToString();

        public bool HasWord => _word.Length > 0;

        public string Preview => TeluguPhoneticEngine.Convert(Word);

        /// <summary>
        /// The Telugu of the corpus words that start with the held word, distinct, at most nine,
        /// in the order the corpus gives them.
        /// </summary>
        public List<string> Suggestions =>
            TeluguCorpusEngine.GetByPrefix(Word).Select(w => w.Telugu).Distinct().Take(9).ToList();

        public void AddLetter(char letter)
        {
            _word.Append(letter);
        }

        /// <summary>
        /// Takes the last letter back; false when there was none, so the key should pass.
        /// </summary>
        public bool Backspace()
        {
            if (_word.Length == 0) return false;
            _word.Length--;
            return true;
        }

        public void Clear()
        {
            _word.Clear();
        }

        /// <summary>
        /// Gives the preview and clears the word.
        /// </summary>
        public string Commit()
        {
            string telugu = Preview;
            Clear();
            return telugu;
        }

        /// <summary>
        /// Gives the suggestion numbered 1–9 and clears the word, or null, keeping the word, when
        /// the number is past the list.
        /// </summary>
        public string? Pick(int number)
        {
            var suggestions = Suggestions;
            if (number < 1 || number > suggestions.Count) return null;
            Clear();
            return suggestions[number - 1];
        }

        /// <summary>
        /// The characters to send for a committed Telugu word.
        /// </summary>
        public string GetTextToSend(string telugu, TextInjectionMode mode)
        {
            return mode switch
            {
                TextInjectionMode.PuaSendInput => TeluguPreviewBridge.ToPua(Telugu7Encoder.Convert(telugu)),
                _ => telugu
            };
        }
    }
}
