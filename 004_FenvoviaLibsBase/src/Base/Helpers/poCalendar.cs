using System;
using System.Linq;

namespace Fenvovia.Libs.Base.Helpers
{
    /// <summary>
    /// Berechnung der Terminkalender einzelner Ereignisse in der christlichen Tradition (und derer, die durch diese Tradition beeinflußt sind).
    /// </summary>
    public class poCalendar
    {
        public enum EasterType
	    {
            Unknown = 0,
		    JULIAN = 1,
		    ORTHODOX = 2,
		    WESTERN = 3
	    }

        private poCalendar()
	    {
	    }

        /// <summary>
        /// http://en.wikipedia.org/wiki/Computus
        /// Berechne das Osterdatum des angegebenen Jahres.
        /// </summary>
        /// <param name="year"></param>
        /// <param name="etype"></param>
        /// <returns></returns>
        public DateTime GetEasterDay(int year, EasterType etype)
	    {
            int day=0, month=0;
            int year2 = year, etype2 = (int)etype;

		    calculate(ref day, ref month, ref year2, ref etype2);

		   return getDate(year2, month, day);
        }

        private DateTime getDate(int year, int month, int day)
	    {
		    return new DateTime(year, month, day);
	    }

        //
	    // Berechne das Osterdatum des angegebenen Jahres
	    // JULIAN :   julianischer Kalender, julianische Osterformel
	    // ORTHODOX : westlicher Kalender, julianische Osterformel
	    // WESTERN :  westlicher Kalender, gregorianische Osterformel
	    //
	    private void calculate(ref int day, ref int month, ref int year, ref int etype)
	    {
		    day=0;
		    month=0;

		    // Check constraints on year, etype.
		    // etype: 1=Julian 2=Orthodox 3=Western
		    if (!isValidDate(year, etype))
			    return;

		    // calculate Easter date
		    dCalculateDifferentEaster(ref day, ref month, ref year, ref etype);
	    }

        private Boolean isValidDate(int iYear, int etype)
	    {
		    bool bValid = false;

		    if ((etype < 1) || (etype > 3))
			    return bValid;

		    if ((etype == 1) && (iYear < 326))
			    return bValid;

		    if (((etype == 2) || (etype == 3))
				    && ((iYear < 1583) || (iYear > 4099)))
			    return bValid;

		    // Valid year
		    bValid = true;
		    return bValid;
	    }

        //
	    //    Berechne Ostersonntagsdatum für julianisches, orthodoxes und westliches Jahr
	    //
	    //    JULIAN :   julianischer Kalender, julianische Osterformel
	    //    ORTHODOX : westlicher Kalender, julianische Osterformel (mit Verschiebung der Tage)
	    //    WESTERN :  westlicher Kalender, gregorianische Osterformel
	    //
	    private void dCalculateDifferentEaster(ref int day, ref int month, ref int year, ref int etype)
	    {
		    int n=0;
		    int dgd = 0, M=0, S=0, dap=0, ida=0, aeq=0, r=0;

		    day=0;
		    month=0;

		    n = year%19;

		    if ((etype==1) || (etype==2))
		    {
			    ida = (19 * n + 15) % 30;
			    aeq = (year + year/4 + ida) % 7;

			    //* In case of orthodox year, add shift to the gregorian calendar *
			    if (etype==2)
			    {
				    S = 10;
				    if (year>1600) S = S + year/100 - 16 - (year/100-16)/4;
			    }
		    }
		    else if (etype==3)
		    {
			    //* In case of western year, calculate with the gregorian formula *
			    dgd = year/100;
			    M = (dgd - dgd/4 - (8*dgd+13)/25 + 19*n + 15)%30; 
			    ida = M - (M/28)*(1- (M/28)*(29/(M+1))*((21-n)/11));  

			    aeq = (year +year/4 + ida + 2 - dgd + dgd/4) % 7;
		    }

		    // Days from 21 March to Easter Sunday
		    dap  = ida - aeq + S;

		    // Day of Easter Sunday
		    day =  1 + (dap + 27 + (dap+6)/40)%31;

		    // March or April ?
		    month = 3 + (dap + 26)/30; 
	    }
    }
}
