/*
 * Plays whole user sessions against ValvoNix through Handheld, which starts the program, feeds it
 * input lines and returns its screen printouts. The assertions check widget lines on those screens
 * and the files the program writes under Handheld.Folder, most of all the config file, which holds
 * lines of the form key|@?|value. Most tests begin with Handheld.AtWelcome, which deletes the save
 * folder, so every test starts from a first run. All tests share that one folder and the program's
 * fixed inputs, so the assembly attribute turns off parallel test runs.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ValvoNix.Tests
{
    /// <summary>Each job as a person plays it on the device, from a start of the program.</summary>
    public class ValvoNixTests
    {
        /// <summary>
        /// The sample text book's name, quoted as it appears in its widget's line.
        /// </summary>
        private const string Txt = "\"红楼梦.txt\"";
        private static readonly string Config = Handheld.Folder + "/config/gobalconfig.bat";

        private static string PageText(Handheld h)
        {
            // The page's text is read from the last line that holds a four-space-indented Label.
            return h.Line("    Label [");
        }

        private static void WaitPage(Handheld h, int page)
        {
            // The wait is over when the page number box shows the page and no "Loading" text is
            // left; the first page is numbered 0, so page 4 is the fifth.
            h.Until(screen => screen.Contains(" pagenumEdit [") && h.Line(" pagenumEdit [").EndsWith("\"" + page + "\"") && !screen.Contains("Loading"));
        }

        private static Handheld Reading(string book)
        {
            // Reading first selects English, then opens the book and waits until a quoted text
            // starting with "/" appears on the screen.
            Handheld h = Handheld.AtWelcome();
            h.Tap(book);
            h.WaitFor(" \"/");
            return h;
        }

        [Fact]
        public void V1_FirstStartPicksLanguageOnceAndWritesDefaults()
        {
            // The first start is left at language selection without any choice, which shows what
            // is written before a language is picked.
            using (Handheld h = new Handheld(true))
            {
                h.WaitFor("scene LanguageSelectScene");
            }
            string[] config = File.ReadAllLines(Config);
            // The defaults are already in the config at this point: language 0 and firstRun 1.
            Assert.Contains("PageHeight|@?|1300", config);
            Assert.Contains("language|@?|0", config);
            Assert.Contains("firstRun|@?|1", config);
            // The sample text is copied byte for byte into the save folder under an encoded file
            // name, and the pdf and epub samples are placed there too.
            Assert.Equal(File.ReadAllBytes("/Application/sample/sample.txt"), File.ReadAllBytes(Handheld.Folder + "/%E7%BA%A2%E6%A5%BC%E6%A2%A6.txt"));
            Assert.True(File.Exists(Handheld.Folder + "/ValvoNix.pdf"));
            Assert.True(File.Exists(Handheld.Folder + "/%E4%B8%89%E5%9B%BD%E6%BC%94%E4%B9%89.epub"));
            // The second start keeps the folder, so it skips language selection and shows the
            // welcome screen's title in language 0.
            using (Handheld h = new Handheld(false))
            {
                Assert.Contains("\"图书管理\"", h.WaitFor("scene WelcomeScene"));
            }
        }

        [Fact]
        public void V2_LanguageIsSavedOnOkAndNotOnReturn()
        {
            using (Handheld h = Handheld.AtWelcome())
            {
                // AtWelcome picked English, which is stored as language 1.
                Assert.Contains("language|@?|1", File.ReadAllLines(Config));
                h.Tap(" settingsButton [");
                h.WaitFor("scene LanguageSelectScene");
                h.Tap(" JPButton [");
                // Leaving through return drops the pick, so both the screen and the config keep
                // English.
                h.Tap(" returnButton [");
                Assert.Contains("\"Book Management\"", h.WaitFor("scene WelcomeScene"));
                Assert.Contains("language|@?|1", File.ReadAllLines(Config));
                h.Tap(" settingsButton [");
                h.Tap(" JPButton [");
                h.Tap(" OKButton [");
                h.WaitFor("\"図書管理\"");
                // Confirming with OK saves the Japanese choice as language 2 and changes the
                // title.
                Assert.Contains("language|@?|2", File.ReadAllLines(Config));
            }
        }

        [Fact]
        public void V3_WelcomeShowsBooksAboutAndHelp()
        {
            using (Handheld h = Handheld.AtWelcome())
            {
                string screen = h.Screen();
                foreach (string cover in new[] { "book_cover_txt.png", "book_cover_epub.png", "book_cover_pdf.png" })
                {
                    Assert.Contains("image=" + cover, screen);
                }
                // No ImageBox_1 line ends right after its bounds, so each cover box carries
                // attributes after them.
                Assert.DoesNotMatch(@"ImageBox_1 \[[^\]]*\]\n", screen);
                h.Tap(" aboutButton [");
                Assert.Contains("dialog AboutDialog", h.Screen());
                h.Tap(" returnButton [");
                Assert.DoesNotContain("dialog ", h.Screen());
                h.Tap(" helpButton [");
                h.WaitFor("scene HelpScene");
                h.Tap(" returnButton [");
                h.WaitFor("scene WelcomeScene");
            }
        }

        [Fact]
        public void V4_ReaderTurnsJumpsAndResumes()
        {
            using (Handheld h = Reading(Txt))
            {
                // The first page starts with a "Chapter 1" line, followed by the sample file's
                // second line (ElementAt is zero-based).
                h.WaitFor("\"Chapter 1\\n" + File.ReadLines("/Application/sample/sample.txt").ElementAt(1));
                // The clock shows hh:mm:ss.
                Assert.Matches(@"timeLabel .*""\d\d:\d\d:\d\d""", h.Line(" timeLabel ["));
                string first = PageText(h);
                h.Do("press Right");
                WaitPage(h, 1);
                Assert.NotEqual(first, PageText(h));
                Assert.EndsWith("progress=0.1", h.Line(" progressBar ["));
                // R and L turn pages the same way as Right and Left.
                h.Do("press R");
                WaitPage(h, 2);
                h.Do("press L");
                WaitPage(h, 1);
                h.Do("press Left");
                WaitPage(h, 0);
                Assert.Equal(first, PageText(h));
                // A rightward drag from 600 to 800 turns forward, and a leftward drag from 400 to
                // 200 turns back.
                h.Do("drag 600 200 800 200");
                WaitPage(h, 1);
                h.Do("drag 400 200 200 200");
                WaitPage(h, 0);
                h.Do("drag 400 200 700 200");
                WaitPage(h, 0);

                // Jumping to 3 and then pressing Right lands on page 4, which shows that the jump
                // took effect.
                h.Tap(" pagenumEdit [");
                h.Do("type 3");
                h.Tap(" jumpToButton [");
                h.Do("press Right");
                WaitPage(h, 4);
                string fourth = PageText(h);
                // An entry past the end, a negative one and a non-numeric one each leave page 4 in
                // place.
                foreach (string text in new[] { "99", "-1", "two" })
                {
                    h.Tap(" pagenumEdit [");
                    h.Do("type " + text);
                    h.Tap(" jumpToButton [");
                    Assert.Equal(fourth, PageText(h));
                }

                // Leaving with Cross and reopening the book resumes on the saved page.
                h.Do("press Cross");
                h.WaitFor("scene WelcomeScene");
                h.Tap(Txt);
                WaitPage(h, 4);
                Assert.Equal(fourth, PageText(h));
                // The progress bar is waited for rather than read once, since it may change after
                // the page text does.
                h.Until(screen => h.Line(" progressBar [").EndsWith("progress=0.4"));
            }
        }

        [Fact]
        public void V4_EpubAndPdfOpenOnTheirText()
        {
            using (Handheld h = Reading("\"三国演义.epub\""))
            {
                // The epub opens on its first text.
                h.WaitFor("\"River Town, part one\\n");
            }
            using (Handheld h = Reading("\"ValvoNix.pdf\""))
            {
                // The pdf shows its first page's text, and Right turns to page 1 as with text
                // books.
                h.WaitFor("\"ValvoNix sample, page 1\\nPage 1 line 1:");
                h.Do("press Right");
                WaitPage(h, 1);
            }
        }

        [Fact]
        public void V5_BookmarksAreAddedListedJumpedToAndCleared()
        {
            using (Handheld h = Reading(Txt))
            {
                h.Do("press Right");
                WaitPage(h, 1);
                // Square bookmarks the current page; pressing it again on the same page only
                // reports that the bookmark exists, so no duplicate is added.
                h.Do("press Square");
                h.WaitFor("\"Bookmark: Page 1 has been added\"");
                h.Tap(" Return [");
                h.Do("press Square");
                h.WaitFor("\"Bookmark: Page 1 already exists\"");
                h.Tap(" Return [");
                h.Do("press Right");
                WaitPage(h, 2);
                h.Do("press Triangle");
                string list = h.WaitFor("dialog BookLabelDialog");
                // After the repeated Square there is still only one entry.
                Assert.Single(Regex.Matches(list, "BookLabelListPanelItem"));
                Assert.Contains("\"第1 页:", list);
                // The jump button goes from page 2 back to the bookmarked page 1 and closes the
                // dialog.
                h.Tap(" jumpToPageButton [");
                WaitPage(h, 1);
                Assert.DoesNotContain("dialog ", h.Screen());
                h.Do("press Triangle");
                // Clearing empties the list while the dialog stays open; returnButton then closes
                // it.
                h.Tap(" clearLabel [");
                Assert.DoesNotContain("BookLabelListPanelItem", h.Screen());
                h.Tap(" returnButton [");
                Assert.DoesNotContain("dialog ", h.Screen());
            }
        }

        [Fact]
        public void V6_SettingsPreviewSaveAndShowInTheReader()
        {
            using (Handheld h = Reading(Txt))
            {
                // Circle opens the settings from the reader.
                h.Do("press Circle");
                h.WaitFor("scene SettingsScene");
                // The two background checkboxes exclude each other: choosing the colour unchecks
                // the image and hides the preview image with alpha=0.
                h.Tap(" colorCheckBox [");
                Assert.Contains("alpha=0", h.Line(" previewbackImg ["));
                Assert.EndsWith("checked=False", h.Line(" imgCheckBox ["));

                h.Tap(" showbackColorButton [");
                // across 0 touches the slider's left end, which sets red to 0 on a white colour
                // and gives (0,1,1,1).
                h.Tap(" redSlider [", 0);
                Assert.EndsWith("color=(0,1,1,1)", h.Line(" ColorPanel ["));
                // Return throws the picked colour away, so the shower stays white; the same pick
                // confirmed with okButton is applied to the shower and the preview.
                h.Tap(" returnButton [");
                Assert.EndsWith("color=(1,1,1,1)", h.Line(" colorShowerPanel ["));
                h.Tap(" showbackColorButton [");
                h.Tap(" redSlider [", 0);
                h.Tap(" okButton [");
                Assert.EndsWith("color=(0,1,1,1)", h.Line(" colorShowerPanel ["));
                Assert.EndsWith("color=(0,1,1,1)", h.Line(" previewPanel ["));

                h.Tap(" showfontColorButton [");
                // 0.999 keeps the touch just inside the slider's right end; blue at full on the
                // black font gives (0,0,1,1).
                h.Tap(" blueSlider [", 0.999f);
                h.Tap(" okButton [");
                Assert.EndsWith("color=(0,0,1,1)", h.Line(" previewLabel ["));
                // Picking the background image flips both checkboxes and removes the alpha
                // attribute from the preview image.
                h.Tap(" backImgSelecterButton [");
                Assert.EndsWith("checked=True", h.Line(" imgCheckBox ["));
                Assert.EndsWith("checked=False", h.Line(" colorCheckBox ["));
                Assert.DoesNotContain("alpha=", h.Line(" previewbackImg ["));
                // Reset brings back a white background and a black font.
                h.Tap(" resetDefaultButton [");
                Assert.EndsWith("color=(1,1,1,1)", h.Line(" colorShowerPanel ["));
                Assert.EndsWith("color=(0,0,0,1)", h.Line(" colorShowerPanel2 ["));

                h.Tap(" fontSizeSelector [");
                // The typed size 35 shows in the preview label.
                h.Do("type 35");
                Assert.Contains(" size=35 ", h.Line(" previewLabel ["));
                h.Tap(" colorCheckBox [");
                h.Tap(" showbackColorButton [");
                h.Tap(" redSlider [", 0);
                h.Tap(" okButton [");
                // okandReturnButton saves the settings and goes back to the reader, which then
                // shows the red-less background, the hidden image and size 35.
                h.Tap(" okandReturnButton [");
                h.WaitFor("scene ReadStaticScene");
                Assert.EndsWith("color=(0,1,1,1)", h.Line(" sceneBackgroundPanel ["));
                Assert.Contains("alpha=0", h.Line(" backgroundImg ["));
                Assert.Contains(" size=35 ", PageText(h));
            }
            string[] config = File.ReadAllLines(Config);
            // The colour is stored as four components split by "||x?||", and the font as its path
            // and size.
            Assert.Contains("PageBackGroundColor|@?|0||x?||1||x?||1||x?||1", config);
            Assert.Contains("AllowimgBackgound|@?|0", config);
            Assert.Contains("PageFont|@?|/Application/font/wqymh.ttf||x?||35", config);
        }

        [Fact]
        public void V7_HelpOpensFromTheReaderAndReturns()
        {
            using (Handheld h = Reading(Txt))
            {
                h.Tap(" helpButton [");
                h.WaitFor("scene HelpScene");
                h.Tap(" returnButton [");
                h.WaitFor("scene ReadStaticScene");
            }
        }

        [Fact]
        public void V8_BookManagementAgainstTheBookServer()
        {
            string root = AppContext.BaseDirectory;
            // The loop climbs from the test binaries to the first folder above them that holds a
            // stubs folder, where the book server's files are.
            while (!Directory.Exists(Path.Combine(root, "stubs")))
            {
                root = Path.GetDirectoryName(root);
            }
            string books = Path.Combine(root, "stubs", "BookServer", "books");
            // The book server gets its port and its books folder as arguments.
            using (Process server = Process.Start(new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "BookServer.dll") + " 8092 " + books) { RedirectStandardOutput = true }))
            using (Handheld h = Reading(Txt))
            {
                h.Do("press Cross");
                h.WaitFor("scene WelcomeScene");
                // Leaving the reader records the open book in booklabel.bat.
                Assert.Contains("红楼梦.txt", File.ReadAllText(Handheld.Folder + "/config/booklabel.bat"));
                h.Tap(" importBook [");
                h.WaitFor("scene BookManagementScene");

                h.Tap(" address [");
                // Nothing answers on port 1, so the check reports a failed connection in a dialog.
                h.Do("type http://127.0.0.1:1");
                h.Tap(" check [");
                h.WaitFor("\"Error! Network connection failed :(\"");
                h.Tap(" returnButton [");
                Assert.DoesNotContain("dialog ", h.Screen());

                h.Tap(" address [");
                h.Do("type http://127.0.0.1:8092");
                h.Do("press Cross");
                // With the server reached, the screen lists three download entries and three
                // delete entries.
                string list = h.Until(screen => Regex.Matches(screen, "Download\"").Count == 3);
                Assert.Equal(3, Regex.Matches(list, "\"Delete\"").Count);

                // The y is the row's top, taken from the second number of its "[x,y WxH]" bounds,
                // plus 27; at x 825 on a server row, the tap downloads that book.
                h.Send("touch 825 " + (int.Parse(Regex.Match(h.Line("\"西游小记.txt\""), @",(\d+) ").Groups[1].Value) + 27));
                // Four delete entries and no open dialog mean the download finished; the file then
                // matches the server's copy line by line.
                h.Until(screen => Regex.Matches(screen, "\"Delete\"").Count == 4 && !screen.Contains("dialog "));
                Assert.Equal(File.ReadAllLines(Path.Combine(books, "西游小记.txt")), File.ReadAllLines(Handheld.Folder + "/%E8%A5%BF%E6%B8%B8%E5%B0%8F%E8%AE%B0.txt"));

                // The same spot on a local book's row deletes the book, and its file goes too.
                h.Send("touch 825 " + (int.Parse(Regex.Match(h.Line(Txt), @",(\d+) ").Groups[1].Value) + 27));
                h.Until(screen => Regex.Matches(screen, "\"Delete\"").Count == 3);
                Assert.False(File.Exists(Handheld.Folder + "/%E7%BA%A2%E6%A5%BC%E6%A2%A6.txt"));

                // Circle downloads every remaining server book, which brings the count to five;
                // each file matches the server's bytes.
                h.Do("press Circle");
                h.Until(screen => Regex.Matches(screen, "\"Delete\"").Count == 5 && !screen.Contains("dialog "));
                foreach (string book in new[] { "river-town.epub", "harbour-notes.pdf" })
                {
                    Assert.Equal(File.ReadAllBytes(Path.Combine(books, book)), File.ReadAllBytes(Handheld.Folder + "/" + book));
                }

                // Square deletes all local books; GetFiles is not recursive, so the config folder
                // does not count.
                h.Do("press Square");
                h.Until(screen => !screen.Contains("\"Delete\""));
                Assert.Empty(Directory.GetFiles(Handheld.Folder));

                h.Tap(" returnMain [");
                h.WaitFor("scene WelcomeScene");
                // Disposing a Process does not end it, so the server is killed here.
                server.Kill();
            }
            // The reachable address was saved, and the deleted book no longer appears in
            // booklabel.bat.
            Assert.Contains("serverAddress|@?|http://127.0.0.1:8092", File.ReadAllLines(Config));
            Assert.DoesNotContain("红楼梦.txt", File.ReadAllText(Handheld.Folder + "/config/booklabel.bat"));
        }
    }
}
