/*
 * Turns view results into JSON after the action runs, depending on the request's Accept header.
 */
using System.Web.Mvc;

namespace RestCarService.Infrastructure
{
    // Answers with the view's model as JSON when the request accepts application/json
    public class ApiAttribute : ActionFilterAttribute
    {
        public override void OnActionExecuted(ActionExecutedContext filterContext)
        {
            var view = filterContext.Result as ViewResult;
            var accept = filterContext.HttpContext.Request.Headers["Accept"] ?? "";
            // A substring match means an Accept of "text/html, application/json" also gets JSON,
            // and non-view results such as redirects pass through unchanged.
            if (view != null && accept.Contains("application/json"))
                filterContext.Result = new JsonResult
                {
                    Data = view.Model,
                    JsonRequestBehavior = JsonRequestBehavior.AllowGet
                };
        }
    }
}
