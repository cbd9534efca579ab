/*
 * Builds the settings screen's widget tree, then gives it a layout and starting texts.
 * InitializeWidget creates every widget and styles it. It nests children into their panels and
 * attaches the top-level widgets to the scene's root, then calls SetWidgetLayout and
 * UpdateLanguage in that order. SetWidgetLayout picks a portrait or a landscape set of positions
 * and sizes and records which one it applied. The widget fields are shared with the other part of
 * SettingsScene, which wires their events, loads stored settings into them and overwrites the
 * texts and list items set here.
 */
using System;
using Sce.Pss.Core;
using Sce.Pss.Core.Imaging;
using Sce.Pss.HighLevel.UI;

namespace ValvoNix
{
	partial class SettingsScene
	{
		/// <summary>
		/// These fields are assigned only in InitializeWidget. The other part of the class reads
		/// them after construction, so it must not touch them before InitializeWidget has run.
		/// </summary>
		ImageBox backgroundImg;
		Panel previewPanel;
		ImageBox previewbackImg;
		Label previewLabel;
		Panel groupPanel;
		Label readBackgroundLabel;
		Label imageLabel;
		Label colorLabel;
		CheckBox colorCheckBox;
		CheckBox imgCheckBox;
		/// <summary>
		/// Its BackgroundColor shows the chosen page background color. The other part of the class
		/// loads that color into this property and writes it back to configuration from here.
		/// </summary>
		Panel colorShowerPanel;
		Button showbackColorButton;
		PagePanel imagePicker;
		Label Label;
		PopupList fontstyleSelector;
		Button resetDefaultButton;
		Button okandReturnButton;
		Label fontStyle_Label;
		PopupList fontSizeSelector;
		Label fontSizeLabel;
		Label Label_1;
		/// <summary>
		/// Same role as colorShowerPanel, but for the page text color.
		/// </summary>
		Panel colorShowerPanel2;
		Button showfontColorButton;

		/// <summary>
		/// Holds the orientation passed to the last SetWidgetLayout call, stored after the widgets
		/// have been placed.
		/// </summary>
		private LayoutOrientation _currentLayoutOrientation;

		/// <summary>
		/// Uses the landscape layout. SetWidgetLayout special-cases only Vertical, so Horizontal
		/// falls into its default branch at 960 by 544.
		/// </summary>
		private void InitializeWidget()
		{
			InitializeWidget(LayoutOrientation.Horizontal);
		}

