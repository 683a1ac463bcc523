/*
 * Builds phonetic search keys. Text is upper-cased, run through one of three static replacement
 * tables picked by the context's soundex mode, then stripped of spaces and of runs of repeated
 * characters. The static constructor fills the tables once; they map Greek letters, Greek and
 * Latin digraphs, single letters and punctuation to upper-case Latin output or to nothing. Convert
 * gives the key for a value, ConvertSqlLike gives the same key with the % and * characters left in
 * place, and Contains compares two keys by substring. Every public call needs a non-null app
 * context.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Fenvovia.Libs.Base.Interfaces;


namespace Fenvovia.Libs.Base.Helpers {
    /// <summary>
    /// Every member is static, and the private constructor prevents instances.
    /// </summary>
    public class poSoundex {
        /// <summary>
        /// Table for Mode01: Greek and Latin digraphs and letters folded onto a reduced set of
        /// upper-case Latin codes, with punctuation deleted.
        /// </summary>
        private static Dictionary<string, string> EL_SoundexTable = new Dictionary<string, string>();

        /// <summary>
        /// Table for any mode other than Mode01 and Mode03, filled by InitializeEnTable2,
        /// InitializeEnTable and InitializeRemovingChars in that order.
        /// </summary>
        private static Dictionary<string, string> EN_SoundexTable = new Dictionary<string, string>();

        /// <summary>
        /// Table for Mode03: a letter-for-letter Greek-to-Latin transliteration plus punctuation
        /// removal; Latin letters have no entries and pass through unchanged.
        /// </summary>
        private static Dictionary<string, string> RemoveUnwantedTable = new Dictionary<string, string>();

        /// <summary>
        /// Digraphs come before single letters. Convert applies the entries one after another over
        /// the whole text, so a letter produced by an early entry can be remapped by a later one;
        /// with entries enumerated in the order they were added, Greek κ becomes K and then C
        /// through the later k entry.
        /// </summary>
        private static void InitializeElTable() {

            AddTableElement(EL_SoundexTable, "αι", "e");
            AddTableElement(EL_SoundexTable, "ει", "i");
            AddTableElement(EL_SoundexTable, "εί", "i");
            AddTableElement(EL_SoundexTable, "οι", "i");
            AddTableElement(EL_SoundexTable, "υι", "i");
            AddTableElement(EL_SoundexTable, "γκ", "g");
            AddTableElement(EL_SoundexTable, "μπ", "b");
            AddTableElement(EL_SoundexTable, "ντ", "d");
            AddTableElement(EL_SoundexTable, "νδ", "d");
            AddTableElement(EL_SoundexTable, "τσ", "t");
            AddTableElement(EL_SoundexTable, "τζ", "t");
            // Latin digraphs, mostly giving the same outputs as the Greek digraphs above.
            AddTableElement(EL_SoundexTable, "ai", "e");
            AddTableElement(EL_SoundexTable, "ei", "i");
            AddTableElement(EL_SoundexTable, "oi", "i");
            AddTableElement(EL_SoundexTable, "ou", "i");
            AddTableElement(EL_SoundexTable, "oy", "i");
            AddTableElement(EL_SoundexTable, "ui", "i");
            AddTableElement(EL_SoundexTable, "gk", "g");
            AddTableElement(EL_SoundexTable, "jk", "g");
            AddTableElement(EL_SoundexTable, "mp", "b");
            AddTableElement(EL_SoundexTable, "nt", "d");
            AddTableElement(EL_SoundexTable, "nd", "d");
            AddTableElement(EL_SoundexTable, "ts", "t");
            AddTableElement(EL_SoundexTable, "ks", "x");
            AddTableElement(EL_SoundexTable, "tz", "t");
            AddTableElement(EL_SoundexTable, "ch", "x");
            AddTableElement(EL_SoundexTable, "ά", "a");
            AddTableElement(EL_SoundexTable, "έ", "e");
            AddTableElement(EL_SoundexTable, "ύ", "i");
            AddTableElement(EL_SoundexTable, "ό", "o");
            AddTableElement(EL_SoundexTable, "ί", "i");
            AddTableElement(EL_SoundexTable, "ή", "i");
            AddTableElement(EL_SoundexTable, "ώ", "o");
            AddTableElement(EL_SoundexTable, "ϋ", "i");
            AddTableElement(EL_SoundexTable, "ϊ", "i");
            AddTableElement(EL_SoundexTable, "α", "a");
            AddTableElement(EL_SoundexTable, "β", "b");
            AddTableElement(EL_SoundexTable, "γ", "g");
            AddTableElement(EL_SoundexTable, "δ", "d");
            AddTableElement(EL_SoundexTable, "ε", "e");
            AddTableElement(EL_SoundexTable, "ζ", "z");
            AddTableElement(EL_SoundexTable, "η", "i");
            AddTableElement(EL_SoundexTable, "θ", "t");
            AddTableElement(EL_SoundexTable, "ι", "i");
            AddTableElement(EL_SoundexTable, "κ", "k");
            AddTableElement(EL_SoundexTable, "λ", "l");
            AddTableElement(EL_SoundexTable, "μ", "m");
            AddTableElement(EL_SoundexTable, "ν", "n");
            AddTableElement(EL_SoundexTable, "ξ", "x");
            AddTableElement(EL_SoundexTable, "ο", "o");
            AddTableElement(EL_SoundexTable, "π", "p");
            AddTableElement(EL_SoundexTable, "ρ", "r");
            AddTableElement(EL_SoundexTable, "σ", "s");
            AddTableElement(EL_SoundexTable, "τ", "t");
            AddTableElement(EL_SoundexTable, "υ", "i");
            AddTableElement(EL_SoundexTable, "φ", "x");
            AddTableElement(EL_SoundexTable, "χ", "x");
            AddTableElement(EL_SoundexTable, "ψ", "x");
            AddTableElement(EL_SoundexTable, "ω", "o");
            AddTableElement(EL_SoundexTable, "ς", "s");
            // Single Latin letters fold into shared codes: F, P and V all become B, and G, J, K,
            // Q, S, X and Z all become C.
            AddTableElement(EL_SoundexTable, "a", "a");
            AddTableElement(EL_SoundexTable, "b", "b");
            AddTableElement(EL_SoundexTable, "c", "c");
            AddTableElement(EL_SoundexTable, "d", "d");
            AddTableElement(EL_SoundexTable, "e", "e");
            AddTableElement(EL_SoundexTable, "f", "b");
            AddTableElement(EL_SoundexTable, "g", "c");
            AddTableElement(EL_SoundexTable, "h", "h");
            AddTableElement(EL_SoundexTable, "i", "i");
            AddTableElement(EL_SoundexTable, "j", "c");
            AddTableElement(EL_SoundexTable, "k", "c");
            AddTableElement(EL_SoundexTable, "l", "l");
            AddTableElement(EL_SoundexTable, "m", "m");
            AddTableElement(EL_SoundexTable, "n", "m");
            AddTableElement(EL_SoundexTable, "o", "o");
            AddTableElement(EL_SoundexTable, "p", "b");
            AddTableElement(EL_SoundexTable, "q", "c");
            AddTableElement(EL_SoundexTable, "r", "r");
            AddTableElement(EL_SoundexTable, "s", "c");
            AddTableElement(EL_SoundexTable, "t", "d");
            AddTableElement(EL_SoundexTable, "u", "u");
            AddTableElement(EL_SoundexTable, "v", "b");
            AddTableElement(EL_SoundexTable, "w", "w");
            AddTableElement(EL_SoundexTable, "x", "c");
            AddTableElement(EL_SoundexTable, "y", "y");
            AddTableElement(EL_SoundexTable, "z", "c");

            // Punctuation maps to an empty string, so Replace deletes it from the text.
            AddTableElement(EL_SoundexTable, "-", "");
            AddTableElement(EL_SoundexTable, "!", "");
            AddTableElement(EL_SoundexTable, "@", "");
            AddTableElement(EL_SoundexTable, "#", "");
            AddTableElement(EL_SoundexTable, "$", "");
            AddTableElement(EL_SoundexTable, "%", "");
            AddTableElement(EL_SoundexTable, "^", "");
            AddTableElement(EL_SoundexTable, "&", "");
            AddTableElement(EL_SoundexTable, "*", "");
            AddTableElement(EL_SoundexTable, "(", "");
            AddTableElement(EL_SoundexTable, ")", "");
            AddTableElement(EL_SoundexTable, "+", "");
            AddTableElement(EL_SoundexTable, "<", "");
            AddTableElement(EL_SoundexTable, ">", "");
            AddTableElement(EL_SoundexTable, "\"", "");
            AddTableElement(EL_SoundexTable, ":", "");
            AddTableElement(EL_SoundexTable, "'", "");
            AddTableElement(EL_SoundexTable, ",", "");
            AddTableElement(EL_SoundexTable, "_", "");
            AddTableElement(EL_SoundexTable, "?", "");
            // This entry goes into RemoveUnwantedTable rather than EL_SoundexTable, so dots are
            // deleted in Mode03 while the Mode01 table has no entry for them.
            AddTableElement(RemoveUnwantedTable, ".", "");
        }

        /// <summary>
        /// Order matters: InitializeEnTable2 fills EN_SoundexTable first and skips keys already
        /// present, then InitializeEnTable adds or overwrites the single-letter keys.
        /// </summary>
        private static void InitializeEnTables() {
            InitializeEnTable2();
            InitializeEnTable();
            InitializeRemovingChars();
        }

        /// <summary>
        /// Builds the Greek and digraph part of the EN table in a scratch dictionary, so each
        /// output can be checked before it is copied in.
        /// </summary>
        private static void InitializeEnTable2() {

            var mapTable = new Dictionary<string, string>();
            AddTableElement(mapTable, "αι", "e");
            AddTableElement(mapTable, "ει", "i");
            AddTableElement(mapTable, "εί", "i");
            AddTableElement(mapTable, "οι", "i");
            AddTableElement(mapTable, "υι", "i");
            AddTableElement(mapTable, "γκ", "g");
            AddTableElement(mapTable, "μπ", "b");
            AddTableElement(mapTable, "ντ", "d");
            AddTableElement(mapTable, "νδ", "d");
            AddTableElement(mapTable, "τσ", "t");
            AddTableElement(mapTable, "τζ", "t");

            AddTableElement(mapTable, "ά", "a");
            AddTableElement(mapTable, "έ", "e");
            AddTableElement(mapTable, "ύ", "i");
            AddTableElement(mapTable, "ό", "o");
            AddTableElement(mapTable, "ί", "i");
            AddTableElement(mapTable, "ή", "i");
            AddTableElement(mapTable, "ώ", "o");
            AddTableElement(mapTable, "ϋ", "i");
            AddTableElement(mapTable, "ϊ", "i");

            AddTableElement(mapTable, "α", "a");
            AddTableElement(mapTable, "β", "b");
            AddTableElement(mapTable, "γ", "g");
            AddTableElement(mapTable, "δ", "d");
            AddTableElement(mapTable, "ε", "e");
            AddTableElement(mapTable, "ζ", "z");
            AddTableElement(mapTable, "η", "i");
            AddTableElement(mapTable, "θ", "t");
            AddTableElement(mapTable, "ι", "i");
            AddTableElement(mapTable, "κ", "k");
            AddTableElement(mapTable, "λ", "l");
            AddTableElement(mapTable, "μ", "m");
            AddTableElement(mapTable, "ν", "n");
            AddTableElement(mapTable, "ξ", "x");
            AddTableElement(mapTable, "ο", "o");
            AddTableElement(mapTable, "π", "p");
            AddTableElement(mapTable, "ρ", "r");
            AddTableElement(mapTable, "σ", "s");
            AddTableElement(mapTable, "τ", "t");
            AddTableElement(mapTable, "υ", "i");
            AddTableElement(mapTable, "φ", "x");
            AddTableElement(mapTable, "χ", "x");
            AddTableElement(mapTable, "ψ", "x");
            AddTableElement(mapTable, "ω", "o");
            AddTableElement(mapTable, "ς", "s");

            AddTableElement(mapTable, "ai", "e");
            AddTableElement(mapTable, "ei", "i");
            AddTableElement(mapTable, "oi", "i");
            AddTableElement(mapTable, "ou", "i");
            AddTableElement(mapTable, "oy", "i");
            AddTableElement(mapTable, "ui", "i");
            AddTableElement(mapTable, "gk", "g");
            AddTableElement(mapTable, "jk", "g");
            AddTableElement(mapTable, "mp", "b");
            AddTableElement(mapTable, "nt", "d");
            AddTableElement(mapTable, "nd", "d");
            AddTableElement(mapTable, "ts", "t");
            AddTableElement(mapTable, "ks", "x");
            AddTableElement(mapTable, "tz", "t");
            AddTableElement(mapTable, "ch", "x");

            // Allowed output characters are upper-case A to Z; AddTableElement has already
            // upper-cased every value, so lower-case outputs written here still pass.
            var allowedChars = from letter in "ABCDEFGHIJKLMNOPQRSTUVWXYZ".ToCharArray() select letter.ToString();
            foreach (var mapElement in mapTable) {

                var key_value = mapElement.Value;
                for (int i = 0; i < key_value.Length; i++) {
                    // Verify allowed chars
                    var c = key_value[i];
                    // Any output character outside A to Z throws. Because this runs inside the
                    // static constructor, the type then fails to initialise and every later use of
                    // poSoundex throws TypeInitializationException. Empty outputs have no
                    // characters and pass.
                    if (!allowedChars.Contains(c.ToString())) {
                        throw new Exception("Invalid soundex character");
                    }
                }
                // Keys already in the table are left as they are; the table is empty when this
                // runs from the static constructor, so every scratch entry is copied.
                if (!EN_SoundexTable.ContainsKey(mapElement.Key)) {
                    EN_SoundexTable.Add(mapElement.Key, mapElement.Value);
                }
            }
        }

        /// <summary>
        /// Maps each Latin letter to its own upper-case form, then overrides some of them. With
        /// entries enumerated in the order keys were first added, FOX turns into XOX at the F
        /// entry, then into SOS at the later X entry; VOX ends the same way.
        /// </summary>
        private static void InitializeEnTable() {
            // The loop stops before z, so z gets its only entry from the override list below.
            for (char c = 'a'; c < 'z'; c++) {
                AddTableElement(EN_SoundexTable, c.ToString(), c.ToString());
            }
            AddTableElement(EN_SoundexTable, "v", "x");
            AddTableElement(EN_SoundexTable, "p", "x");
            AddTableElement(EN_SoundexTable, "f", "x");
            AddTableElement(EN_SoundexTable, "g", "j");
            AddTableElement(EN_SoundexTable, "q", "k");
            AddTableElement(EN_SoundexTable, "x", "s");
            AddTableElement(EN_SoundexTable, "z", "s");
            AddTableElement(EN_SoundexTable, "m", "n");
            AddTableElement(EN_SoundexTable, "y", "i");
            AddTableElement(EN_SoundexTable, "h", "x");
        }

        /// <summary>
        /// Punctuation deleted in EN mode; the same characters are deleted by the other two tables.
        /// </summary>
        private static void InitializeRemovingChars() {
            AddTableElement(EN_SoundexTable, "-", "");
            AddTableElement(EN_SoundexTable, "!", "");
            AddTableElement(EN_SoundexTable, "@", "");
            AddTableElement(EN_SoundexTable, "#", "");
            AddTableElement(EN_SoundexTable, "$", "");
            AddTableElement(EN_SoundexTable, "%", "");
            AddTableElement(EN_SoundexTable, "^", "");
            AddTableElement(EN_SoundexTable, "&", "");
            AddTableElement(EN_SoundexTable, "*", "");
            AddTableElement(EN_SoundexTable, "(", "");
            AddTableElement(EN_SoundexTable, ")", "");
            AddTableElement(EN_SoundexTable, "+", "");
            AddTableElement(EN_SoundexTable, "<", "");
            AddTableElement(EN_SoundexTable, ">", "");
            AddTableElement(EN_SoundexTable, "\"", "");
            AddTableElement(EN_SoundexTable, ":", "");
            AddTableElement(EN_SoundexTable, "'", "");
            AddTableElement(EN_SoundexTable, ",", "");
            AddTableElement(EN_SoundexTable, "_", "");
            AddTableElement(EN_SoundexTable, "?", "");
        }

        /// <summary>
        /// Fills RemoveUnwantedTable; InitializeElTable has already put the dot entry in it.
        /// </summary>
        private static void InitializeRemovingTables() {
            InitializeRemovingTable();
        }

        private static void InitializeRemovingTable() {
            // Each Greek letter or accented vowel maps to one Latin letter, e.g. θ to Q, ξ to J
            // and ψ to C. There are no digraph entries here, so ΑΙ becomes AI rather than E.
            AddTableElement(RemoveUnwantedTable, "α", "a");
            AddTableElement(RemoveUnwantedTable, "β", "b");
            AddTableElement(RemoveUnwantedTable, "γ", "g");
            AddTableElement(RemoveUnwantedTable, "δ", "d");
            AddTableElement(RemoveUnwantedTable, "ε", "e");
            AddTableElement(RemoveUnwantedTable, "ζ", "z");
            AddTableElement(RemoveUnwantedTable, "η", "i");
            AddTableElement(RemoveUnwantedTable, "θ", "q");
            AddTableElement(RemoveUnwantedTable, "ι", "i");
            AddTableElement(RemoveUnwantedTable, "κ", "k");
            AddTableElement(RemoveUnwantedTable, "λ", "l");
            AddTableElement(RemoveUnwantedTable, "μ", "m");
            AddTableElement(RemoveUnwantedTable, "ν", "n");
            AddTableElement(RemoveUnwantedTable, "ξ", "j");
            AddTableElement(RemoveUnwantedTable, "ο", "o");
            AddTableElement(RemoveUnwantedTable, "π", "p");
            AddTableElement(RemoveUnwantedTable, "ρ", "r");
            AddTableElement(RemoveUnwantedTable, "σ", "s");
            AddTableElement(RemoveUnwantedTable, "τ", "t");
            AddTableElement(RemoveUnwantedTable, "υ", "u");
            AddTableElement(RemoveUnwantedTable, "φ", "f");
            AddTableElement(RemoveUnwantedTable, "χ", "x");
            AddTableElement(RemoveUnwantedTable, "ψ", "c");
            AddTableElement(RemoveUnwantedTable, "ω", "o");
            AddTableElement(RemoveUnwantedTable, "ς", "s");
            AddTableElement(RemoveUnwantedTable, "ά", "a");
            AddTableElement(RemoveUnwantedTable, "έ", "e");
            AddTableElement(RemoveUnwantedTable, "ό", "o");
            AddTableElement(RemoveUnwantedTable, "ώ", "o");
            AddTableElement(RemoveUnwantedTable, "ή", "i");
            AddTableElement(RemoveUnwantedTable, "ί", "i");
            AddTableElement(RemoveUnwantedTable, "ύ", "u");
            AddTableElement(RemoveUnwantedTable, "ϋ", "u");
            AddTableElement(RemoveUnwantedTable, "ϊ", "i");
            AddTableElement(RemoveUnwantedTable, "-", "");
            AddTableElement(RemoveUnwantedTable, "!", "");
            AddTableElement(RemoveUnwantedTable, "@", "");
            AddTableElement(RemoveUnwantedTable, "#", "");
            AddTableElement(RemoveUnwantedTable, "$", "");
            AddTableElement(RemoveUnwantedTable, "%", "");
            AddTableElement(RemoveUnwantedTable, "^", "");
            AddTableElement(RemoveUnwantedTable, "&", "");
            AddTableElement(RemoveUnwantedTable, "*", "");
            AddTableElement(RemoveUnwantedTable, "(", "");
            AddTableElement(RemoveUnwantedTable, ")", "");
            AddTableElement(RemoveUnwantedTable, "+", "");
            AddTableElement(RemoveUnwantedTable, "<", "");
            AddTableElement(RemoveUnwantedTable, ">", "");
            AddTableElement(RemoveUnwantedTable, "\"", "");
            AddTableElement(RemoveUnwantedTable, ":", "");
            AddTableElement(RemoveUnwantedTable, "'", "");
            AddTableElement(RemoveUnwantedTable, ",", "");
            AddTableElement(RemoveUnwantedTable, "_", "");
            AddTableElement(RemoveUnwantedTable, "?", "");
        }

        /// <summary>
        /// Runs once, before the first use of the class: EL table, then EN tables, then the removal
        /// table.
        /// </summary>
        static poSoundex() {
            InitializeElTable();
            InitializeEnTables();
            InitializeRemovingTables();
        }

        /// <summary>
        /// Private, so the class is used only through its static methods.
        /// </summary>
        private poSoundex() {
        }

        /// <summary>
        /// Stores each entry under the given key and under its upper-case form, both with an
        /// upper-case value; a later call with the same key overwrites the earlier value. Since
        /// Convert upper-cases the text first, matches come from the upper-case keys.
        /// </summary>
        private static void AddTableElement(Dictionary<string, string> srcTable, string key, string value) {
            srcTable[key] = value.ToUpper();
            srcTable[key.ToUpper()] = value.ToUpper();
        }

        /// <summary>
        /// Throws a System poException when no context is given; each public method and
        /// HandleConvertingText call this first.
        /// </summary>
        private static void CheckAppContext(IpoAppContext appContext) {
            if (appContext == null) {
                throw new poException(poExceptionType.System, "Not allowed soundex with AppContext is NULL");
            }
        }


        /// <summary>
        /// The mode is read from the context's system parameters on every call, not cached.
        /// </summary>
        private static poSystemParams.poSoundexModeEnum GetSoundexMode(IpoAppContext appContext) {
            return appContext.SystemParams.SoundexMode;
        }

        /// <summary>
        /// Mode01 selects the EL table, Mode03 the removal table, and any other value the EN table.
        /// </summary>
        private static Dictionary<string, string> GetSoundexTable(IpoAppContext appContext) {
            switch (GetSoundexMode(appContext)) {
                case poSystemParams.poSoundexModeEnum.Mode01:
                    return EL_SoundexTable;
                case poSystemParams.poSoundexModeEnum.Mode03:
                    return RemoveUnwantedTable;
                default:
                    return EN_SoundexTable;
            }
        }

        /// <summary>
        /// Deletes spaces and drops any character equal to the last one kept, e.g. BOOK KEEPER
        /// becomes BOKEPER. Spaces are skipped before the comparison, so A A also collapses to A,
        /// and text made only of spaces becomes empty.
        /// </summary>
        private static string HandleConvertingText(IpoAppContext appContext, string text) {
            CheckAppContext(appContext);
            if (!string.IsNullOrEmpty(text)) {
                // Remove blanks and repeated characters
                var ret = "";
                for (int i = 0; i < text.Length; i++) {
                    if (text[i] != ' ') {
                        if (ret.Length <= 0 || ret[ret.Length - 1] != text[i]) {
                            ret += text[i].ToString();
                        }
                    }
                }
                return ret;
            } else {
                // Null and empty input come back unchanged.
                return text;
            }
        }

        /// <summary>
        /// Null or empty input is returned unchanged; otherwise the upper-cased text passes through
        /// every entry of the selected table with string.Replace, then through
        /// HandleConvertingText.
        /// </summary>
        public static string Convert(IpoAppContext appContext, string text) {
            CheckAppContext(appContext);
            if (string.IsNullOrEmpty(text)) {
                return text;
            }
            // Upper-casing first lets a single case of key match the text, for Greek and Latin
            // alike.
            text = text.ToUpper();
            // Each Replace acts on the output of the previous one, so entries can chain, such as F
            // to X to S in EN mode.
            foreach (KeyValuePair<string, string> mapElement in GetSoundexTable(appContext)) {
                text = text.Replace(mapElement.Key, mapElement.Value);
            }
            // Text made only of deleted characters, such as ?!, is empty at this point and is
            // returned as a single dot instead of an empty string.
            if (string.IsNullOrEmpty(text)) {
                return ".";
            } else {
                return HandleConvertingText(appContext, text);
            }
        }

        /// <summary>
        /// Same conversion as Convert, except that entries keyed %, = or * are skipped, so those
        /// characters survive into the result; an empty result is returned as is rather than as a
        /// dot.
        /// </summary>
        public static string ConvertSqlLike(IpoAppContext appContext, string text) {
            CheckAppContext(appContext);
            if (string.IsNullOrEmpty(text)) {
                return text;
            }
            text = text.ToUpper();
            foreach (KeyValuePair<string, string> mapElement in GetSoundexTable(appContext)) {
                if (mapElement.Key != "%" && mapElement.Key != "=" && mapElement.Key != "*") {
                    text = text.Replace(mapElement.Key, mapElement.Value);
                }
            }
            // Adjacent repeats collapse here too, so %% becomes %.
            return HandleConvertingText(appContext, text);
        }

        /// <summary>
        /// Returns true when poSys.IsNull holds for both texts and false when it holds for only
        /// one. Otherwise it converts both with Convert and tests whether the key of textA contains
        /// the key of textB.
        /// </summary>
        public static bool Contains(IpoAppContext appContext, string textA, string textB) {
            CheckAppContext(appContext);
            if (poSys.IsNull(textA) && poSys.IsNull(textB)) {
                return true;
            } else if (poSys.IsNull(textA) || poSys.IsNull(textB)) {
                return false;
            } else if (Convert(appContext, textA).Contains(Convert(appContext, textB))) {
                return true;
            } else {
                return false;
            }
        }
    }
}
