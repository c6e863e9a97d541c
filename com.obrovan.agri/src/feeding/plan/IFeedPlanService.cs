/*
 * Declares a disposable contract that assigns feed plans to animals, looks plans up by id or
 * animal, lists a plan's animals and reports milk parlor feeding.
 */
using System.Collections.Generic;
using System;

namespace com.obrovan.agri.feeding.plan
{
    public interface IFeedPlanService : IDisposable
    {
        void SetFeedPlanIDForAnimal(int animalID, int feedPlanID);
        int GetUnknownAnimalsFeedPlanId();
        int GetFeedPlanIDForAnimal(int animalId);
        List<FeedPlan> GetAllFeedPlans();
        FeedPlan GetFeedPlan(int feedPlanId);
        FeedPlan GetFeedPlanForAnimal(int animalId);
        List<int> GetAnimalIDsOfFeedPlan(int feedPlanId);
        bool IsMilkParlorFeedingEnabled();
    }
}
