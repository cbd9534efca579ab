/*
 * Builds the welcome screen: a scene with a scrollable grid of local books, buttons that switch to
 * the import, help and language-selection scenes, and an about dialog. The constructor runs four
 * steps in a fixed order. InitializeWidget creates and lays out every widget, InitializeActions
 * attaches handlers to those widgets, initialize fills the book grid and creates the about dialog,
 * and initLanguage sets the texts from LanguageTable. The grid gets its item count in
 * refreshBooks, and its items are built by BookSelecterItem.Creator and filled by
 * GridListItemUpdater. Layout coordinates use a 960 by 544 landscape or a 544 by 960 portrait
 * design space.
 */
using System;
using System.Collections.Generic;

using Sce.Pss.HighLevel.UI;
using Sce.Pss.Core;
using Sce.Pss.Core.Input;
using Sce.Pss.Core.Imaging;
using Sce.Pss.Core.Graphics;


namespace ValvoNix{
/// <summary>
/// Every widget is a field created in InitializeWidget, so the other methods depend on that call
/// having run first.
/// </summary>
public class WelcomeScene : Scene
  {
    private Sce.Pss.HighLevel.UI.ImageAsset deafultCover;
    private AboutDialog aboutDialog;
    
   
    
        int lineNumber = 5;
        /// <summary>
        /// Vertical spacing between grid rows; refreshBooks applies it to the panel each time it
        /// runs.
        /// </summary>
        float itemVerticalGap = 5.0f;
        private Sce.Pss.HighLevel.UI.Panel sceneBackgroundPanel;
        private Sce.Pss.HighLevel.UI.ImageBox background;
        private Sce.Pss.HighLevel.UI.GridListPanel bookSelecterGridListPanel;
        private Sce.Pss.HighLevel.UI.Button aboutButton;
        private Sce.Pss.HighLevel.UI.Label title;
        private Sce.Pss.HighLevel.UI.Label copyright;
        private Sce.Pss.HighLevel.UI.Button importBook;
        private Sce.Pss.HighLevel.UI.ImageBox helpButtonBackImageBox;
        private Sce.Pss.HighLevel.UI.Button helpButton;
        private Sce.Pss.HighLevel.UI.ImageBox logoImageBox;
        private Sce.Pss.HighLevel.UI.ImageBox settingsButtonImageBox;
        private Sce.Pss.HighLevel.UI.Button settingsButton;
        private Sce.Pss.HighLevel.UI.ImageBox ImageBox_1;
        
        /// <summary>
        /// Holds the orientation last passed to SetWidgetLayout, which onShowing and onShown read.
        /// </summary>
        private LayoutOrientation _currentLayoutOrientation;
        /// <summary>
        /// The order matters. InitializeActions subscribes to buttons that must already exist.
        /// initialize needs the grid panel. initLanguage calls into aboutDialog, which initialize
        /// creates.
        /// </summary>
        public WelcomeScene() {
		
            InitializeWidget();
            InitializeActions();
            initialize();
            initLanguage();
		}
        
        
        

		private void loadConfiguration()
		{
		
		}
		
		
		
