/*
 * Looks up Telugu text for romanized words, using a corpus read from telugu_corpus.json and
 * falling back to TeluguDictionary. Loading happens once under a lock and fills two indexes: a
 * dictionary for exact lookups that ignores case, and prefix buckets keyed by each word's first
 * one and first two characters. TryGetExact and GetByPrefix both call EnsureLoaded first. Both
 * consult the corpus before TeluguDictionary. A missing or unreadable corpus leaves the indexes
 * empty, and every lookup then goes to the fallback.
 */
using System.IO;
using System.Text.Json;
using System.Collections.Generic;
using System;

namespace ZenveFen
{
    public static class TeluguCorpusEngine
    {
        private static readonly Dictionary<string, string> _corpus;
        /// <summary>
        /// Each word appears in its one-letter bucket and, if it has at least two letters, in its
        /// two-letter bucket; "amma" goes into "a" and "am".
        /// </summary>
        private static readonly Dictionary<string, List<(string Roman, string Telugu)>> _prefixBuckets;
        public static int WordCount => _corpus.Count;
        private static bool _isLoaded = false;
        private static readonly object _lock = new object();
        public static bool IsLoaded => _isLoaded;

        /// <summary>
        /// The static constructor loads eagerly, so later EnsureLoaded calls just return once the
        /// flag is set.
        /// </summary>
        static TeluguCorpusEngine()
        {
            _corpus = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            _prefixBuckets = new Dictionary<string, List<(string, string)>>(StringComparer.OrdinalIgnoreCase);
            EnsureLoaded();
        }

        public static void EnsureLoaded()
        {
            // Double-checked locking: the second check stops a thread that waited on the lock from
            // loading a second time.
            if (_isLoaded) return;
            lock (_lock)
            {
                if (_isLoaded) return;
                try
                {
                    string baseDir = AppContext.BaseDirectory;
                    string corpusPath = Path.Combine(baseDir, "telugu_corpus.json");
                    if (!File.Exists(corpusPath))
                    {
                        // When the file is not in the output folder, the path three levels up is
                        // tried instead.
                        string parentCorpusPath = Path.Combine(baseDir, "..", "..", "..", "telugu_corpus.json");
                        if (File.Exists(parentCorpusPath))
                            corpusPath = Path.GetFullPath(parentCorpusPath);
                    }

                    if (File.Exists(corpusPath))
                    {
                        byte[] json = File.ReadAllBytes(corpusPath);
                        var raw = JsonSerializer.Deserialize<Dictionary<string, string>>(json);
                        if (raw != null)
                        {
                            foreach (var kvp in raw)
                            {
                                // Keys that differ only in case overwrite each other here, but
                                // both entries are still added to the buckets.
                                _corpus[kvp.Key] = kvp.Value;
                                string r = kvp.Key;
                                if (r.Length >= 1)
                                {
                                    string bucket1 = r.Substring(0, 1);
                                    if (!_prefixBuckets.TryGetValue(bucket1, out var b1))
                                    {
                                        b1 = new List<(string, string)>();
                                        _prefixBuckets[bucket1] = b1;
                                    }
                                    b1.Add((kvp.Key, kvp.Value));

                                    if (r.Length >= 2)
                                    {
                                        string bucket2 = r.Substring(0, 2);
                                        if (!_prefixBuckets.TryGetValue(bucket2, out var b2))
                                        {
                                            b2 = new List<(string, string)>();
                                            _prefixBuckets[bucket2] = b2;
                                        }
                                        b2.Add((kvp.Key, kvp.Value));
                                    }
                                }
                            }
                        }
                    }
                }
                catch
                {
                    // best effort
                }
                finally
                {
                    // Set even when loading threw, so a failed or partial load is kept and never
                    // retried.
                    _isLoaded = true;
                }
            }
        }

        public static bool TryGetExact(string roman, out string telugu)
        {
            EnsureLoaded();
            // The corpus wins over TeluguDictionary whenever both hold the word.
            if (_corpus.TryGetValue(roman, out telugu))
                return true;
            return TeluguDictionary.TryGetValue(roman, out telugu);
        }

        public static IEnumerable<(string Roman, string Telugu)> GetByPrefix(string prefix)
        {
            // Because this is an iterator, the load check and the prefix filtering run only when
            // the caller starts enumerating.
            EnsureLoaded();
            if (string.IsNullOrEmpty(prefix))
                yield break;

            // A prefix of two or more letters uses its two-letter bucket and then filters by full
            // prefix; "ammak" checks bucket "am" for words starting with "ammak".
            string bucketKey = prefix.Length >= 2 ? prefix.Substring(0, 2) : prefix;
            if (_prefixBuckets.TryGetValue(bucketKey, out var bucket))
            {
                foreach (var item in bucket)
                {
                    if (item.Roman.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                        yield return item;
                }
            }
            else
            {
                // TeluguDictionary is used only when no bucket exists; an existing bucket with no
                // matches yields nothing.
                foreach (var item in TeluguDictionary.GetByPrefix(prefix))
                {
                    yield return item;
                }
            }
        }
    }
}
