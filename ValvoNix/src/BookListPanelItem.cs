/*
 * Builds one row of a book list: a background bar, a check box, a name label and one action button
 * whose role depends on the bound book. The list makes rows through Creator, and InitilizeContent
 * then binds a row to a Book and its owning BookManagementScene. Each binding tears down the
 * previous widgets and builds fresh ones before wiring the button. A local book gets a delete
 * action that removes it through the shared BookManager and asks the scene to refresh; any other
 * book type gets a sync action that hands the book to the scene.
 */
using System.Collections.Generic;
using Sce.Pss.HighLevel.UI;
using Sce.Pss.Core.Environment;
using Sce.Pss.Core.Graphics;
using Sce.Pss.Core.Imaging;

namespace ValvoNix
{
    /// <summary>
    /// List item showing a book with a selection box and an action button.
    /// </summary>
    public class BookListPanelItem : ListPanelItem
    {
        //book info
        private Book book;
        /// <summary>
        /// Scene that owns the list; the button handlers call back into it to refresh the list or
        /// to start a sync.
        /// </summary>
        private BookManagementScene parent;
        /// <summary>
        /// Holds a BookManagementScene.BookSyncStatus value stored as an int; each binding resets
        /// it to UnknownStatus.
        /// </summary>
        private int syncStatus;

        private ImageBox background;
        private Label fileInfoLabel;
        private CheckBox cbox;
        private Button operateButton;
        /// <summary>
        /// Orientation most recently applied by SetWidgetLayout; the effect methods switch on it.
        /// </summary>
        private LayoutOrientation _currentLayoutOrientation;

        public BookListPanelItem()
        {
            // Widgets must exist before InitilizeContent runs, because resetWidgetStatus removes
            // and disposes them without checking for null.
            InitializeWidget();
        }

        public void InitilizeContent(Book book, BookManagementScene parentScene)
        {
            // Rebuilding comes first and must precede the text assignments below, because
            // InitializeWidget ends in UpdateLanguage, which writes fixed literal texts into the
            // label and button.
            resetWidgetStatus();

            this.book = book;
            this.parent = parentScene;
            syncStatus = (int)BookManagementScene.BookSyncStatus.UnknownStatus;
            fileInfoLabel.Text = book.NickName;

            // Only LocalBook gets the delete action; every other BookType value falls to the sync
            // branch.
            if (book.BookType == (int)Book.BoookType.LocalBook)
            {
                operateButton.ButtonAction += HandleLocalBookButtonAction;
                operateButton.Text = LanguageTable.getStr(StrLanguage.BMS_BLP_Del);
            }
            else
            {
                operateButton.ButtonAction += HandleNetBookButtonAction;
                operateButton.Text=LanguageTable.getStr(StrLanguage.BMS_BLP_Sync);
            }
        }

        /// <summary>
        /// Detaches and disposes the current widgets, their fonts and images, and builds a new set,
        /// so repeated binding never stacks handlers on one button.
        /// </summary>
        private void resetWidgetStatus()
        {
            // Children are removed before anything is disposed, and the fonts and image assets
            // built in InitializeWidget are released explicitly alongside the widgets that used
            // them.
            RemoveChild(background);
            RemoveChild(fileInfoLabel);
            RemoveChild(cbox);
            RemoveChild(operateButton);
            background.Image.Dispose();
            fileInfoLabel.Font.Dispose();
            operateButton.TextFont.Dispose();
            operateButton.CustomImage.BackgroundNormalImage.Dispose();
            operateButton.CustomImage.BackgroundPressedImage.Dispose();
            background.Dispose();
            fileInfoLabel.Dispose();
            cbox.Dispose();
            operateButton.Dispose();


            // Replaces all four widget fields with new instances, so references obtained earlier
            // through CBox, FileInfoLabel or OperateButton point at disposed widgets after a
            // rebinding.
            InitializeWidget();
        }
        /// <summary>
        /// Return selected status.
        /// </summary>
        public CheckBox CBox
        {
            get { return cbox; }
        }

