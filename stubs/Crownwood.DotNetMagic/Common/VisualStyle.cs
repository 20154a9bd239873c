// Stands in for Crownwood DotNetMagic's visual styles (the plain WinForms controls draw in one style).
namespace Crownwood.DotNetMagic.Common
{
    public enum VisualStyle { IDE }
}
