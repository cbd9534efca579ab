/*
 * Drives a landscape reading screen for one book held by the shared reader in
 * GobalInit.bookReader. The constructor loads the book into that reader, builds and places the
 * widgets, wires handlers, resumes at the first stored label's page and applies colour settings,
 * in that order. Each frame OnUpdate refreshes the clock, polls once for the reader to finish
 * loading, then turns pad presses into paging, labels, dialogs or scene changes. Page moves from
 * the pad, swipes, the jump box or jumpToPageByDlg keep currentPage, the panel's requested page,
 * the progress bar and usually the page box in step. Leaving through returnToMain saves a label,
 * restores the parent scene and drops the reader.
 */
using System;
using System.Collections.Generic;
using Sce.Pss.Core;
using Sce.Pss.Core.Graphics;
using Sce.Pss.Core.Imaging;
using Sce.Pss.Core.Input;

using Sce.Pss.HighLevel.UI;


namespace ValvoNix
{
    /// <summary>
    /// A UI scene that shows pages through a BookScrollPanel and keeps a 0-based page index within
    /// 0..MaxPage of the shared reader.
    /// </summary>
    public class ReadStaticScene : Scene
    {
        /// <summary>
        /// The same object as GobalInit.bookReader, assigned after that reader is given the book;
        /// returnToMain sets it to null, and every paging and label method dereferences it.
        /// </summary>
        private TxtBookPageManager txtbookmanager;
        private Book currentBook;
        private Font testFont;
        /// <summary>
        /// The scene handed in by the caller, restored by returnToMain.
        /// </summary>
        private Scene parentScene;
        /// <summary>
        /// Fraction of the progress bar per page; it stays 0 until checkLoadStatus sees the reader
        /// loaded, so earlier Progress writes give 0.
        /// </summary>
        private float minProgressBarinterval;
        /// <summary>
        /// Latch so checkLoadStatus does its one-time setup once and then returns at once on later
        /// frames.
        /// </summary>
        private bool isLoaded;
        /// <summary>
        /// Set by returnToMain so OnUpdate stops reading the pad once the reader is released.
        /// </summary>
        private bool disableGamepad;
        private bool disableTouch;
        /// <summary>
        /// Index of the page on screen, starting at 0; public, and the value saved as a label when
        /// leaving.
        /// </summary>
        public int currentPage;
        private bool isMoved;
        /// <summary>
        /// X of the most recent touch Down, compared with the X of the following Up to detect a
        /// horizontal swipe.
        /// </summary>
        private float moveStartPointX;
        private Panel sceneBackgroundPanel;
        private ImageBox backgroundImg;
        private BookScrollPanel mainPanel;
        private ProgressBar progressBar;
        private ImageBox returnBack;
        private Button returnButton;
        private Label pageInfoLabel;
        private Label fileNameLabel;
        private ImageBox JumpToback;
        private Button jumpToButton;
        private Label timeLabel;
        private EditableText pagenumEdit;
        private Label instructionLabel;
        private ImageBox helpBack;
        private Button helpButton;
        private LayoutOrientation _currentLayoutOrientation;
        /// <summary>
        /// Order matters: the reader must hold the book before its manager is used, widgets must
        /// exist before handlers are attached, and initilize runs after UpdateLanguage (called
        /// inside InitializeWidget) so its page number and file name replace the placeholder texts.
        /// </summary>
        public ReadStaticScene(Book currentBook, Scene scene)
        {
            testFont = new Font(GobalInit.FONT_PATH, 25, FontStyle.Regular);
            // Loading may finish after this call returns, so MaxPage is only read once
            // checkLoadStatus sees IsLoaded.
            GobalInit.bookReader.initializeBook(currentBook);
            this.txtbookmanager = GobalInit.bookReader;
            this.currentBook = currentBook;
            this.parentScene = scene;
            // False so that the first OnUpdate frames poll the reader for completion.
            this.isLoaded = false;
            this.InitializeWidget();
            initilizeAction();
            initilize();
            loadConfiguration();

        }

