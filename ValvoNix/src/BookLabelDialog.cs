/*
 * Shows a dialog that lists the labels stored for one book, with one button that deletes all of
 * them and one that hides the dialog. The constructor builds the widgets and wires the list and
 * button handlers. It then loads the labels from ConfigStorage into a single list section and sets
 * the localized button texts. The list panel creates rows through BookLabelListPanelItem.Creator
 * and fills each one through ListItemUpdateor, which reads the cached label list by row index. For
 * that reason the list and the section count must be replaced together, as initilize does.
 */
using System;
using System.Collections.Generic;
using Sce.Pss.HighLevel.UI;
using Sce.Pss.Core.Imaging;


namespace ValvoNix
{

	public class BookLabelDialog:Dialog
	{
		/// <summary>
		/// Book whose labels are shown and cleared; it is set once, at construction.
		/// </summary>
		Book currentBook;
		/// <summary>
		/// Labels read by the last initilize call; row indices from the list panel index into this
		/// list.
		/// </summary>
		List<ConfigStorage.BookLabel> bookLabelList;
		ListPanel labelListPanel;
		Button clearLabel;
		Button returnButton;
		/// <summary>
		/// Orientation last passed to SetWidgetLayout; onShowing and onShown switch on it.
		/// </summary>
		LayoutOrientation _currentLayoutOrientation;

		/// <summary>
		/// The order matters. Widgets must exist before handlers are attached and before initilize
		/// sets the list sections. initLanguage runs after the UpdateLanguage call inside
		/// InitializeWidget, so the LanguageTable texts replace the fixed ones.
		/// </summary>
		public BookLabelDialog(Book currentBook):base(null,null)
		{
			this.currentBook=currentBook;
			InitializeWidget();
			initilizeAction();
			initilize();
			initLanguage();
		}

		public void initilize()
		{
			// Rereads storage on every call, so calling this again after a change refreshes the
			// rows.
			bookLabelList=ConfigStorage.getBookLabel(currentBook);
			ListSectionCollection sections = new ListSectionCollection();
			// One section whose row count is the label count; with no labels the section has zero
			// rows.
			sections.Add(new ListSection(LanguageTable.getStr(StrLanguage.BLD_CurrnetLabel),bookLabelList.Count));

			labelListPanel.Sections=sections;

		}

		void initLanguage ()
		{
			clearLabel.Text=LanguageTable.getStr(StrLanguage.BLD_ClearLabel);
			returnButton.Text=LanguageTable.getStr(StrLanguage.BLD_Rturn);
		}

		public void initilizeAction()
		{
			labelListPanel.SetListItemCreator(BookLabelListPanelItem.Creator);
			labelListPanel.SetListItemUpdater(ListItemUpdateor);
			
			returnButton.ButtonAction+=HandleReturnButtonAction;
			clearLabel.ButtonAction+=HandleClearButtonAction;
		}



		void ListItemUpdateor (ListPanelItem item)
		{
			if (item is BookLabelListPanelItem)
			{
				BookLabelListPanelItem pageitem=item as BookLabelListPanelItem;
				// item.Index selects the label; it stays in range because the section row count
				// was taken from this same list.
				pageitem.initilizeContent(bookLabelList[item.Index],this);
				
			}
		}

		void HandleClearButtonAction (object o,TouchEventArgs e)
		{
			// Deletes the stored labels first; initilize then rereads them and rebuilds the
			// section, so the list shows no rows.
			ConfigStorage.deleteLabelofOneBook(currentBook);
			initilize();
		}


		void HandleReturnButtonAction (object sender, TouchEventArgs e)
		{
			// Only hides the dialog, which plays the TiltDropEffect set as HideEffect.
			this.Hide();
		}

		void InitializeWidget()
		{
			// Builds the horizontal layout; SetWidgetLayout sends every orientation other than
			// Vertical through the same default branch.
			InitializeWidget(LayoutOrientation.Horizontal);
		}

