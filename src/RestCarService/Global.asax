<%@ Application Inherits="RestCarService.MvcApplication" %>