        /// <summary>
        /// Picks the starting page and fills the page panel and labels; needs mainPanel,
        /// progressBar and pagenumEdit to exist, so it runs after InitializeWidget.
        /// </summary>
        public void initilize()
        {
            // Labels saved for this book; only the first entry is used as the resume point.
            List<ConfigStorage.BookLabel> storedLabel = ConfigStorage.getBookLabel(this.currentBook);
            if (storedLabel.Count != 0)
            {
                ConfigStorage.BookLabel b=storedLabel[0];
                // The stored page is taken as it is, with no check against MaxPage, which may not
                // be known yet.
                currentPage = b.recordPage;
                progressBar.Progress = currentPage * minProgressBarinterval;
            }
            else
            {
                currentPage = 0;
            }

            // The panel gets the reader before any page request, since requestPage is served from
            // it.
            mainPanel.initilize(this.txtbookmanager);
            mainPanel.requestPage(currentPage);
            
            progressBar.Progress = currentPage * minProgressBarinterval;
            // Concatenating with an empty string turns the int into the text shown in the page
            // box, for example 12 becomes "12".
            pagenumEdit.Text = "" + currentPage;
            fileNameLabel.Text = this.txtbookmanager.CurrentBook.NickName;
            disableGamepad = false;
            disableTouch = false;
        }
        /// <summary>
        /// Attaches the three button handlers and the swipe handler; called once, since attaching
        /// again would run each handler twice per event.
        /// </summary>
        public void initilizeAction()
        {
            returnButton.ButtonAction += HandleReturnButtonAction;
            jumpToButton.ButtonAction += HandleJumpToButtonAction;
            helpButton.ButtonAction += HandleHelpButtonAction;
            mainPanel.TouchEventReceived += HandleTouchAction;
            
        }
        /// <summary>
        /// Public way to reapply stored colour settings and have the panel redraw without
        /// rebuilding any widget.
        /// </summary>
        public void refreshView()
        {

            loadConfiguration();
            mainPanel.refreshView();
        }
        /// <summary>
        /// Chooses between the background image and a plain colour from stored settings.
        /// </summary>
        private void loadConfiguration()
        {
            int bAlloImgBackgroudn = ConfigStorage.getIntValue(ConfigStorage.CONFIG_KEY_PAGE_ALLOWIMGBACKGROUND);
            // A stored value of 1 shows the image fully opaque over the plain panel; any other
            // value hides the image through alpha 0 and paints the panel with the stored colour,
            // so the colour is only applied in that branch.
            if (bAlloImgBackgroudn == 1)
            {
                this.backgroundImg.Alpha = 1.0f;
            }
            else
            {
                this.backgroundImg.Alpha = 0;
                this.sceneBackgroundPanel.BackgroundColor = ConfigStorage.getColor(ConfigStorage.CONFIG_KEY_PAGE_BACKGROUNDCOLOR);
            }
            
        }
        /// <summary>
        /// Switches to a HelpScene given this scene, with a 300 ms linear cross-fade.
        /// </summary>
        private void HandleHelpButtonAction(object sender, TouchEventArgs e)
        {
            HelpScene helpscene = new HelpScene(this);
            CrossFadeTransition t = new CrossFadeTransition(300,CrossFadeTransitionInterpolator.Linear);
            UISystem.SetScene(helpscene, t);
            
        }
        private void HandleReturnButtonAction(object sender, TouchEventArgs e)
        {
            returnToMain();
        }
        /// <summary>
        /// Leaving the book: the pad is turned off first so later frames never reach handlers that
        /// use the reader, then the book is disposed, the current page is added as a label and all
        /// labels are written to file before the scene switches back to parentScene.
        /// </summary>
        private void returnToMain()
        {
            disableGamepad = true;
            this.txtbookmanager.CurrentBook.Dispose();
            // Records currentPage through the reader; the returned label is ignored here, unlike
            // in addBookLabel.
            txtbookmanager.addBookLabel(this.currentPage);
            ConfigStorage.writeLabeltoFile();
            JumpFlipTransition t = new JumpFlipTransition();
            UISystem.SetScene(parentScene, t);
            // The panel's thread is released after the scene change and before the reader
            // reference is dropped and a collection is forced.
            this.mainPanel.releaseThread();
            this.txtbookmanager = null;
            GC.Collect();
        }

        /// <summary>
        /// Shows an error dialog with a fixed message and the bad-result image.
        /// </summary>
        private void HandlesettingsButtonAction(object sender, TouchEventArgs e)
        {
            ErrorDialog errdlg = new ErrorDialog("还没做好哦～", GobalInit.badimg);
            errdlg.Show();
        }
        private void HandleJumpToButtonAction(object sender, TouchEventArgs e)
        {
            jumpToPage();
        }
        /// <summary>
        /// Public jump used from outside this scene; a page outside 0..MaxPage is ignored with no
        /// message. With MaxPage 200, 50 is accepted and the bar goes to 0.25 once the step is
        /// known; 201 or -1 change nothing.
        /// </summary>
        public void jumpToPageByDlg(int pagesnum)
        {
            if (pagesnum >= 0 && pagesnum <= txtbookmanager.MaxPage)
            {
                mainPanel.requestPage(pagesnum);
                progressBar.Progress = pagesnum * minProgressBarinterval;
                currentPage = pagesnum;
                pagenumEdit.Text = "" + currentPage;

            }
        }
        /// <summary>
        /// Reads the page box typed by the user; text that does not parse as an int, or a number
        /// outside 0..MaxPage, leaves everything unchanged, for example "abc" or "999" with MaxPage
        /// 200.
        /// </summary>
        private void jumpToPage()
        {
            string t = pagenumEdit.Text;
            int pagenum = 0;
            bool success = int.TryParse(t, out pagenum);
            // The bounds are inclusive, so the last page MaxPage itself is reachable; the page box
            // is not rewritten since it already holds the accepted number.
            if (success && pagenum >= 0 && pagenum <= txtbookmanager.MaxPage)
            {
                mainPanel.requestPage(pagenum);
                progressBar.Progress = pagenum * minProgressBarinterval;
                currentPage = pagenum;
            }
        }

