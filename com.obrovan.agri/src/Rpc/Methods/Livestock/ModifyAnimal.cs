/*
 * Reuses AddAnimal unchanged, sending the whole Animal as its only argument.
 */
using com.obrovan.agri.services.livestock;

namespace com.obrovan.agri.Rpc.Methods.Livestock
{
    internal class ModifyAnimal : AddAnimal
    {
        public ModifyAnimal(Animal animal) : base(animal)
        {
        }
    }
}
