/*
 * Holds one menu entry: its caption label, its picture box, bitmaps for the normal, hover and
 * active looks, an active flag and a menu type; ECMenu flips the flag and swaps the shown image
 * and caption colour.
 */
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

// ReSharper disable once CheckNamespace
namespace ZaldeMex.DesktopApp.Forms
{
    public class ECMenuItem
    {
        // Deklaracja pól prywatnych.
        private bool _active;

        public Label Caption;
        public PictureBox Image;
        public Bitmap ImageNormal;
        public Bitmap ImageHover;
        public Bitmap ImageActive;
        private DXfMain.MenuType _name;

        /// <summary>
        /// ECMenu.SetActiveItem clears every active entry before setting the clicked one, so only
        /// one entry is active after that call.
        /// </summary>
        public bool Active
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _active = value;
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _active;
        }

        public DXfMain.MenuType Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _name = value;
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _name;
        }
    }
}
