/*
 * Connects the settings widgets to stored configuration in both directions. The constructor that
 * takes a parent scene builds the widgets, adds the image picker page and fills the font lists. It
 * then attaches the handlers, loads stored values into the controls and preview, and applies
 * localized texts. Edits change only the widgets and allowbackimg: the swatch panels' background
 * colors hold the chosen colors, and previewLabel's font holds the chosen size. The OK button
 * writes these values to ConfigStorage, persists them, refreshes the parent and slides back to it.
 */
using System;
using Sce.Pss.Core;
using Sce.Pss.HighLevel.UI;
using Sce.Pss.Core.Graphics;
using Sce.Pss.Core.Imaging;

namespace ValvoNix
{
	//here we write the action in functions.
	public partial class SettingsScene : Scene
	{
		private ReadStaticScene parent;
		private int allowbackimg;	//zero:index of "Use background color" ;1: index of "use background image"
		private int[] fontsizeList;
		private string fontName;

		/// <summary>
		/// Builds the widgets only. No handlers, stored settings or localized texts are applied,
		/// and parent stays unset.
		/// </summary>
		public SettingsScene ()
		{
			InitializeWidget();
		}

		public SettingsScene (ReadStaticScene parent)
		{
			InitializeWidget();
			this.parent = parent;

			// Set before loadWallpaper, which passes this image to the picker page it creates.
			previewbackImg.Image = new ImageAsset ( "/Application/assets/manage_background.png" );

			loadWallpaper();
			// Must run before loadConfiguration, whose size lookup searches the list items added
			// here.
			initlizeSizeAndFont();
			initilizeAction();
			loadConfiguration();
			initLanguage ();
		}

		public void initlizeSizeAndFont()
		{
			fontName = LanguageTable.getStr(StrLanguage.SS_FontName);
			// Kept in the same order as the strings in fontSizeSelector, because
			// HandleFontSizeChangedAction indexes this array with the selected list index.
			fontsizeList = new int[]{25,28,30,32,35};
			
			fontSizeSelector.ListItems.Clear();
			fontSizeSelector.ListItems.AddRange(new string[]{ "25","28","30","32","35"});
			
			fontstyleSelector.ListItems.Clear();
			fontstyleSelector.ListItems.Add(fontName);
			fontstyleSelector.SelectedIndex = 0;
		}
		
		private void initLanguage ()
		{
			previewLabel.Text 	   = LanguageTable.getStr (StrLanguage.SS_PreviewText);
			readBackgroundLabel.Text = LanguageTable.getStr (StrLanguage.SS_ReadBackground);
			imageLabel.Text			= LanguageTable.getStr (StrLanguage.SS_BackImage);
			colorLabel.Text			= LanguageTable.getStr (StrLanguage.SS_BackColor);

			Label.Text				= LanguageTable.getStr (StrLanguage.SS_Settings);

			resetDefaultButton.Text = LanguageTable.getStr (StrLanguage.SS_ResetDefault);
			okandReturnButton.Text  = LanguageTable.getStr (StrLanguage.SS_OK);
			
			fontStyle_Label.Text = LanguageTable.getStr (StrLanguage.SS_FontStyle);
			fontSizeLabel.Text = LanguageTable.getStr (StrLanguage.SS_FontSize);
			Label_1.Text 		= LanguageTable.getStr (StrLanguage.SS_FontColor);
		}

		public void initilizeAction()
		{
			okandReturnButton.ButtonAction += HandleReturnButtonAction;
			showbackColorButton.ButtonAction += HandleshowbackColorButtonAction;
			showfontColorButton.ButtonAction += HandleshowfontColorButtonAction;
			imgCheckBox.CheckedChanged += HandleCheckBoxChangedAction;
			colorCheckBox.CheckedChanged += HandleCheckBoxChangedAction;
			resetDefaultButton.ButtonAction += HandleresetDefaultButtonAction;
			fontSizeSelector.SelectionChanged += HandleFontSizeChangedAction;
		}

		private void loadConfiguration()
		{
			colorShowerPanel.BackgroundColor = ConfigStorage.getColor(ConfigStorage.CONFIG_KEY_PAGE_BACKGROUNDCOLOR);
			colorShowerPanel2.BackgroundColor = ConfigStorage.getColor(ConfigStorage.CONFIG_KEY_PAGE_TEXTCOLOR);
			allowbackimg = ConfigStorage.getIntValue(ConfigStorage.CONFIG_KEY_PAGE_ALLOWIMGBACKGROUND);

			previewPanel.BackgroundColor = colorShowerPanel.BackgroundColor;
			previewLabel.TextColor = colorShowerPanel2.BackgroundColor;

			// Any stored value other than 1 selects color mode.
			if(allowbackimg == 1)
			{
				imgCheckBox.Checked = true;
				colorCheckBox.Checked = false;
				previewbackImg.Alpha = 1f; 
			}else
			{
				colorCheckBox.Checked = true;
				imgCheckBox.Checked = false;
				previewbackImg.Alpha = 0f;
			}

			// The stored size is matched against the list text; a stored 30 matches "30" at index
			// 2. If nothing matches, the selection and the preview font are left as they were.
			Font fnt = ConfigStorage.getFont(ConfigStorage.CONFIG_KEY_PAGE_FONT);
			int size = fnt.Size;

			int i = 0;
			foreach (string sizei in fontSizeSelector.ListItems)
			{
				if(size.ToString().Equals(sizei))
				{
					fontSizeSelector.SelectedIndex = i;
					previewLabel.Font = new Font(GobalInit.FONT_PATH,size,FontStyle.Regular);
					break;
				}
				i++;
			}
		}
		