        public Label FileInfoLabel
        {
            get { return fileInfoLabel; }
        }

        /// <summary>
        /// Return button status.
        /// </summary>
        public Button OperateButton
        {
            get { return operateButton; }
        }

        private void HandleLocalBookButtonAction(object sender, TouchEventArgs e)
        {
            // Deletion comes first so that the refresh that follows runs after the book has been
            // handed to deleteSingle.
            BookManager manager = GobalInit.manager;

            manager.deleteSingle(this.book);
            parent.refreshUI();
        }

        private void HandleNetBookButtonAction(object sender, TouchEventArgs e)
        {
            // The sync itself is left to the scene, which receives this row's book.
            parent.syncSelectedItem_t(this.book);
        }


        private void InitializeWidget ()
		{
			// Unknown matches no case in SetWidgetLayout and falls to the default branch, so a new
			// row gets the landscape layout of 950 by 70.
			InitializeWidget(LayoutOrientation.Unknown);
		}

		private void InitializeWidget (LayoutOrientation orientation)
		{
			// Construct all widgets
			background = new Sce.Pss.HighLevel.UI.ImageBox();
			background.Name = "background";
			
			fileInfoLabel = new Sce.Pss.HighLevel.UI.Label();
			fileInfoLabel.Name = "fileInfoLabel";
			
			cbox = new Sce.Pss.HighLevel.UI.CheckBox();
			cbox.Name = "cbox";
			
			operateButton = new Sce.Pss.HighLevel.UI.Button();
			operateButton.Name = "operateButton";
			
			
			// Set properties for all widgets
			background.Image = new Sce.Pss.HighLevel.UI.ImageAsset("/Application/assets/list_bar.png");
			background.ImageScaleType = Sce.Pss.HighLevel.UI.ImageScaleType.Free;
			
			fileInfoLabel.TextColor = new Sce.Pss.HighLevel.UI.UIColor(0.0f, 0.0f, 0.0f, 1.0f);
			// Each widget gets its own Font instance, which is why resetWidgetStatus disposes the
			// label font and the button font one by one.
			fileInfoLabel.Font = new Sce.Pss.Core.Imaging.Font(GobalInit.FONT_PATH, 25, Sce.Pss.Core.Imaging.FontStyle.Regular);
			fileInfoLabel.LineBreak = Sce.Pss.HighLevel.UI.LineBreak.Clip;
			
			operateButton.TextColor = new Sce.Pss.HighLevel.UI.UIColor(0.0f, 0.0f, 0.0f, 1.0f);
			operateButton.TextFont = new Sce.Pss.Core.Imaging.Font(GobalInit.FONT_PATH, 25, Sce.Pss.Core.Imaging.FontStyle.Regular);
			operateButton.Style = Sce.Pss.HighLevel.UI.ButtonStyle.Custom;
			Sce.Pss.HighLevel.UI.CustomButtonImageSettings operateButtonCustomImageSettings = new Sce.Pss.HighLevel.UI.CustomButtonImageSettings();
			operateButtonCustomImageSettings.BackgroundNormalImage = new Sce.Pss.HighLevel.UI.ImageAsset("/Application/assets/button_normal.png");
			operateButtonCustomImageSettings.BackgroundPressedImage = new Sce.Pss.HighLevel.UI.ImageAsset("/Application/assets/button_pressed.png");
			operateButtonCustomImageSettings.BackgroundDisabledImage = null;
			// The nine-patch margins keep the 42-pixel sides and the 19-pixel top and bottom of
			// the button art unscaled, so on the 214 by 56 button only the middle 130 by 18 area
			// stretches.
			operateButtonCustomImageSettings.BackgroundNinePatchMargin = new Sce.Pss.HighLevel.UI.NinePatchMargin(42,19,42,19);
			operateButton.CustomImage = operateButtonCustomImageSettings;
			
			// Fully transparent, so only the background image shows behind the row.
			this.BackgroundColor = new Sce.Pss.HighLevel.UI.UIColor(0.0f, 0.0f, 0.0f, 0.0f);
			
			// Add widgets to display tree of root widget
			AddChildLast(background);
			AddChildLast(fileInfoLabel);
			AddChildLast(cbox);
			AddChildLast(operateButton);
			
			// Set different UI layout base on orientation
			SetWidgetLayout(orientation);
			
			// Update language string according to the selected language
			UpdateLanguage();
		}
		
