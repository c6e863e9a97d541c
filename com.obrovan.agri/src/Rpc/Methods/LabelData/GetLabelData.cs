/*
 * Requests label data for one animal. The constructor stores the animal id and the data type, and
 * Arguments returns them in that order, id first and type second, under the labeldata module.
 */
using System.Collections.Generic;
using com.obrovan.agri.services.labels.domain;

namespace com.obrovan.agri.Rpc.Methods.LabelData
{
    using Contracts.Rpc.Methods.LabelData;

    internal class GetLabelData : BaseLabelDataRpcMethod
    {
        private readonly int _animalId;
        private readonly LabelDataType _dataType;

        public GetLabelData(int animalId, LabelDataType dataType)
        {
            _animalId = animalId;
            _dataType = dataType;
        }

        protected override List<object> Arguments()
        {
            return new List<object> { _animalId, _dataType };
        }
    }
}
