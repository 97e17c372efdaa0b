/*
 * Code-behind for the site master page; its load handler does nothing.
 */
using System;
using System.Web.UI;

namespace MeridianDevicesServer
{
    public partial class SiteMaster : MasterPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
         
        }
    }
}