        /// <summary>
        /// Moves one page forward, stopping at MaxPage; with MaxPage 10 and currentPage 10 the call
        /// returns without changes.
        /// </summary>
        private void pageDown()
        {
            // A MaxPage of -1 also blocks the move.
            if (currentPage + 1 > this.txtbookmanager.MaxPage || this.txtbookmanager.MaxPage == -1)
            {
                return;
            }
            currentPage += 1;
            mainPanel.requestPage(currentPage);
            progressBar.Progress = currentPage * minProgressBarinterval;
            pagenumEdit.Text = "" + currentPage;
        }

        /// <summary>
        /// Moves one page back, stopping at page 0.
        /// </summary>
        private void pageUp()
        {
            if (currentPage - 1 < 0)
            {
                return;
            }

            currentPage -= 1;
            // Writes the new page and MaxPage to the console on every backward move.
            Console.WriteLine("currentPage:" + currentPage + " maxPage:" + this.txtbookmanager.MaxPage);
            mainPanel.requestPage(currentPage);
            progressBar.Progress = currentPage * minProgressBarinterval;
            pagenumEdit.Text = "" + currentPage;
        }

        /// <summary>
        /// Adds a label at currentPage through the reader and reports the result in a dialog built
        /// from two localised parts around a page number.
        /// </summary>
        private void addBookLabel()
        {
            ConfigStorage.BookLabel label = txtbookmanager.addBookLabel(currentPage);
            // A non-null label is written to the label file before its dialog is shown, and the
            // message uses the label's own recordPage.
            if (label != null)
            {
                ErrorDialog dlg = new ErrorDialog(LanguageTable.getStr(StrLanguage.RSS_addLabelPart1) + label.recordPage + LanguageTable.getStr(StrLanguage.RSS_addLabelPart2), GobalInit.goodimg);
                ConfigStorage.writeLabeltoFile();
                dlg.Show();
            }
            else
            {
                // A null result uses a different closing text and the bad-result image, and
                // nothing is written to file.
                ErrorDialog dlg = new ErrorDialog(LanguageTable.getStr(StrLanguage.RSS_addLabelPart1) + currentPage + LanguageTable.getStr(StrLanguage.RSS_addLabelPart22), GobalInit.badimg);
                dlg.Show();
            }
            
        }

        /// <summary>
        /// Opens the label list for the reader's current book in a dialog over this scene.
        /// </summary>
        private void showBookLabel()
        {
            BookLabelDialog dlg = new BookLabelDialog(txtbookmanager.CurrentBook);
            dlg.Show();
        }
        /// <summary>
        /// Slides a new SettingsScene, given this scene, down over this one in 500 ms.
        /// </summary>
        private void changetoSettings()
        {
            SlideTransition t = new SlideTransition(500, FourWayDirection.Down, MoveTarget.NextScene, SlideTransitionInterpolator.Linear);
            SettingsScene settingsscene = new SettingsScene(this);
            UISystem.SetScene(settingsscene, t);
            
        }

        /// <summary>
        /// Per-frame work: base update, then the clock, the one-time load check, and the pad unless
        /// returnToMain has turned it off.
        /// </summary>
        protected override void OnUpdate(float elapsedTime)
        {
            base.OnUpdate(elapsedTime);
            // UTC now converted to local time and shown on a 24-hour clock, for example 14:05:09.
            timeLabel.Text = TimeZone.CurrentTimeZone.ToLocalTime(System.DateTime.UtcNow).ToString("HH:mm:ss");
            checkLoadStatus();
            if (!disableGamepad)
            {
                HandleGamePadAction();
            }

        }

