/*
 * In-memory car store whose members all lock the same list; ids come from a counter, and reads
 * return a snapshot.
 */
using System.Collections.Generic;
using System.Linq;

namespace RestCarService.Models
{
    // Keeps the cars in memory while the application runs
    public class CarsRepository : ICarsRepository
    {
        private List<Car> cars = new List<Car>();
        private int lastId;

        public IQueryable<Car> Cars
        {
            // Callers get a copy, so later inserts or deletes don't change a query they already
            // hold.
            get { lock (cars) return cars.ToList().AsQueryable(); }
        }

        public void InsertCar(Car car)
        {
            lock (cars)
            {
                // Overwrites any id the caller sent, such as the form's 0; ids start at 1 and are
                // never reused.
                car.Id = ++lastId;
                cars.Add(car);
            }
        }

        // Throws for an unknown car
        public void UpdateCar(Car car)
        {
            lock (cars)
                cars[cars.FindIndex(c => c.Id == car.Id)] = car;
        }

        public void DeleteCar(int id)
        {
            lock (cars)
                cars.RemoveAll(c => c.Id == id);
        }
    }
}
