using System.Drawing;

namespace printEngine
{
    #region primitives for print engine
    /// <summary>
    /// class for visual regulation on print layout (draws rule line).
    /// </summary>
    public class PrintPrimitiveRule : IPrintPrimitive
    {
        /// <summary>
        /// length of rule line.
        /// </summary>
        public int Length;

        public PrintPrimitiveRule(int pLength)
        {
            this.Length = pLength;
        }
        /// <summary>
        /// The height is fixed at 5 whatever Length is, which leaves a band around the line drawn 2
        /// units below yPos.
        /// </summary>
        public float CalculateHeight(PrintEngine engine, Graphics graphics)
        {
            return 5;
        }

        public void Draw(PrintEngine engine, float yPos, Graphics graphics, Rectangle elementBounds)
        {
            using (Pen blackPen = new Pen(engine.PrintBrush, 1.0f))
            {
                // The line spans the element's full width from Left to Right. An offset of 2 places
                // it near the middle of the 5-unit band.
                graphics.DrawLine(blackPen, elementBounds.Left, (yPos + 2), elementBounds.Right, (yPos + 2));
            }
        }
    }
    #endregion
}
