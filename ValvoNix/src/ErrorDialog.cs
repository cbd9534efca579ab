/*
 * Presents an error message with an image in a dialog that closes itself through its return
 * button. Every constructor builds the widgets first and then subscribes the return button to
 * HandleReturnButtonAction, which hides the dialog with its tilt-drop effect. The string
 * constructors replace the label's literal text, and only the constructor taking an ImageAsset
 * fills the error image. Layout comes from SetWidgetLayout, where any orientation other than
 * Portrait uses the landscape arrangement.
 */
using System;
using Sce.Pss.HighLevel.UI;

namespace ValvoNix
{
	/// <summary>
	/// Dialog showing an error image, a message and a return button.
	/// </summary>
	public class ErrorDialog : Dialog
	{
		/// <summary>
		/// A second dialog that hideparent hides when it is set; the first two constructors assign
		/// null, and the third leaves the default, which is also null.
		/// </summary>
		private Dialog parentDlg { get; set; }

        private ImageBox ErrorImage;
        private Label Notification;
        private Button Return;
		private LayoutOrientation _currentLayoutOrientation;
		
		public ErrorDialog() : 
				base(null, null)
		{
			// No message or image is supplied, so the label keeps the UpdateLanguage text and the
			// image box stays empty.
			InitializeWidget();

            Return.ButtonAction += HandleReturnButtonAction;

            this.parentDlg = null;
		}

        public ErrorDialog(string info) : 
        base(null, null)
        {
            InitializeWidget();

            // Assigned after InitializeWidget so it overrides the literal text that UpdateLanguage
            // writes.
            Notification.Text = info;
            Return.ButtonAction += HandleReturnButtonAction;

            this.parentDlg = null;
        }

        /// <summary>
        /// Calls the base constructor without arguments, unlike the other two constructors.
        /// </summary>
        public ErrorDialog(string info,ImageAsset img)
        {
            InitializeWidget();

            ErrorImage.Image = img;
            ErrorImage.ImageScaleType = ImageScaleType.Free;
            Notification.Text = info;
            Return.ButtonAction += HandleReturnButtonAction;
        }

        private void initLanguage()
        {
            this.Return.Text = LanguageTable.getStr(StrLanguage.ED_Return);
            this.Notification.Text = LanguageTable.getStr(StrLanguage.BMS_NetErrorMsg);
        }

        public void HandleReturnButtonAction(object sender, TouchEventArgs e)
        {
            // Closes only this dialog, playing the TiltDropEffect set as HideEffect in
            // InitializeWidget.
            this.Hide();
        }
        
        private void hideparent()
    	{
    		// With no parent set, the call does nothing.
    		if (this.parentDlg != null)
    		{
    			this.parentDlg.Hide();
    		}
    	}

		private void InitializeWidget ()
		{
			// Unknown falls to the default branch of SetWidgetLayout, giving the 593 by 336
			// landscape layout.
			InitializeWidget(LayoutOrientation.Unknown);
		}

