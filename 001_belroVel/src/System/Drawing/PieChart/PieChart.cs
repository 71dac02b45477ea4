using System.Resources;
using System.Windows.Forms;

namespace System.Drawing.PieChart
{
    #region Enumerations

    /// <summary>
    /// Members take the values 0, 1 and 2 in order, so inserting or reordering changes any stored
    /// numeric value.
    /// </summary>
    public enum ShadowStyle
    {
        NoShadow,
        UniformShadow,
        GradualShadow
    }

    /// <summary>
    /// NoEdge is 0, so an unset field of this type means no edge.
    /// </summary>
    public enum EdgeColorType
    {
        NoEdge	        , //The pie has no edge color.
        SystemColor	    , //The edge color is always black.
        SurfaceColor	, //The edge color is always the same as the surface color.
        DarkerThanSurface, //The edge color is always darker than the surface color.
        DarkerDarkerThanSurface	, //The edge color is always much darker than the surface color.
        LighterThanSurface	    ,//The edge color is always lighter than the surface color.
        LighterLighterThanSurface, //The edge color is always much lighter than the surface color.
        Contrast        , //The color is automatically chosen depending on the surface color.
        EnhancedContrast, //Another color is automatically chosen depending on the surface color.
        FullContrast    , //The strongest contrast is automatically chosen depending on the surface color.
    }

    #endregion
}
