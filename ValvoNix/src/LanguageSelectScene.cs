/*
 * Shows a language picker with three prompt labels, three flag images with clear buttons over
 * them, and return and OK buttons. Each constructor builds the widgets, puts them into arrays
 * indexed by language id, loads the normal and pressed flag images, wires the handlers, and then
 * highlights the language id read from ConfigStorage. Tapping a flag moves the highlight. OK
 * stores the id, reloads LanguageTable, refreshes the parent WelcomeScene and pushes back to the
 * parent, or to a new WelcomeScene when there is none. When either transition stops, the flag
 * boxes and images are disposed, so an instance is shown only once.
 */
using System;
using Sce.Pss.HighLevel.UI;
using Sce.Pss.Core.Imaging;
using Sce.Pss.Core;
using Sce.Pss.Core.Environment;
using Sce.Pss.Core.Graphics;
using Sce.Pss.Core.Input;

namespace ValvoNix
{
    public class LanguageSelectScene : Scene
    {
        /// <summary>
        /// Scene to return to. When null, the return button is hidden and OK creates a new
        /// WelcomeScene as the destination. A non-null parent is expected to be a WelcomeScene,
        /// because HandleOKAction calls initLanguage on it through an as cast.
        /// </summary>
        private Scene parent= null;
		/// <summary>
		/// Index into labels, imageBoxs, normalImages and pressedImages: 0 is Chinese, 1 English, 2
		/// Japanese. -1 means nothing is highlighted yet.
		/// </summary>
		private int languageId;
		/// <summary>
		/// The four arrays are parallel. Each slot holds the widget or asset for the language whose
		/// id equals that index.
		/// </summary>
		private Label[] labels;
		private ImageBox[] imageBoxs;
		private ImageAsset[] normalImages;
		private ImageAsset[] pressedImages;
        /// <summary>
        /// Used when there is no scene to go back to. The return button and its image are hidden,
        /// and OK later builds its own WelcomeScene.
        /// </summary>
        public LanguageSelectScene()
            : base()
        {
			parent = null;
            InitializeWidget();
			parent = null;
			if (parent == null) {
				// Both the button and the image behind it are hidden, since a visible return would
				// call SetScene with a null parent.
				returnButton.Visible = false;
				returnButtonBackImageBox.Visible = false;
			}
			languageId = -1;
			// The element order must match the ids set in HandleLanguageAction. These arrays read
			// the widget fields, so InitializeWidget must run before them, or the slots would be
			// null.
			labels = new Label[]{chineseLabel, englishLabel, japaneseLabel,};
			imageBoxs = new ImageBox[]{CNImageBox, ENImageBox, JPImageBox,};
			// These assets are separate from the ones InitializeWidget puts into the image boxes.
			// A highlight swaps a box's image for one of these.
			normalImages = new ImageAsset[3];
			normalImages[0] = new ImageAsset("/Application/assets/FlagZh_CN.png");
			normalImages[1] = new ImageAsset("/Application/assets/Flagof_En.png");
			normalImages[2] = new ImageAsset("/Application/assets/Flagof_Jp.png");
			pressedImages = new ImageAsset[3];
			
			pressedImages[0] = new ImageAsset("/Application/assets/FlagZh_CN_pressed.png");
			pressedImages[1] = new ImageAsset("/Application/assets/Flagof_En_pressed.png");
			pressedImages[2] = new ImageAsset("/Application/assets/Flagof_Jp_pressed.png");
			// Handlers are wired before the saved selection is applied. loadConfiguration needs
			// the arrays filled above.
			initializeAction();
			loadConfiguration();
        }
		/// <summary>
		/// Same setup as the parameterless constructor, except the return button stays visible
		/// because there is a parent to return to.
		/// </summary>
		public LanguageSelectScene(Scene parent) : base()
        {
            this.parent = parent;
            InitializeWidget();
			languageId = -1;
			labels = new Label[]{chineseLabel, englishLabel, japaneseLabel,};
			imageBoxs = new ImageBox[]{CNImageBox, ENImageBox, JPImageBox,};
			normalImages = new ImageAsset[3];
			normalImages[0] = new ImageAsset("/Application/assets/FlagZh_CN.png");
			normalImages[1] = new ImageAsset("/Application/assets/Flagof_En.png");
			normalImages[2] = new ImageAsset("/Application/assets/Flagof_Jp.png");
			pressedImages = new ImageAsset[3];
			
			pressedImages[0] = new ImageAsset("/Application/assets/FlagZh_CN_pressed.png");
			pressedImages[1] = new ImageAsset("/Application/assets/Flagof_En_pressed.png");
			pressedImages[2] = new ImageAsset("/Application/assets/Flagof_Jp_pressed.png");
			initializeAction();
			loadConfiguration();
        }
		/// <summary>
		/// Applies the saved selection. The stored value must be 0, 1 or 2, because it indexes the
		/// arrays directly. For example, a stored 1 sets englishLabel to full opacity with red text
		/// and makes ENImageBox show Flagof_En_pressed.png.
		/// </summary>
		private void loadConfiguration()
		{
			languageId = ConfigStorage.getIntValue(ConfigStorage.CONFIG_KEY_LANGUAGE);
			labels[languageId].Alpha = 1.0F;
			labels[languageId].TextColor = new UIColor(1.0F, 0.0F, 0.0F, 1.0F);
			imageBoxs[languageId].Image = pressedImages[languageId];
			
		}
		/// <summary>
		/// The three language buttons share one handler, which works out the language from the
		/// sender.
		/// </summary>
		private void initializeAction()
		{
			returnButton.ButtonAction += new EventHandler<TouchEventArgs>(HandleReturnAction);
			
			OKButton.ButtonAction += new EventHandler<TouchEventArgs>(HandleOKAction);
			CNButton.ButtonAction += new EventHandler<TouchEventArgs>(HandleLanguageAction);
			ENButton.ButtonAction += new EventHandler<TouchEventArgs>(HandleLanguageAction);
			JPButton.ButtonAction += new EventHandler<TouchEventArgs>(HandleLanguageAction);
		}

