/*
 * Holds one report argument's key together with three placement settings: where it prints and its
 * vertical and horizontal alignment. All four are plain fields behind get/set properties that
 * accept any value, including a null key. The constructor sets printing on every page, bottom
 * vertical alignment and right horizontal alignment, and leaves ArgumentKey null until a caller
 * assigns it. Since the class is only serializable, a binary formatter restores the stored fields
 * and does not rerun those defaults.
 */
using System;

namespace Fenvovia.Libs.Base.Reports
{
    /*==============================================================================================================================================*/
    /*                                                                                                                                              */
    /*                                                                                                                                              */
    /* R E P O R T   A P P L   A R G U M E N T                                                                                                      */
    /*                                                                                                                                              */
    /*                                                                                                                                              */
    /*==============================================================================================================================================*/

    [Serializable()]
    public class poReportApplArgument
    {
        /// <summary>
        /// Null after construction; nothing in this class checks that it is set or distinct from
        /// other arguments' keys.
        /// </summary>
        private string mArgumentKey;
        /// <summary>
        /// The three enum fields hold the placement, and they get their starting values in the
        /// constructor rather than at declaration.
        /// </summary>
        private poReportObjectPrintOn mPrintOn;
        private poReportObjectVAllignment mVerticalAllignment;
        private poReportObjectHAllignment mHorizontalAllignment;

        /*==========================================================================================================================================*/
        /*                                                                                                                                          */
        /*                                                                                                                                          */
        /* D E C L A R A T I O N S                                                                                                                  */
        /*                                                                                                                                          */
        /*                                                                                                                                          */
        /*==========================================================================================================================================*/
        public string ArgumentKey
        {
            get
            {
                return (mArgumentKey);
            }
            set
            {
                mArgumentKey = value;
            }
        }

        public poReportObjectPrintOn PrintOn
        {
            get
            {
                return (mPrintOn);
            }
            set
            {
                mPrintOn = value;
            }
        }

        public poReportObjectVAllignment VerticalAllignment
        {
            get
            {
                return (mVerticalAllignment);
            }
            set
            {
                mVerticalAllignment = value;
            }
        }

        public poReportObjectHAllignment HorizontalAllignment
        {
            get
            {
                return (mHorizontalAllignment);
            }
            set
            {
                mHorizontalAllignment = value;
            }
        }

        public poReportApplArgument()
        {
            // The defaults are print on every page, bottom vertical alignment and right horizontal
            // alignment. Callers change only the settings that should differ.
            PrintOn = poReportObjectPrintOn.EveryPage;
            VerticalAllignment = poReportObjectVAllignment.Bottom;
            HorizontalAllignment = poReportObjectHAllignment.Right;
        }
    }
}
