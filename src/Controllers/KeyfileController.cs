namespace SPSClientDemoMVC.Controllers
{
    using System;
    using System.Configuration;
    using System.IO;
    using System.Web;
    using System.Web.Hosting;
    using System.Web.Mvc;

    using SPS.Client.Api.Exceptions;
    using SPS.Client.Frame;
    using SPS.Client.Frame.NemId;

    public class KeyfileController : Controller
    {
        /// <summary>
        /// Caching is disabled so each request builds a new key file frame setup.
        /// </summary>
        [OutputCache(NoStore = true, Duration = 0, VaryByParam = "None")]
        public ActionResult Logon()
        {
            this.ViewBag.Maintitle = "Keyfile logon";
            this.UpdateViewBagWithNemIdParameters(new KeyFileFrameBuilder());
            return View();
        }

        public ActionResult SignPdf()
        {
            this.ViewBag.Maintitle = "Keyfile Signature (PDF)";
            var frameBuilder = new KeyFileSignFrameBuilder();
            string testPdfPath = ConfigurationManager.AppSettings["testPdfPath"];
            // Accepts an absolute or site-relative path. The second attempt maps it under the
            // application root.
            if (!System.IO.File.Exists(testPdfPath))
            {
                testPdfPath = HostingEnvironment.MapPath(ConfigurationManager.AppSettings["testPdfPath"]);
            }

            // Throws if the PDF exists at neither path.
            var keyfileBuilder = frameBuilder.SignPdf(System.IO.File.ReadAllBytes(testPdfPath));
            this.UpdateViewBagWithNemIdParameters(keyfileBuilder);
            return View();
        }

        public ActionResult SignText()
        {
            this.ViewBag.Maintitle = "Keyfile Signature (Text)";
            var frameBuilder = new KeyFileSignFrameBuilder();
            var textToSign = "IT-løsning fra Dalmelin\nLicens og assistance\n\n\nDer tilbydes kontrakt mellem parterne...";
            var keyfileBuilder = frameBuilder.SignText(textToSign);
            this.UpdateViewBagWithNemIdParameters(keyfileBuilder);

            return View();
        }

        private void UpdateViewBagWithNemIdParameters(FrameBuilder frameBuilder)
        {
            // Key file results go to the same Home/HandleBackendResponse as NemID, so validation
            // and login are shared by both.
            this.ViewBag.NemIdParameterBlock = frameBuilder.GetScript(Url.Action("HandleBackendResponse", "Home"));
            this.ViewBag.IframeUrl = frameBuilder.FrameUrl;
        }
    }
}
