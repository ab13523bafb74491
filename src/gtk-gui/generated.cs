// This file is the GUI designer's support file for the classes in gtk-gui/.
namespace Stetic
{
	internal class Gui
	{
		private static bool initialized;

		internal static void Initialize(Gtk.Widget iconRenderer)
		{
			// Only records that initialisation ran; later calls do nothing.
			if ((Stetic.Gui.initialized == false)) {
				Stetic.Gui.initialized = true;
			}
		}
	}

	internal class IconLoader
	{
		/// <summary>
		/// Loads the stock or theme icon of the given name, or a blank pixbuf when there is none.
		/// </summary>
		public static Gdk.Pixbuf LoadIcon(Gtk.Widget widget, string name, Gtk.IconSize size)
		{
			Gdk.Pixbuf pixIcon = widget.RenderIcon(name, size, null);
			if ((pixIcon == null)) {
				int intWidth;
				int intHeight;
				// Converts the enum size into pixels; the theme lookup uses only the width.
				global::Gtk.Icon.SizeLookup(size, out intWidth, out intHeight);
				try {
					pixIcon = Gtk.IconTheme.Default.LoadIcon(name, intWidth, 0);
				} catch (System.Exception) {
					// Fill(0) zeroes every channel including alpha, so the button still gets an
					// image, fully transparent.
					pixIcon = new Gdk.Pixbuf(Gdk.Colorspace.Rgb, true, 8, intWidth, intHeight);
					pixIcon.Fill(0);
				}
			}
			return pixIcon;
		}
	}
}
