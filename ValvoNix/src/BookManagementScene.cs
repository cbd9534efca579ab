/*
 * Shows a book-management screen where the user enters a server address, checks for book updates,
 * syncs all books or one book, clears local storage, or returns to the welcome scene. The
 * constructor builds the widgets, wires the button handlers, loads the saved address and the
 * language-table labels, and fills the book list from GobalInit.manager. Check and sync run on new
 * threads: each claims checkRes or syncStatus with Interlocked.CompareExchange, calls the manager,
 * and writes a SUCCESS or FAIL code. OnUpdate polls those codes every frame, refreshes the list,
 * hides the busy dialog or shows an error, and resets the code to NOTASK, which lets the next
 * worker go ahead. While disableGamepad is false, gamepad buttons trigger the same actions as the
 * touch buttons.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Sce.Pss.Core;
using Sce.Pss.Core.Graphics;
using Sce.Pss.Core.Imaging;
using Sce.Pss.Core.Input;
using Sce.Pss.HighLevel.UI;
using System.Text;//支持编码

namespace ValvoNix
{
	/// <summary>
	/// The layout is built in code. The widget fields at the bottom are created in
	/// InitializeWidget, and they must exist before any other setup step writes to them.
	/// </summary>
	public class BookManagementScene : Scene
	{
		/// <summary>
		/// Codes for checkRes. A worker moves it from CHECK_NOTASK to CHECK_ING, then to
		/// CHECK_SUCCESS or CHECK_FAIL, and checkCheckStatus sets it back to CHECK_NOTASK.
		/// </summary>
		public const int CHECK_SUCCESS = 0;
		public const int CHECK_FAIL = 1;
		public const int CHECK_ING = 2;
		public const int CHECK_NOTASK = 3;

		/// <summary>
		/// Same cycle for syncStatus, which syncAllItem and syncSelectedItem share. A whole-library
		/// sync and a single-book sync therefore never run their manager calls at the same time.
		/// </summary>
		public const int SYNC_SUCCESS = 0;
		public const int SYNC_FAIL = 1;
		public const int SYNC_ING = 2;
		public const int SYNC_NOTASK = 3;

		public enum BookSyncStatus
		{
			UnknownStatus,
		}


		/// <summary>
		/// Created once in initalize and reused for every check or sync. Show is called before the
		/// worker starts, and Hide is called only from the status pollers in OnUpdate.
		/// </summary>
		private BusyDialogStyle1 checkwaitDlg;
		private BusyDialogStyle1 syncDlg;



		// 0-success 1-fail 2-checking
		private int checkRes;

		/// <summary>
		/// Written by the sync worker threads, then read and reset by checkSyncStatus. It follows
		/// the same protocol as checkRes, using the SYNC_* codes.
		/// </summary>
		private int syncStatus;
		/// <summary>
		/// When true, OnUpdate skips gamepad polling. Workers set it while they run and clear it
		/// when they finish, so a button press cannot start another action mid-operation.
		/// returntoMain also sets it as the scene is left.
		/// </summary>
		private bool disableGamepad;

		private string checkInfo;
		private string syncInfo;

		/// <summary>
		/// Order matters here. InitializeWidget creates the widgets, and its UpdateLanguage call
		/// puts placeholder text into them. loadConfiguration and initLanguage then overwrite that
		/// text with the saved address and the language-table strings.
		/// </summary>
		public BookManagementScene() : base()
		{
			GC.Collect();		
			initalize();

			InitializeWidget();
			InitializeWidgetAction();

			loadConfiguration();
			initLanguage();
			IntializeListData();
		}

		/// <summary>
		/// Both codes start idle, so the first worker's CompareExchange succeeds at once instead of
		/// spinning.
		/// </summary>
		private void initalize()
		{
			checkRes = CHECK_NOTASK;
			syncStatus = SYNC_NOTASK;

			string checkInfo = LanguageTable.getStr(StrLanguage.BMS_CheckInfo);
			string syncInfo = LanguageTable.getStr(StrLanguage.BMS_SysncInfo);

			disableGamepad = false;
			syncDlg = new BusyDialogStyle1(syncInfo);
			checkwaitDlg = new BusyDialogStyle1(checkInfo);
		}

		private void initLanguage()
		{
			this.Label_1.Text = LanguageTable.getStr(StrLanguage.BMS_ServerAddr);
			this.check.Text = LanguageTable.getStr(StrLanguage.BMS_CheckUpdates);
			this.syncAll.Text = LanguageTable.getStr(StrLanguage.BMS_SyncAll);
			this.deleteAll.Text = LanguageTable.getStr(StrLanguage.BMS_DeleteAll);
			this.returnMain.Text = LanguageTable.getStr(StrLanguage.BMS_ReturnMain);
		}

		private void loadConfiguration()
		{
			this.address.Text = ConfigStorage.getStringValue(ConfigStorage.CONFIG_KEY_SERVER_ADDRESS);
		}

		/// <summary>
		/// Saves the typed address under the key that loadConfiguration reads, then writes both the
		/// global config and the label file.
		/// </summary>
		private void storeConfiguration()
		{
			ConfigStorage.setStringValue(ConfigStorage.CONFIG_KEY_SERVER_ADDRESS, this.address.Text);
			ConfigStorage.writeGobalConfig();
			ConfigStorage.writeLabeltoFile();
		}
		/// <summary>
		/// The manager must build its book lists first, because LocalBookNum and WebBookNum are
		/// read right after. The list shows a Web section and then a Local section, each sized by
		/// its count; for example, 3 web books and 5 local books give sections of 3 and 5 rows.
		/// </summary>
		private void IntializeListData()
		{

			GobalInit.manager.obtainAllBooks("",false);
			int localN = GobalInit.manager.LocalBookNum;
			int webN = GobalInit.manager.WebBookNum;

			ListSection webSection = new ListSection("Web:", webN);
			ListSection localSection = new ListSection("Local:", localN);

			ListSectionCollection Sections = new ListSectionCollection();
			Sections.Add(webSection);
			Sections.Add(localSection);

			bookList.Sections = Sections;

		}

		/// <summary>
		/// Touch buttons and gamepad buttons lead to the same action methods. Rows are created by
		/// BookListPanelItem.Creator and filled by ListItemUpdateor.
		/// </summary>
		private void InitializeWidgetAction()
		{
			returnMain.ButtonAction += new EventHandler<Sce.Pss.HighLevel.UI.TouchEventArgs>(HandlereturnMainButtonAction);
			check.ButtonAction += new EventHandler<Sce.Pss.HighLevel.UI.TouchEventArgs>(HandlecheckButtonAction);
			syncAll.ButtonAction += new EventHandler<Sce.Pss.HighLevel.UI.TouchEventArgs>(HandlesyncAllButtonAction);
			deleteAll.ButtonAction += new EventHandler<TouchEventArgs>(HandleDeleteAllButtonAction);

			bookList.SetListItemCreator(BookListPanelItem.Creator);
			bookList.SetListItemUpdater(ListItemUpdateor);

		}


		/// <summary>
		/// Runs every frame. It handles gamepad input first, then applies any finished worker
		/// result before the base update, so list refreshes and dialog changes for background work
		/// happen here and not on the worker threads.
		/// </summary>
		protected override void OnUpdate(float elapsedTime)
		{
			if (!disableGamepad) {
				HandleGamePadAction ();
			}

			checkCheckStatus ();
			checkSyncStatus ();

			base.OnUpdate(elapsedTime);
		}

		/// <summary>
		/// On success, refreshes the list and hides the dialog. On failure, calls errorStatus with
		/// the network error text instead of Hide. Either way checkRes goes back to CHECK_NOTASK,
		/// which is what releases a checkUpdate thread waiting in its loop. CHECK_ING and
		/// CHECK_NOTASK are left untouched.
		/// </summary>
		private void checkCheckStatus()
		{
			switch (checkRes) {
			case CHECK_SUCCESS:
				refreshUI ();
				checkwaitDlg.Hide();
				checkRes = CHECK_NOTASK;
				break;
			case CHECK_FAIL:
				checkwaitDlg.errorStatus(
					LanguageTable.getStr(StrLanguage.BMS_NetErrorMsg)
					);
				checkRes = CHECK_NOTASK;
				break;
			default:
				break;
			}
		}

		/// <summary>
		/// Mirrors checkCheckStatus for syncStatus, using the download message when a sync fails.
		/// </summary>
		private void checkSyncStatus()
		{
			switch (syncStatus) {
			case SYNC_SUCCESS:
				refreshUI ();
				syncDlg.Hide();
				syncStatus = SYNC_NOTASK;
				break;
			case SYNC_FAIL:
				syncDlg.errorStatus(
					LanguageTable.getStr(StrLanguage.BMS_DownloadMsg)
					);
				syncStatus = SYNC_NOTASK;
				break;
			default:
				break;
			}
		}

		private void HandlereturnMainButtonAction(object sender, Sce.Pss.HighLevel.UI.TouchEventArgs e)
		{
			
			returntoMain ();
		}

		private void returntoMain()
		{

			disableGamepad = true; //已经返回主界面，不处理手柄事件

			// Stored before the scene switch, so the address typed here is read back by
			// loadConfiguration the next time this scene is built.
			storeConfiguration();

			WelcomeScene welcomeScene = new WelcomeScene ();
			Sce.Pss.HighLevel.UI.SlideTransition sdTransition = new Sce.Pss.HighLevel.UI.SlideTransition(300.0f, 
				FourWayDirection.Down, MoveTarget.CurrentScene, SlideTransitionInterpolator.Decelerate);


			Sce.Pss.HighLevel.UI.UISystem.SetScene(welcomeScene,sdTransition);
		}

		private void HandlecheckButtonAction(object sender, Sce.Pss.HighLevel.UI.TouchEventArgs e)
		{
			checkUpdateBook ();
		}

		/// <summary>
		/// Shows the busy dialog on the calling thread, then hands the network work to a new thread
		/// so the frame loop keeps running and can poll checkRes. A second press during a check
		/// starts another thread, which waits in checkUpdate until the first result has been
		/// consumed.
		/// </summary>
		private void checkUpdateBook()
		{
			checkwaitDlg.iBusyIndicator.Start();
			checkwaitDlg.Show();
			Thread m_checkupdataThread = new Thread(checkUpdate);
			m_checkupdataThread.Start();
		}

		/// <summary>
		/// disableGamepad is set before the wait, so gamepad input stays off even while this thread
		/// is only queued behind an earlier result.
		/// </summary>
		private void checkUpdate()
		{
			disableGamepad = true;
			// Waits until OnUpdate has consumed the previous result, and claims the status in the
			// same step. Otherwise a second check could overwrite a SUCCESS or FAIL before it is
			// shown, and the dialog would never hide.
			while(Interlocked.CompareExchange(ref checkRes, CHECK_ING, CHECK_NOTASK) != CHECK_NOTASK)
			{
				Thread.Sleep(100);
			}

			checkRes = CHECK_ING;

			// The address is read when the wait ends, not when the button was pressed, so edits
			// made while the thread was queued are included.
			string serviceAaddr = this.address.Text;

			// The result code is written before the gamepad is re-enabled on both paths. OnUpdate
			// then turns that code into a list refresh or an error message on its next frame.
			try{
				GobalInit.manager.obtainAllBooks(serviceAaddr, true);
				checkRes = CHECK_SUCCESS;
				disableGamepad = false;
			}catch(Exception ex)
			{
				System.Console.WriteLine (ex.ToString());
				checkRes = CHECK_FAIL;
				disableGamepad = false;
			}
		}

		private void HandleDeleteAllButtonAction(object sender, TouchEventArgs e)
		{
			deleteAllBook ();
		}

		/// <summary>
		/// Unlike check and sync, this runs on the calling thread, so the list is refreshed
		/// directly. An exception from deleteAll or refreshUI shows an ErrorDialog and does not
		/// propagate.
		/// </summary>
		private void deleteAllBook()
		{
			try{
				GobalInit.manager.deleteAll();
				refreshUI();
			}catch(Exception ex)
			{
				System.Console.WriteLine (ex.ToString());
				ErrorDialog dlg = new ErrorDialog ();
				dlg.Show ();
			}
		}

		private void HandlesyncAllButtonAction(object sender, Sce.Pss.HighLevel.UI.TouchEventArgs e)
		{
			syncAllBook ();
		}

		/// <summary>
		/// Works like checkUpdateBook, but uses syncDlg and waits on syncStatus.
		/// </summary>
		private void syncAllBook()
		{
			syncDlg.iBusyIndicator.Start();
			syncDlg.Show();
			Thread m_syncThread = new Thread(syncAllItem);
			m_syncThread.Start();
		}

		/// <summary>
		/// The book reaches the worker through Thread.Start's object argument, which is why
		/// syncSelectedItem takes an object.
		/// </summary>
		public void syncSelectedItem_t(Book book)
		{
			System.Console.WriteLine ("enter! thread"+book.ToString());

			syncDlg.iBusyIndicator.Start();
			syncDlg.Show();
			Thread m_syncThread = new Thread(syncSelectedItem);
			m_syncThread.Start(book);
		}

		/// <summary>
		/// Waits on the shared syncStatus, so it also queues behind a single-book sync whose result
		/// has not yet been shown.
		/// </summary>
		private void syncAllItem()
		{
			disableGamepad = true;
			System.Console.WriteLine (syncStatus);
			while(Interlocked.CompareExchange(ref syncStatus, SYNC_ING, SYNC_NOTASK) != SYNC_NOTASK)
			{
				Thread.Sleep(100);
			}
			syncStatus = SYNC_ING;

			
			try{
				GobalInit.manager.syncAll();
				syncStatus = SYNC_SUCCESS;
				disableGamepad = false;
			}catch(Exception ex)
			{
				System.Console.WriteLine (ex.ToString());
				syncStatus = SYNC_FAIL;
				disableGamepad = false;
			}
		}
		private void syncSelectedItem(object o)
		{
			disableGamepad = true;
			System.Console.WriteLine (syncStatus);
			while(Interlocked.CompareExchange(ref syncStatus, SYNC_ING, SYNC_NOTASK) != SYNC_NOTASK)
			{
				Thread.Sleep(100);
			}
			syncStatus = SYNC_ING;
			// as yields null when the argument is not a Book, and that null is passed to
			// syncSelected unchanged.
			Book book = o as Book;

			try{
				GobalInit.manager.syncSelected(book);
				syncStatus = SYNC_SUCCESS;
				disableGamepad = false;
			}catch(Exception ex)
			{
				System.Console.WriteLine (ex.ToString());
				syncStatus = SYNC_FAIL;
				disableGamepad = false;
			}
		}


		/// <summary>
		/// The list calls this for each row it fills. Only BookListPanelItem rows are handled:
		/// item.Index picks the book from GobalInit.manager.AllBooks, and the row is also given
		/// this scene.
		/// </summary>
		private void ListItemUpdateor(ListPanelItem item)
		{
			if (item is BookListPanelItem) {
				BookListPanelItem   bkItem = item as BookListPanelItem;
				bkItem.InitilizeContent (GobalInit.manager.AllBooks [item.Index], this);
			}
		}



		/// <summary>
		/// Rebuilds the Web and Local sections from the manager's current counts without reloading
		/// books, so the list shows whatever the last check, sync or delete left in the manager.
		/// </summary>
		public void refreshUI()
		{
			int localN = GobalInit.manager.LocalBookNum;
			int webN = GobalInit.manager.WebBookNum;
			ListSectionCollection Sections = new ListSectionCollection();
			ListSection webSection = new ListSection("Web:", webN);
			ListSection localSection = new ListSection("Local:", localN);
			Sections.Add(webSection);
			Sections.Add(localSection);

			bookList.Sections = Sections;
		}

		/// <summary>Handle gamepad action.</summary>
		private void HandleGamePadAction()
		{
			// ButtonsDown holds only the buttons that went down this frame, so holding a button
			// does not repeat its action. If several go down in the same frame, each one triggers
			// its action, in the order Enum.GetValues returns them.
			GamePadData data = UISystem.GamePadData;

			// Check all buttons
			foreach (GamePadButtons button in Enum.GetValues(typeof(GamePadButtons)))
			{
				// At the moment the button has been pressed...
				if ((data.ButtonsDown & button) != 0)
				{
					switch (button)
					{
					case GamePadButtons.Square:
						deleteAllBook();
						break;

					case GamePadButtons.Cross:
						checkUpdateBook();
						break;

					case GamePadButtons.Circle:
						syncAllBook();
						break;

					case GamePadButtons.Triangle:
						returntoMain();
						this.disableGamepad = true;
						break;
					default:
						break;
					}
				}
			}
		}

		public ListPanel BookList
		{
			get { return bookList; }
		}

		private void InitializeWidget()
		{
			this.InitializeWidget(LayoutOrientation.Horizontal);
		}

		/// <summary>
		/// Creates every widget before styling any of them, then adds them to RootWidget in a fixed
		/// order: the white panel first, then the background image, then the controls. It finishes
		/// by applying the layout and the placeholder text.
		/// </summary>
		private void InitializeWidget(LayoutOrientation orientation)
		{
			sceneBackgroundPanel = new Sce.Pss.HighLevel.UI.Panel();
			sceneBackgroundPanel.Name = "sceneBackgroundPanel";
			background = new Sce.Pss.HighLevel.UI.ImageBox();
			background.Name = "background";
			Label_1 = new Sce.Pss.HighLevel.UI.Label();
			Label_1.Name = "Label_1";
			address = new Sce.Pss.HighLevel.UI.EditableText();
			address.Name = "address";
			check = new Sce.Pss.HighLevel.UI.Button();
			check.Name = "check";
			busyIndicator = new Sce.Pss.HighLevel.UI.BusyIndicator();
			busyIndicator.Name = "busyIndicator";
			bookList = new Sce.Pss.HighLevel.UI.ListPanel();
			bookList.Name = "bookList";
			syncAll = new Sce.Pss.HighLevel.UI.Button();
			syncAll.Name = "syncAll";
			deleteAll = new Sce.Pss.HighLevel.UI.Button();
			deleteAll.Name = "deleteAll";
			returnMain = new Sce.Pss.HighLevel.UI.Button();
			returnMain.Name = "returnMain";
			this.background.Image = new Sce.Pss.HighLevel.UI.ImageAsset(@"/Application/assets/manage_background.png");
			
			this.Label_1.TextColor = new Sce.Pss.HighLevel.UI.UIColor(0f, 0f, 0f, 1f);
			this.Label_1.Font = new Sce.Pss.Core.Imaging.Font(GobalInit.FONT_PATH, 25, Sce.Pss.Core.Imaging.FontStyle.Regular);
			this.Label_1.LineBreak = Sce.Pss.HighLevel.UI.LineBreak.Character;
			this.Label_1.HorizontalAlignment = Sce.Pss.HighLevel.UI.HorizontalAlignment.Center;
			
			this.address.TextColor = new Sce.Pss.HighLevel.UI.UIColor(0f, 0f, 0f, 1f);
			this.address.Font = new Sce.Pss.Core.Imaging.Font(GobalInit.FONT_PATH, 25, Sce.Pss.Core.Imaging.FontStyle.Regular);
			this.address.LineBreak = Sce.Pss.HighLevel.UI.LineBreak.Character;
			
			this.check.TextColor = new Sce.Pss.HighLevel.UI.UIColor(0f, 0f, 0f, 1f);
			this.check.TextFont = new Sce.Pss.Core.Imaging.Font(GobalInit.FONT_PATH, 25, Sce.Pss.Core.Imaging.FontStyle.Regular);
			this.check.Style = Sce.Pss.HighLevel.UI.ButtonStyle.Custom;
			Sce.Pss.HighLevel.UI.CustomButtonImageSettings check_CustomImage = new Sce.Pss.HighLevel.UI.CustomButtonImageSettings();
			check_CustomImage.BackgroundNormalImage = new Sce.Pss.HighLevel.UI.ImageAsset(@"/Application/assets/button_normal.png");
			check_CustomImage.BackgroundPressedImage = new Sce.Pss.HighLevel.UI.ImageAsset(@"/Application/assets/button_pressed.png");
			check_CustomImage.BackgroundDisabledImage = null;
			// Margins are given as left, top, right, bottom; the same nine-patch setting and the
			// same images are repeated for the other three buttons.
			check_CustomImage.BackgroundNinePatchMargin = new Sce.Pss.HighLevel.UI.NinePatchMargin(42, 19, 42, 19);
			this.check.CustomImage = check_CustomImage;
			this.bookList.ScrollBarVisibility = Sce.Pss.HighLevel.UI.ScrollBarVisibility.ScrollableVisible;
			this.bookList.SetListItemCreator(BookListPanelItem.Creator);
			this.syncAll.TextColor = new Sce.Pss.HighLevel.UI.UIColor(0f, 0f, 0f, 1f);
			this.syncAll.TextFont = new Sce.Pss.Core.Imaging.Font(GobalInit.FONT_PATH, 25, Sce.Pss.Core.Imaging.FontStyle.Regular);
			this.syncAll.Style = Sce.Pss.HighLevel.UI.ButtonStyle.Custom;
			Sce.Pss.HighLevel.UI.CustomButtonImageSettings syncAll_CustomImage = new Sce.Pss.HighLevel.UI.CustomButtonImageSettings();
			syncAll_CustomImage.BackgroundNormalImage = new Sce.Pss.HighLevel.UI.ImageAsset(@"/Application/assets/button_normal.png");
			syncAll_CustomImage.BackgroundPressedImage = new Sce.Pss.HighLevel.UI.ImageAsset(@"/Application/assets/button_pressed.png");
			syncAll_CustomImage.BackgroundDisabledImage = null;
			syncAll_CustomImage.BackgroundNinePatchMargin = new Sce.Pss.HighLevel.UI.NinePatchMargin(42, 19, 42, 19);
			this.syncAll.CustomImage = syncAll_CustomImage;
			this.deleteAll.TextColor = new Sce.Pss.HighLevel.UI.UIColor(0f, 0f, 0f, 1f);
			this.deleteAll.TextFont = new Sce.Pss.Core.Imaging.Font(GobalInit.FONT_PATH, 25, Sce.Pss.Core.Imaging.FontStyle.Regular);
			this.deleteAll.Style = Sce.Pss.HighLevel.UI.ButtonStyle.Custom;
			Sce.Pss.HighLevel.UI.CustomButtonImageSettings deleteAll_CustomImage = new Sce.Pss.HighLevel.UI.CustomButtonImageSettings();
			deleteAll_CustomImage.BackgroundNormalImage = new Sce.Pss.HighLevel.UI.ImageAsset(@"/Application/assets/button_normal.png");
			deleteAll_CustomImage.BackgroundPressedImage = new Sce.Pss.HighLevel.UI.ImageAsset(@"/Application/assets/button_pressed.png");
			deleteAll_CustomImage.BackgroundDisabledImage = null;
			deleteAll_CustomImage.BackgroundNinePatchMargin = new Sce.Pss.HighLevel.UI.NinePatchMargin(42, 19, 42, 19);
			this.deleteAll.CustomImage = deleteAll_CustomImage;
			this.returnMain.TextColor = new Sce.Pss.HighLevel.UI.UIColor(0f, 0f, 0f, 1f);
			this.returnMain.TextFont = new Sce.Pss.Core.Imaging.Font(GobalInit.FONT_PATH, 25, Sce.Pss.Core.Imaging.FontStyle.Regular);
			this.returnMain.Style = Sce.Pss.HighLevel.UI.ButtonStyle.Custom;
			Sce.Pss.HighLevel.UI.CustomButtonImageSettings returnMain_CustomImage = new Sce.Pss.HighLevel.UI.CustomButtonImageSettings();
			returnMain_CustomImage.BackgroundNormalImage = new Sce.Pss.HighLevel.UI.ImageAsset(@"/Application/assets/button_normal.png");
			returnMain_CustomImage.BackgroundPressedImage = new Sce.Pss.HighLevel.UI.ImageAsset(@"/Application/assets/button_pressed.png");
			returnMain_CustomImage.BackgroundDisabledImage = null;
			returnMain_CustomImage.BackgroundNinePatchMargin = new Sce.Pss.HighLevel.UI.NinePatchMargin(42, 19, 42, 19);
			this.returnMain.CustomImage = returnMain_CustomImage;
			this.sceneBackgroundPanel.BackgroundColor = new Sce.Pss.HighLevel.UI.UIColor(1f, 1f, 1f, 1f);
			this.RootWidget.AddChildLast(this.sceneBackgroundPanel);
			this.RootWidget.AddChildLast(this.background);
			this.RootWidget.AddChildLast(this.Label_1);
			this.RootWidget.AddChildLast(this.address);
			this.RootWidget.AddChildLast(this.check);
			this.RootWidget.AddChildLast(this.busyIndicator);
			this.RootWidget.AddChildLast(this.bookList);
			this.RootWidget.AddChildLast(this.syncAll);
			this.RootWidget.AddChildLast(this.deleteAll);
			this.RootWidget.AddChildLast(this.returnMain);
			SetWidgetLayout(orientation);
			UpdateLanguage();
		}
		
		/// <summary>
		/// Vertical sets a 544 by 960 design size. Horizontal, and any other value, uses 960 by
		/// 544, which is the layout the constructor requests. The orientation applied is kept in
		/// _currentLayoutOrientation.
		/// </summary>
		public void SetWidgetLayout(LayoutOrientation orientation)
		{
			switch(orientation)
			{
				case LayoutOrientation.Vertical:
				this.DesignWidth = 544.0f;
				this.DesignHeight = 960.0f;
				this.sceneBackgroundPanel.SetPosition(0.0f, 0.0f);
				this.sceneBackgroundPanel.SetSize(544.0f, 960.0f);
				this.sceneBackgroundPanel.Anchors = Anchors.Left | Anchors.Top | Anchors.Right | Anchors.Bottom;
				this.sceneBackgroundPanel.Visible = true;
				this.background.SetPosition(0.0f, 0.0f);
				this.background.SetSize(200.0f, 200.0f);
				this.background.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				this.background.Visible = true;
				this.Label_1.SetPosition(12.0f, 15.0f);
				this.Label_1.SetSize(214.0f, 36.0f);
				this.Label_1.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				this.Label_1.Visible = true;
				this.address.SetPosition(238.0f, 0.0f);
				this.address.SetSize(360.0f, 56.0f);
				this.address.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				this.address.Visible = true;
				this.check.SetPosition(724.0f, 14.0f);
				this.check.SetSize(214.0f, 56.0f);
				this.check.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				this.check.Visible = true;
				this.busyIndicator.SetPosition(642.0f, 14.0f);
				this.busyIndicator.SetSize(48.0f, 48.0f);
				this.busyIndicator.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				this.busyIndicator.Visible = true;
				this.bookList.SetPosition(0.0f, 90.0f);
				this.bookList.SetSize(854.0f, 400.0f);
				this.bookList.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				this.bookList.Visible = true;
				this.syncAll.SetPosition(720.0f, 478.0f);
				this.syncAll.SetSize(214.0f, 56.0f);
				this.syncAll.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				this.syncAll.Visible = true;
				this.deleteAll.SetPosition(427.0f, 478.0f);
				this.deleteAll.SetSize(214.0f, 56.0f);
				this.deleteAll.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				this.deleteAll.Visible = true;
				this.returnMain.SetPosition(148.0f, 478.0f);
				this.returnMain.SetSize(214.0f, 56.0f);
				this.returnMain.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				this.returnMain.Visible = true;
				break;
				case LayoutOrientation.Horizontal:
				default:
				this.DesignWidth = 960.0f;
				this.DesignHeight = 544.0f;
				this.sceneBackgroundPanel.SetPosition(0.0f, 0.0f);
				this.sceneBackgroundPanel.SetSize(960.0f, 544.0f);
				this.sceneBackgroundPanel.Anchors = Anchors.Left | Anchors.Top | Anchors.Right | Anchors.Bottom;
				this.sceneBackgroundPanel.Visible = true;
				this.background.SetPosition(0.0f, 0.0f);
				this.background.SetSize(960.0f, 544.0f);
				this.background.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				this.background.Visible = true;
				this.Label_1.SetPosition(14.0f, 19.0f);
				this.Label_1.SetSize(206.0f, 46.0f);
				this.Label_1.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				this.Label_1.Visible = true;
				this.address.SetPosition(232.0f, 15.0f);
				this.address.SetSize(395.0f, 56.0f);
				this.address.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				this.address.Visible = true;
				this.check.SetPosition(720.0f, 13.0f);
				this.check.SetSize(214.0f, 56.0f);
				this.check.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				this.check.Visible = true;
				this.busyIndicator.SetPosition(641.0f, 19.0f);
				this.busyIndicator.SetSize(48.0f, 48.0f);
				this.busyIndicator.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				this.busyIndicator.Visible = true;
				this.bookList.SetPosition(0.0f, 90.0f);
				this.bookList.SetSize(960.0f, 379.0f);
				this.bookList.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				this.bookList.Visible = true;
				this.syncAll.SetPosition(727.0f, 478.0f);
				this.syncAll.SetSize(220.0f, 56.0f);
				this.syncAll.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				this.syncAll.Visible = true;
				this.deleteAll.SetPosition(497.0f, 478.0f);
				this.deleteAll.SetSize(220.0f, 56.0f);
				this.deleteAll.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				this.deleteAll.Visible = true;
				this.returnMain.SetPosition(14.0f, 478.0f);
				this.returnMain.SetSize(127.0f, 56.0f);
				this.returnMain.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				this.returnMain.Visible = true;
				break;
			}
			_currentLayoutOrientation = orientation;
		}
		
		/// <summary>
		/// Sets fixed placeholder strings. During construction, initLanguage later replaces every
		/// button and label text, and loadConfiguration replaces the address text. The DefaultText
		/// set here stays as the address field's hint.
		/// </summary>
		public void  UpdateLanguage()
		{
			this.Label_1.Text = "服务器地址：";
			this.address.Text = "http://";
			this.address.DefaultText = "http://";
			this.check.Text = "检查更新(△)";
			this.syncAll.Text = "同步全部(O)";
			this.deleteAll.Text = "清除本地存储(□)";
			this.returnMain.Text = "返回(X)";
		}
		
		private void onShowing(object sender, EventArgs e)
		{
		}
		
		private void onShown(object sender, EventArgs e)
		{
		}

		private Sce.Pss.HighLevel.UI.Panel sceneBackgroundPanel;

		private Sce.Pss.HighLevel.UI.ImageBox background;

		private Sce.Pss.HighLevel.UI.Label Label_1;

		private Sce.Pss.HighLevel.UI.EditableText address;

		private Sce.Pss.HighLevel.UI.Button check;

		private Sce.Pss.HighLevel.UI.BusyIndicator busyIndicator;

		private Sce.Pss.HighLevel.UI.ListPanel bookList;

		private Sce.Pss.HighLevel.UI.Button syncAll;

		private Sce.Pss.HighLevel.UI.Button deleteAll;

		private Sce.Pss.HighLevel.UI.Button returnMain;

		private Sce.Pss.HighLevel.UI.LayoutOrientation _currentLayoutOrientation;
	}
}
