namespace torneTec.SystemDesk.CommandStructure.Properties
{
    /// <summary>
    /// Marks the assembly whose resources "torneTec.SystemDesk.CommandStructure.Properties.Resources"
    /// hold the captions, texts and icons that CommandStructure.xml names.
    /// </summary>
    internal class Resources
    {
    }
}