		/// <summary>
		/// Every widget is constructed before any is styled or nested, because the AddChildLast
		/// calls below pass widgets that must already exist. SetWidgetLayout touches each field, so
		/// it runs only after all of them are built.
		/// </summary>
		private void InitializeWidget(LayoutOrientation orientation)
		{
			backgroundImg = new ImageBox();
			backgroundImg.Name = "backgroundImg";
			previewPanel = new Panel();
			previewPanel.Name = "previewPanel";
			previewbackImg = new ImageBox();
			previewbackImg.Name = "previewbackImg";
			previewLabel = new Label();
			previewLabel.Name = "previewLabel";
			groupPanel = new Panel();
			groupPanel.Name = "groupPanel";
			readBackgroundLabel = new Label();
			readBackgroundLabel.Name = "readBackgroundLabel";
			imageLabel = new Label();
			imageLabel.Name = "imageLabel";
			colorLabel = new Label();
			colorLabel.Name = "colorLabel";
			colorCheckBox = new CheckBox();
			colorCheckBox.Name = "colorCheckBox";
			imgCheckBox = new CheckBox();
			imgCheckBox.Name = "imgCheckBox";
			colorShowerPanel = new Panel();
			colorShowerPanel.Name = "colorShowerPanel";
			showbackColorButton = new Button();
			showbackColorButton.Name = "showbackColorButton";
			imagePicker = new PagePanel();
			imagePicker.Name = "imagePicker";
			Label = new Label();
			Label.Name = "Label";
			fontstyleSelector = new PopupList();
			fontstyleSelector.Name = "fontstyleSelector";
			resetDefaultButton = new Button();
			resetDefaultButton.Name = "resetDefaultButton";
			okandReturnButton = new Button();
			okandReturnButton.Name = "okandReturnButton";
			fontStyle_Label = new Label();
			fontStyle_Label.Name = "fontStyle_Label";
			fontSizeSelector = new PopupList();
			fontSizeSelector.Name = "fontSizeSelector";
			fontSizeLabel = new Label();
			fontSizeLabel.Name = "fontSizeLabel";
			Label_1 = new Label();
			Label_1.Name = "Label_1";
			colorShowerPanel2 = new Panel();
			colorShowerPanel2.Name = "colorShowerPanel2";
			showfontColorButton = new Button();
			showfontColorButton.Name = "showfontColorButton";

			// backgroundImg
			backgroundImg.Image = new ImageAsset("/Application/assets/manage_background.png");

			// previewLabel
			previewLabel.TextColor = new UIColor(0f, 0f, 0f, 1f);
			// Size 25 is only a starting value. loadConfiguration and HandleFontSizeChangedAction
			// replace this font with one of the stored or selected size, from the same font path.
			previewLabel.Font = new Font(GobalInit.FONT_PATH, 25, FontStyle.Regular);
			// Character line breaks let wrapping happen between any two characters, not only at
			// spaces.
			previewLabel.LineBreak = LineBreak.Character;
			// Pins the preview text to the top edge of its area.
			previewLabel.VerticalAlignment = VerticalAlignment.Top;

			// previewPanel
			previewPanel.Clip = true;
			// The panel stays grey until loadConfiguration replaces this color with the stored
			// background color.
			previewPanel.BackgroundColor = new UIColor(0.6f, 0.6f, 0.6f, 1f);
			// The image is added before the label so that the label, as the later child, is drawn
			// over it. loadConfiguration and refreshPreview hide or show the image through its
			// Alpha, which lets this panel's color show through when Alpha is 0.
			previewPanel.AddChildLast(previewbackImg);
			previewPanel.AddChildLast(previewLabel);

			// readBackgroundLabel
			readBackgroundLabel.TextColor = new UIColor(0f, 0f, 0f, 1f);
			readBackgroundLabel.Font = new Font(GobalInit.FONT_PATH, 25, FontStyle.Regular);
			readBackgroundLabel.LineBreak = LineBreak.Character;

			// imageLabel
			imageLabel.TextColor = new UIColor(0f, 0f, 0f, 1f);
			imageLabel.Font = new Font(GobalInit.FONT_PATH, 25, FontStyle.Regular);
			imageLabel.LineBreak = LineBreak.Character;

			// colorLabel
			colorLabel.TextColor = new UIColor(0f, 0f, 0f, 1f);
			colorLabel.Font = new Font(GobalInit.FONT_PATH, 25, FontStyle.Regular);
			colorLabel.LineBreak = LineBreak.Character;

			// colorCheckBox
			colorCheckBox.Style = CheckBoxStyle.RadioButton;

			// imgCheckBox
			imgCheckBox.Style = CheckBoxStyle.RadioButton;

			// showbackColorButton
			showbackColorButton.TextColor = new UIColor(0f, 0f, 0f, 1f);
			showbackColorButton.TextFont = new Font(GobalInit.FONT_PATH, 25, FontStyle.Regular);
			// A filter color with zero alpha hides the button's own background, so the swatch
			// panel's color shows behind the button.
			showbackColorButton.BackgroundFilterColor = new UIColor(1f, 1f, 1f, 0f);

			// colorShowerPanel
			colorShowerPanel.Clip = true;
			colorShowerPanel.BackgroundColor = new UIColor(0.6f, 0.6f, 0.6f, 1f);
			// In landscape the button covers the whole 86 by 56 swatch, so a tap anywhere on the
			// swatch reaches the button's handler, which opens the color picker.
			colorShowerPanel.AddChildLast(showbackColorButton);

			// groupPanel
			groupPanel.Clip = true;
			// The low alpha makes this panel a faint tint over the background image rather than an
			// opaque block.
			groupPanel.BackgroundColor = new UIColor(0.45490196f, 0.9490196f, 0.22745098f, 0.09803922f);
			groupPanel.AddChildLast(readBackgroundLabel);
			groupPanel.AddChildLast(imageLabel);
			groupPanel.AddChildLast(colorLabel);
			// Both radio-style checkboxes share this panel. Keeping exactly one of them checked is
			// the job of HandleCheckBoxChangedAction, which the other part of the class attaches
			// to both.
			groupPanel.AddChildLast(colorCheckBox);
			groupPanel.AddChildLast(imgCheckBox);
			groupPanel.AddChildLast(colorShowerPanel);
			// The picker is empty here; its page is added later by loadWallpaper.
			groupPanel.AddChildLast(imagePicker);

			// Label
			Label.TextColor = new UIColor(0f, 0f, 0f, 1f);
			// Size 30, against the 25 used for every other text in this method.
			Label.Font = new Font(GobalInit.FONT_PATH, 30, FontStyle.Regular);
			Label.LineBreak = LineBreak.Character;

			// fontstyleSelector
			fontstyleSelector.TextColor = new UIColor(0f, 0f, 0f, 1f);
			fontstyleSelector.Font = new Font(GobalInit.FONT_PATH, 25, FontStyle.Regular);

			// resetDefaultButton
			resetDefaultButton.TextColor = new UIColor(0f, 0f, 0f, 1f);
			resetDefaultButton.TextFont = new Font(GobalInit.FONT_PATH, 25, FontStyle.Regular);
			// The Custom style makes the button draw the images from CustomButtonImageSettings
			// instead of its default look.
			resetDefaultButton.Style = ButtonStyle.Custom;
			CustomButtonImageSettings resetImage = new CustomButtonImageSettings();
			resetImage.BackgroundNormalImage = new ImageAsset("/Application/assets/button_normal.png");
			resetImage.BackgroundPressedImage = new ImageAsset("/Application/assets/button_pressed.png");
			resetImage.BackgroundDisabledImage = null;
			// The nine-patch margins keep 42 pixels at the left and right edges and 19 at the top
			// and bottom unscaled. This lets the button art stretch to 214 or 255 pixels wide
			// without distorting its edges.
			resetImage.BackgroundNinePatchMargin = new NinePatchMargin(42, 19, 42, 19);
			resetDefaultButton.CustomImage = resetImage;

			// okandReturnButton
			okandReturnButton.TextColor = new UIColor(0f, 0f, 0f, 1f);
			okandReturnButton.TextFont = new Font(GobalInit.FONT_PATH, 25, FontStyle.Regular);
			okandReturnButton.Style = ButtonStyle.Custom;
			// A separate settings object that uses the same images and margins as resetImage.
			CustomButtonImageSettings okImage = new CustomButtonImageSettings();
			okImage.BackgroundNormalImage = new ImageAsset("/Application/assets/button_normal.png");
			okImage.BackgroundPressedImage = new ImageAsset("/Application/assets/button_pressed.png");
			okImage.BackgroundDisabledImage = null;
			okImage.BackgroundNinePatchMargin = new NinePatchMargin(42, 19, 42, 19);
			okandReturnButton.CustomImage = okImage;

			// fontStyle_Label
			fontStyle_Label.TextColor = new UIColor(0f, 0f, 0f, 1f);
			fontStyle_Label.Font = new Font(GobalInit.FONT_PATH, 25, FontStyle.Regular);
			fontStyle_Label.LineBreak = LineBreak.Character;

			// fontSizeSelector
			fontSizeSelector.TextColor = new UIColor(0f, 0f, 0f, 1f);
			fontSizeSelector.Font = new Font(GobalInit.FONT_PATH, 25, FontStyle.Regular);

			// fontSizeLabel
			fontSizeLabel.TextColor = new UIColor(0f, 0f, 0f, 1f);
			fontSizeLabel.Font = new Font(GobalInit.FONT_PATH, 25, FontStyle.Regular);
			fontSizeLabel.LineBreak = LineBreak.Character;

			// Label_1
			Label_1.TextColor = new UIColor(0f, 0f, 0f, 1f);
			Label_1.Font = new Font(GobalInit.FONT_PATH, 25, FontStyle.Regular);
			Label_1.LineBreak = LineBreak.Character;

			// showfontColorButton
			showfontColorButton.TextColor = new UIColor(0f, 0f, 0f, 1f);
			showfontColorButton.TextFont = new Font(GobalInit.FONT_PATH, 25, FontStyle.Regular);
			// Same transparent-filter setup as showbackColorButton, so the color of
			// colorShowerPanel2 shows through.
			showfontColorButton.BackgroundFilterColor = new UIColor(1f, 1f, 1f, 0f);

			// colorShowerPanel2
			colorShowerPanel2.Clip = true;
			colorShowerPanel2.BackgroundColor = new UIColor(0.6f, 0.6f, 0.6f, 1f);
			colorShowerPanel2.AddChildLast(showfontColorButton);

			// SettingsScene
			this.RootWidget.AddChildLast(backgroundImg);
			this.RootWidget.AddChildLast(previewPanel);
			this.RootWidget.AddChildLast(groupPanel);
			this.RootWidget.AddChildLast(Label);
			this.RootWidget.AddChildLast(fontstyleSelector);
			this.RootWidget.AddChildLast(resetDefaultButton);
			this.RootWidget.AddChildLast(okandReturnButton);
			this.RootWidget.AddChildLast(fontStyle_Label);
			this.RootWidget.AddChildLast(fontSizeSelector);
			this.RootWidget.AddChildLast(fontSizeLabel);
			this.RootWidget.AddChildLast(Label_1);
			this.RootWidget.AddChildLast(colorShowerPanel2);

			// Layout runs before texts. Nothing in UpdateLanguage depends on positions, but both
			// steps need all the widgets created above.
			SetWidgetLayout(orientation);

			UpdateLanguage();
		}

