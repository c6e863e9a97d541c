/*
 * Reuses GetAnimal unchanged, so it sends the same single animal id.
 */
namespace com.obrovan.agri.Rpc.Methods.Livestock
{
    internal class GetAnimalHomeLocationId : GetAnimal
    {
        public GetAnimalHomeLocationId(int animalId) : base(animalId)
        {
        }
    }
}
