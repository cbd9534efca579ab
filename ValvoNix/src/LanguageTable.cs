using Sce.Pss.HighLevel.UI;

namespace ValvoNix
{
	/// <summary>
	/// Interface texts for each language. The outer index is a LanguageType value and the inner
	/// index is a StrLanguage value.
	/// </summary>
	public class LanguageTable
	{
		/// <summary>
		/// These values are used directly as row indexes into languageTable. The order of the
		/// values must match the order of the rows.
		/// </summary>
		public enum LanguageType
		{
			Chinese_Simplified = 0,
			English = 1,
			Japanese = 2,
		}
		/// <summary>
		/// This is never assigned until loadConfiguration runs. A static enum starts at 0, so
		/// Chinese_Simplified is the language until then.
		/// </summary>
		private static LanguageType currentLanguage;
		/// <summary>
		/// All rows must list their strings in the same order, with one slot for each StrLanguage
		/// value used. A row that is shorter than a key's value throws IndexOutOfRangeException in
		/// getStr.
		/// </summary>
		private static string[][] languageTable = {

		new string[]{"关于",
			"ValvoNix",
			"Created by syronia, all rights reserved",
			//BookConfig
			"图书管理",
			"服务器地址",
			"检查更新(△)",
			"下载全部(O)",
			"删除全部书籍(□)",
			"返回(X)",
			"检查更新中，请稍候",
			"下载中，请稍候",
			"出错啦！网络连接失败了～",
			"出错啦！下载失败了～",
			"删除", //本机存在
			"下载", //本机不存在
			//BrowseScene
			"书签：第",//添加书签
			"页 已经添加！",//添加书签
			"页 已经存在！",//添加书签
			"   欢迎使用ValvoNix！希望它能够给您带来完美的阅读体验！",//显示帮助面板
			//BrowseWidget.TextLoader
			"阅读背景",
			"图案：",
			"颜色：",
			//BrowseWidget.ConfigPage
			"设置",//标题
			"恢复默认", //BackgropSelectPanel
			"确定", //ColorSelectPanel
			"字体", //fontLabel
			"字号", //fontSizeLabel
			"字体颜色", //fontColorLabel
			"文泉驿微米黑", //fontSelectButton
			"翻页", //switchListLabel
			"滚动页面",
			"翻页", //fontTurnButton
			"滚动页面", //fontScrollButton
			"浏览书签",//switcheHistoryButton
			"设置", //history list
			"添加书签", //add bookmark
			"返回主界面", //return main page
			//main page
			"操作说明",//helpButton
			"前一页",//prevButton
			"下一页", //nextButton
			"返回", //returnButton
			"出错啦！", //ShowErrorWindow
			"确定", //ShowErrorWindow
			"取消", //EditWindow
			"红", //red ColorEditSlider
			"绿", //green slider
			"蓝", //blue slider
			//history panel
			"清除所有书签", //clearAllButton
			"返回", //mReturnButton
			"当前書籤:", //mMainLabel
			"跳转到" , //Move To
			//background + ps move
			"点击选择",
			"载入中～请稍候～", //loadLabel
			//about
			"点我返回", //Button_1
			"Beta V0.7.4.2", //Label_3
			"首届华人PS Suite编程大赛 参赛作品", //Label_4
			"如有Bug 请联系：reader.dev@mail.example", //Label_5
		},
		//英文
		new string[]{"About",
			"ValvoNix",
			"Created by syronia, all rights reserved",
			//BookConfig
			"Book Management",
			"Server Address",
			"Check the Update(△)",
			" Sync All (O)",
			"Delete All(□)",
			"Back(X)",
			" Checking the update, please wait for a moment",
			"Downloading, please wait for a moment ",
			"Error! Network connection failed :(",
			" Error! Download failed :(",
			"Delete", //本机存在
			" Download", //本机不存在
			//BrowseScene
			"Bookmark: Page ",//添加书签
			" has been added",//添加书签
			" already exists",//添加书签
			"   Welcome to use ValvoNix! Hope that it can bring you perfect reading experience! ",//显示帮助面板
			//BrowseWidget.TextLoader
			"Text Background",
			"Image: ",
			"Color: ",
			//BrowseWidget.ConfigPage
			"Settings",//标题
			"Default Settings", //BackgropSelectPanel
			"OK", //ColorSelectPanel
			"Fonts", //fontLabel
			"FontSize", //fontSizeLabel
			"FontColor", //fontColorLabel
			"WenQuanYi Micron Black", //fontSelectButton
			"Next/Prev Page", //switchListLabel
			"Scrolling",
			"Next/Prev Page", //fontTurnButton
			"Scrolling", //fontScrollButton
			"Browse Bookmark",//switcheHistoryButton
			"Settings", //history list
			"Add Bookmark", //add bookmark
			"Back", //return main page
			//main page
			" Operation Instruction",//helpButton
			"Prev Page",//prevButton
			"Next page", //nextButton
			"Back", //returnButton
			"Error!", //ShowErrorWindow
			"OK", //ShowErrorWindow
			"Cancel", //EditWindow
			"Red", //red ColorEditSlider
			"Green", //green slider
			"Blue", //blue slider
			//history panel
			"Delete All Bookmarks", //clearAllButton
			"Back", //mReturnButton
			" Current Bookmark", //mMainLabel
			"Jump to" , //Move To
			//background + ps move
			"Click here to select picture",
			"Loading… Please wait for a moment :D ", //loadLabel
			//about
			"Back", //Button_1
			"Beta V0.7.4.2", //Label_3
			"The entry of The First Chinese PS Suite Programming Contest ", //Label_4
			" If you find any bugs, please contact: reader.dev@mail.example", //Label_5
		},
		//日文
		new string[]{"説明",
			"ValvoNix",
			"Created by syronia, all rights reserved",
			//BookConfig
			"図書管理",
			"サーバーアドレス:",
			"更新確認(△)",
			"全てロードする(O)",
			"全部削除(□)",
			"戻る(X)",
			"更新をチェックします、暫くお待ちしてください。",
			"ロードします、暫くお待ちしてください。",
			"エラー！ネットとの連接が失敗しました。",
			"エラー！ロードが失敗しました。",
			"削除", //本机存在
			"ロード", //本机不存在
			//BrowseScene
			"ブックマーク：第",//添加书签
			"ページ もう保存しました。",//添加书签
			"ページもう既に存在しました。 ",//添加书签
			"   ValvoNixをご利用頂き、誠に感謝して居ります。完璧な読書体験を届けるよう、心から祈り申し上げます。",//显示帮助面板
			//BrowseWidget.TextLoader
			"背景",
			"模様：",
			"いろ：",
			//BrowseWidget.ConfigPage
			"設定",//标题
			"設定を初期化します", //BackgropSelectPanel
			"確認", //ColorSelectPanel
			"字体", //fontLabel
			"サイズ", //fontSizeLabel
			"文字の色", //fontColorLabel
			"文泉驿微米黑", //fontSelectButton
			"次のページへ", //switchListLabel
			"ページをスクロールします",
			"次のページへ", //fontTurnButton
			"ページをスクロールします", //fontScrollButton
			"ブックマークをご覧に入れます。",//switcheHistoryButton
			"設定", //history list
			"ブックマークを保存します", //add bookmark
			"タイトルに戻る", //return main page
			//main page
			"操作説明",//helpButton
			"前のページへ",//prevButton
			"後のページへ", //nextButton
			"戻る", //returnButton
			"エラー！", //ShowErrorWindow
			"確認", //ShowErrorWindow
			"キャンセル", //EditWindow
			"あか", //red ColorEditSlider
			"みどり", //green slider
			"あお", //blue slider
			//history panel
			"ブックマーク全部削除", //clearAllButton
			"戻る", //mReturnButton
			"今のブックマーク:", //mMainLabel
			"ジャンプ" , //Move To
			//background + ps move
			"クリック",
			"ロードします、暫くお待ちしてください", //loadLabel
			//about
			"戻る", //Button_1
			"Beta V0.7.4.2", //Label_3
			"首届华人PS Suite编程大赛 参赛作品", //Label_4
			"若しバッグがございましたら、ご連絡してください。\nアドレス：reader.dev@mail.example", //Label_5
		},
		};

		/// <summary>
		/// Reads the stored "language" integer. Only 0, 1 and 2 are recognised; any other value
		/// leaves the current language unchanged.
		/// </summary>
		public static void loadConfiguration()
		{
			int currLang;
			
			currLang = ConfigStorage.getIntValue(ConfigStorage.CONFIG_KEY_LANGUAGE);
			switch(currLang)
			{
			case 0:
				currentLanguage = LanguageType.Chinese_Simplified;
				break;
			case 1:
				currentLanguage = LanguageType.English;
				break;
			case 2:
				currentLanguage = LanguageType.Japanese;
				break;
			}
			return ;
			
		}
		
		/// <summary>
		/// Returns the text for the key in the current language. Widgets that have already been
		/// built do not change when the language changes; they must fetch their text again.
		/// </summary>
		public static string getStr(StrLanguage key)
		{
			// Example: with English (1) selected and a key whose value is 3, this returns the
			// second row's fourth entry, "Book Management".
			return languageTable[(int)currentLanguage][(int)key];
		}
		
	};
}
