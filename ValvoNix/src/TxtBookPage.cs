/*
 * Wraps one top-aligned label with a transparent background as a page of book text, and takes its
 * size, font and colour from ConfigStorage settings. Callers set the text with InitilizeContent,
 * place the widget that getPages returns, and call refreshView to reapply the settings after they
 * change.
 */
#region Using Statements

using Sce.Pss.Core;
using Sce.Pss.Core.Graphics;
using Sce.Pss.Core.Input;
using Sce.Pss.Core.Environment;
using Sce.Pss.Core.Imaging;
using Sce.Pss.Core.Resources;
using Sce.Pss.Core.Audio;
using Sce.Pss.HighLevel.UI;
#endregion

namespace ValvoNix
{
    public class TxtBookPage : BasicBookPage
    {
        /// <summary>
        /// This is the page's only widget, and getPages hands out this same instance, so any change
        /// made here shows wherever the page was placed.
        /// </summary>
        private Label textLabel;

        public TxtBookPage()
        {
            textLabel = new Label();
            textLabel.VerticalAlignment = VerticalAlignment.Top;
            loadConfiguration();
        }

        /// <summary>
        /// Does the same setup as the parameterless constructor, then sets the text.
        /// </summary>
        public TxtBookPage( string content )
        {
            textLabel = new Label();
            textLabel.VerticalAlignment = VerticalAlignment.Top;
            loadConfiguration();
            InitilizeContent( content );
        }

        private void loadConfiguration()
        {
            textLabel.Width = ConfigStorage.getIntValue( ConfigStorage.CONFIG_KEY_PAGE_WIDTH );
            textLabel.Height = ConfigStorage.getFloatValue( ConfigStorage.CONFIG_KEY_PAGE_HEIGHT );
            textLabel.Font = ConfigStorage.getFont( ConfigStorage.CONFIG_KEY_PAGE_FONT );
            textLabel.TextColor = ConfigStorage.getColor( ConfigStorage.CONFIG_KEY_PAGE_TEXTCOLOR );
            // An alpha of zero makes the background fully transparent, so whatever lies behind the
            // page shows through.
            textLabel.BackgroundColor = new Sce.Pss.HighLevel.UI.UIColor( 0, 0, 0, 0 );
        }

        public void refreshView()
        {
            // Only the layout settings are reapplied, and any text already set stays.
            loadConfiguration();
        }

        public void InitilizeContent( string textContent )
        {
            textLabel.Text = textContent;
        }

        public Widget getPages()
        {
            return textLabel;
        }

        public int TextCount
        {
            get
            {
                // Counts the characters of the current label text, not words.
                return textLabel.Text.Length;
            }
        }
    }
}
