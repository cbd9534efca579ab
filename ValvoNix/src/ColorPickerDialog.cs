/*
 * Lets the user edit a panel's background color with red, green and blue sliders and a live
 * preview panel inside a dialog. The constructor that takes a scene and a panel builds the
 * widgets, copies the panel's color into the preview and onto the sliders, then wires the slider
 * and button handlers. Each slider movement rebuilds the preview color with one channel replaced.
 * The OK button writes that preview color back to the panel and asks the settings scene to
 * refresh, while cancel only hides. Widget geometry comes from SetWidgetLayout, which has a
 * vertical layout and a default layout for any other orientation.
 */
using System;
using Sce.Pss.HighLevel.UI;

namespace ValvoNix {
	public class ColorPickerDialog: Dialog {
		/// <summary>
		/// Builds the widgets with the horizontal layout; both constructors reach the widget setup
		/// through this overload.
		/// </summary>
		private void InitializeWidget () {
			InitializeWidget (LayoutOrientation.Horizontal);
		}

		/// <summary>
		/// Creates each child widget, styles it, adds it to the dialog and only then lays it out.
		/// The widgets must exist before SetWidgetLayout runs, because that method positions every
		/// one of them. Slider values start at 0 to match the black preview panel, and the scene
		/// constructor overwrites both afterward.
		/// </summary>
		private void InitializeWidget (LayoutOrientation orientation) {
            this.ColorPanel = new Panel ();
            this.ColorPanel.Name = "ColorPanel";
            this.redSlider = new Slider ();
            this.redSlider.Name = "redSlider";
            this.greenSlider = new Slider ();
            this.greenSlider.Name = "greenSlider";
            this.blueSlider = new Slider ();
            this.blueSlider.Name = "blueSlider";
            this.okButton = new Button ();
            this.okButton.Name = "okButton";
            this.returnButton = new Button ();
            this.returnButton.Name = "returnButton";
            this.redLabel = new Label ();
            this.redLabel.Name = "redLabel";
            this.greenLabel = new Label ();
            this.greenLabel.Name = "greenLabel";
            this.blueLabel = new Label ();
            this.blueLabel.Name = "blueLabel";

            this.ColorPanel.Clip = true;
            this.ColorPanel.BackgroundColor = new UIColor (0f, 0f, 0f, 1f);
            this.redSlider.MinValue = 0f;
            // The slider handlers divide Value by MaxValue, so this 0 to 100 range maps onto a 0
            // to 1 color channel; a slider at 50 gives a channel of 0.5.
            this.redSlider.MaxValue = 100f;
            this.redSlider.Value = 0f;
            this.redSlider.Step = 0.39215687f;
            this.greenSlider.MinValue = 0f;
            this.greenSlider.MaxValue = 100f;
            this.greenSlider.Value = 0f;
            this.greenSlider.Step = 0.39215687f;
            this.blueSlider.MinValue = 0f;
            this.blueSlider.MaxValue = 100f;
            this.blueSlider.Value = 0f;
            this.blueSlider.Step = 0.39215687f;
            this.okButton.TextColor = new UIColor (0f, 0f, 0f, 1f);
            this.okButton.TextFont = new Sce.Pss.Core.Imaging.Font (GobalInit.FONT_PATH, 25, Sce.Pss.Core.Imaging.FontStyle.Regular);
            this.okButton.Style = ButtonStyle.Custom;
            CustomButtonImageSettings okButtonCustomImageSettings = new CustomButtonImageSettings ();
            okButtonCustomImageSettings.BackgroundNormalImage = new ImageAsset ("/Application/assets/button_normal.png");
            okButtonCustomImageSettings.BackgroundPressedImage = new ImageAsset ("/Application/assets/button_pressed.png");
            okButtonCustomImageSettings.BackgroundDisabledImage = null;
            // The nine-patch margins mark the edges of the button image that stay unscaled when
            // the button is stretched to its 214x56 layout size.
            okButtonCustomImageSettings.BackgroundNinePatchMargin = new NinePatchMargin (42, 19, 42, 19);
            this.okButton.CustomImage = okButtonCustomImageSettings; 
            this.returnButton.TextColor = new UIColor (0f, 0f, 0f, 1f);
            this.returnButton.TextFont = new Sce.Pss.Core.Imaging.Font (GobalInit.FONT_PATH, 25, Sce.Pss.Core.Imaging.FontStyle.Regular);
            this.returnButton.Style = ButtonStyle.Custom;
            CustomButtonImageSettings returnButtonCustomImageSettings = new CustomButtonImageSettings ();
            returnButtonCustomImageSettings.BackgroundNormalImage = new ImageAsset ("/Application/assets/button_normal.png");
            returnButtonCustomImageSettings.BackgroundPressedImage = new ImageAsset ("/Application/assets/button_pressed.png");
            returnButtonCustomImageSettings.BackgroundDisabledImage = null;
            returnButtonCustomImageSettings.BackgroundNinePatchMargin = new NinePatchMargin (42, 19, 42, 19);
            this.returnButton.CustomImage = returnButtonCustomImageSettings; 
            this.redLabel.TextColor = new UIColor (1f, 0f, 0f, 1f);
            this.redLabel.Font = new Sce.Pss.Core.Imaging.Font (GobalInit.FONT_PATH, 25, Sce.Pss.Core.Imaging.FontStyle.Regular);
            this.redLabel.LineBreak = LineBreak.Character;
            this.greenLabel.TextColor = new UIColor (0f, 1f, 0f, 1f);
            this.greenLabel.Font = new Sce.Pss.Core.Imaging.Font (GobalInit.FONT_PATH, 25, Sce.Pss.Core.Imaging.FontStyle.Regular);
            this.greenLabel.LineBreak = LineBreak.Character;
            this.blueLabel.TextColor = new UIColor (0f, 0f, 1f, 1f);
            this.blueLabel.Font = new Sce.Pss.Core.Imaging.Font (GobalInit.FONT_PATH, 25, Sce.Pss.Core.Imaging.FontStyle.Regular);
            this.blueLabel.LineBreak = LineBreak.Character;

            this.BackgroundStyle = DialogBackgroundStyle.Custom; 
            this.CustomBackgroundImage = new ImageAsset ("/Application/assets/dlgbackground.png");
            // The dialog background is the nine-patch image, with wider margins than the buttons
            // so its larger border keeps its shape when the dialog is resized.
            this.CustomBackgroundNinePatchMargin = new NinePatchMargin (80, 70, 80, 70);
            this.CustomBackgroundColor = new UIColor (0f, 0f, 0f, 0f);

            this.AddChildLast (this.ColorPanel);
            this.AddChildLast (this.redSlider);
            this.AddChildLast (this.greenSlider);
            this.AddChildLast (this.blueSlider);
            this.AddChildLast (this.okButton);
            this.AddChildLast (this.returnButton);
            this.AddChildLast (this.redLabel);
            this.AddChildLast (this.greenLabel);
            this.AddChildLast (this.blueLabel);
            
            this.ShowEffect = new BunjeeJumpEffect (); 
            this.HideEffect = new TiltDropEffect (); 
            // Layout comes after the children are created and added. UpdateLanguage then fills in
            // fixed texts, which the scene constructor later replaces through initLanguage.
            SetWidgetLayout(orientation);
			UpdateLanguage ();
		}

