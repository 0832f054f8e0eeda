/*
 * Adds no members to BaseDAO; both constructors simply forward to the matching base constructor.
 */
using BaseControlLib;
using System.Windows.Forms;

namespace SysToolSYRERIX
{
    public class ConfigDAO : BaseDAO
    {
        public ConfigDAO()
            : base()
        {
        }
        public ConfigDAO(string strConnect)
            : base(strConnect)
        {
        }

    }
}
