/*
 * Wraps another action result so that the response carries a chosen status code, status text and
 * an optional Location header, as the tests expect for 201 and 404.
 */
using System.Web.Mvc;

namespace RestCarService.Infrastructure
{
    // Sets the status and Location, then runs the inner result
    public class RestResult : ActionResult
    {
        private ActionResult result;
        private int statusCode;
        private string statusDescription, location;

        /// <summary>
        /// The inner result must not be null, because ExecuteResult always calls it; a null
        /// location leaves out the header.
        /// </summary>
        public RestResult(ActionResult result, int statusCode, string statusDescription, string location)
        {
            this.result = result;
            this.statusCode = statusCode;
            this.statusDescription = statusDescription;
            this.location = location;
        }

        public override void ExecuteResult(ControllerContext context)
        {
            var response = context.HttpContext.Response;
            // Status and headers are set before the inner result writes its body, since headers
            // can't change once output is flushed.
            response.StatusCode = statusCode;
            response.StatusDescription = statusDescription;
            if (location != null)
                response.AddHeader("Location", location);
            result.ExecuteResult(context);
        }
    }
}
