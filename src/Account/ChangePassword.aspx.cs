/*
 * Code-behind for the change-password page; its load handler does nothing.
 */
using System;
using System.Web.UI;

namespace MeridianDevicesServer.Account
{
    public partial class ChangePassword : Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
