namespace SPSClientDemoMVC
{
    using System.Web;
    using System.Web.Mvc;

    using SPSClientDemoMVC.Filters;

    public class FilterConfig
    {
        public static void RegisterGlobalFilters(GlobalFilterCollection filters)
        {
            // Unhandled action exceptions render the shared Error view when custom errors are
            // enabled.
            filters.Add(new HandleErrorAttribute());
            filters.Add(new ValidationExceptionFilter());
        }
    }
}
