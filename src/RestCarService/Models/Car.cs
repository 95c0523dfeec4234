/*
 * Plain car record that the repository stores and the service renders as a view or as JSON.
 */
using System.Web.Mvc;

namespace RestCarService.Models
{
    public class Car
    {
        /// <summary>
        /// Id travels as a hidden form field rather than a visible editor.
        /// </summary>
        [HiddenInput(DisplayValue = false)]
        public int Id { get; set; }
        public string Make { get; set; }
        public string Model { get; set; }
        public string Type { get; set; }
        public string Color { get; set; }
        public int Year { get; set; }
        public int Mileage { get; set; }
    }
}
