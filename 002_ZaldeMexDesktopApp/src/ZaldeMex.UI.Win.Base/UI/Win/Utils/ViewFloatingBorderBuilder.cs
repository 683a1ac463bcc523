/*
 * Computes snapping and resizing for floating forms by modelling each rectangle's four sides as
 * edge records (angolo), each tagged with the side it is, and each corner as a pair of probe
 * records (ViewFloatingBorderBuilder). Utility turns a form's Bounds into those records. TryResize
 * and DistanzaAggancio then compare a probe or an edge with an edge of another form and return a
 * signed pixel offset, or int.MinValue when the pair does not line up. Utility's rectangle methods
 * apply such an offset, or an edge's coordinate, to a Rectangle, either moving one side or
 * shifting the whole rectangle.
 */
using DevExpress.XtraEditors;
using System.Collections.Generic;
using System.Drawing;

namespace ZaldeMex.UI.Win.Utils
{
    /// <summary>
    /// A probe anchored at one corner of a rectangle; it matches edges of other forms that share
    /// that corner's coordinate on one axis and measures the gap on the other axis.
    /// </summary>
    internal class ViewFloatingBorderBuilder
    {
        /// <summary>
        /// Compared by reference with the candidate edge's form so that a form never matches its
        /// own edges.
        /// </summary>
        public XtraForm form;
        public Point origin;
        /// <summary>
        /// Only edges whose modLine is the same value are considered; it also decides which axis is
        /// compared and which is measured.
        /// </summary>
        public keDirezioneTrascinamento modLine;
        /// <summary>
        /// Selects whether the candidate edge's puntoA or puntoB is tested against origin.
        /// </summary>
        public keColonnaCoordinate scorr;
        /// <summary>
        /// Sign applied to the measured gap, +1 or -1 in the builders made by
        /// SnapToRectangleBorders.
        /// </summary>
        public int scala;

        public ViewFloatingBorderBuilder()
        {
        }

        #region eventuale ridisegno
        /// <summary>
        /// Returns int.MinValue as a "no match" value for a null edge, an edge of the same form
        /// (two null forms also count as the same) or a different modLine. For the vertical sides
        /// (DownBx, TopDx) the chosen endpoint's Y must equal origin.Y and the result is scala
        /// times the X difference; for horizontal sides the roles of X and Y swap. Example: origin
        /// (100,50), DownBx, PuntoB, scala 1, edge puntoB (120,50): the Y values match, so the
        /// result is 1*(120-100)=20.
        /// </summary>
        public int TryResize(angolo a)
        {
            if (a == null)
                return int.MinValue;

            if ((object)form == a.form)
                return int.MinValue;

            if (a.modLine != modLine)
                return int.MinValue;

            var prova = scorr == keColonnaCoordinate.PuntoA ? a.puntoA : a.puntoB;

            var filtroInverso = ((modLine == keDirezioneTrascinamento.DownBx) || (modLine == keDirezioneTrascinamento.TopDx));
            var linearCoord = filtroInverso ? prova.Y : prova.X;
            var curCoord = filtroInverso ? origin.Y : origin.X;
            if (linearCoord != curCoord)
                return int.MinValue;

            linearCoord = filtroInverso ? prova.X : prova.Y;
            curCoord = filtroInverso ? origin.X : origin.Y;
            return scala * (linearCoord - curCoord);
        }
        #endregion

        /// <summary>
        /// As produced by SnapToRectangle: DownBx tags the left side, TopBx the top, TopDx the
        /// right and DownDx the bottom.
        /// </summary>
        public enum keDirezioneTrascinamento
        {
            TopBx = 0,
            TopDx = 1,
            DownDx = 2,
            DownBx = 3
        }

        public enum keColonnaCoordinate
        {
            PuntoA = 0,
            PuntoB = 1
        }
    }

    /// <summary>
    /// One side of a rectangle: puntoA is its top or left end, puntoB its bottom or right end, and
    /// modLine names the side.
    /// </summary>
    internal class angolo
    {
        public XtraForm form;
        public Point puntoA;
        public Point puntoB;
        public ViewFloatingBorderBuilder.keDirezioneTrascinamento modLine;

