/*
 * Inherits the single animal-id argument of GetFeedPlanForAnimal and adds nothing.
 */
namespace com.obrovan.agri.Rpc.Methods.FeedPlan
{
	internal class GetFeedPlanIdForAnimal : GetFeedPlanForAnimal
	{
		public GetFeedPlanIdForAnimal(int animalId)
			: base(animalId)
		{
		}
	}
}
