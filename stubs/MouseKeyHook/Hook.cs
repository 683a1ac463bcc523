// Stand-in for Gma.System.MouseKeyHook (NuGet MouseKeyHook, not served): global mouse moves, seen by watching the cursor
// position on a UI-thread timer instead of a system hook; only the members part 002 uses.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Gma.System.MouseKeyHook
{
    public interface IKeyboardMouseEvents : IDisposable
    {
        event MouseEventHandler MouseMove;
    }

    public static class Hook
    {
        /// <summary>Mouse events from the whole desktop; call it on a UI thread.</summary>
        public static IKeyboardMouseEvents GlobalEvents()
        {
            return new CursorWatcher();
        }
    }

    internal sealed class CursorWatcher : IKeyboardMouseEvents
    {
        private readonly Timer timer = new Timer { Interval = 50 };
        private Point last = Cursor.Position;

        public CursorWatcher()
        {
            timer.Tick += (s, e) =>
            {
                Point position = Cursor.Position;
                if (position == last) return;
                last = position;
                MouseMove?.Invoke(this, new MouseEventArgs(Control.MouseButtons, 0, position.X, position.Y, 0));
            };
            timer.Start();
        }

        public event MouseEventHandler MouseMove;

        public void Dispose()
        {
            timer.Dispose();
        }
    }
}