		/// <summary>
		/// Places and sizes the dialog and each child for the given orientation. Vertical uses a
		/// 480x854 dialog, and every other orientation value falls to the default 640x500 layout.
		/// In both branches every child gets all four anchors and is made visible. The chosen
		/// orientation is stored in _currentLayoutOrientation at the end.
		/// </summary>
		public void SetWidgetLayout (LayoutOrientation orientation) {
			switch (orientation) {
				case LayoutOrientation.Vertical:
			        this.SetPosition (0f, 0f); 
			        this.SetSize (480f, 854f); 
			        this.Anchors = Anchors.None; 
			        this.ColorPanel.SetPosition (448f, 94f); 
			        this.ColorPanel.SetSize (100f, 100f); 
			        this.ColorPanel.Anchors = ( Anchors.Right | Anchors.Left | Anchors.Top 
			        	| Anchors.Bottom); 
			        this.ColorPanel.Visible = true; 

			        this.redSlider.SetPosition (27f, 91f); 
			        this.redSlider.SetSize (362f, 58f); 
			        this.redSlider.Anchors = ( Anchors.Right | Anchors.Left | Anchors.Top 
			        	| Anchors.Bottom); 
			        this.redSlider.Visible = true; 

			        this.greenSlider.SetPosition (27f, 167f); 
			        this.greenSlider.SetSize (362f, 58f); 
			        this.greenSlider.Anchors = ( Anchors.Right | Anchors.Left | Anchors.Top 
			        	| Anchors.Bottom); 
			        this.greenSlider.Visible = true; 

			        this.blueSlider.SetPosition (27f, 251f); 
			        this.blueSlider.SetSize (362f, 58f); 
			        this.blueSlider.Anchors = ( Anchors.Right | Anchors.Left | Anchors.Top 
			        	| Anchors.Bottom); 
			        this.blueSlider.Visible = true; 

			        this.okButton.SetPosition (306f, 321f); 
			        this.okButton.SetSize (214f, 56f); 
			        this.okButton.Anchors = ( Anchors.Right | Anchors.Left | Anchors.Top 
			        	| Anchors.Bottom); 
			        this.okButton.Visible = true; 

			        this.returnButton.SetPosition (43f, 321f); 
			        this.returnButton.SetSize (214f, 56f); 
			        this.returnButton.Anchors = ( Anchors.Right | Anchors.Left | Anchors.Top 
			        	| Anchors.Bottom); 
			        this.returnButton.Visible = true; 

			        this.redLabel.SetPosition (72f, 64f); 
			        this.redLabel.SetSize (214f, 36f); 
			        this.redLabel.Anchors = ( Anchors.Right | Anchors.Left | Anchors.Top 
			        	| Anchors.Bottom); 
			        this.redLabel.Visible = true; 

			        this.greenLabel.SetPosition (72f, 150f); 
			        this.greenLabel.SetSize (214f, 36f); 
			        this.greenLabel.Anchors = ( Anchors.Right | Anchors.Left | Anchors.Top 
			        	| Anchors.Bottom); 
			        this.greenLabel.Visible = true; 

			        this.blueLabel.SetPosition (72f, 245f); 
			        this.blueLabel.SetSize (214f, 36f); 
			        this.blueLabel.Anchors = ( Anchors.Right | Anchors.Left | Anchors.Top 
			        	| Anchors.Bottom); 
			        this.blueLabel.Visible = true; 
			        break;
				default:
			        this.SetPosition (0f, 0f); 
			        this.SetSize (640f, 500f); 
			        this.Anchors = Anchors.None; 
			        this.ColorPanel.SetPosition (455f, 77f); 
			        this.ColorPanel.SetSize (123f, 115f); 
			        this.ColorPanel.Anchors = ( Anchors.Right | Anchors.Left | Anchors.Top 
			        	| Anchors.Bottom); 
			        this.ColorPanel.Visible = true; 

			        this.redSlider.SetPosition (55f, 106f); 
			        this.redSlider.SetSize (362f, 58f); 
			        this.redSlider.Anchors = ( Anchors.Right | Anchors.Left | Anchors.Top 
			        	| Anchors.Bottom); 
			        this.redSlider.Visible = true; 

			        this.greenSlider.SetPosition (55f, 200f); 
			        this.greenSlider.SetSize (362f, 58f); 
			        this.greenSlider.Anchors = ( Anchors.Right | Anchors.Left | Anchors.Top 
			        	| Anchors.Bottom); 
			        this.greenSlider.Visible = true; 

			        this.blueSlider.SetPosition (55f, 294f); 
			        this.blueSlider.SetSize (362f, 58f); 
			        this.blueSlider.Anchors = ( Anchors.Right | Anchors.Left | Anchors.Top 
			        	| Anchors.Bottom); 
			        this.blueSlider.Visible = true; 

			        this.okButton.SetPosition (317f, 404f); 
			        this.okButton.SetSize (214f, 56f); 
			        this.okButton.Anchors = ( Anchors.Right | Anchors.Left | Anchors.Top 
			        	| Anchors.Bottom); 
			        this.okButton.Visible = true; 

			        this.returnButton.SetPosition (55f, 404f); 
			        this.returnButton.SetSize (214f, 56f); 
			        this.returnButton.Anchors = ( Anchors.Right | Anchors.Left | Anchors.Top 
			        	| Anchors.Bottom); 
			        this.returnButton.Visible = true; 

			        this.redLabel.SetPosition (55f, 70f); 
			        this.redLabel.SetSize (214f, 36f); 
			        this.redLabel.Anchors = ( Anchors.Right | Anchors.Left | Anchors.Top 
			        	| Anchors.Bottom); 
			        this.redLabel.Visible = true; 

			        this.greenLabel.SetPosition (55f, 164f); 
			        this.greenLabel.SetSize (214f, 36f); 
			        this.greenLabel.Anchors = ( Anchors.Right | Anchors.Left | Anchors.Top 
			        	| Anchors.Bottom); 
			        this.greenLabel.Visible = true; 

			        this.blueLabel.SetPosition (55f, 258f); 
			        this.blueLabel.SetSize (214f, 36f); 
			        this.blueLabel.Anchors = ( Anchors.Right | Anchors.Left | Anchors.Top 
			        	| Anchors.Bottom); 
			        this.blueLabel.Visible = true; 
   
					break;
			}
        
			this._currentLayoutOrientation = orientation;
        }

