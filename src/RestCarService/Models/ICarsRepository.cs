/*
 * Abstracts car storage as a queryable car set with insert, update and delete-by-id.
 */
using System.Linq;

namespace RestCarService.Models
{
    public interface ICarsRepository
    {
        IQueryable<Car> Cars { get; }
        void InsertCar(Car car);
        void UpdateCar(Car car);
        void DeleteCar(int id);
    }
}
