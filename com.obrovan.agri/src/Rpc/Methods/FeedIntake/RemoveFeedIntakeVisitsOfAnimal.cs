/*
 * Sends an animal id and a cut-off time, in that order, as the arguments of a feed-intake RPC
 * call.
 */
using System;
using System.Collections.Generic;
using com.obrovan.agri.Contracts.Rpc.Methods.FeedIntake;
using com.obrovan.dweb.Rpc.Methods;

namespace com.obrovan.agri.Rpc.Methods.FeedIntake
{
	internal class RemoveFeedIntakeVisitsOfAnimal : BaseFeedIntakeRpcMethod
	{
		private readonly int _animalId;
		private readonly DateTime _dateBefore;

		public RemoveFeedIntakeVisitsOfAnimal(int animalId, DateTime dateBefore)
		{
			_animalId = animalId;
			_dateBefore = dateBefore;
		}

		protected override List<object> Arguments()
		{
			// The time is sent exactly as given, with no conversion to UTC or to local time.
			return new List<object> { _animalId, _dateBefore };
		}
	}
}