		void InitializeWidget(LayoutOrientation orientation)
		{
			labelListPanel = new ListPanel();
			labelListPanel.Name = "labelListPanel";
			clearLabel = new Button();
			clearLabel.Name = "clearLabel";
			returnButton = new Button();
			returnButton.Name = "returnButton";
			
			labelListPanel.ScrollBarVisibility = ScrollBarVisibility.ScrollableVisible;
			clearLabel.TextColor = new UIColor(0,0,0,1);
			clearLabel.TextFont = new Font(GobalInit.FONT_PATH, 25, FontStyle.Regular);
			clearLabel.Style = ButtonStyle.Custom;
			CustomButtonImageSettings clearLabelCustomImageSettings = new CustomButtonImageSettings();
			clearLabelCustomImageSettings.BackgroundNormalImage = new ImageAsset("/Application/assets/button_normal.png");
			clearLabelCustomImageSettings.BackgroundPressedImage = new ImageAsset("/Application/assets/button_pressed.png");
			clearLabelCustomImageSettings.BackgroundDisabledImage = null;
			// Nine-patch margins keep the image corners unscaled when the button is stretched to
			// its layout size.
			clearLabelCustomImageSettings.BackgroundNinePatchMargin = new NinePatchMargin(42,19,42,19);
			clearLabel.CustomImage = clearLabelCustomImageSettings;
			returnButton.TextColor = new UIColor(0,0,0,1);
			returnButton.TextFont = new Font(GobalInit.FONT_PATH, 25, FontStyle.Regular);
			returnButton.Style = ButtonStyle.Custom;
			CustomButtonImageSettings returnButtonCustomImageSettings = new CustomButtonImageSettings();
			returnButtonCustomImageSettings.BackgroundNormalImage = new ImageAsset("/Application/assets/button_normal.png");
			returnButtonCustomImageSettings.BackgroundPressedImage = new ImageAsset("/Application/assets/button_pressed.png");
			returnButtonCustomImageSettings.BackgroundDisabledImage = null;
			returnButtonCustomImageSettings.BackgroundNinePatchMargin = new NinePatchMargin(42,19,42,19);
			returnButton.CustomImage = returnButtonCustomImageSettings;
			
			this.BackgroundStyle = DialogBackgroundStyle.Custom;
			this.CustomBackgroundImage = new ImageAsset("/Application/assets/dlgbackground.png");
			this.CustomBackgroundNinePatchMargin = new NinePatchMargin(80,70,80,70);
			// Alpha is 0, so the colour draws nothing over the background image.
			this.CustomBackgroundColor = new UIColor(0,0,0,0);
			
			this.AddChildLast(labelListPanel);
			this.AddChildLast(clearLabel);
			this.AddChildLast(returnButton);
			
			this.ShowEffect = new BunjeeJumpEffect();
			this.HideEffect = new TiltDropEffect();
			
			SetWidgetLayout(orientation);
			UpdateLanguage();
		}
		
		
		/// <summary>
		/// Sets fixed pixel positions and sizes for the dialog and its three children. Vertical
		/// uses a 480 by 854 dialog; every other value gets an 854 by 480 one.
		/// </summary>
		public void SetWidgetLayout(LayoutOrientation orientation)
		{
			switch (orientation)
			{
			case LayoutOrientation.Vertical:
				this.SetPosition(0, 0);
				this.SetSize(480, 854);
				this.Anchors = Anchors.None;
				labelListPanel.SetPosition(-8, 25);
				labelListPanel.SetSize(854, 400);
				labelListPanel.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				labelListPanel.Visible = true;
				clearLabel.SetPosition(282, 406);
				clearLabel.SetSize(214, 56);
				clearLabel.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				clearLabel.Visible = true;
				returnButton.SetPosition(515, 406);
				returnButton.SetSize(214, 56);
				returnButton.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				returnButton.Visible = true;
				break;
			default:
				this.SetPosition(0, 0);
				this.SetSize(854, 480);
				this.Anchors = Anchors.None;
				labelListPanel.SetPosition(18, 26);
				labelListPanel.SetSize(815, 363);
				labelListPanel.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				labelListPanel.Visible = true;
				clearLabel.SetPosition(46, 405);
				clearLabel.SetSize(255, 56);
				clearLabel.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				clearLabel.Visible = true;
				returnButton.SetPosition(517, 405);
				returnButton.SetSize(255, 56);
				returnButton.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				returnButton.Visible = true;
				break;
			}
			
			// Recorded after the layout is applied, so it always names the layout now in place.
			_currentLayoutOrientation = orientation;
		}
		
		/// <summary>
		/// Sets fixed button texts; in the constructor, initLanguage later overwrites them with
		/// LanguageTable strings.
		/// </summary>
		public void UpdateLanguage()
		{
			clearLabel.Text="清除全部书签";
			returnButton.Text="返回";
		}
		
		
		
		
		
		/// <summary>
		/// The switch has only a default branch, so nothing is done for any orientation.
		/// </summary>
		private void onShowing(object sender, EventArgs e)
		{
			switch (_currentLayoutOrientation)
			{
			default:
				break;
			}
		}
		
		private void onShown(object sender, EventArgs e)
		{
			switch (_currentLayoutOrientation)
			{
			default:
				break;
			}
		}
		
		




	}
}
