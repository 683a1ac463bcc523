using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

// ReSharper disable once CheckNamespace
namespace ZaldeMex.DesktopApp.Forms
{
    public class ECMenu
    {
        // Deklaracja pól prywatnych.
        private List<ECMenuItem> _items;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ECMenu()
        {
            // Utworzenie listy pozycji.
            _items = new List<ECMenuItem>();
        }

        /// <summary>
        /// Metoda dodająca pozycję menu.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddItem(ref Label Caption, ref PictureBox Image, Bitmap ImageNormal, Bitmap ImageHover,
            Bitmap ImageActive, DXfMain.MenuType Name)
        {
            // Utworzenie instancji obiektu.
            var menuItem = new ECMenuItem
            {
                Active = false,
                Caption = Caption,
                Image = Image,
                ImageNormal = ImageNormal,
                ImageHover = ImageHover,
                ImageActive = ImageActive,
                Name = Name
            };

            // Dodanie pozycji.
            _items.Add(menuItem);
        }

        /// <summary>
        /// Weryfikuje z czego został utworzony klikany obiekt i zwraca jego obiekt.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ECMenuItem GetItem(object Item)
        {
            if (Item is Label) return _items.Where(x => x.Caption == Item as Label).FirstOrDefault();
            if (Item is PictureBox) return _items.Where(x => x.Image == Item as PictureBox).FirstOrDefault();
            return null;
        }

        /// <summary>
        /// Ustawia klikany obiekt w menu jako aktywny.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetActiveItem(object Item)
        {
            // Wygaszwnie poprzedniej operacji.
            foreach (var item in _items.Where(x => x.Active).ToList())
            {
                // Wyłączenie pozycji menu.
                item.Active = false;

                // Przywrócenie koloru ikonki.
                item.Image.Image = item.ImageNormal;

                // Przywrócenie koloru czcionki.
                item.Caption.ForeColor = Color.FromArgb(189, 189, 190);
            }

            // Pobranie aktualnego obiektu.
            var currentItem = GetItem(Item);

            // Ustawienie pozycji jako aktywna.
            currentItem.Active = true;

            // Zmiana obrazka.
            currentItem.Image.Image = currentItem.ImageActive;

            // Zmiana koloru czcionki.
            currentItem.Caption.ForeColor = Color.FromArgb(225, 77, 67);
        }

        /// <summary>
        /// Pobiera nazwę aktywnej pozycji menu.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DXfMain.MenuType GetActiveItemName()
        {
            // Pobranie obiektu.
            foreach (var item in _items.Where(x => x.Active).ToList()) if (item.Active) return item.Name;

            // Zwrócenie pozycja domyślnej pozycji.
            return DXfMain.MenuType.Sync;
        }
    }
}
