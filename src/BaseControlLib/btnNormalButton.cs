using System.Windows.Forms;

namespace BaseControlLib
{
    /// <summary>
    /// The standard push button of the forms.
    /// </summary>
    public class btnNormalButton : Button
    {
    }
}