        /// <summary>
        /// First restores the previous selection to the unselected look set in InitializeWidget
        /// (alpha 0.5, black text, normal flag), then highlights the new one. For example, with
        /// languageId 0 a JPButton tap dims chineseLabel, puts back the plain Chinese flag, sets
        /// languageId to 2, and turns japaneseLabel red with the pressed Japanese flag.
        /// </summary>
        private void HandleLanguageAction(object sender, TouchEventArgs e)
        {
            Button widget = sender as Button;
            if (languageId != -1)
            {
                labels[languageId].Alpha = 0.5F;
                labels[languageId].TextColor = new UIColor(0.0F, 0.0F, 0.0F, 1.0F);
                imageBoxs[languageId].Image = normalImages[languageId];
            }
            // A sender that matches none of the three leaves languageId unchanged, so the old
            // selection is highlighted again.
            if (widget == CNButton)
            {
                languageId = 0;
            }
            else if (widget == ENButton)
            {
                languageId = 1;
            }
            else if (widget == JPButton)
            {
                languageId = 2;
            }
            labels[languageId].Alpha = 1.0F;
            labels[languageId].TextColor = new UIColor(1.0F, 0.0F, 0.0F, 1.0F);
            imageBoxs[languageId].Image = pressedImages[languageId];
        }
		/// <summary>
		/// Goes back to the parent with a 200 ms push to the right without storing anything, so a
		/// selection made here is dropped. It is reachable only when the button is visible, which
		/// means a parent was given.
		/// </summary>
		private void HandleReturnAction(object sender, TouchEventArgs e)
		{
			PushTransition transition = new PushTransition(200, FourWayDirection.Right, PushTransitionInterpolator.Constant);
			// The scene's images are released only when the transition has finished, so they stay
			// drawable during the slide-out.
			transition.TransitionStopped += new EventHandler<EventArgs>(HandleTransitionStoppedAction);
			UISystem.SetScene(parent, transition);
		}
		
