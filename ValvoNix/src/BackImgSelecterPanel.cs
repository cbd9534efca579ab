/*
 * Builds a fixed-size panel that shows a background image preview with a caption button over it,
 * and pressing the button asks the owning settings scene to start choosing a background image. The
 * constructor stores the scene and index, then calls InitializeWidget, which creates and styles
 * both widgets, adds them, lays them out by orientation and sets a placeholder caption. After that
 * the constructor sets the preview image, replaces the caption with the localized text and
 * attaches the press handler. Horizontal orientation is the one used at construction.
 */
using Sce.Pss.HighLevel.UI;
using Sce.Pss.Core.Text;
using Sce.Pss.Core.Input;
using Sce.Pss.Core.Graphics;
using Sce.Pss.Core.Imaging;

namespace ValvoNix
{
	public class BackImgSelecterPanel : Panel
	{
		private ImageBox ImageBox_1;
		private Button backImgSelecterButton;
		
		private LayoutOrientation _currentLayoutOrientation;
		private int imgidx;
		/// <summary>
		/// The press handler calls into this scene, so it must be non-null by the time the button
		/// is pressed.
		/// </summary>
		private SettingsScene settingsScene;
		private void InitializeWidget()
		{
			InitializeWidget(LayoutOrientation.Horizontal);
			
		}
		private void InitializeWidget(LayoutOrientation orientation)
		{
			ImageBox_1 = new Sce.Pss.HighLevel.UI.ImageBox() {
				Name = "ImageBox_1"
			};
			
			
			backImgSelecterButton = new Sce.Pss.HighLevel.UI.Button() {
				Name = "backImgSelecterButton"
			};
			
			// AspectOutside keeps the image's aspect ratio while filling the whole box, so parts
			// may reach past it; the Clip setting below keeps that drawing inside the panel.
			this.ImageBox_1.ImageScaleType = ImageScaleType.AspectOutside;
			this.backImgSelecterButton.TextColor = new UIColor(0.0f, 0.0f, 0.0f, 1.0f);
			this.backImgSelecterButton.TextFont = new Font(GobalInit.FONT_PATH, 25, FontStyle.Regular);
			this.backImgSelecterButton.Style = ButtonStyle.Custom;
			CustomButtonImageSettings backImgSelecterButtonCustomImage = new CustomButtonImageSettings();
			// All three background images are null, so no button frame is drawn and only the
			// caption shows over the preview.
			backImgSelecterButtonCustomImage.BackgroundNormalImage = null;
			backImgSelecterButtonCustomImage.BackgroundPressedImage = null;
			backImgSelecterButtonCustomImage.BackgroundDisabledImage = null;
			backImgSelecterButtonCustomImage.BackgroundNinePatchMargin = new NinePatchMargin(42, 27, 42, 27);
			this.backImgSelecterButton.CustomImage = backImgSelecterButtonCustomImage;
			this.BackgroundColor = new UIColor(0.6f, 0.6f, 0.6f, 1.0f);
			this.Clip = true;
			// The image box is added first, so the button is drawn on top of it.
			this.AddChildLast(this.ImageBox_1);
			this.AddChildLast(this.backImgSelecterButton);
			SetWidgetLayout(orientation);
			UpdateLanguage();
		}
		
		/// <summary>
		/// Any orientation other than Vertical takes the landscape branch. There the image box
		/// fills the whole 346x88 panel and the 214x56 button is centred: (346-214)/2 = 66 and
		/// (88-56)/2 = 16.
		/// </summary>
		public void SetWidgetLayout(LayoutOrientation orientation)
		{
			switch(orientation)
			{
			case LayoutOrientation.Vertical:
				// Update Layout for Portrait Orientation
				this.SetSize(88.0f, 346.0f);
				this.Anchors = Anchors.None;
				this.ImageBox_1.SetPosition(0.0f, 0.0f);
				this.ImageBox_1.SetSize(200.0f, 200.0f);
				this.ImageBox_1.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				this.ImageBox_1.Visible = true;
				this.backImgSelecterButton.SetPosition(112.0f, -83.0f);
				this.backImgSelecterButton.SetSize(214.0f, 56.0f);
				this.backImgSelecterButton.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				this.backImgSelecterButton.Visible = true;

				break;
			default:
				// Update Layout for Landscape Orientation
				this.SetSize(346.0f, 88.0f);
				this.Anchors = Anchors.None;
				this.ImageBox_1.SetPosition(0.0f, 0.0f);
				this.ImageBox_1.SetSize(346.0f, 88.0f);
				this.ImageBox_1.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				this.ImageBox_1.Visible = true;
				this.backImgSelecterButton.SetPosition(66.0f, 16.0f);
				this.backImgSelecterButton.SetSize(214.0f, 56.0f);
				this.backImgSelecterButton.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				this.backImgSelecterButton.Visible = true;
				break;
			}
			this._currentLayoutOrientation = orientation;
		}
		public void UpdateLanguage()
		{
			this.backImgSelecterButton.Text = "点击选择";
		}

		public void InitializeDefaultEffect()
		{
		}
		public void StartDefaultEffect()
		{
		}
		
		/// <summary>
		/// imgidx and settingsScene are only stored here; target is shown as the preview. As in the
		/// list row, the localized caption is assigned after InitializeWidget so UpdateLanguage's
		/// placeholder does not replace it.
		/// </summary>
		public BackImgSelecterPanel (SettingsScene settingsScene ,ImageAsset target , int imgidx)
		{
			this.settingsScene = settingsScene;
			this.imgidx = imgidx;
			InitializeWidget();
			ImageBox_1.Image = target;
			backImgSelecterButton.Text = LanguageTable.getStr(StrLanguage.BISP_Choose);
			backImgSelecterButton.ButtonAction += this.HandlebackImgSelecterButtonAction;
		}

		/// <summary>
		/// Sender and event data are ignored; every press simply forwards to the settings scene.
		/// </summary>
		public  void HandlebackImgSelecterButtonAction (object sender, TouchEventArgs e)
		{
			settingsScene.chooseImageBackground();

		}
	}
}
