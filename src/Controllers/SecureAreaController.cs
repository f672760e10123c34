namespace SPSClientDemoMVC.Controllers
{
    using System.Web.Mvc;
    using System.Web.Security;

    using Newtonsoft.Json;

    using SPS.Core.Api.Frame.NemID;

    public class SecureAreaController : Controller
    {
        /// <summary>
        /// Requires the forms cookie set after successful validation.
        /// </summary>
        [Authorize]
        public ActionResult ShowResult()
        {
            this.ViewBag.Maintitle = "Result";

            NemIDFlowResult result = Session["NemIDResult"] as NemIDFlowResult;
            // The cookie can outlive the session. With no stored result, the user is signed out
            // and sent back to log on.
            if (result == null)
            {
                FormsAuthentication.SignOut();
                return this.RedirectToAction("Logon", "Nemid");
            }

            this.ViewBag.Json = JsonConvert.SerializeObject(result, Formatting.Indented);

            return View();
        }
    }
}