		/// <summary>
		/// Stores the selection only when one exists. The scene switch, the transition and the
		/// config write happen in every case.
		/// </summary>
		private void HandleOKAction(object sender, TouchEventArgs e)
		{
			if (languageId != -1)
			{
				ConfigStorage.setIntValue(ConfigStorage.CONFIG_KEY_LANGUAGE, languageId);
				// The LanguageTable reload and the parent's initLanguage come after setIntValue,
				// so both run with the new id already stored.
				LanguageTable.loadConfiguration();
                if (parent != null)
                {
                    (parent as WelcomeScene).initLanguage();
                }
			}
			
			// Same slide as return but 300 ms long, with the same disposal handler.
			PushTransition transition = new PushTransition(300, FourWayDirection.Right, PushTransitionInterpolator.Constant);
			transition.TransitionStopped += new EventHandler<EventArgs>(HandleTransitionStoppedAction);
			// A new WelcomeScene is created only here, after the language has been stored. Its
			// construction therefore sees the updated setting, and the parent's initLanguage call
			// above is skipped in this case.
			if (parent == null)
			{
				parent =  new WelcomeScene();
			}
            // Called before the scene switch on every OK press, whether or not a language was
            // stored.
            ConfigStorage.writeGobalConfig();
			UISystem.SetScene(parent, transition);
		}
		/// <summary>
		/// Frees the scene's images after it has been left. The scene cannot be shown again
		/// afterwards, because its image boxes and assets are disposed.
		/// </summary>
		public void HandleTransitionStoppedAction(object sender, EventArgs e)
        {
            // Each flag box releases its current image, either the asset set in InitializeWidget
            // or one swapped in by a highlight, and then the box itself.
            CNImageBox.Image.UnloadFromCache();
            CNImageBox.Image.Dispose();
            CNImageBox.Dispose();

            ENImageBox.Image.UnloadFromCache();
            ENImageBox.Image.Dispose();
            ENImageBox.Dispose();

            JPImageBox.Image.UnloadFromCache();
            JPImageBox.Image.Dispose();
            JPImageBox.Dispose();

			// Releases every normal and pressed flag asset loaded by the constructor, including
			// ones no box is showing.
			foreach (var image in normalImages)
			{
				image.UnloadFromCache();
				image.Dispose();
			}
			foreach (var image in pressedImages)
			{
				image.UnloadFromCache();
				image.Dispose();
			}
            // Only the images of these three boxes are disposed. The boxes themselves are not.
            backGroundImageBox.Image.Dispose();
            returnButtonBackImageBox.Image.Dispose();
            OKImageBox.Image.Dispose();
            // Forces a collection right after the image assets are released.
            System.GC.Collect();
        }
	#region 界面初始化相关代码
		/// <summary>
		/// Widget fields, all created in InitializeWidget. The language arrays and handlers refer
		/// to them, so they must exist before the constructors go on.
		/// </summary>
		private ImageBox backGroundImageBox;
private Label chineseLabel;
private Label englishLabel;
private Label japaneseLabel;
private ImageBox CNImageBox;
private ImageBox ENImageBox;
private ImageBox JPImageBox;
private Button CNButton;
private Button ENButton;
private Button JPButton;
private ImageBox returnButtonBackImageBox;
private Button returnButton;
private ImageBox OKImageBox;
private Button OKButton;

        /// <summary>
        /// The constructors always build the landscape layout.
        /// </summary>
        private void InitializeWidget()
        {
            InitializeWidget(LayoutOrientation.Landscape);
        }

