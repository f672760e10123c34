namespace SPSClientDemoMVC.Controllers
{
    using System.Web.Mvc;
    using System.Web.Security;

    using SPS.Client.Api.Exceptions;
    using SPS.Client.Validation.NemID;
    using SPS.Core.Api.Frame.NemID;

    public class HomeController : Controller
    {
        public ActionResult Index()
        {
            this.ViewBag.Maintitle = "Welcome";
            return View();
        }

        /// <summary>
        /// Every logon and signing frame posts its result here. A failed validation shows the error
        /// page, and no login takes place.
        /// </summary>
        public ActionResult HandleBackendResponse(string result)
        {
            try
            {
                var validator = new NemIDFlowValidator();
                var resultObject = validator.Validate(result);

                // Login - to this specific example
                Session["NemIDResult"] = resultObject;

                // The result must be in the session before redirecting, because ShowResult signs
                // the user out when it is missing.
                LoginUserWithFormsAuthentication(resultObject.AuthenticationInfo.SubjectSerialNumber);
                return this.RedirectToAction("ShowResult", "SecureArea");
            }
            catch (ValidationException vEx)
            {
                return View("~/Views/Error/OnValidationException.cshtml", vEx);
            }
        }

        private static void LoginUserWithFormsAuthentication(string uniqueNemIdUserIdentifier)
        {
            // Non-persistent cookie, so it lasts only for the browser session.
            FormsAuthentication.SetAuthCookie(uniqueNemIdUserIdentifier, false);
        }
    }
}
