/*
 * Builds a help panel from one background image and eleven black text labels, laid out for a
 * horizontal or a vertical screen. Construction runs InitializeWidget, which creates and styles
 * the widgets, attaches them as children, positions them through SetWidgetLayout and fills them
 * with literal text through UpdateLanguage. The constructor then calls initLanguage, which
 * replaces that text with strings from LanguageTable. SetWidgetLayout can be called again later to
 * switch layouts, and it records the orientation that InitializeDefaultEffect and
 * StartDefaultEffect switch on. Dispose removes the background image from the cache before
 * disposing the image widget and the panel.
 */
using Sce.Pss.HighLevel.UI;

using Sce.Pss.Core;
using Sce.Pss.Core.Imaging;

namespace ValvoNix
{
	public class helpSubPagePanel : Panel
	{
		/// <summary>
		/// Holds the help01.png asset; Dispose reads its Image, so that image must stay set until
		/// the panel is disposed.
		/// </summary>
		private ImageBox backimage;
		private Label helpLRLabel;
		private Label helpUpdownLabel;
		private Label helpLeftRightLabel;
		private Label helpAnlogLabel;
		private Label helpTriLabel;
		private Label helpRoundLabel;
		private Label helpSQLabel;
		private Label helpCrossLabel;
		private Label helpTitleLabel;
		private Label leftTouchLabel;
		private Label rightTouchLabel;
		
		/// <summary>
		/// Set only at the end of SetWidgetLayout, so it always names the layout last applied.
		/// </summary>
		private LayoutOrientation _currentLayoutOrientation;
		
		public helpSubPagePanel ()
		{			
			// Init Widget
			InitializeWidget ();
			
			// Must follow InitializeWidget: the labels are null until it runs, and UpdateLanguage
			// inside it writes literal text that this call then overwrites.
			initLanguage ();
		}
		
		private void initLanguage ()
		{
			// Each label takes the LanguageTable string for its own StrLanguage key, so changing a
			// label's text means changing the key or the table entry.
			helpLRLabel.Text = LanguageTable.getStr (StrLanguage.HSP_LR);
			helpUpdownLabel.Text = LanguageTable.getStr (StrLanguage.HSP_Updown);
			helpLeftRightLabel.Text = LanguageTable.getStr (StrLanguage.HSP_LeftRight);
			helpAnlogLabel.Text = LanguageTable.getStr (StrLanguage.HSP_Anlog);
			helpTriLabel.Text = LanguageTable.getStr (StrLanguage.HSP_Tri);
			helpRoundLabel.Text = LanguageTable.getStr (StrLanguage.HSP_Round);
			helpSQLabel.Text = LanguageTable.getStr (StrLanguage.HSP_Sq);
			helpCrossLabel.Text = LanguageTable.getStr (StrLanguage.HSP_Cross);
			helpTitleLabel.Text = LanguageTable.getStr (StrLanguage.HSP_Title);
			leftTouchLabel.Text = LanguageTable.getStr (StrLanguage.HSP_TouchLeft);
			rightTouchLabel.Text = LanguageTable.getStr (StrLanguage.HSP_TouchRight);
		}
		
		/// <summary>
		/// The image is unloaded from the cache while backimage still holds it, then the widget is
		/// disposed, and only then the panel itself.
		/// </summary>
		public void Dispose()
		{
		
			backimage.Image.UnloadFromCache();
			backimage.Dispose();
			base.Dispose();
		}
		private void InitializeWidget ()
		{
			// The parameterless overload always starts in the horizontal layout, which
			// SetWidgetLayout handles in its default branch.
			InitializeWidget (LayoutOrientation.Horizontal);
		}
	
