/*
 * Holds app-wide values and shared objects and sets them all up in one pass: asset paths, UI
 * colors, the book managers and page reader, then saved labels and settings, default settings when
 * none were saved, and the language table. The splash scene runs InitilizeAll on a worker thread
 * and waits for it to finish before moving on.
 */
using System.Diagnostics;
using Sce.Pss.Core;
using Sce.Pss.Core.Input;
using Sce.Pss.Core.Graphics;
using Sce.Pss.Core.Imaging;
using Sce.Pss.HighLevel.UI;

namespace ValvoNix
{
    public class GobalInit
    {
        //这里主要初始化咯一些全局变量，配置文件的读写
        public const int PAGE_WIDTH = 960;
        public const int PAGE_HEIGHT = 464;
        public static string FONT_PATH = null;
        public static string INTERAL_WALLPAPERPATH = null;

        public static UIColor defaultTxtColor = null;
        public static UIColor defaultBackColor = null;

        public static UIColor localBookColor = null;
        public static UIColor newBookColor = null;

        public static UIColor testBackground = null;
        private static LocalBookManager localReader;
        private static WebBookManager netReader;
        public static BookManager manager = null;
        public static TxtBookPageManager bookReader = null;
        public static ImageAsset goodimg, badimg;
        /// <summary>
        /// The splash scene creates this before starting InitilizeAll and measures its minimum
        /// display time with it.
        /// </summary>
        public static Stopwatch timer;

        public static bool InitilizeAll()
        {
            //各部分初始化
            FONT_PATH = "/Application/font/wqymh.ttf";
            INTERAL_WALLPAPERPATH = "/Application/wallpaper/";



            // Color components are floats from 0 to 1, so byte values are divided by 255; for
            // example, 0x15 / 255 is about 0.08.
            localBookColor = new UIColor(1f, 0x15 / 255f, 1f, 0.5f);
            newBookColor = new UIColor(251 / 255f, 51 / 255f, 206 / 255f, 0.8f);
            testBackground = new UIColor(128 / 255f, 204 / 255f, 95 / 255f, 1f);

            defaultTxtColor = new UIColor(0f, 0f, 0f, 1f);
            defaultBackColor = new UIColor(1f, 1f, 1f, 1f);
            localReader = new LocalBookManager();
            netReader = new WebBookManager();
            manager = new BookManager(localReader, netReader);
            bookReader = new TxtBookPageManager();
            //配置信息初始化
            ConfigStorage.loadLabelformFile();
            // This must run before loadDeafultConfig, which checks the loaded keys to decide
            // whether defaults are needed.
            ConfigStorage.loadGobalConfig();
            loadDeafultConfig();

            LanguageTable.loadConfiguration();

            return true;
        }

        //加载默认配置
        private static void loadDeafultConfig()
        {
            // Defaults are set only when the isConfiged key is missing, so saved settings are
            // never overwritten. They use FONT_PATH and the default colors assigned above, and
            // writeGobalConfig saves them so the next launch loads them instead.
            if (!ConfigStorage.ContainsKey(ConfigStorage.CONFIG_KEY_IS_CONFIGED))
            {
                ConfigStorage.setIntValue(ConfigStorage.CONFIG_KEY_IS_CONFIGED, 1);
                ConfigStorage.setIntValue(ConfigStorage.CONFIG_KEY_PAGE_WIDTH, PAGE_WIDTH);
                ConfigStorage.setIntValue(ConfigStorage.CONFIG_KEY_PAGE_HEIGHT, 1300);
                ConfigStorage.setFont(ConfigStorage.CONFIG_KEY_PAGE_FONT, FONT_PATH, "" + 30);
                ConfigStorage.setColor(ConfigStorage.CONFIG_KEY_PAGE_TEXTCOLOR, defaultTxtColor);
                ConfigStorage.setColor(ConfigStorage.CONFIG_KEY_PAGE_BACKGROUNDCOLOR, defaultBackColor);
                ConfigStorage.setIntValue(ConfigStorage.CONFIG_KEY_PAGE_ALLOWIMGBACKGROUND, 1);
                ConfigStorage.setStringValue(ConfigStorage.CONFIG_KEY_PAGE_BACKGROUNDIMAGE, "/Application/assets/manage_background.png");
                ConfigStorage.setStringValue(ConfigStorage.CONFIG_KEY_SERVER_ADDRESS, "http://127.0.0.1");
                ConfigStorage.setIntValue(ConfigStorage.CONFIG_KEY_LANGUAGE, 0);
                ConfigStorage.writeGobalConfig();
            }

        }
    }
}
