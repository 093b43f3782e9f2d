// Stand-in for the CCWin skin library: SkinMain, the skinned form LoginFrm derives from, here a plain form.
namespace CCWin
{
    public class SkinMain : System.Windows.Forms.Form { }
}