        /// <summary>
        /// Produces an unowned copy facing the opposite side (left/right or top/bottom swap) with
        /// the same points. Because form is null, comparing it with another null-form edge yields
        /// int.MinValue.
        /// </summary>
        public angolo Ruota()
        {
            return new angolo() { modLine = Utility.RuotaSegnocardinale(modLine), puntoB = puntoB, puntoA = puntoA, form = null };
        }

        /// <summary>
        /// Only a right side (TopDx) against another form's left side (DownBx) whose vertical spans
        /// strictly overlap gives a value: the X of that left side minus this X. Example: right
        /// side at x=300 spanning y 0..200 and left side at x=310 spanning y 100..400 give 0&lt;400
        /// and 200&gt;100, so the result is 10. Spans that merely touch, and every other pairing,
        /// give int.MinValue.
        /// </summary>
        public int DistanzaAggancio(angolo a)
        {
            if (a == null)
                return int.MinValue;

            if ((object)form == a.form)
                return int.MinValue;

            if (modLine == ViewFloatingBorderBuilder.keDirezioneTrascinamento.TopDx
                && a.modLine == ViewFloatingBorderBuilder.keDirezioneTrascinamento.DownBx
                && puntoA.Y < a.puntoB.Y
                && puntoB.Y > a.puntoA.Y)
                return a.puntoA.X - puntoA.X;

            return int.MinValue;
        }
    }

    internal class Utility
    {
        #region card
        /// <summary>
        /// Moves the single side named by scorr outward by diff while the opposite side stays put;
        /// a negative diff moves it inward. Left and top change both position and size, right and
        /// bottom change only size. Rectangle is a struct, so the caller's value is not modified.
        /// </summary>
        public static Rectangle ResizeRectangle(Rectangle r, ViewFloatingBorderBuilder.keDirezioneTrascinamento scorr, int diff)
        {
            switch (scorr)
            {
                case ViewFloatingBorderBuilder.keDirezioneTrascinamento.DownBx:
                    r.X -= diff;
                    r.Width += diff;
                    break;
                case ViewFloatingBorderBuilder.keDirezioneTrascinamento.TopDx:
                    r.Width += diff;
                    break;
                case ViewFloatingBorderBuilder.keDirezioneTrascinamento.TopBx:
                    r.Y -= diff;
                    r.Height += diff;
                    break;
                case ViewFloatingBorderBuilder.keDirezioneTrascinamento.DownDx:
                    r.Height += diff;
                    break;
            }

            return r;
        }

        /// <summary>
        /// Shifts the whole rectangle by diff toward the named side without changing its size.
        /// </summary>
        public static Rectangle TranslateRectangle(Rectangle r, ViewFloatingBorderBuilder.keDirezioneTrascinamento scorr, int diff)
        {
            switch (scorr)
            {
                case ViewFloatingBorderBuilder.keDirezioneTrascinamento.DownBx:
                    r.X -= diff;
                    break;
                case ViewFloatingBorderBuilder.keDirezioneTrascinamento.TopDx:
                    r.X += diff;
                    break;
                case ViewFloatingBorderBuilder.keDirezioneTrascinamento.TopBx:
                    r.Y -= diff;
                    break;
                case ViewFloatingBorderBuilder.keDirezioneTrascinamento.DownDx:
                    r.Y += diff;
                    break;
            }

            return r;
        }

        /// <summary>
        /// Places the named side of r at the matching coordinate of a.puntoA; puntoB is not used.
        /// Right and Bottom are read before any change so that moving the left or top side keeps
        /// the opposite side fixed. Example: r = (10,0,100,50) with a left side at X 30 gives X 30,
        /// Width 80.
        /// </summary>
        public static Rectangle UpdateRectangle(Rectangle r, angolo a)
        {
            int x2 = r.Right;
            int y2 = r.Bottom;
            switch (a.modLine)
            {
                case ViewFloatingBorderBuilder.keDirezioneTrascinamento.DownBx:
                    r.X = a.puntoA.X;
                    r.Width = x2 - a.puntoA.X;
                    break;
                case ViewFloatingBorderBuilder.keDirezioneTrascinamento.TopDx:
                    r.Width = a.puntoA.X - r.Left;
                    break;
                case ViewFloatingBorderBuilder.keDirezioneTrascinamento.TopBx:
                    r.Y = a.puntoA.Y;
                    r.Height = y2 - a.puntoA.Y;
                    break;
                case ViewFloatingBorderBuilder.keDirezioneTrascinamento.DownDx:
                    r.Height = a.puntoA.Y - r.Top;
                    break;
            }

            return r;
        }

