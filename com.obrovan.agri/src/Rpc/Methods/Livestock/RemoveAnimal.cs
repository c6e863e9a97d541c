/*
 * Reuses GetAnimal unchanged, so the animal id is its single argument.
 */
namespace com.obrovan.agri.Rpc.Methods.Livestock
{
    internal class RemoveAnimal : GetAnimal
    {
        public RemoveAnimal(int animalId) : base(animalId)
        {
        }
    }
}
