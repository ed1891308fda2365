/*
 * Defines two tab page styles, with Flat as 0 and Default as 1.
 */
namespace ExportModule.UserControls
{
    public enum TabPageStyle { Flat = 0, Default = 1 }
}