		/// <summary>
		/// Sets fixed button and label texts. For dialogs built with the scene constructor,
		/// initLanguage replaces these right away with texts read from LanguageTable.
		/// </summary>
		public void UpdateLanguage(){
            this.okButton.Text = "确定";//language
            this.returnButton.Text = "取消";//language
            this.redLabel.Text = "红";//language
            this.greenLabel.Text = "绿";//language
            this.blueLabel.Text = "蓝";//language

        }

		private void onShowing (object sender, EventArgs e) {
		}

		private void onShown (object sender, EventArgs e) {
		}

        /// <summary>
        /// Builds and lays out the widgets but attaches no slider or button handlers, and leaves
        /// currentPanel and parent null. With this constructor the sliders do not change the
        /// preview and the buttons do nothing.
        /// </summary>
        public ColorPickerDialog() : base(null, null) { 
            InitializeWidget ();
        }

        private LayoutOrientation _currentLayoutOrientation;

		private  Panel ColorPanel;
		private  Slider redSlider ;
		private  Slider greenSlider ;
		private  Slider blueSlider ;
		private  Button okButton ;
		private  Button returnButton ;
		private  Label redLabel;
		private  Label greenLabel;
		private  Label blueLabel;

        /// <summary>
        /// The panel whose background color is being edited; only the OK handler writes to it.
        /// </summary>
        private Sce.Pss.HighLevel.UI.Panel currentPanel;
        /// <summary>
        /// The scene cast with as, so it is null when the scene passed in is not a SettingsScene;
        /// the OK handler calls refreshPreview on it.
        /// </summary>
        private SettingsScene parent;
        /// <summary>
        /// Order matters here. The widgets must exist before the preview color is copied into them.
        /// The slider values are set from that color before InitializeAction runs, so those
        /// assignments happen while no handlers are attached. initLanguage runs last so its texts
        /// replace the ones UpdateLanguage set.
        /// </summary>
        public ColorPickerDialog(Scene scene, Panel currentPanel) : base(null, null)
        {
            this.currentPanel = currentPanel;
            this.parent = scene as SettingsScene;
            this.InitializeWidget();
            this.ColorPanel.BackgroundColor = currentPanel.BackgroundColor;
            // Scales each 0 to 1 channel up to the slider's 0 to 100 range; a panel red of 0.5
            // puts the red slider at 50. The order of the three assignments makes no difference
            // because each sets only its own slider.
            this.redSlider.Value = this.ColorPanel.BackgroundColor.R * 100;
            this.blueSlider.Value = this.ColorPanel.BackgroundColor.B * 100;
            this.greenSlider.Value = this.ColorPanel.BackgroundColor.G * 100;
            InitializeAction();
            initLanguage();
        }