        /// <summary>
        /// Runs on every frame until the shared reader reports IsLoaded, then fills the page-count
        /// label and the per-page bar step once.
        /// </summary>
        private void checkLoadStatus()
        {
            if (isLoaded)
            {
                return;
            }
            // Checks the global reader directly rather than txtbookmanager, which names the same
            // object while this scene is active.
            if (GobalInit.bookReader.IsLoaded)
            {
                // Produces text such as "/200", read next to the page box.
                this.pageInfoLabel.Text = "/" + this.txtbookmanager.MaxPage;
                // MaxPage comes from the shared reader and is only valid once IsLoaded is true, so
                // the per-page step is set here rather than in the constructor. With MaxPage 200
                // the step is 0.005, and page 100 puts the bar at 0.5. Until this runs the step is
                // 0, so every earlier progress update leaves the bar at 0; the bar is redrawn here
                // for the page already shown. A single-page book (MaxPage 0) keeps the step at 1.
                minProgressBarinterval = 1.0f / Math.Max(1, this.txtbookmanager.MaxPage);
                progressBar.Progress = currentPage * minProgressBarinterval;
                isLoaded = true;
            }
        }

        /// <summary>
        /// Checks every GamePadButtons value against the buttons pressed this frame, so several
        /// presses in one frame each run their action in enum order.
        /// </summary>
        private void HandleGamePadAction()
        {
            GamePadData gamePadData = UISystem.GamePadData;
            foreach (GamePadButtons b in Enum.GetValues(typeof(GamePadButtons)))
            {
                // ButtonsDown is a bit mask; a non-zero AND means this button was newly pressed,
                // so holding a button fires once rather than every frame.
                if ((gamePadData.ButtonsDown & b) != 0)
                {
                    switch (b)
                    {
                        // Left and L both go back a page, while Right and R both go forward.
                        case GamePadButtons.Left: pageUp(); break;
                        case GamePadButtons.Right: pageDown(); break;
                        case GamePadButtons.Square: addBookLabel(); break;
                        case GamePadButtons.Triangle: showBookLabel(); break;
                        // Cross leaves the book through returnToMain, which already sets
                        // disableGamepad.
                        case GamePadButtons.Cross: returnToMain(); disableGamepad = true; break;
                        case GamePadButtons.Circle: changetoSettings(); break;
                        case GamePadButtons.L: pageUp(); break;
                        case GamePadButtons.R: pageDown(); break;

                    }
                }
            }
        }
        /// <summary>
        /// Turns a horizontal drag within one half of the panel into a page turn; a tap or a drag
        /// across the centre line does nothing.
        /// </summary>
        private void HandleTouchAction(object sender, TouchEventArgs e)
        {
            int x;
            foreach (TouchEvent touchEvent in e.TouchEvents)
            {
                // Only the horizontal world position is used, truncated to an int.
                x = (int)touchEvent.WorldPosition.X;
                
                switch (touchEvent.Type)
                {
                   case TouchEventType.Down:
                      isMoved = true;
                      moveStartPointX = x;
                      break;
                   case TouchEventType.Up:
                      isMoved = false;
                      // With panel width 961 the centre is 480.5: a Down at 400 and Up at 250
                      // gives -150, below -100, so the page goes back one.
                      if (x < this.mainPanel.Width / 2.0f)
                      {
                         if (moveStartPointX < this.mainPanel.Width / 2.0f && x - moveStartPointX < -100)
                         { 
                            this.pageUp();
                         }
                         
                      }
                      // A Down at 600 and Up at 800 gives +200, above 100, so the page goes
                      // forward; an Up exactly at the centre matches neither half.
                      if (x > this.mainPanel.Width / 2.0f) 
                      {
                         if (moveStartPointX > this.mainPanel.Width / 2.0f && x - moveStartPointX > 100)
                         { 
                            this.pageDown();
                         }
                      }
                      break;
                }
            }
        }        
        /// <summary>
        /// Adds four 100x100 test buttons to the root widget, wired to the label, label-list and
        /// paging actions; the constructor does not call it.
        /// </summary>
        public void testIntilize()
        {
            Button storeLabelBtn = new Button();
            storeLabelBtn.SetSize(100,100);
            storeLabelBtn.Text = "TEST LABEL";
            storeLabelBtn.SetPosition(100, 100);
            storeLabelBtn.ButtonAction += this.TestStoreLabelAction;

            Button showDlgBtn = new Button();
            showDlgBtn.SetSize(100, 100);
            showDlgBtn.Text = "TEST LABEL";
            showDlgBtn.SetPosition(100, 210);
            showDlgBtn.ButtonAction += this.TestShowDlgAction;

            Button prevPageButton = new Button();
            prevPageButton.SetSize(100, 100);
            prevPageButton.Text = "prevPage";
            prevPageButton.SetPosition(210, 210);
            prevPageButton.ButtonAction += this.TestSPageUpAction;


            Button nextPageButton = new Button();
            nextPageButton.SetSize(100, 100);
            nextPageButton.Text = "next Page";
            nextPageButton.SetPosition(210, 100);
            nextPageButton.ButtonAction += this.TestSPageDownAction;

            // Added last, so the test buttons sit above the widgets built earlier.
            this.RootWidget.AddChildLast(storeLabelBtn);
            this.RootWidget.AddChildLast(showDlgBtn);
            this.RootWidget.AddChildLast(prevPageButton);
            this.RootWidget.AddChildLast(nextPageButton);
        }

