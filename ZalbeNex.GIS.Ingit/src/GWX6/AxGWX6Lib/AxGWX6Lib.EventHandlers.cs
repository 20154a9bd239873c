/*
 * Declares the sender-and-argument delegate types for the six control events, each pairing an
 * object sender with its own _IGWControlEvents_*Event argument type.
 */
namespace ZalbeNex.GIS.Ingit.GWX6.AxGWX6Lib
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// The parent namespace has delegates with these same names that take the raw COM parameters
    /// instead, so code that uses both must qualify the namespace.
    /// </summary>
    public delegate void _IGWControlEvents_DrawCoordGridEventHandler(object sender, _IGWControlEvents_DrawCoordGridEvent e);

    public delegate void _IGWControlEvents_KeyboardActionEventHandler(object sender, _IGWControlEvents_KeyboardActionEvent e);

    public delegate void _IGWControlEvents_MouseActionEventHandler(object sender, _IGWControlEvents_MouseActionEvent e);

    public delegate void _IGWControlEvents_RouteProgressEventHandler(object sender, _IGWControlEvents_RouteProgressEvent e);

    public delegate void _IGWControlEvents_SelectEventHandler(object sender, _IGWControlEvents_SelectEvent e);

    public delegate void _IGWControlEvents_SelfDrawEventHandler(object sender, _IGWControlEvents_SelfDrawEvent e);
}
