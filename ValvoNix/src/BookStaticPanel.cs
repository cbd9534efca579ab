/*
 * Shows book pages in three Label slots that hold the previous, current and next page, filled
 * synchronously on the calling thread. switchBuffer removes the label shown last, reuses slots
 * that already hold a wanted page, and loads missing pages through loadBuffer. loadBuffer keeps
 * retrying requestPageContent until it returns text. While the current page is missing, a busy
 * indicator shows until that slot reports the page. initilize must run first, since it builds the
 * labels and the indicator.
 */
using System;
using Sce.Pss.HighLevel.UI;
using Sce.Pss.Core.Imaging;
using Sce.Pss.Core.Graphics;
using System.Threading;

namespace ValvoNix
{
	public class BookStaticPanel : ScrollPanel
	{
		public const int NO_PAGES = -999999;
		const int bufferlength = 3;
		TxtBookPageManager bookManager;
		Label[] labelBuffer;
		int currentBufferFront;
		int[] loadedPages;
		BusyIndicator busyIndicator;
		int prevPageinBuffer;
		Font labelfont;

		public BookStaticPanel()
		{
		}

		public void initilize(TxtBookPageManager bookManager,Font f)
		{
			this.bookManager = bookManager;
			labelBuffer=new Label[bufferlength];
			loadedPages=new int[]{NO_PAGES,NO_PAGES,NO_PAGES};

			this.labelfont=f;
			for (int i=0;i<labelBuffer.Length;i++)
			{
				labelBuffer[i]=new Label();
				// Labels take the panel size at the moment initilize runs; later resizes of the
				// panel do not reach them.
				labelBuffer[i].SetSize(Width,Height);
				labelBuffer[i].SetPosition(0,0);
				labelBuffer[i].Visible=false;
				labelBuffer[i].Font=f;
			}
			currentBufferFront=-1;

			busyIndicator=new BusyIndicator();
			busyIndicator.SetPosition(200,200);
			busyIndicator.SetSize(100,100);
			prevPageinBuffer=-1;
			
			// Only the indicator is added here; switchBuffer adds each label as a child when it is
			// shown.
			this.AddChildLast(busyIndicator);



		}

		/// <summary>
		/// Takes a boxed ThreadingObj. The slot stays NO_PAGES while text is unavailable, and the
		/// page number is written only after the text.
		/// </summary>
		private void loadBuffer(object o)
		{
			ThreadingObj obj=(ThreadingObj)o;
			int b_page=obj.t_pageindex;
			int buffertowrite=obj.t_bufferidx;

			Console.WriteLine("load buffer: page:" +b_page+" buffertowrite"+buffertowrite);
			string labelContent=bookManager.requestPageContent(b_page);
			
			while (labelContent==null)
			{
				loadedPages[buffertowrite]=NO_PAGES;
				labelContent=bookManager.requestPageContent(b_page);
			}
				
			labelBuffer[buffertowrite].Text=labelContent;
			loadedPages[buffertowrite]=b_page;

		}


		/// <summary>
		/// Pairs the page index and the target slot so loadBuffer can take them as one object.
		/// </summary>
		public struct ThreadingObj
		{
			public int t_pageindex;
			public int t_bufferidx;
		}



		public void switchBuffer(int requestPageIdx)
		{
			try{
				Console.WriteLine("switch begin!");
				// Removes the label shown last, so at most one page label is a child at a time.
				if (prevPageinBuffer!=-1)
				{
					this.RemoveChild(labelBuffer[prevPageinBuffer]);
					labelBuffer[prevPageinBuffer].Visible=false;
					Console.WriteLine("switchbuffer:"+prevPageinBuffer + "removed!");
				}
			
				int[] cachePages=new int[]{requestPageIdx-1,requestPageIdx,requestPageIdx+1};
				bool[] hasborrowed=new bool[]{false,false,false};
				bool[] hasadded=new bool[]{false,false,false};

				bool hasLabelInFront=false;
			
				// First pass: every slot is hidden and slots already holding a wanted page are
				// kept; the slot with the current page is shown.
				for (int i=0;i<bufferlength;i++)
				{
					labelBuffer[i].Visible=false;
					for (int j=0;j<bufferlength;j++)
					{
						if(cachePages[j]==loadedPages[i])
						{
							hasadded[j]=true;
							hasborrowed[i]=true;
							if (hasborrowed[i]&&j==1)
							{
									labelBuffer[i].Visible=true;
									this.AddChildLast(labelBuffer[i]);
									prevPageinBuffer=i;
									hasLabelInFront=true;
											//如果有页则直接显示页
							} 
							
							
						}
					}
				}
			Console.WriteLine("switch buffer:check finished!");

			for (int loadi=0;loadi<bufferlength;loadi++)
			{
				for (int loadj=0;loadj<bufferlength;loadj++)
				{
						// Unclaimed slots get missing pages from 0 to MaxPage, or any non-negative
						// page when MaxPage is -1.
						if(hasborrowed[loadi]==false&&hasadded[loadj]==false&&cachePages[loadj]>=0)
						{

							if (cachePages[loadj]<=bookManager.MaxPage||bookManager.MaxPage==-1)
							{
								
								ThreadingObj o=new ThreadingObj();
								o.t_bufferidx=loadi;
								o.t_pageindex=cachePages[loadj];
								// Called directly, so the page is loaded before the next line
								// runs.
								loadBuffer(o);
								

								if (loadj==1 &&! hasLabelInFront)
								{
									//强制使主线程等待内容的加载
									busyIndicator.Start();
									
									// loadBuffer has already stored the page, so the first check
									// matches and the loop exits.
									while (true)
									{
										Console.WriteLine("loadPages:"+loadedPages[loadi]+" cachepages:"+cachePages[loadj]);
										if(loadedPages[loadi]==cachePages[loadj])
										{
											break;
										}

										Console.WriteLine("switch buffers:haven't get");
										labelBuffer[loadi].Visible=false;
										busyIndicator.Visible=true;
										System.Threading.Thread.Sleep (10);
									}

									Console.WriteLine("switch buffers:get it!");
									labelBuffer[loadi].Visible=true;
									busyIndicator.Visible=false;
									this.AddChildLast(labelBuffer[loadi]);
									prevPageinBuffer=loadi;
									hasLabelInFront=true;
									busyIndicator.Stop();
								}
			
								hasborrowed[loadi]=true;
								hasadded[loadj]=true;
							}
						}
					}
				}
		Console.WriteLine("switch finished!!");
			}catch(Exception e)
			{
				// Any exception is written to the console and the switch stops at that point.
				Console.WriteLine (e.ToString());
			}
		}
	}
}
