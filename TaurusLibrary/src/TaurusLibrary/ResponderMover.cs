/*
 * Moves each cow's responder from slot 0 to slot 1 and clears slot 0. Every cow is saved through
 * the livestock service while progress is reported under the MoveResponder state.
 */
using System;
using System.Collections.Generic;
using com.obrovan.agri.identifier;
using com.obrovan.agri.services.livestock;
using TaurusLibrary.Domain;

namespace TaurusLibrary
{
    public class ResponderMover
    {
        private readonly IServiceManager _serviceManager;
        private readonly ITaurusState _currentState;

        public ResponderMover(IServiceManager serviceManager, ITaurusState state)
        {
            _serviceManager = serviceManager;
            _currentState = state;
        }

        public void MoveResponders(List<Cow> cows)
        {
            _currentState.InitializeProcessCounter(cows.Count);
            _currentState.SetState(State.MoveResponder);

            var i = 0;
            foreach (var cow in cows)
            {
                var oldResponder = cow.GetResponder(0);
                // Whatever was in slot 1 before is overwritten.
                cow.SetResponder(1, oldResponder);
                cow.SetResponder(0, null);

                // Each cow is saved as soon as it is changed. An exception from ModifyAnimal
                // therefore leaves the earlier cows already moved and the later ones untouched.
                _serviceManager.LivestockService.ModifyAnimal(cow);
                _currentState.SetProgress(++i);
            }
        }
    }
}
