/*
 * Builds a pop-up about dialog with a logo, two image boxes, three text labels and a return
 * button, laid out for a landscape or portrait screen. The constructor creates and styles the
 * widgets and positions them through SetWidgetLayout. It then fills the texts twice:
 * UpdateLanguage writes fixed literals, and initLanguage immediately replaces them with strings
 * that LanguageTable returns for the current language. Tapping the return button calls Hide. The
 * orientation last applied is kept in a field that the showing and shown handlers switch on.
 */
using System;
using Sce.Pss.HighLevel.UI;

namespace ValvoNix
{
	public class AboutDialog : Dialog
	{
		
	    private ImageBox ImageBox_1;
	    
	    private ImageBox ImageBox_2;
	    
	    private Button returnButton;
	    
	    private Label versionLabel;
	    
	    private Label instroctionLabel;
	    
	    private Label contactLabel;
	    
	    private ImageBox logoImageBox;

	    /// <summary>
	    /// Orientation most recently passed to SetWidgetLayout. It holds the enum default until the
	    /// constructor's layout call sets it to Horizontal.
	    /// </summary>
	    private LayoutOrientation _currentLayoutOrientation;
		
		/// <summary>
		/// Order matters: the widgets must exist before initLanguage writes their Text and before
		/// the handler is attached, because both dereference the fields that InitializeWidget
		/// assigns.
		/// </summary>
		public
		AboutDialog () : base(null, null)
		{
			InitializeWidget();
			// Runs after the UpdateLanguage call inside InitializeWidget, so the language-table
			// strings overwrite the fixed literals written there.
			initLanguage();
			returnButton.ButtonAction += HandleCloseButtonAction;
		}
		
		/// <summary>
		/// Each visible text is looked up by its StrLanguage key through LanguageTable.getStr,
		/// which indexes the row of the currently loaded language. Calling this again after
		/// LanguageTable.loadConfiguration therefore picks up a newly stored language.
		/// </summary>
		public void
		initLanguage()
		{
			returnButton.Text = LanguageTable.getStr(StrLanguage.AD_Return);
			versionLabel.Text = LanguageTable.getStr(StrLanguage.AD_Version);
			instroctionLabel.Text = LanguageTable.getStr(StrLanguage.AD_Instroction);
			contactLabel.Text = LanguageTable.getStr(StrLanguage.AD_contact);

		}
		/// <summary>
		/// Attached in the constructor, so any tap on the return button closes the dialog through
		/// Hide.
		/// </summary>
		void HandleCloseButtonAction (object sender, TouchEventArgs e)
		{
			Hide ();
		}
		/// <summary>
		/// Construction always starts with the 768 by 432 landscape layout.
		/// </summary>
		private  void InitializeWidget()
		{
			InitializeWidget(LayoutOrientation.Horizontal);
		}
		
