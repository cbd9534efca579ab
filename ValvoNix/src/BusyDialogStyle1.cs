/*
 * Shows a busy state while an operation runs and can switch into an error state in place. Both
 * constructors build the widgets, then hide the return button and wire it to close the dialog; the
 * string constructor also shows GobalInit.goodimg with the given message. errorStatus replaces the
 * message, swaps in GobalInit.badimg, stops and hides the indicator and reveals the return button,
 * whose press hides the dialog. SetWidgetLayout marks every child visible, so calling it after
 * construction or after errorStatus undoes those visibility settings.
 */
using System;
using Sce.Pss.HighLevel.UI;
using Sce.Pss.Core;
using Sce.Pss.Core.Graphics;
using Sce.Pss.Core.Imaging;
using ValvoNix;

namespace ValvoNix
{
    /// <summary>
    /// Busy dialog with an indicator, a status image and a return button.
    /// </summary>
    public class BusyDialogStyle1 : Dialog
    {
        private Label infoLabel;
        private BusyIndicator busyIndicator;
        private ImageBox ImageBox_1;
        private Button returnButton;
		/// <summary>
		/// Orientation last passed to SetWidgetLayout; onShowing and onShown switch on it.
		/// </summary>
		private LayoutOrientation _currentLayoutOrientation;
		
        /// <summary>
        /// Passes null for both base arguments; the label keeps the UpdateLanguage text and the
        /// image box stays empty until errorStatus assigns an image.
        /// </summary>
        public BusyDialogStyle1() : 
                base(null, null)
        {
            InitializeWidget();

            // Hiding must follow InitializeWidget, because its layout step sets this button
            // visible.
            returnButton.Visible = false;
            returnButton.ButtonAction += HandleRetrunAction;
        }

        /// <summary>
        /// Uses the parameterless base constructor implicitly, unlike the other constructor.
        /// </summary>
        public BusyDialogStyle1(string infoString) 
        {
            InitializeWidget();
            ImageBox_1.Image = GobalInit.goodimg;

            // Set after InitializeWidget so it replaces the literal text that UpdateLanguage
            // writes.
            infoLabel.Text = infoString;

            returnButton.Visible = false;
            returnButton.ButtonAction += HandleRetrunAction;
        }

        public void HandleRetrunAction(Object sender, TouchEventArgs e)
        {
            // Hide plays the TiltDropEffect assigned as HideEffect in InitializeWidget.
            this.Hide();
        }

        public void errorStatus(string errorinfo)
        {
            // The indicator is both stopped and hidden while the return button is shown, so in
            // landscape the button takes over the area the indicator occupied.
            infoLabel.Text = errorinfo;
            ImageBox_1.Image = GobalInit.badimg;
            busyIndicator.Stop();
            busyIndicator.Visible = false;
            returnButton.Visible = true;
        }

        public BusyIndicator iBusyIndicator
        {
            // Exposes the indicator so outside code can control it; errorStatus stops it on its
            // own.
            get { return busyIndicator; }
        }
		private void InitializeWidget ()
		{
			// Unknown falls to the default branch of SetWidgetLayout, giving the 500 by 200
			// landscape layout.
			InitializeWidget(LayoutOrientation.Unknown);
		}

