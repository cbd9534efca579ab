/*
 * Provides one row of a list of book labels: the recorded page with its preview text, the time the
 * label was added, and a button that jumps to that page. Creator returns an empty row, the
 * constructor builds its widgets and sets the localized button caption, and initilizeContent must
 * then supply a BookLabel and the dialog that hosts the list. A press asks the current scene, if
 * it is a ReadStaticScene, to go to the label's page and then hides that dialog. Widget
 * construction follows the usual order: create, style, add children, lay out, then write
 * placeholder text.
 */
using Sce.Pss.HighLevel.UI;
using Sce.Pss.Core.Input;
using Sce.Pss.Core.Graphics;
using Sce.Pss.Core.Imaging;
using static ValvoNix.ConfigStorage;

namespace ValvoNix
{
	public class BookLabelListPanelItem : ListPanelItem
	{
		/// <summary>
		/// Both this field and parentDialog stay null until initilizeContent runs.
		/// </summary>
		private BookLabel blabel ;
		private Dialog parentDialog;
		private Button jumpToPageButton;
		
		private Label dateLabel;
		private Label labelInfo;
		
		private LayoutOrientation _currentLayoutOrientation;
		public BookLabelListPanelItem()
		{
			InitializeWidget();
			// Set after InitializeWidget because UpdateLanguage writes a fixed placeholder
			// caption.
			jumpToPageButton.Text = LanguageTable.getStr(StrLanguage.BLLP_JumpTo);
		}
		
		/// <summary>
		/// The ButtonAction handler is removed before it is added, so an item updated again still
		/// runs the jump and hides the dialog once per press.
		/// </summary>
		public void initilizeContent(BookLabel bl , Dialog parent){
			blabel = bl;
			parentDialog = parent;
			// A label with recordPage 12 shows text starting "第12 页:   " followed by its preview.
			labelInfo.Text = "第"+bl.recordPage+" 页:   " + bl.preview;
			// Whatever addtime's ToString returns is shown as-is; long text wraps per character.
			dateLabel.Text = bl.addtime.ToString();
			jumpToPageButton.ButtonAction -= this.HandleJumpToButtionAction;
			jumpToPageButton.ButtonAction += this.HandleJumpToButtionAction;
			
		}

		/// <summary>
		/// The jump only happens when the current scene is a ReadStaticScene; in any other scene
		/// the press still closes the dialog. Requires initilizeContent to have run first, since
		/// blabel and parentDialog are read here.
		/// </summary>
		public void HandleJumpToButtionAction (object sender, TouchEventArgs e)
		{
			Scene scene = UISystem.CurrentScene;
			// The as cast yields null rather than throwing when the current scene is some other
			// type.
			ReadStaticScene rscene = scene as ReadStaticScene;
			if(rscene != null){
				
				rscene.jumpToPageByDlg(blabel.recordPage);
			}
			parentDialog.Hide();
		}
		