		//respond to the action of character size changing
		private void HandleFontSizeChangedAction (object sender, PopupSelectionChangedEventArgs e)
		{
			// For example, e.NewIndex 3 picks fontsizeList[3], which gives a size-32 preview font.
			previewLabel.Font = new Font(GobalInit.FONT_PATH,fontsizeList[e.NewIndex],FontStyle.Regular);
		}

		private void loadWallpaper()
		{
			imagePicker.AddPage(new BackImgSelecterPanel(this, previewbackImg.Image, 0));
		}

		private void writeConfiguration()
		{
			ConfigStorage.setColor(ConfigStorage.CONFIG_KEY_PAGE_BACKGROUNDCOLOR, colorShowerPanel.BackgroundColor);
			ConfigStorage.setColor(ConfigStorage.CONFIG_KEY_PAGE_TEXTCOLOR, colorShowerPanel2.BackgroundColor);
			ConfigStorage.setIntValue(ConfigStorage.CONFIG_KEY_PAGE_ALLOWIMGBACKGROUND, allowbackimg);
			// The size is taken from the preview font, so it is the size last loaded or picked.
			ConfigStorage.setFont(ConfigStorage.CONFIG_KEY_PAGE_FONT,GobalInit.FONT_PATH,previewLabel.Font.Size.ToString());
			ConfigStorage.writeGobalConfig();
		}

		#region Action to Handle
		
		//Called when return button clicked
		//Write the result to ConfigStorage
		private void HandleReturnButtonAction(object sender, TouchEventArgs e)
		{
			// The configuration is written before the parent is refreshed and shown.
			writeConfiguration();

			var transition = new SlideTransition(500.0f,FourWayDirection.Right,MoveTarget.BothScenes,SlideTransitionInterpolator.Linear);
			parent.refreshView();
			UISystem.SetScene(parent,transition);
		}
		
		//Called when User desire to set background color
		private void HandleshowbackColorButtonAction(object sender, TouchEventArgs e)
		{
			ColorPickerDialog dia = new ColorPickerDialog(this,colorShowerPanel);
			dia.Show();
		}
		
		//Called when User desire to set font color
		private void HandleshowfontColorButtonAction(object sender, TouchEventArgs e)
		{
			ColorPickerDialog dia = new ColorPickerDialog(this,colorShowerPanel2);
			dia.Show();
		}
		
		//deal with the Collision Problem ChcekBox might have when being clicked once, it might have three state;
		/*		Checked
		 * 		unChecked
		 * 		Checked && unChecked &&	three		
		 */
		private void HandleCheckBoxChangedAction(object sender, TouchEventArgs e)
		{
			CheckBox currButton = sender as CheckBox;
			if(currButton.Checked)
			{
				if(currButton == imgCheckBox)
					colorCheckBox.Checked = false;
				else
					imgCheckBox.Checked = false;
				
			}else
			{
				// Unchecking the box that is already checked is undone, so tapping it leaves it
				// checked.
				currButton.Checked = true;
			}
			
			if(imgCheckBox.Checked)
				allowbackimg = 1;
			else
				allowbackimg = 0;
			
			refreshPreview();
		}
		
		//Same as tapping the image box: image checked, colour unchecked, preview refreshed
		public void chooseImageBackground()
		{
			imgCheckBox.Checked = true;
			// The event args are null here; the handler never reads them.
			HandleCheckBoxChangedAction(imgCheckBox, null);
		}

		//Back to default setting
		private void HandleresetDefaultButtonAction(object sender, TouchEventArgs e)
		{
			ConfigStorage.setColor(ConfigStorage.CONFIG_KEY_PAGE_TEXTCOLOR,GobalInit.defaultTxtColor);
			ConfigStorage.setColor(ConfigStorage.CONFIG_KEY_PAGE_BACKGROUNDCOLOR,GobalInit.defaultBackColor);
			// writeGobalConfig is not called here, so these defaults reach storage only when OK
			// runs writeConfiguration. The font setting is left unchanged.
			ConfigStorage.setIntValue(ConfigStorage.CONFIG_KEY_PAGE_ALLOWIMGBACKGROUND,1);
			ConfigStorage.setStringValue(ConfigStorage.CONFIG_KEY_PAGE_BACKGROUNDIMAGE,"/Application/assets/manage_background.png");

			// Reloads the widgets and preview from the values just set.
			loadConfiguration();
		}
		#endregion
		//Do Additional stuff when User Clicked CheckBox
		public void refreshPreview()
		{
			if(colorCheckBox.Checked)
			{
				previewbackImg.Alpha = 0f;
				previewPanel.BackgroundColor = colorShowerPanel.BackgroundColor;
				previewLabel.TextColor = colorShowerPanel2.BackgroundColor;
			}
			else
			{
				// Image mode only reveals the image; the panel color and the text color stay as
				// they were.
				previewbackImg.Alpha = 1f;
			}
		}
	}
}
