/*
 * Base for server data objects whose equality is decided by runtime type alone.
 */
using System;

namespace com.obrovan.dweb.io
{
	[Serializable()]
	public abstract class AbstractServerDataObject : DWebExternalizable
	{
		/// <summary>
		/// Any two instances of the same concrete type are equal whatever their state, and the
		/// type-based hash stays consistent with that.
		/// </summary>
		override public bool Equals(object obj){
			if (obj == null || this.GetType() != obj.GetType()){
				return false;
			}
			return true;
		}

		override public int GetHashCode(){
			return GetType().GetHashCode();
		}
	}
}
