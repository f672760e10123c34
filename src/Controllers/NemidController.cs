namespace SPSClientDemoMVC.Controllers
{
    using System;
    using System.Configuration;
    using System.IO;
    using System.Web;
    using System.Web.Hosting;
    using System.Web.Mvc;
    using System.Web.Security;

    using SPS.Client.Api.Exceptions;
    using SPS.Client.Frame;
    using SPS.Client.Frame.NemId;
    using SPS.Core.Api.Frame.NemID;

    public class NemidController : Controller
    {
        /// <summary>
        /// Caching is disabled so every visit gets newly built frame parameters instead of a stored
        /// page.
        /// </summary>
        [OutputCache(NoStore = true, Duration = 0, VaryByParam = "None")]
        public ActionResult Logon()
        {
            this.ViewBag.Maintitle = "NemID Logon";
            this.UpdateViewBagWithNemIdParameters(new NemIDFrameBuilder()
                .WithTransactionContext("Du er ved at godkende login til SPS Demo"));
            return View();
        }

        public ActionResult SignPdf()
        {
            this.ViewBag.Maintitle = "NemID Signature (PDF)";
            var frameBuilder = new NemIDSignFrameBuilder();
            string testPdfPath = ConfigurationManager.AppSettings["testPdfPath"];
            // The setting may be an absolute path or a site-relative one. If it is not found as
            // given, it is mapped under the application root.
            if (!System.IO.File.Exists(testPdfPath))
            {
                testPdfPath = HostingEnvironment.MapPath(ConfigurationManager.AppSettings["testPdfPath"]);
            }

            // Throws if the PDF exists at neither path.
            var nemIdBuilder = frameBuilder.SignPdf(System.IO.File.ReadAllBytes(testPdfPath));
            this.UpdateViewBagWithNemIdParameters(nemIdBuilder);

            return View();
        }

        public ActionResult SignText()
        {
            this.ViewBag.Maintitle = "NemID Signature (Text)";
            var frameBuilder = new NemIDSignFrameBuilder();
            var textToSign = "IT-løsning fra Dalmelin\nLicens og assistance\n\n\nDer tilbydes kontrakt mellem parterne...";
            var nemIdBuilder = frameBuilder.SignText(textToSign);
            this.UpdateViewBagWithNemIdParameters(nemIdBuilder);

            return View();
        }

        private void UpdateViewBagWithNemIdParameters(FrameBuilder frameBuilder)
        {
            // All NemID flows post back to Home/HandleBackendResponse. That action validates the
            // result and logs the user in.
            this.ViewBag.NemIdParameterBlock = frameBuilder.GetScript(Url.Action("HandleBackendResponse", "Home"));
            this.ViewBag.IframeUrl = frameBuilder.FrameUrl;
        }
    }
}
