/*
 * Sets up a 960 by 544 graphics context and the UI system with the splash scene, then loops
 * forever: pump system events, feed gamepad and touch input to the UI, and draw a frame. The loop
 * ends only when an exception escapes it, which is printed before Main returns.
 */
using System;
using System.Collections.Generic;
using Sce.Pss.Core;
using Sce.Pss.Core.Environment;
using Sce.Pss.Core.Input;
using Sce.Pss.Core.Graphics;
using Sce.Pss.HighLevel.UI;
using Sce.Pss.Core.Imaging;


namespace ValvoNix
{
    public class AppMain
    {
        static bool isTest = false;
        static GraphicsContext graphics;

        public static void Main(string[] args)
        {
           
            Initialize();
            try
            {
                while (true)
                {
                    SystemEvents.CheckEvents();
                    Update();
                    Render();
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
        }

        public static void Initialize()
        {
            graphics = new GraphicsContext(960, 544, PixelFormat.Rgba, PixelFormat.Depth24Stencil8, MultiSampleMode.None);

            UISystem.Initialize(graphics);
            SplashScene splashScene = new SplashScene();
            UISystem.SetScene(splashScene, null);
        }

        public static void Update()
        {
            GamePadData gamePadData = GamePad.GetData(0);
            List<TouchData> toucheData = Touch.GetData(0);
            // Gamepad and touch data from channel 0 drive the current scene's update, which is
            // where the splash scene decides when to move on.
            UISystem.Update(toucheData, ref gamePadData);
        }

        public static void Render()
        {
            graphics.SetClearColor(0.0f, 0.0f, 0.0f, 0.0f);
            // Each frame starts from transparent black, the UI draws on top, and SwapBuffers then
            // shows the result.
            graphics.Clear();
            UISystem.Render();
            graphics.SwapBuffers();
        }
    }
}