		private void InitializeWidget (LayoutOrientation orientation)
		{
			
			// Create widgets
			backimage = new ImageBox();
			// Each widget gets a name matching its field.
			backimage.Name = "backimage";
			helpLRLabel = new Label();
			helpLRLabel.Name = "helpLRLabel";
			helpUpdownLabel = new Label();
			helpUpdownLabel.Name = "helpUpdownLabel";
			helpLeftRightLabel = new Label();
			helpLeftRightLabel.Name = "helpLeftRightLabel";
			helpAnlogLabel = new Label();
			helpAnlogLabel.Name = "helpAnlogLabel";
			helpTriLabel = new Label();
			helpTriLabel.Name = "helpTriLabel";
			helpRoundLabel = new Label();
			helpRoundLabel.Name = "helpRoundLabel";
			helpSQLabel = new Label();
			helpSQLabel.Name = "helpSQLabel";
			helpCrossLabel = new Label();
			helpCrossLabel.Name = "helpCrossLabel";
			helpTitleLabel = new Label();
			helpTitleLabel.Name = "helpTitleLabel";
			leftTouchLabel = new Label();
			leftTouchLabel.Name = "leftTouchLabel";
			rightTouchLabel = new Label();
			rightTouchLabel.Name = "rightTouchLabel";
			
			// Set properties
			backimage.Image = new ImageAsset("/Application/assets/help01.png");
			// Opaque black (alpha 1); every label below uses the same color.
			helpLRLabel.TextColor = new UIColor(0f, 0f, 0f, 1f);
			helpLRLabel.Font = new Font(GobalInit.FONT_PATH, 15, FontStyle.Regular);
			// Character line breaking lets long text wrap at any character, not only at spaces.
			helpLRLabel.LineBreak = LineBreak.Character;
			helpUpdownLabel.TextColor = new UIColor(0f, 0f, 0f, 1f);
			helpUpdownLabel.Font = new Font(GobalInit.FONT_PATH, 15, FontStyle.Regular);
			helpUpdownLabel.LineBreak = LineBreak.Character;
			helpLeftRightLabel.TextColor = new UIColor(0f, 0f, 0f, 1f);
			helpLeftRightLabel.Font = new Font(GobalInit.FONT_PATH, 15, FontStyle.Regular);
			helpLeftRightLabel.LineBreak = LineBreak.Character;
			helpAnlogLabel.TextColor = new UIColor(0f, 0f, 0f, 1f);
			helpAnlogLabel.Font = new Font(GobalInit.FONT_PATH, 15, FontStyle.Regular);
			helpAnlogLabel.LineBreak = LineBreak.Character;
			helpTriLabel.TextColor = new UIColor(0f, 0f, 0f, 1f);
			helpTriLabel.Font = new Font(GobalInit.FONT_PATH, 15, FontStyle.Regular);
			helpTriLabel.LineBreak = LineBreak.Character;
			// The four face-button labels are right-aligned, so their text ends at each label's
			// right edge.
			helpTriLabel.HorizontalAlignment = HorizontalAlignment.Right;
			helpRoundLabel.TextColor = new UIColor(0f, 0f, 0f, 1f);
			helpRoundLabel.Font = new Font(GobalInit.FONT_PATH, 15, FontStyle.Regular);
			helpRoundLabel.LineBreak = LineBreak.Character;
			helpRoundLabel.HorizontalAlignment = HorizontalAlignment.Right;
			helpSQLabel.TextColor = new UIColor(0f, 0f, 0f, 1f);
			helpSQLabel.Font = new Font(GobalInit.FONT_PATH, 15, FontStyle.Regular);
			helpSQLabel.LineBreak = LineBreak.Character;
			helpSQLabel.HorizontalAlignment = HorizontalAlignment.Right;
			helpCrossLabel.TextColor = new UIColor(0f, 0f, 0f, 1f);
			helpCrossLabel.Font = new Font(GobalInit.FONT_PATH, 15, FontStyle.Regular);
			helpCrossLabel.LineBreak = LineBreak.Character;
			helpCrossLabel.HorizontalAlignment = HorizontalAlignment.Right;
			helpTitleLabel.TextColor = new UIColor(0f, 0f, 0f, 1f);
			// The title is the only label at size 40; all others use 15.
			helpTitleLabel.Font = new Font(GobalInit.FONT_PATH, 40, FontStyle.Regular);
			helpTitleLabel.LineBreak = LineBreak.Character;
			helpTitleLabel.HorizontalAlignment = HorizontalAlignment.Center;
			leftTouchLabel.TextColor = new UIColor(0f, 0f, 0f, 1f);
			leftTouchLabel.Font = new Font(GobalInit.FONT_PATH, 15, FontStyle.Regular);
			leftTouchLabel.LineBreak = LineBreak.Character;
			rightTouchLabel.TextColor = new UIColor(0f, 0f, 0f, 1f);
			rightTouchLabel.Font = new Font(GobalInit.FONT_PATH, 15, FontStyle.Regular);
			rightTouchLabel.LineBreak = LineBreak.Character;
			rightTouchLabel.HorizontalAlignment = HorizontalAlignment.Right;
			// Alpha 0 makes the panel's own fill fully transparent, so only the background image
			// and labels are visible.
			BackgroundColor = new UIColor(0.6f, 0.6f, 0.6f, 0f);
			// Clip keeps children drawn inside the panel's bounds.
			Clip = true;
			
			// Add widgets to the hierarchy
			AddChildLast (backimage);
			AddChildLast (helpLRLabel);
			AddChildLast (helpUpdownLabel);
			AddChildLast (helpLeftRightLabel);
			AddChildLast (helpAnlogLabel);
			AddChildLast (helpTriLabel);
			AddChildLast (helpRoundLabel);
			AddChildLast (helpSQLabel);
			AddChildLast (helpCrossLabel);
			AddChildLast (helpTitleLabel);
			AddChildLast (leftTouchLabel);
			AddChildLast (rightTouchLabel);
			// Layout runs before text is set, so each label already has its size when text
			// arrives.
			SetWidgetLayout(orientation);
			// Writes literal text that the constructor's later initLanguage call replaces.
			UpdateLanguage();
		}
	
