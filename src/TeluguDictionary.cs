/*
 * Maps romanized Telugu words, names, places and greetings to Telugu script, with case-insensitive
 * exact lookup and prefix search. The static constructor first fills one dictionary from a fixed
 * list and then indexes every key into buckets keyed by its first letter and by its first two
 * letters. A prefix query reads a single bucket and filters it, instead of scanning every word.
 * Both tables are built once and only read afterward, so the buckets hold exactly the words
 * present when construction finished. When a key appears twice in the list, the later entry
 * replaces the earlier one before any bucket is built.
 */
using System;
using System.Collections.Generic;

namespace ZenveFen
{
    /// <summary>
    /// Telugu Dictionary: local pre-compiled dictionary search with prefix buckets.
    /// </summary>
    public static class TeluguDictionary
    {
        /// <summary>
        /// Romanized key to Telugu text. The OrdinalIgnoreCase comparer makes "Rama", "RAMA" and
        /// "rama" one key, so the dictionary holds one value per key regardless of case, and the
        /// last Add for that key decides the value.
        /// </summary>
        private static readonly Dictionary<string, string> _words;
        /// <summary>
        /// Maps a one- or two-letter key to every (Roman, Telugu) pair whose Roman key starts with
        /// those letters. A word of two or more letters therefore sits in two lists: "ravi" is in
        /// the "r" list and in the "ra" list. The lists are filled once by BuildBuckets and never
        /// changed afterward.
        /// </summary>
        private static readonly Dictionary<string, List<(string Roman, string Telugu)>> _prefixBuckets;

        /// <summary>
        /// Returns the same dictionary object through a read-only interface rather than a copy.
        /// Callers get the full word list and its case-insensitive lookups, but this type gives
        /// them no way to add entries.
        /// </summary>
        public static IReadOnlyDictionary<string, string> Words => _words;

        /// <summary>
        /// The runtime runs this once, before the first use of any member, so concurrent first
        /// callers all see the finished tables.
        /// </summary>
        static TeluguDictionary()
        {
            // With this comparer, TryGetValue("SHARMA") finds the entry added as "sharma".
            _words = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            // Uses the same comparer as the word table, so a lookup for bucket "SH" finds the list
            // stored under "sh". This agrees with the case-insensitive StartsWith filter in
            // GetByPrefix.
            _prefixBuckets = new Dictionary<string, List<(string, string)>>(StringComparer.OrdinalIgnoreCase);
            
            // 1. Initialize hardcoded core baseline
            InitializeData();
            // Must run after InitializeData because it takes a snapshot of _words. A word added
            // after this line would be found by TryGetValue but never returned by GetByPrefix.
            BuildBuckets();
        }

        /// <summary>
        /// Exact whole-key match, ignoring case only, with no prefix or spelling tolerance.
        /// "Krishna" gives కృష్ణ, while "krish" returns false and sets telugu to null. A null roman
        /// throws ArgumentNullException from the dictionary.
        /// </summary>
        public static bool TryGetValue(string roman, out string telugu)
        {
            return _words.TryGetValue(roman, out telugu);
        }

