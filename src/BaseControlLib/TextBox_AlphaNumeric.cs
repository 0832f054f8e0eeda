using System.Windows.Forms;

namespace BaseControlLib
{
    /// <summary>
    /// Text box for codes and names.
    /// </summary>
    public class TextBox_AlphaNumeric : TextBox
    {
        private string m_sCodeID_DataSource = "";

        /// <summary>
        /// Name of the lookup list the typed code belongs to.
        /// </summary>
        public string CodeID_DataSource
        {
            get { return m_sCodeID_DataSource; }
            set { m_sCodeID_DataSource = value; }
        }
    }
}
