/*
 * Shows a full-screen splash image while app-wide setup runs on a worker thread, then cross-fades
 * to the next scene. The constructor builds the image widget, creates the shared stopwatch and
 * starts the worker. OnUpdate, called each frame by the UI system, waits until at least one second
 * has passed and the worker has set isInited. It then switches once, to the language selection
 * scene on the first run or to the welcome scene otherwise. When the fade ends, the splash image
 * is unloaded and its widget disposed.
 */
using System;
using System.Diagnostics;
using Sce.Pss.HighLevel.UI;
using Sce.Pss.Core.Input;
using Sce.Pss.Core;
using Sce.Pss.Core.Graphics;
using Sce.Pss.Core.Imaging;
using System.Threading;
using ValvoNix;
namespace ValvoNix
{
    public class SplashScene : Scene
    {
        private ImageBox ImageBox_1;

        private Sce.Pss.HighLevel.UI.LayoutOrientation _currentLayoutOrientation;
        public long start;
        /// <summary>
        /// Set by the worker thread and read by OnUpdate on the UI thread.
        /// </summary>
        bool isInited;
        /// <summary>
        /// Keeps OnUpdate from switching scenes again on later frames, which keep arriving during
        /// the one-second fade.
        /// </summary>
        bool isLoaded;

        private void InitializeWidget()
        {
            InitializeWidget(LayoutOrientation.Horizontal);
        }

        private void InitializeWidget(LayoutOrientation orientation)
        {
            ImageBox_1 = new ImageBox();
            ImageBox_1.Name = "ImageBox_1";

            this.RootWidget.AddChildLast(ImageBox_1);

            SetWidgetLayout(orientation);

            UpdateLanguage();
        }

        /// <summary>
        /// Vertical uses a 544 by 960 design with a 200 by 200 image; any other orientation fills a
        /// 960 by 544 design.
        /// </summary>
        public void SetWidgetLayout(LayoutOrientation orientation)
        {
            switch (orientation)
            {
                case LayoutOrientation.Vertical:
                    this.DesignWidth = 544;
                    this.DesignHeight = 960;

                    ImageBox_1.SetPosition(0, 0);
                    ImageBox_1.SetSize(200, 200);
                    ImageBox_1.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                    ImageBox_1.Visible = true;
                    break;

                default:
                    this.DesignWidth = 960;
                    this.DesignHeight = 544;

                    ImageBox_1.SetPosition(0, 0);
                    ImageBox_1.SetSize(960, 544);
                    ImageBox_1.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
                    ImageBox_1.Visible = true;
                    break;
            }
            _currentLayoutOrientation = orientation;
        }

        public void UpdateLanguage()
        {
        }

        private void onShowing(object sender, EventArgs e)
        {
            switch (_currentLayoutOrientation)
            {
                case LayoutOrientation.Vertical:
                    break;
                default:
                    break;
            }
        }

        private void onShown(object sender, EventArgs e)
        {
            switch (_currentLayoutOrientation)
            {
                case LayoutOrientation.Vertical:
                    break;
                default:
                    break;
            }
        }

        public SplashScene()
        {

            InitializeWidget();
            this.ImageBox_1.Image = new ImageAsset("/Application/assets/ValvoNix.png");
            isInited = false;
            // The shared stopwatch is created here; start records the time just after the worker
            // is launched, and OnUpdate measures elapsed time from it.
            GobalInit.timer = Stopwatch.StartNew();
            GobalInit.goodimg = new ImageAsset("/Application/assets/blank.png");
            GobalInit.badimg = new ImageAsset("/Application/assets/blank.png");
            Thread InitilizeThread = new Thread(gobalInit);
            isLoaded = false;
            InitilizeThread.Start();
           start=GobalInit.timer.ElapsedMilliseconds;
        }
        void gobalInit()
        {
            GobalInit.InitilizeAll();
            isInited = true;
        }

        protected override void OnUpdate(float t)
        {
            // If setup finishes after 300 ms, the splash stays until just past 1000 ms; if it
            // takes 2500 ms, the switch happens on the first frame after isInited turns true.
            if (GobalInit.timer.ElapsedMilliseconds-start > 1000 && isInited && !isLoaded)
            {
                isLoaded = true;

           

                // The firstRun key is missing until this branch stores and saves it, so the
                // language scene appears only until a settings file containing it has been
                // written.
                if(!ConfigStorage.ContainsKey(ConfigStorage.CONFIG_KEY_ISFIRSTRUN)){
                    LanguageSelectScene langScene = new LanguageSelectScene();
                    CrossFadeTransition transition = new CrossFadeTransition(1000, CrossFadeTransitionInterpolator.Linear);
                    transition.TransitionStopped += HandleTransitionStoppedAction;
                    UISystem.SetScene(langScene, transition);
                    ConfigStorage.setIntValue(ConfigStorage.CONFIG_KEY_ISFIRSTRUN, 1);
                    // Saves the whole settings dictionary at once, including the new firstRun
                    // marker.
                    ConfigStorage.writeGobalConfig();
                }
                else{
                WelcomeScene wsc = new WelcomeScene();

                CrossFadeTransition transition = new CrossFadeTransition(1000, CrossFadeTransitionInterpolator.Linear);
                transition.TransitionStopped += HandleTransitionStoppedAction;
                UISystem.SetScene(wsc, transition);
                }
            }
            base.OnUpdate(t);
        }

        /// <summary>
        /// Runs when the cross-fade ends and the splash is no longer drawn, so its image can leave
        /// the cache and its widget can be disposed.
        /// </summary>
        public void HandleTransitionStoppedAction(object sender, EventArgs e)
        {
            ImageAsset.UnloadFromCache("/Application/assets/ValvoNix.png");
            ImageBox_1.Dispose();
            Console.WriteLine("I stopped!");
        }
    }
}