        /// <summary>
        /// Creates every widget, styles it and adds it to the root, then lays it out and sets the
        /// text. Labels start at alpha 0.5 with black text, the unselected look that
        /// HandleLanguageAction restores.
        /// </summary>
        private void InitializeWidget(LayoutOrientation orientation)
        {
            backGroundImageBox = new ImageBox();
            backGroundImageBox.Name = "backGroundImageBox";
            chineseLabel = new Label();
            chineseLabel.Name = "chineseLabel";
            englishLabel = new Label();
            englishLabel.Name = "englishLabel";
            japaneseLabel = new Label();
            japaneseLabel.Name = "japaneseLabel";
            CNImageBox = new ImageBox();
            CNImageBox.Name = "CNImageBox";
            ENImageBox = new ImageBox();
            ENImageBox.Name = "ENImageBox";
            JPImageBox = new ImageBox();
            JPImageBox.Name = "JPImageBox";
            CNButton = new Button();
            CNButton.Name = "CNButton";
            ENButton = new Button();
            ENButton.Name = "ENButton";
            JPButton = new Button();
            JPButton.Name = "JPButton";
            returnButtonBackImageBox = new ImageBox();
            returnButtonBackImageBox.Name = "returnButtonBackImageBox";
            returnButton = new Button();
            returnButton.Name = "returnButton";
            OKImageBox = new ImageBox();
            OKImageBox.Name = "OKImageBox";
            OKButton = new Button();
            OKButton.Name = "OKButton";
            backGroundImageBox.Image = new ImageAsset(@"/Application/assets/manage_background.png");
            chineseLabel.TextColor = new UIColor(0.0F, 0.0F, 0.0F, 1.0F);
            chineseLabel.Font = new Font(GobalInit.FONT_PATH, 34, FontStyle.Regular);
            chineseLabel.LineBreak = LineBreak.Character;
            chineseLabel.Alpha = 0.5F;
            englishLabel.TextColor = new UIColor(0.0F, 0.0F, 0.0F, 1.0F);
            englishLabel.Font = new Font(GobalInit.FONT_PATH, 34, FontStyle.Regular);
            englishLabel.LineBreak = LineBreak.Character;
            englishLabel.Alpha = 0.5F;
            japaneseLabel.TextColor = new UIColor(0.0F, 0.0F, 0.0F, 1.0F);
            japaneseLabel.Font = new Font(GobalInit.FONT_PATH, 34, FontStyle.Regular);
            japaneseLabel.LineBreak = LineBreak.Character;
            japaneseLabel.Alpha = 0.5F;
            CNImageBox.Image = new ImageAsset(@"/Application/assets/FlagZh_CN.png");
            ENImageBox.Image = new ImageAsset(@"/Application/assets/Flagof_En.png");
            JPImageBox.Image = new ImageAsset(@"/Application/assets/Flagof_Jp.png");
            CNButton.TextColor = new UIColor(0.0F, 0.0F, 0.0F, 1.0F);
            CNButton.TextFont = new Font(GobalInit.FONT_PATH, 25, FontStyle.Regular);
            // An alpha of 0 in the background filter makes the button clear, so the flag image
            // below shows while the button still takes the tap.
            CNButton.BackgroundFilterColor = new UIColor(1.0F, 1.0F, 1.0F, 0.0F);
            ENButton.TextColor = new UIColor(0.0F, 0.0F, 0.0F, 1.0F);
            ENButton.TextFont = new Font(GobalInit.FONT_PATH, 25, FontStyle.Regular);
            ENButton.BackgroundFilterColor = new UIColor(1.0F, 1.0F, 1.0F, 0.0F);
            JPButton.TextColor = new UIColor(0.0F, 0.0F, 0.0F, 1.0F);
            JPButton.TextFont = new Font(GobalInit.FONT_PATH, 25, FontStyle.Regular);
            JPButton.BackgroundFilterColor = new UIColor(1.0F, 1.0F, 1.0F, 0.0F);
            returnButtonBackImageBox.Image = new ImageAsset(@"/Application/assets/return.png");
            returnButton.TextColor = new UIColor(0.0F, 0.0F, 0.0F, 1.0F);
            returnButton.TextFont = new Font(GobalInit.FONT_PATH, 25, FontStyle.Regular);
            returnButton.BackgroundFilterColor = new UIColor(1.0F, 1.0F, 1.0F, 0.0F);
            OKImageBox.Image = new ImageAsset(@"/Application/assets/ok.png");
            OKButton.TextColor = new UIColor(0.0F, 0.0F, 0.0F, 1.0F);
            OKButton.TextFont = new Font(GobalInit.FONT_PATH, 25, FontStyle.Regular);
            OKButton.BackgroundFilterColor = new UIColor(1.0F, 1.0F, 1.0F, 0.0F);
            // Children are added in drawing order. Each button is added after the image box it
            // covers, so it sits on top of it and receives touches.
            base.RootWidget.AddChildLast(backGroundImageBox);
            base.RootWidget.AddChildLast(chineseLabel);
            base.RootWidget.AddChildLast(englishLabel);
            base.RootWidget.AddChildLast(japaneseLabel);
            base.RootWidget.AddChildLast(CNImageBox);
            base.RootWidget.AddChildLast(ENImageBox);
            base.RootWidget.AddChildLast(JPImageBox);
            base.RootWidget.AddChildLast(CNButton);
            base.RootWidget.AddChildLast(ENButton);
            base.RootWidget.AddChildLast(JPButton);
            base.RootWidget.AddChildLast(returnButtonBackImageBox);
            base.RootWidget.AddChildLast(returnButton);
            base.RootWidget.AddChildLast(OKImageBox);
            base.RootWidget.AddChildLast(OKButton);
            // The layout runs before the text is set, and both run before the constructors build
            // the arrays.
            SetWidgetLayout(orientation);
			UpdateLanguage();

        }
		
