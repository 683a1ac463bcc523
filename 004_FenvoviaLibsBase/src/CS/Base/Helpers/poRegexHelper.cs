/*
 * Builds regular-expression pattern strings. Range turns an integer interval into an anchored
 * alternation matching exactly the decimal numbers in it; the other methods return fixed patterns
 * for IP addresses, URLs, e-mails, HTML tags, hex colours and card numbers. Range is a pipeline:
 * RegexSection splits the interval by digit count, and RegexSection2StringTuple splits each part
 * into subranges that can be written digit by digit. ParseRangeString renders each subrange as
 * per-digit classes, RegexCountWholeNumber folds repeated [0-9] into quantifiers, and joinRestuls
 * merges leading whole-width blocks into one quantified item. The helpers keep no state between
 * calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Fenvovia.Libs.Base.Helpers {
  public static class poRegexHelper {
    /// <summary>
    /// Unknown selects the pattern that accepts any of the listed card formats in one alternation.
    /// </summary>
    public enum CreditCardTypeEnum { Unknown, Visa, MasterCard, AmericanExpress, DinersClub, Discover, JCB }

    #region Rozsah
    /// <summary>
    /// Na čisla v rozsahu (int). Priklad: "DobPripojeni" : { "$not" : { "$regex" : json_regex.rozsah.cislo(0,23) }
    /// </summary>
    /// <param name="start"></param>
    /// <param name="end"></param>
    /// <returns></returns>
    public static string Range(int start, int end) {
      // An inverted interval yields null rather than a pattern, so callers must check the result
      // before using it.
      if (start > end) { return null; }

      // Trace for 0..23: the sections are (0,9) and (10,23). The second splits into ("10","19")
      // and ("20","23"), which parse to "[0-9]", "1[0-9]" and "2[0-3]". The result is
      // ^(?:[0-9]|1[0-9]|2[0-3])$.
      var section = RegexSection(null, start, end);
      var sectionList = new List<Tuple<string, string>>();
      foreach (var item in section) {
        sectionList.AddRange(RegexSection2StringTuple(item.Item1.ToString(), item.Item2.ToString()));
      }
      var result = new List<string>();
      for (int i = 0; i < sectionList.Count; i++) {
        var x = ParseRangeString(sectionList[i].Item1, sectionList[i].Item2.ToString());
        result.Add(x);
      }
      // The anchors and the non-capturing group make the whole input match exactly one
      // alternative.
      return "^(?:" + string.Join("|", joinRestuls(result)) + ")$";
    }
    /// <summary>
    /// Spojuje jednotlivé části a počáteční části převádí na čislo ve složených závorkách.
    /// </summary>
    /// <param name="resultOld"></param>
    /// <returns></returns>
    static List<string> joinRestuls(List<string> resultOld) {
      // The items "[0-9]", "[1-9]", "[1-9][0-9]" and "[1-9][0-9]{n}" each cover every number of
      // one digit count. A run of them is held in fromQt/toQt (digits after the first, -1 meaning
      // no run) and emitted as one item before the next other item or at the end. For example,
      // 0..999 gives "[0-9]", "[1-9][0-9]" and "[1-9][0-9]{2}", which collapse to "[0-9]{1,3}".
      var returnVar = new List<string>();
      int fromQt = -1;
      int toQt = -1;
      // startZero records that the run began at 0, so the merged item may start with any digit.
      bool startZero = false;
      foreach (var item in resultOld) {
        if (item == "[0-9]") { fromQt = 0; toQt = 0; startZero = true; continue; }//nezahrnuj do kolekce
        if (item == "[1-9]") { fromQt = 0; toQt = 0; continue; }//nezahrnuj do kolekce
        if (item == "[1-9][0-9]") { if (fromQt < 0) { fromQt = 1; } toQt = 1; continue; } //nezahrnuj do kolekce
        // Reads n from the trailing quantifier, e.g. "[1-9][0-9]{4}" gives 4.
        if (item.StartsWith("[1-9][0-9]{")) { var y = Convert.ToInt32(item.Substring("[1-9][0-9]{".Length).TrimEnd('}')); if (fromQt < 0) { fromQt = y; } toQt = y; continue;}
        if (fromQt >= 0) {
          //pokud production (0-9)*n => vyrob [0-9]\{n}
          var resultItem = "";
          if (startZero) {
            resultItem = "[0-9]";
            // A run starting at 0 allows lengths 1 to toQt+1, e.g. 0..99 gives "[0-9]{1,2}".
            if (toQt >= 1) { resultItem += string.Format("{{1,{0}}}", 1 + toQt); }
          } else {
            resultItem = "[1-9]";
            if (toQt >= 1) { resultItem += "[0-9]"; }
            // Without zero, 1..99 (fromQt 0, toQt 1) gives "[1-9][0-9]?". Equal counts above one
            // give an exact repeat such as "[1-9][0-9]{2}", and equal counts of 1 leave
            // "[1-9][0-9]" as is.
            if (fromQt == 0 && toQt == 1) { resultItem += "?"; } else
            if (fromQt == toQt && fromQt > 1) { resultItem += string.Format("{{{0}}}", fromQt); } else
            if (fromQt < toQt) { resultItem += string.Format("{{{0},{1}}}", fromQt, toQt); }
          }
          // Resetting ends the run, so later whole-width items start a new one.
          fromQt = -1; toQt = -1;
          returnVar.Add(resultItem);
        }
        // Empty pieces are dropped so the join in Range produces no empty alternative.
        if (!string.IsNullOrEmpty(item)) {//nepridavej prázdné prvky
          returnVar.Add(item);
        }
      }
      // Flushes a run that reached the end of the list, as happens when the interval ends on a
      // power of ten minus one.
      if (fromQt >= 0) {
        //pokud production (0-9)*n => vyrob [0-9]\{n}
        var resultItem = "";
        if (startZero) {
          resultItem = "[0-9]";
          if (toQt >= 1) { resultItem += string.Format("{{1,{0}}}", 1 + toQt); }
        } else {
          resultItem = "[1-9]";
          if (toQt >= 1) { resultItem += "[0-9]"; }
          if (fromQt == 0 && toQt == 1) { resultItem += "?"; } else
          if (fromQt == toQt && fromQt > 1) { resultItem += string.Format("{{{0}}}", fromQt); } else
          if (fromQt < toQt) { resultItem += string.Format("{{{0},{1}}}", fromQt, toQt); }
        }
        fromQt = -1; toQt = -1;
        returnVar.Add(resultItem);
      }
      return returnVar;
    }
    /// <summary>
    /// Základní funkce. Dělí interval start-end na intervaly čísel stejné délky.
    /// </summary>
    /// <param name="sectionList">sem se ukládají jednotlivé sekce čísel</param>
    /// <param name="start">pocatek rozsahu</param>
    /// <param name="end">konec rozsahu</param>
    /// <returns></returns>
    static List<Tuple<int, int>> RegexSection(List<Tuple<int, int>> sectionList, int start, int end) {
      // The first call passes null; the same list is then carried through the recursion and
      // returned.
      if (sectionList == null) { sectionList = new List<Tuple<int, int>>(); }
      if (start.ToString().Length == end.ToString().Length) { sectionList.Add(new Tuple<int, int>(start, end)); return sectionList; }
      // Ends the current section at the largest number with start's digit count (start 7 gives 9,
      // start 42 gives 99), and the next section begins one above it.
      int increment = Convert.ToInt32(Math.Pow(10, start.ToString().Length)) - 1;
      sectionList.Add(new Tuple<int, int>(start, increment));
      return RegexSection(sectionList, increment + 1, end);
    }

    /// <summary>
    /// Základní funkce. Dělí interval čísel stejné délky na podintervaly vyjádřitelné po jednotlivých cifrách.
    /// </summary>
    /// <param name="start">počátek rozsahu</param>
    /// <param name="end">konec rozsahu</param>
    /// <returns></returns>
    static List<Tuple<string, string>> RegexSection2StringTuple(string start, string end) {
      // Splits a same-length pair of digit strings into subranges where each position is either
      // fixed or spans a contiguous set of digits, so ParseRangeString can render each pair
      // position by position.
      var returnVar = new List<Tuple<string, string>>();
      if (start.Length == 1) {
        returnVar.Add(new Tuple<string, string>(start, end));
        return returnVar;
      }

      // Checks whether start is all zeros after its first digit, as in "100".
      if (("0" + start.Substring(1)) == new string('0', start.Length)) {
        // If end is also all nines after its first digit, the pair can already be expressed
        // position by position.
        if (("9" + end.Substring(1)) == new string('9', end.Length)) {
          returnVar.Add(new Tuple<string, string>(start, end));
          return returnVar;
        }
        if (start[0] < end[0]) {
          // Cuts just below end's leading digit: for ("10","23") the cut is 19/20, giving
          // ("10","19") and recursion on ("20","23").
          var x = RegexDoubleInterval(Convert.ToInt32(end[0] + new string('0', end.Substring(1).Length)) - 1);
          returnVar.Add(new Tuple<string, string>(start, x.Item1));
          returnVar.AddRange(RegexSection2StringTuple(x.Item2.ToString(), end));
          return returnVar;
        }
      }
      if (("9" + end.Substring(1)) == new string('9', end.Length)) {
        if (start[0] < end[0]) {
          // Cuts at the next leading-digit boundary above start: ("123","999") splits into
          // ("123","199") and ("200","999").
          var x = RegexDoubleInterval(Convert.ToInt32((Convert.ToInt32(start[0].ToString()) + 1) + new string('0', end.Substring(1).Length)) - 1);
          returnVar.AddRange(RegexSection2StringTuple(start, x.Item1));
          returnVar.Add(new Tuple<string, string>(x.Item2.ToString(), end));
          return returnVar;
        }
      }
      //rozdělení na druhé a další cifry ve vyrazu
      if (start[0] < end[0]) {
        // When neither edge is round, e.g. ("123","456"), the pair splits at 199/200 and both
        // halves recurse.
        var x = RegexDoubleInterval(Convert.ToInt32((Convert.ToInt32(start[0].ToString()) + 1) + new string('0', end.Substring(1).Length)) - 1);
        returnVar.AddRange(RegexSection2StringTuple(start, x.Item1));
        returnVar.AddRange(RegexSection2StringTuple(x.Item2.ToString(), end));
        return returnVar;
      }

      // The leading digits match, so the tails are solved and the shared digit is prefixed back:
      // ("20","23") becomes "2" plus ("0","3").
      var z = start[0];
      var returnVarRecursive = RegexSection2StringTuple(start.Substring(1), end.Substring(1));
      var returnVarRecursiveRes = new List<Tuple<string, string>>();
      foreach (var item in returnVarRecursive) {
        returnVarRecursiveRes.Add(new Tuple<string, string>(z.ToString() + item.Item1.ToString(), z.ToString() + item.Item2.ToString()));
      }
      return returnVarRecursiveRes;

    }

    /// <summary>
    /// Základní funkce. Zarovnává jednotlivé pozice v regex porovnání.
    /// </summary>
    /// <param name="x"></param>
    /// <returns></returns>
    static Tuple<string, string> RegexDoubleStart(Tuple<string, string> x) {
      // Pads the lower bound with zeros to the upper bound's length so both strings stay the same
      // length when a tail starts with 0: 9 and 10 become "09" and "10".
      return new Tuple<string, string>(x.Item1.ToString().PadLeft(x.Item2.ToString().Length, '0'), x.Item2);
    }

    /// <summary>
    /// Vrací rozprostřený interval s krácením na začatku.
    /// </summary>
    /// <param name="a">Pocatek rozsahu.</param>
    /// <returns>Tuple [interval-konec, pocatek]</returns>
    static Tuple<string, string> RegexDoubleInterval(int a) {
      // Returns a and a+1 as strings, used as the end of one subrange and the start of the next.
      return RegexDoubleStart(new Tuple<string, string>(a.ToString(), (a + 1).ToString()));
    }

    /// <summary>
    /// Porovnává dát dohromady jednotlivé délky dovnitř jedné schráňky.
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    /// <returns></returns>
    static string ParseRangeString(string a, string b) {
      // Compares the equal-length bounds position by position. Equal digits are kept, digits whose
      // character codes differ by one become a class like "[12]", and others become a range like
      // "[0-9]". For example, ("20","23") gives "2[0-3]".
      string AB = "";
      //cisla stejná delka
      for (int i = 0; i < a.Length; i++) {
        if (a[i] == b[i]) { AB += a[i].ToString(); } else
        if (1 + (Convert.ToInt32(a[i])) == Convert.ToInt32(b[i])) { AB += string.Format("[{0}{1}]", a[i], b[i]); } else
        { AB += string.Format("[{0}-{1}]", a[i], b[i]); }
      }
      return RegexCountWholeNumber(AB, b.Length);
    }

    /// <summary>
    /// Odstraňuje opakovaní čísel v regexu.
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    /// <returns></returns>
    static string RegexCountWholeNumber(string a, int b) {
      // Longer runs are replaced first, so six [0-9] become [0-9]{6} and not three [0-9]{2}.
      for (int i = b; i > 1; i--) {
        a = a.Replace(string.Join(null, Enumerable.Repeat("[0-9]", i).ToList()), string.Format("[0-9]{{{0}}}",i));
      }
      return a;
    }
    #endregion
    /// <summary>
    /// These five patterns are wrapped in slashes in the style of JavaScript regex literals, unlike
    /// Range and CreditCard, which return bare patterns.
    /// </summary>
    public static string IPAddress() { return "/^(?:(?:25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\\.){3}(?:25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)$/"; }
    public static string Url() { return "/^(https?:\\/\\/)?([\\da-z\\.-]+)\\.([a-z\\.]{2,6})([\\/\\w \\.-]*)\\/?$/"; }
    public static string Email() { return "/^([a-z0-9_\\.-]+)@([\\da-z\\.-]+)\\.([a-z\\.]{2,6})$/"; }
    public static string HtmlTag() { return "/^<([a-z]+)([^<]*)(?:>(.*)<\\/\\1>|\\s+\\/>)$/"; }
    public static string HexValue() { return "/^#?([a-f0-9]{6}|[a-f0-9]{3})$/"; }
    #region Credit Cards
    /// <summary>
    /// Each returned pattern is anchored and admits digits only, so separators or spaces in the
    /// input make it fail.
    /// </summary>
    public static string CreditCard(CreditCardTypeEnum cardType) {
      switch (cardType) {
        case CreditCardTypeEnum.Unknown:
          return "^(?:4[0-9]{12}(?:[0-9]{3})?|5[1-5][0-9]{14}|3[47][0-9]{13}|3(?:0[0-5]|[68][0-9])[0-9]{11}|6(?:011|5[0-9]{2})[0-9]{12}|(?:2131|1800|35\\d{3})\\d{11})$";
        case CreditCardTypeEnum.Visa:
          return "^4[0-9]{12}(?:[0-9]{3})?$";
        case CreditCardTypeEnum.MasterCard:
          return "^5[1-5][0-9]{14}$";
        case CreditCardTypeEnum.AmericanExpress:
          return "^3[47][0-9]{13}$";
        case CreditCardTypeEnum.DinersClub:
          return "^3(?:0[0-5]|[68][0-9])[0-9]{11}$";
        case CreditCardTypeEnum.Discover:
          return "^6(?:011|5[0-9]{2})[0-9]{12}$";
        case CreditCardTypeEnum.JCB:
          return "^(?:2131|1800|35\\d{3})\\d{11}$";
        default: break;
      }
      // Values outside the enum's named members end up here and yield null.
      return null;
    }
    #endregion
  }
}