		private void InitializeWidget()
		{
			InitializeWidget(LayoutOrientation.Horizontal);
			
		}
		private void InitializeWidget(LayoutOrientation orientation)
		{
			jumpToPageButton = new Sce.Pss.HighLevel.UI.Button() {
				Name = "jumpToPageButton"
			};
			
			dateLabel = new Sce.Pss.HighLevel.UI.Label() {
				Name = "dateLabel"
			};
			
			labelInfo = new Sce.Pss.HighLevel.UI.Label() {
				Name = "labelInfo"
			};
			
			this.jumpToPageButton.TextColor = new UIColor(0.0f, 0.0f, 0.0f, 1.0f);
			this.jumpToPageButton.TextFont = new Font(GobalInit.FONT_PATH, 25, FontStyle.Regular);
			this.jumpToPageButton.Style = ButtonStyle.Custom;
			CustomButtonImageSettings jumpToPageButtonCustomImage = new CustomButtonImageSettings();
			// Each row loads its own ImageAsset objects from these paths.
			jumpToPageButtonCustomImage.BackgroundNormalImage = new ImageAsset("/Application/assets/button_normal.png");
			jumpToPageButtonCustomImage.BackgroundPressedImage = new ImageAsset("/Application/assets/button_pressed.png");
			jumpToPageButtonCustomImage.BackgroundDisabledImage = null;
			// The 42 and 19 margins keep the image edges unscaled while the centre stretches to
			// fill the 214x56 button.
			jumpToPageButtonCustomImage.BackgroundNinePatchMargin = new NinePatchMargin(42, 19, 42, 19);
			this.jumpToPageButton.CustomImage = jumpToPageButtonCustomImage;
			this.dateLabel.TextColor = new UIColor(0.0f, 0.0f, 0.0f, 1.0f);
			this.dateLabel.Font = new Font(GobalInit.FONT_PATH, 25, FontStyle.Regular);
			// Character-level wrapping lets text with no spaces, such as Chinese, break across
			// lines.
			this.dateLabel.LineBreak = LineBreak.Character;
			this.labelInfo.TextColor = new UIColor(0.0f, 0.0f, 0.0f, 1.0f);
			this.labelInfo.Font = new Font(GobalInit.FONT_PATH, 25, FontStyle.Regular);
			this.labelInfo.LineBreak = LineBreak.Character;
			// The row's background is fully transparent, so whatever lies behind the list shows
			// through.
			this.BackgroundColor = new UIColor(0.0f, 0.0f, 0.0f, 0.0f);
			this.AddChildLast(this.jumpToPageButton);
			this.AddChildLast(this.dateLabel);
			this.AddChildLast(this.labelInfo);
			SetWidgetLayout(orientation);
			UpdateLanguage();
		}
		
		/// <summary>
		/// In the landscape row of 845x60 the info label spans x 13–338, the date spans 370–584 and
		/// the button spans 606–820, so the three never overlap.
		/// </summary>
		public void SetWidgetLayout(LayoutOrientation orientation)
		{
			switch(orientation)
			{
			case LayoutOrientation.Vertical:
				// Update Layout for Portrait Orientation
				this.SetSize(480.0f, 854.0f);
				this.Anchors = Anchors.None;
				this.jumpToPageButton.SetPosition(628.0f, 0.0f);
				this.jumpToPageButton.SetSize(214.0f, 56.0f);
				this.jumpToPageButton.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				this.jumpToPageButton.Visible = true;
				this.dateLabel.SetPosition(400.0f, 2.0f);
				this.dateLabel.SetSize(214.0f, 36.0f);
				this.dateLabel.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				this.dateLabel.Visible = true;
				this.labelInfo.SetPosition(187.0f, 9.0f);
				this.labelInfo.SetSize(214.0f, 36.0f);
				this.labelInfo.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				this.labelInfo.Visible = true;

				break;
			default:
				// Update Layout for Landscape Orientation
				this.SetSize(845.0f, 60.0f);
				this.Anchors = Anchors.None;
				this.jumpToPageButton.SetPosition(606.0f, 2.0f);
				this.jumpToPageButton.SetSize(214.0f, 56.0f);
				this.jumpToPageButton.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				this.jumpToPageButton.Visible = true;
				this.dateLabel.SetPosition(370.0f, 10.0f);
				this.dateLabel.SetSize(214.0f, 42.0f);
				this.dateLabel.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				this.dateLabel.Visible = true;
				this.labelInfo.SetPosition(13.0f, 10.0f);
				this.labelInfo.SetSize(325.0f, 42.0f);
				this.labelInfo.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				this.labelInfo.Visible = true;
				break;
			}
			this._currentLayoutOrientation = orientation;
		}
		/// <summary>
		/// These placeholders are replaced by the constructor and by initilizeContent.
		/// </summary>
		public void UpdateLanguage()
		{
			this.jumpToPageButton.Text = "跳转到...";
			this.dateLabel.Text = "label";
			this.labelInfo.Text = "label";
		}

		public void InitializeDefaultEffect()
		{
		}
		public void StartDefaultEffect()
		{
		}
		
		/// <summary>
		/// Takes no arguments and returns a base-typed item, so it can serve as a row factory; the
		/// row stays empty until initilizeContent is called.
		/// </summary>
		public static ListPanelItem Creator()
		{
			return new BookLabelListPanelItem();
		}
	}
}
