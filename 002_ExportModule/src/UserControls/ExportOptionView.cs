namespace ExportModule.UserControls
{
    /// <summary>
    /// The export options view; its assembly holds the module's resources.
    /// </summary>
    public class ExportOptionView
    {
    }
}
