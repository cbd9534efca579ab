/*
 * Shows one book page at a time from three page labels, keeping the requested page and its two
 * neighbours loaded while a thread-pool worker fetches the text. requestPage decides which slot
 * holds which page and marks the slots that need loading. LoadingBuffers polls those marks and
 * calls t_loadBuffer, which asks TxtBookPageManager for the text and stores it. OnUpdate calls
 * checkAndchangepage every frame to show either a loading page or the finished page, according to
 * the front slot's status. loadedPages and requestStatus are shared by both threads; initilize
 * must run before any request, and releaseThread ends the polling.
 */
using System;
using Sce.Pss.HighLevel.UI;
using Sce.Pss.Core.Imaging;
using Sce.Pss.Core.Graphics;
using System.Threading;
using Sce.Pss.Core.Input;
using System.Runtime.CompilerServices;

namespace ValvoNix
{
	public class BookScrollPanel : ScrollPanel
	{
		/// <summary>
		/// Marks a slot that holds no page; requestPage never assigns a negative page, so this
		/// value cannot clash with a real one.
		/// </summary>
		public const int NO_PAGES = -999999;
		/// <summary>
		/// Status values kept per slot in requestStatus; the code only tests them for equality.
		/// </summary>
		public const int T_REQUESTING = 15793920;
		public const int T_PAGELOADED = 15794175;
		public const int T_PAGE_INFORNT = 3289701;
		public const int T_PAGE_INCACHE = 271725157;
		public const int T_NOPAGE = 251732805;
		/// <summary>
		/// One slot each for the previous, current and next page.
		/// </summary>
		const int bufferlength = 3;

		TxtBookPageManager bookManager;
		Book currentBook;
		TxtBookPage[] pageBuffer;
		TxtBookPage deafultBlankPage;

		/// <summary>
		/// Slot whose page is in front, or is about to be; it is -1 until the first request.
		/// </summary>
		int currentBufferFront;
		int[] loadedPages;
		int prevPageinBuffer;
		int prevBufferinFont;
		int[] requestStatus;
		/// <summary>
		/// Keeps the loading loop and the retry loop in t_loadBuffer running; releaseThread clears
		/// it.
		/// </summary>
		bool threadTrigger;

		long touchStarttimeRecoder;
		bool isMoved;
		float moveStartPointX;

		bool hasDirtyPages;

		public BookScrollPanel ()
		{
			
			// Sets the panel size from configuration; initilize reads it again.
			loadConfiguration();
		}
		
		/// <summary>
		/// Must be called once before requestPage. It creates the three slot labels and the loading
		/// page as hidden children, then starts the loader on the thread pool.
		/// </summary>
		public void initilize(TxtBookPageManager bm)
		{
			this.bookManager = bm;
			this.currentBook = bm.CurrentBook;
			this.pageBuffer = new TxtBookPage[bufferlength];
			loadedPages = new int[]{NO_PAGES,NO_PAGES,NO_PAGES};


			for (int i=0;i<pageBuffer.Length;i++)
			{
				pageBuffer[i]=new TxtBookPage();
				pageBuffer[i].getPages().SetPosition(0, 0);
				pageBuffer[i].getPages().Visible=false;
				
				this.AddChildLast(pageBuffer[i].getPages());
			}

			deafultBlankPage=new TxtBookPage (LanguageTable.getStr(StrLanguage.BSP_Loading));
			deafultBlankPage.getPages().SetPosition(0, 0);
			deafultBlankPage.getPages().Visible=false;
			
			this.AddChildLast(deafultBlankPage.getPages());

			currentBufferFront=-1;
			prevBufferinFont=-1;
			hasDirtyPages=false;
			requestStatus=new int[]{T_NOPAGE,T_NOPAGE,T_NOPAGE};
			threadTrigger=true;
			// Queued only after the slots and statuses exist, because the loop reads them at once.
			ThreadPool.QueueUserWorkItem (LoadingBuffers);
			loadConfiguration();
		}

		void loadConfiguration ()
		{
			PanelHeight=ConfigStorage.getIntValue(ConfigStorage.CONFIG_KEY_PAGE_HEIGHT);
			PanelWidth=ConfigStorage.getIntValue(ConfigStorage.CONFIG_KEY_PAGE_WIDTH);
			PanelColor=new UIColor(0.0f,0.0f,0.0f,0f);
		}

