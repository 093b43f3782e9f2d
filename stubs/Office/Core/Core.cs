// Stand-in for Office core interop (Microsoft.Office.Core): only the types the project names.
namespace Microsoft.Office.Core
{
    public enum MsoEncoding { msoEncodingUTF8 = 65001 }

    public enum MsoTriState { msoTrue = -1, msoFalse = 0, msoCTrue = 1, msoTriStateMixed = -2, msoTriStateToggle = -3 }

    /// <summary>The host's ribbon; the host implements it.</summary>
    public interface IRibbonUI
    {
        void ActivateTab(string ControlID);
    }
}