		private void initialize()
		{
		
			// A fully transparent panel colour (alpha 0) lets the background image added behind
			// the grid show through.
			this.bookSelecterGridListPanel.BackgroundColor = new UIColor(0.0f, 0.0f, 0.0f, 0.0f);
            // Passes true to obtainLocalBooks for the first fill of the grid.
            refreshBooks(true);
			
            // Must be assigned before initLanguage runs, because that method calls
            // aboutDialog.initLanguage().
            aboutDialog= new AboutDialog();
			
			loadConfiguration();
    	}
    	
    	
    	/// <summary>
    	/// Resizes the grid to match the book list, then asks the panel to request its items again.
    	/// Callers choose through needRefresh what obtainLocalBooks is asked to do.
    	/// </summary>
    	public void refreshBooks(bool needRefresh)
    	{
            List<Book> books = GobalInit.manager.obtainLocalBooks(needRefresh);
			int bookNum=books.Count;
			
			// The item count bounds the indices the updater receives. For example, 3 books give
			// ItemCount 3, so GridListItemUpdater only sees indices 0 to 2.
			this.bookSelecterGridListPanel.ItemCount=bookNum;
            this.bookSelecterGridListPanel.ItemVerticalGap = this.itemVerticalGap;
			// Setting the count and gap before StartItemRequest means the items are requested with
			// the new values.
			this.bookSelecterGridListPanel.StartItemRequest();
			
			
		}
        /// <summary>
        /// Must run after InitializeWidget, because every button and the grid panel are
        /// dereferenced here.
        /// </summary>
        protected void InitializeActions()
        {
        	this.importBook.ButtonAction += new EventHandler<TouchEventArgs>(HandleImportBookButtonAction);
			this.aboutButton.ButtonAction += new EventHandler<TouchEventArgs>(HandleAboutButtonAction);
			this.settingsButton.ButtonAction += new EventHandler<TouchEventArgs>(HandleSettingsButtonAction);
			this.helpButton.ButtonAction += new EventHandler<TouchEventArgs>(HandleHelpButtonAction);
			
			// The updater and creator form a pair. The creator builds a BookSelecterItem, and the
			// updater casts each item back to that type to fill it.
			this.bookSelecterGridListPanel.SetListItemUpdater(GridListItemUpdater);
            this.bookSelecterGridListPanel.SetListItemCreator(BookSelecterItem.Creator);

		}
		
        /// <summary>
        /// Called last in the constructor. It overwrites the four texts that UpdateLanguage set
        /// during InitializeWidget with LanguageTable entries, and then updates the about dialog's
        /// texts too.
        /// </summary>
        public void initLanguage()
        {
         	this.aboutButton.Text=LanguageTable.getStr(StrLanguage.WelS_About);
            this.title.Text =LanguageTable.getStr(StrLanguage.WelS_Title)
;
            this.copyright.Text =LanguageTable.getStr(StrLanguage.WelS_CopyRight);
            this.importBook.Text =LanguageTable.getStr(StrLanguage.WelS_ImportBook);
			aboutDialog.initLanguage();
        }
        
        /// <summary>
        /// Adds nothing to the base behaviour when the scene is shown.
        /// </summary>
        protected override void
        OnShown ()
        {
            base.OnShown ();

        }
        /// <summary>
        /// Called by the grid panel for each item it needs filled. It binds the item to the book at
        /// the same position in the list from obtainLocalBooks.
        /// </summary>
        private void  GridListItemUpdater(ListPanelItem item)
		{
			Console.WriteLine("hint GridListItemUpdater");
			// Passes false here, unlike the initial refresh. Indexing relies on this list having
			// at least ItemCount entries. With 4 books and item.Index 3, books[3] is the last
			// book.
			List<Book> books = GobalInit.manager.obtainLocalBooks(false);
			(item as BookSelecterItem).InitializeItems(books[item.Index]);

        }
		
		
		
		
		/// <summary>
		/// Each press creates a new BookManagementScene and switches to it with a 300 ms slide
		/// transition.
		/// </summary>
		private void HandleImportBookButtonAction(System.Object sender, TouchEventArgs e)
        {
    		BookManagementScene s1 = new BookManagementScene();
            SlideTransition t1 = new SlideTransition(300.0f);
            UISystem.SetScene(s1, t1);
        }
		/// <summary>
		/// Reuses the single dialog created in initialize rather than building a new one per press.
		/// </summary>
		private void HandleAboutButtonAction(System.Object sender, TouchEventArgs e)
        {
        	aboutDialog.Show();
        
        }
        /// <summary>
        /// Hands this scene instance to HelpScene and switches with a 300 ms linear cross-fade.
        /// </summary>
        private void HandleHelpButtonAction(System.Object sender, TouchEventArgs e)
        {
            UISystem.SetScene(new HelpScene(this), new CrossFadeTransition(300, CrossFadeTransitionInterpolator.Linear));
        
        }
		/// <summary>
		/// Hands this scene instance to LanguageSelectScene and switches with a 300 ms push
		/// transition.
		/// </summary>
		private void HandleSettingsButtonAction(System.Object sender, TouchEventArgs e)
        {
        	LanguageSelectScene s1 = new LanguageSelectScene(this);
            PushTransition t1 = new PushTransition(300.0f);
            UISystem.SetScene(s1, t1);
        
        }
       /// <summary>
       /// The finalizer only logs. It runs on the garbage collector's schedule, so the message may
       /// appear well after the scene stops being shown.
       /// </summary>
       ~WelcomeScene()
        {
	        Console.WriteLine("WelcomeScene quit");
        }
        /// <summary>
        /// Landscape is the only orientation the constructor ever builds with.
        /// </summary>
        private void InitializeWidget()
        {
            InitializeWidget(LayoutOrientation.Landscape);
        }