		/// <summary>
		/// Rereads the panel size and lets each cached page apply changed settings; the loading
		/// page is not refreshed.
		/// </summary>
		public void refreshView()
		{
			loadConfiguration();
			foreach (TxtBookPage page in pageBuffer)
			{
				page.refreshView();
			}
		}
		
		void t_loadBuffer (int requestingPage,int targetBuffer)
		{
			// Status and loadedPages are shared with the UI thread; the page number is written
			// before T_PAGELOADED so the UI sees the finished label. A slot that requestPage gave
			// another page meanwhile keeps T_REQUESTING, and the loop loads that page next.
			requestStatus[targetBuffer] =T_REQUESTING;

			Console.WriteLine("Starting request page! "+requestingPage);
			string labelContent=bookManager.requestPageContent(requestingPage);		
			while (labelContent==null)
			{
				// While the slot still names this page, it is set to NO_PAGES during the retry.
				// The load is dropped once the slot names another page, or once it is empty while
				// threadTrigger is false.
				int heldPage=Interlocked.CompareExchange(ref loadedPages[targetBuffer],NO_PAGES,requestingPage);
				if (heldPage!=requestingPage&&(heldPage!=NO_PAGES||!threadTrigger))
				{
					return;
				}
				labelContent=bookManager.requestPageContent(requestingPage);
			}
				
			lock (this)
			{
				// This check runs under the same lock as requestPage, so a slot reassigned while
				// the text was fetched is not overwritten with the old page.
				if (loadedPages[targetBuffer]!=requestingPage&&loadedPages[targetBuffer]!=NO_PAGES)
				{
					return;
				}
				(pageBuffer[targetBuffer].getPages() as Label).Text=labelContent;
				loadedPages[targetBuffer]=requestingPage;
				requestStatus[targetBuffer]=T_PAGELOADED;
			}
			Console.WriteLine("Page "+requestingPage + " loaded in buffer " +targetBuffer);
		}
		

		/// <summary>
		/// A loop with no wait. On each pass it loads, one at a time and in slot order, every slot
		/// marked T_REQUESTING that names a page.
		/// </summary>
		void LoadingBuffers (object state)
		{
			while (threadTrigger)
			{
				for (int i=0;i<bufferlength;i++)
				{
					if ((requestStatus[i]==T_REQUESTING)&&
						(loadedPages[i]!=NO_PAGES))
					{
						Console.WriteLine("Run in load process,Target Page: "+
							loadedPages[i] + " Target Buffer:"+i);
						
						t_loadBuffer(loadedPages[i],i);
					}
				}	
			}
		}
		