        private void TestShowDlgAction(object sender, TouchEventArgs e)
        {
            showBookLabel();
        }

        private void TestStoreLabelAction(object sender, TouchEventArgs e)
        {
            addBookLabel();
        }

        private void TestSPageUpAction(object sender, TouchEventArgs e)
        {
            pageUp();
        }
        private void TestSPageDownAction(object sender, TouchEventArgs e)
        {
            pageDown();
        }
        /// <summary>
        /// Finalizer; it runs when the collector reclaims the scene, logs, and removes the page
        /// panel from the root widget.
        /// </summary>
        ~ReadStaticScene()
        {
            Console.WriteLine("ReadStaticScene quit~");
            Console.WriteLine((mainPanel == null));
            this.RootWidget.RemoveChild(mainPanel);
            
        }

        /// <summary>
        /// 
        /// Initialize widget
        /// 
        /// </summary>
        private void InitializeWidget()
        {
            // The constructor's layout is always landscape through this overload.
            InitializeWidget(LayoutOrientation.Landscape);
        }
    
        /// <summary>
        /// 
        /// Initialize widget
        /// 
        /// </summary>
        private void InitializeWidget(LayoutOrientation orientation)
        {
            /// sceneBackgroundPanel
            sceneBackgroundPanel = new Panel();
            // Names match the field names, one per widget.
            sceneBackgroundPanel.Name = "sceneBackgroundPanel";

            /// backgroundImg
            backgroundImg = new ImageBox();
            backgroundImg.Name = "backgroundImg";

            /// mainPanel
            mainPanel = new BookScrollPanel();
            mainPanel.Name = "mainPanel";

            /// progressBar
            progressBar = new ProgressBar();
            progressBar.Name = "progressBar";

            /// returnBack
            returnBack = new ImageBox();
            returnBack.Name = "returnBack";

            /// returnButton
            returnButton = new Button();
            returnButton.Name = "returnButton";

            /// pageInfoLabel
            pageInfoLabel = new Label();
            pageInfoLabel.Name = "pageInfoLabel";

            /// fileNameLabel
            fileNameLabel = new Label();
            fileNameLabel.Name = "fileNameLabel";

            /// JumpToback
            JumpToback = new ImageBox();
            JumpToback.Name = "JumpToback";

            /// jumpToButton
            jumpToButton = new Button();
            jumpToButton.Name = "jumpToButton";

            /// timeLabel
            timeLabel = new Label();
            timeLabel.Name = "timeLabel";

            /// pagenumEdit
            pagenumEdit = new EditableText();
            pagenumEdit.Name = "pagenumEdit";

            /// instructionLabel
            instructionLabel = new Label();
            instructionLabel.Name = "instructionLabel";

            /// helpBack
            helpBack = new ImageBox();
            helpBack.Name = "helpBack";

            /// helpButton
            helpButton = new Button();
            helpButton.Name = "helpButton";


            /// backgroundImg
            backgroundImg.Image = new ImageAsset(@"/Application/assets/manage_background.png");

            /// mainPanel
            mainPanel.HorizontalScroll = false;

            /// returnBack
            returnBack.Image = new ImageAsset(@"/Application/assets/return.png");
            // The image boxes are partly transparent; the buttons placed over them show only their
            // text.
            returnBack.Alpha = 0.7f;

            /// returnButton
            returnButton.TextColor = new UIColor(0.0f, 0.0f, 0.0f, 1.0f);
            returnButton.TextFont = new Font(GobalInit.FONT_PATH, 25, FontStyle.Regular);
            // A zero-alpha filter hides the button's own background, so the image box under it
            // gives the look while the button takes the taps.
            returnButton.BackgroundFilterColor = new UIColor(1.0f, 1.0f, 1.0f, 0.0f);

            /// pageInfoLabel
            pageInfoLabel.TextColor = new UIColor(0.0f, 0.0f, 0.0f, 1.0f);
            pageInfoLabel.Font = new Font(GobalInit.FONT_PATH, 20, FontStyle.Regular);
            // Labels break lines at any character rather than only between words.
            pageInfoLabel.LineBreak = LineBreak.Character;

            /// fileNameLabel
            fileNameLabel.TextColor = new UIColor(0.0f, 0.0f, 0.0f, 1.0f);
            fileNameLabel.Font = new Font(GobalInit.FONT_PATH, 25, FontStyle.Regular);
            fileNameLabel.LineBreak = LineBreak.Character;
            fileNameLabel.HorizontalAlignment = HorizontalAlignment.Center;

            /// JumpToback
            JumpToback.Image = new ImageAsset(@"/Application/assets/jumpto.png");
            JumpToback.Alpha = 0.7f;

            /// jumpToButton
            jumpToButton.TextColor = new UIColor(0.0f, 0.0f, 0.0f, 1.0f);
            jumpToButton.TextFont = new Font(GobalInit.FONT_PATH, 20, FontStyle.Regular);
            jumpToButton.BackgroundFilterColor = new UIColor(1.0f, 1.0f, 1.0f, 0.0f);


            /// timeLabel
            timeLabel.TextColor = new UIColor(0.0f, 0.0f, 0.0f, 1.0f);
            timeLabel.Font = new Font(GobalInit.FONT_PATH, 18, FontStyle.Regular);
            timeLabel.LineBreak = LineBreak.Character;

            /// pagenumEdit
            pagenumEdit.TextColor = new UIColor(0.0f, 0.0f, 0.0f, 1.0f);
            pagenumEdit.Font = new Font(GobalInit.FONT_PATH, 20, FontStyle.Regular);
            pagenumEdit.LineBreak = LineBreak.Character;
            // Page numbers in the box are right-aligned, next to the "/MaxPage" text of
            // pageInfoLabel.
            pagenumEdit.HorizontalAlignment = HorizontalAlignment.Right;


            /// instructionLabel
            instructionLabel.TextColor = new UIColor(0.0f, 0.0f, 0.0f, 1.0f);
            instructionLabel.Font = new Font(GobalInit.FONT_PATH, 25, FontStyle.Regular);
            instructionLabel.LineBreak = LineBreak.Character;

            /// helpBack
            helpBack.Image = new ImageAsset(@"/Application/assets/help.png");
            helpBack.Alpha = 0.5f;

            /// helpButton
            helpButton.TextColor = new UIColor(0.0f, 0.0f, 0.0f, 1.0f);
            helpButton.TextFont = new Font(GobalInit.FONT_PATH, 25, FontStyle.Regular);
            helpButton.BackgroundFilterColor = new UIColor(1.0f, 1.0f, 1.0f, 0.0f);


            /// sceneBackgroundPanel
            sceneBackgroundPanel.BackgroundColor = new UIColor(1.0f, 1.0f, 1.0f, 1.0f);
        
            
            /// sceneBackgroundPanel
            this.RootWidget.AddChildLast(sceneBackgroundPanel);
            
            /// backgroundImg
            this.RootWidget.AddChildLast(backgroundImg);
            
            /// mainPanel
            this.RootWidget.AddChildLast(mainPanel);
            
            /// progressBar
            this.RootWidget.AddChildLast(progressBar);
            
            /// returnBack
            this.RootWidget.AddChildLast(returnBack);
            
            /// returnButton
            this.RootWidget.AddChildLast(returnButton);
            
            /// pageInfoLabel
            this.RootWidget.AddChildLast(pageInfoLabel);
            
            /// fileNameLabel
            this.RootWidget.AddChildLast(fileNameLabel);
            
            /// JumpToback
            this.RootWidget.AddChildLast(JumpToback);
            
            /// jumpToButton
            this.RootWidget.AddChildLast(jumpToButton);
            
            /// timeLabel
            this.RootWidget.AddChildLast(timeLabel);
            
            /// pagenumEdit
            this.RootWidget.AddChildLast(pagenumEdit);
            
            /// instructionLabel
            this.RootWidget.AddChildLast(instructionLabel);
            
            /// helpBack
            this.RootWidget.AddChildLast(helpBack);
            
            /// helpButton
            this.RootWidget.AddChildLast(helpButton);

            // Layout runs after every widget has been added; UpdateLanguage then gives each label
            // its starting text.
            SetWidgetLayout(orientation);
            UpdateLanguage();
        }
    