        /// <summary>
        /// Subscribes each slider's ValueChanging event to the handler for its channel and enables
        /// change events on that slider, then hooks the OK and cancel buttons. It runs once per
        /// dialog from the scene constructor; a second call would attach every handler twice.
        /// </summary>
        private void InitializeAction()
        {
            this.redSlider.ValueChanging += OnSliderValueChangeActionofRed;
            this.redSlider.ValueChangeEventEnabled = true;
            this.blueSlider.ValueChanging += OnSliderValueChangeActionofBlue;
            this.blueSlider.ValueChangeEventEnabled = true;
            this.greenSlider.ValueChanging += OnSliderValueChangeActionofGreen;
            this.greenSlider.ValueChangeEventEnabled = true;
            this.okButton.ButtonAction += HandleOkButtonAction;
            this.returnButton.ButtonAction += HandleReturnButtonAction;
        }

        /// <summary>
        /// Looks up each button and label text in LanguageTable by key, overriding the fixed texts
        /// set during InitializeWidget.
        /// </summary>
        private void initLanguage()
        {
            this.okButton.Text = LanguageTable.getStr(StrLanguage.CPD_OK);
            this.returnButton.Text = LanguageTable.getStr(StrLanguage.CPD_Cancel);
            this.redLabel.Text = LanguageTable.getStr(StrLanguage.CPD_R);
            this.greenLabel.Text = LanguageTable.getStr(StrLanguage.CPD_G);
            this.blueLabel.Text = LanguageTable.getStr(StrLanguage.CPD_B);
        }

