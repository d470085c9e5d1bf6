/*
 * Transliterates romanized Telugu text into Telugu script. Convert first tries a case-insensitive
 * lookup of the whole input in a word table built from TeluguDictionary plus a hand-written list.
 * If that fails, it strips a leading "sri"/"shri"/"sree"/"shree" honorific and converts the
 * remainder recursively. Otherwise it scans left to right, emitting anusvara or visarga for M, H
 * and context-dependent n/m. If none of those apply, it takes the longest consonant and adds a
 * vowel sign or a virama, then tries an independent vowel, and finally copies the character. The
 * three letter tables are matched case-sensitively, so capitals select different Telugu letters.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.Json;
using System.Linq;

namespace ZenveFen
{
    public static class TeluguPhoneticEngine
    {
        /// <summary>
        /// Built once when the type is first used. It reads TeluguDictionary.Words at that moment,
        /// so that table must already be populated.
        /// </summary>
        private static readonly Dictionary<string, string> _commonWords = BuildCommonWords();
        /// <summary>
        /// Exposes the same case-insensitive instance without copying it, so callers' lookups also
        /// ignore case.
        /// </summary>
        public static IReadOnlyDictionary<string, string> PublicCommonWords => _commonWords;

        private static Dictionary<string, string> BuildCommonWords()
        {
            // OrdinalIgnoreCase lets "Kiran" and "KIRAN" hit the same entry. It also means keys
            // that differ only in case count as one key.
            var words = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

            // Start from TeluguDictionary; the manual set below overrides duplicate keys.
            foreach (var kvp in TeluguDictionary.Words)
            {
                // Indexer assignment overwrites rather than throws, so duplicate keys in the
                // source never fail the build.
                words[kvp.Key] = kvp.Value;
            }

            // The indexer initializer assigns each pair in turn, so a key written twice keeps its
            // last value instead of throwing. With the case-insensitive comparer, pairs such as
            // "chedu"/"cheDu" collapse into one entry.
            var manualWords = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
            {
                ["jnanavelu"] = "జ్ఞానవేలు", ["gnanavelu"] = "జ్ఞానవేలు",
                ["jnanam"] = "జ్ఞానం", ["gnanam"] = "జ్ఞానం", ["jnanamu"] = "జ్ఞానము",
                ["jnani"] = "జ్ఞాని", ["jnanula"] = "జ్ఞానుల", ["ajnanam"] = "అజ్ఞానం",
                ["vignana"] = "విజ్ఞాన", ["vignanam"] = "విజ్ఞానం", ["vignanamu"] = "విజ్ఞానము",
                ["mohan"] = "మోహన్", ["mohana"] = "మోహన", ["kiran"] = "కిరణ్", ["pavan"] = "పవన్",
                ["charan"] = "చరణ్", ["tarun"] = "తరుణ్", ["varun"] = "వరుణ్", ["arun"] = "అరుణ్",
                ["kalyan"] = "కళ్యాణ్", ["ramesh"] = "రమేష్", ["suresh"] = "సురేష్", ["mahesh"] = "మహేష్",
                ["naresh"] = "నరేష్", ["rajesh"] = "రాజేష్", ["ganesh"] = "గణేష్", ["dinesh"] = "దినేష్",
                ["venkat"] = "వెంకట్", ["venkatesh"] = "వెంకటేష్", ["kumar"] = "కుమార్", ["anand"] = "ఆనంద్",
                ["prasad"] = "ప్రసాద్", ["rohit"] = "రోహిత్", ["sachin"] = "సచిన్", ["dhoni"] = "ధోని",
                ["virat"] = "విరాట్", ["katha"] = "కథ", ["kathalu"] = "కథలు", ["ratham"] = "రథం",
                ["varsham"] = "వర్షం", ["lakshmi"] = "లక్ష్మి", ["swagatam"] = "స్వాగతం",
                ["swathanthryam"] = "స్వాతంత్ర్యం", ["swatantryam"] = "స్వాతంత్ర్యం", ["vidyarthi"] = "విద్యార్థి",
                ["rushi"] = "ఋషి", ["rushulu"] = "ఋషులు", ["runam"] = "ఋణం", ["rutuvu"] = "ఋతువు",
                ["athithi"] = "అతిథి", ["athidhi"] = "అతిథి", ["grantham"] = "గ్రంథం", ["granthalayam"] = "గ్రంథాలయం",
                ["sthanam"] = "స్థానం", ["sthalam"] = "స్థలం", ["jyotsna"] = "జ్యోత్స్న",
                ["dharmam"] = "ధర్మం", ["karma"] = "కర్మ", ["shathruvu"] = "శత్రువు", ["mithrudu"] = "మిత్రుడు",
                ["srushti"] = "సృష్టి", ["prakruti"] = "ప్రకృతి", ["gruham"] = "గృహం", ["amrutham"] = "అమృతం",
                ["pathakam"] = "పథకం", ["pathakalu"] = "పథకాలు", ["prathama"] = "ప్రథమ",
                ["artham"] = "అర్థం", ["ardham"] = "అర్థం", ["yathartha"] = "యథార్థ",
                ["theertham"] = "తీర్థం", ["samarthudu"] = "సమర్థుడు", ["samardhudu"] = "సమర్థుడు",
                ["prardhana"] = "ప్రార్థన",
                ["asalu"] = "అసలు", ["chedu"] = "చెడు", ["cheDu"] = "చెడు", ["cheduga"] = "చెడుగా",
                ["cheDuga"] = "చెడుగా", ["chedhu"] = "చేదు", ["cheedu"] = "చేదు",
                ["adhe"] = "అదే", ["adhey"] = "అదే", ["idhe"] = "ఇదే", ["idhey"] = "ఇదే",
                ["edhe"] = "ఏదే", ["edhey"] = "ఏదే",
                ["vadhu"] = "వద్దు", ["vaddhu"] = "వద్దు", ["vaddu"] = "వద్దు",
                ["chaduvu"] = "చదువు", ["chadhuvu"] = "చదువు", ["chaduvuko"] = "చదువుకో",
                ["chadhuvuko"] = "చదువుకో", ["modhati"] = "మొదటి", ["modhatlo"] = "మొదట్లో",
                ["prapancham"] = "ప్రపంచం", ["prapanchamu"] = "ప్రపంచము", ["prapanchaniki"] = "ప్రపంచానికి",
                ["prapanchamlo"] = "ప్రపంచంలో",
                ["meeru"] = "మీరు", ["miru"] = "మీరు", ["nenu"] = "నేను", ["neenu"] = "నేను",
                ["ledu"] = "లేదు", ["ledhu"] = "లేదు", ["leru"] = "లేరు", ["ledu"] = "లేదు",
                ["eeroju"] = "ఈరోజు", ["eroju"] = "ఈరోజు", ["iiroju"] = "ఈరోజు",
                ["eerojullo"] = "ఈరోజుల్లో", ["erojullo"] = "ఈరోజుల్లో", ["iirojullo"] = "ఈరోజుల్లో",
                ["eerojulo"] = "ఈరోజుల్లో", ["erojulo"] = "ఈరోజుల్లో",
                ["roju"] = "రోజు", ["rojulu"] = "రోజులు", ["rojullo"] = "రోజుల్లో", ["rojulo"] = "రోజుల్లో",
                ["kuda"] = "కూడా", ["kooda"] = "కూడా",
                ["koodu"] = "కూడు", ["moodu"] = "మూడు", ["mudu"] = "మూడు",
                ["pootu"] = "పూటు", ["poochu"] = "పూచు",
                ["joochu"] = "చూచు", ["choosanu"] = "చూశాను", ["chusanu"] = "చూశాను", ["chudandi"] = "చూడండి",
                ["chooste"] = "చూస్తే", ["chuste"] = "చూస్తే",
                ["poorthiga"] = "పూర్తిగా", ["poorthi"] = "పూర్తి", ["poorti"] = "పూర్తి",
                ["pooja"] = "పూజ", ["puja"] = "పూజ", ["soodu"] = "సూడు", ["tooka"] = "తూక",
                ["kooka"] = "కూక", ["bhoomi"] = "భూమి", ["bhumi"] = "భూమి", ["kaapu"] = "కాపు",
                ["suryudu"] = "సూర్యుడు",
                ["undi"] = "ఉంది", ["undhi"] = "ఉంది", ["avunu"] = "అవును", ["kadu"] = "కాదు", ["kadhu"] = "కాదు", ["kaadu"] = "కాదు", ["ledu"] = "లేదు", ["manchi"] = "మంచి", ["kanchi"] = "కంచి", ["konchem"] = "కొంచెం", ["konni"] = "కొన్ని", ["anni"] = "అన్ని",
                ["enti"] = "ఏంటి", ["emiti"] = "ఏమిటి", ["emiti"] = "ఏమిటి",
                ["enduku"] = "ఎందుకు", ["anduku"] = "అందుకు",
                ["eppudu"] = "ఎప్పుడు", ["appudu"] = "అప్పుడు", ["ippudu"] = "ఇప్పుడు",
                ["ekkada"] = "ఎక్కడ", ["akkada"] = "అక్కడ", ["ikkada"] = "ఇక్కడ",
                ["evaru"] = "ఎవరు", ["avaru"] = "అవరు", ["nenu"] = "నేను", ["neenu"] = "నేను", ["meeru"] = "మీరు", ["miru"] = "మీరు",
                ["atanu"] = "అతను", ["aayana"] = "ఆయన", ["ayana"] = "ఆయన", ["aame"] = "ఆమె", ["ame"] = "ఆమె", ["manamu"] = "మనము", ["manam"] = "మనం", ["memu"] = "మేము", ["meemu"] = "మేము",
                ["vaaLLu"] = "వాళ్ళు", ["vallu"] = "వాళ్ళు",
                ["chesi"] = "చేసి", ["chestu"] = "చేస్తు", ["chesanu"] = "చేశాను", ["cheyandi"] = "చేయండి", ["cheyyandi"] = "చేయండి", ["chey"] = "చేయ్", ["cheyyi"] = "చేయి", ["cheyi"] = "చేయి",
                ["chudandi"] = "చూడండి", ["choosanu"] = "చూశాను", ["chusanu"] = "చూశాను",
                ["vastundi"] = "వస్తుంది", ["vasthundi"] = "వస్తుంది", ["vasthunayi"] = "వస్తున్నాయి", ["vasthunnayi"] = "వస్తున్నాయి", ["vastunnayi"] = "వస్తున్నాయి",
                ["cheppanu"] = "చెప్పాను", ["cheppandi"] = "చెప్పండి", ["cheppu"] = "చెప్పు", ["cheppa"] = "చెప్పా", ["teliyadu"] = "తెలియదు", ["telusu"] = "తెలుసు", ["istham"] = "ఇష్టం", ["isttham"] = "ఇష్టం",
                ["ayyindi"] = "అయ్యింది", ["ayindi"] = "అయింది", ["avutundi"] = "అవుతుంది", ["avuthundi"] = "అవుతుంది", ["avvadu"] = "అవ్వదు", ["avvali"] = "అవ్వాలి", ["avali"] = "అవాలి",
                ["undhi"] = "ఉంది", ["undi"] = "ఉంది", ["unna"] = "ఉన్న", ["unnadu"] = "ఉన్నాడు", ["unnaru"] = "ఉన్నారు", ["unnai"] = "ఉన్నాయి", ["unnayi"] = "ఉన్నాయి", ["ledu"] = "లేదు", ["ledhu"] = "లేదు", ["leru"] = "లేరు", ["avunu"] = "అవును", ["kadu"] = "కాదు", ["kadhu"] = "కాదు", ["kaadu"] = "కాదు",
                ["pothanu"] = "పోతాను", ["vastanu"] = "వస్తాను", ["chestanu"] = "చేస్తాను", ["chestha"] = "చేస్తా", ["pothaa"] = "పోతా",
                ["paduthunna"] = "పడుతున్న", ["paduthundi"] = "పడుతుంది",
                ["chesthunna"] = "చేస్తున్న", ["chesthundi"] = "చేస్తుంది",
                ["type"] = "టైప్", ["chala"] = "చాలా", ["chaala"] = "చాలా", ["kuda"] = "కూడా", ["kooda"] = "కూడా", ["ela"] = "ఎలా", ["ala"] = "అలా", ["ila"] = "ఇలా", ["inka"] = "ఇంకా", ["malli"] = "మళ్ళీ", ["maLLi"] = "మళ్ళీ", ["ayina"] = "అయినా", ["kabatti"] = "కాబట్టి", ["kaabatti"] = "కాబట్టి", ["ante"] = "అంటే", ["antey"] = "అంటే", ["antu"] = "అంటు", ["ani"] = "అని", ["anipistundi"] = "అనిపిస్తుంది",
                ["leka"] = "లేక", ["lekapothe"] = "లేకపోతే", ["okka"] = "ఒక్క", ["okati"] = "ఒకటి", ["rendhu"] = "రెండు", ["rendu"] = "రెండు", ["moodu"] = "మూడు", ["mudu"] = "మూడు", ["naalu"] = "నాలు", ["nalugudu"] = "నలుగుడు", ["aidu"] = "ఐదు", ["aru"] = "ఆరు", ["eidu"] = "ఏడు", ["enimidi"] = "ఎనిమిది", ["tommidi"] = "తొమ్మిది", ["padi"] = "పది",

                ["namaskaram"] = "నమస్కారం", ["namaskaramu"] = "నమస్కారము", ["swagatam"] = "స్వాగతం", ["dhanyavadalu"] = "ధన్యవాదాలు",
                ["abhinandanalu"] = "అభినందనలు", ["subhakankshalu"] = "శుభాకాంక్షలు", ["shubhakankshalu"] = "శుభాకాంక్షలు",
                ["subham"] = "శుభం", ["shubham"] = "శుభం", ["santosham"] = "సంతోషం", ["samthosham"] = "సంతోషం",
                ["sneham"] = "స్నేహం", ["prema"] = "ప్రేమ", ["amma"] = "అమ్మ", ["nanna"] = "నాన్న",
                ["anna"] = "అన్న", ["annayya"] = "అన్నయ్య", ["akka"] = "అక్క", ["chelli"] = "చెల్లి",
                ["tammudu"] = "తమ్ముడు", ["abba"] = "అబ్బా", ["pedda"] = "పెద్ద", ["chinna"] = "చిన్న",
                ["andaru"] = "అందరూ", ["andharu"] = "అందరూ",
                ["telugu"] = "తెలుగు", ["bharat"] = "భారత్", ["bharath"] = "భారత్", ["bharatam"] = "భారతం",
                ["bharatamu"] = "భారతము", ["andhra"] = "ఆంధ్ర", ["hyderabad"] = "హైదరాబాద్",
                ["krishna"] = "కృష్ణ", ["krishnudu"] = "కృష్ణుడు", ["sri"] = "శ్రీ", ["shri"] = "శ్రీ",
                ["srirama"] = "శ్రీరామ", ["bramha"] = "బ్రహ్మ", ["brahma"] = "బ్రహ్మ", ["vidya"] = "విద్య",
                ["satyam"] = "సత్యం", ["dharmam"] = "ధర్మం", ["stree"] = "స్త్రీ", ["rashtram"] = "రాష్ట్రం",
                ["prashna"] = "ప్రశ్న", ["hrudayam"] = "హృదయం", ["suryudu"] = "సూర్యుడు", ["nakshatram"] = "నక్షత్రం",
                ["bhagavanthudu"] = "భగవంతుడు", ["bangaram"] = "బంగారం", ["chandamama"] = "చందమామ",
                ["shanti"] = "శాంతి", ["shanthi"] = "శాంతి", ["ganta"] = "గంట", ["gantalu"] = "గంటలు",
                ["vanta"] = "వంట", ["pandu"] = "పండు", ["pandlu"] = "పండ్లు", ["konda"] = "కొండ",
                ["kondalu"] = "కొండలు", ["donga"] = "దొంగ", ["ranga"] = "రంగ", ["ganga"] = "గంగ",
                ["mantram"] = "మంత్రం", ["yantram"] = "యంత్రం", ["tantram"] = "తంత్రం", ["kendram"] = "కేంద్రం",
                ["anantam"] = "అనంతం", ["anandam"] = "ఆనందం", ["aanandam"] = "ఆనందం",
                ["swathanthram"] = "స్వాతంత్ర్యం",
                // extra word forms that occur frequently in daily typing
                ["eerojullo"] = "ఈరోజుల్లో", ["erojullo"] = "ఈరోజుల్లో", ["iirojullo"] = "ఈరోజుల్లో", ["eerojulo"] = "ఈరోజుల్లో", ["erojulo"] = "ఈరోజుల్లో",
                ["eeroju"] = "ఈరోజు", ["eroju"] = "ఈరోజు", ["iiroju"] = "ఈరోజు", ["roju"] = "రోజు", ["rojulu"] = "రోజులు", ["rojullo"] = "రోజుల్లో", ["rojulo"] = "రోజుల్లో",
                ["ilanti"] = "ఇలాంటి", ["alanti"] = "అలాంటి", ["sari"] = "సారి", ["saari"] = "సారి",
                ["munde"] = "ముందే", ["mundu"] = "ముందు", ["taruvata"] = "తర్వాత", ["tarvata"] = "తర్వాత",
                ["bagundi"] = "బాగుంది", ["baagundi"] = "బాగుంది", ["baagaa"] = "బాగా", ["baga"] = "బాగా",
                ["manishi"] = "మనిషి", ["samacharam"] = "సమాచారం", ["pustakam"] = "పుస్తకం",
                ["paluku"] = "పలుకు", ["maata"] = "మాట", ["maatagadi"] = "మాటగాడి",
                ["karyakramam"] = "కార్యక్రమం", ["vivaham"] = "వివాహం", ["mahotsavam"] = "మహోత్సవం",
                ["jayanthi"] = "జయంతి", ["vardhanti"] = "వర్ధంతి", ["utsavam"] = "ఉత్సవం",
                ["sampada"] = "సంపద", ["sambaram"] = "సంబరం", ["hamsa"] = "హంస", ["shankham"] = "శంఖం",
                ["amsham"] = "అంశం", ["madhyahnam"] = "మధ్యాహ్నం", ["aahwanam"] = "ఆహ్వానం", ["ahwanam"] = "ఆహ్వానం",
                ["pancha"] = "పంచ", ["danda"] = "దండ", ["banti"] = "బంతి", ["jayam"] = "జయం",
                ["vijayam"] = "విజయం"
            };

            foreach (var kvp in manualWords)
            {
                words[kvp.Key] = kvp.Value;
            }

            return words;
        }

        /// <summary>
        /// Consonant table matched case-sensitively by longest key. Capitals pick aspirated or
        /// retroflex letters ("t" → త, "T" → ట), and "jn", "gn" and "x" yield whole conjuncts.
        /// Order only matters between equal-length identical keys, and there are none here.
        /// </summary>
        private static readonly (string latin, string telugu)[] Consonants = new[]
        {
            ("ksh", "క్ష"), ("chh", "ఛ"), ("ch", "చ"), ("kh", "ఖ"), ("gh", "ఘ"), ("jh", "ఝ"), ("Sh", "ష"), ("sh", "శ"), ("Th", "ఠ"), ("th", "థ"), ("Dh", "ఢ"), ("dh", "ధ"), ("ph", "ఫ"), ("bh", "భ"), ("jn", "జ్ఞ"), ("gn", "జ్ఞ"), ("ng", "ఙ"), ("shr", "శ్ర"), ("sr", "శ్ర"),
            ("k", "క"), ("K", "ఖ"), ("g", "గ"), ("G", "ఘ"), ("c", "చ"), ("C", "ఛ"), ("j", "జ"), ("J", "ఝ"),
            ("T", "ట"), ("t", "త"), ("D", "డ"), ("d", "ద"), ("N", "ణ"), ("n", "న"), ("p", "ప"), ("P", "ఫ"), ("b", "బ"), ("B", "భ"), ("m", "మ"), ("y", "య"), ("r", "ర"), ("R", "ఱ"), ("l", "ల"), ("L", "ళ"), ("v", "వ"), ("w", "వ"), ("S", "శ"), ("s", "స"), ("h", "హ"), ("f", "ఫ"), ("x", "క్ష")
        };

        /// <summary>
        /// Consulted only when no consonant matches at the current position, that is, for vowels at
        /// the start of the input or right after another vowel or a non-letter.
        /// </summary>
        private static readonly (string latin, string telugu)[] IndependentVowels = new[]
        {
            ("aa", "ఆ"), ("A", "ఆ"), ("ii", "ఈ"), ("I", "ఈ"), ("ee", "ఈ"), ("E", "ఏ"), ("uu", "ఊ"), ("U", "ఊ"), ("oo", "ఊ"), ("O", "ఓ"),
            ("ai", "ఐ"), ("au", "ఔ"), ("ou", "ఔ"), ("ea", "ఏ"), ("oa", "ఓ"), ("ru", "ఋ"), ("roo", "ౠ"),
            ("a", "అ"), ("i", "ఇ"), ("u", "ఉ"), ("e", "ఎ"), ("o", "ఒ")
        };

        /// <summary>
        /// Dependent vowel signs joined to a preceding consonant. "a" maps to the empty string for
        /// the inherent vowel, and that empty match still counts, so the consonant gets no virama.
        /// </summary>
        private static readonly (string latin, string telugu)[] VowelSigns = new[]
        {
            ("aa", "ా"), ("A", "ా"), ("ii", "ీ"), ("I", "ీ"), ("ee", "ీ"), ("E", "ే"), ("uu", "ూ"), ("U", "ూ"), ("oo", "ూ"), ("O", "ో"),
            ("ai", "ై"), ("au", "ౌ"), ("ou", "ౌ"), ("ea", "ే"), ("ey", "ే"), ("oa", "ో"), ("ru", "ృ"), ("roo", "ౄ"),
            ("a", ""), ("i", "ి"), ("u", "ు"), ("e", "ె"), ("o", "ొ")
        };

        /// <summary>
        /// Returns the map entry whose Latin key occurs at index and is longest, or null when none
        /// matches. For example, at "ksha" in the Consonants table, "ksh" (3) beats "k" (1).
        /// </summary>
        private static (string latin, string telugu)? MatchLongest(string text, int index, (string latin, string telugu)[] map)
        {
            (string latin, string telugu)? matched = null;
            var max = 0;
            foreach (var item in map)
            {
                // Skipping entries that are not strictly longer keeps the first of two
                // equal-length matches and avoids needless comparisons.
                if (item.latin.Length <= max) continue;
                // Bounds check so the compare never reads past the end of text.
                if (index + item.latin.Length > text.Length) continue;
                // Ordinal, case-sensitive comparison, unlike the word lookup, so "Sh" and "sh"
                // select different letters.
                if (string.Compare(text, index, item.latin, 0, item.latin.Length, StringComparison.Ordinal) == 0)
                {
                    matched = item;
                    max = item.latin.Length;
                }
            }
            return matched;
        }

        /// <summary>
        /// Only the five Latin vowels in either case; 'y' and 'w' are not treated as vowels.
        /// </summary>
        private static bool IsVowelChar(char c) => c is 'a' or 'e' or 'i' or 'o' or 'u' or 'A' or 'E' or 'I' or 'O' or 'U';

        /// <summary>
        /// True only when a vowel sign with visible Telugu output starts here, so a bare inherent
        /// "a" (mapped to "") returns false.
        /// </summary>
        private static bool StartsVowelSign(string text, int index)
        {
            return MatchLongest(text, index, VowelSigns) is { telugu: { Length: > 0 } };
        }

        /// <summary>
        /// Decides whether 'n' becomes anusvara ం instead of న. That happens when the next
        /// character is neither a vowel nor one of n, N, m, M, y, Y, r, R, l, L, v, w. Spaces and
        /// digits therefore count: "kanda" → కంద.
        /// </summary>
        private static bool IsSunnaN(string text, int index)
        {
            // Input-final 'n' is never anusvara; it falls through to the consonant path and ends
            // with a virama (న్).
            if (index + 1 >= text.Length) return false;
            var next = text[index + 1];
            if (IsVowelChar(next)) return false;
            if (next == 'n' || next == 'N' || next == 'm' || next == 'M' || next == 'y' || next == 'Y' || next == 'r' || next == 'R' || next == 'l' || next == 'L' || next == 'v' || next == 'w') return false;
            return true;
        }

        /// <summary>
        /// Same idea for 'm', but input-final 'm' does become anusvara: "ratham" ends in ం. A
        /// following 'n' is not excluded here.
        /// </summary>
        private static bool IsSunnaM(string text, int index)
        {
            if (index + 1 >= text.Length) return true;
            var next = text[index + 1];
            if (IsVowelChar(next)) return false;
            if (next == 'm' || next == 'M') return false;
            if (next == 'y' || next == 'Y' || next == 'r' || next == 'R' || next == 'l' || next == 'L' || next == 'v' || next == 'w') return false;
            return true;
        }

        /// <summary>
        /// Converts one romanized string. It returns the dictionary entry when the whole input is a
        /// known word, otherwise the character-by-character transliteration, and an empty string
        /// for null or empty input.
        /// </summary>
        public static string Convert(string input)
        {
            if (string.IsNullOrEmpty(input)) return string.Empty;
            // The whole input must match a key, ignoring case; a known word inside a longer string
            // is not found here.
            if (_commonWords.TryGetValue(input, out var exact)) return exact;

            // Special handling for "Sri" / "Shri" / "Sree" as a honorific prefix
            if (input.Length > 3)
            {
                // The input must be longer than 3, so "sri" alone is left to the dictionary lookup
                // above. Longer forms are tested before the shorter ones they contain.
                var prefixLen = 0;
                if (input.StartsWith("shree", StringComparison.OrdinalIgnoreCase)) prefixLen = 5;
                else if (input.StartsWith("shri", StringComparison.OrdinalIgnoreCase)) prefixLen = 4;
                else if (input.StartsWith("sree", StringComparison.OrdinalIgnoreCase)) prefixLen = 4;
                else if (input.StartsWith("sri", StringComparison.OrdinalIgnoreCase)) prefixLen = 3;

                // Example: "srinu" gives prefix 3 and rest "nu". Convert("nu") yields "ను" (the
                // 'n' precedes a vowel), so the result is శ్రీను.
                if (prefixLen > 0)
                {
                    var rest = input.Substring(prefixLen);
                    // The rest is empty only when the input is exactly "shri", "sree" or "shree".
                    // Those return the bare శ్రీ, and the recursion stops.
                    var converted = string.IsNullOrEmpty(rest) ? string.Empty : Convert(rest);
                    return "శ్రీ" + converted;
                }
            }

            // Main scan: each branch appends output and advances index by exactly the Latin
            // characters it consumed before continuing.
            var sb = new StringBuilder();
            var index = 0;
            while (index < input.Length)
            {
                var c = input[index];
                // Digits, spaces and punctuation pass through unchanged and never combine with
                // neighbouring letters.
                if (!char.IsLetter(c))
                {
                    sb.Append(c);
                    index++;
                    continue;
                }

                // Phonetic mapping for bare 'H' (visarga/matra)
                if (c == 'H')
                {
                    // Capital H anywhere outside a consonant syllable is always the visarga ః.
                    sb.Append('ః');
                    index++;
                    continue;
                }
                // Phonetic mapping for 'M' to 'ం'
                if (c == 'M')
                {
                    // Capital M is always anusvara, with no context check, unlike lowercase m.
                    sb.Append('ం');
                    index++;
                    continue;
                }
                // Lowercase n is tested for anusvara before the consonant table, so "n" followed
                // by most consonants never reaches the consonant path.
                if (c == 'n' && IsSunnaN(input, index))
                {
                    sb.Append('ం');
                    index++;
                    continue;
                }
                if (c == 'm' && IsSunnaM(input, index))
                {
                    sb.Append('ం');
                    index++;
                    continue;
                }

                // Consonant path: finds the consonant, then decides what follows it (anusvara,
                // visarga, a special long ī, a vowel sign, or a virama).
                var cons = MatchLongest(input, index, Consonants);
                if (cons is not null)
                {
                    // Kept as a local so the word-final "sh" rule can replace it before anything
                    // is appended.
                    var basic = cons.Value.telugu;

                    // Word-final 'sh' after other letters maps to 'ష'
                    if ((string.Equals(cons.Value.latin, "sh", StringComparison.OrdinalIgnoreCase)))
                    {
                        // "End of word" means end of input or a non-letter next. Only "sh" or "Sh"
                        // qualify, and "shr" is excluded because it matches as three letters.
                        if (index + cons.Value.latin.Length >= input.Length || !char.IsLetter(input[index + cons.Value.latin.Length]))
                        {
                            // index > 0 keeps an input that starts with "sh" on శ. Example:
                            // "avinash" → అవినష్.
                            if (index > 0)
                            {
                                basic = "ష";
                            }
                        }
                    }

                    // From here on, index points at whatever follows the consonant.
                    index += cons.Value.latin.Length;

                    // Phonetic mapping for consonant + sunna 'M' to 'ం'
                    if (index < input.Length && input[index] == 'M')
                    {
                        // The consonant keeps its inherent vowel and the M is consumed, so "kM" →
                        // కం.
                        sb.Append(basic);
                        sb.Append('ం');
                        index++;
                        continue;
                    }
                    // Phonetic mapping for consonant + 'H' to 'ః'
                    if (index < input.Length && input[index] == 'H')
                    {
                        sb.Append(basic);
                        sb.Append('ః');
                        index++;
                        continue;
                    }

                    // Explicit check for "eesh" and "ish" -> "షీ" (sh + ee)
                    // This must happen before the vowel sign check because "ee" would otherwise match 'ీ' first.
                    if (index + 4 <= input.Length && string.Compare(input, index, "eesh", 0, 4, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        // The word-final "eesh" case appends only ీ. It advances past "ee" alone,
                        // so the next iteration reads "sh" as a word-final consonant and renders
                        // ష్: "ganeesh" → గనీష్.
                        if (index + 4 == input.Length || !char.IsLetter(input[index + 4]))
                        {
                            sb.Append(basic);
                            sb.Append("ీ");
                            // Consuming just two characters is what lets the "sh" go through the
                            // consonant path on the next iteration.
                            index += 2;
                            continue;
                        }
                    }

                    // A word-final short "ish" is lengthened the same way, one character consumed.
                    // Example: "girish" → గి, then ర + ీ, then ష్, giving గిరీష్.
                    if (index + 3 <= input.Length && string.Compare(input, index, "ish", 0, 3, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        if (index + 3 == input.Length || !char.IsLetter(input[index + 3]))
                        {
                            sb.Append(basic);
                            sb.Append("ీ");
                            index++;
                            continue;
                        }
                    }

                    // Longest vowel sign wins, so "aa" gives ా rather than the inherent "a"
                    // followed by another vowel.
                    var vowel = MatchLongest(input, index, VowelSigns);
                    if (vowel is not null)
                    {
                        sb.Append(basic);
                        sb.Append(vowel.Value.telugu);
                        // Advances by the Latin vowel length, which is zero for no vowel, one for
                        // "a", and up to three for "roo".
                        index += vowel.Value.latin.Length;
                        // Before a vowel the y of "ey" starts the next syllable: "meyaka" -> మేయక.
                        if (vowel.Value.latin == "ey" && index < input.Length && IsVowelChar(input[index])) index--;

                        // Post-vowel sunna (e.g., kam -> కం)
                        if (index < input.Length && input[index] == 'm' && IsSunnaM(input, index))
                        {
                            // Anusvara from a trailing 'm' is attached here in the same step as
                            // the vowel.
                            sb.Append('ం');
                            index++;
                        }
                    }
                    else
                    {
                        // No vowel follows, so the virama suppresses the inherent vowel and lets
                        // the next consonant form a conjunct in rendering: "kr" followed by "a"
                        // yields క్ర.
                        sb.Append(basic);
                        sb.Append('్');
                    }

                    continue;
                }

                // Reached only for letters that start no consonant, such as vowels at the start of
                // the input or after another vowel.
                var vowelInd = MatchLongest(input, index, IndependentVowels);
                if (vowelInd is not null)
                {
                    sb.Append(vowelInd.Value.telugu);
                    index += vowelInd.Value.latin.Length;
                    continue;
                }

                // Letters found in no table, such as 'q', 'z' or already-Telugu text, are copied
                // unchanged.
                sb.Append(c);
                index++;
            }

            return sb.ToString();
        }
    }
}
