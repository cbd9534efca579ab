/*
 * A list-panel cell that shows one book as a cover image, with a transparent button laid over it.
 * ListPanel builds cells through Creator. InitializeItems then binds a Book by throwing away and
 * recreating both child widgets, so settings and handlers from an earlier binding do not carry
 * over. Tapping the button opens ReadStaticScene for the bound book.
 */
using System;
using Sce.Pss.HighLevel.UI;
using Sce.Pss.Core;
using Sce.Pss.Core.Graphics;
using Sce.Pss.Core.Imaging;
using Sce.Pss.Core.Input;
using Sce.Pss.Core.Environment;
using System.Web;

namespace ValvoNix
{
	public class BookSelecterItem : ListPanelItem
	{
		private ImageBox ImageBox_1;
		private Button btn;
		private LayoutOrientation _currentLayoutOrientation;
		private string bookPath;

		private void InitializeWidget ()
		{
			InitializeWidget(LayoutOrientation.Horizontal);
		}

		/// <summary>
		/// Both children are added before the layout is applied, because SetWidgetLayout positions
		/// them.
		/// </summary>
		private void InitializeWidget (LayoutOrientation orientation)
		{
			ImageBox_1 = new ImageBox ();
			ImageBox_1.Name = "ImageBox_1";
			btn = new Button ();
			btn.Name = "btn";
			btn.TextColor = new UIColor (0.98039216f, 1f, 0.9764706f, 1f);
			btn.TextFont = new Font (GobalInit.FONT_PATH, 25, FontStyle.Regular);
			btn.BackgroundFilterColor = new UIColor (1f, 1f, 1f, 0f);
			this.BackgroundColor = new UIColor (0f, 0f, 0f, 0f);
			this.AddChildLast (ImageBox_1);
			this.AddChildLast (btn);
			this.SetWidgetLayout (orientation);
			this.UpdateLanguage ();
		}

		/// <summary>
		/// In the default (horizontal) layout, the image and the button share the same 160 by 240
		/// area at the origin. The button has a fully transparent background filter, so the cover
		/// shows through it.
		/// </summary>
		public void SetWidgetLayout (LayoutOrientation orientation)
		{
			switch (orientation) {
			case LayoutOrientation.Vertical:
				{
					this.SetSize (220f, 170f);
					this.Anchors = Anchors.None;
					ImageBox_1.SetPosition (-7f, 83f);
					ImageBox_1.SetSize (200f, 200f);
					ImageBox_1.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
					ImageBox_1.Visible = true;
					btn.SetPosition (-71f, 58f);
					btn.SetSize (214f, 56f);
					btn.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
					btn.Visible = true;
					break;
				}

			default:
				{
					this.SetSize (160f, 240f);
					this.Anchors = Anchors.None;
					ImageBox_1.SetPosition (0f, 0f);
					ImageBox_1.SetSize (160f, 240f);
					ImageBox_1.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
					ImageBox_1.Visible = true;
					btn.SetPosition (0f, 0f);
					btn.SetSize (160f, 240f);
					btn.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
					btn.Visible = true;
					break;
				}

			}
			_currentLayoutOrientation = orientation;
		}

		public void UpdateLanguage ()
		{
			// Placeholder text, which InitializeItems replaces with the book's NickName.
			btn.Text = "btn";
		}

		public void InitializeDefaultEffect ()
		{
		}

		public void StartDefaultEffect ()
		{
		}

		public static ListPanelItem Creator ()
		{
			return new BookSelecterItem ();
		}

		public BookSelecterItem ()
		{
			InitializeWidget ();
		}



		public void InitializeItems (Book b)
		{
			// The widgets are rebuilt in the horizontal layout whatever orientation was in use
			// before.
			this.resetWidgetStatus ();// clear
			this.book = b;
			// An unknown format leaves the fresh ImageBox without an image.
			switch (b.bookFormat) {
			case Book.BOOKFORMAT_TXT:
				ImageBox_1.Image = new ImageAsset ("/Application/assets/book_cover_txt.png");
				break;
			case Book.BOOKFORMAT_EPUB:
				ImageBox_1.Image = new ImageAsset ("/Application/assets/book_cover_epub.png");
				break;
			case Book.BOOKFORMAT_PDF:
				ImageBox_1.Image = new ImageAsset ("/Application/assets/book_cover_pdf.png");
				break;
			}
			// This subscribes on the newly created button, so repeated bindings do not stack
			// handlers.
			btn.ButtonAction += new EventHandler<TouchEventArgs> (HandleButtonAction);
			btn.Text = b.NickName;
		}
		
		private void resetWidgetStatus ()
		{
			this.RemoveChild (btn);
			this.RemoveChild (ImageBox_1);
			btn.Dispose ();
			ImageBox_1.Dispose ();
			this.InitializeWidget ();
		}
		
		private Book book;
		

		public void HandleButtonAction (object sender, TouchEventArgs e)
		{
			// The reader scene receives the scene that is current at the time of the tap.
			ReadStaticScene readerScene = new ReadStaticScene (this.book, UISystem.CurrentScene);
			JumpFlipTransition trans = new JumpFlipTransition ();
			
			UISystem.SetScene (readerScene, trans);
		}



	}
}
