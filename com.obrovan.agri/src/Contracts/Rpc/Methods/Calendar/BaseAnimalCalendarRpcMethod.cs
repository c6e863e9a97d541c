using System.Collections.Generic;

namespace com.obrovan.agri.Contracts.Rpc.Methods.Calendar
{
	/// <summary>
	/// Base animal calendar rpc method.
	/// </summary>
	internal abstract class BaseAnimalCalendarRpcMethod : BaseCalendarRpcMethod
	{
		/// Animal identifier.
		private readonly int _animalId;
		/// <summary>
		/// Initializes a new instance of the <see cref="T:com.obrovan.agri.Contracts.Rpc.Methods.Calendar.BaseAnimalCalendarRpcMethod"/> class.
		/// </summary>
		/// <param name="animalId">Animal identifier.</param>
		protected BaseAnimalCalendarRpcMethod(int animalId)
		{
			_animalId = animalId;
		}

		/// <summary>
		/// Arguments this instance.
		/// </summary>
		/// <returns>The arguments.</returns>
		protected override List<object> Arguments()
		{
			return new List<object> { _animalId } ;
		}
	}
	}
