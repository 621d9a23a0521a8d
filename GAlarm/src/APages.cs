/*
 * Draws the row of page dots for the sub-pages of frmStart.frmM.CurrentPage, using the selected
 * image for the open sub-page.
 */
namespace GAlarm
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    public class APages : AControl
    {
        public const bool SolidTaskbar = true;
        private static Bitmap Page;
        private static Bitmap Page_s;

        public APages()
        {
            if (Page_s == null)
            {
                Page_s = ASkin.PNGFromFile(@"common\page_s", AScale.Scale(10), AScale.Scale(10));
            }
            if (Page == null)
            {
                Page = ASkin.PNGFromFile(@"common\page", AScale.Scale(10), AScale.Scale(10));
            }
        }

        public override void Draw(Graphics Gfx, IntPtr hdc, Point TopLeft)
        {
        }

        public override void DrawText(Graphics Gfx, Point TopLeft)
        {
            // CurSPage is zero-based, so it is shifted to a 1-based index. Dots appear only with
            // two or more sub-pages and an index in range.
            APage curPage = frmStart.frmM.CurrentPage;
            int count = curPage.SubPages.Count;
            int index = curPage.CurSPage + 1;
            if ((count >= 2) && ((1 <= index) && (index <= count)))
            {
                int step = AScale.Scale(10);
                int totalWidth = count * AScale.Scale(10);
                // Dots are 10 scaled px apart and the row is centred on DFullWidth. With 3 pages,
                // a scale of 1 and DFullWidth 240, the row is 30 wide and the dots sit at 105, 115
                // and 125.
                int startX = (AScale.DFullWidth / 2) - (totalWidth / 2);
                for (int i = 1; i <= count; i++)
                {
                    int x = startX + ((i - 1) * step);
                    if ((index == i) && (Page_s != null))
                    {
                        Gfx.DrawImage(Page_s, x, this.DTop);
                    }
                    else if ((index != i) && (Page != null))
                    {
                        Gfx.DrawImage(Page, x, this.DTop);
                    }
                }
            }
        }

        /// <summary>
        /// The dot bitmaps are static, so this frees them for every APages instance; the next
        /// constructor reloads them.
        /// </summary>
        public override void Dispose()
        {
            if (Page != null)
            {
                Page.Dispose();
                Page = null;
            }
            if (Page_s != null)
            {
                Page_s.Dispose();
                Page_s = null;
            }
        }
    }
}