        /// <summary>
        /// Moves r without resizing so that its named side lands on a.puntoA; a value outside the
        /// four enum members leaves r unchanged.
        /// </summary>
        public static Rectangle TranslateRectangle(Rectangle r, angolo a)
        {
            switch (a.modLine)
            {
                case ViewFloatingBorderBuilder.keDirezioneTrascinamento.DownBx:
                    r.X = a.puntoA.X;
                    break;
                case ViewFloatingBorderBuilder.keDirezioneTrascinamento.TopDx:
                    r.X = a.puntoA.X - r.Width;
                    break;
                case ViewFloatingBorderBuilder.keDirezioneTrascinamento.TopBx:
                    r.Y = a.puntoA.Y;
                    break;
                case ViewFloatingBorderBuilder.keDirezioneTrascinamento.DownDx:
                    r.Y = a.puntoA.Y - r.Height;
                    break;
            }

            return r;
        }

        /// <summary>
        /// Four edges of the form's Bounds, each tagged with the form so later comparisons can skip
        /// them.
        /// </summary>
        public static List<angolo> SnapToForm(XtraForm frm)
        {
            var ret = SnapToRectangle(frm.Bounds);
            ret.ForEach(t => t.form = frm);
            return ret;
        }

        /// <summary>
        /// Edges come in the order left, top, right, bottom, each running from top or left to
        /// bottom or right; form is left null.
        /// </summary>
        public static List<angolo> SnapToRectangle(Rectangle r)
        {
            return new List<angolo>()
            {
                new angolo() { puntoA = new Point(r.Left, r.Top), puntoB = new Point(r.Left, r.Bottom), modLine = ViewFloatingBorderBuilder.keDirezioneTrascinamento.DownBx},
                new angolo() { puntoA = new Point(r.Left, r.Top), puntoB = new Point(r.Right, r.Top), modLine = ViewFloatingBorderBuilder.keDirezioneTrascinamento.TopBx },
                new angolo() { puntoA = new Point(r.Right, r.Top), puntoB = new Point(r.Right, r.Bottom), modLine = ViewFloatingBorderBuilder.keDirezioneTrascinamento.TopDx },
                new angolo() { puntoA = new Point(r.Left, r.Bottom), puntoB = new Point(r.Right, r.Bottom), modLine = ViewFloatingBorderBuilder.keDirezioneTrascinamento.DownDx }
            };
        }
        #endregion

        #region border

        /// <summary>
        /// Maps each side to the opposite one; any value outside the enum becomes TopDx.
        /// </summary>
        public static ViewFloatingBorderBuilder.keDirezioneTrascinamento RuotaSegnocardinale(ViewFloatingBorderBuilder.keDirezioneTrascinamento valore)
        {
            switch (valore)
            {
                case ViewFloatingBorderBuilder.keDirezioneTrascinamento.TopBx:
                    return ViewFloatingBorderBuilder.keDirezioneTrascinamento.DownDx;

                case ViewFloatingBorderBuilder.keDirezioneTrascinamento.TopDx:
                    return ViewFloatingBorderBuilder.keDirezioneTrascinamento.DownBx;

                case ViewFloatingBorderBuilder.keDirezioneTrascinamento.DownBx:
                    return ViewFloatingBorderBuilder.keDirezioneTrascinamento.TopDx;

                case ViewFloatingBorderBuilder.keDirezioneTrascinamento.DownDx:
                    return ViewFloatingBorderBuilder.keDirezioneTrascinamento.TopBx;
                default:
                    return ViewFloatingBorderBuilder.keDirezioneTrascinamento.TopDx;
            }
        }

