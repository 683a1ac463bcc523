/*
 * Turns whole numbers, decimal numbers and money amounts into upper-case words, in English or in
 * Greek. Each long overload splits its value into scale groups (trillions, billions, millions,
 * thousands, hundreds, then the last two digits). It calls itself on each group count, so one
 * small word table for values under a hundred serves every scale. The decimal overloads split
 * their input into a truncated whole part and a rounded two-digit hundredths part. They spell each
 * part through the long overload of the same language, then join the parts with a point word or,
 * in the currency overloads, with unit and subunit names chosen from a three-letter currency code.
 * Any exception inside a decimal overload makes it return an empty string.
 */
using System;

namespace Fenvovia.Libs.Base.Helpers
{
    public static class poDecimal_Extensions
    {
        #region Public Methods
        /// <summary>
        /// Spells a whole number in English by taking scale groups from largest to smallest and
        /// spelling each group count with a recursive call. For 1234, 1234/1000 = 1 gives "ONE
        /// THOUSAND ". The remaining 234 gives "TWO HUNDRED", then " AND " because 34 is left, then
        /// "THIRTY-FOUR", so the result is "ONE THOUSAND TWO HUNDRED AND THIRTY-FOUR". Scale words
        /// keep a trailing space for the next group, so 1000 comes back as "ONE THOUSAND " with
        /// that space at the end.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string ToEnglishText(this long number)
        {
            // Zero is answered here because every group test below would fail for it and leave the
            // result empty.
            if (number == 0)
                return "ZERO";

            // A negative value is spelled as its magnitude with a prefix. Math.Abs throws
            // OverflowException for long.MinValue, which has no positive counterpart.
            if (number < 0)
                return "MINUS " + ToEnglishText(Math.Abs(number));

            string retVal = "";

            // The trillion count is not capped. Near long.MaxValue it reaches 9,223,372 and is
            // itself spelled with MILLION and THOUSAND inside it.
            if ((number / 1000000000000) > 0)
            {
                retVal += ToEnglishText(number / 1000000000000) + " TRILLION ";
                number %= 1000000000000;
            }

            if ((number / 1000000000) > 0)
            {
                retVal += ToEnglishText(number / 1000000000) + " BILLION ";
                number %= 1000000000;
            }

            if ((number / 1000000) > 0)
            {
                retVal += ToEnglishText(number / 1000000) + " MILLION ";
                number %= 1000000;
            }

            if ((number / 1000) > 0)
            {
                retVal += ToEnglishText(number / 1000) + " THOUSAND ";
                number %= 1000;
            }

            // AND is only inserted between a hundreds word and a nonzero remainder, so 1005 reads
            // "ONE THOUSAND FIVE" with no AND.
            if ((number / 100) > 0)
            {
                retVal += ToEnglishText(number / 100) + " HUNDRED";
                number %= 100;

                if (number > 0)
                    retVal += " AND ";
            }

            // Here number is between 1 and 99. Values under 20 come straight from units. Larger
            // values take a tens word and, when the last digit is nonzero, a hyphen and a units
            // word, so 47 gives "FORTY-SEVEN" and 40 gives "FORTY". Index 0 of either table is
            // never read, because number is positive and the last digit is tested before use.
            if (number > 0)
            {
                string[] units = { "ZERO", "ONE", "TWO", "THREE", "FOUR", "FIVE", "SIX", "SEVEN", "EIGHT", "NINE", "TEN", "ELEVEN", "TWELVE", "THIRTEEN", "FOURTEEN", "FIFTEEN", "SIXTEEN", "SEVENTEEN", "EIGHTEEN", "NINETEEN" };
                string[] tens = { "ZERO", "TEN", "TWENTY", "THIRTY", "FORTY", "FIFTY", "SIXTY", "SEVENTY", "EIGHTY", "NINETY" };

                if (number < 20)
                    retVal += units[number];
                else
                {
                    retVal += tens[number / 10];

                    if ((number % 10) > 0)
                        retVal += "-" + units[number % 10];
                }
            }

            return retVal;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// The whole part comes from a cast that truncates toward zero. The fraction is the
        /// remainder times 100, rounded by Math.Round's default ties-to-even rule, so 0.125 gives
        /// 12.5, which rounds to 12. For example, 3.5 gives whole part 3 and fraction 50, read as
        /// "THREE POINT FIFTY". The cast throws OverflowException for amounts outside the long
        /// range, and the catch below turns that into an empty string.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string ToEnglishText(this decimal number)
        {
            try
            {
                long intPart = (long)number;
                long fracPart = (long)Math.Round((number - intPart) * 100);

                // For a negative amount above -1 the truncated whole part is 0, which spells as
                // "ZERO" with no sign, so the sign is added here: -0.5 gives "MINUS ZERO POINT
                // FIFTY". For -2.5 the whole part -2 already carries MINUS from the long overload.
                string retVal = (number < 0 && intPart == 0 ? "MINUS " : "") + ToEnglishText(intPart);

                // fracPart keeps the sign of the input, so its magnitude is spelled. A fraction
                // under 10 gets a leading ZERO so that 0.05 ("POINT ZERO FIVE") and 0.5 ("POINT
                // FIFTY") read differently.
                if (fracPart != 0)
                    retVal += " POINT " + (Math.Abs(fracPart) < 10 ? "ZERO " : "") + ToEnglishText(Math.Abs(fracPart));

                return retVal;
            }
            catch (Exception e)
            {
                string msg = e.Message;
            }

            // Reached only after an exception, so any failed conversion gives the caller an empty
            // string.
            return "";
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Builds "&lt;whole&gt; &lt;unit&gt;[S] AND &lt;hundredths&gt; &lt;subunit&gt;[S]". With
        /// 2.50 and "USD" it yields "TWO" + " DOLLAR" + "S" + " AND FIFTY" + " CENT" + "S", giving
        /// "TWO DOLLARS AND FIFTY CENTS". The code is matched by exact, case-sensitive equality,
        /// and an unrecognised code adds no unit words, so 2.50 then gives "TWO AND FIFTY". This
        /// overload adds no MINUS prefix when the whole part is zero.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string ToEnglishText(this decimal number, string currencySymbol)
        {
            try
            {
                long intPart = (long)number;
                long fracPart = (long)Math.Round((number - intPart) * 100);

                string retVal = ToEnglishText(intPart);

                // addS records whether the unit word takes a plain S plural. Branches whose word
                // is invariant, or whose form is chosen per count, clear it.
                bool addS = true;

                if (currencySymbol == "EUR")
                {
                    retVal += " EURO";
                }
                else if (currencySymbol == "USD" ||
                         currencySymbol == "AUD" ||
                         currencySymbol == "CAD" ||
                         currencySymbol == "NZD" ||
                         currencySymbol == "SGD")
                {
                    retVal += " DOLLAR";
                }
                else if (currencySymbol == "GBP" ||
                         currencySymbol == "EGP")
                {
                    retVal += " POUND";
                }
                else if (currencySymbol == "ARS" ||
                         currencySymbol == "CLP" ||
                         currencySymbol == "MXN")
                {
                    retVal += " PESO";
                }
                else if (currencySymbol == "CNY")
                {
                    retVal += " YUAN";
                    addS = false;
                }
                else if (currencySymbol == "JPY")
                {
                    retVal += " YEN";
                    addS = false;
                }
                else if (currencySymbol == "CZK" ||
                         currencySymbol == "DKK")
                {
                    retVal += " CROWN";
                }
                else if (currencySymbol == "ILS")
                {
                    retVal += " SHEKEL";
                }
                else if (currencySymbol == "RON")
                {
                    // RON chooses its singular or plural word directly from the count, so the S
                    // suffix is switched off.
                    if (intPart == 1)
                        retVal += " LEU";
                    else
                        retVal += " LEI";

                    addS = false;
                }
                else if (currencySymbol == "CHF")
                {
                    retVal += " FRANC";
                }
                else if (currencySymbol == "TRY")
                {
                    retVal += " LIRA";
                }
                else if (currencySymbol == "AED")
                {
                    retVal += " DIRHAM";
                }
                else if (currencySymbol == "RUB")
                {
                    retVal += " RUBLE";
                }
                else
                    addS = false;

                // Only counts above one in magnitude are pluralised, so 0 and 1 keep the bare word
                // ("ZERO EURO", "ONE EURO"), while -2 gives "MINUS TWO EUROS".
                if (addS && Math.Abs(intPart) > 1)
                    retVal += "S";

                // Reset so that the subunit plural is decided on its own, whatever the unit branch
                // chose.
                addS = true;

                if (fracPart != 0)
                {
                    // The subunit count is spelled as a plain number of hundredths, without the
                    // ZERO padding of the non-currency overload, so 1.05 EUR reads "ONE EURO AND
                    // FIVE CENTS".
                    retVal += " AND " + ToEnglishText(Math.Abs(fracPart));

                    if (currencySymbol == "EUR" ||
                        currencySymbol == "USD" ||
                        currencySymbol == "AUD" ||
                        currencySymbol == "CAD" ||
                        currencySymbol == "NZD" ||
                        currencySymbol == "SGD")
                    {
                        retVal += " CENT";
                    }
                    else if (currencySymbol == "GBP")
                    {
                        // GBP picks PENNY for exactly one and PENCE otherwise, so no S suffix is
                        // added.
                        if (fracPart == 1)
                            retVal += " PENNY";
                        else
                            retVal += " PENCE";

                        addS = false;
                    }
                    else if (currencySymbol == "EGP")
                    {
                        retVal += " PIASTER";
                    }
                    else if (currencySymbol == "ARS" ||
                             currencySymbol == "CLP" ||
                             currencySymbol == "MXN")
                    {
                        retVal += " CENTAVO";
                    }
                    else if (currencySymbol == "CNY")
                    {
                        retVal += " FEN";
                        addS = false;
                    }
                    else if (currencySymbol == "JPY")
                    {
                        retVal += " CEN";
                        addS = false;
                    }
                    else if (currencySymbol == "CZK")
                    {
                        retVal += " HELLER";
                        addS = false;
                    }
                    else if (currencySymbol == "DKK")
                    {
                        retVal += " ORE";
                        addS = false;
                    }
                    else if (currencySymbol == "ILS")
                    {
                        retVal += " AGOROT";
                        addS = false;
                    }
                    else if (currencySymbol == "RON")
                    {
                        retVal += " BANI";
                        addS = false;
                    }
                    else if (currencySymbol == "CHF")
                    {
                        // This word is appended unchanged for every count, so the S suffix is
                        // cleared.
                        retVal += " CENTIMES";
                        addS = false;
                    }
                    else if (currencySymbol == "TRY")
                    {
                        retVal += " KURUSH";
                        addS = false;
                    }
                    else if (currencySymbol == "AED")
                    {
                        retVal += " FILS";
                        addS = false;
                    }
                    else if (currencySymbol == "RUB")
                    {
                        retVal += " KOPEKS";
                    }
                    else
                        addS = false;

                    // Same plural rule as the whole part: only a subunit count whose magnitude is
                    // above one gets an S.
                    if (addS && Math.Abs(fracPart) > 1)
                        retVal += "S";
                }

                return retVal;
            }
            catch (Exception e)
            {
                string msg = e.Message;
            }

            return "";
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Public entry that always starts the Greek speller with the default word forms. The
        /// second set of forms is only reached through the recursion for thousand counts.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string ToGreekText(this long number)
        {
            return privateToGreekText(number);
        }

        /// <summary>
        /// Follows the same group-by-group scheme as the English version, but uses Greek scale
        /// words with singular and plural forms. The units flag switches the hundreds and units
        /// tables to a second set of forms. Only the thousands branch passes true, so a count of
        /// three thousands is spelled "ΤΡΕΙΣ ΧΙΛΙΑΔΕΣ" rather than with "ΤΡΙΑ". Numbers from 13 to
        /// 19 are built by joining the tens and units words with no space.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string privateToGreekText(this long number, bool units = false)
        {
            if (number == 0)
                return "ΜΗΔΕΝ";

            // The magnitude is spelled with the default forms. Math.Abs throws OverflowException
            // for long.MinValue.
            if (number < 0)
                return "ΜΕΙΟΝ " + privateToGreekText(Math.Abs(number));

            long temp = 0;

            string retVal = "";

            if ((number / 1000000000000) > 0)
            {
                temp = number / 1000000000000;

                retVal += privateToGreekText(temp);

                // temp is at least 1 here, so the singular scale word is chosen only for a count
                // of exactly one. For example, 1,000,000 gives "ΕΝΑ ΕΚΑΤΟΜΜΥΡΙΟ " and 2,000,000
                // gives "ΔΥΟ ΕΚΑΤΟΜΜΥΡΙΑ ".
                if (temp <= 1)
                    retVal += " ΤΡΙΣΕΚΑΤΟΜΜΥΡΙΟ ";
                else
                    retVal += " ΤΡΙΣΕΚΑΤΟΜΜΥΡΙΑ ";

                number %= 1000000000000;
            }

            if ((number / 1000000000) > 0)
            {
                temp = number / 1000000000;

                retVal += privateToGreekText(temp);

                if (temp <= 1)
                    retVal += " ΔΙΣΕΚΑΤΟΜΜΥΡΙΟ ";
                else
                    retVal += " ΔΙΣΕΚΑΤΟΜΜΥΡΙΑ ";

                number %= 1000000000;
            }

            if ((number / 1000000) > 0)
            {
                temp = number / 1000000;

                retVal += privateToGreekText(temp);

                if (temp <= 1)
                    retVal += " ΕΚΑΤΟΜΜΥΡΙΟ ";
                else
                    retVal += " ΕΚΑΤΟΜΜΥΡΙΑ ";

                number %= 1000000;
            }

            if ((number / 1000) > 0)
            {
                temp = number / 1000;

                // A count of one thousand is the single word ΧΙΛΙΑ with no count in front of it.
                // Larger counts are spelled with the units flag set and followed by ΧΙΛΙΑΔΕΣ, so
                // 2000 gives "ΔΥΟ ΧΙΛΙΑΔΕΣ " and 13000 gives "ΔΕΚΑΤΡΕΙΣ ΧΙΛΙΑΔΕΣ ".
                if (temp == 1)
                    retVal += "ΧΙΛΙΑ ";
                else if (temp > 1)
                {
                    retVal += privateToGreekText(temp, true);
                    retVal += " ΧΙΛΙΑΔΕΣ ";
                }

                number %= 1000;
            }


            if ((number / 100) > 0)
            {
                temp = number / 100;

                // Despite its name, this table holds hundreds words indexed by the hundreds digit
                // 1 to 9. The units flag picks which set of forms is used.
                string[] tens_ = null;

                if (!units)
                {
                    tens_ = new[] { "ΜΗΔΕΝ", "ΕΚΑΤΟ", "ΔΙΑΚΟΣΙΑ", "ΤΡΙΑΚΟΣΙΑ", "ΤΕΤΡΑΚΟΣΙΑ", "ΠΕΝΤΑΚΟΣΙΑ", "ΕΞΑΚΟΣΙΑ", "ΕΠΤΑΚΟΣΙΑ", "ΟΚΤΑΚΟΣΙΑ", "ΕΝΝΙΑΚΟΣΙΑ" };
                }
                else
                {
                    tens_ = new[] { "ΜΗΔΕΝ", "ΕΚΑΤΟ", "ΔΙΑΚΟΣΙΕΣ", "ΤΡΙΑΚΟΣΙΕΣ", "ΤΕΤΡΑΚΟΣΙΕΣ", "ΠΕΝΤΑΚΟΣΙΕΣ", "ΕΞΑΚΟΣΙΕΣ", "ΕΠΤΑΚΟΣΙΕΣ", "ΟΚΤΑΚΟΣΙΕΣ", "ΕΝΝΙΑΚΟΣΙΕΣ" };
                }

                if (temp >= 1)
                {
                    // One hundred followed by a remainder takes an extra Ν, so 105 gives "ΕΚΑΤΟΝ
                    // ΠΕΝΤΕ" while 100 alone gives "ΕΚΑΤΟ". Other hundreds add only a separating
                    // space when something follows.
                    if (temp == 1 && (number % 100) > 0)
                    {
                        retVal += tens_[temp] + "Ν ";
                    }

                    else
                    {
                        retVal += tens_[temp];

                        if ((number % 100) > 0)
                            retVal += " ";
                    }
                }

                number %= 100;
            }

            if (number > 0)
            {
                // Both unit tables run up to 12, so values 1 to 12 are read directly. The units
                // flag changes only the entries for 1, 3 and 4.
                string[] units_ = null;

                if (!units)
                {
                    units_ = new[] { "ΜΗΔΕΝ", "ΕΝΑ", "ΔΥΟ", "ΤΡΙΑ", "ΤΕΣΣΕΡΑ", "ΠΕΝΤΕ", "ΕΞΙ", "ΕΠΤΑ", "ΟΚΤΩ", "ΕΝΝΙΑ", "ΔΕΚΑ", "ΕΝΤΕΚΑ", "ΔΩΔΕΚΑ" };
                }
                else
                {
                    units_ = new[] { "ΜΗΔΕΝ", "ΜΙΑ", "ΔΥΟ", "ΤΡΕΙΣ", "ΤΕΣΣΕΡΙΣ", "ΠΕΝΤΕ", "ΕΞΙ", "ΕΠΤΑ", "ΟΚΤΩ", "ΕΝΝΙΑ", "ΔΕΚΑ", "ΕΝΤΕΚΑ", "ΔΩΔΕΚΑ" };
                }

                string[] tens_ = new[] { "ΜΗΔΕΝ", "ΔΕΚΑ", "ΕΙΚΟΣΙ", "ΤΡΙΑΝΤΑ", "ΣΑΡΑΝΤΑ", "ΠΕΝΗΝΤΑ", "ΕΞΗΝΤΑ", "ΕΒΔΟΜΗΝΤΑ", "ΟΓΔΟΝΤΑ", "ΕΝΕΝΗΝΤΑ" };

                // Values from 13 to 99 use the tens table. A tens digit of 1 glues the units word
                // on with no space (13 gives "ΔΕΚΑΤΡΙΑ"). Higher tens put a space before a nonzero
                // units word (21 gives "ΕΙΚΟΣΙ ΕΝΑ", 20 gives "ΕΙΚΟΣΙ").
                if (number < 13)
                {
                    retVal += units_[number];
                }
                else
                {
                    retVal += tens_[number / 10];

                    if (number / 10 == 1)
                        retVal += units_[number % 10];
                    else if ((number / 10) > 1 && (number % 10) > 0)
                        retVal += " " + units_[number % 10];
                }
            }

            return retVal;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Uses the same truncation and ties-to-even rounding as the English decimal overload. A
        /// fraction under 10 is padded with ΜΗΔΕΝ, so 0.05 and 0.5 read differently.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string ToGreekText(this decimal number)
        {
            try
            {
                long intPart = (long)number;
                long fracPart = (long)Math.Round((number - intPart) * 100);

                // A whole part of 0 spells as ΜΗΔΕΝ with no sign, so negative amounts above -1 get
                // their prefix here. More negative amounts get it from the long overload.
                string retVal = (number < 0 && intPart == 0 ? "ΜΕΙΟΝ " : "") + ToGreekText(intPart);

                if (fracPart != 0)
                    retVal += " KΟΜMA " + (Math.Abs(fracPart) < 10 ? "ΜΗΔΕΝ " : "") + ToGreekText(Math.Abs(fracPart));

                return retVal;
            }
            catch (Exception e)
            {
                string msg = e.Message;
            }

            // Reached only after an exception, including an amount outside the long range, so
            // failures come back as an empty string.
            return "";
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Uses no S suffix. Each currency either has one invariant unit word or picks a singular
        /// word when the whole part is exactly 1 and a plural word otherwise. An unrecognised code
        /// adds no unit word, but a nonzero fraction is still appended after ΚΑΙ. For example, 2.50
        /// with "EUR" gives "ΔΥΟ ΕΥΡΩ ΚΑΙ ΠΕΝΗΝΤΑ ΛΕΠΤΑ".
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string ToGreekText(this decimal number, string currencySymbol)
        {
            try
            {
                long intPart = (long)number;
                long fracPart = (long)Math.Round((number - intPart) * 100);

                string retVal = ToGreekText(intPart);

                if (currencySymbol == "EUR")
                {
                    retVal += " ΕΥΡΩ";
                }
                else if (currencySymbol == "USD" ||
                         currencySymbol == "AUD" ||
                         currencySymbol == "CAD" ||
                         currencySymbol == "NZD" ||
                         currencySymbol == "SGD")
                {
                    // Only a whole part of exactly 1 takes the singular, so zero takes the plural,
                    // as in "ΜΗΔΕΝ ΔΟΛΑΡΙΑ".
                    if (intPart == 1)
                        retVal += " ΔΟΛΑΡΙΟ";
                    else
                        retVal += " ΔΟΛΑΡΙΑ";
                }
                else if (currencySymbol == "GBP" ||
                         currencySymbol == "EGP" ||
                         currencySymbol == "TRY")
                {
                    if (intPart == 1)
                        retVal += " ΛΙΡΑ";
                    else
                        retVal += " ΛΙΡΕΣ";
                }
                else if (currencySymbol == "ARS" ||
                         currencySymbol == "CLP" ||
                         currencySymbol == "MXN")
                {
                    if (intPart == 1)
                        retVal += " ΠΕΣΟ";
                    else
                        retVal += " ΠΕΣΟΣ";
                }
                else if (currencySymbol == "CNY")
                {
                    retVal += " ΓΟΥΑΝ";
                }
                else if (currencySymbol == "JPY")
                {
                    retVal += " ΓΙΕΝ";
                }
                else if (currencySymbol == "CZK")
                {
                    if (intPart == 1)
                        retVal += " ΚΟΡΩΝΑ";
                    else
                        retVal += " ΚΟΡΩΝΕΣ";
                }
                else if (currencySymbol == "DKK")
                {
                    retVal += " ΟΡΕ";
                }
                else if (currencySymbol == "ILS")
                {
                    retVal += " ΣΕΚΕΛ";
                }
                else if (currencySymbol == "RON")
                {
                    retVal += " ΛΕΟΥ";
                }
                else if (currencySymbol == "CHF")
                {
                    if (intPart == 1)
                        retVal += " ΦΡΑΓΚΟ";
                    else
                        retVal += " ΦΡΑΓΚΑ";
                }
                else if (currencySymbol == "AED")
                {
                    retVal += " ΝΤΙΡΧΑΜ";
                }
                else if (currencySymbol == "RUB")
                {
                    if (intPart == 1)
                        retVal += " ΡΟΥΒΛΙ";
                    else
                        retVal += " ΡΟΥΒΛΙΑ";
                }

                if (fracPart != 0)
                {
                    // The subunit count is the magnitude of the rounded hundredths. Where a
                    // currency has two forms, the singular is used only when that magnitude is 1.
                    retVal += " ΚΑΙ " + ToGreekText(Math.Abs(fracPart));
                    if (currencySymbol == "EUR")
                    {
                        if (Math.Abs(fracPart) == 1)
                            retVal += " ΛΕΠΤΟ";
                        else
                            retVal += " ΛΕΠΤΑ";
                    }
                    else if (currencySymbol == "USD" ||
                             currencySymbol == "AUD" ||
                             currencySymbol == "CAD" ||
                             currencySymbol == "NZD" ||
                             currencySymbol == "SGD")
                    {
                        if (Math.Abs(fracPart) == 1)
                            retVal += " ΣΕΝΤ";
                        else
                            retVal += " ΣΕΝΤΣ";
                    }
                    else if (currencySymbol == "GBP")
                    {
                        if (Math.Abs(fracPart) == 1)
                            retVal += " ΠΕΝΑ";
                        else
                            retVal += " ΠΕΝΕΣ";
                    }
                    else if (currencySymbol == "EGP")
                    {
                        if (Math.Abs(fracPart) == 1)
                            retVal += " ΠΙΑΣΤΡΑ";
                        else
                            retVal += " ΠΙΑΣΤΡΕΣ";
                    }
                    else if (currencySymbol == "ARS" ||
                             currencySymbol == "CLP" ||
                             currencySymbol == "MXN")
                    {
                        retVal += " ΣΕΝΤΑΒΟ";
                    }
                    else if (currencySymbol == "CNY")
                    {
                        retVal += " ΦΕΝ";
                    }
                    else if (currencySymbol == "JPY")
                    {
                        retVal += " ΣΕΝ";
                    }
                    else if (currencySymbol == "CZK")
                    {
                        retVal += " ΧΕΛΕΡ";
                    }
                    else if (currencySymbol == "DKK")
                    {
                        retVal += " ΟΡΕ";
                    }
                    else if (currencySymbol == "ILS")
                    {
                        retVal += " ΑΓΚΟΡΟΤ";
                    }
                    else if (currencySymbol == "RON")
                    {
                        retVal += " ΜΠΑΝΙ";
                    }
                    else if (currencySymbol == "CHF")
                    {
                        retVal += " ΣΕΝΤΙΜΣ";
                    }
                    else if (currencySymbol == "TRY")
                    {
                        retVal += " ΚΟΥΡΟΥΣ";
                    }
                    else if (currencySymbol == "AED")
                    {
                        retVal += " ΦΙΛΣ";
                    }
                    else if (currencySymbol == "RUB")
                    {
                        if (Math.Abs(fracPart) == 1)
                            retVal += " ΚΑΠΙΚΙ";
                        else
                            retVal += " ΚΑΠΙΚΙΑ";
                    }
                }

                return retVal;
            }
            catch (Exception e)
            {
                string msg = e.Message;
            }

            return "";
        }
        #endregion
    }
}
