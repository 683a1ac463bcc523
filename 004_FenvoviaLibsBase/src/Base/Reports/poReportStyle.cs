/*
 * Defines the visual style of a report part, plus a table row that stores named styles as bytes.
 * poReportStyle keeps its font as the byte array of a binary-serialized Font. It rebuilds the Font
 * object on first read and caches it in a non-serialized field, which the FontData setter clears.
 * Colors, indent and per-side border colors and widths are plain properties. CreateSimpleStyle
 * builds a style locally, while GetDefaultStyle fetches one for a StyleKind through the
 * application context, choosing the call by IsServer. poReportStyleTableItem carries an ID, name,
 * system flag, optional kind and the style bytes, and can produce a renamed copy that shares those
 * bytes.
 */
using System;
using System.IO;
using System.Drawing;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Linq;
using Fenvovia.Libs.GlobalResources;
using Fenvovia.Libs.Base.Interfaces;


namespace Fenvovia.Libs.Base.Reports
{
    /*==============================================================================================================================================*/
    /*                                                                                                                                              */
    /*                                                                                                                                              */
    /* R E P O R T   S T Y L E                                                                                                                      */
    /*                                                                                                                                              */
    /*                                                                                                                                              */
    /*==============================================================================================================================================*/

    [Serializable]
    public class poReportStyle
    {
        /// <summary>
        /// The Indent value that CreateSimpleStyle assigns.
        /// </summary>
        public const int DefaultDetailIndent = 15;

        /// <summary>
        /// The section a style is requested for; GetDefaultStyle passes it unchanged as the only
        /// argument of its call.
        /// </summary>
        public enum StyleKind
        {
            Header,
            Footer,
            Band,
            BandHeader,
            BandFooter,
            Group,
            Band_LineBottom
        }

        /// <summary>
        /// A flags enum, so sides combine bitwise: Top | Bottom is 4 + 8 = 12, and All is 1 + 2 + 4
        /// + 8 = 15. Test for a side with HasFlag or a mask rather than with equality.
        /// </summary>
        [Flags()]
        public enum BorderLines
        {
            None = 0,
            Left = 1,
            Right = 2,
            Top = 4,
            Bottom = 8,
            All = (int)Left + (int)Right + (int)Top + (int)Bottom
        }

        /// <summary>
        /// The serialized form of the font; this array is the only font state that survives
        /// serialization of the style.
        /// </summary>
        private byte[] mFontData;
        /// <summary>
        /// Cache of the Font rebuilt from mFontData. Because it is NonSerialized, it is null after
        /// the style is deserialized, and the Font getter rebuilds it on first read.
        /// </summary>
        [NonSerialized]
        private Font mRtfFont;

        private int mIndent;
        private Color mBackColor;
        private Color mEvenBackColor;
        private Color mForeColor;

        /// <summary>
        /// Selects which sides get a border. The four color and width pairs below are stored per
        /// side and keep their values even for sides not set in this mask.
        /// </summary>
        private BorderLines mLines;
        private Color mTopLineColor;
        private Color mLeftLineColor;
        private Color mRightLineColor;
        private Color mBottomLineColor;
        private float mTopLineWidth;
        private float mLeftLineWidth;
        private float mRightLineWidth;
        private float mBottomLineWidth;

        /*==========================================================================================================================================*/
        /*                                                                                                                                          */
        /*                                                                                                                                          */
        /* P R O P E R T I E S                                                                                                                      */
        /*                                                                                                                                          */
        /*                                                                                                                                          */
        /*==========================================================================================================================================*/

        public byte[] FontData
        {
            get
            {
                return (mFontData);
            }
            set
            {
                mFontData = value;
                // Clearing the cache keeps Font in step with FontData; without it the getter would
                // keep returning the font built from the old bytes.
                mRtfFont = null;
            }
        }

        public Font Font
        {
            // Returns the cached font if present; otherwise it deserializes mFontData once and
            // caches the result. With null FontData it returns null and checks again on every
            // read.
            get
            {
                if (mRtfFont != null)
                {
                    return (mRtfFont);
                }

                if (mFontData != null)
                {
                    BinaryFormatter oDeserializer = new BinaryFormatter();
                    // The binder limits which type names the formatter may bind while reading the
                    // bytes. Any other type in the stream makes Deserialize throw
                    // SerializationException, which leaves this getter with the cache still null.
                    oDeserializer.Binder = new poFontBinder();

                    using (MemoryStream oStream = new MemoryStream(mFontData))
                    {
                        oStream.Position = 0;
                        mRtfFont = (Font)oDeserializer.Deserialize(oStream);
                    }
                }

                return (mRtfFont);
            }
        }