        /// <summary>
        /// Corner probes for the form's Bounds, each tagged with the form.
        /// </summary>
        public static List<ViewFloatingBorderBuilder> SnapToBorders(XtraForm frm)
        {
            var ret = SnapToRectangleBorders(frm.Bounds);
            ret.ForEach(t => t.form = frm);
            return ret;
        }

        /// <summary>
        /// Eight probes, two per corner in the order top-left, top-right, bottom-left,
        /// bottom-right. Example: the bottom-right DownDx probe tests an edge's puntoA (its left
        /// end) against the right X and returns the negated Y difference from the bottom.
        /// </summary>
        public static List<ViewFloatingBorderBuilder> SnapToRectangleBorders(Rectangle r)
        {
            return new List<ViewFloatingBorderBuilder>()
            {
                new ViewFloatingBorderBuilder() { origin = new Point(r.Left, r.Top), modLine = ViewFloatingBorderBuilder.keDirezioneTrascinamento.DownBx, scorr = ViewFloatingBorderBuilder.keColonnaCoordinate.PuntoB, scala = 1 },
                new ViewFloatingBorderBuilder() { origin = new Point(r.Left, r.Top), modLine = ViewFloatingBorderBuilder.keDirezioneTrascinamento.TopBx, scorr = ViewFloatingBorderBuilder.keColonnaCoordinate.PuntoB, scala = 1 },
                new ViewFloatingBorderBuilder() { origin = new Point(r.Right, r.Top), modLine = ViewFloatingBorderBuilder.keDirezioneTrascinamento.TopDx, scorr = ViewFloatingBorderBuilder.keColonnaCoordinate.PuntoB, scala = -1 },
                new ViewFloatingBorderBuilder() { origin = new Point(r.Right, r.Top), modLine = ViewFloatingBorderBuilder.keDirezioneTrascinamento.TopBx, scorr = ViewFloatingBorderBuilder.keColonnaCoordinate.PuntoA, scala = 1 },

                new ViewFloatingBorderBuilder() { origin = new Point(r.Left, r.Bottom), modLine = ViewFloatingBorderBuilder.keDirezioneTrascinamento.DownBx, scorr = ViewFloatingBorderBuilder.keColonnaCoordinate.PuntoA, scala = 1 },
                new ViewFloatingBorderBuilder() { origin = new Point(r.Left, r.Bottom), modLine = ViewFloatingBorderBuilder.keDirezioneTrascinamento.DownDx, scorr = ViewFloatingBorderBuilder.keColonnaCoordinate.PuntoB, scala = -1 },
                new ViewFloatingBorderBuilder() { origin = new Point(r.Right, r.Bottom), modLine = ViewFloatingBorderBuilder.keDirezioneTrascinamento.TopDx, scorr = ViewFloatingBorderBuilder.keColonnaCoordinate.PuntoA, scala = -1 },
                new ViewFloatingBorderBuilder() { origin = new Point(r.Right, r.Bottom), modLine = ViewFloatingBorderBuilder.keDirezioneTrascinamento.DownDx, scorr = ViewFloatingBorderBuilder.keColonnaCoordinate.PuntoA, scala = -1 }
            };
        }
        #endregion
    }

    /// <summary>
    /// Edge-based rectangle whose fields hold the four side coordinates, converted to and from
    /// Rectangle, which stores width and height.
    /// </summary>
    internal struct RECT
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;

        public override string ToString()
        {
            return string.Format("{0} {1} {2} {3}", Left, Top, Right, Bottom);
        }

        public Rectangle ToRectangle()
        {
            // Width and height are derived as Right-Left and Bottom-Top, so FromRectangle followed
            // by ToRectangle gives back the same rectangle.
            return new Rectangle(Left, Top, Right - Left, Bottom - Top);
        }

        public static RECT FromRectangle(Rectangle r)
        {
            return new RECT() { Left = r.Left, Top = r.Top, Right = r.Right, Bottom = r.Bottom };
        }
    }
}
