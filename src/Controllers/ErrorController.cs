namespace SPSClientDemoMVC.Controllers
{
    using System.Web.Mvc;

    using SPS.Client.Api.Exceptions;

    public class ErrorController : Controller
    {
        /// <summary>
        /// Sets the page title and renders the OnValidationException view.
        /// </summary>
        public ActionResult OnValidationException(ValidationException validationException)
        {
            this.ViewBag.Maintitle = "Validation Error";
            return View();
        }
    }
}