		private void InitializeWidget (LayoutOrientation orientation)
		{
			// Construct all widgets
			infoLabel = new Label();
			infoLabel.Name = "infoLabel";
			
			busyIndicator = new BusyIndicator();
			busyIndicator.Name = "busyIndicator";
			
			ImageBox_1 = new ImageBox();
			ImageBox_1.Name = "ImageBox_1";
			
			returnButton = new Button();
			returnButton.Name = "returnButton";
			

			// Set properties for all widgets
			infoLabel.TextColor = new UIColor(0.0f, 0.0f, 0.0f, 1.0f);
			infoLabel.Font = new Font(GobalInit.FONT_PATH, 25, FontStyle.Regular);
			infoLabel.LineBreak = LineBreak.Clip;
			infoLabel.VerticalAlignment = VerticalAlignment.Top;
			
			returnButton.TextColor = new UIColor(0.0f, 0.0f, 0.0f, 1.0f);
			returnButton.TextFont = new Font(GobalInit.FONT_PATH, 25, FontStyle.Regular);
			returnButton.Style = ButtonStyle.Custom;
			var returnButtonCustomImageSettings = new CustomButtonImageSettings();
			returnButtonCustomImageSettings.BackgroundNormalImage = new ImageAsset("/Application/assets/button_normal.png");
			returnButtonCustomImageSettings.BackgroundPressedImage = new ImageAsset("/Application/assets/button_pressed.png");
			returnButtonCustomImageSettings.BackgroundDisabledImage = null;
			// The 42- and 19-pixel edges stay fixed, so in landscape the 181 by 56 button
			// stretches only its middle 97 by 18.
			returnButtonCustomImageSettings.BackgroundNinePatchMargin = new NinePatchMargin(42,19,42,19);
			returnButton.CustomImage = returnButtonCustomImageSettings;
			
			this.BackgroundStyle = DialogBackgroundStyle.Custom;
			this.CustomBackgroundImage = new ImageAsset("/Application/assets/dlgbackground.png");
			// On the 500 by 200 landscape dialog, the 80-pixel sides and the 70-pixel top and
			// bottom of the background art stay unscaled, leaving a 340 by 60 middle to stretch.
			this.CustomBackgroundNinePatchMargin = new NinePatchMargin(80,70,80,70);
			this.CustomBackgroundColor = new UIColor(0.0f, 0.0f, 0.0f, 0.0f);
			
			// Add widgets to display tree of root widget
			this.AddChildLast(infoLabel);
			this.AddChildLast(busyIndicator);
			this.AddChildLast(ImageBox_1);
			this.AddChildLast(returnButton);
			
			// Set ShowEffect/HideEffect for this dialog
			this.ShowEffect = new BunjeeJumpEffect();
			this.HideEffect = new TiltDropEffect();
			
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
				this.SetPosition(0.0f, 0.0f);
				this.SetSize(300.0f, 500.0f);
				this.Anchors = Anchors.None;
				
				infoLabel.SetPosition(120.0f, 42.0f);
				infoLabel.SetSize(214.0f, 36.0f);
				infoLabel.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				infoLabel.Visible = true;
				
				busyIndicator.SetPosition(227.0f, 145.0f);
				busyIndicator.SetSize(48.0f, 48.0f);
				busyIndicator.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				busyIndicator.Visible = true;
				
				ImageBox_1.SetPosition(26.0f, 0.0f);
				ImageBox_1.SetSize(200.0f, 200.0f);
				ImageBox_1.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				ImageBox_1.Visible = true;
				
				returnButton.SetPosition(207.0f, 105.0f);
				returnButton.SetSize(214.0f, 56.0f);
				returnButton.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				returnButton.Visible = true;
						break;
			case LayoutOrientation.Landscape:
			default:
				this.SetPosition(0.0f, 0.0f);
				this.SetSize(500.0f, 200.0f);
				this.Anchors = Anchors.None;
				
				infoLabel.SetPosition(67.0f, 38.0f);
				infoLabel.SetSize(390.0f, 66.0f);
				infoLabel.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				infoLabel.Visible = true;
				
				// The indicator, spanning x 238 to 286, lies inside the return button's span of
				// 171 to 352 at the same top of 113. The two are not shown together after
				// construction, because the button starts hidden and errorStatus hides the
				// indicator when it reveals the button.
				busyIndicator.SetPosition(238.0f, 113.0f);
				busyIndicator.SetSize(48.0f, 48.0f);
				busyIndicator.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				busyIndicator.Visible = true;
				
				ImageBox_1.SetPosition(29.0f, 48.0f);
				ImageBox_1.SetSize(113.0f, 113.0f);
				ImageBox_1.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				ImageBox_1.Visible = true;
				
				returnButton.SetPosition(171.0f, 113.0f);
				returnButton.SetSize(181.0f, 56.0f);
				returnButton.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				returnButton.Visible = true;
				break;
			}
			
			_currentLayoutOrientation = orientation;
		}
		
		/// <summary>
		/// Update language string according to the selected language
		/// </summary>
		public void UpdateLanguage()
		{
			// Fixed texts; the string constructor and errorStatus overwrite the label, while the
			// button keeps this text.
			infoLabel.Text = "xxx";
			returnButton.Text = "返回";
		}
		
		private void onShowing(object sender, System.EventArgs e)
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
		
		private void onShown(object sender, System.EventArgs e)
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
		
    }
}