        /// <summary>
        /// 
        /// Layout widget
        /// 
        /// </summary>
        public void SetWidgetLayout(LayoutOrientation orientation)
        {

            // Sets a design resolution and each widget's position, size, anchors and visibility
            // for the given orientation, then records it.
            switch (orientation)
            {
                // Portrait uses a 544x960 design area.
                case LayoutOrientation.Portrait:
                    {           
                        /// set design resolution
                        this.DesignWidth = 544;
                        this.DesignHeight = 960;
                    
                        /// sceneBackgroundPanel
                        sceneBackgroundPanel.SetPosition(0.0f, 0.0f);
                        sceneBackgroundPanel.SetSize(544.0f, 960.0f);
                        // Anchored on all four sides, the backdrop panel stretches with the scene.
                        sceneBackgroundPanel.Anchors = Anchors.Left | Anchors.Right | Anchors.Top | Anchors.Bottom;
                        sceneBackgroundPanel.Visible = true;
                    
                        /// backgroundImg
                        backgroundImg.SetPosition(-1.0f, 0.0f);
                        backgroundImg.SetSize(200.0f, 200.0f);
                        backgroundImg.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                        backgroundImg.Visible = true;
                    
                        /// mainPanel
                        mainPanel.SetPosition(69.0f, 0.0f);
                        mainPanel.SetSize(100.0f, 100.0f);
                        mainPanel.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                        mainPanel.Visible = true;
                    
                        /// progressBar
                        progressBar.SetPosition(326.0f, 517.0f);
                        progressBar.SetSize(362.0f, 16.0f);
                        progressBar.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                        progressBar.Visible = true;
                    
                        /// returnBack
                        returnBack.SetPosition(-76.0f, 421.0f);
                        returnBack.SetSize(200.0f, 200.0f);
                        returnBack.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                        returnBack.Visible = true;
                    
                        /// returnButton
                        returnButton.SetPosition(0.0f, 488.0f);
                        returnButton.SetSize(214.0f, 56.0f);
                        returnButton.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                        returnButton.Visible = true;
                    
                        /// pageInfoLabel
                        pageInfoLabel.SetPosition(86.0f, 508.0f);
                        pageInfoLabel.SetSize(214.0f, 36.0f);
                        pageInfoLabel.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                        pageInfoLabel.Visible = true;
                    
                        /// fileNameLabel
                        fileNameLabel.SetPosition(86.0f, 506.0f);
                        fileNameLabel.SetSize(214.0f, 36.0f);
                        fileNameLabel.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                        fileNameLabel.Visible = true;
                    
                        /// JumpToback
                        JumpToback.SetPosition(850.0f, 451.0f);
                        JumpToback.SetSize(200.0f, 200.0f);
                        JumpToback.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                        JumpToback.Visible = true;
                    
                        /// jumpToButton
                        jumpToButton.SetPosition(809.0f, 487.0f);
                        jumpToButton.SetSize(214.0f, 56.0f);
                        jumpToButton.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                        jumpToButton.Visible = true;
                    
                        /// timeLabel
                        timeLabel.SetPosition(732.0f, 488.0f);
                        timeLabel.SetSize(214.0f, 36.0f);
                        timeLabel.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                        timeLabel.Visible = true;
                    
                        /// pagenumEdit
                        pagenumEdit.SetPosition(609.0f, 495.0f);
                        pagenumEdit.SetSize(360.0f, 56.0f);
                        pagenumEdit.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                        pagenumEdit.Visible = true;
                    
                        /// instructionLabel
                        instructionLabel.SetPosition(86.0f, 488.0f);
                        instructionLabel.SetSize(214.0f, 36.0f);
                        instructionLabel.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                        instructionLabel.Visible = true;
                    
                        /// helpBack
                        helpBack.SetPosition(727.0f, -20.0f);
                        helpBack.SetSize(200.0f, 200.0f);
                        helpBack.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                        helpBack.Visible = true;
                    
                        /// helpButton
                        helpButton.SetPosition(352.0f, 142.0f);
                        helpButton.SetSize(214.0f, 56.0f);
                        helpButton.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                        helpButton.Visible = true;
                    
                    }
                    break;
            
                // Landscape uses a 960x544 design area: the page panel fills the top 488 units and
                // a 56-unit strip below holds the controls.
                case LayoutOrientation.Landscape:
                    {           
                        /// set design resolution
                        this.DesignWidth = 960;
                        this.DesignHeight = 544;
                    
                        /// sceneBackgroundPanel
                        sceneBackgroundPanel.SetPosition(0.0f, 0.0f);
                        sceneBackgroundPanel.SetSize(960.0f, 544.0f);
                        sceneBackgroundPanel.Anchors = Anchors.Left | Anchors.Right | Anchors.Top | Anchors.Bottom;
                        sceneBackgroundPanel.Visible = true;
                    
                        /// backgroundImg
                        backgroundImg.SetPosition(-1.0f, 0.0f);
                        // Starting at x -1 with width 961, the image covers the full 960-unit
                        // width.
                        backgroundImg.SetSize(961.0f, 544.0f);
                        backgroundImg.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                        backgroundImg.Visible = true;
                    
                        /// mainPanel
                        mainPanel.SetPosition(0.0f, 0.0f);
                        mainPanel.SetSize(961.0f, 488.0f);
                        mainPanel.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                        mainPanel.Visible = true;
                    
                        /// progressBar
                        progressBar.SetPosition(0.0f, 478.0f);
                        // At y 478 and 24 high, the bar spans the boundary between the page panel
                        // and the bottom strip.
                        progressBar.SetSize(960.0f, 24.0f);
                        progressBar.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                        progressBar.Visible = true;
                    
                        /// returnBack
                        returnBack.SetPosition(0.0f, 488.0f);
                        returnBack.SetSize(56.0f, 56.0f);
                        returnBack.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                        returnBack.Visible = true;
                    
                        /// returnButton
                        returnButton.SetPosition(-30.0f, 488.0f);
                        // The return button spans x -30 to 56, covering the 56x56 return image at
                        // the left of the strip.
                        returnButton.SetSize(86.0f, 56.0f);
                        returnButton.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                        returnButton.Visible = true;
                    
                        /// pageInfoLabel
                        pageInfoLabel.SetPosition(851.0f, 507.0f);
                        pageInfoLabel.SetSize(56.0f, 35.0f);
                        pageInfoLabel.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                        pageInfoLabel.Visible = true;
                    
                        /// fileNameLabel
                        fileNameLabel.SetPosition(79.0f, 502.0f);
                        fileNameLabel.SetSize(361.0f, 35.0f);
                        fileNameLabel.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                        fileNameLabel.Visible = true;
                    
                        /// JumpToback
                        JumpToback.SetPosition(905.0f, 488.0f);
                        JumpToback.SetSize(56.0f, 56.0f);
                        JumpToback.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                        JumpToback.Visible = true;
                    
                        /// jumpToButton
                        jumpToButton.SetPosition(905.0f, 488.0f);
                        // The jump button starts at the same point as the jump image, at the right
                        // end of the strip.
                        jumpToButton.SetSize(86.0f, 56.0f);
                        jumpToButton.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                        jumpToButton.Visible = true;
                    
                        /// timeLabel
                        timeLabel.SetPosition(630.0f, 505.0f);
                        timeLabel.SetSize(87.0f, 28.0f);
                        timeLabel.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                        timeLabel.Visible = true;
                    
                        /// pagenumEdit
                        pagenumEdit.SetPosition(763.0f, 498.0f);
                        pagenumEdit.SetSize(90.0f, 56.0f);
                        // Unlike the other widgets, the page box is anchored without Height.
                        pagenumEdit.Anchors = Anchors.Top | Anchors.Left | Anchors.Width;
                        pagenumEdit.Visible = true;
                    
                        /// instructionLabel
                        instructionLabel.SetPosition(10.0f, -72.0f);
                        instructionLabel.SetSize(61.0f, 48.0f);
                        instructionLabel.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                        instructionLabel.Visible = true;
                    
                        /// helpBack
                        helpBack.SetPosition(904.0f, 0.0f);
                        helpBack.SetSize(56.0f, 56.0f);
                        helpBack.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                        helpBack.Visible = true;
                    
                        /// helpButton
                        helpButton.SetPosition(904.0f, 0.0f);
                        // The help button shares the help image's top-right position.
                        helpButton.SetSize(86.0f, 56.0f);
                        helpButton.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                        helpButton.Visible = true;
                    
                    }
                    break;
            
            }

            // Stored for onShowing and onShown, which branch on it.
            this._currentLayoutOrientation = orientation;
        }
    
