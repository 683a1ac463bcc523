/*
 * Holds four short-valued switches for pivot totals: column totals, column grand totals, row
 * totals and row grand totals. Each is a plain field behind a get/set property with no checks, so
 * any short value is stored and read back as given. The parameterless constructor sets all four to
 * 1, which is the starting state of a new object; a binary formatter restores the stored field
 * values without running that constructor.
 */
using System;
using System.Xml.Serialization;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Windows;

namespace Fenvovia.Libs.Base.Reports
{
    /// <summary>
    /// Marked serializable, so the four short fields below are written and read as the object's
    /// whole state.
    /// </summary>
    [Serializable()]
    public class poPivotOptions
    {
        /// <summary>
        /// The backing fields are shorts rather than bools; the code only ever assigns 1, and the
        /// properties pass any other value through unchanged.
        /// </summary>
        private short mColumnTotals;
        private short mColumnGrandTotals;
        private short mRowTotals;
        private short mRowGrandTotals;

        /*==========================================================================================================================================*/
        /*                                                                                                                                          */
        /*                                                                                                                                          */
        /* P R O P E R T I E S                                                                                                                      */
        /*                                                                                                                                          */
        /*                                                                                                                                          */
        /*==========================================================================================================================================*/
        public short ColumnTotals
        {
            get
            {
                return (mColumnTotals);
            }
            set
            {
                mColumnTotals = value;
            }
        }

        public short ColumnGrandTotals
        {
            get
            {
                return (mColumnGrandTotals);
            }
            set
            {
                mColumnGrandTotals = value;
            }
        }

        public short RowTotals
        {
            get
            {
                return (mRowTotals);
            }
            set
            {
                mRowTotals = value;
            }
        }


        public short RowGrandTotals
        {
            get
            {
                return (mRowGrandTotals);
            }
            set
            {
                mRowGrandTotals = value;
            }
        }

        /*==========================================================================================================================================*/
        /*                                                                                                                                          */
        /*                                                                                                                                          */
        /* M E T H O D S                                                                                                                            */
        /*                                                                                                                                          */
        /*                                                                                                                                          */
        /*==========================================================================================================================================*/

        public poPivotOptions()
        {
            // All four start at 1, so a freshly built instance has every total switch set, and
            // callers change only the ones they want to differ.
            ColumnTotals = 1;
            ColumnGrandTotals = 1;
            RowTotals = 1;
            RowGrandTotals = 1;
        }

    }
}
