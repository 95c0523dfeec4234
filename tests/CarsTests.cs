/*
 * Integration tests that drive the running service over HTTP, checking status codes, Location
 * headers and body text for listing, showing, creating, editing and deleting cars. Each test
 * instance gets a random make, so its cars can be told apart from others in the shared store. Send
 * flattens each response into one "status location body" string for the assertions.
 */
using System;
using System.Net.Http;
using Xunit;

namespace RestCarService.Tests
{
    // Talks HTTP to the service that ./run serves
    public class CarsTests
    {
        private static HttpClient client = new HttpClient { BaseAddress = new Uri("http://127.0.0.1:8080") };
        /// <summary>
        /// xUnit creates a new instance for each test, so each test gets its own make.
        /// </summary>
        private string make = Guid.NewGuid().ToString("N");

        private static string Send(string method, string url, string form = null, string accept = "*/*")
        {
            var request = new HttpRequestMessage(new HttpMethod(method), url);
            if (form != null)
                request.Content = new StringContent(form, null, "application/x-www-form-urlencoded");
            request.Headers.Add("Accept", accept);
            var response = client.SendAsync(request).Result;
            // Without a Location header, the middle part is empty and leaves two spaces.
            return (int)response.StatusCode + " " + response.Headers.Location + " " + response.Content.ReadAsStringAsync().Result;
        }

        private string Form(string year)
        {
            return "Make=" + make + "&Mileage=50000&Year=" + year;
        }

        // Creates a car as the form does and answers its location
        private string Create()
        {
            // Id=0 mimics the hidden field; the repository assigns the real id.
            var response = Send("POST", "/Cars/Single", "Id=0&" + Form("2010"));
            Assert.StartsWith("201 /Cars/Single/", response);
            // The second space-separated token is the location, such as /Cars/Single/7.
            return response.Split(' ')[1];
        }

        [Fact]
        public void ListFiltersCars()
        {
            Create();
            // The car's mileage of 50000 must pass a 32000mi limit yet fail the 49999km limit
            // below, so the filter is expected to read mileage units.
            Assert.Contains(make, Send("GET", "/?minYear=2010&maxMileage=32000mi&make=" + make));
            Assert.DoesNotContain(make, Send("GET", "/?minYear=2011") + Send("GET", "/?maxMileage=49999km"));
            // An unparseable mileage must still give 200, not an error.
            Assert.StartsWith("200", Send("GET", "/?maxMileage=xkm"));
        }

        [Fact]
        public void ShowsCar()
        {
            Assert.Contains("\"Make\":\"" + make, Send("GET", Create(), null, "application/json"));
            // Id 0 is never assigned, so it must give 404.
            Assert.StartsWith("404", Send("GET", "/Cars/Single/0", null, "application/json"));
        }

        [Fact]
        public void CreateShowsFormAgainOnBadField()
        {
            Assert.Contains("action=\"/Cars/Single\"", Send("GET", "/Cars/Create"));
            Assert.Contains("not valid for Year", Send("POST", "/Cars/Single", Form("abc")));
        }

        [Fact]
        public void EditsCar()
        {
            var location = Create();
            Assert.Contains(make, Send("GET", location.Replace("Single", "Edit")));
            // A PUT to an existing car is expected to answer 201 with the same location.
            Assert.StartsWith("201 " + location + " ", Send("PUT", location, Form("2011")));
            // Substring(13) drops the 13-character "/Cars/Single/" prefix and leaves the id.
            Send("POST", "/Cars/EditPost", "Id=" + location.Substring(13) + "&" + Form("2012"));
            Assert.Contains(">2012<", Send("GET", location));
            // A bad field on a PUT gives 415 instead of the form again.
            Assert.StartsWith("415", Send("PUT", location, Form("abc")));
            Assert.StartsWith("404", Send("PUT", "/Cars/Single/0", Form("2010")));
        }

        [Fact]
        public void DeletesCar()
        {
            var location = Create();
            Assert.Contains("DeleteConfirmationPost/", Send("GET", location.Replace("Single", "Delete")));
            Assert.Contains("Deleted", Send("DELETE", location));
            // Deletes a second fresh car through the form's POST path; the list must then show
            // neither car.
            Send("POST", Create().Replace("Single", "DeleteConfirmationPost"));
            Assert.DoesNotContain(make, Send("GET", "/?make=" + make));
        }
    }
}
