// A small working replacement of System.Web.Optimization (not served by NuGet here), with only the
// members that BundleConfig and the layout call. It renders each bundle as one tag per included
// file; it never concatenates or minifies.
namespace System.Web.Optimization
{
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Web.Hosting;

    public interface IItemTransform
    {
    }

    public class CssRewriteUrlTransform : IItemTransform
    {
    }

    public class Bundle
    {
        internal readonly List<string> Files = new List<string>();

        protected Bundle(string virtualPath)
        {
            this.Path = virtualPath;
        }

        public string Path { get; }

        public Bundle Include(string virtualPath, params IItemTransform[] transforms)
        {
            this.Files.Add(virtualPath);
            return this;
        }
    }

    public class ScriptBundle : Bundle
    {
        public ScriptBundle(string virtualPath) : base(virtualPath)
        {
        }
    }

    public class StyleBundle : Bundle
    {
        public StyleBundle(string virtualPath) : base(virtualPath)
        {
        }
    }

    public class BundleCollection : List<Bundle>
    {
    }

    public static class BundleTable
    {
        public static BundleCollection Bundles { get; } = new BundleCollection();

        public static bool EnableOptimizations { get; set; }

        /// <summary>
        /// Writes the tag once for each file of the bundles, a wildcard expanded to the files it matches.
        /// </summary>
        internal static IHtmlString Render(string tag, string[] paths)
        {
            var html = new StringBuilder();
            foreach (var file in paths.SelectMany(p => Bundles.First(b => b.Path == p).Files))
            {
                var folder = file.Substring(0, file.LastIndexOf('/') + 1);
                var names = Directory.GetFiles(HostingEnvironment.MapPath(folder), file.Substring(folder.Length))
                    .Select(System.IO.Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal);
                foreach (var name in names)
                {
                    html.AppendFormat(tag, VirtualPathUtility.ToAbsolute(folder + name)).AppendLine();
                }
            }

            return new HtmlString(html.ToString());
        }
    }

    public static class Styles
    {
        public static IHtmlString Render(params string[] paths)
        {
            return BundleTable.Render("<link rel=\"stylesheet\" href=\"{0}\" />", paths);
        }
    }

    public static class Scripts
    {
        public static IHtmlString Render(params string[] paths)
        {
            return BundleTable.Render("<script src=\"{0}\"></script>", paths);
        }
    }
}
