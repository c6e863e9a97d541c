/*
 * Packs a start and end time into one eating RPC call for herd summaries.
 */
using System;
using System.Collections.Generic;
using com.obrovan.agri.Contracts.Rpc.Methods.Eating;

namespace com.obrovan.agri.Rpc.Methods.Eating
{
	internal class GetEatingHerdSummaries : BaseEatingRpcMethod
	{
		private readonly DateTime _start;
		private readonly DateTime _end;

		public GetEatingHerdSummaries(DateTime start, DateTime end)
		{
			this._start = start;
			this._end = end;
		}

		/// <summary>
		/// Start comes before end in the argument list.
		/// </summary>
		protected override List<object> Arguments()
		{
			return new List<object>{_start, _end};
		}
	}
}