		/// <summary>
		/// Positions are relative to each widget's parent, so children such as previewbackImg and
		/// showbackColorButton are placed inside their panels. Vertical switches to a 544 by 960
		/// design size, and every other orientation takes the default branch. Each branch sets
		/// position, size, anchors and visibility for every widget, so a new widget must be added
		/// to both branches.
		/// </summary>
		public void SetWidgetLayout(LayoutOrientation orientation)
		{
			switch (orientation)
			{
			case LayoutOrientation.Vertical:
				// DesignWidth and DesignHeight set the coordinate space in which every SetPosition
				// and SetSize value below is measured.
				this.DesignWidth = 544;
				this.DesignHeight = 960;

				backgroundImg.SetPosition(0, 0);
				backgroundImg.SetSize(200, 200);
				backgroundImg.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				backgroundImg.Visible = true;

				previewPanel.SetPosition(64, 17);
				previewPanel.SetSize(100, 100);
				previewPanel.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				previewPanel.Visible = true;

				previewbackImg.SetPosition(570, 28);
				previewbackImg.SetSize(200, 200);
				previewbackImg.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				previewbackImg.Visible = true;

				previewLabel.SetPosition(570, 33);
				previewLabel.SetSize(214, 36);
				previewLabel.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				previewLabel.Visible = true;

				groupPanel.SetPosition(7, 120);
				groupPanel.SetSize(100, 100);
				groupPanel.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				groupPanel.Visible = true;

				readBackgroundLabel.SetPosition(47, 26);
				readBackgroundLabel.SetSize(214, 36);
				readBackgroundLabel.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				readBackgroundLabel.Visible = true;

				imageLabel.SetPosition(-57, 99);
				imageLabel.SetSize(214, 36);
				imageLabel.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				imageLabel.Visible = true;

				colorLabel.SetPosition(-20, 237);
				colorLabel.SetSize(214, 36);
				colorLabel.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				colorLabel.Visible = true;

				colorCheckBox.SetPosition(35, 100);
				colorCheckBox.SetSize(56, 56);
				colorCheckBox.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				colorCheckBox.Visible = true;

				imgCheckBox.SetPosition(44, 38);
				imgCheckBox.SetSize(56, 56);
				imgCheckBox.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				imgCheckBox.Visible = true;

				colorShowerPanel.SetPosition(172, 208);
				colorShowerPanel.SetSize(100, 100);
				colorShowerPanel.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				colorShowerPanel.Visible = true;

				showbackColorButton.SetPosition(102, 243);
				showbackColorButton.SetSize(214, 56);
				showbackColorButton.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				showbackColorButton.Visible = true;

				imagePicker.SetPosition(280, 64);
				imagePicker.SetSize(100, 50);
				imagePicker.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				imagePicker.Visible = true;

				Label.SetPosition(25, 14);
				Label.SetSize(214, 36);
				Label.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				Label.Visible = true;

				fontstyleSelector.SetPosition(475, 407);
				fontstyleSelector.SetSize(360, 56);
				fontstyleSelector.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				fontstyleSelector.Visible = true;

				resetDefaultButton.SetPosition(681, 488);
				resetDefaultButton.SetSize(214, 56);
				resetDefaultButton.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				resetDefaultButton.Visible = true;

				okandReturnButton.SetPosition(649, 478);
				okandReturnButton.SetSize(214, 56);
				okandReturnButton.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				okandReturnButton.Visible = true;

				fontStyle_Label.SetPosition(487, 286);
				fontStyle_Label.SetSize(214, 36);
				fontStyle_Label.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				fontStyle_Label.Visible = true;

				fontSizeSelector.SetPosition(475, 407);
				fontSizeSelector.SetSize(360, 56);
				fontSizeSelector.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				fontSizeSelector.Visible = true;

				fontSizeLabel.SetPosition(478, 387);
				fontSizeLabel.SetSize(214, 36);
				fontSizeLabel.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				fontSizeLabel.Visible = true;

				Label_1.SetPosition(-64, 326);
				Label_1.SetSize(214, 36);
				Label_1.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				Label_1.Visible = true;

				colorShowerPanel2.SetPosition(172, 208);
				colorShowerPanel2.SetSize(100, 100);
				colorShowerPanel2.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				colorShowerPanel2.Visible = true;

				showfontColorButton.SetPosition(-69, -112);
				showfontColorButton.SetSize(214, 56);
				showfontColorButton.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				showfontColorButton.Visible = true;

				break;

			default:
				// Landscape design space; backgroundImg below is sized to fill it exactly at 960
				// by 544.
				this.DesignWidth = 960;
				this.DesignHeight = 544;

				backgroundImg.SetPosition(0, 0);
				backgroundImg.SetSize(960, 544);
				backgroundImg.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				backgroundImg.Visible = true;

				previewPanel.SetPosition(570, 28);
				previewPanel.SetSize(373, 229);
				previewPanel.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				previewPanel.Visible = true;

				// The image and the label fill previewPanel at 373 by 229, with the label one
				// pixel shorter, so the preview shows the whole text area over the chosen
				// background.
				previewbackImg.SetPosition(0, 0);
				previewbackImg.SetSize(373, 229);
				previewbackImg.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				previewbackImg.Visible = true;

				previewLabel.SetPosition(0, 0);
				previewLabel.SetSize(373, 228);
				previewLabel.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				previewLabel.Visible = true;

				groupPanel.SetPosition(15, 79);
				// At 544 wide from x 15, groupPanel spans x 15 to 559, and previewPanel starts at
				// x 570, which leaves an 11 pixel gap between them.
				groupPanel.SetSize(544, 249);
				groupPanel.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				groupPanel.Visible = true;

				readBackgroundLabel.SetPosition(7, 15);
				readBackgroundLabel.SetSize(199, 33);
				readBackgroundLabel.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				readBackgroundLabel.Visible = true;

				imageLabel.SetPosition(24, 92);
				imageLabel.SetSize(69, 35);
				imageLabel.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				imageLabel.Visible = true;

				colorLabel.SetPosition(24, 184);
				colorLabel.SetSize(67, 36);
				colorLabel.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				colorLabel.Visible = true;

				// The checkboxes sit at x 103 beside their labels. colorCheckBox is at y 182 next
				// to colorLabel at y 184, and imgCheckBox is at y 88 next to imageLabel at y 92.
				colorCheckBox.SetPosition(103, 182);
				colorCheckBox.SetSize(39, 39);
				colorCheckBox.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				colorCheckBox.Visible = true;

				imgCheckBox.SetPosition(103, 88);
				imgCheckBox.SetSize(39, 39);
				imgCheckBox.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				imgCheckBox.Visible = true;

				colorShowerPanel.SetPosition(156, 177);
				colorShowerPanel.SetSize(86, 56);
				colorShowerPanel.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				colorShowerPanel.Visible = true;

				showbackColorButton.SetPosition(0, 0);
				showbackColorButton.SetSize(86, 56);
				showbackColorButton.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				showbackColorButton.Visible = true;

				// The picker spans y 59 to 147, covering the imgCheckBox row. The color swatch
				// sits on the colorCheckBox row at y 177.
				imagePicker.SetPosition(156, 59);
				imagePicker.SetSize(346, 88);
				imagePicker.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				imagePicker.Visible = true;

				Label.SetPosition(15, 21);
				Label.SetSize(214, 36);
				Label.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				Label.Visible = true;

				fontstyleSelector.SetPosition(681, 282);
				fontstyleSelector.SetSize(203, 56);
				fontstyleSelector.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				fontstyleSelector.Visible = true;

				// Reset sits on the left and OK on the right of the bottom row; both are at y 471
				// and 255 wide.
				resetDefaultButton.SetPosition(100, 471);
				resetDefaultButton.SetSize(255, 56);
				resetDefaultButton.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				resetDefaultButton.Visible = true;

				okandReturnButton.SetPosition(624, 471);
				okandReturnButton.SetSize(255, 56);
				okandReturnButton.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				okandReturnButton.Visible = true;

				fontStyle_Label.SetPosition(585, 295);
				fontStyle_Label.SetSize(65, 36);
				fontStyle_Label.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				fontStyle_Label.Visible = true;

				fontSizeSelector.SetPosition(681, 362);
				fontSizeSelector.SetSize(203, 56);
				fontSizeSelector.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				fontSizeSelector.Visible = true;

				fontSizeLabel.SetPosition(586, 372);
				fontSizeLabel.SetSize(64, 36);
				fontSizeLabel.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				fontSizeLabel.Visible = true;

				Label_1.SetPosition(40, 367);
				Label_1.SetSize(117, 36);
				Label_1.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				Label_1.Visible = true;

				// colorShowerPanel2 is a root-level widget placed in scene coordinates, unlike
				// colorShowerPanel, which sits inside groupPanel.
				colorShowerPanel2.SetPosition(172, 356);
				colorShowerPanel2.SetSize(86, 56);
				colorShowerPanel2.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				colorShowerPanel2.Visible = true;

				showfontColorButton.SetPosition(0, 0);
				showfontColorButton.SetSize(86, 56);
				showfontColorButton.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				showfontColorButton.Visible = true;

				break;
			}
			// Recorded only after every widget has been placed.
			_currentLayoutOrientation = orientation;
		}

