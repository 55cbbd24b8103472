/*
 * An empty class with only a parameterless constructor; it holds no data.
 */
namespace BusMapProject.BUS.DataTransferObject
{
    public class FindBusPathDTO
    {
        public FindBusPathDTO()
        {
        }
    }
}
