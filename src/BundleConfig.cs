namespace SPSClientDemoMVC
{
    using System.Web;
    using System.Web.Optimization;

    public class BundleConfig
    {
        public static void RegisterBundles(BundleCollection bundles)
        {
            bundles.Add(
                new ScriptBundle("~/bundles/modernizr")
                    .Include(
                        "~/Scripts/modernizr-*",
                        new CssRewriteUrlTransform()));

            // Rewrites relative url() references so images and fonts still resolve when the CSS is
            // served from the bundle path.
            bundles.Add(
                new StyleBundle("~/bundles/style")
                    .Include("~/Content/style/site.css",
                        new CssRewriteUrlTransform())
                    .Include("~/Content/style/materialize/css/materialize.css",
                        new CssRewriteUrlTransform())
                );
            bundles.Add(
                new ScriptBundle("~/bundles/materialize.js")
                    .Include(
                        "~/Content/style/materialize/js/materialize.min.js",
                        new CssRewriteUrlTransform())
                );
            // With optimizations off, each bundle renders its files as separate unminified tags.
            // Setting this to true concatenates and minifies them even in debug.
            BundleTable.EnableOptimizations = false;
        }
    }
}