        /// <summary>
        /// Maps each type name in the font stream to a type while ignoring the assembly name; only
        /// Font, FontStyle and GraphicsUnit, matched by full name, are accepted.
        /// </summary>
        private sealed class poFontBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                if (typeName == typeof(Font).FullName) return (typeof(Font));
                if (typeName == typeof(FontStyle).FullName) return (typeof(FontStyle));
                if (typeName == typeof(GraphicsUnit).FullName) return (typeof(GraphicsUnit));
                // Any other type name, for example from bytes that were not produced by
                // serializing a Font, ends deserialization with this exception.
                throw new SerializationException("Unexpected type in font data: " + typeName);
            }
        }

        public int Indent
        {
            get
            {
                return (mIndent);
            }
            set
            {
                mIndent = value;
            }
        }

        public Color BackColor
        {
            get
            {
                return (mBackColor);
            }
            set
            {
                mBackColor = value;
            }
        }

        /// <summary>
        /// A second background color; CreateSimpleStyle derives it from BackColor with a brightness
        /// change of -20.
        /// </summary>
        public Color EvenBackColor
        {
            get
            {
                return (mEvenBackColor);
            }
            set
            {
                mEvenBackColor = value;
            }
        }

        public Color ForeColor
        {
            get
            {
                return (mForeColor);
            }
            set
            {
                mForeColor = value;
            }
        }

        public BorderLines Lines
        {
            get
            {
                return (mLines);
            }
            set
            {
                mLines = value;
            }
        }

        public Color TopLineColor
        {
            get
            {
                return (mTopLineColor);
            }
            set
            {
                mTopLineColor = value;
            }
        }

        public Color LeftLineColor
        {
            get
            {
                return (mLeftLineColor);
            }
            set
            {
                mLeftLineColor = value;
            }
        }

        public Color RightLineColor
        {
            get
            {
                return (mRightLineColor);
            }
            set
            {
                mRightLineColor = value;
            }
        }

        public Color BottomLineColor
        {
            get
            {
                return (mBottomLineColor);
            }
            set
            {
                mBottomLineColor = value;
            }
        }

        public float TopLineWidth
        {
            get
            {
                return (mTopLineWidth);
            }
            set
            {
                mTopLineWidth = value;
            }
        }

        public float LeftLineWidth
        {
            get
            {
                return (mLeftLineWidth);
            }
            set
            {
                mLeftLineWidth = value;
            }
        }

        public float RightLineWidth
        {
            get
            {
                return (mRightLineWidth);
            }
            set
            {
                mRightLineWidth = value;
            }
        }

        public float BottomLineWidth
        {
            get
            {
                return (mBottomLineWidth);
            }
            set
            {
                mBottomLineWidth = value;
            }
        }


        /*==========================================================================================================================================*/
        /*                                                                                                                                          */
        /*                                                                                                                                          */
        /* M E T H O D S                                                                                                                            */
        /*                                                                                                                                          */
        /*                                                                                                                                          */
        /*==========================================================================================================================================*/


        public static poReportStyle GetDefaultStyle(IpoAppContext appContext, StyleKind kind)
        {
            // A null appContext throws NullReferenceException here. When IsServer is true the
            // style comes from CallObjectMethod, otherwise from CallObjectProxyMethod. Both
            // receive the same three name strings and the kind as a one-element argument array,
            // and their result is returned unchanged.
            if (appContext.IsServer == true)
            {
                return (appContext.CallObjectMethod<poReportStyle>("Fenvovia", "Generic", "GetReportStyleByKind", new object[] { kind }));
            }

            return (appContext.CallObjectProxyMethod<poReportStyle>("Fenvovia", "Generic", "GetReportStyleByKind", new object[] { kind }));
        }

        /// <summary>
        /// Builds a style without the application context: an 8-point regular Tahoma font stored as
        /// serialized bytes, the default indent, transparent back and line colors, black text, no
        /// border sides and zero line widths.
        /// </summary>
        public static poReportStyle CreateSimpleStyle()
        {
            poReportStyle oResult = new poReportStyle();

            using (MemoryStream oStream = new MemoryStream())
            {
                BinaryFormatter oSerializer = new BinaryFormatter();
                Font font = new Font("Tahoma", 8, FontStyle.Regular);

                oSerializer.Serialize(oStream, font);
                // Assigning through FontData also clears the cached font, so the first Font read
                // deserializes exactly these bytes.
                oResult.FontData = oStream.ToArray();
            }

            oResult.Indent = DefaultDetailIndent;
            oResult.BackColor = Color.Transparent;
            // EvenBackColor is computed from BackColor, so this line must come after BackColor is
            // set; reordering would derive it from the default Color value instead.
            oResult.EvenBackColor = poSys.ChangeColorBrightness(oResult.BackColor, -20);
            oResult.ForeColor = Color.Black;
            // No side flag is set, and each side's color and width below are set to transparent
            // and zero to match.
            oResult.Lines = BorderLines.None;

            oResult.TopLineColor = Color.Transparent;
            oResult.LeftLineColor = Color.Transparent;
            oResult.RightLineColor = Color.Transparent;
            oResult.BottomLineColor = Color.Transparent;

            oResult.TopLineWidth = 0;
            oResult.LeftLineWidth = 0;
            oResult.RightLineWidth = 0;
            oResult.BottomLineWidth = 0;

            return (oResult);
        }
    }

    /*==============================================================================================================================================*/
    /*                                                                                                                                              */
    /*                                                                                                                                              */
    /* R E P O R T   S T Y L E   T A B L E   I T E M                                                                                                */
    /*                                                                                                                                              */
    /*                                                                                                                                              */
    /*==============================================================================================================================================*/

    [Serializable()]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public class poReportStyleTableItem
    {
        /// <summary>
        /// The style itself is kept as raw bytes in mReportStyle; nothing in this class converts
        /// them to a poReportStyle.
        /// </summary>
        private string mID;
        private string mName;
        /// <summary>
        /// A short used as a flag: the constructor sets it to 0, and Locked picks its image by
        /// whether it equals 0.
        /// </summary>
        private short mIsSystem;
        private short? mKind;
        private byte[] mReportStyle;

        public string ID
        {
            get
            {
                return (mID);
            }
            set
            {
                mID = value;
            }
        }

        public string Name
        {
            get
            {
                return (mName);
            }
            set
            {
                mName = value;
            }
        }

        public short IsSystem
        {
            get
            {
                return (mIsSystem);
            }
            set
            {
                mIsSystem = value;
            }
        }

        public short? Kind
        {
            get
            {
                return (mKind);
            }
            set
            {
                mKind = value;
            }
        }

        public byte[] ReportStyle
        {
            get
            {
                return (mReportStyle);
            }
            set
            {
                mReportStyle = value;
            }
        }

        /// <summary>
        /// A read-only image chosen from IsSystem: 0 gives the ReportStyles Locked_1616 image, and
        /// any other value gives the Base poLocked_16 image.
        /// </summary>
        public Image Locked
        {
            get
            {
                if (IsSystem == 0)
                {
                    return ((Image)(Images.ReportStyles.Locked_1616.GetImage()));
                }
                return ((Image)(Images.Base.poLocked_16.GetImage()));
            }
        }

        public poReportStyleTableItem()
        {
            // Every new item, including each copy, gets a new ID from poSys.SequentialGuid and
            // starts with IsSystem 0.
            ID = poSys.SequentialGuid();
            IsSystem = 0;
        }

        public poReportStyleTableItem Copy()
        {
            poReportStyleTableItem result = new poReportStyleTableItem();

            // The copy takes Name with "1" appended ("Standard" becomes "Standard1", and a null
            // Name gives "1"), the same Kind, and the same ReportStyle array reference. A change
            // to the bytes of one item's array therefore shows in the other. ID and IsSystem come
            // from the constructor, so a copy of a system item is not a system item.
            result.Name = this.Name + "1";
            result.Kind = this.Kind;
            result.ReportStyle = this.ReportStyle;

            return (result);
        }
    }
}