		/// <summary>
		/// Sets fixed texts and gives each PopupList a single empty item. The constructor that
		/// takes a parent later refills the font lists in initlizeSizeAndFont and replaces these
		/// texts in initLanguage. These values therefore remain only when the parameterless
		/// constructor is used.
		/// </summary>
		public void UpdateLanguage()
		{
			previewLabel.Text = "label";

			readBackgroundLabel.Text = "阅读背景";

			imageLabel.Text = "图案";

			colorLabel.Text = "颜色";

			Label.Text = "设置";

			// Clearing first stops repeated calls from piling up items. Index 0 is valid because
			// exactly one item is added.
			fontstyleSelector.ListItems.Clear();
			fontstyleSelector.ListItems.AddRange(new string[]
			{
				""
			});
			fontstyleSelector.SelectedIndex = 0;

			resetDefaultButton.Text = "恢复默认";

			okandReturnButton.Text = "确定";

			fontStyle_Label.Text = "字体";

			fontSizeSelector.ListItems.Clear();
			fontSizeSelector.ListItems.AddRange(new string[]
			{
				""
			});
			fontSizeSelector.SelectedIndex = 0;

			fontSizeLabel.Text = "字号";

			Label_1.Text = "字体颜色";
		}

		private void onShowing(object sender, EventArgs e)
		{
		}

		private void onShown(object sender, EventArgs e)
		{
		}
	}
}
