/*
 * Packs an animal id and a start and end time into one eating RPC call.
 */
using System;
using System.Collections.Generic;
using com.obrovan.agri.Contracts.Rpc.Methods.Eating;

namespace com.obrovan.agri.Rpc.Methods.Eating
{
	internal class GetAnimalSummariesWithPhysicalGroupingAverages : BaseEatingRpcMethod
	{
		private readonly int _animalId;
		private readonly DateTime _start;
		private readonly DateTime _end;

		public GetAnimalSummariesWithPhysicalGroupingAverages(int animalId, DateTime start, DateTime end)
		{
			this._animalId = animalId;
			this._start = start;
			this._end = end;
		}

		/// <summary>
		/// The list keeps the order animal id, start, end; changing it changes which value each
		/// position carries.
		/// </summary>
		protected override List<object> Arguments()
		{
			return new List<object>{_animalId, _start, _end};
		}
	}
}
