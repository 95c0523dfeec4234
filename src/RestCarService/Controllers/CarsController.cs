/*
 * Serves cars from an injected repository through views. List narrows the repository's queryable
 * set with optional filters and runs the query once, at the end. The id-based actions look the car
 * up first and return 404 when it is absent. Writes share the action name Single and are told
 * apart by HTTP verb, and the POST-only actions forward to the PUT and DELETE handlers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using RestCarService.Models;
using RestCarService.Infrastructure;

namespace RestCarService.Controllers
{
    public class CarsController : Controller
    {
        private ICarsRepository repository;

        // Dependency inject ICarsRepository into controllers constructor
        public CarsController(ICarsRepository repository)
		{
			this.repository = repository;
		}

        [HttpGet]
        public ActionResult List(string make = "All", string model = "All", string type = "All",
                                 string color = "All", int minYear = 0, string maxMileage = "0km")
        {
            var cars = repository.Cars;
            if (make != "All")
                cars = cars.Where(c => c.Make == make);
            if (model != "All")
                cars = cars.Where(c => c.Model == model);
            if (type != "All")
                cars = cars.Where(c => c.Type == type);
            if (color != "All")
                cars = cars.Where(c => c.Color == color);
            if (minYear > 0)
                cars = cars.Where(c => c.Year >= minYear);
            // mileage stays 0, meaning no limit, when the suffix is missing or the number does not
            // parse, since TryParse then gives 0.
            int mileage = 0;
            if (maxMileage.EndsWith("km"))
            {
                // TrimEnd strips any trailing 'k' and 'm' characters, so "150km" becomes "150".
                maxMileage = maxMileage.TrimEnd("km".ToCharArray());
                int.TryParse(maxMileage, out mileage);
            }
            if (maxMileage.EndsWith("mi"))
            {
                maxMileage = maxMileage.TrimEnd("mi".ToCharArray());
                int.TryParse(maxMileage, out mileage);
                // Miles become kilometres and the fraction is cut off: "100mi" gives 160.9344,
                // stored as 160.
                mileage = (int)(mileage * 1.609344);
            }
            if (mileage > 0)
                cars = cars.Where(c => c.Mileage <= mileage);
            return View(cars.ToList());
        }

        [ActionName("Single")]
        [HttpGet]
        [Api]
        public ActionResult Details(int id)
		{
            // SingleOrDefault returns null when no car has this id, which leads to the 404 below.
            var car = repository.Cars.Where(c => c.Id == id).SingleOrDefault();
            if (null == car)
                return HttpNotFound();

            return View("Details", car);
		}

        [ChildActionOnly]
        public ActionResult Details(Car car)
        {
            return View("Details", car);
        }

        [HttpGet]
        public ActionResult Create()
		{
			return View();
		}

		[HttpPost]
        [ActionName("Single")]
		public ActionResult Create(Car car)
		{
            if (ModelState.IsValid)
            {
                // Insert Record
                repository.InsertCar(car);

                // A saved car gives a RestResult with its details view, status 201 and the URL of
                // Single for the id in car.Id after InsertCar.
                return new RestResult(
                        Details(car), 201, "Created",
                        Url.Action("Single", new {id = car.Id})
                    );
            }
            else
                return View("Create");
		}
        
        [HttpGet]
		public ActionResult Edit(int id)
		{
            var car = repository.Cars.Where(c => c.Id == id).SingleOrDefault();
            if (null == car)
                return HttpNotFound();

            return View(car);
		}

        [HttpPut]
        [ActionName("Single")]
        public ActionResult Edit(Car car)
        {
            if (ModelState.IsValid)
            {
                try
                {
                    // Update Record
                    repository.UpdateCar(car);
                }
                catch (System.Exception)
                {
                    return new RestResult(
                                View("Edit"), 404, "Not Found", null
                            );
                }

                return new RestResult(
                            Details(car), 201, "Created",
                            Url.Action("Single", new {id = car.Id})
                        );
            }
            else
                return new RestResult(
                            View("Edit"), 415, "Unsupported Media Type", null
                        );
        }

        [HttpPost]
        public ActionResult EditPost(Car car)
        {
            return Edit(car);
        }

        [HttpGet]
        public ActionResult Delete(int id)
		{
            var car = repository.Cars.Where(c => c.Id == id).SingleOrDefault();
            if (null == car)
                return HttpNotFound();

            return View(car);
		}

        [HttpDelete]
        [ActionName("Single")]
        public ActionResult DeleteConfirmation(int id)
        {
            // The car is loaded before deleting, so a missing id gives 404 and the confirmation
            // view can still show the removed car.
            var car = repository.Cars.Where(c => c.Id == id).SingleOrDefault();
            if (null == car)
                return HttpNotFound();

            // Delete Record
            repository.DeleteCar(id);
            return DeleteConfirmed(car);
        }

        public ActionResult DeleteConfirmed(Car car)
        {
            return View("DeleteConfirmed", car);
        }

        [HttpPost]
        public ActionResult DeleteConfirmationPost(int id)
        {
            return DeleteConfirmation(id);
        }
    }
}
