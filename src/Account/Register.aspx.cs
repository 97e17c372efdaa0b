/*
 * Registration page that signs new users in and redirects them to a local return address or the
 * site root.
 */
using System;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace MeridianDevicesServer.Account
{
    public partial class Register : Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string returnUrl = Request.QueryString["ReturnUrl"];
            // A missing or empty value is also copied, and RegisterUser_CreatedUser then falls
            // back to the root.
            if (String.IsNullOrEmpty(returnUrl) || IsLocalUrl(returnUrl))
            {
                RegisterUser.ContinueDestinationPageUrl = returnUrl;
            }
        }

        private static bool IsLocalUrl(string url)
        {
            // Accepts "/Orders" and "~/Default.aspx" but rejects "//host" and "/\host", which
            // would leave the site. IsLocalUrl is only reached with a non-empty string.
            return (url[0] == '/' && (url.Length == 1 || (url[1] != '/' && url[1] != '\\')))
                || (url.Length > 1 && url[0] == '~' && url[1] == '/');
        }

        protected void RegisterUser_CreatedUser(object sender, EventArgs e)
        {
            // The session-only cookie signs the new user in at once.
            FormsAuthentication.SetAuthCookie(RegisterUser.UserName, createPersistentCookie: false);

            string continueUrl = RegisterUser.ContinueDestinationPageUrl;
            if (String.IsNullOrEmpty(continueUrl))
            {
                // The "~/" path resolves to the application root.
                continueUrl = "~/";
            }
            Response.Redirect(continueUrl);
        }
    }
}