        /// <summary>
        /// Builds a new preview color in which only red changes; green, blue and alpha are copied
        /// from the current preview color. Red is the slider's Value divided by its MaxValue of
        /// 100, so a slider at 75 gives a red of 0.75.
        /// </summary>
        private void OnSliderValueChangeActionofRed(object sender, SliderValueChangeEventArgs e)
        {
            this.ColorPanel.BackgroundColor = new UIColor(this.redSlider.Value / this.redSlider.MaxValue,
                this.ColorPanel.BackgroundColor.G, this.ColorPanel.BackgroundColor.B, this.ColorPanel.BackgroundColor.A);
        }
        /// <summary>
        /// Same pattern as the red handler, except that the blue slider replaces only the blue
        /// channel.
        /// </summary>
        private void OnSliderValueChangeActionofBlue(object sender, SliderValueChangeEventArgs e)
        {
            this.ColorPanel.BackgroundColor = new UIColor(this.ColorPanel.BackgroundColor.R, 
                this.ColorPanel.BackgroundColor.G, this.blueSlider.Value / this.blueSlider.MaxValue,
                this.ColorPanel.BackgroundColor.A);
        }
        /// <summary>
        /// Same pattern again, except that the green slider supplies the second argument, the green
        /// channel.
        /// </summary>
        private void OnSliderValueChangeActionofGreen(object sender, SliderValueChangeEventArgs e)
        {
            this.ColorPanel.BackgroundColor = new UIColor(this.ColorPanel.BackgroundColor.R,
                this.greenSlider.Value / this.greenSlider.MaxValue, 
                this.ColorPanel.BackgroundColor.B, this.ColorPanel.BackgroundColor.A);
        }

        /// <summary>
        /// Commits the preview color to the edited panel, then has the settings scene refresh its
        /// preview, then hides the dialog. parent and currentPanel must be non-null here, which
        /// only the scene constructor provides.
        /// </summary>
        private void HandleOkButtonAction(object sender, EventArgs arg)
        {
            this.currentPanel.BackgroundColor = this.ColorPanel.BackgroundColor;
            this.parent.refreshPreview();
            this.Hide();
        }

        /// <summary>
        /// Hides the dialog without touching currentPanel, so any slider changes made in this
        /// dialog are dropped.
        /// </summary>
        private void HandleReturnButtonAction(object sentder, EventArgs arg)
        {
            this.Hide();
        }
	}
}