		/// <summary>
		/// Synchronized so two page requests cannot overlap; the worker thread takes the same lock
		/// to store a loaded page.
		/// </summary>
		[MethodImpl (MethodImplOptions.Synchronized)]
		public void requestPage(int requestPageIdx)
		{
			Console.WriteLine();

			if (currentBufferFront!=-1)
			{
				// The page that was in front stays cached as a neighbour and is hidden until shown
				// again; one still loading keeps loading.
				if (requestStatus[currentBufferFront]!=T_REQUESTING)
				{
					requestStatus[currentBufferFront]=T_PAGE_INCACHE;
				}
				pageBuffer[currentBufferFront].getPages().Visible=false;//重置panel切换时移除widget
				prevBufferinFont= currentBufferFront;
				GC.Collect();
				Console.WriteLine("Switchbuffer: "+currentBufferFront + " removed!");
			}
			
			
			// Wanted pages in the order previous, current, next; index 1 is the page to show.
			int[] cachePages=new int[]{requestPageIdx-1,requestPageIdx,requestPageIdx+1};
			bool[] hasborrowed=new bool[]{false,false,false};
			bool[] hasadded=new bool[]{false,false,false};
			
			
			//第一重检查是否已加在显示页面
			for (int i=0;i<bufferlength;i++)
			{
				for (int j=0;j<bufferlength;j++)
				{
					if(cachePages[j]==loadedPages[i])
					{
						hasadded[j]=true;
						hasborrowed[i]=true;
						if (hasborrowed[i]&&j==1)
						{
							//如果有页则直接显示页
							currentBufferFront=i;
							prevPageinBuffer=i;
							// A slot still loading its page shows the loading page until it is done.
							if (requestStatus[i]!=T_REQUESTING)
							{
								requestStatus[i]=T_PAGELOADED;
							}
							Console.WriteLine("Page hit Cache! "+ i);
						} 
					}
				}
			}
			

			//如果缓存列表里没有页 则加载相邻的两页
			for (int loadi=0;loadi<bufferlength;loadi++)
			{
				for (int loadj=0;loadj<bufferlength;loadj++)
				{
					if(hasborrowed[loadi]==false&&hasadded[loadj]==false&&cachePages[loadj]>=0)
					{
						if (cachePages[loadj]<=bookManager.MaxPage||bookManager.MaxPage==-1)
						{
							// Writing the target page here is what the worker reads to know what
							// to fetch, so it is written before the status that starts the load.
							loadedPages[loadi]=cachePages[loadj];
							requestStatus[loadi]=T_REQUESTING;
							Console.WriteLine("Buffer "+loadi+" will load Page "+cachePages[loadj]);

							if (loadj==1)
							{
								// The slot given the current page becomes the front, and the
								// loading page shows until the worker finishes it.
								currentBufferFront=loadi;

							}
							hasborrowed[loadi]=true;
							hasadded[loadj]=true;
						}
					}
				}
			}
		}
		
		protected override void OnUpdate(float elapsedTime)
		{
			base.OnUpdate(elapsedTime);
			checkAndchangepage();
			HandleGamePadAction(elapsedTime);
		}
		
		/// <summary>
		/// Moving the left stick past 0.4 scrolls by AnalogLeftY times elapsedTime divided by 3;
		/// for example, 0.9 with an elapsedTime of 30 moves PanelY by 9. The Up and Down buttons
		/// move it by 2 per elapsed unit.
		/// </summary>
		void HandleGamePadAction (float elapsedTime)
		{
			GamePadData padData = UISystem.GamePadData;
			if(Math.Abs(padData.AnalogLeftY)>0.4)
			{
				this.PanelY-=padData.AnalogLeftY * elapsedTime /3;
			}
			
			foreach (GamePadButtons b in Enum.GetValues(typeof(GamePadButtons)))
			{
				if ((padData.ButtonsDown & b) != 0)
				{
					switch (b)
					{
					case GamePadButtons.Up:
						this.PanelY += elapsedTime *2;
						break;
						
					case GamePadButtons.Down:
						this.PanelY -= elapsedTime *2;
						break;
					}
				}
			}
		}
		
		/// <summary>
		/// On T_PAGELOADED the front page is shown once and marked T_PAGE_INFORNT, so later frames
		/// leave it alone, and the panel scrolls back to the top.
		/// </summary>
		void checkAndchangepage ()
		{
			if (currentBufferFront==-1)
			{
				return;
			}
			
			TxtBookPage currentBufferPage=pageBuffer[currentBufferFront];
			
			switch (requestStatus[currentBufferFront])
			{
			case NO_PAGES:
				currentBufferPage.getPages().Visible=false;
				break;
				
			case T_PAGE_INFORNT:
			case T_PAGE_INCACHE:
				break;
				
			case (T_REQUESTING):
				currentBufferPage.getPages().Visible=false;
				deafultBlankPage.getPages().Visible=true;
				break;
				
			case (T_PAGELOADED):
				requestStatus[currentBufferFront]=T_PAGE_INFORNT;
				
				deafultBlankPage.getPages().Visible=false;
				
				currentBufferPage.getPages().Visible=true;
				PanelY=0;
				break;
			}
			
		}
		
		/// <summary>
		/// Clearing the flag ends LoadingBuffers after its current pass and stops the retry loop in
		/// t_loadBuffer; bookManager's flag is cleared too.
		/// </summary>
		public void releaseThread()
		{
			threadTrigger=false;
			bookManager.threadTrigger=false;
			Console.WriteLine ("Thread released!");
		}
	
		~BookScrollPanel()
		{
			Console.WriteLine("BookScrollPanel quit");
		}
	}
}