        /// <summary>
        /// An iterator, so nothing runs until the caller enumerates the result. Entries come out in
        /// bucket order, which is the order in which _words was enumerated when the buckets were
        /// built, not alphabetical order.
        /// </summary>
        public static IEnumerable<(string Roman, string Telugu)> GetByPrefix(string prefix)
        {
            // A null or empty prefix gives an empty sequence. It does not throw and does not
            // return every word.
            if (string.IsNullOrEmpty(prefix)) yield break;

            // Selects the bucket from at most the first two characters. "shar" uses bucket "sh",
            // "s" uses bucket "s", and "sh" uses bucket "sh" itself.
            string bucketKey = prefix.Length >= 2 ? prefix.Substring(0, 2) : prefix;
            // If no key starts with these letters, no bucket exists and the sequence ends empty,
            // for example for the prefix "xq".
            if (_prefixBuckets.TryGetValue(bucketKey, out var bucket))
            {
                foreach (var entry in bucket)
                {
                    // Needed because a two-letter bucket holds every word sharing those two
                    // letters. For "sri", bucket "sr" also holds "sreekanth", "sravani" and
                    // "srushti", and this filter keeps only "sri", "srinivas", "srikanth",
                    // "sridevi", "srisailam" and the other keys starting with "sri". For prefixes
                    // of one or two letters every entry in the bucket passes.
                    if (entry.Roman.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                        yield return entry;
                }
            }
        }

        /// <summary>
        /// Assigns through the indexer instead of calling Dictionary.Add, so a repeated key, or the
        /// same key in another case, replaces the stored value instead of throwing. "mukesh" is
        /// added twice and keeps the second value.
        /// </summary>
        private static void Add(string roman, string telugu)
        {
            _words[roman] = telugu;
        }

        /// <summary>
        /// One pass over the finished word table. Each key goes into its first-letter bucket and,
        /// if it has at least two characters, also into its two-letter bucket.
        /// </summary>
        private static void BuildBuckets()
        {
            // Dictionary keys are unique under the case-insensitive comparer, so each word lands
            // at most once in any bucket, even though the data list repeats some words.
            foreach (var kvp in _words)
            {
                // Bucket keys are taken from the stored key in its original case. The comparer on
                // _prefixBuckets still merges differently cased first letters into one bucket.
                string roman = kvp.Key;
                // Bucket 1: First Letter
                if (roman.Length >= 1)
                {
                    // The first character alone: "kiran" gives "k".
                    string key1 = roman.Substring(0, 1);
                    // Get-or-create: the first word with a new first letter allocates that
                    // letter's list, and later words reuse it.
                    if (!_prefixBuckets.TryGetValue(key1, out var list))
                    {
                        list = new List<(string, string)>();
                        _prefixBuckets[key1] = list;
                    }
                    // Stores the Telugu value next to the key, so GetByPrefix can return results
                    // without a second lookup in _words.
                    list.Add((kvp.Key, kvp.Value));

                    // Bucket 2: Two-Letter Combos
                    if (roman.Length >= 2)
                    {
                        // The first two characters: "kiran" gives "ki". A one-character key never
                        // reaches this step.
                        string key2 = roman.Substring(0, 2);
                        // Same get-or-create step as for the first-letter bucket, keyed by two
                        // letters.
                        if (!_prefixBuckets.TryGetValue(key2, out var list2))
                        {
                            list2 = new List<(string, string)>();
                            _prefixBuckets[key2] = list2;
                        }
                        // The same pair is added to both buckets, so a one-letter query and a
                        // two-letter query can each return this word.
                        list2.Add((kvp.Key, kvp.Value));
                    }
                }
            }
        }

        /// <summary>
        /// The only caller of Add. The keys are lowercase ASCII romanizations grouped by topic, and
        /// several spellings of one word map to the same Telugu text so that common ways of typing
        /// a word all resolve.
        /// </summary>
        private static void InitializeData()
        {
            // Names
            Add("sharmila", "షర్మిల");
            // The spelling variants here are separate keys, so prefix search finds each one only
            // through its own letters. "sarmila" is in the "sa" bucket, while "sharmila" and
            // "shermila" are in "sh".
            Add("sarmila", "షర్మిల");
            Add("shermila", "షర్మిల");
            Add("sharmilaa", "షర్మిల");
            Add("sharma", "శర్మ");
            Add("sharmaa", "శర్మ");
            Add("sharath", "శరత్");
            Add("sharat", "శరత్");
            Add("sharada", "శారద");
            Add("sharadha", "శారద");
            Add("sharvani", "శర్వాణి");
            Add("shashi", "శశి");
            Add("shashank", "శశాంక్");
            Add("shashanka", "శశాంక");
            Add("shiva", "శివ");
            Add("shivudu", "శివుడు");
            Add("shankar", "శంకర్");
            Add("shankara", "శంకర");
            Add("shailaja", "శైలజ");
            Add("shobha", "శోభ");
            Add("shobhan", "శోభన్");
            Add("shravan", "శ్రావణ్");
            Add("shravani", "శ్రావణి");
            Add("shravya", "శ్రావ్య");
            Add("shruthi", "శ్రుతి");
            Add("shruti", "శ్రుతి");
            Add("shree", "శ్రీ");
            // "sri", "shri" and "shree" all give శ్రీ. Typing "sr" finds only the first, and
            // typing "sh" finds the other two.
            Add("sri", "శ్రీ");
            Add("shri", "శ్రీ");
            Add("shrinivas", "శ్రీనివాస్");
            Add("srinivas", "శ్రీనివాస్");
            Add("srinivasa", "శ్రీనివాస");
            Add("srinivasulu", "శ్రీనివాసులు");
            Add("srikanth", "శ్రీకాంత్");
            Add("shrikanth", "శ్రీకాంత్");
            Add("sreekanth", "శ్రీకాంత్");
            Add("sridevi", "శ్రీదేవి");
            Add("shridevi", "శ్రీదేవి");
            Add("srilatha", "శ్రీలత");
            Add("sriram", "శ్రీరామ్");
            Add("srirama", "శ్రీరామ");
            Add("sriramulu", "శ్రీరాములు");
            Add("sateesh", "సతీష్");
            Add("satish", "సతీష్");
            Add("satheesh", "సతీష్");
            Add("suresh", "సురేష్");
            Add("ramesh", "రమేష్");
            Add("rajesh", "రాజేష్");
            Add("mahesh", "మహేష్");
            Add("naresh", "నరేష్");
            Add("ganesh", "గణేష్");
            Add("dinesh", "దినేష్");
            Add("venkatesh", "వెంకటేష్");
            Add("harish", "హరీష్");
            Add("hareesh", "హరీష్");
            Add("girish", "గిరీష్");
            Add("gireesh", "గిరీష్");
            Add("shirish", "శిరీష్");
            Add("shireesh", "శిరీష్");
            Add("sirish", "శిరీష్");
            Add("manish", "మనీష్");
            Add("maneesh", "మనీష్");
            Add("ashish", "ఆశిష్");
            Add("jagadish", "జగదీష్");
            Add("jagadeesh", "జగదీష్");
            Add("lokesh", "లోకేష్");
            Add("mukesh", "ముఖేష్");
            Add("rakesh", "రాకేష్");
            Add("hitesh", "హితేష్");
            Add("somesh", "సోమేష్");
            Add("someesh", "సోమేష్");
            Add("brijesh", "బ్రిజేష్");
            Add("bhavesh", "భావేష్");
            Add("umesh", "ఉమేష్");
            Add("sandesh", "సందేశ్");
            Add("santosh", "సంతోష్");
            Add("santhosh", "సంతోష్");
            Add("ayush", "ఆయుష్");
            Add("aayush", "ఆయుష్");
            Add("dhanush", "ధనుష్");
            Add("piyush", "పీయూష్");
            Add("sudheer", "సుధీర్");
            Add("sudhir", "సుధీర్");
            Add("sameer", "సమీర్");
            Add("samir", "సమీర్");
            Add("jaswanth", "జస్వంత్");
            Add("yashwanth", "యశ్వంత్");
            Add("prashanth", "ప్రశాంత్");
            Add("prashanthi", "ప్రశాంతి");
            Add("nishanth", "నిషాంత్");
            Add("hemanth", "హేమంత్");
            Add("siddharth", "సిద్ధార్థ్");
            Add("samarth", "సమర్థ్");
            Add("mohan", "మోహన్");
            Add("mohana", "మోహన");
            Add("kiran", "కిరణ్");
            Add("pavan", "పవన్");
            // One romanized key can map to a value with a space in it. A lookup for "pawankalyan"
            // returns two Telugu words.
            Add("pawankalyan", "పవన్ కళ్యాణ్");
            Add("charan", "చరణ్");
            Add("tarun", "తరుణ్");
            Add("varun", "వరుణ్");
            Add("arun", "అరుణ్");
            Add("kalyan", "కళ్యాణ్");
            Add("kumar", "కుమార్");
            Add("anand", "ఆనంద్");
            Add("prasad", "ప్రసాద్");
            Add("rohit", "రోహిత్");
            Add("sachin", "సచిన్");
            Add("dhoni", "ధోని");
            Add("virat", "విరాట్");
            Add("vijay", "విజయ్");
            Add("ajay", "అజయ్");
            Add("sanjay", "సంజయ్");
            Add("vinay", "వినయ్");
            Add("sai", "సాయి");
            Add("saikumar", "సాయికుమార్");
            Add("saibaba", "సాయిబాబా");
            Add("deepak", "దీపక్");
            Add("praveen", "ప్రవీణ్");
            Add("naveen", "నవీన్");
            Add("avinash", "అవినాష్");
            Add("akhil", "అఖిల్");
            Add("nikhil", "నిఖిల్");
            Add("surya", "సూర్య");
            Add("chandra", "చంద్ర");
            Add("bhanu", "భాను");
            Add("ravi", "రవి");
            Add("raviteja", "రవితేజ");
            Add("teja", "తేజ");
            Add("vamsi", "వంశీ");
            Add("vamshi", "వంశీ");
            Add("madhav", "మాధవ్");
            Add("keshav", "కేశవ్");
            Add("gopal", "గోపాల్");
            Add("govind", "గోవింద్");
            Add("krishna", "కృష్ణ");
            Add("krishnudu", "కృష్ణుడు");
            Add("rama", "రామ");
            Add("ramudu", "రాముడు");
            Add("raghava", "రాఘవ");
            Add("vishnu", "విష్ణు");
            Add("brahma", "బ్రహ్మ");
            Add("bramha", "బ్రహ్మ");
            Add("lakshman", "లక్ష్మణ్");
            Add("bharath", "భరత్");
            Add("bharat", "భారత్");
            Add("shatrughna", "శత్రుఘ్న");
            Add("hanuman", "హనుమాన్");
            Add("anjaneya", "ఆంజనేయ");
            Add("venkanna", "వెంకన్న");
            Add("subbarao", "సుబ్బారావు");
            Add("ramarao", "రామారావు");
            Add("nagendra", "నాగేంద్ర");
            Add("nageswara", "నాగేశ్వర");
            Add("nageswararao", "నాగేశ్వరరావు");
            Add("someshwara", "సోమేశ్వర");
            Add("mallikarjuna", "మల్లికార్జున");
            Add("venkataramana", "వెంకటరమణ");
            Add("satyanarayana", "సత్యనారాయణ");
            Add("raghuram", "రఘురామ్");

            // Surnames and communities
            Add("reddy", "రెడ్డి");
            // Surnames are plain keys like any other word. Nothing here separates them from given
            // names for lookup or prefix search.
            Add("naidu", "నాయుడు");
            Add("chowdary", "చౌదరి");
            Add("choudhary", "చౌదరి");
            Add("rao", "రావు");
            Add("raju", "రాజు");
            Add("varma", "వర్మ");
            Add("gupta", "గుప్తా");
            Add("sastry", "శాస్త్రి");
            Add("shastri", "శాస్త్రి");
            Add("murthy", "మూర్తి");
            Add("moorthy", "మూర్తి");
            Add("babu", "బాబు");
            Add("chander", "చందర్");
            Add("setty", "శెట్టి");
            Add("shetty", "శెట్టి");
            Add("gowd", "గౌడ్");
            Add("yadav", "యాదవ్");
            Add("kamma", "కమ్మ");
            Add("kapu", "కాపు");
            Add("balija", "బలిజ");
            Add("velama", "వెలమ");
            Add("brahmana", "బ్రాహ్మణ");

            // Female names
            Add("seetha", "సీత");
            Add("sitha", "సీత");
            Add("geetha", "గీత");
            Add("gita", "గీత");
            Add("anitha", "అనిత");
            Add("sunitha", "సునిత");
            Add("kavitha", "కవిత");
            Add("lalitha", "లలిత");
            Add("lakshmi", "లక్ష్మి");
            Add("laxmi", "లక్ష్మి");
            Add("parvathi", "పార్వతి");
            Add("saraswathi", "సరస్వతి");
            Add("bhavani", "భవాని");
            Add("durga", "దుర్గ");
            Add("madhavi", "మాధవి");
            Add("padmaja", "పద్మజ");
            Add("padma", "పద్మ");
            Add("swapna", "స్వప్న");
            Add("sirisha", "శిరీష");
            Add("shireesha", "శిరీష");
            Add("lavanya", "లావణ్య");
            Add("ramya", "రమ్య");
            Add("divya", "దివ్య");
            Add("sowmya", "సౌమ్య");
            Add("anusha", "అనూష");
            Add("priyanka", "ప్రియాంక");
            Add("deepika", "దీపిక");
            Add("sneha", "స్నేహ");
            Add("pooja", "పూజ");
            Add("puja", "పూజ");
            Add("preethi", "ప్రీతి");
            Add("priti", "ప్రీతి");
            Add("swathi", "స్వాతి");
            Add("jyothi", "జ్యోతి");
            Add("keerthi", "కీర్తి");
            Add("kirthi", "కీర్తి");
            Add("meena", "మీన");
            Add("neelam", "నీలం");
            Add("veena", "వీణ");
            Add("uma", "ఉమ");
            Add("usharani", "ఉషారాణి");
            Add("radha", "రాధ");
            Add("rukmini", "రుక్మిణి");
            Add("satyabhama", "సత్యభామ");
            Add("vasundhara", "వసుంధర");
            Add("gayathri", "గాయత్రి");

            // Places
            Add("hyderabad", "హైదరాబాద్");
            Add("amaravati", "అమరావతి");
            Add("amaravathi", "అమరావతి");
            Add("andhra", "ఆంధ్ర");
            Add("andhrapradesh", "ఆంధ్రప్రదేశ్");
            Add("telangana", "తెలంగాణ");
            Add("visakhapatnam", "విశాఖపట్నం");
            Add("vizag", "వైజాగ్");
            Add("vijayawada", "విజయవాడ");
            Add("guntur", "గుంటూరు");
            Add("nellore", "నెల్లూరు");
            Add("kurnool", "కర్నూలు");
            Add("tirupati", "తిరుపతి");
            Add("rajahmundry", "రాజమండ్రి");
            Add("kakinada", "కాకినాడ");
            Add("kadapa", "కడప");
            Add("anantapur", "అనంతపురం");
            Add("warangal", "వరంగల్");
            Add("karimnagar", "కరీంనగర్");
            Add("nizamabad", "నిజామాబాద్");
            Add("khammam", "ఖమ్మం");
            Add("eluru", "ఏలూరు");
            Add("ongole", "ఒంగోలు");
            Add("nandyal", "నంద్యాల");
            Add("machilipatnam", "మచిలీపట్నం");
            Add("tenali", "తెనాలి");
            Add("proddatur", "ప్రొద్దుటూరు");
            Add("adoni", "ఆదోని");
            Add("chittoor", "చిత్తూరు");
            Add("hindupur", "హిందూపురం");
            Add("bhimavaram", "భీమవరం");
            Add("madanapalle", "మదనపల్లె");
            Add("guntakal", "గుంతకల్లు");
            Add("dharmavaram", "ధర్మవరం");
            Add("gudivada", "గుడివాడ");
            Add("narasaraopet", "నరసరావుపేట");
            Add("tadipatri", "తాడిపత్రి");
            Add("mangalagiri", "మంగళగిరి");
            Add("tadepalligudem", "తాడేపల్లిగూడెం");
            Add("chilakaluripet", "చిలకలూరిపేట");
            Add("srikakulam", "శ్రీకాకుళం");
            Add("vizianagaram", "విజయనగరం");
            // Another value that holds two Telugu words separated by a space, for a key with no
            // space in it.
            Add("mahabubnagar", "మహబూబ్ నగర్");
            Add("nalgonda", "నల్గొండ");
            Add("siddipet", "సిద్ధిపేట");
            Add("mancherial", "మంచిర్యాల");
            Add("ramagundam", "రామగుండం");
            Add("suryapet", "సూర్యాపేట");
            Add("kamareddy", "కామారెడ్డి");
            Add("jagtial", "జగిత్యాల");
            Add("bhadrachalam", "భద్రాచలం");
            Add("yadagirigutta", "యాదగిరిగుట్ట");
            Add("srisailam", "శ్రీశైలం");

            // Greetings and occasions
            Add("shubham", "శుభం");
            Add("subham", "శుభం");
            Add("shubhodhayam", "శుభోదయం");
            Add("shubhodayam", "శుభోదయం");
            Add("subhodayam", "శుభోదయం");
            Add("shubhakankshalu", "శుభాకాంక్షలు");
            Add("subhakankshalu", "శుభాకాంక్షలు");
            Add("namaskaram", "నమస్కారం");
            Add("namaskaramu", "నమస్కారము");
            Add("namaste", "నమస్తే");
            Add("dhanyavadalu", "ధన్యవాదాలు");
            Add("abhinandanalu", "అభినందనలు");
            Add("swagatam", "స్వాగతం");
            Add("suprabhatam", "సుప్రభాతం");
            Add("vivaham", "వివాహం");
            Add("vivahamu", "వివాహము");
            Add("mahotsavam", "మహోత్సవం");
            Add("mahotsavamu", "మహోత్సవము");
            Add("utsavam", "ఉత్సవం");
            Add("kalyanam", "కళ్యాణం");
            Add("shreerasthu", "శ్రీరస్తు");
            Add("sreerasthu", "శ్రీరస్తు");
            Add("shubhamasthu", "శుభమస్తు");
            Add("subhamasthu", "శుభమస్తు");
            Add("aahwanam", "ఆహ్వానం");
            Add("ahwanam", "ఆహ్వానం");
            Add("nimantranam", "నిమంత్రణం");
            Add("jayanthi", "జయంతి");
            Add("vardhanthi", "వర్ధంతి");
            Add("vardhanti", "వర్ధంతి");
            Add("gruhapravesham", "గృహప్రవేశం");
            Add("shashtipoorthi", "షష్టిపూర్తి");
            Add("sashtipoorthi", "షష్టిపూర్తి");
            Add("sathamanam", "శతమానం");
            Add("sangeeth", "సంగీత్");
            Add("haldi", "హల్దీ");
            Add("reception", "రిసెప్షన్");
            Add("muhoortham", "ముహూర్తం");
            Add("muhurtham", "ముహూర్తం");
            Add("sumuhoortham", "సుముహూర్తం");
            Add("lagnam", "లగ్నం");
            Add("mangalyam", "మాంగళ్యం");
            Add("thalambralu", "తలంబ్రాలు");
            Add("vadhuvarulu", "వధూవరులు");
            Add("vadhu", "వధువు");
            Add("varudu", "వరుడు");
            Add("dampatulu", "దంపతులు");
            Add("chiranjeevi", "చిరంజీవి");
            // "chi" and "sau" map to short forms that end in a period. Unlike other values, these
            // are abbreviations rather than whole words.
            Add("chi", "చి.");
            Add("saubhaghyavathi", "సౌభాగ్యవతి");
            Add("sau", "సౌ.");

            // Everyday words
            Add("nenu", "నేను");
            Add("neenu", "నేను");
            Add("meeru", "మీరు");
            Add("miru", "మీరు");
            Add("manamu", "మనము");
            Add("manam", "మనం");
            Add("memu", "మేము");
            Add("atanu", "అతను");
            Add("athadu", "అతడు");
            Add("aayana", "ఆయన");
            Add("ayana", "ఆయన");
            Add("aame", "ఆమె");
            Add("ame", "ఆమె");
            Add("vaallu", "వాళ్ళు");
            Add("vallu", "వాళ్ళు");
            Add("adi", "అది");
            Add("idi", "ఇది");
            Add("edi", "ఏది");
            Add("avunu", "అవును");
            Add("kadu", "కాదు");
            Add("kadhu", "కాదు");
            Add("kaadu", "కాదు");
            Add("ledu", "లేదు");
            Add("ledhu", "లేదు");
            Add("leru", "లేరు");
            Add("undhi", "ఉంది");
            Add("undi", "ఉంది");
            Add("unna", "ఉన్న");
            Add("unnadu", "ఉన్నాడు");
            Add("unnaru", "ఉన్నారు");
            Add("unnai", "ఉన్నాయి");
            Add("unnayi", "ఉన్నాయి");
            Add("eeroju", "ఈరోజు");
            // Together with "eeroju" and "iiroju", this is one of three spellings that all give
            // ఈరోజు, and they fall into three different two-letter buckets.
            Add("eroju", "ఈరోజు");
            Add("iiroju", "ఈరోజు");
            Add("eerojullo", "ఈరోజుల్లో");
            Add("erojullo", "ఈరోజుల్లో");
            Add("repu", "రేపు");
            Add("ninna", "నిన్న");
            Add("monna", "మొన్న");
            Add("ippudu", "ఇప్పుడు");
            Add("appudu", "అప్పుడు");
            Add("eppudu", "ఎప్పుడు");
            Add("ikkada", "ఇక్కడ");
            Add("akkada", "అక్కడ");
            Add("ekkada", "ఎక్కడ");
            Add("ela", "ఎలా");
            Add("ala", "అలా");
            Add("ila", "ఇలా");
            Add("enduku", "ఎందుకు");
            Add("anduku", "అందుకు");
            Add("enti", "ఏంటి");
            Add("emiti", "ఏమిటి");
            Add("emi", "ఏమి");
            Add("evaru", "ఎవరు");
            Add("chala", "చాలా");
            Add("chaala", "చాలా");
            Add("kuda", "కూడా");
            Add("kooda", "కూడా");
            Add("inka", "ఇంకా");
            Add("malli", "మళ్ళీ");
            Add("mallee", "మళ్ళీ");
            Add("ayina", "అయినా");
            Add("kabatti", "కాబట్టి");
            Add("ante", "అంటే");
            Add("antey", "అంటే");
            Add("kani", "కానీ");
            Add("kaani", "కానీ");
            Add("leka", "లేక");
            Add("lekapothe", "లేకపోతే");
            Add("manchi", "మంచి");
            Add("chedu", "చెడు");
            Add("pedda", "పెద్ద");
            Add("chinna", "చిన్న");
            Add("kotha", "కొత్త");
            Add("paatha", "పాత");
            Add("anni", "అన్ని");
            Add("konni", "కొన్ని");
            Add("andaru", "అందరూ");
            Add("bagundi", "బాగుంది");
            Add("baagundi", "బాగుంది");
            Add("baga", "బాగా");
            Add("baaga", "బాగా");

            // Verbs
            Add("chesi", "చేసి");
            Add("chestu", "చేస్తూ");
            Add("chestunna", "చేస్తున్న");
            Add("chesthunna", "చేస్తున్న");
            Add("chesthundi", "చేస్తుంది");
            Add("chestundi", "చేస్తుంది");
            Add("chestaru", "చేస్తారు");
            Add("chestharu", "చేస్తారు");
            Add("chestanu", "చేస్తాను");
            Add("chestha", "చేస్తా");
            Add("chesanu", "చేశాను");
            Add("cheyandi", "చేయండి");
            Add("cheyyandi", "చేయండి");
            Add("cheppu", "చెప్పు");
            Add("cheppanu", "చెప్పాను");
            Add("cheppandi", "చెప్పండి");
            Add("chudu", "చూడు");
            Add("chudandi", "చూడండి");
            Add("chusanu", "చూశాను");
            Add("choosanu", "చూశాను");
            Add("chustunna", "చూస్తున్న");
            Add("vachanu", "వచ్చాను");
            Add("vastanu", "వస్తాను");
            Add("vastunna", "వస్తున్న");
            Add("vasthundi", "వస్తుంది");
            Add("vastundi", "వస్తుంది");
            Add("vasthunnayi", "వస్తున్నాయి");
            Add("vasthunayi", "వస్తున్నాయి");
            Add("vastunnayi", "వస్తున్నాయి");
            Add("vellanu", "వెళ్ళాను");
            Add("veltunna", "వెళ్తున్న");
            Add("velthundi", "వెళ్తుంది");
            Add("telusu", "తెలుసు");
            Add("teliyadu", "తెలియదు");
            Add("istham", "ఇష్టం");
            Add("avutundi", "అవుతుంది");
            Add("avuthundi", "అవుతుంది");
            Add("ayyindi", "అయ్యింది");
            Add("ayindi", "అయింది");
            Add("chaduvu", "చదువు");
            Add("chaduvuko", "చదువుకో");
            Add("vrasi", "వ్రాసి");
            Add("raasi", "రాసి");
            Add("raayandi", "రాయండి");

            // Family
            Add("amma", "అమ్మ");
            Add("nanna", "నాన్న");
            Add("anna", "అన్న");
            Add("annayya", "అన్నయ్య");
            Add("akka", "అక్క");
            Add("chelli", "చెల్లి");
            Add("tammudu", "తమ్ముడు");
            Add("thammudu", "తమ్ముడు");
            Add("tatayya", "తాతయ్య");
            Add("ammamma", "అమ్మమ్మ");
            Add("nanamma", "నాన్నమ్మ");
            Add("mavayya", "మావయ్య");
            Add("attayya", "అత్తయ్య");
            Add("bava", "బావ");
            Add("vadina", "వదిన");
            Add("maridi", "మరిది");
            Add("alludu", "అల్లుడు");
            Add("kodalu", "కోడలు");
            Add("koduku", "కొడుకు");
            Add("koothuru", "కూతురు");
            Add("kuthuru", "కూతురు");
            Add("pillalu", "పిల్లలు");
            Add("kutumbam", "కుటుంబం");

            // Public life and society
            Add("prapancham", "ప్రపంచం");
            Add("prapanchamu", "ప్రపంచము");
            Add("bharatam", "భారతం");
            Add("bharatamu", "భారతము");
            Add("swatantram", "స్వాతంత్రం");
            Add("swatantryam", "స్వాతంత్ర్యం");
            Add("swathanthryam", "స్వాతంత్ర్యం");
            Add("rajyanga", "రాజ్యాంగ");
            Add("pradhana", "ప్రధాన");
            Add("pradhanamantri", "ప్రధానమంత్రి");
            Add("mukhyamantri", "ముఖ్యమంత్రి");
            Add("rashtrapati", "రాష్ట్రపతి");
            Add("vidhanasabha", "విధానసభ");
            Add("parishat", "పరిషత్");
            Add("nyayasthanam", "న్యాయస్థానం");
            Add("nyayamoorthi", "న్యాయమూర్తి");
            Add("samacharam", "సమాచారం");
            Add("patrika", "పత్రిక");
            Add("varthalu", "వార్తలు");
            Add("karyakramam", "కార్యక్రమం");
            Add("prakatana", "ప్రకటన");
            Add("prakatanalu", "ప్రకటనలు");
            Add("vidya", "విద్య");
            Add("vidyarthi", "విద్యార్థి");
            Add("vidyarthulu", "విద్యార్థులు");
            Add("adhyakshudu", "అధ్యక్షుడు");
            Add("karyadarshi", "కార్యదర్శి");
            Add("adhikari", "అధికారి");
            Add("sangham", "సంఘం");
            Add("samstha", "సంస్థ");
            Add("prabhutvam", "ప్రభుత్వం");
            Add("praja", "ప్రజా");
            Add("prajalu", "ప్రజలు");
            Add("nayakudu", "నాయకుడు");
            Add("desam", "దేశం");
            Add("desham", "దేశం");
            Add("rashtram", "రాష్ట్రం");
            Add("jilla", "జిల్లా");
            Add("mandalam", "మండలం");
            Add("gramam", "గ్రామం");
            Add("nagaram", "నగరం");

            // General vocabulary
            Add("katha", "కథ");
            Add("kathalu", "కథలు");
            Add("ratham", "రథం");
            Add("varsham", "వర్షం");
            Add("dharmam", "ధర్మం");
            Add("karma", "కర్మ");
            Add("satyam", "సత్యం");
            Add("shanti", "శాంతి");
            Add("shanthi", "శాంతి");
            Add("prema", "ప్రేమ");
            Add("sneham", "స్నేహం");
            Add("santosham", "సంతోషం");
            Add("anandam", "ఆనందం");
            Add("hrudayam", "హృదయం");
            Add("prakruti", "ప్రకృతి");
            Add("srushti", "సృష్టి");
            Add("amrutham", "అమృతం");
            Add("gruham", "గృహం");
            Add("rushi", "ఋషి");
            Add("runam", "ఋణం");
            Add("rutuvu", "ఋతువు");
            Add("athithi", "అతిథి");
            Add("grantham", "గ్రంథం");
            Add("granthalayam", "గ్రంథాలయం");
            Add("sthanam", "స్థానం");
            Add("sthalam", "స్థలం");
            Add("jyotsna", "జ్యోత్స్న");
            Add("shathruvu", "శత్రువు");
            Add("mithrudu", "మిత్రుడు");
            Add("pathakam", "పథకం");
            Add("prathama", "ప్రథమ");
            Add("artham", "అర్థం");
            Add("ardham", "అర్థం");
            Add("theertham", "తీర్థం");
            Add("jnanavelu", "జ్ఞానవేలు");
            Add("gnanavelu", "జ్ఞానవేలు");
            Add("jnanam", "జ్ఞానం");
            Add("gnanam", "జ్ఞానం");
            Add("vignanam", "విజ్ఞానం");
            Add("bhoomi", "భూమి");
            Add("bhumi", "భూమి");
            Add("suryudu", "సూర్యుడు");
            Add("chandamama", "చందమామ");
            Add("nakshatram", "నక్షత్రం");
            Add("bangaram", "బంగారం");
            Add("ganta", "గంట");
            Add("vanta", "వంట");
            Add("pandu", "పండు");
            Add("konda", "కొండ");
            Add("kondalu", "కొండలు");
            Add("donga", "దొంగ");
            Add("ganga", "గంగ");
            Add("mantram", "మంత్రం");
            Add("kendram", "కేంద్రం");
            Add("vijayam", "విజయం");
            // English loanwords such as "type" and "reception" are also keys, mapping to their
            // Telugu transliteration.
            Add("type", "టైప్");
            Add("swetha", "శ్వేత");
            Add("sweta", "శ్వేత");
            Add("shwetha", "శ్వేతా");
            Add("shweta", "శ్వేత");
            Add("viswam", "విశ్వం");
            Add("viswa", "విశ్వ");
            Add("viswanath", "విశ్వనాథ్");
            Add("viswanatha", "విశ్వనాథ");
            Add("viswambhara", "విశ్వంభర");
            Add("viswanadh", "విశ్వనాధ్");
            Add("viswas", "విశ్వాస్");
            Add("viswasam", "విశ్వాసం");
            Add("viswasamu", "విశ్వాసము");
            Add("aswam", "అశ్వం");
            Add("easwar", "ఈశ్వర్");
            Add("easwarudu", "ఈశ్వరుడు");
            Add("sreenu", "శ్రీను");
            Add("sreeja", "శ్రీజ");
            Add("sravani", "శ్రావణి");
            Add("sravan", "శ్రావణ్");
            Add("vandanalu", "వందనాలు");
            Add("swagatham", "స్వాగతం");
            Add("ramakrishna", "రామకృష్ణ");
            Add("suryanarayana", "సూర్యనారాయణ");
            Add("sarada", "శారద");
            // This key was already added earlier with a different value. Because Add overwrites,
            // TryGetValue and GetByPrefix return this later value, and the earlier one no longer
            // exists anywhere.
            Add("mukesh", "ముకేష్");
            Add("latha", "లత");
            // From here, many keys repeat earlier entries with identical values. The overwrite
            // leaves the dictionary unchanged, and because buckets are built from the unique keys,
            // the repeats add no duplicate search results.
            Add("kavitha", "కవిత");
            Add("anitha", "అనిత");
            Add("sunitha", "సునిత");
            Add("lalitha", "లలిత");
            Add("mamatha", "మమత");
            Add("saritha", "సరిత");
            Add("sujatha", "సుజాత");
            Add("geetha", "గీత");
            Add("seetha", "సీత");
            Add("swathi", "స్వాతి");
            Add("rekha", "రేఖ");
            Add("vani", "వాణి");
            Add("veena", "వీణ");
            Add("usha", "ఉష");
            Add("roopa", "రూప");
            Add("pooja", "పూజ");
            Add("bhoomi", "భూమి");
            // "soorya" is a new spelling next to the earlier "surya", with the same Telugu value.
            // It lands in the "so" bucket, not "su".
            Add("soorya", "సూర్య");
            Add("suryudu", "సూర్యుడు");
            Add("deepika", "దీపిక");
            Add("keerthi", "కీర్తి");
            Add("preethi", "ప్రీతి");
            Add("preeti", "ప్రీతి");
            Add("naveen", "నవీన్");
            Add("praveen", "ప్రవీణ్");
            Add("charan", "చరణ్");
            Add("tarun", "తరుణ్");
            Add("varun", "వరుణ్");
            Add("arun", "అరుణ్");
            Add("kiran", "కిరణ్");
            Add("pavan", "పవన్");
            Add("mohan", "మోహన్");
            // The last entry. After this returns, the static constructor builds the buckets from
            // the final table.
            Add("kalyan", "కళ్యాణ్");
        }
    }
}
