/*
 * Shows a full-screen help page: a background image, a clipped help panel, and a return button
 * drawn over a return icon in the bottom-left corner. When the scene is built with a parent, the
 * return button cross-fades back to that parent and disposes the help panel once the fade
 * finishes. The landscape layout, with a 960 by 544 design size, is applied at construction. The
 * orientation is recorded for the showing and shown handlers.
 */
using System;
using Sce.Pss.HighLevel.UI;

namespace ValvoNix
{
	public class HelpScene : Scene
	{
		
		/// <summary>
		/// Scene to go back to. It stays null with the parameterless constructor, which also
		/// attaches no return handler, so the button then does nothing.
		/// </summary>
		private Scene parent;
		
	    private ImageBox backgroundImageBox;

	    private helpSubPagePanel helpPanel;

	    private ImageBox returnButtonBackImageBox;

	    private Button returnButton;

	    private LayoutOrientation _currentLayoutOrientation;

		public
		HelpScene ()
		{
			InitializeWidget();
		}

		public
		HelpScene (Scene parent)
		{
			this.parent = parent;
			InitializeWidget();
			returnButton.ButtonAction += HandleReturnButtonAction;
		}

		void
		HandleReturnButtonAction (object sender, TouchEventArgs e)
		{
			// Linear fade lasting 300 milliseconds.
			CrossFadeTransition ct = new CrossFadeTransition (300, CrossFadeTransitionInterpolator.Linear);
			
			ct.TransitionStopped += HandleTransitionStoppedAction;
			UISystem.SetScene (parent, ct);
		}
		
		/// <summary>
		/// Disposing only after the fade ends keeps the help panel drawn while the scene fades out.
		/// </summary>
		void HandleTransitionStoppedAction (object sender, EventArgs e)
		{
			helpPanel.Dispose();
		}
		private  void InitializeWidget()
		{
			InitializeWidget(LayoutOrientation.Horizontal);
		}
		
		
		private void InitializeWidget(LayoutOrientation orientation)
		{
				this.backgroundImageBox = new ImageBox();
				this.backgroundImageBox.Name = "backgroundImageBox";
				
				this.helpPanel = new helpSubPagePanel();
				this.helpPanel.Name = "helpPanel";
				
				this.returnButtonBackImageBox = new ImageBox();
				this.returnButtonBackImageBox.Name = "returnButtonBackImageBox";
				
				this.returnButton = new Button();
				this.returnButton.Name = "returnButton";
				
				this.backgroundImageBox.Image = new ImageAsset("/Application/assets/manage_background.png");
				// Clip stops the panel's content from drawing outside its 960 by 544 bounds. Alpha
				// 0 makes its background color transparent, so the background image shows through.
				this.helpPanel.Clip = true;
				this.helpPanel.BackgroundColor = new UIColor(0.6f, 0.6f, 0.6f, 0);
				returnButtonBackImageBox.Image = new ImageAsset("/Application/assets/return.png");
				this.returnButton.TextColor = new UIColor(0f, 0f, 0f, 1f);
				this.returnButton.TextFont = new Sce.Pss.Core.Imaging.Font(Sce.Pss.Core.Imaging.FontAlias.System, 25, Sce.Pss.Core.Imaging.FontStyle.Regular);
				// A zero-alpha filter hides the button's own background, leaving the return icon
				// added just before it visible underneath.
				this.returnButton.BackgroundFilterColor = new UIColor(1f, 1f, 1f, 0f);
				this.RootWidget.AddChildLast(this.backgroundImageBox);
				this.RootWidget.AddChildLast(this.helpPanel);
				this.RootWidget.AddChildLast(this.returnButtonBackImageBox);
				this.RootWidget.AddChildLast(this.returnButton);
			
			this.SetWidgetLayout(orientation);
			this.UpdateLanguage();
		}
		/// <summary>
		/// Vertical sets a 544 by 960 design size and horizontal sets 960 by 544. An unknown value
		/// matches neither case but is still recorded.
		/// </summary>
		public void SetWidgetLayout(LayoutOrientation orientation)
		{
			switch(orientation)
			{
				case LayoutOrientation.Vertical:
					this.DesignWidth = 544;
					this.DesignHeight = 960;
					this.backgroundImageBox.SetPosition(0f,0f);
					this.backgroundImageBox.SetSize(200f,200f);
					this.backgroundImageBox.Anchors =
						Anchors.Top |
						Anchors.Height |
						Anchors.Left |
						Anchors.Width;
					this.backgroundImageBox.Visible = true;
					this.helpPanel.SetPosition(0f,0f);
					this.helpPanel.SetSize(100f,100f);
					this.helpPanel.Anchors =
						Anchors.Top |
						Anchors.Height |
						Anchors.Left |
						Anchors.Width;
					this.helpPanel.Visible = true;
					returnButtonBackImageBox.SetPosition(0f,406f);
					returnButtonBackImageBox.SetSize(200f,200f);
					returnButtonBackImageBox.Anchors =
						Anchors.Top |
						Anchors.Height |
						Anchors.Left |
						Anchors.Width;
					returnButtonBackImageBox.Visible = true;
					this.returnButton.SetPosition(171f,442f);
					this.returnButton.SetSize(214f,56f);
					this.returnButton.Anchors =
						Anchors.Top |
						Anchors.Height |
						Anchors.Left |
						Anchors.Width;
					this.returnButton.Visible = true;
					break;
					
				case LayoutOrientation.Horizontal:
					this.DesignWidth = 960;
					this.DesignHeight = 544;
					this.backgroundImageBox.SetPosition(0f,0f);
					this.backgroundImageBox.SetSize(960f,544f);
					this.backgroundImageBox.Anchors =
						Anchors.Top |
						Anchors.Height |
						Anchors.Left |
						Anchors.Width;
					this.backgroundImageBox.Visible = true;
					this.helpPanel.SetPosition(0f,0f);
					this.helpPanel.SetSize(960f,544f);
					this.helpPanel.Anchors =
						Anchors.Top |
						Anchors.Height |
						Anchors.Left |
						Anchors.Width;
					this.helpPanel.Visible = true;
					returnButtonBackImageBox.SetPosition(0f,488f);
					returnButtonBackImageBox.SetSize(56f,56f);
					returnButtonBackImageBox.Anchors =
						Anchors.Top |
						Anchors.Height |
						Anchors.Left |
						Anchors.Width;
					returnButtonBackImageBox.Visible = true;
					// The button starts 21 units left of the edge and is 86 wide, so it spans x
					// -21 to 65. It covers the 56 by 56 icon at x 0 to 56, and both start at y
					// 488, ending at the 544 bottom edge.
					this.returnButton.SetPosition(-21f,488f);
					this.returnButton.SetSize(86f,56f);
					this.returnButton.Anchors =
						Anchors.Top |
						Anchors.Height |
						Anchors.Left |
						Anchors.Width;
					this.returnButton.Visible = true;
					break;
			}
			_currentLayoutOrientation = orientation;
		}
		
		/// <summary>
		/// Does nothing, so the return button gets no caption and only the icon marks it.
		/// </summary>
		public void UpdateLanguage()
		{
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