		/// <summary>
		/// Set widget layout base on the specified orientation
		/// </summary>
		/// <param name="orientation">
		/// Orientation value
		/// </param>
		public void SetWidgetLayout (LayoutOrientation orientation)
		{
			switch (orientation)
			{
			case LayoutOrientation.Portrait:
				this.SetSize(70.0f, 950.0f);
				this.Anchors = Anchors.None;
				
				background.SetPosition(0.0f, -51.0f);
				background.SetSize(200.0f, 200.0f);
				background.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				background.Visible = true;
				
				fileInfoLabel.SetPosition(40.0f, 16.0f);
				fileInfoLabel.SetSize(214.0f, 36.0f);
				fileInfoLabel.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				fileInfoLabel.Visible = true;
				
				cbox.SetPosition(8.0f, 0.0f);
				cbox.SetSize(56.0f, 56.0f);
				cbox.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				cbox.Visible = true;
				
				operateButton.SetPosition(697.0f, 6.0f);
				operateButton.SetSize(214.0f, 56.0f);
				operateButton.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				operateButton.Visible = true;
						break;
			case LayoutOrientation.Landscape:
			default:
				// The landscape positions form a left-to-right row within the 950-pixel width:
				// check box from 8 to 64, label from 74 to 701, button from 718 to 932.
				this.SetSize(950.0f, 70.0f);
				this.Anchors = Anchors.None;
				
				background.SetPosition(0.0f, 0.0f);
				background.SetSize(950.0f, 70.0f);
				background.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				background.Visible = true;
				
				fileInfoLabel.SetPosition(74.0f, 7.0f);
				fileInfoLabel.SetSize(627.0f, 55.0f);
				fileInfoLabel.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				fileInfoLabel.Visible = true;
				
				cbox.SetPosition(8.0f, 6.0f);
				cbox.SetSize(56.0f, 56.0f);
				cbox.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				cbox.Visible = true;
				
				operateButton.SetPosition(718.0f, 6.0f);
				operateButton.SetSize(214.0f, 56.0f);
				operateButton.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				operateButton.Visible = true;
				break;
			}
			
			// Recorded after the switch, so the effect methods see the orientation that was
			// actually requested, Unknown included.
			_currentLayoutOrientation = orientation;
		}
		
		/// <summary>
		/// Update language string according to the selected language
		/// </summary>
		public void UpdateLanguage()
		{
			// These fixed texts are what a row shows until InitilizeContent replaces them with the
			// book's nickname and the localized button text.
			fileInfoLabel.Text = "label";
			operateButton.Text = "x";
		}

		/// <summary>
		/// Initialize effect for Default
		/// </summary>
		public void InitializeDefaultEffect()
		{
			switch (_currentLayoutOrientation)
			{
			case LayoutOrientation.Portrait:
						break;
			case LayoutOrientation.Landscape:
			default:
				break;
			}
		}
		
		/// <summary>
		/// Start running Entrance effect for Default
		/// </summary>
		public void StartDefaultEffect()
		{
			switch (_currentLayoutOrientation)
			{
			case LayoutOrientation.Portrait:
						break;
			case LayoutOrientation.Landscape:
			default:
				break;
			}
		}

		/// <summary>
		/// Define a function as Creator for the item to be created according
		/// to specific demand.
		/// </summary>
		public static ListPanelItem Creator()
		{
			// Each call yields a row whose widgets already exist in the landscape layout, but
			// which shows the UpdateLanguage texts until InitilizeContent binds a book.
			return new BookListPanelItem();
		}

		
	}
}