        /// <summary>
        /// Creates every widget, styles it, adds it to the root, then positions it. SetWidgetLayout
        /// can only place widgets once they exist. Children are added in drawing order, with later
        /// ones on top.
        /// </summary>
        private void InitializeWidget(LayoutOrientation orientation)
        {
            sceneBackgroundPanel = new Sce.Pss.HighLevel.UI.Panel();
			
			sceneBackgroundPanel.Name = "sceneBackgroundPanel";
			background = new Sce.Pss.HighLevel.UI.ImageBox();
			
			background.Name = "background";
			bookSelecterGridListPanel = new Sce.Pss.HighLevel.UI.GridListPanel(Sce.Pss.HighLevel.UI.GridListScrollOrientation.Vertical);
			
			bookSelecterGridListPanel.Name = "bookSelecterGridListPanel";
			aboutButton = new Sce.Pss.HighLevel.UI.Button();
			
			aboutButton.Name = "aboutButton";
			title = new Sce.Pss.HighLevel.UI.Label();
			
			title.Name = "title";
			copyright = new Sce.Pss.HighLevel.UI.Label();
			
			copyright.Name = "copyright";
			importBook = new Sce.Pss.HighLevel.UI.Button();
			
			importBook.Name = "importBook";
			helpButtonBackImageBox = new Sce.Pss.HighLevel.UI.ImageBox();
			
			helpButtonBackImageBox.Name = "helpButtonBackImageBox";
			helpButton = new Sce.Pss.HighLevel.UI.Button();
			
			helpButton.Name = "helpButton";
			logoImageBox = new Sce.Pss.HighLevel.UI.ImageBox();
			
			logoImageBox.Name = "logoImageBox";
			settingsButtonImageBox = new Sce.Pss.HighLevel.UI.ImageBox();
			
			settingsButtonImageBox.Name = "settingsButtonImageBox";
			settingsButton = new Sce.Pss.HighLevel.UI.Button();
			
			settingsButton.Name = "settingsButton";
			ImageBox_1 = new Sce.Pss.HighLevel.UI.ImageBox();
			
			ImageBox_1.Name = "ImageBox_1";
			//
			// background
			//
			this.background.Image = new ImageAsset("/Application/assets/background.png");
			//
			// bookSelecterGridListPanel
			//
			this.bookSelecterGridListPanel.ScrollBarVisibility = ScrollBarVisibility.ScrollableVisible;
			// The six 160-wide items span exactly the landscape panel's 960 width, and each
			// 240-high row plus the 5-unit gap takes 245 of the panel's 427 height.
			this.bookSelecterGridListPanel.ItemWidth = 160.000000f;
			this.bookSelecterGridListPanel.ItemHeight = 240.000000f;
			// InitializeActions registers the same creator again later in construction.
			this.bookSelecterGridListPanel.SetListItemCreator(BookSelecterItem.Creator);
			//
			// aboutButton
			//
			this.aboutButton.TextColor = new Sce.Pss.HighLevel.UI.UIColor(0.000000f, 0.000000f, 0.000000f, 1.000000f);
			this.aboutButton.TextFont = new Sce.Pss.Core.Imaging.Font(GobalInit.FONT_PATH, 25, FontStyle.Regular);
			this.aboutButton.Style = Sce.Pss.HighLevel.UI.ButtonStyle.Custom;
			CustomButtonImageSettings aboutButtonCustomImage = new CustomButtonImageSettings();
			aboutButtonCustomImage.BackgroundNormalImage = new ImageAsset("/Application/assets/button_normal.png");
			aboutButtonCustomImage.BackgroundPressedImage = new ImageAsset("/Application/assets/button_pressed.png");
			aboutButtonCustomImage.BackgroundDisabledImage = null;
			// Nine-patch margins keep the left and right 42 and top and bottom 19 pixels of the
			// image unstretched. On a 214 by 56 button, only the middle 130 by 18 area stretches.
			aboutButtonCustomImage.BackgroundNinePatchMargin = new NinePatchMargin(42, 19, 42, 19);
			this.aboutButton.CustomImage = aboutButtonCustomImage;
			//
			// title
			//
			this.title.TextColor = new Sce.Pss.HighLevel.UI.UIColor(0.000000f, 0.000000f, 0.000000f, 1.000000f);
			this.title.Font = new Sce.Pss.Core.Imaging.Font(GobalInit.FONT_PATH, 36, FontStyle.Regular);
			this.title.LineBreak = Sce.Pss.HighLevel.UI.LineBreak.Character;
			//
			// copyright
			//
			this.copyright.TextColor = new Sce.Pss.HighLevel.UI.UIColor(0.000000f, 0.000000f, 0.000000f, 1.000000f);
			this.copyright.Font = new Sce.Pss.Core.Imaging.Font(GobalInit.FONT_PATH, 16, FontStyle.Regular);
			this.copyright.LineBreak = Sce.Pss.HighLevel.UI.LineBreak.Character;
			//
			// importBook
			//
			this.importBook.TextColor = new Sce.Pss.HighLevel.UI.UIColor(0.000000f, 0.000000f, 0.000000f, 1.000000f);
			this.importBook.TextFont = new Sce.Pss.Core.Imaging.Font(GobalInit.FONT_PATH, 25, FontStyle.Regular);
			this.importBook.Style = Sce.Pss.HighLevel.UI.ButtonStyle.Custom;
			CustomButtonImageSettings importBookCustomImage = new CustomButtonImageSettings();
			importBookCustomImage.BackgroundNormalImage = new ImageAsset("/Application/assets/button_normal.png");
			importBookCustomImage.BackgroundPressedImage = new ImageAsset("/Application/assets/button_pressed.png");
			importBookCustomImage.BackgroundDisabledImage = null;
			importBookCustomImage.BackgroundNinePatchMargin = new NinePatchMargin(42, 19, 42, 19);
			this.importBook.CustomImage = importBookCustomImage;
			//
			// helpButtonBackImageBox
			//
			this.helpButtonBackImageBox.Image = new ImageAsset("/Application/assets/help2.png");
			//
			// helpButton
			//
			this.helpButton.TextColor = new Sce.Pss.HighLevel.UI.UIColor(0.000000f, 0.000000f, 0.000000f, 1.000000f);
			this.helpButton.TextFont = new Sce.Pss.Core.Imaging.Font(GobalInit.FONT_PATH, 25, FontStyle.Regular);
			// An alpha of zero makes the button's own background invisible, so
			// helpButtonBackImageBox, added just before it, shows as its icon.
			this.helpButton.BackgroundFilterColor = new Sce.Pss.HighLevel.UI.UIColor(1.000000f, 1.000000f, 1.000000f, 0.000000f);
			//
			// logoImageBox
			//
			this.logoImageBox.Image = new ImageAsset("/Application/assets/logo.png");
			// AspectInside keeps the logo's aspect ratio within the box instead of stretching it
			// to 243 by 56.
			this.logoImageBox.ImageScaleType = ImageScaleType.AspectInside;
			//
			// settingsButtonImageBox
			//
			this.settingsButtonImageBox.Image = new ImageAsset("/Application/assets/settings.png");
			//
			// settingsButton
			//
			this.settingsButton.TextColor = new Sce.Pss.HighLevel.UI.UIColor(0.000000f, 0.000000f, 0.000000f, 1.000000f);
			this.settingsButton.TextFont = new Sce.Pss.Core.Imaging.Font(GobalInit.FONT_PATH, 25, FontStyle.Regular);
			this.settingsButton.BackgroundFilterColor = new Sce.Pss.HighLevel.UI.UIColor(1.000000f, 1.000000f, 1.000000f, 0.000000f);
			//
			// ImageBox_1
			//
			this.ImageBox_1.Image = new ImageAsset("/Application/assets/avtar.png");
			//
			// sceneBackgroundPanel
			//
			this.sceneBackgroundPanel.BackgroundColor = new UIColor(0.7176471f, 0.6313726f, 0.8784314f, 1.0f);
			// The opaque background panel goes first, so every later widget is drawn over it.
			this.RootWidget.AddChildLast(sceneBackgroundPanel);
			this.RootWidget.AddChildLast(background);
			this.RootWidget.AddChildLast(bookSelecterGridListPanel);
			this.RootWidget.AddChildLast(aboutButton);
			this.RootWidget.AddChildLast(title);
			this.RootWidget.AddChildLast(copyright);
			this.RootWidget.AddChildLast(importBook);
			this.RootWidget.AddChildLast(helpButtonBackImageBox);
			this.RootWidget.AddChildLast(helpButton);
			this.RootWidget.AddChildLast(logoImageBox);
			this.RootWidget.AddChildLast(settingsButtonImageBox);
			this.RootWidget.AddChildLast(settingsButton);
			// ImageBox_1 is added last and so is drawn above all the other widgets.
			this.RootWidget.AddChildLast(ImageBox_1);
			
			
			

        // Layout is applied after all widgets are added, because SetWidgetLayout sets the position
        // and size of each one.
        SetWidgetLayout(orientation);

            // These texts are only the initial values; initLanguage replaces four of them at the
            // end of the constructor.
            UpdateLanguage();
        }

