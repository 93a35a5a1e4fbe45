// Stands in for DevExpress WinForms (a commercial control suite, not served by any registry):
// DevExpress.XtraNavBar, only what LocaleManager reads: the names and captions of the groups
// and items.
using System.Collections.Generic;
using System.Windows.Forms;

namespace DevExpress.XtraNavBar
{
    public class NavBarGroup
    {
        public string Name { get; set; }
        public string Caption { get; set; }
    }

    public class NavBarItem
    {
        public string Name { get; set; }
        public string Caption { get; set; }
    }

    public class NavBarControl : Control
    {
        private readonly List<NavBarGroup> groups = new List<NavBarGroup>();
        private readonly List<NavBarItem> items = new List<NavBarItem>();

        public List<NavBarGroup> Groups
        {
            get { return groups; }
        }

        public List<NavBarItem> Items
        {
            get { return items; }
        }
    }
}
