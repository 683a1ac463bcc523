// Stand-in for MagnetWinForms (window-snapping helper, not served): a form moved near an edge of its screen's working
// area snaps to that edge; only the constructor part 002 uses.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MagnetWinForms
{
    public class MagnetWinForms
    {
        private const int SnapDistance = 15;
        private readonly Form form;
        private bool snapping;

        public MagnetWinForms(Form form)
        {
            this.form = form;
            form.Move += (s, e) => Snap();
        }

        private void Snap()
        {
            if (snapping || form.WindowState != FormWindowState.Normal) return;
            Rectangle area = Screen.FromControl(form).WorkingArea;
            Rectangle bounds = form.Bounds;
            int x = Near(bounds.Left, area.Left) ? area.Left : Near(bounds.Right, area.Right) ? area.Right - bounds.Width : bounds.Left;
            int y = Near(bounds.Top, area.Top) ? area.Top : Near(bounds.Bottom, area.Bottom) ? area.Bottom - bounds.Height : bounds.Top;
            if (x == bounds.Left && y == bounds.Top) return;
            snapping = true;
            form.Location = new Point(x, y);
            snapping = false;
        }

        private static bool Near(int a, int b)
        {
            return Math.Abs(a - b) <= SnapDistance;
        }
    }
}
