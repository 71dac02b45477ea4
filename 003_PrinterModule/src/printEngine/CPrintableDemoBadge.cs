/*
 * Fills one print element with a fixed full-page trial notice: a bold heading, a larger notice
 * line and four lines of small purchase text, each placed at fixed coordinates with Arial fonts
 * created anew on every call.
 */
using System.Drawing;

namespace printEngine
{
    /// <summary>
    /// class that prints a single trial version badge.
    /// </summary>
    public class CPrintableDemoBadge : IPrintable
    {
        /// <summary>
        /// print 
        /// </summary>
        /// <param name="element"></param>
        public void Print(PrintElement element)
        {
            // Flags the element as a full-page element before any text is added.
            element.IsFullPageElement = true;
            Font fontBadgeNumber = new Font("arial", 24);
            Font fontBold16 = new Font("arial", 16);
            Font fontBold16bold = new Font("arial", 16, FontStyle.Bold);
            Font font10 = new Font("arial", 10);
            Font font10bold = new Font("arial", 10, FontStyle.Bold);
            element.AddText("talleRel Visitor", fontBold16bold, 20, 20);
            element.AddText("TRIAL VERSION", fontBold16, 60, 60);
            // The small lines share x=60 and step down 15 units each, from 90 to 135, below the
            // notice line at 60.
            element.AddText("Buy a licensed version at " , font10, 60, 90);
            element.AddText("www.visitor-badges.example", font10bold, 60, 105);
            element.AddText("to avoid printing of these", font10, 60, 120);
            element.AddText("extra badges.", font10, 60, 135);
        }
    }
}
