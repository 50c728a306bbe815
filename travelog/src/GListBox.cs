using System.Drawing;
using System.Windows.Forms;


namespace travelog
{
	// The GListBoxItem object wraps a string to display in the ListBox.
	// It allows you to also specify an image index.
	class GListBoxItem
	{
		private string _myText;
		private int _myImageIndex;

		public string Text
		{
			get {return _myText;}
			set {_myText = value;}
		}
		public int ImageIndex
		{
			get {return _myImageIndex;}
			set {_myImageIndex = value;}
		}
		public GListBoxItem()
		{
			_myText = "";
			_myImageIndex = -1;
		}
		/// <summary>
		/// The image index -1 means no image.
		/// </summary>
		public GListBoxItem(string text)
		{
			_myText = text;
			_myImageIndex = -1;
		}
		public GListBoxItem(string text, int index)
		{
			_myText = text;
			_myImageIndex = index;
		}
		public override string ToString()
		{
			return _myText;
		}
	}


	// The GListBox class derives from ListBox and provides an owner-draw
	// drawing mode.
	class GListBox : ListBox
	{
		private ImageList _myImageList;

		/// <summary>
		/// This list supplies the images that each GListBoxItem.ImageIndex selects.
		/// </summary>
		public ImageList ImageList
		{
			get {return _myImageList;}
			set {_myImageList = value;}
		}

		public GListBox()
		{
			// With OwnerDrawFixed, every row has the same height and items are painted by a
			// DrawItem handler rather than by the ListBox itself.
			DrawMode = DrawMode.OwnerDrawFixed;
		}

		/// <summary>
		/// Draws the item's image from ImageList at its ImageIndex, where there is one, then its text.
		/// </summary>
		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			GListBoxItem item;
			int left = e.Bounds.Left;

			e.DrawBackground();
			e.DrawFocusRectangle();
			if (e.Index < 0 || e.Index >= Items.Count) return;

			item = Items[e.Index] as GListBoxItem;
			if (_myImageList != null)
			{
				if (item != null && item.ImageIndex >= 0 && item.ImageIndex < _myImageList.Images.Count)
					_myImageList.Draw(e.Graphics, left, e.Bounds.Top, item.ImageIndex);
				left += _myImageList.ImageSize.Width;
			}

			using (Brush brush = new SolidBrush(e.ForeColor))
				e.Graphics.DrawString(Items[e.Index].ToString(), e.Font, brush, left, e.Bounds.Top);
		}
	}
	
	// end of class GListBox
}