		public void SetWidgetLayout(LayoutOrientation orientation)
		{
			// Only Vertical is matched; Horizontal and any other value use the default branch.
			switch(orientation)
			{
			case LayoutOrientation.Vertical:
				{
					// Swaps the panel to portrait size, 544 wide by 960 tall.
					SetSize(544,960);
					// No anchors on the panel, so its fixed size is kept; the children below are
					// anchored on all four edges.
					this.Anchors = Anchors.None;
		
					backimage.SetPosition(0.0f,0.0f);
					backimage.SetSize(200.0f,200.0f);
					backimage.Anchors = (Anchors.Bottom | Anchors.Right | Anchors.Top | Anchors.Left);
					backimage.Visible = true;

					helpLRLabel.SetPosition(107.0f,59.0f);
					helpLRLabel.SetSize(214.0f,36.0f);
					helpLRLabel.Anchors = (Anchors.Bottom | Anchors.Right | Anchors.Top | Anchors.Left);
					helpLRLabel.Visible = true;

					helpUpdownLabel.SetPosition(107.0f,156.0f);
					helpUpdownLabel.SetSize(214.0f,36.0f);
					helpUpdownLabel.Anchors = (Anchors.Bottom | Anchors.Right | Anchors.Top | Anchors.Left);
					helpUpdownLabel.Visible = true;

					helpLeftRightLabel.SetPosition(107.0f,279.0f);
					helpLeftRightLabel.SetSize(214.0f,36.0f);
					helpLeftRightLabel.Anchors = (Anchors.Bottom | Anchors.Right | Anchors.Top | Anchors.Left);
					helpLeftRightLabel.Visible = true;

					helpAnlogLabel.SetPosition(107.0f,392.0f);
					helpAnlogLabel.SetSize(214.0f,36.0f);
					helpAnlogLabel.Anchors = (Anchors.Bottom | Anchors.Right | Anchors.Top | Anchors.Left);
					helpAnlogLabel.Visible = true;

					// Positions in this layout are given in absolute pixels; the right-hand labels
					// start past the 544-pixel panel width.
					helpTriLabel.SetPosition(689.0f,106.0f);
					helpTriLabel.SetSize(214.0f,36.0f);
					helpTriLabel.Anchors = (Anchors.Bottom | Anchors.Right | Anchors.Top | Anchors.Left);
					helpTriLabel.Visible = true;

					helpRoundLabel.SetPosition(788.0f,190.0f);
					helpRoundLabel.SetSize(214.0f,36.0f);
					helpRoundLabel.Anchors = (Anchors.Bottom | Anchors.Right | Anchors.Top | Anchors.Left);
					helpRoundLabel.Visible = true;

					helpSQLabel.SetPosition(788.0f,279.0f);
					helpSQLabel.SetSize(214.0f,36.0f);
					helpSQLabel.Anchors = (Anchors.Bottom | Anchors.Right | Anchors.Top | Anchors.Left);
					helpSQLabel.Visible = true;

					helpCrossLabel.SetPosition(788.0f,363.0f);
					helpCrossLabel.SetSize(214.0f,36.0f);
					helpCrossLabel.Anchors = (Anchors.Bottom | Anchors.Right | Anchors.Top | Anchors.Left);
					helpCrossLabel.Visible = true;

					helpTitleLabel.SetPosition(330.0f,25.0f);
					helpTitleLabel.SetSize(214.0f,36.0f);
					helpTitleLabel.Anchors = (Anchors.Bottom | Anchors.Right | Anchors.Top | Anchors.Left);
					helpTitleLabel.Visible = true;

					leftTouchLabel.SetPosition(227.0f,428.0f);
					leftTouchLabel.SetSize(214.0f,36.0f);
					leftTouchLabel.Anchors = (Anchors.Bottom | Anchors.Right | Anchors.Top | Anchors.Left);
					leftTouchLabel.Visible = true;

					rightTouchLabel.SetPosition(521.0f,428.0f);
					rightTouchLabel.SetSize(214.0f,36.0f);
					rightTouchLabel.Anchors = (Anchors.Bottom | Anchors.Right | Anchors.Top | Anchors.Left);
					rightTouchLabel.Visible = true;
				
				}
				break;
			default:
				{
					// Landscape size, 960 by 544; the background image below is set to exactly
					// this size so it covers the whole panel.
					SetSize(960,544);
					this.Anchors = Anchors.None;
		
					backimage.SetPosition(0.0f,0.0f);
					backimage.SetSize(960.0f,544.0f);
					backimage.Anchors = (Anchors.Bottom | Anchors.Right | Anchors.Top | Anchors.Left);
					backimage.Visible = true;

					helpLRLabel.SetPosition(107.0f,64.0f);
					helpLRLabel.SetSize(146.0f,36.0f);
					helpLRLabel.Anchors = (Anchors.Bottom | Anchors.Right | Anchors.Top | Anchors.Left);
					helpLRLabel.Visible = true;

					helpUpdownLabel.SetPosition(107.0f,162.0f);
					helpUpdownLabel.SetSize(146.0f,37.0f);
					helpUpdownLabel.Anchors = (Anchors.Bottom | Anchors.Right | Anchors.Top | Anchors.Left);
					helpUpdownLabel.Visible = true;

					helpLeftRightLabel.SetPosition(107.0f,283.0f);
					helpLeftRightLabel.SetSize(146.0f,36.0f);
					helpLeftRightLabel.Anchors = (Anchors.Bottom | Anchors.Right | Anchors.Top | Anchors.Left);
					helpLeftRightLabel.Visible = true;

					helpAnlogLabel.SetPosition(107.0f,392.0f);
					helpAnlogLabel.SetSize(146.0f,36.0f);
					helpAnlogLabel.Anchors = (Anchors.Bottom | Anchors.Right | Anchors.Top | Anchors.Left);
					helpAnlogLabel.Visible = true;

					// The right-column labels start near x 748; for example 748 + 127 puts this
					// label's right edge at 875, where its right-aligned text ends.
					helpTriLabel.SetPosition(748.0f,110.0f);
					helpTriLabel.SetSize(127.0f,36.0f);
					helpTriLabel.Anchors = (Anchors.Bottom | Anchors.Right | Anchors.Top | Anchors.Left);
					helpTriLabel.Visible = true;

					helpRoundLabel.SetPosition(748.0f,190.0f);
					helpRoundLabel.SetSize(129.0f,36.0f);
					helpRoundLabel.Anchors = (Anchors.Bottom | Anchors.Right | Anchors.Top | Anchors.Left);
					helpRoundLabel.Visible = true;

					helpSQLabel.SetPosition(748.0f,281.0f);
					helpSQLabel.SetSize(136.0f,40.0f);
					helpSQLabel.Anchors = (Anchors.Bottom | Anchors.Right | Anchors.Top | Anchors.Left);
					helpSQLabel.Visible = true;

					helpCrossLabel.SetPosition(763.0f,363.0f);
					helpCrossLabel.SetSize(114.0f,36.0f);
					helpCrossLabel.Anchors = (Anchors.Bottom | Anchors.Right | Anchors.Top | Anchors.Left);
					helpCrossLabel.Visible = true;

					// Centering check: 298 + 363 / 2 = 479.5, about half of the 960-pixel width,
					// so the centered title sits in the middle of the screen.
					helpTitleLabel.SetPosition(298.0f,38.0f);
					helpTitleLabel.SetSize(363.0f,62.0f);
					helpTitleLabel.Anchors = (Anchors.Bottom | Anchors.Right | Anchors.Top | Anchors.Left);
					helpTitleLabel.Visible = true;

					// The two touch labels share y 428 and lie on either side of the center: 316 +
					// 159 = 475 on the left, and the right one starts at 496.
					leftTouchLabel.SetPosition(316.0f,428.0f);
					leftTouchLabel.SetSize(159.0f,36.0f);
					leftTouchLabel.Anchors = (Anchors.Bottom | Anchors.Right | Anchors.Top | Anchors.Left);
					leftTouchLabel.Visible = true;

					rightTouchLabel.SetPosition(496.0f,428.0f);
					rightTouchLabel.SetSize(153.0f,36.0f);
					rightTouchLabel.Anchors = (Anchors.Bottom | Anchors.Right | Anchors.Top | Anchors.Left);
					rightTouchLabel.Visible = true;
				
				}
				break;
			}
			// Recorded after the children are placed, so the stored value matches the layout
			// already applied.
			_currentLayoutOrientation = orientation;
		}
		