		/// <summary>
		/// Every widget is created before any is styled, and the children are attached only after
		/// styling. Layout and text are applied last.
		/// </summary>
		private void InitializeWidget(LayoutOrientation orientation)
		{
				this.ImageBox_1 = new ImageBox();
				this.ImageBox_1.Name = "ImageBox_1";
				
				this.ImageBox_2 = new ImageBox();
				this.ImageBox_2.Name = "ImageBox_2";
				
				this.returnButton = new Button();
				this.returnButton.Name = "returnButton";
				
				this.versionLabel = new Label();
				this.versionLabel.Name = "versionLabel";
				
				this.instroctionLabel = new Label();
				this.instroctionLabel.Name = "instroctionLabel";
					
				this.contactLabel = new Label();
				this.contactLabel.Name = "contactLabel";
				
				this.logoImageBox = new ImageBox();
				this.logoImageBox.Name = "logoImageBox";
				this.returnButton.TextColor = new UIColor(0f,0f,0f,1f);
				// Every text uses the font at GobalInit.FONT_PATH. The sizes differ per widget: 25
				// here, 20 for the version, 30 for the instruction and 25 for the contact line.
				this.returnButton.TextFont = new Sce.Pss.Core.Imaging.Font(GobalInit.FONT_PATH, 25, Sce.Pss.Core.Imaging.FontStyle.Regular);
				// Custom style makes the button draw the normal and pressed background images set
				// below.
				this.returnButton.Style = ButtonStyle.Custom;
				CustomButtonImageSettings returnButtonCustomImage = new CustomButtonImageSettings();
				returnButtonCustomImage.BackgroundNormalImage = new ImageAsset("/Application/assets/button_normal.png");
				returnButtonCustomImage.BackgroundPressedImage = new ImageAsset("/Application/assets/button_pressed.png");
				returnButtonCustomImage.BackgroundDisabledImage = null;
				// The margins keep 42 units at the left and right and 19 at the top and bottom
				// unscaled, so the image corners keep their shape when stretched to the 214 by 56
				// button.
				returnButtonCustomImage.BackgroundNinePatchMargin = 
					new NinePatchMargin(42, 19, 42, 19);
				returnButton.CustomImage = returnButtonCustomImage;
				
				this.versionLabel.TextColor = new UIColor(0f,0f,0f,1f);
				this.versionLabel.Font = new Sce.Pss.Core.Imaging.Font(GobalInit.FONT_PATH, 20, Sce.Pss.Core.Imaging.FontStyle.Regular);
				// Char breaking lets text wrap between any two characters. The instruction label
				// below breaks only at words and is centred.
				this.versionLabel.LineBreak = LineBreak.Char;
				
				this.instroctionLabel.TextColor = new UIColor(0f,0f,0f,1f);
				this.instroctionLabel.Font = new Sce.Pss.Core.Imaging.Font(GobalInit.FONT_PATH, 30, Sce.Pss.Core.Imaging.FontStyle.Regular);
				this.instroctionLabel.LineBreak = LineBreak.Word;
				this.instroctionLabel.HorizontalAlignment = HorizontalAlignment.Center;
				this.contactLabel.TextColor = new UIColor(0f,0f,0f,1f);
				this.contactLabel.Font = new Sce.Pss.Core.Imaging.Font(GobalInit.FONT_PATH, 25, Sce.Pss.Core.Imaging.FontStyle.Regular);
				this.contactLabel.LineBreak = LineBreak.Char;
				this.contactLabel.VerticalAlignment =  VerticalAlignment.Top;
				this.logoImageBox.Image = new ImageAsset("/Application/assets/logo.png");
				// AspectInside scales the logo to fit inside its box without changing its
				// proportions. In landscape that box is 267 by 69.
				this.logoImageBox.ImageScaleType = ImageScaleType.AspectInside;
				this.BackgroundStyle = DialogBackgroundStyle.Custom;
				this.CustomBackgroundImage = new ImageAsset("/Application/assets/dlgbackground.png");
				// Nine-patch margins of 80 by 70 keep the dialog frame's corners unscaled at
				// either dialog size.
				this.CustomBackgroundNinePatchMargin = new NinePatchMargin(80, 70, 80, 70);
				// Alpha 0 makes this background color fully transparent.
				this.CustomBackgroundColor = new UIColor(0f, 0f, 0f, 0f);
				this.AddChildLast(this.ImageBox_1);
				this.AddChildLast(this.ImageBox_2);
				this.AddChildLast(this.returnButton);
				this.AddChildLast(this.versionLabel);
				this.AddChildLast(this.instroctionLabel);
				this.AddChildLast(this.contactLabel);
				this.AddChildLast(this.logoImageBox);
				// Effects used when the dialog appears and when Hide closes it.
				this.ShowEffect = new BunjeeJumpEffect();
				this.HideEffect = new TiltDropEffect();
			
			// Layout runs after all children exist, because SetWidgetLayout positions each field
			// directly.
			this.SetWidgetLayout(orientation);
			// Writes fixed literals, which the constructor overwrites right after through
			// initLanguage.
			this.UpdateLanguage();
		}
		/// <summary>
		/// Sets an absolute position and size for the dialog and each child: 432 by 768 for
		/// portrait and 768 by 432 for landscape. Any other orientation value matches no case and
		/// leaves the layout untouched, but it is still recorded.
		/// </summary>
		public void SetWidgetLayout(LayoutOrientation orientation)
		{
			switch(orientation)
			{
				case LayoutOrientation.Vertical:
					this.SetPosition(0f,0f);
					this.SetSize(432f,768f);
					this.Anchors = Anchors.None;
					this.ImageBox_1.SetPosition(45f,79f);
					this.ImageBox_1.SetSize(200f,200f);
					// Anchoring top, left, width and height keeps this box's offset and size
					// fixed. Every child below uses the same anchor set.
					this.ImageBox_1.Anchors =
						Anchors.Top |
						Anchors.Height |
						Anchors.Left |
						Anchors.Width;
					this.ImageBox_1.Visible = true;
					this.ImageBox_2.SetPosition(519f,95f);
					this.ImageBox_2.SetSize(200f,200f);
					this.ImageBox_2.Anchors =
						Anchors.Top |
						Anchors.Height |
						Anchors.Left |
						Anchors.Width;
					this.ImageBox_2.Visible = true;
					this.returnButton.SetPosition(260f,354f);
					this.returnButton.SetSize(214f,56f);
					this.returnButton.Anchors =
						Anchors.Top |
						Anchors.Height |
						Anchors.Left |
						Anchors.Width;
					this.returnButton.Visible = true;
					this.versionLabel.SetPosition(331f,125f);
					this.versionLabel.SetSize(214f,36f);
					this.versionLabel.Anchors =
						Anchors.Top |
						Anchors.Height |
						Anchors.Left |
						Anchors.Width;
					this.versionLabel.Visible = true;
					this.instroctionLabel.SetPosition(182f,158f);
					this.instroctionLabel.SetSize(214f,36f);
					this.instroctionLabel.Anchors =
						Anchors.Top |
						Anchors.Height |
						Anchors.Left |
						Anchors.Width;
					this.instroctionLabel.Visible = true;
					this.contactLabel.SetPosition(349f,265f);
					this.contactLabel.SetSize(214f,36f);
					this.contactLabel.Anchors =
						Anchors.Top |
						Anchors.Height |
						Anchors.Left |
						Anchors.Width;
					this.contactLabel.Visible = true;
					this.logoImageBox.SetPosition(254f,16f);
					this.logoImageBox.SetSize(200f,200f);
					this.logoImageBox.Anchors =
						Anchors.Top |
						Anchors.Height |
						Anchors.Left |
						Anchors.Width;
					this.logoImageBox.Visible = true;
					break;
					
				case LayoutOrientation.Horizontal:
					this.SetPosition(0f,0f);
					this.SetSize(768f,432f);
					this.Anchors = Anchors.None;
					this.ImageBox_1.SetPosition(25f,125f);
					this.ImageBox_1.SetSize(157f,157f);
					this.ImageBox_1.Anchors =
						Anchors.Top |
						Anchors.Height |
						Anchors.Left |
						Anchors.Width;
					this.ImageBox_1.Visible = true;
					this.ImageBox_2.SetPosition(580f,125f);
					this.ImageBox_2.SetSize(157f,157f);
					this.ImageBox_2.Anchors =
						Anchors.Top |
						Anchors.Height |
						Anchors.Left |
						Anchors.Width;
					this.ImageBox_2.Visible = true;
					this.returnButton.SetPosition(262f,349f);
					this.returnButton.SetSize(214f,56f);
					this.returnButton.Anchors =
						Anchors.Top |
						Anchors.Height |
						Anchors.Left |
						Anchors.Width;
					this.returnButton.Visible = true;
					this.versionLabel.SetPosition(407f,88f);
					this.versionLabel.SetSize(214f,36f);
					this.versionLabel.Anchors =
						Anchors.Top |
						Anchors.Height |
						Anchors.Left |
						Anchors.Width;
					this.versionLabel.Visible = true;
					this.instroctionLabel.SetPosition(93f,133f);
					// In landscape the instruction and contact labels get wide boxes, 581 by 83
					// and 647 by 94, so their wrapped text has room. In portrait both are 214 by
					// 36.
					this.instroctionLabel.SetSize(581f,83f);
					this.instroctionLabel.Anchors =
						Anchors.Top |
						Anchors.Height |
						Anchors.Left |
						Anchors.Width;
					this.instroctionLabel.Visible = true;
					this.contactLabel.SetPosition(54f,236f);
					this.contactLabel.SetSize(647f,94f);
					this.contactLabel.Anchors =
						Anchors.Top |
						Anchors.Height |
						Anchors.Left |
						Anchors.Width;
					this.contactLabel.Visible = true;
					this.logoImageBox.SetPosition(235f,19f);
					this.logoImageBox.SetSize(267f,69f);
					this.logoImageBox.Anchors =
						Anchors.Top |
						Anchors.Height |
						Anchors.Left |
						Anchors.Width;
					this.logoImageBox.Visible = true;
					break;
			}
			// Recorded after the switch, so the showing and shown handlers see whatever value was
			// last passed in.
			_currentLayoutOrientation = orientation;
		}
		
		/// <summary>
		/// Writes fixed text in one language regardless of the stored setting. In the constructor's
		/// sequence it only shows until initLanguage replaces it.
		/// </summary>
		public void UpdateLanguage()
		{
			returnButton.Text = "点我返回";
			versionLabel.Text = "Beta V0.7.4.2";
			instroctionLabel.Text = "首届华人PS Suite编程大赛 参赛作品";
			contactLabel.Text = "如有Bug 请联系：reader.dev@mail.example";			
		}
		
		/// <summary>
		/// Branches on the orientation saved by SetWidgetLayout. Neither case takes any action.
		/// </summary>
		private void onShowing(object sender, EventArgs e)
		{
			switch(_currentLayoutOrientation)
			{
				case LayoutOrientation.Vertical:
					break;
				case LayoutOrientation.Horizontal:
					break;
			}
		}
		
		/// <summary>
		/// Same branching as onShowing, and again neither case acts.
		/// </summary>
		private void onShown(object sender, EventArgs e)
		{
			switch(_currentLayoutOrientation)
			{
				case LayoutOrientation.Vertical:
					break;
				case LayoutOrientation.Horizontal:
					break;
			}
		}
	}
	
}
