/*
 * Describes one user-defined pivot field: a caption, an expression, the pivot area and position it
 * goes into, and display settings for width, number flag, decimals and summary type. The display
 * settings are nullable, so an unset value can be told apart from a set one. The constructor fills
 * them with 150, 1, 2 and the Default summary type. OnDeserialization applies the same four
 * defaults to any of them that come back null, because binary deserialization does not run the
 * constructor. Caption, Expression, PivotArea and PivotAreaIndex get no default in either place.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Windows;

using Fenvovia.Libs.Base.DataCollector;

namespace Fenvovia.Libs.Base.Reports
{
    /// <summary>
    /// Implementing IDeserializationCallback makes the formatter call OnDeserialization once the
    /// whole object graph has been rebuilt.
    /// </summary>
    [Serializable()]
    public class poPivotUserField : IDeserializationCallback
    {
        private string mCaption;
        private string mExpression;
        private poPivotAreaTypeEnum mPivotArea;
        /// <summary>
        /// Nullable and never defaulted, so null remains a possible value for the position within
        /// the pivot area.
        /// </summary>
        private int? mPivotAreaIndex;
        /// <summary>
        /// Width, IsNumber, Decimals and SummaryDisplayType are the four settings that both the
        /// constructor and the deserialization callback default, so a changed default must be made
        /// in both places to keep them in step.
        /// </summary>
        private int? mWidth;
        private short? mIsNumber;
        private short? mDecimals;
        private poPivotUserFieldSummaryType? mSummaryDisplayType;

        /*==========================================================================================================================================*/
        /*                                                                                                                                          */
        /*                                                                                                                                          */
        /* P R O P E R T I E S                                                                                                                      */
        /*                                                                                                                                          */
        /*                                                                                                                                          */
        /*==========================================================================================================================================*/

        public string Caption
        {
            get
            {
                return (mCaption);
            }
            set
            {
                mCaption = value;
            }
        }

        public string Expression
        {
            get
            {
                return (mExpression);
            }
            set
            {
                mExpression = value;
            }
        }

        public poPivotAreaTypeEnum PivotArea
        {
            get
            {
                return (mPivotArea);
            }
            set
            {
                mPivotArea = value;
            }
        }

        public int? PivotAreaIndex
        {
            get
            {
                return (mPivotAreaIndex);
            }
            set
            {
                mPivotAreaIndex = value;
            }
        }

        public int? Width
        {
            get
            {
                return (mWidth);
            }
            set
            {
                mWidth = value;
            }
        }

        public short? IsNumber
        {
            get
            {
                return (mIsNumber);
            }
            set
            {
                mIsNumber = value;
            }
        }

        public short? Decimals
        {
            get
            {
                return (mDecimals);
            }
            set
            {
                mDecimals = value;
            }
        }

        public poPivotUserFieldSummaryType? SummaryDisplayType
        {
            get
            {
                return (mSummaryDisplayType);
            }
            set
            {
                mSummaryDisplayType = value;
            }
        }

        /*==========================================================================================================================================*/
        /*                                                                                                                                          */
        /*                                                                                                                                          */
        /* M E T H O D S                                                                                                                            */
        /*                                                                                                                                          */
        /*                                                                                                                                          */
        /*==========================================================================================================================================*/

        public poPivotUserField()
        {
            // These are the same four values as in the callback below: a new field is 150 wide,
            // has IsNumber 1, 2 decimals and the Default summary type.
            Width = 150;
            IsNumber = 1;
            Decimals = 2;
            SummaryDisplayType = poPivotUserFieldSummaryType.Default;
        }

        /// <summary>
        /// This is an explicit implementation, reachable only through the IDeserializationCallback
        /// interface. Each check replaces only a null, so a stored Decimals of 0 is kept while a
        /// stored null becomes 2. A value deliberately set to null before serialization is
        /// therefore replaced by its default on the way back.
        /// </summary>
        void IDeserializationCallback.OnDeserialization(object sender)
        {
            if (Width.HasValue == false)
            {
                Width = 150;
            }
            if (IsNumber.HasValue == false)
            {
                IsNumber = 1;
            }
            if (Decimals.HasValue == false)
            {
                Decimals = 2;
            }
            if (SummaryDisplayType.HasValue == false)
            {
                SummaryDisplayType = poPivotUserFieldSummaryType.Default;
            }
        }
    }
}
