/*
 * Requests feed-intake summaries for one animal, with an optional start time and an optional end
 * time.
 */
using System;
using System.Collections.Generic;
using com.obrovan.agri.Contracts.Rpc.Methods.FeedIntake;
using com.obrovan.dweb.Rpc.Methods;

namespace com.obrovan.agri.Rpc.Methods.FeedIntake
{
	internal class GetFeedIntakeSummaries : BaseFeedIntakeRpcMethod
	{
		private readonly int _animalId;
		private readonly DateTime? _summaryStart;
		private readonly DateTime? _summaryEnd;

		public GetFeedIntakeSummaries(int animalId, DateTime? summaryStart, DateTime? summaryEnd)
		{
			_animalId = animalId;
			_summaryStart = summaryStart;
			_summaryEnd = summaryEnd;
		}

		protected override List<object> Arguments()
		{
			// There are always three positional entries; an empty DateTime? boxes to null, so an
			// open-ended range sends null in that slot.
			return new List<object> { _animalId, _summaryStart, _summaryEnd };
		}
	}
}