        /// <summary>
        /// Sets the design size, places every widget for the given orientation, and records the
        /// orientation. Any value other than Portrait uses the landscape placements.
        /// </summary>
        public void SetWidgetLayout(LayoutOrientation orientation)
        {
            switch (orientation)
            {
                case LayoutOrientation.Landscape:
                    this.DesignWidth = 960.0f;
                    this.DesignHeight = 544.0f;
                    break;
                case LayoutOrientation.Portrait:
                    this.DesignWidth = 544.0f;
                    this.DesignHeight = 960.0f;
                    break;
            }
			// In the portrait branch, several x positions plus widths exceed the 544 design width.
			// For example, aboutButton runs from 695 to 909.
			if(orientation==LayoutOrientation.Portrait)
			{
				this.sceneBackgroundPanel.SetPosition(0.0f, 0.0f);
				this.sceneBackgroundPanel.SetSize(544.0f, 960.0f);
				this.sceneBackgroundPanel.Anchors = Anchors.Top|Anchors.Bottom|Anchors.Left|Anchors.Right;
				this.sceneBackgroundPanel.Visible = true;
				this.background.SetPosition(155.0f, 91.0f);
				this.background.SetSize(200.0f, 200.0f);
				this.background.Anchors = Anchors.Top|Anchors.Height|Anchors.Left|Anchors.Width;
				this.background.Visible = true;
				this.bookSelecterGridListPanel.SetPosition(237.0f, 227.0f);
				this.bookSelecterGridListPanel.SetSize(100.0f, 50.0f);
				this.bookSelecterGridListPanel.Anchors = Anchors.Top|Anchors.Height|Anchors.Left|Anchors.Width;
				this.bookSelecterGridListPanel.Visible = true;
				this.aboutButton.SetPosition(695.0f, 481.0f);
				this.aboutButton.SetSize(214.0f, 56.0f);
				this.aboutButton.Anchors = Anchors.Top|Anchors.Height|Anchors.Left|Anchors.Width;
				this.aboutButton.Visible = true;
				this.title.SetPosition(13.0f, 6.0f);
				this.title.SetSize(214.0f, 36.0f);
				this.title.Anchors = Anchors.Top|Anchors.Height|Anchors.Left|Anchors.Width;
				this.title.Visible = true;
				this.copyright.SetPosition(13.0f, 488.0f);
				this.copyright.SetSize(214.0f, 36.0f);
				this.copyright.Anchors = Anchors.Top|Anchors.Height|Anchors.Left|Anchors.Width;
				this.copyright.Visible = true;
				this.importBook.SetPosition(718.0f, 20.0f);
				this.importBook.SetSize(214.0f, 56.0f);
				this.importBook.Anchors = Anchors.Top|Anchors.Height|Anchors.Left|Anchors.Width;
				this.importBook.Visible = true;
				this.helpButtonBackImageBox.SetPosition(0.0f, 406.0f);
				this.helpButtonBackImageBox.SetSize(200.0f, 200.0f);
				this.helpButtonBackImageBox.Anchors = Anchors.Top|Anchors.Height|Anchors.Left|Anchors.Width;
				this.helpButtonBackImageBox.Visible = true;
				this.helpButton.SetPosition(746.0f, 488.0f);
				this.helpButton.SetSize(214.0f, 56.0f);
				this.helpButton.Anchors = Anchors.Top|Anchors.Height|Anchors.Left|Anchors.Width;
				this.helpButton.Visible = true;
				// A y of -30 with height 200 means the logo box starts above the top edge of the
				// design area.
				this.logoImageBox.SetPosition(53.0f, -30.0f);
				this.logoImageBox.SetSize(200.0f, 200.0f);
				this.logoImageBox.Anchors = Anchors.Top|Anchors.Height|Anchors.Left|Anchors.Width;
				this.logoImageBox.Visible = true;
				this.settingsButtonImageBox.SetPosition(-187.0f, 363.0f);
				this.settingsButtonImageBox.SetSize(200.0f, 200.0f);
				this.settingsButtonImageBox.Anchors = Anchors.Top|Anchors.Height|Anchors.Left|Anchors.Width;
				this.settingsButtonImageBox.Visible = true;
				this.settingsButton.SetPosition(-158.0f, 488.0f);
				this.settingsButton.SetSize(214.0f, 56.0f);
				this.settingsButton.Anchors = Anchors.Top|Anchors.Height|Anchors.Left|Anchors.Width;
				this.settingsButton.Visible = true;
				this.ImageBox_1.SetPosition(549.0f, 528.0f);
				this.ImageBox_1.SetSize(200.0f, 200.0f);
				this.ImageBox_1.Anchors = Anchors.Top|Anchors.Height|Anchors.Left|Anchors.Width;
				this.ImageBox_1.Visible = true;
			}
			else
			{
				// The landscape branch is the layout the constructor actually builds.
				this.sceneBackgroundPanel.SetPosition(0.0f, 0.0f);
				this.sceneBackgroundPanel.SetSize(960.0f, 544.0f);
				this.sceneBackgroundPanel.Anchors = Anchors.Top|Anchors.Bottom|Anchors.Left|Anchors.Right;
				this.sceneBackgroundPanel.Visible = true;
				this.background.SetPosition(0.0f, 0.0f);
				this.background.SetSize(960.0f, 544.0f);
				this.background.Anchors = Anchors.Top|Anchors.Height|Anchors.Left|Anchors.Width;
				this.background.Visible = true;
				this.bookSelecterGridListPanel.SetPosition(0.0f, 78.0f);
				this.bookSelecterGridListPanel.SetSize(960.0f, 427.0f);
				this.bookSelecterGridListPanel.Anchors = Anchors.Top|Anchors.Height|Anchors.Left|Anchors.Width;
				this.bookSelecterGridListPanel.Visible = true;
				this.aboutButton.SetPosition(562.0f, 8.0f);
				this.aboutButton.SetSize(132.0f, 56.0f);
				// Unlike its siblings, this button's anchor set leaves out Width.
				this.aboutButton.Anchors = Anchors.Top|Anchors.Height|Anchors.Left;
				this.aboutButton.Visible = true;
				// With y -66 and height 55, the title spans -66 to -11, which is above the top
				// edge of the 544-high design area.
				this.title.SetPosition(32.0f, -66.0f);
				this.title.SetSize(462.0f, 55.0f);
				this.title.Anchors = Anchors.Top|Anchors.Height|Anchors.Left|Anchors.Width;
				this.title.Visible = true;
				this.copyright.SetPosition(99.0f, 506.0f);
				this.copyright.SetSize(394.0f, 36.0f);
				this.copyright.Anchors = Anchors.Top|Anchors.Height|Anchors.Left|Anchors.Width;
				this.copyright.Visible = true;
				this.importBook.SetPosition(730.0f, 8.0f);
				this.importBook.SetSize(214.0f, 56.0f);
				this.importBook.Anchors = Anchors.Top|Anchors.Height|Anchors.Left|Anchors.Width;
				this.importBook.Visible = true;
				this.helpButtonBackImageBox.SetPosition(904.0f, 488.0f);
				this.helpButtonBackImageBox.SetSize(56.0f, 56.0f);
				this.helpButtonBackImageBox.Anchors = Anchors.Top|Anchors.Height|Anchors.Left|Anchors.Width;
				this.helpButtonBackImageBox.Visible = true;
				// The transparent help button spans x 903 to 999. It covers the 56-wide icon at
				// 904 to 960 and extends past the 960 design width.
				this.helpButton.SetPosition(903.0f, 488.0f);
				this.helpButton.SetSize(96.0f, 56.0f);
				this.helpButton.Anchors = Anchors.Top|Anchors.Height|Anchors.Left|Anchors.Width;
				this.helpButton.Visible = true;
				this.logoImageBox.SetPosition(23.0f, 8.0f);
				this.logoImageBox.SetSize(243.0f, 56.0f);
				this.logoImageBox.Anchors = Anchors.Top|Anchors.Height|Anchors.Left|Anchors.Width;
				this.logoImageBox.Visible = true;
				this.settingsButtonImageBox.SetPosition(0.0f, 488.0f);
				this.settingsButtonImageBox.SetSize(56.0f, 56.0f);
				this.settingsButtonImageBox.Anchors = Anchors.Top|Anchors.Height|Anchors.Left|Anchors.Width;
				this.settingsButtonImageBox.Visible = true;
				// The transparent settings button spans x -30 to 56. It covers the 56 by 56
				// settings icon at 0 to 56.
				this.settingsButton.SetPosition(-30.0f, 488.0f);
				this.settingsButton.SetSize(86.0f, 56.0f);
				this.settingsButton.Anchors = Anchors.Top|Anchors.Height|Anchors.Left|Anchors.Width;
				this.settingsButton.Visible = true;
				this.ImageBox_1.SetPosition(71.0f, 510.0f);
				this.ImageBox_1.SetSize(27.0f, 27.0f);
				this.ImageBox_1.Anchors = Anchors.Top|Anchors.Height|Anchors.Left|Anchors.Width;
				this.ImageBox_1.Visible = true;
			}
			
		
            // Recorded last, so it matches the layout just applied.
            this._currentLayoutOrientation = orientation;
        }
        /// <summary>
        /// Fills four widgets with fixed literal strings during widget creation, with no
        /// LanguageTable lookup.
        /// </summary>
        public void UpdateLanguage()
        {
			this.aboutButton.Text = "关于";
			this.title.Text = "ValvoNix ";
			this.copyright.Text = "Created by samplewriter, all rights reserved";
			this.importBook.Text = "导入图书";
        }

        /// <summary>
        /// Branches on the recorded orientation but takes no action in either case.
        /// </summary>
        private void onShowing(object sender, System.EventArgs e)
        {
        
            switch (this._currentLayoutOrientation)
            {
                case LayoutOrientation.Portrait:
                    break;
                case LayoutOrientation.Landscape:
                    break;
            }
        }

        /// <summary>
        /// Same as onShowing: both orientation cases are empty, so the method has no effect.
        /// </summary>
        private void onShown(object sender, System.EventArgs e)
        {
            switch (this._currentLayoutOrientation)
            {
                case LayoutOrientation.Portrait:
                    break;
                case LayoutOrientation.Landscape:
                    break;
            }
        }
	}
}
