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
            get { return cars.AsQueryable(); }
        }

        public void InsertCar(Car car)
        {
            car.Id = ++lastId;
            cars.Add(car);
        }

        // Throws for an unknown car
        public void UpdateCar(Car car)
        {
            cars[cars.FindIndex(c => c.Id == car.Id)] = car;
        }

        public void DeleteCar(int id)
        {
            cars.RemoveAll(c => c.Id == id);
        }
    }
}