		/// <summary>
		/// Set at the end of SetWidgetLayout and read by onShowing and onShown.
		/// </summary>
		private LayoutOrientation _currentLayoutOrientation = LayoutOrientation.Landscape;

        /// <summary>
        /// Sets the design size and each widget's position, size, anchors and visibility for the
        /// given orientation. All anchors use Top, Height, Left and Width.
        /// </summary>
        public void SetWidgetLayout(LayoutOrientation orientation)
        {
            switch (orientation)
            {
                case LayoutOrientation.Portrait:
                    DesignWidth = 544;
                    DesignHeight = 960;
                    backGroundImageBox.SetPosition(0F, 0F);
                    backGroundImageBox.SetSize(200F, 200F);
                    backGroundImageBox.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                    backGroundImageBox.Visible = true;
                    chineseLabel.SetPosition(80F, 85F);
                    chineseLabel.SetSize(214F, 36F);
                    chineseLabel.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                    chineseLabel.Visible = true;
                    englishLabel.SetPosition(9F, 193F);
                    englishLabel.SetSize(214F, 36F);
                    englishLabel.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                    englishLabel.Visible = true;
                    japaneseLabel.SetPosition(31F, 256F);
                    japaneseLabel.SetSize(214F, 36F);
                    japaneseLabel.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                    japaneseLabel.Visible = true;
                    CNImageBox.SetPosition(93F, 285F);
                    CNImageBox.SetSize(200F, 200F);
                    CNImageBox.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                    CNImageBox.Visible = true;
                    ENImageBox.SetPosition(256F, 174F);
                    ENImageBox.SetSize(200F, 200F);
                    ENImageBox.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                    ENImageBox.Visible = true;
                    JPImageBox.SetPosition(696F, 210F);
                    JPImageBox.SetSize(200F, 200F);
                    JPImageBox.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                    JPImageBox.Visible = true;
                    CNButton.SetPosition(90F, 286F);
                    CNButton.SetSize(214F, 56F);
                    CNButton.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                    CNButton.Visible = true;
					
                    ENButton.SetPosition(90F, 286F);
                    ENButton.SetSize(214F, 56F);
                    ENButton.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                    ENButton.Visible = true;
					
                    JPButton.SetPosition(90F, 286F);
                    JPButton.SetSize(214F, 56F);
                    JPButton.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                    JPButton.Visible = true;
					
                    returnButtonBackImageBox.SetPosition(0F, 406F);
                    returnButtonBackImageBox.SetSize(200F, 200F);
                    returnButtonBackImageBox.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                    returnButtonBackImageBox.Visible = true;
                    returnButton.SetPosition(0F, 488F);
                    returnButton.SetSize(214F, 56F);
                    returnButton.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                    returnButton.Visible = true;
                    OKImageBox.SetPosition(704F, 372F);
                    OKImageBox.SetSize(200F, 200F);
                    OKImageBox.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                    OKImageBox.Visible = true;
                    OKButton.SetPosition(626F, 421F);
                    OKButton.SetSize(214F, 56F);
                    OKButton.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                    OKButton.Visible = true;
                    break;
                // Landscape and any other value take this branch, with a 960 by 544 design size.
                // Each flag box is 200 by 200 at y 204. The buttons are 170 by 174, shifted by 15
                // and 13, so they fit inside the flags. For example, the CN box spans x 80 to 280
                // and its button spans 95 to 265, and the JP button at 711 is 696 plus 15.
                default:
                    DesignWidth = 960;
                    DesignHeight = 544;
                    backGroundImageBox.SetPosition(0F, 0F);
                    backGroundImageBox.SetSize(960F, 544F);
                    backGroundImageBox.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                    backGroundImageBox.Visible = true;
                    chineseLabel.SetPosition(39F, 29F);
                    chineseLabel.SetSize(448F, 48F);
                    chineseLabel.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                    chineseLabel.Visible = true;
                    englishLabel.SetPosition(39F, 81F);
                    englishLabel.SetSize(448F, 48F);
                    englishLabel.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                    englishLabel.Visible = true;
                    japaneseLabel.SetPosition(39F, 134F);
                    japaneseLabel.SetSize(448F, 48F);
                    japaneseLabel.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                    japaneseLabel.Visible = true;
                    CNImageBox.SetPosition(80F, 204F);
                    CNImageBox.SetSize(200F, 200F);
                    CNImageBox.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                    CNImageBox.Visible = true;
                    ENImageBox.SetPosition(380F, 204F);
                    ENImageBox.SetSize(200F, 200F);
                    ENImageBox.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                    ENImageBox.Visible = true;
                    JPImageBox.SetPosition(696F, 204F);
                    JPImageBox.SetSize(200F, 200F);
                    JPImageBox.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                    JPImageBox.Visible = true;
                    CNButton.SetPosition(95F, 217F);
                    CNButton.SetSize(170F, 174F);
                    CNButton.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                    CNButton.Visible = true;
					
                    ENButton.SetPosition(395F, 217F);
                    ENButton.SetSize(170F, 174F);
                    ENButton.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                    ENButton.Visible = true;
					
                    JPButton.SetPosition(711F, 217F);
                    JPButton.SetSize(170F, 174F);
                    JPButton.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                    JPButton.Visible = true;
                    // The return image is 56 by 56 in the bottom-left corner, at y 488 = 544 − 56.
                    // The return button starts at x −30 and is 86 wide, so it also ends at x 56.
                    returnButtonBackImageBox.SetPosition(0F, 488F);
                    returnButtonBackImageBox.SetSize(56F, 56F);
                    returnButtonBackImageBox.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                    returnButtonBackImageBox.Visible = true;
                    returnButton.SetPosition(-30F, 488F);
                    returnButton.SetSize(86F, 56F);
                    returnButton.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                    returnButton.Visible = true;
                    // The OK image is 56 by 56 in the bottom-right corner, at x 904 = 960 − 56.
                    // The OK button starts at 903 and is 86 wide, so it runs to x 989.
                    OKImageBox.SetPosition(904F, 488F);
                    OKImageBox.SetSize(56F, 56F);
                    OKImageBox.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                    OKImageBox.Visible = true;
                    OKButton.SetPosition(903F, 488F);
                    OKButton.SetSize(86F, 56F);
                    OKButton.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                    OKButton.Visible = true;
                    break;
            }
            _currentLayoutOrientation = orientation;
        }
		/// <summary>
		/// Each label is always written in its own language, whatever the stored setting, so each
		/// prompt can be read by a speaker of that language.
		/// </summary>
		public void UpdateLanguage()
{
chineseLabel.Text = "请选择语言";
englishLabel.Text = "Please choose the language";
japaneseLabel.Text = "言語を選択してください";


}

        /// <summary>
        /// The switch on the recorded orientation has no cases, so this handler returns without
        /// changing anything.
        /// </summary>
        private void onShowing(object sender, EventArgs e)
        {
            switch (_currentLayoutOrientation)
            {
            }
        }

        /// <summary>
        /// Like onShowing, the empty switch leaves the scene unchanged.
        /// </summary>
        private void onShown(object sender, EventArgs e)
        {
            switch (_currentLayoutOrientation)
            {
            }
        }
		#endregion		
	}
}