		private void InitializeWidget (LayoutOrientation orientation)
		{
			// Construct all widgets
            ErrorImage = new Sce.Pss.HighLevel.UI.ImageBox();
            ErrorImage.Name = "ErrorImage";
			
            Notification = new Sce.Pss.HighLevel.UI.Label();
            Notification.Name = "Notification";
			
            Return = new Sce.Pss.HighLevel.UI.Button();
            Return.Name = "Return";
			

			// Set properties for all widgets
            Notification.TextColor = new Sce.Pss.HighLevel.UI.UIColor(0.0f, 0.0f, 0.0f, 1.0f);
            Notification.Font = new Sce.Pss.Core.Imaging.Font(GobalInit.FONT_PATH, 25, Sce.Pss.Core.Imaging.FontStyle.Regular);
            Notification.LineBreak = Sce.Pss.HighLevel.UI.LineBreak.Clip;
            // The message is centered horizontally and aligned to the top of the label's box.
            Notification.HorizontalAlignment = Sce.Pss.HighLevel.UI.HorizontalAlignment.Center;
            Notification.VerticalAlignment = Sce.Pss.HighLevel.UI.VerticalAlignment.Top;
			
            Return.TextColor = new Sce.Pss.HighLevel.UI.UIColor(0.0f, 0.0f, 0.0f, 1.0f);
            Return.TextFont = new Sce.Pss.Core.Imaging.Font(GobalInit.FONT_PATH, 25, Sce.Pss.Core.Imaging.FontStyle.Regular);
            Return.Style = Sce.Pss.HighLevel.UI.ButtonStyle.Custom;
			var ReturnCustomImageSettings = new Sce.Pss.HighLevel.UI.CustomButtonImageSettings();
			ReturnCustomImageSettings.BackgroundNormalImage = new Sce.Pss.HighLevel.UI.ImageAsset("/Application/assets/button_normal.png");
			ReturnCustomImageSettings.BackgroundPressedImage = new Sce.Pss.HighLevel.UI.ImageAsset("/Application/assets/button_pressed.png");
			ReturnCustomImageSettings.BackgroundDisabledImage = null;
			// The nine-patch keeps the 42-pixel sides and 19-pixel top and bottom fixed, so the
			// 214 by 56 button stretches only a 130 by 18 middle.
			ReturnCustomImageSettings.BackgroundNinePatchMargin = new Sce.Pss.HighLevel.UI.NinePatchMargin(42,19,42,19);
			Return.CustomImage = ReturnCustomImageSettings;
			
            this.BackgroundStyle = Sce.Pss.HighLevel.UI.DialogBackgroundStyle.Custom;
            this.CustomBackgroundImage = new Sce.Pss.HighLevel.UI.ImageAsset("/Application/assets/dlgbackground.png");
            // On the 593 by 336 landscape dialog, the background keeps its 80-pixel sides and its
            // 70-pixel top and bottom, stretching a 433 by 196 middle.
            this.CustomBackgroundNinePatchMargin = new Sce.Pss.HighLevel.UI.NinePatchMargin(80,70,80,70);
            this.CustomBackgroundColor = new Sce.Pss.HighLevel.UI.UIColor(0.0f, 0.0f, 0.0f, 0.0f);
			
			// Add widgets to display tree of root widget
            this.AddChildLast(ErrorImage);
            this.AddChildLast(Notification);
            this.AddChildLast(Return);
			
			// Set ShowEffect/HideEffect for this dialog
            this.ShowEffect = new Sce.Pss.HighLevel.UI.BunjeeJumpEffect();
            this.HideEffect = new Sce.Pss.HighLevel.UI.TiltDropEffect();
			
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
				this.SetSize(336.0f, 593.0f);
				this.Anchors = Anchors.None;

                ErrorImage.SetPosition(39.0f, 55.0f);
                ErrorImage.SetSize(200.0f, 200.0f);
                ErrorImage.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                ErrorImage.Visible = true;
				
                Notification.SetPosition(169.0f, 137.0f);
                Notification.SetSize(214.0f, 36.0f);
                Notification.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                Notification.Visible = true;
				
                Return.SetPosition(170.0f, 255.0f);
                Return.SetSize(214.0f, 56.0f);
                Return.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                Return.Visible = true;
						break;
			case LayoutOrientation.Landscape:
			default:
				this.SetPosition(0.0f, 0.0f);
				this.SetSize(593.0f, 336.0f);
				this.Anchors = Anchors.None;
				
                // The image spans 39 to 239 across and 55 to 255 down, so the return button placed
                // at y 255 begins exactly where the image ends.
                ErrorImage.SetPosition(39.0f, 55.0f);
                ErrorImage.SetSize(200.0f, 200.0f);
                ErrorImage.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                ErrorImage.Visible = true;
				
                // The label box, 57 to 496 across and 101 to 209 down, overlaps the image; because
                // it was added after the image, its text is drawn over it.
                Notification.SetPosition(57.0f, 101.0f);
                Notification.SetSize(439.0f, 108.0f);
                Notification.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                Notification.Visible = true;
				
                Return.SetPosition(170.0f, 255.0f);
                Return.SetSize(214.0f, 56.0f);
                Return.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                Return.Visible = true;
				break;
			}
			
			// Stored so that onShowing and onShown can branch on the orientation in use.
			_currentLayoutOrientation = orientation;
		}
		
		/// <summary>
		/// Update language string according to the selected language
		/// </summary>
		public void UpdateLanguage()
		{
			// Fixed texts; the string constructors overwrite the label afterwards, while the
			// button keeps this text.
			Notification.Text = "label";
			Return.Text = "返回";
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
