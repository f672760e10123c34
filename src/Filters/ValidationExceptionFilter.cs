namespace SPSClientDemoMVC.Filters
{
    using System;
    using System.Web.Mvc;

    using SPS.Client.Api.Exceptions;

    /// <summary>
    /// Handles only ValidationException. Any other exception is left untouched for the remaining
    /// filters.
    /// </summary>
    public class ValidationExceptionFilter : HandleErrorAttribute
    {
        public override void OnException(ExceptionContext filterContext)
        {
            ValidationException e = filterContext.Exception as ValidationException;
            if (e == null)
            {
                return;
            }

            filterContext.Result = CreateActionResult(e);
            filterContext.ExceptionHandled = true;
            // Drops any partially written output so only the error view is sent.
            filterContext.HttpContext.Response.Clear();
            // Stops IIS from replacing this response with its own custom error page.
            filterContext.HttpContext.Response.TrySkipIisCustomErrors = true;
        }

        protected virtual ActionResult CreateActionResult(ValidationException vEx)
        {
            ViewResult viewResult = new ViewResult();
            viewResult.ViewName = "~/Views/Error/OnValidationException.cshtml";
            viewResult.ViewData = new ViewDataDictionary<ValidationException>(vEx);
            return viewResult;
        }
    }
}
