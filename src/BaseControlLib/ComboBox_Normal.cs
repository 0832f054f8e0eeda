using System.Windows.Forms;

namespace BaseControlLib
{
    /// <summary>
    /// The standard drop-down list of the forms.
    /// </summary>
    public class ComboBox_Normal : ComboBox
    {
    }
}
