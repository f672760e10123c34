namespace SPSClientDemoMVC
{
    using System;

    public class Index : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Sends requests for this Web Forms page to the MVC root, which is Home/Index.
            Response.Redirect("~/");
        }
    }
}