		public void UpdateLanguage()
		{
			// Literal text; calling this after construction puts these literals back in place of
			// the LanguageTable strings that initLanguage set.
			helpLRLabel.Text = "翻页";
			helpUpdownLabel.Text = "滚动页面";
			helpLeftRightLabel.Text = "翻页";
			helpAnlogLabel.Text = "滚动页面";
			helpTriLabel.Text = "浏览书签";
			helpRoundLabel.Text = "设置";
			helpSQLabel.Text = "添加书签";
			helpCrossLabel.Text = "返回主界面";
			helpTitleLabel.Text = "操作说明";
			// Both touch labels get the same placeholder text here; initLanguage gives them their
			// real text.
			leftTouchLabel.Text = "label";
			rightTouchLabel.Text = "label";
	
		}
		
		/// <summary>
		/// Switches on the orientation recorded by SetWidgetLayout, so that layout must have been
		/// applied first, as the constructor does.
		/// </summary>
		public void InitializeDefaultEffect(){
			switch(_currentLayoutOrientation)
			{
			case LayoutOrientation.Vertical:
		
				break;
			default:
		
				break;
			}
		}
		
		/// <summary>
		/// Same dispatch on the recorded orientation as InitializeDefaultEffect.
		/// </summary>
		public void StartDefaultEffect(){
			switch(_currentLayoutOrientation)
			{
			case LayoutOrientation.Vertical:
	
				break;
			default:
		
				break;
			}
		}
	}
}