        /// <summary>
        /// Gives each label its starting text; initilize, checkLoadStatus and OnUpdate later
        /// replace the texts of fileNameLabel, pagenumEdit, pageInfoLabel and timeLabel.
        /// </summary>
        public void UpdateLanguage()
        {
            pageInfoLabel.Text = "/xxxx";
            fileNameLabel.Text = "文件名";
            timeLabel.Text = "label";
            pagenumEdit.Text = "Edit";
            instructionLabel.Text = "帮助"; 
        }

        /// <summary>
        /// Event Handler
        /// </summary>
        void onShowing(object sender, EventArgs e)
        {       
            // Both orientation cases are empty, so this handler has no effect.
            switch (this._currentLayoutOrientation)
            {
                case LayoutOrientation.Portrait:
                    {
                    }
                    break;
                
                case LayoutOrientation.Landscape:
                    {
                    }
                    break;
                
            }
        }

        /// <summary>
        /// Event Handler
        /// </summary>
        void onShown(object sender, EventArgs e)
        {
            // Both orientation cases are empty, so this handler has no effect.
            switch (this._currentLayoutOrientation)
            {
                case LayoutOrientation.Portrait:
                    {
                    }
                    break;
                
                case LayoutOrientation.Landscape:
                    {
                    }
                    break;
                
            }
        }
        

    }
}
